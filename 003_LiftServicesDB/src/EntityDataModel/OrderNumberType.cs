/*
 * Defines an Entity Framework entity for an order number type with a key Id, a Code, a display
 * name, a licence type, two optional strings and a one-to-many link to OrderNumber entities. Each
 * scalar setter calls a partial hook, reports the change, stores the value, reports the change
 * again and calls a second hook. CodeAsEnum is not a stored property: it reads and writes Code as
 * a LicencePacketTypeEnum and is excluded from data contract serialization. The factory method
 * sets the required values, and the OrderNumber collection is fetched from the RelationshipManager
 * on each access.
 */
namespace LiftServicesDB.EntityDataModel
{
    using LiftServicesDB.Util;
    using global::System;
    using global::System.Data.Objects.DataClasses;

    using global::System.Runtime.Serialization;
    using global::System.Xml.Serialization;

    [EdmEntityTypeAttribute(NamespaceName = "EntityDataModel", Name = "OrderNumberType")]
    [Serializable()]
    [DataContractAttribute(IsReference = true)]
    public partial class OrderNumberType : EntityObject
    {
        #region Primitive Properties
    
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
                // Assigning the same key is a no-op. Any other value runs the full notification
                // sequence.
                if (_Id != value)
                {
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    // For an int, SetValidValue returns the value unchanged.
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int32 _Id;
        partial void OnIdChanging(global::System.Int32 value);
        partial void OnIdChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Code
        {
            get
            {
                return _Code;
            }
            set
            {
                OnCodeChanging(value);
                ReportPropertyChanging("Code");
                // Code also backs CodeAsEnum, so a change made through CodeAsEnum is reported
                // under the name "Code".
                _Code = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Code");
                OnCodeChanged();
            }
        }
        private global::System.Int32 _Code;
        partial void OnCodeChanging(global::System.Int32 value);
        partial void OnCodeChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
        [DataMemberAttribute()]
        public global::System.String DisplayName
        {
            get
            {
                return _DisplayName;
            }
            set
            {
                OnDisplayNameChanging(value);
                ReportPropertyChanging("DisplayName");
                // The false argument marks the value as non-nullable, so assigning null throws a
                // ConstraintException instead of storing it.
                _DisplayName = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("DisplayName");
                OnDisplayNameChanged();
            }
        }
        private global::System.String _DisplayName;
        partial void OnDisplayNameChanging(global::System.String value);
        partial void OnDisplayNameChanged();
    
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 LicenceType
        {
            get
            {
                return _LicenceType;
            }
            set
            {
                OnLicenceTypeChanging(value);
                ReportPropertyChanging("LicenceType");
                // LicenceType is stored as a plain int, with no enum view in this class.
                _LicenceType = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LicenceType");
                OnLicenceTypeChanged();
            }
        }
        private global::System.Int32 _LicenceType;
        partial void OnLicenceTypeChanging(global::System.Int32 value);
        partial void OnLicenceTypeChanged();

        /// <summary>
        /// IgnoreDataMember keeps this property out of data contract serialization, because Code
        /// already carries the value.
        /// </summary>
        [IgnoreDataMember]
        public LicencePacketTypeEnum CodeAsEnum
        {
            // The cast is not checked, so a Code with no matching enum member yields an unnamed
            // enum value and does not throw.
            get { return (LicencePacketTypeEnum)Code; }
            // Writes through the Code setter, so the change tracking and partial hooks for Code
            // run.
            set { Code = (int)value; }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public global::System.String ActivationLicenceTypeName
        {
            get
            {
                return _ActivationLicenceTypeName;
            }
            set
            {
                OnActivationLicenceTypeNameChanging(value);
                ReportPropertyChanging("ActivationLicenceTypeName");
                // The true argument allows null, which matches IsNullable=true.
                // ExtendedDisplayText is stored the same way.
                _ActivationLicenceTypeName = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ActivationLicenceTypeName");
                OnActivationLicenceTypeNameChanged();
            }
        }
        private global::System.String _ActivationLicenceTypeName;
        partial void OnActivationLicenceTypeNameChanging(global::System.String value);
        partial void OnActivationLicenceTypeNameChanged();

        [EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = true)]
        [DataMemberAttribute()]
        public global::System.String ExtendedDisplayText
        {
            get
            {
                return _ExtendedDisplayText;
            }
            set
            {
                OnExtendedDisplayTextChanging(value);
                ReportPropertyChanging("ExtendedDisplayText");
                _ExtendedDisplayText = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("ExtendedDisplayText");
                OnExtendedDisplayTextChanged();
            }
        }
        private global::System.String _ExtendedDisplayText;
        partial void OnExtendedDisplayTextChanging(global::System.String value);
        partial void OnExtendedDisplayTextChanged();

        #endregion
    
        #region Factory Method
    
        /// <summary>
        /// Create a new OrderNumberType object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="code">Initial value of the Code property.</param>
        /// <param name="displayName">Initial value of the DisplayName property.</param>
        /// <param name="licenceType">Initial value of the LicenceType property.</param>
        public static OrderNumberType CreateOrderNumberType(global::System.Int32 id, global::System.Int32 code, global::System.String displayName, global::System.Int32 licenceType)
        {
            // The optional strings stay null. A null displayName throws from the DisplayName
            // setter before the object is returned.
            OrderNumberType orderNumberType = new OrderNumberType();
            orderNumberType.Id = id;
            orderNumberType.Code = code;
            orderNumberType.DisplayName = displayName;
            orderNumberType.LicenceType = licenceType;
            return orderNumberType;
        }

        #endregion

        #region Navigation Properties
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_OrderNumber_OrderNumberType", "OrderNumber")]
        [DataMemberAttribute()]
        public EntityCollection<OrderNumber> OrderNumber
        {
            get
            {
                // Returns the live related collection of OrderNumber entities. It contains only
                // those loaded or attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OrderNumber>("EntityDataModel.FK_OrderNumber_OrderNumberType", "OrderNumber");
            }
            set
            {
                // A null assignment is ignored, so the existing collection stays. A non-null value
                // is passed to InitializeRelatedCollection.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OrderNumber>("EntityDataModel.FK_OrderNumber_OrderNumberType", "OrderNumber", value);
                }
            }
        }

        #endregion

    }
}
