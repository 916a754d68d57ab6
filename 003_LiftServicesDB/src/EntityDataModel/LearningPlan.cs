/*
 * Defines the Entity Framework entity for a learning plan, with factory methods, change-tracked
 * scalar columns, and navigation properties. Each navigation property resolves through the
 * RelationshipManager by relationship name and role name. ObjToRef swaps loaded related entities
 * for key-only EntityReference objects and copies their ids into the matching foreign-key
 * properties. CompletionDate is worked out lazily from the concrete learning plans and cached in a
 * private field. Two further serializable properties hold plain nullable values with no change
 * tracking.
 */
using System;
using System.ComponentModel;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LiftServicesDB.Interfaces;

namespace LiftServicesDB.EntityDataModel {
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="LearningPlan")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class LearningPlan : EntityObject, IReferenceCloser {
        /// <summary>
        /// Cache for the CompletionDate getter; null means it has not been computed yet. It can
        /// only be filled, by the getter or the setter, and nothing in this class clears it again.
        /// </summary>
        private DateTime? m_dtCompletionDate = null;
        /// <summary>
        /// Backing value for ConcreteLearningPlanCount; nothing in this class assigns it, so it
        /// stays null until a caller sets it.
        /// </summary>
        private int? m_iConcreteLearningPlanCount = null;
        /// <summary>
        /// Backing value for HaveToLoadConcreteLearningPlans; null means nobody has set it, which
        /// is different from false.
        /// </summary>
        private bool? m_bHaveToLoadConcreteLearningPlans = null;
        
        /// <summary>
        /// Builds an unsaved plan and sets both each navigation property and its foreign-key id, so
        /// the id is right even before any context fixes up the relationship. A null tutor or
        /// course leaves TutorId or CourseId at 0, and Id and PrecursorCategoryAmountToInclude also
        /// stay 0.
        /// </summary>
        public  static LearningPlan CreateNew (string strName, string strDescription, UserExtension oTutor, DateTime? oStart, DateTime? oEnd, Course oCourse) {
            LearningPlan oLearningPlan = new LearningPlan();
            // Assigning Tutor writes the Value of the FK_LearningPlan_Tutor reference through the
            // RelationshipManager; it does not touch TutorId by itself.
            oLearningPlan.Tutor = oTutor;

            if (oTutor != null) {
                // Copies the key by hand because the non-nullable TutorId is kept separately from
                // the Tutor navigation value.
                oLearningPlan.TutorId = oTutor.Id;
            }

            oLearningPlan.Name = strName;
            oLearningPlan.Description = strDescription;
            oLearningPlan.StartTime = oStart;
            oLearningPlan.EndTime = oEnd;
            // A new plan always starts with solution and evaluation hidden; callers must switch
            // this on themselves.
            oLearningPlan.DisplaySolutionAndEvaluation = false;
            oLearningPlan.Course = oCourse;

            if (oCourse != null) {
                oLearningPlan.CourseId = oCourse.Id;
            }

            return oLearningPlan;
        }

        /// <summary>
        /// For Tutor, Course, Template and PreviousLearningPlan, replaces a loaded related entity
        /// with a fresh EntityReference that holds only its EntityKey, and copies that entity's Id
        /// into the foreign-key property. Related values that are null are left as they are. The
        /// two collections and vw_LearningPlanStatus are not touched.
        /// </summary>
        public void ObjToRef () {
            if (this.Tutor != null) {
                EntityReference<UserExtension> oTutorRef = new EntityReference<UserExtension>();
                // The key and the id must be read before Tutor is set to null, because after that
                // the related object can no longer be reached from this plan.
                oTutorRef.EntityKey = this.Tutor.EntityKey;
                this.TutorId = this.Tutor.Id;
                this.Tutor = null;
                // The reference setter ignores null, but this value is never null, so the key-only
                // reference is installed through InitializeRelatedReference.
                this.TutorReference = oTutorRef;
            }

            if (this.Course != null) {
                EntityReference<Course> oCourseRef = new EntityReference<Course>();
                oCourseRef.EntityKey = this.Course.EntityKey;
                this.CourseId = this.Course.Id;
                this.Course = null;
                this.CourseReference = oCourseRef;
            }

            if (this.Template != null) {
                EntityReference<LearningPlanTemplate> oTemplateRef = new EntityReference<LearningPlanTemplate>();
                oTemplateRef.EntityKey = this.Template.EntityKey;
                // LearningPlanTemplateId is nullable, so a plan without a template keeps null here
                // rather than 0.
                this.LearningPlanTemplateId = this.Template.Id;
                this.Template = null;
                this.TemplateReference = oTemplateRef;
            }

            // This is the self-relationship FK_LearningPlan_LearningPlan. Only the single previous
            // plan is turned into a reference; NextLearningPlanCollection keeps its loaded
            // members.
            if (this.PreviousLearningPlan != null) {
                EntityReference<LearningPlan> oPreviousLearningPlanRef = new EntityReference<LearningPlan>();
                oPreviousLearningPlanRef.EntityKey = this.PreviousLearningPlan.EntityKey;
                this.PreviousLearningPlanId = this.PreviousLearningPlan.Id;
                this.PreviousLearningPlan = null;
                this.PreviousLearningPlanReference = oPreviousLearningPlanRef;
            }
        }

        /// <summary>
        /// Gibt den Zeitpunkt des Abschlusses zurück; wenn noch nicht abgeschlossen, das Ende oder das MinValue.
        /// </summary>
        [DataMember()]
        public DateTime CompletionDate {
            // Takes the latest CompletionDate among the concrete plans currently in the
            // collection, but falls back to MinValue as soon as one of them has no date. If the
            // result is MinValue and EndTime is set, EndTime is used instead. For example, with
            // child dates t1 and t2 where t2 is later, the result is t2. With t1 and a missing
            // date, the result is EndTime, or MinValue if EndTime is not set. An empty collection
            // also yields EndTime or MinValue.
            get {
                if (!m_dtCompletionDate.HasValue) {
                    DateTime dtTime = DateTime.MinValue;
                    foreach (ConcreteLearningPlan oCLP in this.ConcreteLearningPlanCollection) {
                        if (oCLP.CompletionDate.HasValue) {
                            if (oCLP.CompletionDate.Value > dtTime) {
                                dtTime = oCLP.CompletionDate.Value;
                            }
                        } else {
                            // Reset because earlier completed children may already have raised
                            // dtTime. One unfinished child means the whole plan counts as
                            // unfinished, so there is no point in looking at the rest.
                            dtTime = DateTime.MinValue;
                            break;
                        }
                    }

                    // This fallback also fires when every child's date is exactly MinValue,
                    // because that result cannot be told apart from "not finished".
                    if (this.EndTime.HasValue && dtTime == DateTime.MinValue) {
                        dtTime = this.EndTime.Value; // Die überfällige Zeit
                    }

                    // The result is cached, so later changes to the collection or to EndTime are
                    // not reflected in repeated reads on this instance.
                    this.m_dtCompletionDate = dtTime;
                }

                return this.m_dtCompletionDate.Value;
            }
            // The value is a non-nullable DateTime, so this setter can only pin a date, for
            // example one supplied during DataContract deserialization. It can never clear the
            // cache to force the value to be worked out again.
            set {
                m_dtCompletionDate = value;
            }
        }

        [DataMember()]
        public int? ConcreteLearningPlanCount {
            // Plain pass-through with no ReportPropertyChanging/Changed calls, so the change
            // tracker does not see edits to this value.
            get {
                return this.m_iConcreteLearningPlanCount;
            }
            set {
                this.m_iConcreteLearningPlanCount = value;
            }
        }

        [DataMember()]
        public bool? HaveToLoadConcreteLearningPlans {
            // Like ConcreteLearningPlanCount, this value is serialized through DataMember but
            // changes to it are not reported to the change tracker.
            get {
                return this.m_bHaveToLoadConcreteLearningPlans;
            }
            set {
                this.m_bHaveToLoadConcreteLearningPlans = value;
            }
        }
        
        /// <summary>
        /// Create a new LearningPlan object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="displaySolutionAndEvaluation">Initial value of the DisplaySolutionAndEvaluation property.</param>
        /// <param name="tutorId">Initial value of the TutorId property.</param>
        /// <param name="courseId">Initial value of the CourseId property.</param>
        /// <param name="precursorCategoryAmountToInclude">Initial value of the PrecursorCategoryAmountToInclude property.</param>
        public static LearningPlan CreateLearningPlan(global::System.Int32 id, global::System.String name, global::System.Boolean displaySolutionAndEvaluation, global::System.Int32 tutorId, global::System.Int32 courseId, global::System.Int32 precursorCategoryAmountToInclude) {
            // Sets only the non-nullable scalars, with an explicit Id. Unlike CreateNew, it sets
            // no navigation properties, leaves Description, StartTime and EndTime null, and does
            // not force DisplaySolutionAndEvaluation to false.
            LearningPlan learningPlan = new LearningPlan();
            learningPlan.Id = id;
            learningPlan.Name = name;
            learningPlan.DisplaySolutionAndEvaluation = displaySolutionAndEvaluation;
            learningPlan.TutorId = tutorId;
            learningPlan.CourseId = courseId;
            learningPlan.PrecursorCategoryAmountToInclude = precursorCategoryAmountToInclude;
            return learningPlan;
        }
        #region Primitive Properties
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Id {
            get {
                return _Id;
            }
            // Unlike the other scalar setters, this one does nothing when the value is unchanged,
            // so assigning the same key raises no notifications.
            set {
                if (_Id != value) {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    // Id is the entity key; the change tracker is told about it through the
                    // Changing/Changed pair around this assignment.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int32 _Id;
        /// <summary>
        /// Partial hooks; if no other part of the class implements them, the calls to them drop out
        /// and the setter only reports the change.
        /// </summary>
        partial void OnIdChanging(global::System.Int32 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.String Name {
            get {
                return _Name;
            }
            // The setter always runs, even for an equal value, in this order: OnNameChanging hook,
            // ReportPropertyChanging, store, ReportPropertyChanged, OnNameChanged hook.
            set {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                // The false flag marks Name as non-nullable, so assigning null makes SetValidValue
                // throw instead of storing it.
                _Name = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public global::System.String Description {
            get {
                return _Description;
            }
            set {
                OnDescriptionChanging(value);
                ReportPropertyChanging("Description");
                // The true flag lets Description be stored as null.
                _Description = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
                OnDescriptionChanged();
            }
        }
        private global::System.String _Description;
        partial void OnDescriptionChanging(global::System.String value);
        partial void OnDescriptionChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean DisplaySolutionAndEvaluation {
            get {
                return _DisplaySolutionAndEvaluation;
            }
            // The value is always reported as changed, even when it is the same, because this
            // setter does not check for equality.
            set {
                OnDisplaySolutionAndEvaluationChanging(value);
                ReportPropertyChanging("DisplaySolutionAndEvaluation");
                _DisplaySolutionAndEvaluation = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("DisplaySolutionAndEvaluation");
                OnDisplaySolutionAndEvaluationChanged();
            }
        }
        private global::System.Boolean _DisplaySolutionAndEvaluation;
        partial void OnDisplaySolutionAndEvaluationChanging(global::System.Boolean value);
        partial void OnDisplaySolutionAndEvaluationChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> StartTime {
            get {
                return _StartTime;
            }
            // StartTime and EndTime are nullable, and CreateNew passes its arguments straight
            // through to them without checking their order.
            set {
                OnStartTimeChanging(value);
                ReportPropertyChanging("StartTime");
                _StartTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("StartTime");
                OnStartTimeChanged();
            }
        }
        private Nullable<global::System.DateTime> _StartTime;
        partial void OnStartTimeChanging(Nullable<global::System.DateTime> value);
        partial void OnStartTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> EndTime {
            get {
                return _EndTime;
            }
            // EndTime is also the fallback value of CompletionDate, but changing it here does not
            // refresh a CompletionDate that has already been cached.
            set {
                OnEndTimeChanging(value);
                ReportPropertyChanging("EndTime");
                _EndTime = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("EndTime");
                OnEndTimeChanged();
            }
        }
        private Nullable<global::System.DateTime> _EndTime;
        partial void OnEndTimeChanging(Nullable<global::System.DateTime> value);
        partial void OnEndTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 TutorId {
            get {
                return _TutorId;
            }
            // TutorId is kept beside the Tutor reference; CreateNew and ObjToRef copy the tutor's
            // Id into it, while this setter alone does not change Tutor.
            set {
                OnTutorIdChanging(value);
                ReportPropertyChanging("TutorId");
                _TutorId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("TutorId");
                OnTutorIdChanged();
            }
        }
        private global::System.Int32 _TutorId;
        partial void OnTutorIdChanging(global::System.Int32 value);
        partial void OnTutorIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> LearningPlanTemplateId {
            get {
                return _LearningPlanTemplateId;
            }
            // Nullable foreign key paired with Template; ObjToRef fills it from Template.Id.
            set {
                OnLearningPlanTemplateIdChanging(value);
                ReportPropertyChanging("LearningPlanTemplateId");
                _LearningPlanTemplateId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LearningPlanTemplateId");
                OnLearningPlanTemplateIdChanged();
            }
        }
        private Nullable<global::System.Int32> _LearningPlanTemplateId;
        partial void OnLearningPlanTemplateIdChanging(Nullable<global::System.Int32> value);
        partial void OnLearningPlanTemplateIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> PreviousLearningPlanId {
            get {
                return _PreviousLearningPlanId;
            }
            // Nullable foreign key for the self-relationship; ObjToRef fills it from
            // PreviousLearningPlan.Id.
            set {
                OnPreviousLearningPlanIdChanging(value);
                ReportPropertyChanging("PreviousLearningPlanId");
                _PreviousLearningPlanId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PreviousLearningPlanId");
                OnPreviousLearningPlanIdChanged();
            }
        }
        private Nullable<global::System.Int32> _PreviousLearningPlanId;
        partial void OnPreviousLearningPlanIdChanging(Nullable<global::System.Int32> value);
        partial void OnPreviousLearningPlanIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CourseId {
            get {
                return _CourseId;
            }
            // Non-nullable foreign key paired with Course; a plan created by CreateNew without a
            // course keeps 0 here.
            set {
                OnCourseIdChanging(value);
                ReportPropertyChanging("CourseId");
                _CourseId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CourseId");
                OnCourseIdChanged();
            }
        }
        private global::System.Int32 _CourseId;
        partial void OnCourseIdChanging(global::System.Int32 value);
        partial void OnCourseIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 PrecursorCategoryAmountToInclude {
            get {
                return _PrecursorCategoryAmountToInclude;
            }
            // Required integer; CreateNew never sets it, so plans made there start with 0.
            set {
                OnPrecursorCategoryAmountToIncludeChanging(value);
                ReportPropertyChanging("PrecursorCategoryAmountToInclude");
                _PrecursorCategoryAmountToInclude = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PrecursorCategoryAmountToInclude");
                OnPrecursorCategoryAmountToIncludeChanged();
            }
        }
        private global::System.Int32 _PrecursorCategoryAmountToInclude;
        partial void OnPrecursorCategoryAmountToIncludeChanging(global::System.Int32 value);
        partial void OnPrecursorCategoryAmountToIncludeChanged();
        #endregion

    
        #region Navigation Properties
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "LearningPlanvw_LearningPlanStatus", "vw_LearningPlanStatus")]
        public vw_LearningPlanStatus vw_LearningPlanStatus {
            // Looks up the reference by relationship name and target role; Value is the related
            // entity if it is attached or loaded, otherwise null.
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<vw_LearningPlanStatus>("EntityDataModel.LearningPlanvw_LearningPlanStatus", "vw_LearningPlanStatus").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<vw_LearningPlanStatus>("EntityDataModel.LearningPlanvw_LearningPlanStatus", "vw_LearningPlanStatus").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<vw_LearningPlanStatus> vw_LearningPlanStatusReference {
            // Returns the EntityReference object itself, which carries the EntityKey even when no
            // related entity is loaded.
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<vw_LearningPlanStatus>("EntityDataModel.LearningPlanvw_LearningPlanStatus", "vw_LearningPlanStatus");
            }
            // A null assignment is silently ignored, so this setter cannot detach the
            // relationship.
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<vw_LearningPlanStatus>("EntityDataModel.LearningPlanvw_LearningPlanStatus", "vw_LearningPlanStatus", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ConcreteLearningPlan_LP", "ConcreteLearningPlan")]
        public EntityCollection<ConcreteLearningPlan> ConcreteLearningPlanCollection {
            // Holds the concrete plans that CompletionDate scans; that getter reads it exactly as
            // it is found here.
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ConcreteLearningPlan>("EntityDataModel.FK_ConcreteLearningPlan_LP", "ConcreteLearningPlan");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ConcreteLearningPlan>("EntityDataModel.FK_ConcreteLearningPlan_LP", "ConcreteLearningPlan", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LearningPlan_Tutor", "UserExtension")]
        public UserExtension Tutor {
            // Setting this changes only the reference Value; TutorId is updated only by CreateNew,
            // ObjToRef or a direct assignment.
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_LearningPlan_Tutor", "UserExtension").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_LearningPlan_Tutor", "UserExtension").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<UserExtension> TutorReference {
            // ObjToRef installs a key-only reference through this setter after it has set Tutor to
            // null.
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_LearningPlan_Tutor", "UserExtension");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<UserExtension>("EntityDataModel.FK_LearningPlan_Tutor", "UserExtension", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LearningPlan_LPT", "LearningPlanTemplate")]
        public LearningPlanTemplate Template {
            // Setting Template to null is how ObjToRef releases the loaded template before
            // installing a key-only reference.
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LearningPlanTemplate>("EntityDataModel.FK_LearningPlan_LPT", "LearningPlanTemplate").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LearningPlanTemplate>("EntityDataModel.FK_LearningPlan_LPT", "LearningPlanTemplate").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<LearningPlanTemplate> TemplateReference {
            // Like the other reference setters, a null value is ignored here.
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LearningPlanTemplate>("EntityDataModel.FK_LearningPlan_LPT", "LearningPlanTemplate");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<LearningPlanTemplate>("EntityDataModel.FK_LearningPlan_LPT", "LearningPlanTemplate", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LearningPlan_LearningPlan", "LearningPlan1")]
        public EntityCollection<LearningPlan> NextLearningPlanCollection {
            // The opposite end of the same relationship used by PreviousLearningPlan, under role
            // LearningPlan1. It holds the plans whose PreviousLearningPlan is this plan.
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LearningPlan>("EntityDataModel.FK_LearningPlan_LearningPlan", "LearningPlan1");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LearningPlan>("EntityDataModel.FK_LearningPlan_LearningPlan", "LearningPlan1", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LearningPlan_LearningPlan", "LearningPlan")]
        public LearningPlan PreviousLearningPlan {
            // Role LearningPlan of FK_LearningPlan_LearningPlan; it is the single plan that comes
            // before this one.
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LearningPlan>("EntityDataModel.FK_LearningPlan_LearningPlan", "LearningPlan").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LearningPlan>("EntityDataModel.FK_LearningPlan_LearningPlan", "LearningPlan").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<LearningPlan> PreviousLearningPlanReference {
            // ObjToRef replaces this with a reference that carries only the previous plan's key.
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LearningPlan>("EntityDataModel.FK_LearningPlan_LearningPlan", "LearningPlan");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<LearningPlan>("EntityDataModel.FK_LearningPlan_LearningPlan", "LearningPlan", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LearningPlan_Course", "Course")]
        public Course Course {
            // Reference Value of FK_LearningPlan_Course; CreateNew sets it together with CourseId.
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Course>("EntityDataModel.FK_LearningPlan_Course", "Course").Value;
            }
            set {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Course>("EntityDataModel.FK_LearningPlan_Course", "Course").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<Course> CourseReference {
            // ObjToRef installs a key-only reference here after it has cleared Course.
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Course>("EntityDataModel.FK_LearningPlan_Course", "Course");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Course>("EntityDataModel.FK_LearningPlan_Course", "Course", value);
                }
            }
        }
        
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore()]
        [SoapIgnore()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "LearningPlanvw_LP2Exercises", "vw_LP2Exercises")]
        public EntityCollection<vw_LP2Exercises> vw_LP2Exercises {
            // Collection end of LearningPlanvw_LP2Exercises; ObjToRef leaves it untouched, and a
            // null assignment is ignored.
            get {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<vw_LP2Exercises>("EntityDataModel.LearningPlanvw_LP2Exercises", "vw_LP2Exercises");
            }
            set {
                if ((value != null)) {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<vw_LP2Exercises>("EntityDataModel.LearningPlanvw_LP2Exercises", "vw_LP2Exercises", value);
                }
            }
        }
        #endregion

    }
}
