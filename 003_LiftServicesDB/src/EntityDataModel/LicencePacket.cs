/*
 * Maps one licence packet row for the Entity Framework object context and carries it through WCF
 * DataContract serialization. Scalar properties keep values in private fields and report every
 * write to the change tracker. All navigation properties resolve through the RelationshipManager
 * by association and role name and keep no state of their own. The packet points to one Category
 * as Subject, three SeriesStructure rows, a LanguageDBFile and a full-version OrderNumber, and
 * exposes collections of order numbers, home areas, dynamic exercise links, exercise severities,
 * courses, document links and learning plan templates. Because IsReference is set, a packet
 * reached from several severities or courses is serialized once and shared again after
 * deserialization.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// Ein Lizenzpaket (Internetpaket): Fach, Reihe, erste und letzte Lektion, Bestellnummern und die Schwierigkeitsgrade seiner Übungen.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="LicencePacket")]
    public partial class LicencePacket : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// EntityKeyProperty=true makes Id the key by which the object context identifies the
        /// packet.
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
                // Assigning the current key again is a no-op. Any other value is reported, which
                // the Entity Framework rejects once the packet is tracked as unchanged, modified
                // or deleted, so a key must be set before attaching or while the packet is still
                // Added.
                if (_Id != value)
                {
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
                // Reported on every assignment, so writing the same name back still marks the
                // property modified and includes it in the next update.
                ReportPropertyChanging("Name");
                // The true argument lets null through; passing false would make SetValidValue
                // throw ConstraintException for null, contradicting IsNullable=true above.
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
            }
        }
        private string _Name;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string AdditionalTextString
        {
            get
            {
                return _AdditionalTextString;
            }
            set
            {
                ReportPropertyChanging("AdditionalTextString");
                // Nullable like Name; null and an empty string stay distinct values.
                _AdditionalTextString = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("AdditionalTextString");
            }
        }
        private string _AdditionalTextString;

        /// <summary>
        /// Every id on this packet is nullable, so a packet can exist without subject, series,
        /// lessons, language file or full-version order number, and code reading Subject or the
        /// other references must handle null.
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
        public global::System.Nullable<int> SeriesStructureId
        {
            get
            {
                return _SeriesStructureId;
            }
            set
            {
                ReportPropertyChanging("SeriesStructureId");
                _SeriesStructureId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SeriesStructureId");
            }
        }
        private global::System.Nullable<int> _SeriesStructureId;

        /// <summary>
        /// FirstLessonId and LastLessonId are independent nullable ints; nothing here checks that
        /// both are set together or that the first lesson comes before the last.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> FirstLessonId
        {
            get
            {
                return _FirstLessonId;
            }
            set
            {
                ReportPropertyChanging("FirstLessonId");
                _FirstLessonId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("FirstLessonId");
            }
        }
        private global::System.Nullable<int> _FirstLessonId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> LastLessonId
        {
            get
            {
                return _LastLessonId;
            }
            set
            {
                ReportPropertyChanging("LastLessonId");
                _LastLessonId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LastLessonId");
            }
        }
        private global::System.Nullable<int> _LastLessonId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> LanguageDBFileId
        {
            get
            {
                return _LanguageDBFileId;
            }
            set
            {
                ReportPropertyChanging("LanguageDBFileId");
                _LanguageDBFileId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LanguageDBFileId");
            }
        }
        private global::System.Nullable<int> _LanguageDBFileId;

        /// <summary>
        /// Scalar companion of the FullVersionOrderNumber reference's association; reading it does
        /// not load any OrderNumber.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.Nullable<int> FullVersionOrderNumberId
        {
            get
            {
                return _FullVersionOrderNumberId;
            }
            set
            {
                ReportPropertyChanging("FullVersionOrderNumberId");
                _FullVersionOrderNumberId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("FullVersionOrderNumberId");
            }
        }
        private global::System.Nullable<int> _FullVersionOrderNumberId;

        #endregion

        #region Navigation Properties

        /// <summary>
        /// Typed Category but named Subject and reached through FK_LicencePacket_Category; code
        /// looking for a Category property on the packet must use this name.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LicencePacket_Category", "Category")]
        public Category Subject
        {
            get
            {
                // Value is null when no Category is attached to this end, including when the
                // reference has not been loaded into the context.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_LicencePacket_Category", "Category").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_LicencePacket_Category", "Category").Value = value;
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LicencePacket_SeriesStructure", "SeriesStructure")]
        public SeriesStructure SeriesStructure
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>("EntityDataModel.FK_LicencePacket_SeriesStructure", "SeriesStructure").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>("EntityDataModel.FK_LicencePacket_SeriesStructure", "SeriesStructure").Value = value;
            }
        }

        /// <summary>
        /// SeriesStructure, FirstLesson and LastLesson share the SeriesStructure type; the three
        /// association names keep them apart, and setting one never changes the others.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LicencePacket_FirstLesson", "SeriesStructure")]
        public SeriesStructure FirstLesson
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>("EntityDataModel.FK_LicencePacket_FirstLesson", "SeriesStructure").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>("EntityDataModel.FK_LicencePacket_FirstLesson", "SeriesStructure").Value = value;
            }
        }

        /// <summary>
        /// A wrong association or role string here compiles and only fails when the
        /// RelationshipManager cannot resolve it at run time.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LicencePacket_LastLesson", "SeriesStructure")]
        public SeriesStructure LastLesson
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>("EntityDataModel.FK_LicencePacket_LastLesson", "SeriesStructure").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<SeriesStructure>("EntityDataModel.FK_LicencePacket_LastLesson", "SeriesStructure").Value = value;
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LicencePacket_LanguageDBFile", "LanguageDBFile")]
        public LanguageDBFile LanguageDBFile
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LanguageDBFile>("EntityDataModel.FK_LicencePacket_LanguageDBFile", "LanguageDBFile").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LanguageDBFile>("EntityDataModel.FK_LicencePacket_LanguageDBFile", "LanguageDBFile").Value = value;
            }
        }

        /// <summary>
        /// A single reference, separate from OrderNumberCollection below: this end goes through
        /// FK_LicencePacket_OrderNumber_FullVersion, while the collection uses
        /// FK_OrderNumber_LicencePacket, so the same OrderNumber can appear in one, both or
        /// neither.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LicencePacket_OrderNumber_FullVersion", "OrderNumber")]
        public OrderNumber FullVersionOrderNumber
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrderNumber>("EntityDataModel.FK_LicencePacket_OrderNumber_FullVersion", "OrderNumber").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrderNumber>("EntityDataModel.FK_LicencePacket_OrderNumber_FullVersion", "OrderNumber").Value = value;
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_OrderNumber_LicencePacket", "OrderNumber")]
        public EntityCollection<OrderNumber> OrderNumberCollection
        {
            get
            {
                // Returns the RelationshipManager's collection for this end, created on first
                // access, so it is not null; it contains only order numbers loaded into or added
                // to the context, not necessarily every related row in the database.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OrderNumber>("EntityDataModel.FK_OrderNumber_LicencePacket", "OrderNumber");
            }
            set
            {
                // Null is ignored, leaving the existing collection in place; a non-null collection
                // is passed to InitializeRelatedCollection, which is how DataContract
                // deserialization restores it.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OrderNumber>("EntityDataModel.FK_OrderNumber_LicencePacket", "OrderNumber", value);
                }
            }
        }

        /// <summary>
        /// Adding or removing home areas here changes relationships in the context; they are
        /// written on the next SaveChanges.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_HomeArea_LicencePacket", "HomeArea")]
        public EntityCollection<HomeArea> HomeAreas
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<HomeArea>("EntityDataModel.FK_HomeArea_LicencePacket", "HomeArea");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<HomeArea>("EntityDataModel.FK_HomeArea_LicencePacket", "HomeArea", value);
                }
            }
        }

        /// <summary>
        /// Holds DynamicExercise2LicencePacket link rows, not DynamicExercise entities, despite the
        /// property name.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_DynamicExercise2LicencePacket_LicencePacket", "DynamicExercise2LicencePacket")]
        public EntityCollection<DynamicExercise2LicencePacket> DynamicExercises
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<DynamicExercise2LicencePacket>("EntityDataModel.FK_DynamicExercise2LicencePacket_LicencePacket", "DynamicExercise2LicencePacket");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<DynamicExercise2LicencePacket>("EntityDataModel.FK_DynamicExercise2LicencePacket_LicencePacket", "DynamicExercise2LicencePacket", value);
                }
            }
        }

        /// <summary>
        /// ExerciseSeverity rows are reachable from both sides: here through
        /// FK_ExerciseSeverity_LicencePacket and from Exercise.ExerciseSeverityCollection through
        /// FK_ExerciseSeverity_Exercise, so a severity row relates both to an exercise and to a
        /// packet.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseSeverity_LicencePacket", "ExerciseSeverity")]
        public EntityCollection<ExerciseSeverity> ExerciseSeverityCollection
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ExerciseSeverity>("EntityDataModel.FK_ExerciseSeverity_LicencePacket", "ExerciseSeverity");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ExerciseSeverity>("EntityDataModel.FK_ExerciseSeverity_LicencePacket", "ExerciseSeverity", value);
                }
            }
        }

        /// <summary>
        /// Courses related through FK_Course_LicencePacket; like every collection here, a null
        /// assignment is ignored.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Course_LicencePacket", "Course")]
        public EntityCollection<Course> CourseCollection
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Course>("EntityDataModel.FK_Course_LicencePacket", "Course");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Course>("EntityDataModel.FK_Course_LicencePacket", "Course", value);
                }
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Document2LicencePacket_LicencePacket", "Document2LicencePacket")]
        public EntityCollection<Document2LicencePacket> Document2LicencePacketCollection
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Document2LicencePacket>("EntityDataModel.FK_Document2LicencePacket_LicencePacket", "Document2LicencePacket");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Document2LicencePacket>("EntityDataModel.FK_Document2LicencePacket_LicencePacket", "Document2LicencePacket", value);
                }
            }
        }

        /// <summary>
        /// LPT2LicencePacket has no FK_ prefix; both it and the role name LearningPlanTemplate must
        /// match the model exactly, since a mismatch surfaces only when this getter or setter runs.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "LPT2LicencePacket", "LearningPlanTemplate")]
        public EntityCollection<LearningPlanTemplate> LearningPlanTemplateCollection
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LearningPlanTemplate>("EntityDataModel.LPT2LicencePacket", "LearningPlanTemplate");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LearningPlanTemplate>("EntityDataModel.LPT2LicencePacket", "LearningPlanTemplate", value);
                }
            }
        }

        #endregion
    }
}
