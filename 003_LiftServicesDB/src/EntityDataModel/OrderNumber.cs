/*
 * Represents an order number row as an Entity Framework entity. Each mapped scalar property stores
 * its value through StructuralObject.SetValidValue between ReportPropertyChanging and
 * ReportPropertyChanged. Each relation property is read and written through the
 * RelationshipManager by relationship name and role. On top of the mapping, the class adds a
 * factory for new unsaved instances and ObjToRef, which swaps loaded related objects for key-only
 * references. It also adds display-name properties that fall back from its own fields to the
 * related LicencePacket and then to Title, a demo check based on the type relation, and equality
 * by persisted Id. Two transient flags travel with data-contract serialization but are not mapped
 * to the model.
 */
#region

using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LiftServicesDB.Interfaces;
using LiftServicesDB.Util;

#endregion

namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// IsReference = true makes the data contract serializer keep object identity, so an entity
    /// reached twice in a graph (for example through a collection and back through its reference)
    /// is written once and referenced afterwards instead of looping. EdmEntityType binds the class
    /// to the OrderNumber entity type of the EntityDataModel conceptual namespace.
    /// </summary>
    [Serializable]
    [DataContract(IsReference = true)]
    [EdmEntityType(NamespaceName = "EntityDataModel", Name = "OrderNumber")]
    public class OrderNumber : EntityObject, ISelectableItem, IReferenceCloser
    {
        /// <summary>
        /// static Method used for .NET 3.5-SP1 bug correction. 
        /// Because of this bug, initialization of OrderNumber is corrupt with normal .NET call (constructor). 
        /// This Method has to be used to create an OrderNumber object programmatically (outside of this file).
        /// </summary>        
        public static OrderNumber CreateNewInstance(UserExtension oUser)
        {
          // Id -1 marks the instance as not yet persisted; Equals treats any Id of 0 or less as
          // never equal, so two fresh instances never match. Code is declared non-nullable and its
          // setter rejects null, so it starts as an empty string.
          return new OrderNumber
          {
            Id = -1,
            Code = string.Empty
          };
        }

        /// <summary>
        /// The NET.3.5-SP1 corruption issue is also true for entity relations.
        /// Couldn't find any reliable bug entry in the internet, but we know, that we had some erratical 
        /// shop checkout failings, especially when the order number or the licence packet were corrupted.
        /// Even it seems to work properly now, this mechanism will avoid any entity relation leaks.
        /// !!!IMPORTANT to know: the referenced objects don't have to be loaded in that case!!!
        /// </summary>
        public void ObjToRef()
        {
          //break relation and create an EntityReference for saveguarding against NET3.5SP1 bug
          if (LicencePacket != null)
          {
            // The key and the Id must be read from the loaded LicencePacket before the navigation
            // property is cleared, because after the next-but-one line LicencePacket no longer
            // returns that object.
            EntityReference<LicencePacket> oRef = new EntityReference<LicencePacket>();
            // The new reference carries only the EntityKey, so the relation survives as a key
            // without holding the related object itself.
            oRef.EntityKey = LicencePacket.EntityKey;
            // The scalar LicencePacketId is kept in step with the key, so the foreign key value is
            // still readable after the object link is dropped.
            this.LicencePacketId = LicencePacket.Id;
            // Assigning null removes the related object from the relationship before the key-only
            // reference is installed.
            LicencePacket = null;
            // The LicencePacketReference setter ignores null and otherwise initializes the
            // relationship with this reference.
            this.LicencePacketReference = oRef;
          }

          //break relation and create an EntityReference for saveguarding against NET3.5SP1 bug
          if (this.LicencePacketType != null)
          {
            // Same steps as for the licence packet: copy the key and Id first, then clear the
            // object, then attach a key-only reference of type OrderNumberType.
            EntityReference<OrderNumberType> oRef = new EntityReference<OrderNumberType>();
            oRef.EntityKey = this.LicencePacketType.EntityKey;
            this.LicencePacketTypeId = LicencePacketType.Id;
            LicencePacketType = null;
            this.LicencePacketTypeReference = oRef;
          }
        }
		
        /// <summary>
        /// Completes the display name with fallback look up if necessary
        /// </summary>
        /// <returns>Display Name</returns>
        public string CompleteDisplayNameWithFallback
        {
          // Builds "name – additional" from DisplayName and DisplayAdditionalName, filling each
          // empty part from LicencePacket. Example: DisplayName "Maths", DisplayAdditionalName
          // null, and a packet whose AdditionalTextString is "Grade 5" gives "Maths – Grade 5".
          get
          {
            string sDisplayNameWithFallback = this.DisplayName;
            string sDisplayAdditionalNameWithFallback = this.DisplayAdditionalName;

            // An empty DisplayName is filled from the packet name. Without a packet, the method
            // returns Title at once and skips the additional part.
            if (string.IsNullOrEmpty(sDisplayNameWithFallback))
            {
              if (LicencePacket != null)
              {
                sDisplayNameWithFallback = this.LicencePacket.Name;
              }
              else
              {
                return this.Title;
              }
            }

            // An empty DisplayAdditionalName is filled from the packet text. Without a packet,
            // Title is returned here too, so a set DisplayName with no additional name and no
            // packet yields Title, not DisplayName.
            if (string.IsNullOrEmpty(sDisplayAdditionalNameWithFallback))
            {
              if (LicencePacket != null)
              {
                sDisplayAdditionalNameWithFallback = LicencePacket.AdditionalTextString;
              }
              else
              {
                return this.Title;
              }
            }

            string sCompleteDisplayNameWithFallback = sDisplayNameWithFallback;
            // When the additional part is still empty (for example, the packet text is empty), the
            // name is returned alone, without the separator.
            if (!string.IsNullOrEmpty(sDisplayAdditionalNameWithFallback))
            {
              // The separator is a spaced en dash.
              sCompleteDisplayNameWithFallback = sCompleteDisplayNameWithFallback + " – " + sDisplayAdditionalNameWithFallback;
            }

            return sCompleteDisplayNameWithFallback;
          }
        }

        /// <summary>
        /// Display name with fallback
        /// </summary>
        /// <returns>Displayname</returns>
        public string DisplayNameWithFallback
        {
          // Lookup order: DisplayName, then LicencePacket.Name, then Title. Null and empty string
          // both count as missing.
          get
          {
            if (string.IsNullOrEmpty(this.DisplayName))
            {
              if (this.LicencePacket != null)
              {
                return this.LicencePacket.Name;
              }

              return this.Title;
            }

            return this.DisplayName;
          }
        }

        /// <summary>
        /// Additional display name with fallback
        /// </summary>
        /// <returns>Additional DisplayName</returns>
        public string DisplayAdditionalNameWithFallback
        {
          // Lookup order: DisplayAdditionalName, then LicencePacket.AdditionalTextString. Unlike
          // CompleteDisplayNameWithFallback, the final fallback is an empty string, not Title.
          get
          {
            if (string.IsNullOrEmpty(this.DisplayAdditionalName))
            {
              if (this.LicencePacket != null)
              {
                return this.LicencePacket.AdditionalTextString;
              }

              return string.Empty;
            }

            return this.DisplayAdditionalName;
          }
        }

        /// <summary>
        /// Provides information if a licence packet is demo product or not.
        /// </summary>
        /// <returns><c>true</c>, if demo product; <c>false</c> otherwise.</returns>
        public bool IsDemo
        {
          // Whenever LicencePacketType yields null, the order number counts as demo. Otherwise it
          // is demo only for the HomeDemo and SchoolDemo codes; every other code gives false.
          get { return this.LicencePacketType == null ? true : this.LicencePacketType.CodeAsEnum == LicencePacketTypeEnum.HomeDemo || this.LicencePacketType.CodeAsEnum == LicencePacketTypeEnum.SchoolDemo; }
        }

        #region Transient Properties (not in database)

        /// <summary>
        /// Carries DataMember but no EdmScalarProperty, so it is serialized with the entity but is
        /// not part of the mapped model and is not stored by the entity context.
        /// </summary>
        [DataMember]
        public string ActivationCodeIfDemo { get; set; }

        /// <summary>
        /// User bought this licencepacket (not demo licencepacket), and has already this licencepacket.
        /// Thus it's not cleared as a new one in the business year but as a licencepacket that is already existant.
        /// </summary>
        [DataMember]
        public bool IsClearedInBusinessYear { get; set; }

        #endregion

        /// <summary>
        /// Returns the instance itself as a property value.
        /// </summary>
        public OrderNumber This
        {
          get { return this; }
        }

        /// <summary>
        /// Equalization based on persistence IDs.
        /// </summary>
        /// <param name="oCompare">Object to compare to</param>
        /// <returns>Comparison result</returns>
        public bool Equals(ISelectableItem oCompare)
        {
          // Overload for ISelectableItem, not an override of object.Equals. Example: two instances
          // with Id 7 are equal; an instance with Id -1 is not even equal to itself, and a
          // non-OrderNumber argument or null gives false.
          var oEntity = oCompare as OrderNumber;
          return (oEntity != null && this.Id > 0 && oEntity.Id > 0 && this.Id == oEntity.Id);
        }

        /// <summary>
        /// Create a new OrderNumber object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="code">Initial value of the Code property.</param>
        /// <param name="lastImport">Initial value of the LastImport property.</param>
        /// <param name="isLiftProduct">Initial value of the IsLiftProduct property.</param>
        /// <param name="isInternetEnabling">Initial value of the IsInternetEnabling property.</param>
        public static OrderNumber CreateOrderNumber(global::System.Int32 id, global::System.String code, global::System.DateTime lastImport, global::System.Boolean isLiftProduct, global::System.Boolean isInternetEnabling)
        {
          // Sets the five non-nullable properties that have no field default. The other
          // non-nullable ones keep theirs: AuthorQuotient starts at 5 and PriceDeduction at 0.
          OrderNumber orderNumber = new OrderNumber();
          orderNumber.Id = id;
          orderNumber.Code = code;
          orderNumber.LastImport = lastImport;
          orderNumber.IsLiftProduct = isLiftProduct;
          orderNumber.IsInternetEnabling = isInternetEnabling;
          return orderNumber;
        }
        #region Primitive Properties

        /// <summary>
        /// Entity key of the entity. Id is the only setter here that compares first, so assigning
        /// the current value raises no change notifications; the other setters notify on every
        /// assignment.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = true, IsNullable = false)]
        public global::System.Int32 Id
        {
          get
          {
            return _Id;
          }
          set
          {
            if (_Id != value)
            {
              // The string passed to ReportPropertyChanging and ReportPropertyChanged must equal
              // the property name exactly; the same holds for every scalar setter below.
              ReportPropertyChanging("Id");
              _Id = StructuralObject.SetValidValue(value);
              ReportPropertyChanged("Id");
            }
          }
        }
        private global::System.Int32 _Id;


        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String Title
        {
          get
          {
            return _Title;
          }
          set
          {
            ReportPropertyChanging("Title");
            // The second argument true lets SetValidValue accept null, matching IsNullable = true
            // on the attribute.
            _Title = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("Title");
          }
        }
        private global::System.String _Title;


        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String Descritpion
        {
          get
          {
            return _Descritpion;
          }
          set
          {
            ReportPropertyChanging("Descritpion");
            _Descritpion = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("Descritpion");
          }
        }
        private global::System.String _Descritpion;


        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        public global::System.String Code
        {
          get
          {
            return _Code;
          }
          set
          {
            ReportPropertyChanging("Code");
            // The second argument false makes SetValidValue reject null, matching IsNullable =
            // false; this is why both factories set Code.
            _Code = StructuralObject.SetValidValue(value, false);
            ReportPropertyChanged("Code");
          }
        }
        private global::System.String _Code;


        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String CoverSmall
        {
          get
          {
            return _CoverSmall;
          }
          set
          {
            ReportPropertyChanging("CoverSmall");
            _CoverSmall = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("CoverSmall");
          }
        }
        private global::System.String _CoverSmall;


        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String CoverMedium
        {
          get
          {
            return _CoverMedium;
          }
          set
          {
            ReportPropertyChanging("CoverMedium");
            _CoverMedium = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("CoverMedium");
          }
        }
        private global::System.String _CoverMedium;


        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String CoverLarge
        {
          get
          {
            return _CoverLarge;
          }
          set
          {
            ReportPropertyChanging("CoverLarge");
            _CoverLarge = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("CoverLarge");
          }
        }
        private global::System.String _CoverLarge;


        /// <summary>
        /// Non-nullable DateTime; an instance that never gets a value holds DateTime.MinValue.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        public global::System.DateTime LastImport
        {
          get
          {
            return _LastImport;
          }
          set
          {
            ReportPropertyChanging("LastImport");
            _LastImport = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("LastImport");
          }
        }
        private global::System.DateTime _LastImport;


        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String Type
        {
          get
          {
            return _Type;
          }
          set
          {
            ReportPropertyChanging("Type");
            _Type = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("Type");
          }
        }
        private global::System.String _Type;


        /// <summary>
        /// Nullable, so an unknown price stays null. PriceDeduction below is non-nullable and
        /// defaults to 0.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Decimal? Price
        {
          get
          {
            return _Price;
          }
          set
          {
            ReportPropertyChanging("Price");
            _Price = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("Price");
          }
        }
        private global::System.Decimal? _Price;


        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String ShopLink
        {
          get
          {
            return _ShopLink;
          }
          set
          {
            ReportPropertyChanging("ShopLink");
            _ShopLink = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("ShopLink");
          }
        }
        private global::System.String _ShopLink;


        /// <summary>
        /// Held as free text rather than a date. Nothing here parses it, unlike the typed
        /// DateOfPublication below.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String ExpectedPublicationDate
        {
          get
          {
            return _ExpectedPublicationDate;
          }
          set
          {
            ReportPropertyChanging("ExpectedPublicationDate");
            _ExpectedPublicationDate = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("ExpectedPublicationDate");
          }
        }
        private global::System.String _ExpectedPublicationDate;


        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.DateTime? DateOfPublication
        {
          get
          {
            return _DateOfPublication;
          }
          set
          {
            ReportPropertyChanging("DateOfPublication");
            _DateOfPublication = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("DateOfPublication");
          }
        }
        private global::System.DateTime? _DateOfPublication;


        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        public global::System.Boolean IsLiftProduct
        {
          get
          {
            return _IsLiftProduct;
          }
          set
          {
            ReportPropertyChanging("IsLiftProduct");
            _IsLiftProduct = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("IsLiftProduct");
          }
        }
        private global::System.Boolean _IsLiftProduct;


        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        public global::System.Boolean IsInternetEnabling
        {
          get
          {
            return _IsInternetEnabling;
          }
          set
          {
            ReportPropertyChanging("IsInternetEnabling");
            _IsInternetEnabling = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("IsInternetEnabling");
          }
        }
        private global::System.Boolean _IsInternetEnabling;


        /// <summary>
        /// Scalar foreign key for the OrderNumberType relation. ObjToRef writes it from the loaded
        /// type before dropping the object.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Int32? LicencePacketTypeId
        {
          get
          {
            return _LicencePacketTypeId;
          }
          set
          {
            ReportPropertyChanging("LicencePacketTypeId");
            _LicencePacketTypeId = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("LicencePacketTypeId");
          }
        }
        private global::System.Int32? _LicencePacketTypeId;


        /// <summary>
        /// Scalar foreign key for the LicencePacket relation. ObjToRef writes it from the loaded
        /// packet before dropping the object.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Int32? LicencePacketId
        {
          get
          {
            return _LicencePacketId;
          }
          set
          {
            ReportPropertyChanging("LicencePacketId");
            _LicencePacketId = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("LicencePacketId");
          }
        }
        private global::System.Int32? _LicencePacketId;


        /// <summary>
        /// First choice for both DisplayNameWithFallback and CompleteDisplayNameWithFallback.
        /// </summary>
        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String DisplayName
        {
          get
          {
            return _DisplayName;
          }
          set
          {
            ReportPropertyChanging("DisplayName");
            _DisplayName = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("DisplayName");
          }
        }
        private global::System.String _DisplayName;


        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.String DisplayAdditionalName
        {
          get
          {
            return _DisplayAdditionalName;
          }
          set
          {
            ReportPropertyChanging("DisplayAdditionalName");
            _DisplayAdditionalName = StructuralObject.SetValidValue(value, true);
            ReportPropertyChanged("DisplayAdditionalName");
          }
        }
        private global::System.String _DisplayAdditionalName;


        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = true)]
        public global::System.Int32? ProductType
        {
          get
          {
            return _ProductType;
          }
          set
          {
            ReportPropertyChanging("ProductType");
            _ProductType = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("ProductType");
          }
        }
        private global::System.Int32? _ProductType;


        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        public global::System.Int32 AuthorQuotient
        {
          get
          {
            return _AuthorQuotient;
          }
          set
          {
            ReportPropertyChanging("AuthorQuotient");
            _AuthorQuotient = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("AuthorQuotient");
          }
        }
        /// <summary>
        /// The field starts at 5, so a new instance has AuthorQuotient 5 until a value is assigned
        /// through the setter.
        /// </summary>
        private global::System.Int32 _AuthorQuotient = 5;


        [DataMember]
        [EdmScalarProperty(EntityKeyProperty = false, IsNullable = false)]
        public global::System.Decimal PriceDeduction
        {
          get
          {
            return _PriceDeduction;
          }
          set
          {
            ReportPropertyChanging("PriceDeduction");
            _PriceDeduction = StructuralObject.SetValidValue(value);
            ReportPropertyChanged("PriceDeduction");
          }
        }
        private global::System.Decimal _PriceDeduction;

        #endregion


        #region Navigation Properties

        /// <summary>
        /// Collection navigation: the getter asks the RelationshipManager for the related
        /// collection by relationship name and role. The setter ignores null, so assigning null
        /// leaves the current collection in place. XmlIgnore and SoapIgnore keep it out of XML and
        /// SOAP serialization, while DataMember keeps it in data-contract serialization.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_CodeExport_OrderNumber", "CodeExport")]
        public EntityCollection<CodeExport> CodeExport
        {
          get
          {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<CodeExport>("EntityDataModel.FK_CodeExport_OrderNumber", "CodeExport");
          }
          set
          {
            if ((value != null))
            {
              ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<CodeExport>("EntityDataModel.FK_CodeExport_OrderNumber", "CodeExport", value);
            }
          }
        }

        /// <summary>
        /// Same pattern as CodeExport, over the OrderNumber2OrderNumberSeries relationship.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("EntityDataModel", "OrderNumber2OrderNumberSeries", "OrderNumberSeries")]
        public EntityCollection<OrderNumberSeries> OrderNumberSeriesCollection
        {
          get
          {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OrderNumberSeries>("EntityDataModel.OrderNumber2OrderNumberSeries", "OrderNumberSeries");
          }
          set
          {
            if ((value != null))
            {
              ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OrderNumberSeries>("EntityDataModel.OrderNumber2OrderNumberSeries", "OrderNumberSeries", value);
            }
          }
        }

        /// <summary>
        /// Same pattern, over FK_Licence_OrderNumber.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_Licence_OrderNumber", "Licence")]
        public EntityCollection<Licence> LicenceCollection
        {
          get
          {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Licence>("EntityDataModel.FK_Licence_OrderNumber", "Licence");
          }
          set
          {
            if ((value != null))
            {
              ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Licence>("EntityDataModel.FK_Licence_OrderNumber", "Licence", value);
            }
          }
        }

        /// <summary>
        /// Single-valued navigation: reads and writes the Value of the EntityReference for
        /// FK_OrderNumber_LicencePacket. The display-name fallbacks read this property and treat
        /// null as "no packet".
        /// </summary>
        [DataMember]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_OrderNumber_LicencePacket", "LicencePacket")]
        public LicencePacket LicencePacket
        {
          get
          {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicencePacket>("EntityDataModel.FK_OrderNumber_LicencePacket", "LicencePacket").Value;
          }
          set
          {
            ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicencePacket>("EntityDataModel.FK_OrderNumber_LicencePacket", "LicencePacket").Value = value;
          }
        }
        /// <summary>
        /// Exposes the EntityReference object itself, which can hold a key without a loaded value.
        /// The setter initializes the relationship with the given reference and ignores null;
        /// ObjToRef relies on it. Browsable(false) hides it from property grids.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public EntityReference<LicencePacket> LicencePacketReference
        {
          get
          {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LicencePacket>("EntityDataModel.FK_OrderNumber_LicencePacket", "LicencePacket");
          }
          set
          {
            if ((value != null))
            {
              ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<LicencePacket>("EntityDataModel.FK_OrderNumber_LicencePacket", "LicencePacket", value);
            }
          }
        }

        /// <summary>
        /// Typed as OrderNumberType over FK_OrderNumber_OrderNumberType despite its name. IsDemo
        /// reads it.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_OrderNumber_OrderNumberType", "OrderNumberType")]
        public OrderNumberType LicencePacketType
        {
          get
          {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrderNumberType>("EntityDataModel.FK_OrderNumber_OrderNumberType", "OrderNumberType").Value;
          }
          set
          {
            ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrderNumberType>("EntityDataModel.FK_OrderNumber_OrderNumberType", "OrderNumberType").Value = value;
          }
        }
        /// <summary>
        /// Reference counterpart of LicencePacketType, with the same null-ignoring setter; ObjToRef
        /// assigns a key-only reference here.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public EntityReference<OrderNumberType> LicencePacketTypeReference
        {
          get
          {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrderNumberType>("EntityDataModel.FK_OrderNumber_OrderNumberType", "OrderNumberType");
          }
          set
          {
            if ((value != null))
            {
              ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<OrderNumberType>("EntityDataModel.FK_OrderNumber_OrderNumberType", "OrderNumberType", value);
            }
          }
        }

        /// <summary>
        /// Same collection pattern, over FK_OrderNumberBill_OrderNumber.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_OrderNumberBill_OrderNumber", "OrderNumberBill")]
        public EntityCollection<OrderNumberBill> OrderNumberBill
        {
          get
          {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<OrderNumberBill>("EntityDataModel.FK_OrderNumberBill_OrderNumber", "OrderNumberBill");
          }
          set
          {
            if ((value != null))
            {
              ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<OrderNumberBill>("EntityDataModel.FK_OrderNumberBill_OrderNumber", "OrderNumberBill", value);
            }
          }
        }

        /// <summary>
        /// Same collection pattern, over FK_ExerciseSalesParticipation_OrderNumber.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_ExerciseSalesParticipation_OrderNumber", "ExerciseSalesParticipation")]
        public EntityCollection<ExerciseSalesParticipation> ExerciseSalesParticipationCollection
        {
          get
          {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<ExerciseSalesParticipation>("EntityDataModel.FK_ExerciseSalesParticipation_OrderNumber", "ExerciseSalesParticipation");
          }
          set
          {
            if ((value != null))
            {
              ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<ExerciseSalesParticipation>("EntityDataModel.FK_ExerciseSalesParticipation_OrderNumber", "ExerciseSalesParticipation", value);
            }
          }
        }

        /// <summary>
        /// Uses a different relationship, FK_LicencePacket_OrderNumber_FullVersion, from the single
        /// LicencePacket property. Packets in this collection are linked through that relationship
        /// and are not the packet the fallbacks read.
        /// </summary>
        [DataMember]
        [XmlIgnore]
        [SoapIgnore]
        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_LicencePacket_OrderNumber_FullVersion", "LicencePacket")]
        public EntityCollection<LicencePacket> LicencePackets
        {
          get
          {
            return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<LicencePacket>("EntityDataModel.FK_LicencePacket_OrderNumber_FullVersion", "LicencePacket");
          }
          set
          {
            if ((value != null))
            {
              ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<LicencePacket>("EntityDataModel.FK_LicencePacket_OrderNumber_FullVersion", "LicencePacket", value);
            }
          }
        }

        #endregion

    }
}
