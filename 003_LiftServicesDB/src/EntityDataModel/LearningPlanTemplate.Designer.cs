using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LiftServicesDB.EntityDataModel {
    [EdmEntityType(NamespaceName = "EntityDataModel", Name = "LearningPlanTemplate")]
    [Serializable]
    [DataContract(IsReference = true)]
    public partial class LearningPlanTemplate : EntityObject {

        #region Factory method
        public static LearningPlanTemplate CreateLearningPlanTemplate(Int32 id, DateTime createdDate, String createdUser, DateTime editedDate, String editedUser, Boolean lockedFlag, Int32 precursorCategoryAmountToInclude) {
            var learningPlanTemplate = new LearningPlanTemplate();
            learningPlanTemplate.Id = id;
            learningPlanTemplate.CreatedDate = createdDate;
            learningPlanTemplate.CreatedUser = createdUser;
            learningPlanTemplate.EditedDate = editedDate;
            learningPlanTemplate.EditedUser = editedUser;
            learningPlanTemplate.LockedFlag = lockedFlag;
            learningPlanTemplate.PrecursorCategoryAmountToInclude = precursorCategoryAmountToInclude;
            return learningPlanTemplate;
        }
        #endregion

        #region Primitive properties
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        [DataMember]
        public Int32 Id {
            get {
                return this._Id;
            }
            set {
                if(this._Id != value) {
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }
        private Int32 _Id;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public String Name {
            get {
                return this._Name;
            }
            set {
                this.ReportPropertyChanging("Name");
                this._Name = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Name");
                this.OnNameChanged();
            }
        }
        private String _Name;
        partial void OnNameChanged();

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime CreatedDate {
            get {
                return this._CreatedDate;
            }
            set {
                this.ReportPropertyChanging("CreatedDate");
                this._CreatedDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreatedDate");
            }
        }
        private DateTime _CreatedDate;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public String CreatedUser {
            get {
                return this._CreatedUser;
            }
            set {
                this.ReportPropertyChanging("CreatedUser");
                this._CreatedUser = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("CreatedUser");
            }
        }
        private String _CreatedUser;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public DateTime EditedDate {
            get {
                return this._EditedDate;
            }
            set {
                this.ReportPropertyChanging("EditedDate");
                this._EditedDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("EditedDate");
            }
        }
        private DateTime _EditedDate;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public String EditedUser {
            get {
                return this._EditedUser;
            }
            set {
                this.ReportPropertyChanging("EditedUser");
                this._EditedUser = StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("EditedUser");
            }
        }
        private String _EditedUser;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public String Description {
            get {
                return this._Description;
            }
            set {
                this.ReportPropertyChanging("Description");
                this._Description = StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Description");
            }
        }
        private String _Description;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public Boolean LockedFlag {
            get {
                return this._LockedFlag;
            }
            set {
                this.ReportPropertyChanging("LockedFlag");
                this._LockedFlag = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LockedFlag");
            }
        }
        private Boolean _LockedFlag;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<Int32> CategoryId {
            get {
                return this._CategoryId;
            }
            set {
                this.ReportPropertyChanging("CategoryId");
                this._CategoryId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CategoryId");
            }
        }
        private Nullable<Int32> _CategoryId;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<Int32> CategoryLevel1Id {
            get {
                return this._CategoryLevel1Id;
            }
            set {
                this.ReportPropertyChanging("CategoryLevel1Id");
                this._CategoryLevel1Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CategoryLevel1Id");
            }
        }
        private Nullable<Int32> _CategoryLevel1Id;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<Int32> CategoryLevel2Id {
            get {
                return this._CategoryLevel2Id;
            }
            set {
                this.ReportPropertyChanging("CategoryLevel2Id");
                this._CategoryLevel2Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CategoryLevel2Id");
            }
        }
        private Nullable<Int32> _CategoryLevel2Id;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<Int32> CategoryLevel3Id {
            get {
                return this._CategoryLevel3Id;
            }
            set {
                this.ReportPropertyChanging("CategoryLevel3Id");
                this._CategoryLevel3Id = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CategoryLevel3Id");
            }
        }
        private Nullable<Int32> _CategoryLevel3Id;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<Int32> CreatedByAuthorId {
            get {
                return this._CreatedByAuthorId;
            }
            set {
                this.ReportPropertyChanging("CreatedByAuthorId");
                this._CreatedByAuthorId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreatedByAuthorId");
            }
        }
        private Nullable<Int32> _CreatedByAuthorId;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        [DataMember]
        public Nullable<Int32> CreatedByTutorId {
            get {
                return this._CreatedByTutorId;
            }
            set {
                this.ReportPropertyChanging("CreatedByTutorId");
                this._CreatedByTutorId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreatedByTutorId");
            }
        }
        private Nullable<Int32> _CreatedByTutorId;

        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        [DataMember]
        public Int32 PrecursorCategoryAmountToInclude {
            get {
                return this._PrecursorCategoryAmountToInclude;
            }
            set {
                this.ReportPropertyChanging("PrecursorCategoryAmountToInclude");
                this._PrecursorCategoryAmountToInclude = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PrecursorCategoryAmountToInclude");
                this.OnPrecursorCategoryAmountToIncludeChanged();
            }
        }
        private Int32 _PrecursorCategoryAmountToInclude;
        partial void OnPrecursorCategoryAmountToIncludeChanged();
        #endregion

        #region Navigation properties
        [EdmRelationshipNavigationProperty("EntityDataModel", "LPT2LicencePacket", "LicencePacket")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<LicencePacket> LicencePacketCollection {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LicencePacket>("EntityDataModel.LPT2LicencePacket", "LicencePacket");
            }
            set {
                if(value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LicencePacket>("EntityDataModel.LPT2LicencePacket", "LicencePacket", value);
                }
            }
        }

        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_LearningPlan_LPT", "LearningPlan")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<LearningPlan> LearningPlan {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LearningPlan>("EntityDataModel.FK_LearningPlan_LPT", "LearningPlan");
            }
            set {
                if(value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LearningPlan>("EntityDataModel.FK_LearningPlan_LPT", "LearningPlan", value);
                }
            }
        }

        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_LearningPlanTemplate_Categroy", "Category")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public Category Category {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_LearningPlanTemplate_Categroy", "Category").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_LearningPlanTemplate_Categroy", "Category").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Category> CategoryReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_LearningPlanTemplate_Categroy", "Category");
            }
            set {
                if(value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Category>("EntityDataModel.FK_LearningPlanTemplate_Categroy", "Category", value);
                }
            }
        }

        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_LearningPlanTemplate_CategoryLevel1", "Category")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public Category CategoryLevel1 {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel1", "Category").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel1", "Category").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Category> CategoryLevel1Reference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel1", "Category");
            }
            set {
                if(value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Category>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel1", "Category", value);
                }
            }
        }

        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_LearningPlanTemplate_CategoryLevel2", "Category")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public Category CategoryLevel2 {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel2", "Category").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel2", "Category").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Category> CategoryLevel2Reference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel2", "Category");
            }
            set {
                if(value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Category>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel2", "Category", value);
                }
            }
        }

        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_LearningPlanTemplate_CategoryLevel3", "Category")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public Category CategoryLevel3 {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel3", "Category").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel3", "Category").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<Category> CategoryLevel3Reference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Category>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel3", "Category");
            }
            set {
                if(value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Category>("EntityDataModel.FK_LearningPlanTemplate_CategoryLevel3", "Category", value);
                }
            }
        }

        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_LPT_CreatedByAuthor", "UserExtension")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public UserExtension CreatedByAuthor {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_LPT_CreatedByAuthor", "UserExtension").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_LPT_CreatedByAuthor", "UserExtension").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<UserExtension> CreatedByAuthorReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_LPT_CreatedByAuthor", "UserExtension");
            }
            set {
                if(value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<UserExtension>("EntityDataModel.FK_LPT_CreatedByAuthor", "UserExtension", value);
                }
            }
        }

        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_LPT_CreatedByTutor", "UserExtension")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public UserExtension CreatedByTutor {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_LPT_CreatedByTutor", "UserExtension").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_LPT_CreatedByTutor", "UserExtension").Value = value;
            }
        }

        [Browsable(false)]
        [DataMember]
        public EntityReference<UserExtension> CreatedByTutorReference {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_LPT_CreatedByTutor", "UserExtension");
            }
            set {
                if(value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<UserExtension>("EntityDataModel.FK_LPT_CreatedByTutor", "UserExtension", value);
                }
            }
        }

        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_LPT2Exercise_LearningPlanTemplate", "LPT2Exercise")]
        [XmlIgnore]
        [SoapIgnore]
        [DataMember]
        public EntityCollection<LPT2Exercise> LPT2ExerciseCollection {
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LPT2Exercise>("EntityDataModel.FK_LPT2Exercise_LearningPlanTemplate", "LPT2Exercise");
            }
            set {
                if(value != null) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LPT2Exercise>("EntityDataModel.FK_LPT2Exercise_LearningPlanTemplate", "LPT2Exercise", value);
                }
            }
        }
        #endregion
    }
}
