/*
 * Defines the Document entity of an Entity Framework object model: a stored file record with audit
 * fields, a corruption flag, four optional links to Category and a collection of links to licence
 * packets. Instances come from the EF-style factory or from CreateNewInstance, which marks them
 * corrupted. InitDownloadUrls refuses to build URLs while a record is corrupted or lacks
 * FileIdentifier or OriFileExtension. ObjToRef turns loaded Category objects into key-only
 * references plus scalar ids. GetLicence walks the chain Document2LicencePacket, LicencePacket,
 * order numbers and licences to find a licence owned by a given user, and the download URLs are
 * held in plain fields outside the mapped model.
 */
namespace LiftServicesDB.EntityDataModel {
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// IsReference=true makes the data contract serializer keep object identity, so the cycle
    /// Document to Document2LicencePacket and back is written once per object instead of recursing.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="Document")]
    public class Document : EntityObject, LiftServicesDB.Interfaces.IDragableFileObjects, LiftServicesDB.Interfaces.IReferenceCloser
    {
        #region Factory Method
    
        /// <summary>
        /// Sets every non-nullable scalar and nothing else. Title, Description, FileIdentifier,
        /// StoreUri, FileSize and the four category ids stay null, and no navigation property is
        /// touched. Passing null for oriFileExtension, createdUser, editedUser or oriFilename is
        /// rejected by their non-nullable string setters.
        /// </summary>
        public static Document CreateDocument(int id, string oriFileExtension, global::System.DateTime createdDate, string createdUser, global::System.DateTime editedDate, string editedUser, bool corrupted, string oriFilename)
        {
            Document document = new Document();
            document.Id = id;
            document.OriFileExtension = oriFileExtension;
            document.CreatedDate = createdDate;
            document.CreatedUser = createdUser;
            document.EditedDate = editedDate;
            document.EditedUser = editedUser;
            document.Corrupted = corrupted;
            document.OriFilename = oriFilename;
            return document;
        }

        #endregion
        #region Primitive Properties
    
        #region ID's {GET}
        private int _Id;

        /// <summary>
        /// Entity key. CreateNewInstance uses -1 for a record that has no database key yet.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Only the key setter skips the change notifications when the value is unchanged;
                // every other scalar setter in this class reports a change on each assignment,
                // even when the same value is assigned again.
                if (_Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Title, Description and StoreUri are nullable columns, so SetValidValue(value, true)
        /// accepts null.
        /// </summary>
        private string _Title;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                this.ReportPropertyChanging("Title");
                _Title = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Title");
            }
        }

