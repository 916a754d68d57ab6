/*
 * Maps one row that links an exercise to a series structure onto an Entity Framework EntityObject,
 * with two more optional series-structure links called level 1 and level 2. Each navigation
 * property and its matching Reference property read and write the same relationship-manager entry,
 * keyed by a relationship name and a role string. The scalar Id properties hold the foreign keys
 * separately. ObjToRef turns loaded related objects back into key-only references and copies their
 * Ids into those scalars, so an instance received over web services can be attached again.
 * Read-only helpers forward exercise data with empty defaults, and the IDragableFileObjects
 * members pass straight through to the exercise.
 */
namespace LiftServicesDB.EntityDataModel
{
    using System;
    using System.Data.Objects.DataClasses;
    using LiftServicesDB.Interfaces;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    /// <summary>
    /// DataContract with IsReference=true makes the serializer keep object identity, so a related
    /// entity reached twice is written once and referenced after that.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="Exercise2SeriesStructure")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public class Exercise2SeriesStructure : EntityObject, IDragableFileObjects, IReferenceCloser
    {


        #region Relationships
        /// <summary>
        /// XmlIgnore and SoapIgnore keep the related Exercise out of XML and SOAP serialization,
        /// while DataMember keeps it in data-contract serialization; the getter returns the
        /// reference's Value, which is null when no Exercise is loaded.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise2SeriesStructure_Exercise", "Exercise")]
        public Exercise Exercise
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Exercise>("EntityDataModel.FK_Exercise2SeriesStructure_Exercise", "Exercise").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Exercise>("EntityDataModel.FK_Exercise2SeriesStructure_Exercise", "Exercise").Value = value;
            }
        }
        /// <summary>
        /// Exposes the EntityReference itself, which can carry an EntityKey without the Exercise
        /// being loaded; ObjToRef installs such a key-only reference through this setter, and a
        /// null assignment leaves the current reference in place.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Exercise> ExerciseReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Exercise>("EntityDataModel.FK_Exercise2SeriesStructure_Exercise", "Exercise");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Exercise>("EntityDataModel.FK_Exercise2SeriesStructure_Exercise", "Exercise", value);
                }
            }
        }

        /// <summary>
        /// Optional link to a series structure under relationship
        /// FK_Exercise_SeriesStructureLevel1; its foreign key is the nullable
        /// SeriesStructureLevel1Id, so an empty link is allowed.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_SeriesStructureLevel1", "SeriesStructure")]
        public SeriesStructure SeriesStructureLevel1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>("EntityDataModel.FK_Exercise_SeriesStructureLevel1", "SeriesStructure").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>("EntityDataModel.FK_Exercise_SeriesStructureLevel1", "SeriesStructure").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<SeriesStructure> SeriesStructureLevel1Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>("EntityDataModel.FK_Exercise_SeriesStructureLevel1", "SeriesStructure");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SeriesStructure>("EntityDataModel.FK_Exercise_SeriesStructureLevel1", "SeriesStructure", value);
                }
            }
        }
        /// <summary>
        /// Same shape as SeriesStructureLevel1 but under a separate relationship name, so the two
        /// levels can point to different series structures at the same time.
        /// </summary>
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_SeriesStructureLevel2", "SeriesStructure")]
        [XmlIgnore()]
        public SeriesStructure SeriesStructureLevel2
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>("EntityDataModel.FK_Exercise_SeriesStructureLevel2", "SeriesStructure").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>("EntityDataModel.FK_Exercise_SeriesStructureLevel2", "SeriesStructure").Value = value;
            }
        }
        /// <summary>
        /// Browsable is set to false, since it causes circular refeence in xml. 
        /// </summary>
        [DataMemberAttribute()]
        [BrowsableAttribute(false)]
        public EntityReference<SeriesStructure> SeriesStructureLevel2Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>("EntityDataModel.FK_Exercise_SeriesStructureLevel2", "SeriesStructure");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SeriesStructure>("EntityDataModel.FK_Exercise_SeriesStructureLevel2", "SeriesStructure", value);
                }
            }
        }
        #endregion








        #region Relationships
        /// <summary>
        /// The required series structure of this link; SeriesStructureId is its non-nullable
        /// foreign key, and SeriesStructurePath is derived from it.
        /// </summary>
        [XmlIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise2SeriesStructure_SeriesStructure", "SeriesStructure")]
        [SoapIgnore()]
        public SeriesStructure SeriesStructure
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>("EntityDataModel.FK_Exercise2SeriesStructure_SeriesStructure", "SeriesStructure").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>("EntityDataModel.FK_Exercise2SeriesStructure_SeriesStructure", "SeriesStructure").Value = value;
            }
        }
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<SeriesStructure> SeriesStructureReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>("EntityDataModel.FK_Exercise2SeriesStructure_SeriesStructure", "SeriesStructure");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<SeriesStructure>("EntityDataModel.FK_Exercise2SeriesStructure_SeriesStructure", "SeriesStructure", value);
                }
            }
        }
        #endregion

        /// <summary>
        /// call this to 
        /// 1. init EntityReference and EntityKey  which are  not stored with ws
        /// 2. set related object = null
        /// 3. other inits
        /// after an DB-Object-Instance was sent using WebServices
        /// </summary>
        public void ObjToRef()
        {

            // Each block reads the EntityKey and Id before clearing the navigation property,
            // because once it is set to null the property returns null and neither value can be
            // read. Example: a loaded SeriesStructure with Id 7 leaves SeriesStructureId = 7,
            // SeriesStructure = null, and a reference that holds only its key.
            if (this.SeriesStructure != null)
            {
                EntityReference<SeriesStructure> entref = new EntityReference<SeriesStructure>();
                entref.EntityKey = this.SeriesStructure.EntityKey;

                SeriesStructureId = this.SeriesStructure.Id;
                this.SeriesStructure = null;
                // The new reference carries the key but no object, and it replaces the
                // relationship entry through the Reference setter, which calls
                // InitializeRelatedReference.
                this.SeriesStructureReference = entref;
            }

            // Exercise is handled the same way; when Exercise is null, ExerciseId and
            // ExerciseReference are left as they are.
            if (this.Exercise != null)
            {
                EntityReference<Exercise> entref = new EntityReference<Exercise>();
                entref.EntityKey = this.Exercise.EntityKey;

                ExerciseId = this.Exercise.Id;
                this.Exercise = null;
                this.ExerciseReference = entref;
            }
            // The optional level links follow the same steps and write into their nullable Id
            // scalars; when a level is null, its Id keeps whatever value it had.
            if (this.SeriesStructureLevel1 != null)
            {
                EntityReference<SeriesStructure> entref = new EntityReference<SeriesStructure>();
                entref.EntityKey = this.SeriesStructureLevel1.EntityKey;

                SeriesStructureLevel1Id = this.SeriesStructureLevel1.Id;
                this.SeriesStructureLevel1 = null;
                this.SeriesStructureLevel1Reference = entref;
            }

            if (this.SeriesStructureLevel2 != null)
            {
                EntityReference<SeriesStructure> entref = new EntityReference<SeriesStructure>();
                entref.EntityKey = this.SeriesStructureLevel2.EntityKey;

                SeriesStructureLevel2Id = this.SeriesStructureLevel2.Id;
                this.SeriesStructureLevel2 = null;
                this.SeriesStructureLevel2Reference = entref;
            }
        }


        #region (not in EDM)
        /// <summary>
        /// Path of the linked series structure as built by its GetPath with "/" as separator, or
        /// null when SeriesStructure is null.
        /// </summary>
        public string SeriesStructurePath
        {
            get
            {
                if (SeriesStructure != null)
                    return SeriesStructure.GetPath("/");
                else return null;
            }
        }

        /// <summary>
        /// Like the other computed members this returns an empty default when the exercise is not
        /// loaded.
        /// </summary>
        public DateTime EditedDate
        {
            // default(DateTime) is DateTime.MinValue, so callers get that value rather than an
            // exception when Exercise is null.
            get { return this.Exercise == null ? default(DateTime) : this.Exercise.EditedDate; }
        }

        /// <summary>
        /// Returns the author's friendly name from the exercise, or an empty string when Exercise
        /// is null, which is also the case after ObjToRef has cleared it.
        /// </summary>
        public String ExerciseAuthor
        {
            get
            {
                if (this.Exercise == null)
                    return "";
                else return this.Exercise.CreatedByAuthorFriendlyName;
            }
        }

        /**
         * description of the associated exercise.
         * 
         * @return the description or empty string, if no exercise
         * */
        public String ExerciseDescription
        {
            get
            {
                if (this.Exercise == null)
                    return "";
                else return this.Exercise.Description;
            }
        }

        /**
         * name of the associated exercise.
         * 
         * @return the name or empty string, if no exercise
         * */
        public String ExerciseName
        {
            get
            {
                if (this.Exercise == null)
                    return "";
                else return this.Exercise.Name;
            }
        }

        /// <summary>
        /// Returns the exercise's mapped status, falling back to Status.Undefined when Exercise is
        /// null.
        /// </summary>
        public LiftServicesDB.Util.Status ExerciseStatusToEnum
        {
            get
            {
                if (Exercise == null)
                    return LiftServicesDB.Util.Status.Undefined;
                else
                    return this.Exercise.StatusToEnum;
            }
        }

        /// <summary>
        /// Same null rule as ExerciseName; unlike OriFilename below, this getter tolerates a
        /// missing exercise.
        /// </summary>
        public String ExerciseOriFilename
        {
            get
            {
                if (this.Exercise == null)
                    return "";
                else return this.Exercise.OriFilename;
            }
        }

        #endregion
        #region IDragableFileObject


        /// <summary>
        /// Implements the IDragableFileObjects member by forwarding both accessors to the Exercise,
        /// so Exercise must be non-null, for example not yet cleared by ObjToRef, before either is
        /// used.
        /// </summary>
        public String OriFilename
        {
            get { return this.Exercise.OriFilename; }
            set { this.Exercise.OriFilename = value; }
        }


        /// <summary>
        /// Writes go to the related Exercise instance, so any other object that holds the same
        /// Exercise instance sees the new value too.
        /// </summary>
        public String DownloadUrlAsString
        {
            get { return this.Exercise.DownloadUrlAsString; }
            set { this.Exercise.DownloadUrlAsString = value; }
        }

        #endregion


        /// <summary>
        /// Create a new Exercise2SeriesStructure object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="exerciseId">Initial value of the ExerciseId property.</param>
        /// <param name="seriesStructureId">Initial value of the SeriesStructureId property.</param>
        public static Exercise2SeriesStructure CreateExercise2SeriesStructure(int id, int exerciseId, int seriesStructureId)
        {
            // Only the non-nullable scalars are set; SeriesStructureLevel1Id and
            // SeriesStructureLevel2Id stay null and no navigation property is loaded.
            return new Exercise2SeriesStructure
            {
                Id = id,
                ExerciseId = exerciseId,
                SeriesStructureId = seriesStructureId
            };
        }
        #region Primitive Properties

        /// <summary>
        /// Entity key. Changing and changed notifications are reported only when the value differs,
        /// so assigning the same Id raises none, unlike the other scalar setters here.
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
        /// Foreign key of the required Exercise link, written by ObjToRef and
        /// CreateExercise2SeriesStructure; every assignment reports a change, even when the value
        /// is equal.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public int ExerciseId
        {
            get
            {
                return this._ExerciseId;
            }
            set
            {
                this.ReportPropertyChanging("ExerciseId");
                this._ExerciseId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ExerciseId");
            }
        }
        private int _ExerciseId;

        /// <summary>
        /// Nullable foreign key for the level 1 link; null means that no level 1 series structure
        /// is recorded.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<int> SeriesStructureLevel1Id
        {
            get
            {
                return this._SeriesStructureLevel1Id;
            }
            set
            {
                this.ReportPropertyChanging("SeriesStructureLevel1Id");
                this._SeriesStructureLevel1Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("SeriesStructureLevel1Id");
            }
        }
        private global::System.Nullable<int> _SeriesStructureLevel1Id;

        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<int> SeriesStructureLevel2Id
        {
            get
            {
                return this._SeriesStructureLevel2Id;
            }
            set
            {
                this.ReportPropertyChanging("SeriesStructureLevel2Id");
                this._SeriesStructureLevel2Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("SeriesStructureLevel2Id");
            }
        }
        private global::System.Nullable<int> _SeriesStructureLevel2Id;

        /// <summary>
        /// Non-nullable foreign key for the main series structure link, written by ObjToRef from
        /// SeriesStructure.Id.
        /// </summary>
        [DataMemberAttribute()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public int SeriesStructureId
        {
            get
            {
                return this._SeriesStructureId;
            }
            set
            {
                this.ReportPropertyChanging("SeriesStructureId");
                this._SeriesStructureId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("SeriesStructureId");
            }
        }
        private int _SeriesStructureId;

        #endregion
}
}
