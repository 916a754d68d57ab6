/*
 * Represents one node of a category tree as an Entity Framework entity that can also be sent over
 * WCF as a data contract. Scalar properties map columns and report their changes to the entity's
 * change tracker. Navigation properties read and write through the shared RelationshipManager, so
 * Parent, Children and the exercise, document, plan, licence and series collections all reflect
 * one in-memory graph. On top of that, the class walks the Parent chain: SchoolSubject climbs to
 * the level-1 ancestor, and GetPath joins names from below the top node down to this one.
 * CreateNew builds children under a non-leaf parent, ObjToRef swaps the loaded Parent object for a
 * reference that holds only its key, and several unmapped count properties carry figures that
 * callers fill in.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LiftServicesDB.Interfaces;

namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// Entity type "Category" in the EntityDataModel conceptual namespace. IsReference = true makes
    /// the DataContractSerializer write each instance once and refer back to it afterwards. That
    /// lets Parent and Children point at each other without the serializer recursing endlessly.
    /// </summary>
    [Serializable]
    [EdmEntityTypeAttribute(NamespaceName = "EntityDataModel", Name = "Category")]
    [DataContract(IsReference = true)]
    public class Category : EntityObject, ISelectableItem, IReferenceCloser
    {
        /// <summary>
        /// Level that marks a school subject; GetSchoolSubject stops climbing at the first node
        /// with this level. Because this is a public const, its value is copied into every assembly
        /// that reads it, so a change needs those assemblies rebuilt as well.
        /// </summary>
        public const int SCHOOLSUBJECT_LEVEL = 1;

        /// <summary>
        /// Factory that fills every non-nullable scalar in one call; OrderNumber, ParentId and
        /// PrecursorCategoryId stay null and no relationship is set. The string properties are
        /// declared non-nullable, so passing null for name, createdUser or editedUser makes
        /// SetValidValue throw before anything is returned.
        /// </summary>
        public static Category CreateCategory(int id, string name, int level, bool isLeaf, global::System.DateTime createdDate, string createdUser, global::System.DateTime editedDate, string editedUser)
        {
            Category category = new Category();
            category.Id = id;
            category.Name = name;
            category.Level = level;
            category.IsLeaf = isLeaf;
            category.CreatedDate = createdDate;
            category.CreatedUser = createdUser;
            category.EditedDate = editedDate;
            category.EditedUser = editedUser;
            return category;
        }

        /// <summary>
        /// Backing field for the entity key. Unlike the other setters, Id notifies the change
        /// tracker only when the value actually differs, so assigning the same key again raises no
        /// change notification.
        /// </summary>
        private int _Id;
        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                if (_Id != value)
                {
                    // The changing and changed calls bracket the field write; the change tracker
                    // relies on this pair to capture the old value and mark the property as
                    // modified.
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Required name: SetValidValue with false rejects null. This setter notifies
        /// unconditionally, so assigning identical text still goes through both change calls.
        /// </summary>
        private string _Name;
        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Depth in the tree. CreateNew sets it to the parent's Level plus one, and
        /// GetSchoolSubject compares it with SCHOOLSUBJECT_LEVEL, so it must agree with the Parent
        /// chain for SchoolSubject to find the right node.
        /// </summary>
        private int _Level;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public int Level
        {
            get
            {
                return _Level;
            }
            set
            {
                ReportPropertyChanging("Level");
                _Level = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Level");
            }
        }

        /// <summary>
        /// Stored leaf flag, checked by CreateNew before it adds a child. It is not computed from
        /// Children, so it can disagree with the actual child collection.
        /// </summary>
        private bool _IsLeaf;
        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public bool IsLeaf
        {
            get
            {
                return _IsLeaf;
            }
            set
            {
                ReportPropertyChanging("IsLeaf");
                _IsLeaf = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsLeaf");
            }
        }

        /// <summary>
        /// Audit columns. Nothing in this class updates EditedDate or EditedUser when other
        /// properties change; apart from the initial values written by CreateNew and
        /// CreateCategory, callers set them.
        /// </summary>
        private global::System.DateTime _CreatedDate;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public global::System.DateTime CreatedDate
        {
            get
            {
                return _CreatedDate;
            }
            set
            {
                ReportPropertyChanging("CreatedDate");
                _CreatedDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedDate");
            }
        }

        /// <summary>
        /// Required audit user; a null value is rejected by SetValidValue, and CreateNew supplies a
        /// non-null value.
        /// </summary>
        private string _CreatedUser;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public string CreatedUser
        {
            get
            {
                return _CreatedUser;
            }
            set
            {
                ReportPropertyChanging("CreatedUser");
                _CreatedUser = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CreatedUser");
            }
        }

        private global::System.DateTime _EditedDate;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public global::System.DateTime EditedDate
        {
            get
            {
                return _EditedDate;
            }
            set
            {
                ReportPropertyChanging("EditedDate");
                _EditedDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("EditedDate");
            }
        }

        private string _EditedUser;
        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        public string EditedUser
        {
            get
            {
                return _EditedUser;
            }
            set
            {
                ReportPropertyChanging("EditedUser");
                _EditedUser = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("EditedUser");
            }
        }

        /// <summary>
        /// Optional sort key used by OrderedChildren. Null is allowed and sorts ahead of every
        /// number there.
        /// </summary>
        private global::System.Nullable<int> _OrderNumber;
        [DataMember]
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Nullable<int> OrderNumber
        {
            get
            {
                return _OrderNumber;
            }
            set
            {
                ReportPropertyChanging("OrderNumber");
                _OrderNumber = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("OrderNumber");
            }
        }

        /// <summary>
        /// Nullable scalar copy of the parent's Id. CreateNew and ObjToRef write it next to the
        /// Parent relationship by hand, so code that changes Parent elsewhere must keep it in step
        /// if anything relies on it.
        /// </summary>
        private global::System.Nullable<int> _ParentId;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public global::System.Nullable<int> ParentId
        {
            get
            {
                return _ParentId;
            }
            set
            {
                ReportPropertyChanging("ParentId");
                _ParentId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ParentId");
            }
        }

        /// <summary>
        /// Optional int column that no method in this class reads or writes. Category3 is read from
        /// the FK_Category_PrecursorCategory relationship, and this class has no code that keeps
        /// the two in step.
        /// </summary>
        private global::System.Nullable<int> _PrecursorCategoryId;
        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public global::System.Nullable<int> PrecursorCategoryId
        {
            get
            {
                return _PrecursorCategoryId;
            }
            set
            {
                ReportPropertyChanging("PrecursorCategoryId");
                _PrecursorCategoryId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PrecursorCategoryId");
            }
        }

        /// <summary>
        /// Collection end of the User2Category relationship. XmlIgnore and SoapIgnore keep it out
        /// of XML and SOAP serialization, while DataMember still includes it for the
        /// DataContractSerializer. The setter ignores null, so assigning null never clears the
        /// collection; a non-null value is passed to InitializeRelatedCollection.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "User2Category", "UserExtension")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<UserExtension> UserCollection
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<UserExtension>("EntityDataModel.User2Category", "UserExtension");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<UserExtension>("EntityDataModel.User2Category", "UserExtension", value);
                }
            }
        }

        /// <summary>
        /// Child categories: the collection end of FK_Category_Parent, whose single end is Parent.
        /// Both read the same relationship, so setting a child's Parent to this category also makes
        /// the child appear here in memory.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Category_Parent", "Category1")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<Category> Children
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Category>("EntityDataModel.FK_Category_Parent", "Category1");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Category>("EntityDataModel.FK_Category_Parent", "Category1", value);
                }
            }
        }

        /// <summary>
        /// Parent through the single end of FK_Category_Parent. The getter returns the reference's
        /// Value, which is null both for a top node and for a parent that has not been loaded.
        /// Unlike the collection setters, assigning null here does clear the link.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Category_Parent", "Category")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public Category Parent
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Category_Parent", "Category").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Category_Parent", "Category").Value = value;
            }
        }

        /// <summary>
        /// The EntityReference behind Parent, hidden from property grids by Browsable(false). It
        /// exposes the parent's EntityKey without the parent object; ObjToRef replaces it with a
        /// reference that holds only the key, and a null assignment is ignored.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public EntityReference<Category> ParentReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Category_Parent", "Category");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Category>("EntityDataModel.FK_Category_Parent", "Category", value);
                }
            }
        }

        /// <summary>
        /// Exercise, Exercise1, Exercise2 and Exercise3 each read a different association
        /// (FK_Exercise_Category and its Level1 to Level3 variants). An exercise in one of these
        /// collections is therefore not necessarily in the others.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_CategoryLevel3", "Exercise")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<Exercise> Exercise3
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Exercise>("EntityDataModel.FK_Exercise_CategoryLevel3", "Exercise");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Exercise>("EntityDataModel.FK_Exercise_CategoryLevel3", "Exercise", value);
                }
            }
        }

        /// <summary>
        /// Exercises linked through FK_Exercise_Category, the association without a level suffix.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_Category", "Exercise")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<Exercise> Exercise
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Exercise>("EntityDataModel.FK_Exercise_Category", "Exercise");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Exercise>("EntityDataModel.FK_Exercise_Category", "Exercise", value);
                }
            }
        }

        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_CategoryLevel2", "Exercise")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<Exercise> Exercise2
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Exercise>("EntityDataModel.FK_Exercise_CategoryLevel2", "Exercise");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Exercise>("EntityDataModel.FK_Exercise_CategoryLevel2", "Exercise", value);
                }
            }
        }

        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_CategoryLevel1", "Exercise")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<Exercise> Exercise1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Exercise>("EntityDataModel.FK_Exercise_CategoryLevel1", "Exercise");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Exercise>("EntityDataModel.FK_Exercise_CategoryLevel1", "Exercise", value);
                }
            }
        }

        /// <summary>
        /// The four Document collections follow the Exercise pattern: Document uses
        /// FK_Document_Category, and Document1 to Document3 use the Level1 to Level3 associations.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Document_Category", "Document")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<Document> Document
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Document>("EntityDataModel.FK_Document_Category", "Document");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Document>("EntityDataModel.FK_Document_Category", "Document", value);
                }
            }
        }

        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Document_CategoryLevel1", "Document")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<Document> Document1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Document>("EntityDataModel.FK_Document_CategoryLevel1", "Document");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Document>("EntityDataModel.FK_Document_CategoryLevel1", "Document", value);
                }
            }
        }

        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Document_CategoryLevel2", "Document")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<Document> Document2
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Document>("EntityDataModel.FK_Document_CategoryLevel2", "Document");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Document>("EntityDataModel.FK_Document_CategoryLevel2", "Document", value);
                }
            }
        }

        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Document_CategoryLevel3", "Document")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<Document> Document3
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Document>("EntityDataModel.FK_Document_CategoryLevel3", "Document");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Document>("EntityDataModel.FK_Document_CategoryLevel3", "Document", value);
                }
            }
        }

        /// <summary>
        /// The LearningPlanTemplate collections also come from separate associations. The attribute
        /// and both RelationshipManager calls must carry exactly the same relationship name string
        /// for the lookup to resolve.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LearningPlanTemplate_Categroy", "LearningPlanTemplate")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<LearningPlanTemplate> LearningPlanTemplate
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LearningPlanTemplate>("EntityDataModel.FK_LearningPlanTemplate_Categroy", "LearningPlanTemplate");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LearningPlanTemplate>("EntityDataModel.FK_LearningPlanTemplate_Categroy", "LearningPlanTemplate", value);
                }
            }
        }

        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LearningPlanTemplate_CategoryLevel1", "LearningPlanTemplate")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<LearningPlanTemplate> LearningPlanTemplate1
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LearningPlanTemplate>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel1", "LearningPlanTemplate");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LearningPlanTemplate>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel1", "LearningPlanTemplate", value);
                }
            }
        }

        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LearningPlanTemplate_CategoryLevel2", "LearningPlanTemplate")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<LearningPlanTemplate> LearningPlanTemplate2
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LearningPlanTemplate>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel2", "LearningPlanTemplate");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LearningPlanTemplate>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel2", "LearningPlanTemplate", value);
                }
            }
        }

        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LearningPlanTemplate_CategoryLevel3", "LearningPlanTemplate")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<LearningPlanTemplate> LearningPlanTemplate3
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LearningPlanTemplate>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel3", "LearningPlanTemplate");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LearningPlanTemplate>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel3", "LearningPlanTemplate", value);
                }
            }
        }

        /// <summary>
        /// Licence packets linked through FK_LicencePacket_Category. LicencePacketExerciseCount
        /// below is not derived from this collection here; it is a separate value set by callers.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LicencePacket_Category", "LicencePacket")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<LicencePacket> LicencePacket
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LicencePacket>("EntityDataModel.FK_LicencePacket_Category", "LicencePacket");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LicencePacket>("EntityDataModel.FK_LicencePacket_Category", "LicencePacket", value);
                }
            }
        }

        /// <summary>
        /// Series structures linked through FK_Series_Category1, using the same null-ignoring
        /// setter pattern.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Series_Category1", "SeriesStructure")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<SeriesStructure> SeriesStructure
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<SeriesStructure>("EntityDataModel.FK_Series_Category1", "SeriesStructure");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<SeriesStructure>("EntityDataModel.FK_Series_Category1", "SeriesStructure", value);
                }
            }
        }

        /// <summary>
        /// Collection end of the self-association FK_Category_PrecursorCategory, paired with
        /// Category3 as its reference end, much as Children pairs with Parent.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Category_PrecursorCategory", "Category1")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<Category> Category11
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Category>("EntityDataModel.FK_Category_PrecursorCategory", "Category1");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Category>("EntityDataModel.FK_Category_PrecursorCategory", "Category1", value);
                }
            }
        }

        /// <summary>
        /// Reference end of FK_Category_PrecursorCategory, read and written through the reference's
        /// Value like Parent; it is null when unset or not loaded.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Category_PrecursorCategory", "Category")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public Category Category3
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Category_PrecursorCategory", "Category").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Category_PrecursorCategory", "Category").Value = value;
            }
        }

        /// <summary>
        /// EntityReference behind Category3; as with ParentReference, null assignments are ignored.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public EntityReference<Category> Category3Reference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_Category_PrecursorCategory", "Category");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Category>("EntityDataModel.FK_Category_PrecursorCategory", "Category", value);
                }
            }
        }

        /// <summary>
        /// Recomputed on every read by walking up the Parent chain; it is not stored, mapped or
        /// cached. It returns this category itself when Level already equals SCHOOLSUBJECT_LEVEL.
        /// </summary>
        public Category SchoolSubject
        {
            get
            {
                return GetSchoolSubject(this);
            }
        }

        /// <summary>
        /// Children sorted by OrderNumber, ascending. OrderBy is deferred, so the sort runs when
        /// the result is enumerated and sees the collection as it is at that moment. Nulls come
        /// first and ties keep their collection order: OrderNumbers 3, null, 1 give null, 1, 3.
        /// </summary>
        public IEnumerable<Category> OrderedChildren
        {
            get
            {
                if(Children != null)
                    return Children.OrderBy(c => c.OrderNumber);
                return null;
            }
        }
        
        /// <summary>
        /// This and the following counts carry no EdmScalarProperty attribute, so the entity model
        /// does not store them and they raise no change notifications; DataMember still sends them
        /// over WCF. Null means nothing has been assigned yet, which is different from a count of
        /// zero.
        /// </summary>
        private int? m_iExerciseCount = null;
        [DataMember]
        public int? ExerciseCount
        {
            get { return m_iExerciseCount; }
            set { m_iExerciseCount = value; }
        }

        private int? m_iDocumentCount = null;
        [DataMember]
        public int? DocumentCount
        {
            get { return m_iDocumentCount; }
            set { m_iDocumentCount = value; }
        }

        /// <summary>
        /// Plain flag set by callers, defaulting to false. It is independent of both Children and
        /// IsLeaf.
        /// </summary>
        private bool m_bHasChildren = false;
        [DataMember]
        public bool HasChildren
        {
            get { return m_bHasChildren; }
            set { m_bHasChildren = value; }
        }

        /// <summary>
        /// Unlike the other counts, this is a non-nullable int starting at 0, so an unset value
        /// cannot be told apart from a real zero.
        /// </summary>
        private int m_iLicencePacketExerciseCount = 0;
        /// <summary>
        /// Zählt alle aktiven LicencePackets und ihre aktiven Aufgaben dieser Kategorie.
        /// </summary>
        [DataMember]
        public int LicencePacketExerciseCount
        {
            get { return m_iLicencePacketExerciseCount; }
            set { m_iLicencePacketExerciseCount = value; }
        }

        /// <summary>
        /// The easy, moderate, hard and no-severity counts are separate nullable values. Nothing
        /// here makes them add up to ExerciseCount; whoever fills them decides that.
        /// </summary>
        private int? m_iEasyExerciseCount = null;
        /// <summary>
        /// Alle Aufgaben im Schwierigkeitsgrad EasyLogic
        /// </summary>
        [DataMember]
        public int? EasyExerciseCount
        {
            get { return m_iEasyExerciseCount; }
            set { m_iEasyExerciseCount = value; }
        }
        private int? m_iModerateExerciseCount = null;
        /// <summary>
        /// Alle Aufgaben im Schwierigkeitsgrad ModerateLogic
        /// </summary>
        [DataMember]
        public int? ModerateExerciseCount
        {
            get { return m_iModerateExerciseCount; }
            set { m_iModerateExerciseCount = value; }
        }
        private int? m_iHardExerciseCount = null;
        /// <summary>
        /// Alle Aufgaben im Schwierigkeitsgrad HardLogic
        /// </summary>
        [DataMember]
        public int? HardExerciseCount
        {
            get { return m_iHardExerciseCount; }
            set { m_iHardExerciseCount = value; }
        }
        private int? m_iNoSeverityExerciseCount = null;
        /// <summary>
        /// Alle Aufgaben ohne Schwierigkeitsgrad
        /// </summary>
        [DataMember]
        public int? NoSeverityExerciseCount
        {
            get { return m_iNoSeverityExerciseCount; }
            set { m_iNoSeverityExerciseCount = value; }
        }

        /// <summary>
        /// Ermittelt das Fach einer bestimmten Kategorie.
        /// </summary>
        /// <param name="oCategory">Kategorie.</param>
        /// <returns>Level 1 Kategorie.</returns>
        private Category GetSchoolSubject(Category oCategory)
        {
            // The subject is the node on level SCHOOLSUBJECT_LEVEL; the climb stops there even
            // if higher ancestors exist.
            if (oCategory.Level == SCHOOLSUBJECT_LEVEL)
                return oCategory;

            // Below subject level, recurse into the parent: for a Level 3 category the walk goes
            // Level 3, then Level 2, then Level 1, which is returned.
            if (oCategory.Parent != null)
                return GetSchoolSubject(oCategory.Parent);

            // The chain ended without a node at SCHOOLSUBJECT_LEVEL, either because a top node has
            // another level or because a parent reference was not loaded, so there is no subject.
            return null;
        }

        /// <summary>
        /// Builds a child category under oParent. Example: a parent with Id 12 and Level 2 yields a
        /// child with Level 3, ParentId 12 and Id -1, which Equals matches with nothing. Both
        /// timestamps use local DateTime.Now, and a null strName makes the Name setter throw.
        /// Setting Parent also makes the child show up in oParent.Children in memory.
        /// </summary>
        public static Category CreateNew(Category oParent, string strName, bool bLeaf)
        {
            // Top-level nodes cannot be created this way, so every category made here has a parent
            // and a Level one above that parent's.
            if (oParent == null)
                throw new Exception("Es darf kein neuer Root-Knoten angelegt werden");

            // Both checks run before any object is built, so a rejected call leaves no partly
            // initialised child behind.
            if (oParent.IsLeaf)
                throw new Exception("Ein Blatt kann keinen Kindknoten zugeordnet bekommen");

            Category oChild = new Category()
            {
                Id = -1,// keine ID
                EditedDate = DateTime.Now,
                EditedUser = "",
                CreatedDate = DateTime.Now,
                CreatedUser = "",
                IsLeaf = bLeaf,
                Name = strName,
                Level = oParent.Level + 1,
                Parent = oParent,
                ParentId = oParent.Id
            };

            return oChild;
        }

        /// <summary>
        /// Wandelt die Property <see cref="Parent"/> in eine entsprechende Reference um.
        /// </summary>
        public void ObjToRef()
        {
            // With no loaded Parent there is nothing to convert, so ParentReference and ParentId
            // are left as they are.
            if (Parent != null)
            {
                EntityReference<Category> oParentReference = new EntityReference<Category>();
                // Id and EntityKey are read from Parent before it is cleared two lines below;
                // after that the parent object can no longer be reached from here.
                this.ParentId = Parent.Id;
                oParentReference.EntityKey = Parent.EntityKey;
                // Clearing Parent drops the object link. The reference assigned next carries only
                // the key, so this entity keeps identifying its parent without holding the
                // parent's object graph.
                Parent = null;
                ParentReference = oParentReference;
            }
        }

        /// <summary>
        /// Erzeugt den direkten Pfad bis zum Stamm.
        /// </summary>
        public string GetPath(string strSep)
        {
            string strParentPath = null;

            // A category without Parent contributes nothing, so the top node's own name never
            // appears in any path.
            if (Parent == null)
                return null;

            // The recursion builds the prefix from the top down. With separator "/", top node R,
            // its child A and A's child B: R returns null, A receives null and returns "A", and B
            // receives "A", adds "/" and returns "A/B".
            strParentPath = Parent.GetPath(strSep);

            // The separator is added only after a non-empty prefix, so a first-level node's path
            // has no leading separator.
            if(!string.IsNullOrEmpty(strParentPath))
                strParentPath += strSep;

            return strParentPath + Name;
        }

        /// <summary>
        /// Text-Repräsentation des Objekts.
        /// </summary>
        /// <returns>Stellt Id und Name zusammen.</returns>
        public override string ToString()
        {
            // Example: Id 7 and name "Math" give the text Id: 7; Titel: 'Math'.
            return string.Format("Id: {0}; Titel: '{1}'", this.Id, this.Name);
        }

        /// <summary>
        /// Prüft auf Gleichheit mit einem <see cref="ISelectableItem"/>.
        /// </summary>
        /// <param name="oCompare"><see cref="ISelectableItem"/> mit dem verglichen werden soll.</param>
        /// <returns>true, wenn Id gleich.</returns>
        public bool Equals(ISelectableItem oCompare)
        {
            // Anything that is not a Category, including null, compares unequal.
            Category oCategory = oCompare as Category;
            // Both Ids must be positive. Categories still holding -1 from CreateNew, or 0,
            // therefore never match anything, not even themselves: Id 5 against Id 5 gives true,
            // while -1 against -1 gives false.
            return oCategory != null && (Id > 0 && oCategory.Id > 0 && Id == oCategory.Id);
        }
    }
}
