/*
 * Maps one bill, which links an order number to a business year, as an Entity Framework entity.
 * The three int properties hold the key and the two foreign key values, and each reports its
 * changes to the object context through ReportPropertyChanging and ReportPropertyChanged. The two
 * navigation properties reach the related OrderNumber and BusinessYear through the entity's
 * relationship manager, not through fields of their own.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// Abrechnung einer Bestellnummer in einem Geschäftsjahr.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="OrderNumberBill")]
    public partial class OrderNumberBill : EntityObject
    {
        #region Primitive Properties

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
                // Only a different key value raises the change notifications, so assigning the
                // current Id again leaves the tracked state untouched.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private int _Id;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int OrderNumberId
        {
            get
            {
                return _OrderNumberId;
            }
            set
            {
                // Unlike Id, this setter reports a change on every assignment, even when the same
                // value is set again.
                ReportPropertyChanging("OrderNumberId");
                _OrderNumberId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("OrderNumberId");
            }
        }
        private int _OrderNumberId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int BusinessYearId
        {
            get
            {
                return _BusinessYearId;
            }
            set
            {
                ReportPropertyChanging("BusinessYearId");
                _BusinessYearId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("BusinessYearId");
            }
        }
        private int _BusinessYearId;

        #endregion

        #region Navigation Properties

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_OrderNumberBill_OrderNumber", "OrderNumber")]
        public OrderNumber OrderNumber
        {
            get
            {
                // The value is read from the relationship manager under the association name and
                // end role given in the attribute above, so both strings must match the model. It
                // is null when no related OrderNumber is attached or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrderNumber>("EntityDataModel.FK_OrderNumberBill_OrderNumber", "OrderNumber").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrderNumber>("EntityDataModel.FK_OrderNumberBill_OrderNumber", "OrderNumber").Value = value;
            }
        }

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_OrderNumberBill_BusinessYear", "BusinessYear")]
        public BusinessYear BusinessYear
        {
            get
            {
                // Works like OrderNumber above, but uses the business year association. Both
                // strings must match the attribute's relationship and role names.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<BusinessYear>("EntityDataModel.FK_OrderNumberBill_BusinessYear", "BusinessYear").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<BusinessYear>("EntityDataModel.FK_OrderNumberBill_BusinessYear", "BusinessYear").Value = value;
            }
        }

        #endregion
    }
}
