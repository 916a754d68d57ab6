/*
 * Maps one exercise row for the Entity Framework object context and carries it across WCF as a
 * data contract. Each scalar property keeps its value in a private field and wraps every write in
 * ReportPropertyChanging and ReportPropertyChanged, so the change tracker sees each edit before
 * and after the field changes. Navigation properties keep no field of their own: they read and
 * write through the RelationshipManager, looked up by association name and role name. StatusToEnum
 * and CreatedByAuthorFriendlyName derive display values from Status, Corrupted and the loaded
 * author. DownloadUrlAsString is a plain field outside the model that travels only in
 * serialization. IsReference on the data contract keeps object identity, so the cycles between an
 * exercise and its severity, bill and link rows are written once per object.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LiftServicesDB.Interfaces;

namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// Eine Übung, wie ein Autor oder Tutor sie hochgeladen hat, mit Status, Kategorien und Schwierigkeitsgraden je Lizenzpaket.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="Exercise")]
    public partial class Exercise : EntityObject, IDragableFileObjects
    {
        #region Public Properties

        /// <summary>
        /// Wie bei vw_ExerciseList: Corrupted geht vor dem gespeicherten Status.
        /// </summary>
        public LiftServicesDB.Util.Status StatusToEnum
        {
            // Computed on every read from Corrupted and Status; nothing is cached, so a later
            // change to either property shows up on the next read.
            get
            {
                // Corrupted is checked first, so a corrupted exercise reports Corrupted whatever
                // number Status holds, and the stored Status is left untouched.
                if (this.Corrupted)
                    return LiftServicesDB.Util.Status.Corrupted;
                // Enum.GetName turns the stored int into the member name, and Enum.Parse turns
                // that name back into the member. For a defined value the result equals a direct
                // cast: a Status of 2 yields whichever Status member is declared with value 2. A
                // number with no member makes GetName return null, and Enum.Parse then throws
                // ArgumentNullException, so an undefined status fails here instead of being
                // returned as an unnamed enum value.
                return (LiftServicesDB.Util.Status)Enum.Parse(typeof(LiftServicesDB.Util.Status), Enum.GetName(typeof(LiftServicesDB.Util.Status), this.Status));
            }
        }

        /// <summary>
        /// Leer, solange kein Autor geladen ist; sortiert wird über CreatedByAuthor (OrderParameterMapper).
        /// </summary>
        public string CreatedByAuthorFriendlyName
        {
            get
            {
                // CreatedByAuthor is null both when no author is related and when the reference
                // has not been brought into the context. In either case callers get an empty
                // string instead of a NullReferenceException, so an empty name does not prove that
                // no author exists.
                if (this.CreatedByAuthor != null)
                    return this.CreatedByAuthor.FriendlyName;
                return string.Empty;
            }
        }

        /// <summary>
        /// Der Downloadlink, den der Dienst vor der Übergabe setzt.
        /// </summary>
        [DataMemberAttribute()]
        public string DownloadUrlAsString
        {
            // Plain auto-style accessors: no ReportPropertyChanging or ReportPropertyChanged, so
            // setting the URL never marks the entity as modified.
            get { return m_strDownloadUrlAsString; }
            set { m_strDownloadUrlAsString = value; }
        }
        /// <summary>
        /// Has no EdmScalarProperty attribute, so the object context neither maps, tracks nor saves
        /// it; the value lives only on this instance and in the DataContract payload, and it is
        /// null on any Exercise freshly read from the database.
        /// </summary>
        private string m_strDownloadUrlAsString;

        #endregion

        #region Primitive Properties

        /// <summary>
        /// EntityKeyProperty=true makes Id the entity key, and the object context identifies and
        /// deduplicates instances by it.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // The equality guard skips the notifications when the current key is assigned
                // again, for example during deserialization. The Entity Framework throws when a
                // key property of an entity tracked as unchanged, modified or deleted reports a
                // change, so a real change of key must happen while the entity is detached or
                // still Added.
                if (_Id != value)
                {
                    // Changing is reported before the field is written so the tracker can still
                    // capture the original value; writing first would lose it.
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private int _Id;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                // Unlike Id, there is no equality check: every assignment, even one with the
                // current value, is reported, and the tracker marks Name as modified.
                ReportPropertyChanging("Name");
                // The true argument allows null; the string overload of SetValidValue throws
                // ConstraintException for null when passed false, so this flag has to agree with
                // IsNullable in the attribute.
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
            }
        }
        private string _Name;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
            }
        }
        private string _Description;

        /// <summary>
        /// IsNullable=false on a non-nullable DateTime: a new Exercise holds DateTime.MinValue
        /// until a caller sets it, and that is the value it carries into SaveChanges.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public System.DateTime EditedDate
        {
            get
            {
                return _EditedDate;
            }
            set
            {
                ReportPropertyChanging("EditedDate");
                // For value types SetValidValue adds no check and passes the value through
                // unchanged.
                _EditedDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("EditedDate");
            }
        }
        private System.DateTime _EditedDate;

        /// <summary>
        /// Stored as a plain int, so any number can be assigned without error; only StatusToEnum
        /// maps it to the Status enum, and an undefined number fails there, not here.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int Status
        {
            get
            {
                return _Status;
            }
            set
            {
                ReportPropertyChanging("Status");
                _Status = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Status");
            }
        }
        private int _Status;

        /// <summary>
        /// StatusToEnum reads this before Status: setting it true overrides the reported status,
        /// and clearing it restores whatever Status still holds.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool Corrupted
        {
            get
            {
                return _Corrupted;
            }
            set
            {
                ReportPropertyChanging("Corrupted");
                _Corrupted = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Corrupted");
            }
        }
        private bool _Corrupted;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool TutorEvaluation
        {
            get
            {
                return _TutorEvaluation;
            }
            set
            {
                ReportPropertyChanging("TutorEvaluation");
                _TutorEvaluation = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TutorEvaluation");
            }
        }
        private bool _TutorEvaluation;

        /// <summary>
        /// Nullable, so null and 0 are different stored values; code that sums or compares it must
        /// decide how to treat null.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> TotalExercises
        {
            get
            {
                return _TotalExercises;
            }
            set
            {
                ReportPropertyChanging("TotalExercises");
                _TotalExercises = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TotalExercises");
            }
        }
        private global::System.Nullable<int> _TotalExercises;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string OriFilename
        {
            get
            {
                return _OriFilename;
            }
            set
            {
                ReportPropertyChanging("OriFilename");
                _OriFilename = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("OriFilename");
            }
        }
        private string _OriFilename;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> CreatedByAuthorId
        {
            get
            {
                return _CreatedByAuthorId;
            }
            set
            {
                ReportPropertyChanging("CreatedByAuthorId");
                _CreatedByAuthorId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedByAuthorId");
            }
        }
        private global::System.Nullable<int> _CreatedByAuthorId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> CreatedByTutorId
        {
            get
            {
                return _CreatedByTutorId;
            }
            set
            {
                ReportPropertyChanging("CreatedByTutorId");
                _CreatedByTutorId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedByTutorId");
            }
        }
        private global::System.Nullable<int> _CreatedByTutorId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> AuthorPaidInYearId
        {
            get
            {
                return _AuthorPaidInYearId;
            }
            set
            {
                ReportPropertyChanging("AuthorPaidInYearId");
                _AuthorPaidInYearId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AuthorPaidInYearId");
            }
        }
        private global::System.Nullable<int> _AuthorPaidInYearId;

        /// <summary>
        /// CategoryId and the three level ids are independent nullable columns; nothing in this
        /// class keeps them consistent with each other or with the Category references below.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> CategoryId
        {
            get
            {
                return _CategoryId;
            }
            set
            {
                ReportPropertyChanging("CategoryId");
                _CategoryId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CategoryId");
            }
        }
        private global::System.Nullable<int> _CategoryId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> CategoryLevel1Id
        {
            get
            {
                return _CategoryLevel1Id;
            }
            set
            {
                ReportPropertyChanging("CategoryLevel1Id");
                _CategoryLevel1Id = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CategoryLevel1Id");
            }
        }
        private global::System.Nullable<int> _CategoryLevel1Id;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> CategoryLevel2Id
        {
            get
            {
                return _CategoryLevel2Id;
            }
            set
            {
                ReportPropertyChanging("CategoryLevel2Id");
                _CategoryLevel2Id = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CategoryLevel2Id");
            }
        }
        private global::System.Nullable<int> _CategoryLevel2Id;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> CategoryLevel3Id
        {
            get
            {
                return _CategoryLevel3Id;
            }
            set
            {
                ReportPropertyChanging("CategoryLevel3Id");
                _CategoryLevel3Id = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CategoryLevel3Id");
            }
        }
        private global::System.Nullable<int> _CategoryLevel3Id;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> DynamicExerciseId
        {
            get
            {
                return _DynamicExerciseId;
            }
            set
            {
                ReportPropertyChanging("DynamicExerciseId");
                _DynamicExerciseId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DynamicExerciseId");
            }
        }
        private global::System.Nullable<int> _DynamicExerciseId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> ExerciseAffinityId
        {
            get
            {
                return _ExerciseAffinityId;
            }
            set
            {
                ReportPropertyChanging("ExerciseAffinityId");
                _ExerciseAffinityId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ExerciseAffinityId");
            }
        }
        private global::System.Nullable<int> _ExerciseAffinityId;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// XmlIgnore and SoapIgnore keep the XML and SOAP serializers from walking into the related
        /// graph, while DataMember still includes the reference in DataContract serialization,
        /// where IsReference handles cycles back to this exercise.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_Author", "UserExtension")]
        public UserExtension CreatedByAuthor
        {
            get
            {
                // Value is null when no related UserExtension is attached to this end of
                // FK_Exercise_Author, which is why CreatedByAuthorFriendlyName checks for null
                // before reading FriendlyName.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_Exercise_Author", "UserExtension").Value;
            }
            // Assigning sets the related entity for this association in the context; assigning
            // null removes the relationship on this end.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_Exercise_Author", "UserExtension").Value = value;
            }
        }

        /// <summary>
        /// Same UserExtension type as CreatedByAuthor but a separate association,
        /// FK_Exercise_Tutor; the association name, not the type, tells the two references apart,
        /// and setting one does not touch the other.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_Tutor", "UserExtension")]
        public UserExtension CreatedByTutor
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_Exercise_Tutor", "UserExtension").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_Exercise_Tutor", "UserExtension").Value = value;
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_BusinessYear", "BusinessYear")]
        public BusinessYear AuthorPaidInYear
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<BusinessYear>("EntityDataModel.FK_Exercise_BusinessYear", "BusinessYear").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<BusinessYear>("EntityDataModel.FK_Exercise_BusinessYear", "BusinessYear").Value = value;
            }
        }

        /// <summary>
        /// Category and CategoryLevel1 to CategoryLevel3 all target Category through four distinct
        /// associations. The association and role strings are checked only at run time, so a
        /// mistyped name compiles and fails when the getter or setter first runs.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_Category", "Category")]
        public Category Category
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Exercise_Category", "Category").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Exercise_Category", "Category").Value = value;
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_CategoryLevel1", "Category")]
        public Category CategoryLevel1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Exercise_CategoryLevel1", "Category").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Exercise_CategoryLevel1", "Category").Value = value;
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_CategoryLevel2", "Category")]
        public Category CategoryLevel2
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Exercise_CategoryLevel2", "Category").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Exercise_CategoryLevel2", "Category").Value = value;
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_CategoryLevel3", "Category")]
        public Category CategoryLevel3
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Exercise_CategoryLevel3", "Category").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Exercise_CategoryLevel3", "Category").Value = value;
            }
        }

        /// <summary>
        /// Single reference through FK_Exercise_DynamicExercise; like the other references it
        /// returns null when nothing is related on this end.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_DynamicExercise", "DynamicExercise")]
        public DynamicExercise DynamicExercise
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DynamicExercise>("EntityDataModel.FK_Exercise_DynamicExercise", "DynamicExercise").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<DynamicExercise>("EntityDataModel.FK_Exercise_DynamicExercise", "DynamicExercise").Value = value;
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_ExerciseAffinity", "ExerciseAffinity")]
        public ExerciseAffinity ExerciseAffinity
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ExerciseAffinity>("EntityDataModel.FK_Exercise_ExerciseAffinity", "ExerciseAffinity").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ExerciseAffinity>("EntityDataModel.FK_Exercise_ExerciseAffinity", "ExerciseAffinity").Value = value;
            }
        }

        /// <summary>
        /// Navigation collections carry the same serializer attributes as the references, so
        /// DataContract serialization includes them and XML or SOAP serialization skips them.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseSeverity_Exercise", "ExerciseSeverity")]
        public EntityCollection<ExerciseSeverity> ExerciseSeverityCollection
        {
            get
            {
                // GetRelatedCollection returns the collection the RelationshipManager keeps for
                // this end and creates it on first access, so the getter does not return null and
                // repeated reads give the same instance. It holds only the related rows loaded
                // into or added to the context.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ExerciseSeverity>("EntityDataModel.FK_ExerciseSeverity_Exercise", "ExerciseSeverity");
            }
            set
            {
                // A null assignment is ignored, so the collection cannot be cleared or detached by
                // setting null. A non-null collection goes to InitializeRelatedCollection; the
                // setter exists so the DataContract serializer can hand over a deserialized
                // collection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ExerciseSeverity>("EntityDataModel.FK_ExerciseSeverity_Exercise", "ExerciseSeverity", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_CLP2Exercise_Exercise", "CLP2Exercise")]
        public EntityCollection<CLP2Exercise> CLP2ExerciseCollection
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<CLP2Exercise>("EntityDataModel.FK_CLP2Exercise_Exercise", "CLP2Exercise");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<CLP2Exercise>("EntityDataModel.FK_CLP2Exercise_Exercise", "CLP2Exercise", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise2SeriesStructure_Exercise", "Exercise2SeriesStructure")]
        public EntityCollection<Exercise2SeriesStructure> Exercise2SeriesStructureCollection
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Exercise2SeriesStructure>("EntityDataModel.FK_Exercise2SeriesStructure_Exercise", "Exercise2SeriesStructure");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Exercise2SeriesStructure>("EntityDataModel.FK_Exercise2SeriesStructure_Exercise", "Exercise2SeriesStructure", value);
                }
            }
        }

        /// <summary>
        /// The bill rows belong to this exercise through FK_ExerciseBill_Exercise; adding to or
        /// removing from this collection changes relationships, which the context saves with the
        /// next SaveChanges.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseBill_Exercise", "ExerciseBill")]
        public EntityCollection<ExerciseBill> ExerciseBillCollection
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ExerciseBill>("EntityDataModel.FK_ExerciseBill_Exercise", "ExerciseBill");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ExerciseBill>("EntityDataModel.FK_ExerciseBill_Exercise", "ExerciseBill", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LPT2Exercise_Exercise", "LPT2Exercise")]
        public EntityCollection<LPT2Exercise> LPT2ExerciseCollection
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LPT2Exercise>("EntityDataModel.FK_LPT2Exercise_Exercise", "LPT2Exercise");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LPT2Exercise>("EntityDataModel.FK_LPT2Exercise_Exercise", "LPT2Exercise", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "Exercisevw_LP2Exercises", "vw_LP2Exercises")]
        public EntityCollection<vw_LP2Exercises> vw_LP2Exercises
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<vw_LP2Exercises>("EntityDataModel.Exercisevw_LP2Exercises", "vw_LP2Exercises");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<vw_LP2Exercises>("EntityDataModel.Exercisevw_LP2Exercises", "vw_LP2Exercises", value);
                }
            }
        }

        /// <summary>
        /// This association name has no FK_ prefix and starts with the view type; the string must
        /// match the model exactly, since a mismatch is found only when the property is first used.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "vw_SupportPlanPerStudent2Exercise", "vw_SupportPlanPerStudent")]
        public EntityCollection<vw_SupportPlanPerStudent> vw_SupportPlanPerStudent
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<vw_SupportPlanPerStudent>("EntityDataModel.vw_SupportPlanPerStudent2Exercise", "vw_SupportPlanPerStudent");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<vw_SupportPlanPerStudent>("EntityDataModel.vw_SupportPlanPerStudent2Exercise", "vw_SupportPlanPerStudent", value);
                }
            }
        }

        #endregion
    }
}
