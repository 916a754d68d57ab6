/*
 * Represents a home area that belongs to a licence packet as an Entity Framework EntityObject,
 * with related collections of exercise severities and DynamicExercise2LicencePacket rows. Besides
 * the mapped scalars it keeps two values outside the model: a TempId GUID string assigned in the
 * constructor, and a picture download URL that InitDownloadUrls builds from a base URL and
 * PictureUri. CreateNew fills a fresh instance with defaults and a packet. ObjToRef later swaps
 * the loaded packet for a key-only reference and copies its Id into LicencePacketId, so the object
 * can be attached again after it has travelled through web services.
 */
namespace LiftServicesDB.EntityDataModel
{
    using System;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using LiftServicesDB.Interfaces;
    using System.Xml.Serialization;
    using System.Xml;
    

    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="HomeArea")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class HomeArea : EntityObject, IReferenceCloser
    {
        /// <summary>
        /// Backing field for the computed picture URL; it is not an EDM property, so the database
        /// never reads or writes it, and only InitDownloadUrls, the property setter or
        /// deserialization fill it.
        /// </summary>
        private string m_strDownloadUrlPicture;

        /// <summary>
        /// Each new instance gets a distinct GUID string in TempId, which tells unsaved instances
        /// apart even when several share the same Id, such as -1 from CreateNew.
        /// </summary>
        public HomeArea()
        {
            this.TempId = Guid.NewGuid().ToString();
        }
        
        /// <summary>
        /// DataMember exposes the computed URL to data-contract clients; the setter stores the
        /// value as given and does not rebuild it from PictureUri.
        /// </summary>
        [DataMemberAttribute()]
        public string PictureDownloadUrlAsString
        {
            get
            {
                return m_strDownloadUrlPicture;
            }
            set
            {
                m_strDownloadUrlPicture = value;
            }
        }

        /// <summary>
        /// Collection side of the exercise severity relationship; the setter calls
        /// InitializeRelatedCollection and ignores null, so a null assignment leaves the current
        /// collection in place.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [System.Xml.Serialization.SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseSeverity_HomeArea", "ExerciseSeverity")]
        public EntityCollection<ExerciseSeverity> ExerciseSeverity
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ExerciseSeverity>("EntityDataModel.FK_ExerciseSeverity_HomeArea", "ExerciseSeverity");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ExerciseSeverity>("EntityDataModel.FK_ExerciseSeverity_HomeArea", "ExerciseSeverity", value);
                }
            }
        }
        /// <summary>
        /// The owning licence packet; ObjToRef reads it, so it must be loaded there for
        /// LicencePacketId to be refreshed.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        [System.Xml.Serialization.SoapIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_HomeArea_LicencePacket", "LicencePacket")]
        public LicencePacket LicencePacket
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicencePacket>("EntityDataModel.FK_HomeArea_LicencePacket", "LicencePacket").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicencePacket>("EntityDataModel.FK_HomeArea_LicencePacket", "LicencePacket").Value = value;
            }
        }
        /// <summary>
        /// Reference form of the licence packet link, which can hold just an EntityKey; ObjToRef
        /// installs a key-only reference through this setter.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<LicencePacket> LicencePacketReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicencePacket>("EntityDataModel.FK_HomeArea_LicencePacket", "LicencePacket");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<LicencePacket>("EntityDataModel.FK_HomeArea_LicencePacket", "LicencePacket", value);
                }
            }
        }
        /// <summary>
        /// DynamicExercise2LicencePacket rows tied to this home area; ObjToRef leaves this
        /// collection and ExerciseSeverity untouched.
        /// </summary>
        [System.Xml.Serialization.SoapIgnore]
        [System.Xml.Serialization.XmlIgnore]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_DynamicExercise2LicencePacket_HomeArea", "DynamicExercise2LicencePacket")]
        public EntityCollection<DynamicExercise2LicencePacket> DynamicExercise2LicencePacketCollection
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DynamicExercise2LicencePacket>("EntityDataModel.FK_DynamicExercise2LicencePacket_HomeArea", "DynamicExercise2LicencePacket");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DynamicExercise2LicencePacket>("EntityDataModel.FK_DynamicExercise2LicencePacket_HomeArea", "DynamicExercise2LicencePacket", value);
                }
            }
        }


        /// <summary>
        /// Not marked DataMember, so data-contract serialization leaves it out;
        /// DataContractSerializer does not run constructors, so a deserialized HomeArea has a null
        /// TempId.
        /// </summary>
        public string TempId { get; set; }

        /**
        * call this to 
        * 1. init EntityReference and EntityKey  which are  not stored with ws
        * 2. set related object = null
        * 3. other inits
        * after an DB-Object-Instance was sent using WebServices
        * */
        public void ObjToRef()
        {

            // The key and Id are captured before LicencePacket is set to null, because afterwards
            // the property returns null. Example: a loaded packet with Id 3 leaves LicencePacketId
            // = 3, LicencePacket = null, and a reference that holds only the packet's key; a null
            // packet changes nothing.
            if (this.LicencePacket != null)
            {
                EntityReference<LicencePacket> entref = new EntityReference<LicencePacket>();
                entref.EntityKey = this.LicencePacket.EntityKey;

                LicencePacketId = LicencePacket.Id;
                this.LicencePacket = null;
                this.LicencePacketReference = entref;
            }
        }

        /// <summary>
        /// Builds an unsaved home area with Id -1, both dates from separate DateTime.Now reads,
        /// empty user names and IsMedalRelevant true. The empty strings pass the non-nullable
        /// CreatedUser and EditedUser setters, whereas a null strName is rejected by the Name
        /// setter.
        /// </summary>
        public static HomeArea CreateNew(LicencePacket oPacket, string strName)
        {
            HomeArea oResult = new HomeArea();
            oResult.Id = -1;
            oResult.EditedDate = DateTime.Now;
            oResult.EditedUser = "";
            oResult.CreatedDate = DateTime.Now;
            oResult.CreatedUser = "";
            oResult.LicencePacket = oPacket;
            oResult.IsMedalRelevant = true;

            // With a null packet, LicencePacketId keeps its default of 0; otherwise it mirrors the
            // packet's Id so that the scalar and the navigation property agree.
            if (oPacket != null)
            {
                oResult.LicencePacketId = oPacket.Id;
            }
            oResult.Name = strName;
            return oResult;

        }





        /// <summary>
        /// Builds the picture URL by plain concatenation with no separator added, so a base of
        /// "files/" and a PictureUri of "a.png" give "files/a.png". A null or empty PictureUri
        /// clears the URL. Returns this so that calls can be chained.
        /// </summary>
        public HomeArea InitDownloadUrls(string strDownloadUrl)
        {
            if (String.IsNullOrEmpty(this.PictureUri))
            {
                m_strDownloadUrlPicture = null;
            }
            else
            {
                m_strDownloadUrlPicture = strDownloadUrl + PictureUri;

            }


            return this;
        }


        /// <summary>
        /// Create a new HomeArea object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="createdDate">Initial value of the CreatedDate property.</param>
        /// <param name="createdUser">Initial value of the CreatedUser property.</param>
        /// <param name="editedDate">Initial value of the EditedDate property.</param>
        /// <param name="editedUser">Initial value of the EditedUser property.</param>
        /// <param name="licencePacketId">Initial value of the LicencePacketId property.</param>
        /// <param name="isMedalRelevant">Initial value of the IsMedalRelevant property.</param>
        public static HomeArea CreateHomeArea(int id, string name, global::System.DateTime createdDate, string createdUser, global::System.DateTime editedDate, string editedUser, int licencePacketId, bool isMedalRelevant)
        {
            // Sets every non-nullable scalar; PictureUri, PictureOriFilename, OrderNumber,
            // FileSize and Description stay null, and the constructor still assigns TempId.
            return new HomeArea
            {
                Id = id,
                Name = name,
                CreatedDate = createdDate,
                CreatedUser = createdUser,
                EditedDate = editedDate,
                EditedUser = editedUser,
                LicencePacketId = licencePacketId,
                IsMedalRelevant = isMedalRelevant
            };
        }
        #region Primitive Properties

        /// <summary>
        /// Entity key; change notifications are raised only when the value differs, unlike the
        /// other setters in this class.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public int Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                if (this._Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private int _Id;

        /// <summary>
        /// Required name: the false flag passed to SetValidValue makes a null value fail instead of
        /// being stored.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this.ReportPropertyChanging("Name");
                this._Name = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Name");
            }
        }
        private string _Name;

        /// <summary>
        /// Relative picture location used by InitDownloadUrls; null or empty means the home area
        /// gets no picture URL.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string PictureUri
        {
            get
            {
                return this._PictureUri;
            }
            set
            {
                this.ReportPropertyChanging("PictureUri");
                this._PictureUri = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("PictureUri");
            }
        }
        private string _PictureUri;

        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public string PictureOriFilename
        {
            get
            {
                return this._PictureOriFilename;
            }
            set
            {
                this.ReportPropertyChanging("PictureOriFilename");
                this._PictureOriFilename = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("PictureOriFilename");
            }
        }
        private string _PictureOriFilename;

        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<int> OrderNumber
        {
            get
            {
                return this._OrderNumber;
            }
            set
            {
                this.ReportPropertyChanging("OrderNumber");
                this._OrderNumber = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("OrderNumber");
            }
        }
        private global::System.Nullable<int> _OrderNumber;

        /// <summary>
        /// Non-nullable creation timestamp, stored as given; CreateNew fills it and EditedDate from
        /// DateTime.Now.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.DateTime CreatedDate
        {
            get
            {
                return this._CreatedDate;
            }
            set
            {
                this.ReportPropertyChanging("CreatedDate");
                this._CreatedDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreatedDate");
            }
        }
        private global::System.DateTime _CreatedDate;

        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string CreatedUser
        {
            get
            {
                return this._CreatedUser;
            }
            set
            {
                this.ReportPropertyChanging("CreatedUser");
                this._CreatedUser = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CreatedUser");
            }
        }
        private string _CreatedUser;

        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.DateTime EditedDate
        {
            get
            {
                return this._EditedDate;
            }
            set
            {
                this.ReportPropertyChanging("EditedDate");
                this._EditedDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("EditedDate");
            }
        }
        private global::System.DateTime _EditedDate;

        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string EditedUser
        {
            get
            {
                return this._EditedUser;
            }
            set
            {
                this.ReportPropertyChanging("EditedUser");
                this._EditedUser = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("EditedUser");
            }
        }
        private string _EditedUser;

        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<int> FileSize
        {
            get
            {
                return this._FileSize;
            }
            set
            {
                this.ReportPropertyChanging("FileSize");
                this._FileSize = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("FileSize");
            }
        }
        private global::System.Nullable<int> _FileSize;

        /// <summary>
        /// Non-nullable foreign key to the licence packet, written by CreateNew and ObjToRef from
        /// the packet's Id.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public int LicencePacketId
        {
            get
            {
                return this._LicencePacketId;
            }
            set
            {
                this.ReportPropertyChanging("LicencePacketId");
                this._LicencePacketId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LicencePacketId");
            }
        }
        private int _LicencePacketId;

        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public bool IsMedalRelevant
        {
            get
            {
                return this._IsMedalRelevant;
            }
            set
            {
                this.ReportPropertyChanging("IsMedalRelevant");
                this._IsMedalRelevant = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IsMedalRelevant");
            }
        }
        private bool _IsMedalRelevant;

        /// <summary>
        /// Optional text; unlike Name, the true flag lets SetValidValue accept null.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                this.ReportPropertyChanging("Description");
                this._Description = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Description");
            }
        }
        private string _Description;



        #endregion


}

}
