/*
 * Maps the row that ties an exercise to a licence packet, holds a nullable severity and an
 * optional home area, and adds helpers on top of the generated Entity Framework members. The
 * CreateNew overloads build an instance from a packet and either an exercise object or only its
 * id, and fill the foreign key ints from whichever related objects are given. ObjToRef replaces
 * loaded Exercise and LicencePacket objects with bare EntityReferences that carry only their keys.
 * Read-only properties such as ExerciseName and HomeAreaName flatten fields of the related objects
 * for display and fall back to empty values when the related object is absent.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace LiftServicesDB.EntityDataModel
{
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using LiftServicesDB.Interfaces;


    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName = "EntityDataModel", Name = "ExerciseSeverity")]
    public partial class ExerciseSeverity : EntityObject, IReferenceCloser
    {
        #region Factory Method

        /// <summary>
        /// Create a new ExerciseSeverity object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="exerciseId">Initial value of the ExerciseId property.</param>
        /// <param name="licencePacketId">Initial value of the LicencePacketId property.</param>
        public static ExerciseSeverity CreateExerciseSeverity(global::System.Int32 id, global::System.Int32 exerciseId, global::System.Int32 licencePacketId)
        {
            // Sets only the three non-nullable columns, so Severity and HomeAreaId stay null.
            ExerciseSeverity exerciseSeverity = new ExerciseSeverity();
            exerciseSeverity.Id = id;
            exerciseSeverity.ExerciseId = exerciseId;
            exerciseSeverity.LicencePacketId = licencePacketId;
            return exerciseSeverity;
        }

        /// <summary>
        /// Id is set to -1 and Severity to null. Each related object is assigned as a navigation
        /// property and, when it is not null, its Id is copied into the matching foreign key int.
        /// </summary>
        public static ExerciseSeverity CreateNew(LicencePacket oPacket, Exercise oExercise)
        {
            ExerciseSeverity oExerciseSeverity = new ExerciseSeverity();
            oExerciseSeverity.Id = -1;
            oExerciseSeverity.Severity = null;
            oExerciseSeverity.LicencePacket = oPacket;
            // The id is copied only when a packet is given, so CreateNew(null, ex) yields
            // LicencePacketId 0 and ExerciseId ex.Id.
            if (oPacket != null)
                oExerciseSeverity.LicencePacketId = oPacket.Id;
            oExerciseSeverity.Exercise = oExercise;
            if (oExercise != null)
                oExerciseSeverity.ExerciseId = oExercise.Id;
            return oExerciseSeverity;
        }

        /// <summary>
        /// Use this variant when only the exercise id is known. ExerciseId is set directly and
        /// Exercise stays unset, so EditedDate, ExerciseName and the other Exercise-based getters
        /// return their defaults until an Exercise is loaded or assigned.
        /// </summary>
        public static ExerciseSeverity CreateNew(LicencePacket oPacket, int iExerciseID)
        {
            ExerciseSeverity oExerciseSeverity = new ExerciseSeverity();
            oExerciseSeverity.Id = -1;
            oExerciseSeverity.Severity = null;
            oExerciseSeverity.LicencePacket = oPacket;
            if (oPacket != null)
                oExerciseSeverity.LicencePacketId = oPacket.Id;
            oExerciseSeverity.ExerciseId = iExerciseID;
            return oExerciseSeverity;
        }

        #endregion

        #region Added Methods

        // verlustbehaftete Datenübernahme für vereinfachtes Interface
        #region ObjToRef

        public void ObjToRef()
        {
            // Exercise übertragen
            if (this.Exercise != null)
            {
                // Und jetzt als EntityReference vergeben
                EntityReference<Exercise> oExerciseRef = new EntityReference<Exercise>();
                // The key and Id must be read before Exercise is cleared two lines below, because
                // afterwards this.Exercise is null. When Exercise is not loaded, the whole block
                // is skipped and ExerciseId keeps its current value.
                oExerciseRef.EntityKey = this.Exercise.EntityKey;
                // ExerciseId is refreshed from the object, so the int foreign key still names the
                // exercise once the object is dropped.
                this.ExerciseId = this.Exercise.Id;
                // Clearing the navigation value removes the loaded Exercise from this
                // relationship, so the reference installed next carries only the EntityKey.
                this.Exercise = null;
                // This goes through the ExerciseReference setter, which passes the non-null
                // reference on to InitializeRelatedReference.
                this.ExerciseReference = oExerciseRef;
            }

            // LicencePacket übertragen
            if (this.LicencePacket != null)
            {
                // Und jetzt als EntityReference vergeben
                EntityReference<LicencePacket> oLicencePacketRef = new EntityReference<LicencePacket>();
                // The packet follows the same sequence: read the key and Id, clear the object,
                // then install a key-only reference. When LicencePacket is not loaded, this block
                // is skipped and LicencePacketId keeps its value.
                oLicencePacketRef.EntityKey = this.LicencePacket.EntityKey;
                this.LicencePacketId = this.LicencePacket.Id;
                this.LicencePacket = null;
                this.LicencePacketReference = oLicencePacketRef;
            }
        }

        #endregion

        #region This
        /// <summary>
        /// Umleitung auf this, damit der MapDataGridRowToVO-Util funktioniert.
        /// </summary>
        public ExerciseSeverity This
        {
            get { return this; }
        }
        #endregion

        #region Methods to get data from Exercise

        #region EditedDate

        public DateTime EditedDate
        {
            get
            {
                // Like the other Exercise properties, this one returns an empty default when
                // Exercise is not loaded, for example after ObjToRef.
                if (this.Exercise == null)
                    return default(DateTime);
                return this.Exercise.EditedDate;
            }
        }
        #endregion
        #region ExerciseAuthor
        public string ExerciseAuthor
        {
            get
            {
                // Returns an empty string rather than null when no Exercise is loaded, so display
                // code can use the value directly; the description, name and file name getters
                // below do the same.
                if (this.Exercise == null)
                    return "";
                return this.Exercise.CreatedByAuthorFriendlyName;
            }
        }
        #endregion
        #region ExerciseDescription
        public string ExerciseDescription
        {
            get
            {
                if (this.Exercise == null)
                    return "";
                return this.Exercise.Description;
            }
        }
        #endregion
        #region ExerciseName
        public string ExerciseName
        {
            get
            {
                if (this.Exercise == null)
                    return "";
                return this.Exercise.Name;
            }
        }
        #endregion
        #region ExerciseStatusToEnum
        public LiftServicesDB.Util.Status ExerciseStatusToEnum
        {
            get
            {
                // Without an Exercise this returns Status.Undefined; otherwise it passes on the
                // exercise's StatusToEnum.
                if (this.Exercise == null)
                    return LiftServicesDB.Util.Status.Undefined;
                return this.Exercise.StatusToEnum;
            }
        }
        #endregion
        #region OriFilename
        public string ExerciseOriFilename
        {
            get
            {
                if (this.Exercise == null)
                    return "";
                return this.Exercise.OriFilename;
            }
        }
        #endregion
        #endregion

        #region Methods to get data from HomeArea
        #region HomeAreaName
        public string HomeAreaName
        {
            get
            {
                // HomeAreaId is nullable, so HomeArea can be absent either because none is set or
                // because it was not loaded; in both cases the name is an empty string.
                if (this.HomeArea == null)
                    return "";
                return this.HomeArea.Name;
            }
        }
        #endregion
        #endregion

        #endregion

        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        [DataMember()]
        public global::System.Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Only Id skips its setter body when the value is unchanged; the other scalar
                // setters below always run their hooks and reports.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int32 _Id;
        partial void OnIdChanging(global::System.Int32 value);
        partial void OnIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public global::System.Nullable<global::System.Int32> Severity
        {
            get
            {
                // Severity is nullable. PeriodCategoryResult.AddExerciseResult reads
                // Severity.Value on the row for the matching packet, which throws when it is null,
                // so such rows need a severity before they are used there.
                return _Severity;
            }
            set
            {
                OnSeverityChanging(value);
                ReportPropertyChanging("Severity");
                _Severity = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Severity");
                OnSeverityChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _Severity;
        partial void OnSeverityChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnSeverityChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMember()]
        public global::System.Nullable<global::System.Int32> HomeAreaId
        {
            get
            {
                return _HomeAreaId;
            }
            set
            {
                OnHomeAreaIdChanging(value);
                ReportPropertyChanging("HomeAreaId");
                // Writing HomeAreaId changes only the int; HomeArea is read through its own
                // relationship reference.
                _HomeAreaId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("HomeAreaId");
                OnHomeAreaIdChanged();
            }
        }
        private global::System.Nullable<global::System.Int32> _HomeAreaId;
        partial void OnHomeAreaIdChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnHomeAreaIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.Int32 ExerciseId
        {
            get
            {
                return _ExerciseId;
            }
            set
            {
                // ExerciseId and LicencePacketId are non-nullable ints, so an instance built
                // without the related object keeps 0 in them.
                OnExerciseIdChanging(value);
                ReportPropertyChanging("ExerciseId");
                _ExerciseId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ExerciseId");
                OnExerciseIdChanged();
            }
        }
        private global::System.Int32 _ExerciseId;
        partial void OnExerciseIdChanging(global::System.Int32 value);
        partial void OnExerciseIdChanged();

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember()]
        public global::System.Int32 LicencePacketId
        {
            get
            {
                return _LicencePacketId;
            }
            set
            {
                OnLicencePacketIdChanging(value);
                ReportPropertyChanging("LicencePacketId");
                _LicencePacketId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LicencePacketId");
                OnLicencePacketIdChanged();
            }
        }
        private global::System.Int32 _LicencePacketId;
        partial void OnLicencePacketIdChanging(global::System.Int32 value);
        partial void OnLicencePacketIdChanged();

        #endregion


        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseSeverity_HomeArea", "HomeArea")]
        public HomeArea HomeArea
        {
            get
            {
                // Resolved through FK_ExerciseSeverity_HomeArea; the value is null when the
                // reference is not loaded, and HomeAreaName checks for that.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HomeArea>("EntityDataModel.FK_ExerciseSeverity_HomeArea", "HomeArea").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HomeArea>("EntityDataModel.FK_ExerciseSeverity_HomeArea", "HomeArea").Value = value;
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<HomeArea> HomeAreaReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<HomeArea>("EntityDataModel.FK_ExerciseSeverity_HomeArea", "HomeArea");
            }
            set
            {
                // Null is ignored and the current reference is kept; a non-null one is installed
                // with InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<HomeArea>("EntityDataModel.FK_ExerciseSeverity_HomeArea", "HomeArea", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseSeverity_Exercise", "Exercise")]
        public Exercise Exercise
        {
            get
            {
                // Returns the reference's Value, which is null when not loaded; the Exercise-based
                // getters above test for null before reading any field.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Exercise>("EntityDataModel.FK_ExerciseSeverity_Exercise", "Exercise").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Exercise>("EntityDataModel.FK_ExerciseSeverity_Exercise", "Exercise").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Exercise> ExerciseReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Exercise>("EntityDataModel.FK_ExerciseSeverity_Exercise", "Exercise");
            }
            set
            {
                // As with HomeAreaReference, null is dropped; ObjToRef passes a newly built
                // non-null reference here.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Exercise>("EntityDataModel.FK_ExerciseSeverity_Exercise", "Exercise", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseSeverity_LicencePacket", "LicencePacket")]
        public LicencePacket LicencePacket
        {
            get
            {
                // Null when the packet is not loaded; CreateNew assigns this directly from its
                // oPacket argument, even when that argument is null.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicencePacket>("EntityDataModel.FK_ExerciseSeverity_LicencePacket", "LicencePacket").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicencePacket>("EntityDataModel.FK_ExerciseSeverity_LicencePacket", "LicencePacket").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<LicencePacket> LicencePacketReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicencePacket>("EntityDataModel.FK_ExerciseSeverity_LicencePacket", "LicencePacket");
            }
            set
            {
                // Same rule as the other reference setters: null is ignored and a non-null
                // reference is installed.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<LicencePacket>("EntityDataModel.FK_ExerciseSeverity_LicencePacket", "LicencePacket", value);
                }
            }
        }

        #endregion
    }

    #endregion
}
