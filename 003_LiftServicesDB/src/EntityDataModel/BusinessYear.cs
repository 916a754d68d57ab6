/*
 * Maps the BusinessYear entity for the Entity Framework object layer. It carries a key Id, a Year,
 * an optional clearing date and user, and four collections of entities linked to it by foreign
 * keys. Each scalar setter runs a partial-method hook, reports the change to EntityObject,
 * validates and stores the value, reports again and runs a second hook, so the change tracker sees
 * the assignment. The collections are not kept in fields; they live in the relationship manager
 * and are looked up by relationship and role name. IsReference on the data contract keeps shared
 * and cyclic references intact when serialized.
 */
using System;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LiftServicesDB.Interfaces;

namespace LiftServicesDB.EntityDataModel
{
    [DataContract(IsReference = true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="BusinessYear")]
    public partial class BusinessYear : EntityObject, IReferenceCloser
    {
        #region Standard Factory-Methode
        /// <summary>
        /// Erstellen Sie ein neues BusinessYear-Objekt.
        /// </summary>
        /// <param name="id">Anfangswert der Id-Eigenschaft.</param>
        /// <param name="year">Anfangswert der Year-Eigenschaft.</param>
        public static BusinessYear CreateBusinessYear(global::System.Int32 id, global::System.Int32 year)
        {
            // Builds the object through the property setters rather than the fields, so the Id and
            // Year hooks and notifications run even for a new object. Id reports a change only
            // when the value is non-zero, because its setter skips equal values.
            BusinessYear businessYear = new BusinessYear();
            businessYear.Id = id;
            businessYear.Year = year;
            return businessYear;
        }
        #endregion
        #region Einfache Eigenschaften
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Int32 Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Skips the whole notification sequence when the key is unchanged; for example,
                // assigning 0 to a fresh object raises nothing.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    // ReportPropertyChanging must come before the field write and
                    // ReportPropertyChanged after it, so that listeners and the state entry see
                    // the old value and then the new one.
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int32 _Id;
        partial void OnIdChanging(global::System.Int32 value);
        partial void OnIdChanged();

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 Year
        {
            get
            {
                return _Year;
            }
            set
            {
                // Unlike Id, there is no equality check here, so assigning the current year again
                // still runs both hooks and both change reports.
                OnYearChanging(value);
                ReportPropertyChanging("Year");
                _Year = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Year");
                OnYearChanged();
            }
        }
        private global::System.Int32 _Year;
        partial void OnYearChanging(global::System.Int32 value);
        partial void OnYearChanged();

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<global::System.DateTime> ClearedDate
        {
            get
            {
                return _ClearedDate;
            }
            set
            {
                OnClearedDateChanging(value);
                ReportPropertyChanging("ClearedDate");
                // The DateTime is nullable, so null passes through, matching the IsNullable=true
                // mapping.
                _ClearedDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ClearedDate");
                OnClearedDateChanged();
            }
        }
        private Nullable<global::System.DateTime> _ClearedDate;
        partial void OnClearedDateChanging(global::System.DateTime? value);
        partial void OnClearedDateChanged();

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String ClearedUser
        {
            get
            {
                return _ClearedUser;
            }
            set
            {
                OnClearedUserChanging(value);
                ReportPropertyChanging("ClearedUser");
                // The true argument lets null through; with false, SetValidValue would reject a
                // null string.
                _ClearedUser = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ClearedUser");
                OnClearedUserChanged();
            }
        }
        private global::System.String _ClearedUser;
        partial void OnClearedUserChanging(global::System.String value);
        partial void OnClearedUserChanged();

        #endregion
        #region Navigationseigenschaften

        /// <summary>
        /// Keine Dokumentation zu Navigationseigenschaft BusinessYear.FK_AuthorBill_BusinessYear verfügbar.
        /// </summary>
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_AuthorBill_BusinessYear", "AuthorBill")]
        [XmlIgnore]
        [SoapIgnore]
        public EntityCollection<AuthorBill> AuthorBill
        {
            get
            {
                // Returns the related collection for FK_AuthorBill_BusinessYear from the
                // relationship manager. The setter below must use the same relationship and role
                // names, or the two would address different ends.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AuthorBill>("EntityDataModel.FK_AuthorBill_BusinessYear", "AuthorBill");
            }
            set
            {
                // A null value is ignored, so this setter cannot clear the collection. A non-null
                // value is registered with the relationship manager under the same relationship
                // and role names the getter uses.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AuthorBill>("EntityDataModel.FK_AuthorBill_BusinessYear", "AuthorBill", value);
                }
            }
        }

        /// <summary>
        /// Keine Dokumentation zu Navigationseigenschaft BusinessYear.FK_Exercise_BusinessYear verfügbar.
        /// </summary>
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_BusinessYear", "Exercise")]
        [XmlIgnore]
        [SoapIgnore]
        public EntityCollection<Exercise> Exercise
        {
            get
            {
                // Follows the same pattern as AuthorBill: the collection comes from the
                // relationship manager under FK_Exercise_BusinessYear, and a null assignment in
                // the setter is ignored.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Exercise>("EntityDataModel.FK_Exercise_BusinessYear", "Exercise");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Exercise>("EntityDataModel.FK_Exercise_BusinessYear", "Exercise", value);
                }
            }
        }

        /// <summary>
        /// Keine Dokumentation zu Navigationseigenschaft BusinessYear.FK_OrderNumberBill_BusinessYear verfügbar.
        /// </summary>
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_OrderNumberBill_BusinessYear", "OrderNumberBill")]
        [XmlIgnore]
        [SoapIgnore]
        public EntityCollection<OrderNumberBill> OrderNumberBillCollection
        {
            get
            {
                // The property is named OrderNumberBillCollection, but the role passed here is
                // OrderNumberBill. The role string, not the property name, selects the
                // relationship end.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OrderNumberBill>("EntityDataModel.FK_OrderNumberBill_BusinessYear", "OrderNumberBill");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OrderNumberBill>("EntityDataModel.FK_OrderNumberBill_BusinessYear", "OrderNumberBill", value);
                }
            }
        }

        /// <summary>
        /// Keine Dokumentation zu Navigationseigenschaft BusinessYear.FK_AdvancePayment_BusinessYear verfügbar.
        /// </summary>
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_AdvancePayment_BusinessYear", "AdvancePayment")]
        [XmlIgnore]
        [SoapIgnore]
        public EntityCollection<AdvancePayment> AdvancePayments
        {
            get
            {
                // Likewise, the property is AdvancePayments while the role passed to the
                // relationship manager is AdvancePayment.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<AdvancePayment>("EntityDataModel.FK_AdvancePayment_BusinessYear", "AdvancePayment");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<AdvancePayment>("EntityDataModel.FK_AdvancePayment_BusinessYear", "AdvancePayment", value);
                }
            }
        }

        #endregion

        #region IReferenceCloser Member

        /// <summary>
        /// Leaves the entity unchanged. BusinessYear holds only collection navigations, and this
        /// IReferenceCloser implementation does not touch them.
        /// </summary>
        public void ObjToRef()
        {
            
        }

        #endregion

    }
}
