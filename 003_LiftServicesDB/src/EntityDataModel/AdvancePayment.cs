/*
 * Defines an Entity Framework entity for an advance payment, with an integer key, author and
 * business year foreign keys, a date and a decimal value. Each scalar setter sends its change
 * through the EntityObject change-reporting calls, wrapped in partial hooks. The Author and
 * BusinessYear navigation properties read and write through the relationship manager, looked up by
 * association name. ObjToRef swaps loaded related objects for key-only references. The
 * IAuthorBillable members expose the author's name and the payment date, so the payment can be
 * listed and sorted by any code written against that interface.
 */
namespace LiftServicesDB.EntityDataModel
{

    #region Using

    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using LiftServicesDB.Interfaces;

    #endregion

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="AdvancePayment")]
    [Serializable()]
    [DataContractAttribute(IsReference=true)]
    public partial class AdvancePayment : EntityObject, IReferenceCloser, IAuthorBillable
    {
        #region Methods

        /// <summary>
        /// Replaces each loaded related object with a fresh EntityReference that carries only its
        /// EntityKey, and copies the related Id into the matching foreign key property. The entity
        /// then still points at its author and business year without holding those objects. A
        /// navigation property that is already null is left untouched, so its reference and foreign
        /// key stay as they were.
        /// </summary>
        public void ObjToRef()
        {
            #region Mapping

			if (this.Author != null)
			{
                // The new reference is created detached. It receives only the key below, never the
                // UserExtension object itself.
                var oAuthorRef = new EntityReference<UserExtension>();
				this.AuthorId = this.Author.Id;
				oAuthorRef.EntityKey = this.Author.EntityKey;
				// Id and EntityKey must be read before this line, because once the reference value
				// is cleared, Author returns null and both would be lost.
				this.Author = null;
				// Assigning a non-null reference goes through InitializeRelatedReference in the
				// AuthorReference setter. A null assignment would be ignored there.
				this.AuthorReference = oAuthorRef;
			}


			// The business year is handled with the same steps and in the same order as the
			// author, using its own association.
			if (this.BusinessYear != null)
			{
                var oBusinessYearRef = new EntityReference<BusinessYear>();
				this.BusinessYearId = this.BusinessYear.Id;
				oBusinessYearRef.EntityKey = this.BusinessYear.EntityKey;
				this.BusinessYear = null;
				this.BusinessYearReference = oBusinessYearRef;
			}

            #endregion
        }
        #endregion

        #region IAuthorBillable Member

        /// <summary>
        /// Yields the author's FriendlyName only when the Author reference has a loaded value, and
        /// an empty string otherwise. With an AuthorId of 5 but no loaded author, the result is "".
        /// </summary>
        public string AuthorFriendlyName
        {
            get
            {
                if (this.Author != null)
                {
                    return Author.FriendlyName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// ToShortDateString formats with the current culture, so the same Date can give different
        /// text on differently configured machines.
        /// </summary>
        public string BillDate
        {
            get
            {
                return this.Date.ToShortDateString();
            }
        }

        /// <summary>
        /// Returns the raw DateTime so lists sort by date rather than by text. As strings,
        /// "10.01.2020" would sort before "2.01.2020".
        /// </summary>
        public DateTime BillDateSortMember
        {
            get
            {
                return this.Date;
            }
        }

        /// <summary>
        /// Always reports AdvancePayment, whatever code reads it through the interface.
        /// </summary>
        public Type Type
        {
            get
            {
                return typeof(AdvancePayment);
            }
        }

        #endregion

        #region Factory Method
    
        /// <summary>
        /// Create a new AdvancePayment object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="authorId">Initial value of the AuthorId property.</param>
        /// <param name="businessYearId">Initial value of the BusinessYearId property.</param>
        /// <param name="date">Initial value of the Date property.</param>
        /// <param name="value">Initial value of the Value property.</param>
        public static AdvancePayment CreateAdvancePayment(global::System.Int32 id, global::System.Int32 authorId, global::System.Int32 businessYearId, global::System.DateTime date, global::System.Decimal value)
        {
            // Only scalar values are set. Author and BusinessYear stay unloaded, so the relation
            // is known only through AuthorId and BusinessYearId.
            AdvancePayment oAdvancePayment = new AdvancePayment();
            oAdvancePayment.Id = id;
            oAdvancePayment.AuthorId = authorId;
            oAdvancePayment.BusinessYearId = businessYearId;
            oAdvancePayment.Date = date;
            oAdvancePayment.Value = value;
            return oAdvancePayment;
        }

        #endregion

        #region Primitive Properties
    
        /// <summary>
        /// No Metadata Documentation available.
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
                // Unlike the other setters, Id skips the change hooks and change reporting when
                // the new value equals the current one. Reassigning the same key therefore raises
                // nothing.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int32 _Id;
        /// <summary>
        /// These partial hooks run before and after each change. When no other part of the class
        /// implements them, the calls do nothing.
        /// </summary>
        partial void OnIdChanging(global::System.Int32 value);
        partial void OnIdChanged();
        #region AuthorId
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 AuthorId
        {
            get
            {
                return _AuthorId;
            }
            set
            {
                // No equality check here: even assigning the current AuthorId reports a change.
                OnAuthorIdChanging(value);
                ReportPropertyChanging("AuthorId");
                _AuthorId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AuthorId");
                OnAuthorIdChanged();
            }
        }
        private global::System.Int32 _AuthorId;
        partial void OnAuthorIdChanging(global::System.Int32 value);
        partial void OnAuthorIdChanged();
        #endregion
    
        #region BusinessYearId
    
        /// <summary>
        /// No Metadata Documentation available.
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
        #endregion
    
        #region Date
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime Date
        {
            get
            {
                return _Date;
            }
            set
            {
                OnDateChanging(value);
                ReportPropertyChanging("Date");
                _Date = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Date");
                OnDateChanged();
            }
        }
        private global::System.DateTime _Date;
        partial void OnDateChanging(global::System.DateTime value);
        partial void OnDateChanged();
        #endregion
    
        #region Value
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Decimal Value
        {
            get
            {
                return _Value;
            }
            set
            {
                OnValueChanging(value);
                ReportPropertyChanging("Value");
                _Value = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Value");
                OnValueChanged();
            }
        }
        private global::System.Decimal _Value;
        partial void OnValueChanging(global::System.Decimal value);
        partial void OnValueChanged();
        #endregion
    
        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_AdvancePayment_BusinessYear", "BusinessYear")]
        [DataMemberAttribute()]
        public BusinessYear BusinessYear
        {
            get
            {
                // Returns the reference's Value, which is null when the business year is not
                // loaded, even if BusinessYearId is set. The association string must match the one
                // used in BusinessYearReference.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<BusinessYear>("EntityDataModel.FK_AdvancePayment_BusinessYear", "BusinessYear").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<BusinessYear>("EntityDataModel.FK_AdvancePayment_BusinessYear", "BusinessYear").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<BusinessYear> BusinessYearReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<BusinessYear>("EntityDataModel.FK_AdvancePayment_BusinessYear", "BusinessYear");
            }
            set
            {
                // A null reference is ignored, so this setter cannot clear the relation. Clearing
                // goes through BusinessYear = null instead.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<BusinessYear>("EntityDataModel.FK_AdvancePayment_BusinessYear", "BusinessYear", value);
                }
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_AdvancePayment_UserExtension", "UserExtension")]
        [DataMemberAttribute()]
        public UserExtension Author
        {
            get
            {
                // Same lookup as AuthorReference, unwrapped to the UserExtension value. The result
                // is null unless the author was loaded or assigned.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_AdvancePayment_UserExtension", "UserExtension").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_AdvancePayment_UserExtension", "UserExtension").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<UserExtension> AuthorReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_AdvancePayment_UserExtension", "UserExtension");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<UserExtension>("EntityDataModel.FK_AdvancePayment_UserExtension", "UserExtension", value);
                }
            }
        }

        #endregion
    }
}
