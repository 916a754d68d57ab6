/*
 * Defines an Entity Framework entity for a bill that ties one UserExtension to one BusinessYear.
 * It holds a key, two nullable decimal amounts and the two foreign-key ids. Each scalar setter
 * wraps the store in ReportPropertyChanging and ReportPropertyChanged so the object context's
 * change tracking sees the edit, and calls partial hooks that another part of the class may
 * implement. Navigation properties resolve through the relationship manager by relationship name
 * and role name. ObjToRef turns loaded related objects back into bare key references, and the
 * read-only members derive display text, a sort date and a billable amount from the loaded
 * relations.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using LiftServicesDB.Interfaces;
using System.Xml.Serialization;

namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// There are no comments for AuthorBill in the schema.
    /// </summary>
    [DataContractAttribute(IsReference=true)]
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="AuthorBill")]
    [Serializable()]
    public partial class AuthorBill : EntityObject, IReferenceCloser, IAuthorBillable
    {
        #region Factory Method
        /// <summary>
        /// Create a new AuthorBill object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="businessYearId">Initial value of the BusinessYearId property.</param>
        /// <param name="userExtensionId">Initial value of the UserExtensionId property.</param>
        public static AuthorBill CreateAuthorBill(global::System.Int32 id, global::System.Int32 businessYearId, global::System.Int32 userExtensionId)
        {
            // Only the three non-nullable columns are set here; PaidOff and CarryOver stay null
            // and no related objects are attached.
            AuthorBill authorBill = new AuthorBill();
            authorBill.Id = id;
            authorBill.BusinessYearId = businessYearId;
            authorBill.UserExtensionId = userExtensionId;
            return authorBill;
        }
        #endregion
        #region Primitive Properties
        /// <summary>
        /// There are no comments for Property Id in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Only Id skips equal values, so assigning the current key raises no change
                // notifications; every other scalar setter below reports a change even when the
                // value is unchanged.
                if (_Id != value)
                {
                    // If no other part of the partial class implements these hooks, the calls are
                    // dropped and cost nothing.
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    // The changing and changed reports must bracket this assignment, because
                    // change tracking records the property as modified between the two calls.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        /// <summary>
        /// Backing field for the entity key; it is read by ObjToRef-style key lookups elsewhere
        /// only through the Id property.
        /// </summary>
        private global::System.Int32 _Id;
        partial void OnIdChanging(global::System.Int32 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// There are no comments for Property PaidOff in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> PaidOff
        {
            get
            {
                return _PaidOff;
            }
            set
            {
                // Null is a valid value here, and Value treats a null PaidOff as zero.
                OnPaidOffChanging(value);
                ReportPropertyChanging("PaidOff");
                _PaidOff = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PaidOff");
                OnPaidOffChanged();
            }
        }
        /// <summary>
        /// Nullable backing field; null means no paid amount has been recorded.
        /// </summary>
        private Nullable<global::System.Decimal> _PaidOff;
        partial void OnPaidOffChanging(Nullable<global::System.Decimal> value);
        partial void OnPaidOffChanged();
    
        /// <summary>
        /// There are no comments for Property CarryOver in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Decimal> CarryOver
        {
            get
            {
                return _CarryOver;
            }
            set
            {
                OnCarryOverChanging(value);
                ReportPropertyChanging("CarryOver");
                _CarryOver = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CarryOver");
                OnCarryOverChanged();
            }
        }
        /// <summary>
        /// Nullable backing field; CarryOver is stored and tracked but is not part of Value.
        /// </summary>
        private Nullable<global::System.Decimal> _CarryOver;
        partial void OnCarryOverChanging(Nullable<global::System.Decimal> value);
        partial void OnCarryOverChanged();
    
        /// <summary>
        /// There are no comments for Property BusinessYearId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 BusinessYearId
        {
            get
            {
                return _BusinessYearId;
            }
            set
            {
                // This scalar id and the BusinessYear navigation describe the same link, and
                // ObjToRef copies the navigation's Id into it before detaching.
                OnBusinessYearIdChanging(value);
                ReportPropertyChanging("BusinessYearId");
                _BusinessYearId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BusinessYearId");
                OnBusinessYearIdChanged();
            }
        }
        private global::System.Int32 _BusinessYearId;
        partial void OnBusinessYearIdChanging(global::System.Int32 value);
        partial void OnBusinessYearIdChanged();
    
        /// <summary>
        /// There are no comments for Property UserExtensionId in the schema.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 UserExtensionId
        {
            get
            {
                return _UserExtensionId;
            }
            set
            {
                OnUserExtensionIdChanging(value);
                ReportPropertyChanging("UserExtensionId");
                _UserExtensionId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UserExtensionId");
                OnUserExtensionIdChanged();
            }
        }
        private global::System.Int32 _UserExtensionId;
        partial void OnUserExtensionIdChanging(global::System.Int32 value);
        partial void OnUserExtensionIdChanged();
    
        #endregion
    
        #region Navigation Properties
        /// <summary>
        /// There are no comments for ExerciseBill in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseBill_AuthorBill", "ExerciseBill")]
        public EntityCollection<ExerciseBill> ExerciseBillCollection
        {
            get
            {
                // The relationship manager returns the same tracked collection for this
                // relationship and role on every call, so callers add and remove bills through it.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ExerciseBill>("EntityDataModel.FK_ExerciseBill_AuthorBill", "ExerciseBill");
            }
            set
            {
                // A null assignment is ignored, leaving any existing collection in place.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ExerciseBill>("EntityDataModel.FK_ExerciseBill_AuthorBill", "ExerciseBill", value);
                }
            }
        }
        /// <summary>
        /// There are no comments for BusinessYear in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_AuthorBill_BusinessYear", "BusinessYear")]
        public BusinessYear BusinessYear
        {
            get
            {
                // Reading Value gives null when the related business year is not loaded or not
                // set, which the display members below rely on.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<BusinessYear>("EntityDataModel.FK_AuthorBill_BusinessYear", "BusinessYear").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<BusinessYear>("EntityDataModel.FK_AuthorBill_BusinessYear", "BusinessYear").Value = value;
            }
        }
        /// <summary>
        /// There are no comments for BusinessYear in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<BusinessYear> BusinessYearReference
        {
            get
            {
                // Exposes the reference wrapper itself, whose EntityKey can identify the related
                // row without the object being loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<BusinessYear>("EntityDataModel.FK_AuthorBill_BusinessYear", "BusinessYear");
            }
            set
            {
                // Null is ignored; a non-null reference, such as the key-only one built in
                // ObjToRef, becomes the tracked reference for this relationship.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<BusinessYear>("EntityDataModel.FK_AuthorBill_BusinessYear", "BusinessYear", value);
                }
            }
        }
        /// <summary>
        /// There are no comments for UserExtension in the schema.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_AuthorBill_UserExtension", "UserExtension")]
        public UserExtension UserExtension
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_AuthorBill_UserExtension", "UserExtension").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_AuthorBill_UserExtension", "UserExtension").Value = value;
            }
        }
        /// <summary>
        /// There are no comments for UserExtension in the schema.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<UserExtension> UserExtensionReference
        {
            get
            {
                // Same pattern as BusinessYearReference, for the user-extension relationship.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_AuthorBill_UserExtension", "UserExtension");
            }
            set
            {
                // Null is ignored, so clearing the link must go through the UserExtension property
                // instead.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<UserExtension>("EntityDataModel.FK_AuthorBill_UserExtension", "UserExtension", value);
                }
            }
        }
        #endregion

        #region IReferenceCloser Members

        public void ObjToRef()
        {
            // Nothing is done for a relation that is not loaded, so existing key-only references
            // stay as they are.
            if (this.UserExtension != null)
            {
                // A fresh reference that carries only the entity key, not the related object.
                EntityReference<UserExtension> oRef = new EntityReference<UserExtension>();
                // The id and key are read before the navigation is set to null, because afterwards
                // this.UserExtension returns null and both would be lost.
                this.UserExtensionId = this.UserExtension.Id;
                oRef.EntityKey = this.UserExtension.EntityKey;
                // Detaches the loaded object so that only its key stays linked to this bill.
                this.UserExtension = null;
                // Installing the key-only reference keeps the relationship pointing at the same
                // row.
                this.UserExtensionReference = oRef;
            }

            // Same id, key, detach and reattach steps as above, applied to the business year.
            if (this.BusinessYear != null)
            {
                EntityReference<BusinessYear> oRef = new EntityReference<BusinessYear>();
                this.BusinessYearId = this.BusinessYear.Id;
                oRef.EntityKey = this.BusinessYear.EntityKey;
                this.BusinessYear = null;
                this.BusinessYearReference = oRef;
            }
        }

        #endregion

        #region IReportObject Members

        public String AuthorFriendlyName
        {
            // An empty string rather than null when no user extension is loaded.
            get { return this.UserExtension != null ? this.UserExtension.FriendlyName : String.Empty; }
        }

        public String BillDate
        {
            // The year number as text, or an empty string when no business year is loaded.
            get { return this.BusinessYear != null ? BusinessYear.Year.ToString() : String.Empty; }
        }

        public DateTime BillDateSortMember
        {
            // Bills sort by the last day of their business year; without a loaded year the result
            // is DateTime.MinValue, so in ascending order those bills come first.
            get { return this.BusinessYear != null ? new DateTime(BusinessYear.Year, 12, 31) : DateTime.MinValue; }
        }

        #endregion

        #region IAuthorBillable Members

        public decimal Value
        {
            // A null PaidOff counts as 0, so an unpaid bill contributes nothing to the amount.
            get { return PaidOff ?? 0; }
        }

        #endregion

        #region IDumpFactory Members

        public Type Type
        {
            // Always reports AuthorBill, whatever object reads it.
            get { return typeof (AuthorBill); }
        }

        #endregion
    }
}
