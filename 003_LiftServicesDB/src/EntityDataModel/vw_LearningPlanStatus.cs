/*
 * Maps the EntityDataModel entity type vw_LearningPlanStatus onto an EntityObject keyed by Id,
 * with a required integer Status, a nullable integer Completed and a reference to one
 * LearningPlan. Scalar setters run the Changing hook, ReportPropertyChanging, the store through
 * SetValidValue, ReportPropertyChanged, then the Changed hook; only the key setter for Id skips
 * that sequence for an unchanged value. The LearningPlan property and its LearningPlanReference
 * companion hold no state of their own and go through the RelationshipManager under relationship
 * EntityDataModel.LearningPlanvw_LearningPlanStatus, role LearningPlan.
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
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="vw_LearningPlanStatus")]
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    public partial class vw_LearningPlanStatus : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new vw_LearningPlanStatus object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="status">Initial value of the Status property.</param>
        public static vw_LearningPlanStatus Createvw_LearningPlanStatus(global::System.Int32 id, global::System.Int32 status)
        {
            // Both non-nullable properties are required: Createvw_LearningPlanStatus(4, 2) gives
            // Id 4 and Status 2, with Completed null and no plan related.
            vw_LearningPlanStatus vw_LearningPlanStatus = new vw_LearningPlanStatus();
            vw_LearningPlanStatus.Id = id;
            // Status has no equality guard, so this call reports a change even when the argument
            // is 0, the field's starting value.
            vw_LearningPlanStatus.Status = status;
            return vw_LearningPlanStatus;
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
                // Only the key setter compares first; assigning the Id already held returns
                // without calling hooks or change reports.
                if (_Id != value)
                {
                    // The hook sees the old key in _Id and the new one as its argument; if it
                    // throws, nothing is reported or stored.
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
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
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Int32 Status
        {
            get
            {
                return _Status;
            }
            // Status is IsNullable=false, so unlike Completed it is a plain Int32 that cannot be
            // cleared with null, and every assignment reports a change.
            set
            {
                OnStatusChanging(value);
                ReportPropertyChanging("Status");
                _Status = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Status");
                OnStatusChanged();
            }
        }
        private global::System.Int32 _Status;
        partial void OnStatusChanging(global::System.Int32 value);
        partial void OnStatusChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Nullable<global::System.Int32> Completed
        {
            get
            {
                return _Completed;
            }
            // Null is a valid stored value here; assigning null over null still runs the full
            // notification sequence.
            set
            {
                OnCompletedChanging(value);
                ReportPropertyChanging("Completed");
                _Completed = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Completed");
                OnCompletedChanged();
            }
        }
        private Nullable<global::System.Int32> _Completed;
        partial void OnCompletedChanging(Nullable<global::System.Int32> value);
        partial void OnCompletedChanged();

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "LearningPlanvw_LearningPlanStatus", "LearningPlan")]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::LiftServicesDB.EntityDataModel.LearningPlan LearningPlan
        {
            get
            {
                // Returns Value of the EntityReference named by the attribute's relationship and
                // role; Value is null when no plan is related.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.LearningPlan>("EntityDataModel.LearningPlanvw_LearningPlanStatus", "LearningPlan").Value;
            }
            // Assigning sets EntityReference.Value, so the relationship manager records the link;
            // null clears it.
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.LearningPlan>("EntityDataModel.LearningPlanvw_LearningPlanStatus", "LearningPlan").Value = value;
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
                // Returns the EntityReference itself, for members such as Load and EntityKey.
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.LearningPlan>("EntityDataModel.LearningPlanvw_LearningPlanStatus", "LearningPlan");
            }
            set
            {
                // Null is ignored and the existing reference stays; otherwise
                // InitializeRelatedReference registers it under the getter's names.
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.LearningPlan>("EntityDataModel.LearningPlanvw_LearningPlanStatus", "LearningPlan", value);
                }
            }
        }

        #endregion
    }

    #endregion
    
}
