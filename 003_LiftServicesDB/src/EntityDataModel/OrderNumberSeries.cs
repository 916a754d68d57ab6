/*
 * Maps a titled series of order numbers as an Entity Framework entity. Id and Title report their
 * changes to the object context. OrderNumbers exposes the numbers of the series as a collection
 * held by the relationship manager, so the series itself stores no list.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// Eine benannte Reihe von Bestellnummern.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="OrderNumberSeries")]
    public partial class OrderNumberSeries : EntityObject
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
                // The equality check keeps a reassignment of the same key from raising change
                // notifications.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private int _Id;

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public string Title
        {
            get
            {
                return _Title;
            }
            set
            {
                ReportPropertyChanging("Title");
                // Passing true allows null, which matches the IsNullable=true mapping, so a series
                // may have no title.
                _Title = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Title");
            }
        }
        private string _Title;

        #endregion

        #region Navigation Properties

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "OrderNumber2OrderNumberSeries", "OrderNumber")]
        public EntityCollection<OrderNumber> OrderNumbers
        {
            get
            {
                // Returns the collection kept by the relationship manager, so adding or removing
                // items here changes the relationship itself.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OrderNumber>("EntityDataModel.OrderNumber2OrderNumberSeries", "OrderNumber");
            }
            set
            {
                // A null assignment is ignored and the existing collection stays. A non-null
                // collection is handed to the relationship manager to initialize the related
                // collection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OrderNumber>("EntityDataModel.OrderNumber2OrderNumberSeries", "OrderNumber", value);
                }
            }
        }

        #endregion
    }
}