        private string _Description;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                this.ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Description");
            }
        }

        /// <summary>
        /// The Guid that InitDownloadUrls appends to the manager download prefix; while it is null,
        /// InitDownloadUrls throws.
        /// </summary>
        private Nullable<System.Guid> _FileIdentifier;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<System.Guid> FileIdentifier
        {
            get
            {
                return _FileIdentifier;
            }
            set
            {
                this.ReportPropertyChanging("FileIdentifier");
                _FileIdentifier = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("FileIdentifier");
            }
        }

        /// <summary>
        /// Appended as-is to the user download prefix. A null StoreUri is not checked and leaves
        /// the user URL equal to the prefix.
        /// </summary>
        private string _StoreUri;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string StoreUri
        {
            get
            {
                return _StoreUri;
            }
            set
            {
                this.ReportPropertyChanging("StoreUri");
                _StoreUri = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("StoreUri");
            }
        }

        /// <summary>
        /// Appended directly after the Guid in the manager URL with no separator added, so any
        /// leading dot has to be part of the stored value.
        /// </summary>
        private string _OriFileExtension;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string OriFileExtension
        {
            get
            {
                return _OriFileExtension;
            }
            set
            {
                this.ReportPropertyChanging("OriFileExtension");
                // The false argument marks the column non-nullable, so assigning null fails here
                // in the setter instead of later at save time.
                _OriFileExtension = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("OriFileExtension");
            }
        }

        private global::System.DateTime _CreatedDate;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime CreatedDate
        {
            get
            {
                return _CreatedDate;
            }
            set
            {
                this.ReportPropertyChanging("CreatedDate");
                _CreatedDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreatedDate");
            }
        }

        private string _CreatedUser;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedUser
        {
            get
            {
                return _CreatedUser;
            }
            set
            {
                this.ReportPropertyChanging("CreatedUser");
                _CreatedUser = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CreatedUser");
            }
        }

        /// <summary>
        /// CreateNewInstance gives EditedDate and CreatedDate the same DateTime.Now reading.
        /// </summary>
        private global::System.DateTime _EditedDate;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime EditedDate
        {
            get
            {
                return _EditedDate;
            }
            set
            {
                this.ReportPropertyChanging("EditedDate");
                _EditedDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("EditedDate");
            }
        }

        private string _EditedUser;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string EditedUser
        {
            get
            {
                return _EditedUser;
            }
            set
            {
                this.ReportPropertyChanging("EditedUser");
                _EditedUser = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("EditedUser");
            }
        }

        /// <summary>
        /// True for every object built by CreateNewInstance; it has to be set to false before
        /// InitDownloadUrls will succeed.
        /// </summary>
        private bool _Corrupted;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool Corrupted
        {
            get
            {
                return _Corrupted;
            }
            set
            {
                this.ReportPropertyChanging("Corrupted");
                _Corrupted = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Corrupted");
            }
        }

        /// <summary>
        /// Nullable int: it may be null, and non-null values are limited to the int range.
        /// </summary>
        private Nullable<int> _FileSize;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> FileSize
        {
            get
            {
                return _FileSize;
            }
            set
            {
                this.ReportPropertyChanging("FileSize");
                _FileSize = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("FileSize");
            }
        }

        /// <summary>
        /// Non-nullable, yet CreateNewInstance leaves it null, so it must be assigned before the
        /// object is complete.
        /// </summary>
        private string _OriFilename;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string OriFilename
        {
            get
            {
                return _OriFilename;
            }
            set
            {
                this.ReportPropertyChanging("OriFilename");
                _OriFilename = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("OriFilename");
            }
        }
    
        /// <summary>
        /// CategoryId and the three level ids are scalar copies of the keys behind Category and
        /// CategoryLevel1 to CategoryLevel3. ObjToRef fills them from loaded Category objects;
        /// nothing else in this class keeps them in step with the navigation properties.
        /// </summary>
        private Nullable<int> _CategoryId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> CategoryId
        {
            get
            {
                return _CategoryId;
            }
            set
            {
                this.ReportPropertyChanging("CategoryId");
                _CategoryId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CategoryId");
            }
        }

        private Nullable<int> _CategoryLevel1Id;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> CategoryLevel1Id
        {
            get
            {
                return _CategoryLevel1Id;
            }
            set
            {
                this.ReportPropertyChanging("CategoryLevel1Id");
                _CategoryLevel1Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CategoryLevel1Id");
            }
        }

        private Nullable<int> _CategoryLevel2Id;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> CategoryLevel2Id
        {
            get
            {
                return _CategoryLevel2Id;
            }
            set
            {
                this.ReportPropertyChanging("CategoryLevel2Id");
                _CategoryLevel2Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CategoryLevel2Id");
            }
        }

        private Nullable<int> _CategoryLevel3Id;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<int> CategoryLevel3Id
        {
            get
            {
                return _CategoryLevel3Id;
            }
            set
            {
                this.ReportPropertyChanging("CategoryLevel3Id");
                _CategoryLevel3Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CategoryLevel3Id");
            }
        }

        #endregion

        #endregion
        #region Navigation Properties

        /// <summary>
        /// Each access asks the relationship manager for the FK_Document_Category end and returns
        /// its Value, which is null when no category is related or loaded. XmlIgnore and SoapIgnore
        /// keep it out of XML and SOAP output, while DataMember keeps it in the data contract.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Document_Category", "Category")]
        public Category Category
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Document_Category", "Category").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Document_Category", "Category").Value = value;
            }
        }
        /// <summary>
        /// Exposes the EntityReference object itself. ObjToRef builds a new one holding only an
        /// EntityKey and assigns it here; the setter ignores null and otherwise calls
        /// InitializeRelatedReference.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public EntityReference<Category> CategoryReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Document_Category", "Category");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Category>("EntityDataModel.FK_Document_Category", "Category", value);
                }
            }
        }
    
        /// <summary>
        /// Same pattern as Category, over the FK_Document_CategoryLevel1 association.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Document_CategoryLevel1", "Category")]
        public Category CategoryLevel1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Document_CategoryLevel1", "Category").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Document_CategoryLevel1", "Category").Value = value;
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public EntityReference<Category> CategoryLevel1Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Document_CategoryLevel1", "Category");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Category>("EntityDataModel.FK_Document_CategoryLevel1", "Category", value);
                }
            }
        }
    
        /// <summary>
        /// Same pattern as Category, over the FK_Document_CategoryLevel2 association.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Document_CategoryLevel2", "Category")]
        public Category CategoryLevel2
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Document_CategoryLevel2", "Category").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Document_CategoryLevel2", "Category").Value = value;
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public EntityReference<Category> CategoryLevel2Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Document_CategoryLevel2", "Category");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Category>("EntityDataModel.FK_Document_CategoryLevel2", "Category", value);
                }
            }
        }
    
        /// <summary>
        /// Same pattern as Category, over the FK_Document_CategoryLevel3 association.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Document_CategoryLevel3", "Category")]
        public Category CategoryLevel3
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Document_CategoryLevel3", "Category").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Document_CategoryLevel3", "Category").Value = value;
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public EntityReference<Category> CategoryLevel3Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Document_CategoryLevel3", "Category");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Category>("EntityDataModel.FK_Document_CategoryLevel3", "Category", value);
                }
            }
        }

        /// <summary>
        /// Links to licence packets go through the Document2LicencePacket join entity, and
        /// GetLicence walks this collection. The relationship role is Document2LicencePacket even
        /// though the property is named LicencePacketCollection.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Document2LicencePacket_Document", "Document2LicencePacket")]
        public EntityCollection<Document2LicencePacket> LicencePacketCollection
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Document2LicencePacket>("EntityDataModel.FK_Document2LicencePacket_Document", "Document2LicencePacket");
            }
            set
            {
                // A null assignment is ignored, so the collection cannot be cleared by setting it
                // to null.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Document2LicencePacket>("EntityDataModel.FK_Document2LicencePacket_Document", "Document2LicencePacket", value);
                }
            }
        }

        #endregion

        //set corrupted file by default.
        public static Document CreateNewInstance(UserExtension oUser)
        {
            // Builds a Document with no database key for the given user. OriFileExtension,
            // OriFilename and FileIdentifier stay unset, so the object is incomplete until they
            // are filled.
            Document oTarget = new Document();

            //set default values to new object
            oTarget.Id = -1;
            // The chained assignment reads DateTime.Now once, so CreatedDate and EditedDate are
            // exactly equal local times.
            oTarget.EditedDate = oTarget.CreatedDate = System.DateTime.Now;
            oTarget.EditedUser = oTarget.CreatedUser = oUser.UserName;
            // Because of this flag, InitDownloadUrls throws until Corrupted is set to false.
            oTarget.Corrupted = true;
            return oTarget;
        }

        /// <summary>
        /// set referenced-object at current properties that contain object with values.
        /// </summary>
        public void ObjToRef()
        {
            // Each of the four blocks runs only if its navigation property currently returns an
            // object. The Id and EntityKey are read before the property is set to null, because
            // afterwards the getter returns null and both values would be lost.
            if (Category != null)
            {
                // The new reference is not tied to any context and carries only the key, so the
                // document ends up pointing at the category by key instead of holding the category
                // object.
                EntityReference<Category> reference = new EntityReference<Category>();
                //set id from temporary Category
                this.CategoryId = Category.Id;
                reference.EntityKey = Category.EntityKey;
                //set null because of strange behaviour
                Category = null;
                // Goes through the CategoryReference setter, which passes this key-only reference
                // to InitializeRelatedReference.
                this.CategoryReference = reference;
            }
            if (CategoryLevel1 != null)
            {
                EntityReference<Category> reference = new EntityReference<Category>();
                //set id from temporary Category
                this.CategoryLevel1Id = CategoryLevel1.Id;
                reference.EntityKey = CategoryLevel1.EntityKey;
                //set null because of strange behaviour
                CategoryLevel1 = null;
                this.CategoryLevel1Reference = reference;
            }
            if (CategoryLevel2 != null)
            {
                EntityReference<Category> reference = new EntityReference<Category>();
                //set id from temporary Category
                this.CategoryLevel2Id = CategoryLevel2.Id;
                reference.EntityKey = CategoryLevel2.EntityKey;
                //set null because of strange behaviour
                CategoryLevel2 = null;
                this.CategoryLevel2Reference = reference;
            }
            // Here the key is read before the Id, unlike the other three blocks; both reads still
            // come before the property is cleared, so the outcome is the same.
            if (CategoryLevel3 != null)
            {
                EntityReference<Category> reference = new EntityReference<Category>();
                //set id from temporary Category
                reference.EntityKey = CategoryLevel3.EntityKey;
                this.CategoryLevel3Id = CategoryLevel3.Id;
                //set null because of strange behaviour
                CategoryLevel3 = null;
                this.CategoryLevel3Reference = reference;
            }

        }

        /// <summary>
        /// Manager download URL. It has no EDM mapping, so the entity model does not persist it.
        /// InitDownloadUrls fills it and ResetDownloadUrls clears it.
        /// </summary>
        string m_strManagerDownloadUrl;

        /// <summary>
        /// User download URL, filled and cleared together with the manager URL.
        /// </summary>
        string m_strUserDownloadUrl;

        // infrastructure property
        [DataMember]
        public string ManagerDownloadUrlAsString
        {
            get
            {
                return m_strManagerDownloadUrl;
            }
            set
            {
                m_strManagerDownloadUrl = value;
            }
        }

        /// <summary>
        /// Reads and writes the same field as ManagerDownloadUrlAsString. It has no DataMember
        /// attribute, so it is not part of the data contract.
        /// </summary>
        public string DownloadUrlAsString
        {
            get
            {
                return m_strManagerDownloadUrl;
            }
            set
            {
                m_strManagerDownloadUrl = value;
            }
        }

        // infrastructure property
        [DataMember]
        public string UserDownloadUrlAsString
        {
            get
            {
                return m_strUserDownloadUrl;
            }
            set
            {
                m_strUserDownloadUrl = value;
            }
        }

        /// <summary>
        /// Builds both download URLs and returns this for chaining. Throws a plain Exception when
        /// Corrupted is true, FileIdentifier is null or OriFileExtension is null; StoreUri is not
        /// checked.
        /// </summary>
        public Document InitDownloadUrls(string strManagerDownloadUrl, string strUserDownloadUrl)
        {
            if (this.Corrupted == true || this.FileIdentifier == null || this.OriFileExtension == null)
                throw new Exception("Die Übung wurde nicht korrekt hochgeladen!");

            // Example: prefix "dl/", FileIdentifier 0f8fad5b-d9cb-469f-a165-70867728950e and
            // extension ".pdf" give "dl/0f8fad5b-d9cb-469f-a165-70867728950e.pdf", because
            // Guid.ToString() uses the hyphenated 36-character form.
            this.m_strManagerDownloadUrl = strManagerDownloadUrl + FileIdentifier.ToString() + this.OriFileExtension;
            // Example: prefix "store/" and StoreUri "a/b.pdf" give "store/a/b.pdf". A null
            // StoreUri or null prefix is treated as an empty string by the concatenation.
            this.m_strUserDownloadUrl = strUserDownloadUrl + StoreUri;
            return this;
        }

        /// <summary>
        /// Clears both URLs so the next serialization carries null for each, and returns this for
        /// chaining.
        /// </summary>
        public Document ResetDownloadUrls()
        {
            this.m_strManagerDownloadUrl  = null;
            this.m_strUserDownloadUrl = null;
            return this;
        }

        /// <summary>
        /// Returns the empty string when Category is null, otherwise whatever Category.GetPath
        /// returns for the separator "/". Only the main Category is used, not the three level
        /// categories.
        /// </summary>
        public string CategoryPath { get { if (Category != null) return Category.GetPath("/"); return ""; } }

        /// <summary>
        /// Returns the instance itself.
        /// </summary>
        public Document ThisDocument { get { return this; } }

        /// <summary>
        /// Looks for licences whose OwnerId equals oUser.Id. The first owned licence that is Active
        /// and not yet expired ends the search and is returned. If none is valid, the result is the
        /// last owned licence checked, which may be inactive or expired, or null if the user owns
        /// none, so a non-null result does not by itself mean a valid licence.
        /// </summary>
        public Licence GetLicence(UserExtension oUser)
        {
            Licence current = null;
            bool valid = false;

            foreach (var doc2licencePaket in this.LicencePacketCollection) //iterate over all LicencePackets referenced by this document
            {
                foreach (var order in doc2licencePaket.LicencePacket.OrderNumberCollection) //iterate over all orders
                {
                    foreach (var licence in order.LicenceCollection) //iterate over all licences of a particular order
                    {
                        // Licences without an owner are skipped.
                        if (licence.OwnerId != null) //check licence owner
                        {
                            if (licence.OwnerId.Value == oUser.Id)
                            {
                                current = licence;

                                // Valid means Active and an expiration strictly after today at
                                // midnight. If ExpirationDate equals today at midnight, CompareTo
                                // returns 0 and the licence counts as expired; one day later gives
                                // a negative result and it is valid.
                                valid = current.Active && DateTime.Today.CompareTo(current.ExpirationDate) < 0;
                            }

                            // valid can only become true inside the owner match, so this break and
                            // the two below unwind all three loops right after the first valid
                            // licence.
                            if (valid) //if last checked licence was valid the licence search can end.
                                break;
                        }
                    }

                    if (valid)
                        break;
                }

                if (valid)
                    break;
            }

            // Either the first valid owned licence, the last owned licence checked, or null.
            return  current;
        }


    }
}
