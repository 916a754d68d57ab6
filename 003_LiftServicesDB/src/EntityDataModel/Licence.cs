/*
 * Models a licence as an Entity Framework entity with a required code, activity and activation
 * flags, creation, use and expiration dates, nullable foreign-key ids, and navigation properties
 * to Course, ConsumerInfo, Owner (a UserExtension), CodeExport, OrderNumber, ancestor codes and
 * the courses linked through FK_Course_PreviousLicence. Mapped scalar setters report each change
 * to the change tracker, while navigation properties read and write through the
 * RelationshipManager. CreateNew builds a fresh instance, and ObjToRef later swaps loaded related
 * objects for key-only references while copying their ids into the scalar foreign keys. The
 * remaining unmapped properties derive display and sort strings from related objects and are not
 * data members, except ActivationsCount, which is serialized but not persisted.
 */
namespace LiftServicesDB.EntityDataModel
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Text;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using LiftServicesDB.Interfaces;
    using LiftServicesDB.Util;

    
    /// <summary>
    /// Klasse die ein Objekt der Entität 'Licence' repräsentiert.
    /// Sprachen(Codes) die der Besitzer sehen/nutzen darf
    /// AncestorCodes - Wurden diese per Upgrade nachträglich hinzugefügt ? Wenn ja mit was wurde geupgradet (Licence)
    /// Ist der Licencecode durch eine AktivierungsLicence frei geschaltet worden
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="Licence")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Licence : EntityObject, IReferenceCloser
    {
        #region Factory-Methode
    
        /// <summary>
        /// Method für die Erstellung eines neuen 'Licence'-Objekts.
        /// </summary>
        /// <param name="id">Initialer Wert der Eigenschaft 'Id'.</param>
        /// <param name="code">Initialer Wert der Eigenschaft 'Code'.</param>
        /// <param name="active">Initialer Wert der Eigenschaft 'Active'.</param>
        /// <param name="createdDate">Initialer Wert der Eigenschaft 'CreatedDate'.</param>
        /// <param name="isActivation">Initialer Wert der Eigenschaft 'IsActivation'.</param>
        /// <param name="expirationMailSended">Initialer Wert der Eigenschaft 'ExpirationMailSended'.</param>
        public static Licence CreateLicence(global::System.Int32 id, global::System.String code, global::System.Boolean active, global::System.DateTime createdDate, global::System.Boolean isActivation, global::System.Boolean expirationMailSended)
        {
            // The initializer goes through the setters, so a null code throws; ExpirationDate, the
            // nullable strings and all foreign-key ids stay null, and no related object is
            // attached.
            return new Licence()
                   {
                       Id = id, 
                       Code = code, 
                       Active = active, 
                       CreatedDate = createdDate, 
                       IsActivation = isActivation, 
                       ExpirationMailSended = expirationMailSended
                   };
        }

        #endregion
        #region Einfache Eigenschaften
        
        /// <summary>
        /// Backing field for the entity key; it is 0 until assigned, while CreateNew sets -1.
        /// </summary>
        private global::System.Int32 _Id = default(global::System.Int32);
        /// <summary>
        /// Identity
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Only a different id raises change notifications, so re-assigning the current key
                // is a no-op.
                if (_Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        
        private global::System.String _Code = default(global::System.String);
        /// <summary>
        /// Licensecode
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Code
        {
            get
            {
                return _Code;
            }
            set
            {
                this.ReportPropertyChanging("Code");
                // False makes SetValidValue reject null, matching IsNullable=false; an empty code
                // passes.
                _Code = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Code");
            }
        }
        
        /// <summary>
        /// Null when unset; ExpirationDateString then yields an empty string instead of a formatted
        /// date.
        /// </summary>
        private Nullable<global::System.DateTime> _ExpirationDate = default(Nullable<global::System.DateTime>);
        /// <summary>
        /// Expiration Date
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> ExpirationDate
        {
            get
            {
                return _ExpirationDate;
            }
            set
            {
                this.ReportPropertyChanging("ExpirationDate");
                _ExpirationDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ExpirationDate");
            }
        }
        
        /// <summary>
        /// Defaults to false, and CreateNew never sets it, so licences built there start with
        /// Active false.
        /// </summary>
        private global::System.Boolean _Active = default(global::System.Boolean);
        /// <summary>
        /// activation of the Licence
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean Active
        {
            get
            {
                return _Active;
            }
            set
            {
                this.ReportPropertyChanging("Active");
                _Active = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Active");
            }
        }
        
        private global::System.String _ObfuscateDir = default(global::System.String);
        /// <summary>
        /// ObfuscateDir
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ObfuscateDir
        {
            get
            {
                return _ObfuscateDir;
            }
            set
            {
                this.ReportPropertyChanging("ObfuscateDir");
                _ObfuscateDir = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ObfuscateDir");
            }
        }
        
        private global::System.String _ObfuscateName = default(global::System.String);
        /// <summary>
        /// ObfuscateName
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String ObfuscateName
        {
            get
            {
                return _ObfuscateName;
            }
            set
            {
                this.ReportPropertyChanging("ObfuscateName");
                _ObfuscateName = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("ObfuscateName");
            }
        }
        
        private global::System.String _JobNumber = default(global::System.String);
        /// <summary>
        /// JobNumber
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String JobNumber
        {
            get
            {
                return _JobNumber;
            }
            set
            {
                this.ReportPropertyChanging("JobNumber");
                _JobNumber = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("JobNumber");
            }
        }
        
        /// <summary>
        /// A non-nullable DateTime that defaults to DateTime.MinValue until set; CreateNew fills it
        /// with the local DateTime.Now.
        /// </summary>
        private global::System.DateTime _CreatedDate = default(global::System.DateTime);
        /// <summary>
        /// CreatedDate
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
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
        
        private global::System.Boolean _IsActivation = default(global::System.Boolean);
        /// <summary>
        /// Is it a licence for a device activation
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean IsActivation
        {
            get
            {
                return _IsActivation;
            }
            set
            {
                this.ReportPropertyChanging("IsActivation");
                _IsActivation = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IsActivation");
            }
        }
        
        /// <summary>
        /// Scalar foreign key with no initializer, so it starts null; ObjToRef copies
        /// ConsumerInfo.Id into it.
        /// </summary>
        private Nullable<global::System.Int32> _ConsumerInfoId;
        /// <summary>
        /// Consumer als FK
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> ConsumerInfoId
        {
            get
            {
                return _ConsumerInfoId;
            }
            set
            {
                this.ReportPropertyChanging("ConsumerInfoId");
                _ConsumerInfoId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ConsumerInfoId");
            }
        }
        
        /// <summary>
        /// Starts null; ObjToRef copies Owner.Id into it when an Owner object is attached.
        /// </summary>
        private Nullable<global::System.Int32> _OwnerId;
        /// <summary>
        /// Owner als FK
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> OwnerId
        {
            get
            {
                return _OwnerId;
            }
            set
            {
                this.ReportPropertyChanging("OwnerId");
                _OwnerId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("OwnerId");
            }
        }
        
        /// <summary>
        /// ObjToRef does not touch this id, so it changes only through direct assignment.
        /// </summary>
        private Nullable<global::System.Int32> _CodeExportId;
        /// <summary>
        /// CodeExportId
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> CodeExportId
        {
            get
            {
                return _CodeExportId;
            }
            set
            {
                this.ReportPropertyChanging("CodeExportId");
                _CodeExportId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CodeExportId");
            }
        }
        
        /// <summary>
        /// Nullable; CreateNew sets it to null explicitly, and no code shown here assigns a date.
        /// </summary>
        private Nullable<global::System.DateTime> _UsedDate;
        /// <summary>
        /// Used Date
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> UsedDate
        {
            get
            {
                return _UsedDate;
            }
            set
            {
                this.ReportPropertyChanging("UsedDate");
                _UsedDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("UsedDate");
            }
        }
        
        /// <summary>
        /// Starts null; ObjToRef fills it from OrderNumber.Id before the navigation object is
        /// cleared.
        /// </summary>
        private Nullable<global::System.Int32> _OrderNumberId;
        /// <summary>
        /// Foreign Key auf Packetnummer
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> OrderNumberId
        {
            get
            {
                return _OrderNumberId;
            }
            set
            {
                this.ReportPropertyChanging("OrderNumberId");
                _OrderNumberId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("OrderNumberId");
            }
        }
        
        /// <summary>
        /// Non-nullable flag that defaults to false; CreateNew leaves it at that default.
        /// </summary>
        private global::System.Boolean _ExpirationMailSended = default(global::System.Boolean);
        /// <summary>
        /// Wenn eine Ablaufmeldung der Licence versendet wurde, wird der Wert auf true gesetzt, damit er nicht erneut versendet wird.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean ExpirationMailSended
        {
            get
            {
                return _ExpirationMailSended;
            }
            set
            {
                this.ReportPropertyChanging("ExpirationMailSended");
                _ExpirationMailSended = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ExpirationMailSended");
            }
        }

        #endregion

        #region Navigationseigenschaften
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()] // Diese Eigenschaft nicht mit dem XmlSerializer serialisieren.
        [SoapIgnoreAttribute()] // Diese Eigenschaft nicht mit dem SoapFormatter serialisieren.
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Course_Licence", "Course")]
        [DataMemberAttribute()]
        public global::LiftServicesDB.EntityDataModel.Course Course
        {
            get
            {
                // Value is null when no Course is set or loaded on this reference, so callers must
                // check before dereferencing.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.Course>("EntityDataModel.FK_Course_Licence", "Course").Value;
            }
            // Writing Value re-points the FK_Course_Licence relationship; assigning null detaches
            // the current Course.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.Course>("EntityDataModel.FK_Course_Licence", "Course").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<global::LiftServicesDB.EntityDataModel.Course> CourseReference
        {
            get
            {
                // Exposes the EntityReference itself, which carries the related key even when the
                // Course object is not loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.Course>("EntityDataModel.FK_Course_Licence", "Course");
            }
            set
            {
                // A null assignment is ignored; a non-null reference goes to
                // InitializeRelatedReference, which is how ObjToRef installs its key-only
                // references.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.Course>("EntityDataModel.FK_Course_Licence", "Course", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()] // Diese Eigenschaft nicht mit dem XmlSerializer serialisieren.
        [SoapIgnoreAttribute()] // Diese Eigenschaft nicht mit dem SoapFormatter serialisieren.
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_AncestorCode_Licence", "AncestorCode")]
        [DataMemberAttribute()]
        public EntityCollection<global::LiftServicesDB.EntityDataModel.AncestorCode> AncestorCode
        {
            get
            {
                // Returns the relationship manager's collection, so adding or removing ancestor
                // codes changes tracked relationships; AncestorCodeString reads it.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::LiftServicesDB.EntityDataModel.AncestorCode>("EntityDataModel.FK_AncestorCode_Licence", "AncestorCode");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::LiftServicesDB.EntityDataModel.AncestorCode>("EntityDataModel.FK_AncestorCode_Licence", "AncestorCode", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()] // Diese Eigenschaft nicht mit dem XmlSerializer serialisieren.
        [SoapIgnoreAttribute()] // Diese Eigenschaft nicht mit dem SoapFormatter serialisieren.
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Licence_ConsumerInfo", "ConsumerInfo")]
        [DataMemberAttribute()]
        public global::LiftServicesDB.EntityDataModel.ConsumerInfo ConsumerInfo
        {
            get
            {
                // Null when no ConsumerInfo is set or loaded; ConsumerNumber and
                // ConsumerInfoSortMember depend on this check.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.ConsumerInfo>("EntityDataModel.FK_Licence_ConsumerInfo", "ConsumerInfo").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.ConsumerInfo>("EntityDataModel.FK_Licence_ConsumerInfo", "ConsumerInfo").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<global::LiftServicesDB.EntityDataModel.ConsumerInfo> ConsumerInfoReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.ConsumerInfo>("EntityDataModel.FK_Licence_ConsumerInfo", "ConsumerInfo");
            }
            set
            {
                // Null is ignored here as with the other reference setters, so this setter cannot
                // be used to clear the relationship.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.ConsumerInfo>("EntityDataModel.FK_Licence_ConsumerInfo", "ConsumerInfo", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()] // Diese Eigenschaft nicht mit dem XmlSerializer serialisieren.
        [SoapIgnoreAttribute()] // Diese Eigenschaft nicht mit dem SoapFormatter serialisieren.
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Licence_UserExtension", "UserExtension")]
        [DataMemberAttribute()]
        public global::LiftServicesDB.EntityDataModel.UserExtension Owner
        {
            get
            {
                // The property is named Owner, but it reads the UserExtension end of
                // FK_Licence_UserExtension.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.UserExtension>("EntityDataModel.FK_Licence_UserExtension", "UserExtension").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.UserExtension>("EntityDataModel.FK_Licence_UserExtension", "UserExtension").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<global::LiftServicesDB.EntityDataModel.UserExtension> OwnerReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.UserExtension>("EntityDataModel.FK_Licence_UserExtension", "UserExtension");
            }
            set
            {
                // Null is ignored; ObjToRef passes a new reference that holds only the former
                // owner's key.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.UserExtension>("EntityDataModel.FK_Licence_UserExtension", "UserExtension", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()] // Diese Eigenschaft nicht mit dem XmlSerializer serialisieren.
        [SoapIgnoreAttribute()] // Diese Eigenschaft nicht mit dem SoapFormatter serialisieren.
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Licence_CodeExport", "CodeExport")]
        [DataMemberAttribute()]
        public global::LiftServicesDB.EntityDataModel.CodeExport CodeExport
        {
            get
            {
                // Value is null when no CodeExport is attached; ObjToRef leaves this reference as
                // it is.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.CodeExport>("EntityDataModel.FK_Licence_CodeExport", "CodeExport").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.CodeExport>("EntityDataModel.FK_Licence_CodeExport", "CodeExport").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<global::LiftServicesDB.EntityDataModel.CodeExport> CodeExportReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.CodeExport>("EntityDataModel.FK_Licence_CodeExport", "CodeExport");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.CodeExport>("EntityDataModel.FK_Licence_CodeExport", "CodeExport", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [XmlIgnoreAttribute()] // Diese Eigenschaft nicht mit dem XmlSerializer serialisieren.
        [SoapIgnoreAttribute()] // Diese Eigenschaft nicht mit dem SoapFormatter serialisieren.
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Licence_OrderNumber", "OrderNumber")]
        public global::LiftServicesDB.EntityDataModel.OrderNumber OrderNumber
        {
            get
            {
                // LicencePacketName and OrderNumberCode read this value and fall back when it is
                // null.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.OrderNumber>("EntityDataModel.FK_Licence_OrderNumber", "OrderNumber").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.OrderNumber>("EntityDataModel.FK_Licence_OrderNumber", "OrderNumber").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [BrowsableAttribute(false)]
        public EntityReference<global::LiftServicesDB.EntityDataModel.OrderNumber> OrderNumberReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.OrderNumber>("EntityDataModel.FK_Licence_OrderNumber", "OrderNumber");
            }
            set
            {
                // Null is ignored; ObjToRef installs a key-only reference here after clearing
                // OrderNumber.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.OrderNumber>("EntityDataModel.FK_Licence_OrderNumber", "OrderNumber", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()] // Diese Eigenschaft nicht mit dem XmlSerializer serialisieren.
        [SoapIgnoreAttribute()] // Diese Eigenschaft nicht mit dem SoapFormatter serialisieren.
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Course_PreviousLicence", "Course")]
        public EntityCollection<global::LiftServicesDB.EntityDataModel.Course> ExtendedCourse
        {
            get
            {
                // Uses FK_Course_PreviousLicence, not the FK_Course_Licence association behind
                // Course, so these courses form a set separate from the single Course reference.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::LiftServicesDB.EntityDataModel.Course>("EntityDataModel.FK_Course_PreviousLicence", "Course");
            }
            set
            {
                // A null collection is ignored; a non-null one is passed to
                // InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::LiftServicesDB.EntityDataModel.Course>("EntityDataModel.FK_Course_PreviousLicence", "Course", value);
                }
            }
        }

        #endregion

        /// <summary>
        /// Die Referenzen(auto) werden reinitializiert daher empfielt sich das Speichern per Savechanges nicht, da
        /// Bereits gespeicherte Referenzen werden erneut gesetzt in der DB
        /// </summary>
        public void ObjToRef()
        {
            // Handles OrderNumber, Course, Owner and ConsumerInfo in turn; each block runs only
            // when that related object is present, and AncestorCode, ExtendedCourse and CodeExport
            // are not touched.
            if (this.OrderNumber != null)
            {
                // A fresh EntityReference that will hold nothing but the related entity's key.
                EntityReference<OrderNumber> e = new EntityReference<OrderNumber>();
                // The key and the id must be read before the navigation property is nulled,
                // because the related object can no longer be reached afterwards.
                e.EntityKey = this.OrderNumber.EntityKey;
                // Copies the id into the scalar foreign key so the link survives as a plain value
                // as well as through the key.
                this.OrderNumberId = this.OrderNumber.Id;
                // Clears the loaded object from the relationship before the key-only reference
                // replaces it.
                this.OrderNumber = null;
                // Because e is non-null, the setter calls InitializeRelatedReference, leaving the
                // licence linked only by the former OrderNumber's EntityKey.
                this.OrderNumberReference = e;
            }
            // Course has no scalar foreign-key property in this class, so only its EntityKey is
            // carried over.
            if (this.Course != null)
            {
                EntityReference<Course> e = new EntityReference<Course>();
                e.EntityKey = this.Course.EntityKey;
                this.Course = null;
                this.CourseReference = e;
            }
            // Same sequence as for OrderNumber: capture the key, copy Owner.Id into OwnerId, clear
            // the object, then install the key-only reference.
            if (this.Owner != null)
            {
                EntityReference<UserExtension> e = new EntityReference<UserExtension>();
                e.EntityKey = this.Owner.EntityKey;
                this.OwnerId = this.Owner.Id;
                this.Owner = null;
                this.OwnerReference = e;
            }
            // Same sequence for ConsumerInfo, with its Id copied into ConsumerInfoId.
            if (this.ConsumerInfo != null)
            {
                EntityReference<ConsumerInfo> e = new EntityReference<ConsumerInfo>();
                e.EntityKey = this.ConsumerInfo.EntityKey;
                this.ConsumerInfoId = this.ConsumerInfo.Id;
                this.ConsumerInfo = null;
                this.ConsumerInfoReference = e;
            }
        }


        #region Factory Methods

        /// <summary>
        /// Creates a non-activation licence by delegating with bIsActivation set to false.
        /// </summary>
        public static Licence CreateNew(string strCode)
        {
            return CreateNew(strCode, false);
        }


        public static Licence CreateNew(string strCode, bool bIsActivation)
        {
            // Sets Id -1, the current local time as CreatedDate, UsedDate null, the given code and
            // flag; Active and ExpirationMailSended keep false, and a null code throws in the Code
            // setter.
            return new Licence()
            {
                Id = -1,
                CreatedDate = DateTime.Now,
                UsedDate = null,
                Code = strCode,
                IsActivation = bIsActivation
            };
        }
        #endregion

        #region Members

        /// <summary>
        /// This property is for the gridview only
        /// </summary>
        public string LicencePacketName
        {
            // Not a data member and not mapped, so it is computed on every read and never
            // persisted or serialized.
            get
            {
                // Both links must exist; if either OrderNumber or its LicencePacket is null, the
                // result is an empty string.
                if (OrderNumber != null && OrderNumber.LicencePacket != null)
                {
                    return OrderNumber.LicencePacket.Name;
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Returns null rather than an empty string when no OrderNumber is attached, unlike
        /// LicencePacketName.
        /// </summary>
        public string OrderNumberCode
        {
            get
            {
                if (this.OrderNumber != null)
                {
                    return this.OrderNumber.Code;
                }
                return null;
            }
        }

        /// <summary>
        /// Cached StringNumber for the consumer's number; it is not a data member, so DataContract
        /// serialization does not carry it.
        /// </summary>
        private StringNumber m_oConsumerNumber;
        public StringNumber ConsumerNumber
        {
            get
            {
                if (this.ConsumerInfo != null)
                {
                    // Rebuilds only when the cache is empty or its Value no longer equals
                    // ConsumerInfo.Number; for example, Number "42" is built once and reused, and
                    // changing it to "43" makes the next read build a new instance.
                    if (m_oConsumerNumber == null || !m_oConsumerNumber.Value.Equals(this.ConsumerInfo.Number))
                    {
                        m_oConsumerNumber = new StringNumber(this.ConsumerInfo.Number);
                    }
                }
                else
                {
                    // Without a ConsumerInfo the cache is dropped, so the getter returns null.
                    m_oConsumerNumber = null;
                }

                return m_oConsumerNumber;
            }
        }

        public string OwnerSortMember
        {
            // Returns null with no Owner; otherwise first name, last name and email joined by
            // single spaces.
            get
            {
                if (this.Owner != null)
                {
                    // StringBuilder.Append with a null string appends nothing, so missing name or
                    // email parts only leave their spaces behind.
                    StringBuilder sb = new StringBuilder();
                    sb.Append(this.Owner.Firstname);
                    sb.Append(" ");
                    sb.Append(this.Owner.Lastname);
                    sb.Append(" ");
                    sb.Append(this.Owner.Email);

                    // Trim removes only outer spaces: Firstname "", Lastname "B", Email "c" gives
                    // " B c" and then "B c", while an empty Lastname leaves the inner double
                    // space, as in "A  c".
                    return sb.ToString().Trim();
                }
                return null;
            }
        }

        public string ConsumerInfoSortMember
        {
            get
            {
                // Same format and null handling as OwnerSortMember, built from the ConsumerInfo
                // fields.
                if (this.ConsumerInfo != null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append(this.ConsumerInfo.Firstname);
                    sb.Append(" ");
                    sb.Append(this.ConsumerInfo.Lastname);
                    sb.Append(" ");
                    sb.Append(this.ConsumerInfo.Email);

                    return sb.ToString().Trim();
                }
                return null;
            }
        }

        public Licence ThisLicence
        {
            // Returns this instance, so a binding or sort expression can reach the whole Licence
            // as a property value.
            get { return this; }
        }

        public string ExpirationDateString
        {
            get
            {
                // With no expiration date the result is an empty string rather than a formatted
                // default date.
                if (ExpirationDate.HasValue)
                {
                    // The "d" specifier gives the short date pattern of the current culture, so
                    // the text varies with the thread's culture.
                    return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0:d}", this.ExpirationDate);
                }
                return string.Empty;
            }
        }

        public string AncestorCodeString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // Iterates the related collection as it is currently held in memory; with no items
                // the result is an empty string.
                foreach (AncestorCode item in this.AncestorCode)
                {
                    // A separator goes before every item except the first; an empty first code
                    // leaves the builder empty, so the next code follows without a comma.
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(item.Code);

                }
                // Codes "A" and "B" give "A, B"; a single code "A" gives just "A".
                return sb.ToString();
            }
        }

        /// <summary>
        /// Plain backing field with no EdmScalarProperty attribute, so it is never loaded from or
        /// saved to the database.
        /// </summary>
        private int? m_iActivationsCount;

        /// <summary>
        /// DataMember lets the value cross DataContract serialization, but the setter reports no
        /// change, so the change tracker never sees assignments.
        /// </summary>
        [DataMember]
        public int? ActivationsCount
        {
            get { return m_iActivationsCount; }
            set { m_iActivationsCount = value; }
        }

        #endregion
    }
}
