/*
 * Defines the Document2LicencePacket join entity, which links one Document to one LicencePacket
 * and records an assignment date and an assigning user id. Its scalar ids and its navigation
 * properties to Document, LicencePacket and UserExtension are separate members: the shown setters
 * change one without touching the other. Document.LicencePacketCollection and Document.GetLicence
 * reach licence packets through this type.
 */
namespace LiftServicesDB.EntityDataModel {
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    
    /// <summary>
    /// IsReference=true keeps object identity during data contract serialization, so the cycle back
    /// to Document is written once per object.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="Document2LicencePacket")]
    public class Document2LicencePacket : EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Parameter order is documentId, licencePacketId, id, so the entity key comes third, and a
        /// swap among the three ints compiles without error. The navigation properties are left
        /// unset.
        /// </summary>
        public static Document2LicencePacket CreateDocument2LicencePacket(int documentId, int licencePacketId, int id, global::System.DateTime assignDate, int assignUserId)
        {
            Document2LicencePacket document2LicencePacket = new Document2LicencePacket();
            document2LicencePacket.DocumentId = documentId;
            document2LicencePacket.LicencePacketId = licencePacketId;
            document2LicencePacket.Id = id;
            document2LicencePacket.AssignDate = assignDate;
            document2LicencePacket.AssignUserId = assignUserId;
            return document2LicencePacket;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// Plain scalar copy of the document key; setting it does not change the Document
        /// navigation property in this class.
        /// </summary>
        private int _DocumentId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int DocumentId
        {
            get
            {
                return _DocumentId;
            }
            set
            {
                this.ReportPropertyChanging("DocumentId");
                _DocumentId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("DocumentId");
            }
        }
    
        /// <summary>
        /// Plain scalar copy of the licence packet key; setting it does not change the
        /// LicencePacket navigation property in this class.
        /// </summary>
        private int _LicencePacketId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int LicencePacketId
        {
            get
            {
                return _LicencePacketId;
            }
            set
            {
                this.ReportPropertyChanging("LicencePacketId");
                _LicencePacketId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LicencePacketId");
            }
        }
    
        /// <summary>
        /// Entity key of the link row itself, separate from DocumentId and LicencePacketId.
        /// </summary>
        private int _Id;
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
                // Only the key setter skips notifications for an unchanged value; every other
                // setter here reports a change on each assignment.
                if (_Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
    
        /// <summary>
        /// Non-nullable; an instance built without the factory keeps default(DateTime) until this
        /// is assigned.
        /// </summary>
        private global::System.DateTime _AssignDate;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.DateTime AssignDate
        {
            get
            {
                return _AssignDate;
            }
            set
            {
                this.ReportPropertyChanging("AssignDate");
                _AssignDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("AssignDate");
            }
        }
    
        /// <summary>
        /// Non-nullable int, 0 until assigned when the factory is not used.
        /// </summary>
        private int _AssignUserId;
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int AssignUserId
        {
            get
            {
                return _AssignUserId;
            }
            set
            {
                this.ReportPropertyChanging("AssignUserId");
                _AssignUserId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("AssignUserId");
            }
        }

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Returns the Document end of FK_Document2LicencePacket_Document.
        /// Document.LicencePacketCollection uses the same association from the other side, so both
        /// describe one link.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Document2LicencePacket_Document", "Document")]
        public Document Document
        {
            get
            {
                // Value is null when no document is related or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Document>("EntityDataModel.FK_Document2LicencePacket_Document", "Document").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Document>("EntityDataModel.FK_Document2LicencePacket_Document", "Document").Value = value;
            }
        }
        /// <summary>
        /// Exposes the EntityReference itself, for example to set a key-only reference.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public EntityReference<Document> DocumentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Document>("EntityDataModel.FK_Document2LicencePacket_Document", "Document");
            }
            set
            {
                // A null assignment is ignored; otherwise InitializeRelatedReference attaches the
                // given reference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Document>("EntityDataModel.FK_Document2LicencePacket_Document", "Document", value);
                }
            }
        }
    
        /// <summary>
        /// Document.GetLicence reads this property for each link and then walks its order numbers;
        /// Value is null when no packet is related or loaded.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Document2LicencePacket_LicencePacket", "LicencePacket")]
        public LicencePacket LicencePacket
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicencePacket>("EntityDataModel.FK_Document2LicencePacket_LicencePacket", "LicencePacket").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicencePacket>("EntityDataModel.FK_Document2LicencePacket_LicencePacket", "LicencePacket").Value = value;
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public EntityReference<LicencePacket> LicencePacketReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicencePacket>("EntityDataModel.FK_Document2LicencePacket_LicencePacket", "LicencePacket");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<LicencePacket>("EntityDataModel.FK_Document2LicencePacket_LicencePacket", "LicencePacket", value);
                }
            }
        }
    
        /// <summary>
        /// Returns the UserExtension end of FK_Document2LicencePacket_UserExtension; like the other
        /// references, its setter ignores null.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Document2LicencePacket_UserExtension", "UserExtension")]
        public UserExtension UserExtension
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_Document2LicencePacket_UserExtension", "UserExtension").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_Document2LicencePacket_UserExtension", "UserExtension").Value = value;
            }
        }
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public EntityReference<UserExtension> UserExtensionReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_Document2LicencePacket_UserExtension", "UserExtension");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<UserExtension>("EntityDataModel.FK_Document2LicencePacket_UserExtension", "UserExtension", value);
                }
            }
        }

        #endregion

    }
}
