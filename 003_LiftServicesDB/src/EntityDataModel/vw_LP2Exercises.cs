/*
 * Maps the EntityDataModel entity type vw_LP2Exercises onto an EntityObject with a two-part key,
 * PKExerciseId plus PKLPId, four nullable numbers (CLPCount, CompletedExerciseCount,
 * AvarageResult, SumOrderKey), two required integers ExerciseId and LearningPlanId, and references
 * to one Exercise and one LearningPlan. Scalar setters follow the order Changing hook,
 * ReportPropertyChanging, store through SetValidValue, ReportPropertyChanged, Changed hook, but
 * only the two key setters skip that sequence when the value is unchanged. Each navigation pair
 * reads and writes through the RelationshipManager using the relationship and role names in its
 * attribute, so related objects live in tracked relationship state, not in fields of this class.
 */
#pragma warning disable 1591

using System;

namespace LiftServicesDB.EntityDataModel
{
    #region Entities
    
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Serializable()]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="vw_LP2Exercises")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class vw_LP2Exercises : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new vw_LP2Exercises object.
        /// </summary>
        /// <param name="pKExerciseId">Initial value of the PKExerciseId property.</param>
        /// <param name="pKLPId">Initial value of the PKLPId property.</param>
        /// <param name="exerciseId">Initial value of the ExerciseId property.</param>
        /// <param name="learningPlanId">Initial value of the LearningPlanId property.</param>
        public static vw_LP2Exercises Createvw_LP2Exercises(global::System.Int32 pKExerciseId, global::System.Int32 pKLPId, global::System.Int32 exerciseId, global::System.Int32 learningPlanId)
        {
            // The factory demands all four non-nullable properties, the two key parts and the two
            // required ids, while the nullable values stay null; Createvw_LP2Exercises(11, 12, 13,
            // 14) gives key (11, 12), ExerciseId 13, LearningPlanId 14, and null CLPCount,
            // CompletedExerciseCount, AvarageResult and SumOrderKey.
            vw_LP2Exercises vw_LP2Exercises = new vw_LP2Exercises();
            // Each value goes through its property setter so the hooks and change reports fire;
            // for the two key parts an argument of 0 equals the fresh field and is skipped by the
            // guard, while ExerciseId and LearningPlanId report even for 0.
            vw_LP2Exercises.PKExerciseId = pKExerciseId;
            vw_LP2Exercises.PKLPId = pKLPId;
            vw_LP2Exercises.ExerciseId = exerciseId;
            vw_LP2Exercises.LearningPlanId = learningPlanId;
            return vw_LP2Exercises;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 PKExerciseId
        {
            // PKExerciseId and PKLPId both carry EntityKeyProperty=true, so together they form the
            // key and neither alone identifies an instance.
            get
            {
                return _PKExerciseId;
            }
            set
            {
                // Assigning the value already held, for example 11 over 11, leaves the hooks and
                // change reports uncalled; only the two key setters in this class compare first.
                if (_PKExerciseId != value)
                {
                    // The hook runs before the store, so it sees the old key part in _PKExerciseId
                    // and the new one as its argument; if it throws, nothing is reported or
                    // stored.
                    OnPKExerciseIdChanging(value);
                    ReportPropertyChanging("PKExerciseId");
                    _PKExerciseId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PKExerciseId");
                    OnPKExerciseIdChanged();
                }
            }
        }
        private global::System.Int32 _PKExerciseId;
        /// <summary>
        /// A partial method with no implementing declaration elsewhere in the class is removed
        /// along with its calls, so each of these hook pairs costs nothing unless defined in
        /// another part.
        /// </summary>
        partial void OnPKExerciseIdChanging(global::System.Int32 value);
        partial void OnPKExerciseIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 PKLPId
        {
            get
            {
                return _PKLPId;
            }
            set
            {
                // Same guard as PKExerciseId: changing this key part goes through the full report
                // sequence, while re-assigning the current value is silent.
                if (_PKLPId != value)
                {
                    OnPKLPIdChanging(value);
                    ReportPropertyChanging("PKLPId");
                    _PKLPId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("PKLPId");
                    OnPKLPIdChanged();
                }
            }
        }
        private global::System.Int32 _PKLPId;
        partial void OnPKLPIdChanging(global::System.Int32 value);
        partial void OnPKLPIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> CLPCount
        {
            get
            {
                return _CLPCount;
            }
            set
            {
                // CLPCount has no equality guard, so every assignment, even of the current value
                // or null over null, runs both hooks and both reports; the other nullable
                // properties below behave the same.
                OnCLPCountChanging(value);
                ReportPropertyChanging("CLPCount");
                _CLPCount = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CLPCount");
                OnCLPCountChanged();
            }
        }
        private Nullable<global::System.Int32> _CLPCount;
        partial void OnCLPCountChanging(Nullable<global::System.Int32> value);
        partial void OnCLPCountChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> CompletedExerciseCount
        {
            get
            {
                return _CompletedExerciseCount;
            }
            set
            {
                OnCompletedExerciseCountChanging(value);
                ReportPropertyChanging("CompletedExerciseCount");
                _CompletedExerciseCount = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CompletedExerciseCount");
                OnCompletedExerciseCountChanged();
            }
        }
        private Nullable<global::System.Int32> _CompletedExerciseCount;
        partial void OnCompletedExerciseCountChanging(Nullable<global::System.Int32> value);
        partial void OnCompletedExerciseCountChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Double> AvarageResult
        {
            get
            {
                return _AvarageResult;
            }
            set
            {
                OnAvarageResultChanging(value);
                ReportPropertyChanging("AvarageResult");
                _AvarageResult = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AvarageResult");
                OnAvarageResultChanged();
            }
        }
        private Nullable<global::System.Double> _AvarageResult;
        partial void OnAvarageResultChanging(Nullable<global::System.Double> value);
        partial void OnAvarageResultChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> SumOrderKey
        {
            get
            {
                return _SumOrderKey;
            }
            set
            {
                OnSumOrderKeyChanging(value);
                ReportPropertyChanging("SumOrderKey");
                _SumOrderKey = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SumOrderKey");
                OnSumOrderKeyChanged();
            }
        }
        private Nullable<global::System.Int32> _SumOrderKey;
        partial void OnSumOrderKeyChanging(Nullable<global::System.Int32> value);
        partial void OnSumOrderKeyChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 ExerciseId
        {
            // ExerciseId is required (IsNullable=false) but not part of the key, so unlike
            // PKExerciseId its setter reports every assignment, including re-assigning the same
            // number.
            get
            {
                return _ExerciseId;
            }
            set
            {
                OnExerciseIdChanging(value);
                ReportPropertyChanging("ExerciseId");
                _ExerciseId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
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
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 LearningPlanId
        {
            // LearningPlanId is a scalar held apart from the LearningPlan navigation property
            // below, just as ExerciseId is apart from Exercise; nothing in this class keeps either
            // pair in step.
            get
            {
                return _LearningPlanId;
            }
            set
            {
                OnLearningPlanIdChanging(value);
                ReportPropertyChanging("LearningPlanId");
                _LearningPlanId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LearningPlanId");
                OnLearningPlanIdChanged();
            }
        }
        private global::System.Int32 _LearningPlanId;
        partial void OnLearningPlanIdChanging(global::System.Int32 value);
        partial void OnLearningPlanIdChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "Exercisevw_LP2Exercises", "Exercise")]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::LiftServicesDB.EntityDataModel.Exercise Exercise
        {
            get
            {
                // Reads Value of the EntityReference for relationship
                // EntityDataModel.Exercisevw_LP2Exercises, role Exercise, the same names as in the
                // attribute above, so a rename must change both; Value is null when no Exercise is
                // related.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.Exercise>("EntityDataModel.Exercisevw_LP2Exercises", "Exercise").Value;
            }
            // Assigning sets EntityReference.Value, so the relationship manager, not a field,
            // records the link; assigning null clears it.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.Exercise>("EntityDataModel.Exercisevw_LP2Exercises", "Exercise").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::LiftServicesDB.EntityDataModel.Exercise> ExerciseReference
        {
            get
            {
                // Exposes the EntityReference itself for members such as Load and EntityKey that
                // the Exercise property does not offer.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.Exercise>("EntityDataModel.Exercisevw_LP2Exercises", "Exercise");
            }
            set
            {
                // A null reference is ignored and the current one stays; otherwise it is
                // registered through InitializeRelatedReference under the getter's relationship
                // and role names.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.Exercise>("EntityDataModel.Exercisevw_LP2Exercises", "Exercise", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "LearningPlanvw_LP2Exercises", "LearningPlan")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::LiftServicesDB.EntityDataModel.LearningPlan LearningPlan
        {
            get
            {
                // Same pattern as Exercise with relationship
                // EntityDataModel.LearningPlanvw_LP2Exercises and role LearningPlan; XmlIgnore and
                // SoapIgnore keep this object property out of XML and SOAP serialization, while
                // DataMember keeps it in data contract serialization.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.LearningPlan>("EntityDataModel.LearningPlanvw_LP2Exercises", "LearningPlan").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.LearningPlan>("EntityDataModel.LearningPlanvw_LP2Exercises", "LearningPlan").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::LiftServicesDB.EntityDataModel.LearningPlan> LearningPlanReference
        {
            get
            {
                // Returns the EntityReference itself, giving access to Load and EntityKey for the
                // related LearningPlan.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.LearningPlan>("EntityDataModel.LearningPlanvw_LP2Exercises", "LearningPlan");
            }
            set
            {
                // Null is ignored and leaves the existing reference; a non-null value goes to
                // InitializeRelatedReference with the same names the getter uses.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.LearningPlan>("EntityDataModel.LearningPlanvw_LP2Exercises", "LearningPlan", value);
                }
            }
        }

        #endregion
    }

    #endregion
    
}
