/*
 * Maps the EntityDataModel entity type vw_CLPStatus onto an EntityObject keyed by the integer Id
 * alone, with nullable Status, CompletionDate and AvrResult values and one reference to a
 * ConcreteLearningPlan. Each scalar setter runs the same order: the partial OnXChanging hook with
 * the incoming value, ReportPropertyChanging, the store through SetValidValue,
 * ReportPropertyChanged, then the OnXChanged hook. The two navigation properties keep no field of
 * their own; both go through the entity's RelationshipManager by relationship and role name, so
 * the plan link lives in tracked relationship state. IsReference=true on the data contract makes
 * serialization preserve object identity, so an instance reached twice is written once.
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
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="vw_CLPStatus")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class vw_CLPStatus : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new vw_CLPStatus object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        public static vw_CLPStatus Createvw_CLPStatus(global::System.Int32 id)
        {
            // Only Id is set because it is the one non-nullable property; Createvw_CLPStatus(7)
            // yields Id 7 with Status, CompletionDate and AvrResult null and no plan related.
            vw_CLPStatus vw_CLPStatus = new vw_CLPStatus();
            // Going through the setter rather than the field runs the hooks and change reports; a
            // new object's _Id is 0, so an argument of 0 hits the equality guard and reports
            // nothing.
            vw_CLPStatus.Id = id;
            return vw_CLPStatus;
        }

        #endregion
        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Only this key setter compares first: re-assigning the current Id, say 7 over 7,
                // skips both hooks and both change reports.
                if (_Id != value)
                {
                    // The hook runs before the store, so an implementation sees the old key in _Id
                    // and the new one as its argument; if it throws, nothing is reported or
                    // stored.
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int32 _Id;
        /// <summary>
        /// A partial method with no implementing declaration elsewhere in the class is removed
        /// along with its calls, so these hooks cost nothing unless another part of the class
        /// defines them.
        /// </summary>
        partial void OnIdChanging(global::System.Int32 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> Status
        {
            get
            {
                return _Status;
            }
            set
            {
                // No equality guard here: every assignment, even of the current value or null over
                // null, runs both hooks and both reports; CompletionDate and AvrResult behave the
                // same way.
                OnStatusChanging(value);
                ReportPropertyChanging("Status");
                _Status = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Status");
                OnStatusChanged();
            }
        }
        private Nullable<global::System.Int32> _Status;
        partial void OnStatusChanging(Nullable<global::System.Int32> value);
        partial void OnStatusChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.DateTime> CompletionDate
        {
            get
            {
                return _CompletionDate;
            }
            set
            {
                OnCompletionDateChanging(value);
                ReportPropertyChanging("CompletionDate");
                _CompletionDate = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CompletionDate");
                OnCompletionDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _CompletionDate;
        partial void OnCompletionDateChanging(Nullable<global::System.DateTime> value);
        partial void OnCompletionDateChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Double> AvrResult
        {
            get
            {
                return _AvrResult;
            }
            set
            {
                OnAvrResultChanging(value);
                ReportPropertyChanging("AvrResult");
                _AvrResult = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AvrResult");
                OnAvrResultChanged();
            }
        }
        private Nullable<global::System.Double> _AvrResult;
        partial void OnAvrResultChanging(Nullable<global::System.Double> value);
        partial void OnAvrResultChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "ConcreteLearningPlanvw_CLPStatus", "ConcreteLearningPlan")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::LiftServicesDB.EntityDataModel.ConcreteLearningPlan ConcreteLearningPlan
        {
            get
            {
                // Reads Value of the EntityReference for relationship
                // EntityDataModel.ConcreteLearningPlanvw_CLPStatus, role ConcreteLearningPlan, the
                // same names as in the attribute above, so a rename must change both; Value is
                // null when no plan is related.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.ConcreteLearningPlan>("EntityDataModel.ConcreteLearningPlanvw_CLPStatus", "ConcreteLearningPlan").Value;
            }
            // Setting assigns EntityReference.Value, so the relationship manager records the link
            // rather than a field; assigning null clears it.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.ConcreteLearningPlan>("EntityDataModel.ConcreteLearningPlanvw_CLPStatus", "ConcreteLearningPlan").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::LiftServicesDB.EntityDataModel.ConcreteLearningPlan> ConcreteLearningPlanReference
        {
            get
            {
                // Returns the EntityReference itself, for members such as Load and EntityKey that
                // the ConcreteLearningPlan property does not expose.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.ConcreteLearningPlan>("EntityDataModel.ConcreteLearningPlanvw_CLPStatus", "ConcreteLearningPlan");
            }
            set
            {
                // A null value is ignored and the existing reference stays in place; otherwise it
                // is handed to InitializeRelatedReference under the same relationship and role
                // names the getter uses.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.ConcreteLearningPlan>("EntityDataModel.ConcreteLearningPlanvw_CLPStatus", "ConcreteLearningPlan", value);
                }
            }
        }

        #endregion
    }

    #endregion
    
}
