/*
 * Defines two Entity Framework entity classes in the "EntityDataModel" conceptual namespace.
 * CodeExport records an export linked to one order number, one user extension and a collection of
 * licences; DBChanges is a standalone record with a key and optional text columns. Every scalar
 * setter wraps its field write in ReportPropertyChanging and ReportPropertyChanged so an attached
 * context's change tracker sees the edit. Navigation properties keep no fields of their own and
 * resolve through the RelationshipManager by association and role name. Static Create methods
 * build instances with the required columns set, and two read-only CodeExport properties derive
 * display text from the related OrderNumber.
 */
namespace LiftServicesDB.EntityDataModel
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    using LiftServicesDB.Interfaces;

    /// <summary>
    /// IsReference=true makes the DataContractSerializer write each object once and refer to it by
    /// id afterwards, so the cycle between a CodeExport and its Licence entries serializes without
    /// looping.
    /// </summary>
    [Serializable]
    [DataContract(IsReference=true)]
    [EdmEntityType(NamespaceName="EntityDataModel", Name="CodeExport")]
    public class CodeExport : EntityObject, IReferenceCloser
    {
        /// <summary>
        /// Takes exactly the columns marked IsNullable=false, leaving Quantity, Comment and the
        /// navigation properties unset. The object initializer runs through the public setters, so
        /// change notifications fire even before the entity is attached.
        /// </summary>
        public static CodeExport CreateCodeExport(int id, System.DateTime exportDate, int orderNumberId, int userExtensionId)
        {
            return new CodeExport {Id=id, ExportDate=exportDate, OrderNumberId=orderNumberId, UserExtensionId=userExtensionId};
        }
        private int _Id;

        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // The key setter reports only when the value actually differs, so assigning the
                // same Id raises no change events.
                if (_Id != value)
                {
                    // This pair brackets the field write, so the tracker can see the value before
                    // and after the assignment.
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        /// <summary>
        /// Nullable, so a missing quantity is held as null rather than zero.
        /// </summary>
        private int? _Quantity;

        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<int> Quantity
        {
            get
            {
                return _Quantity;
            }
            set
            {
                // Unlike Id, this setter reports on every assignment, even one that repeats the
                // current value.
                ReportPropertyChanging("Quantity");
                _Quantity = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Quantity");
            }
        }
        private System.DateTime _ExportDate;

        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public System.DateTime ExportDate
        {
            get
            {
                return _ExportDate;
            }
            set
            {
                ReportPropertyChanging("ExportDate");
                _ExportDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ExportDate");
            }
        }
        private string _Comment;

        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string Comment
        {
            get
            {
                return _Comment;
            }
            set
            {
                ReportPropertyChanging("Comment");
                // The second argument true declares the column nullable, so a null Comment is
                // accepted; passing false would make SetValidValue throw on null.
                _Comment = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Comment");
            }
        }
        private int _OrderNumberId;

        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public int OrderNumberId
        {
            get
            {
                return _OrderNumberId;
            }
            set
            {
                ReportPropertyChanging("OrderNumberId");
                _OrderNumberId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("OrderNumberId");
            }
        }
        private int _UserExtensionId;

        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=false)]
        public int UserExtensionId
        {
            get
            {
                return _UserExtensionId;
            }
            set
            {
                ReportPropertyChanging("UserExtensionId");
                _UserExtensionId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("UserExtensionId");
            }
        }

        /// <summary>
        /// Binds this property to association FK_CodeExport_OrderNumber with role "OrderNumber";
        /// the strings in the getter and setter must match it. XmlIgnore and SoapIgnore keep those
        /// serializers out of the related graph, while DataMember keeps it in data-contract
        /// serialization.
        /// </summary>
        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_CodeExport_OrderNumber", "OrderNumber")]
        [DataMember()]
        [XmlIgnore]
        [SoapIgnore]
        public OrderNumber OrderNumber
        {
            // Returns null when the reference holds no entity. Assigning sets the association
            // through the same EntityReference that OrderNumberReference exposes.
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrderNumber>("EntityDataModel.FK_CodeExport_OrderNumber", "OrderNumber").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrderNumber>("EntityDataModel.FK_CodeExport_OrderNumber", "OrderNumber").Value = value; }
        }

        /// <summary>
        /// Exposes the EntityReference itself, so callers can use members such as Load or
        /// EntityKey; Browsable(false) hides it from designer property grids.
        /// </summary>
        [Browsable(false)]
        [DataMember()]
        public EntityReference<OrderNumber> OrderNumberReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<OrderNumber>("EntityDataModel.FK_CodeExport_OrderNumber", "OrderNumber"); }
            set
            {
                // A null assignment is ignored and leaves the current reference in place. A
                // non-null one goes through InitializeRelatedReference, which is the setter path
                // the data-contract deserializer uses when it restores this member.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<OrderNumber>("EntityDataModel.FK_CodeExport_OrderNumber", "OrderNumber", value);
                }
            }
        }

        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_CodeExport_UserExtension", "UserExtension")]
        [DataMember()]
        [XmlIgnore]
        [SoapIgnore]
        public UserExtension UserExtension
        {
            // Same pattern as OrderNumber, resolved through FK_CodeExport_UserExtension with role
            // "UserExtension".
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_CodeExport_UserExtension", "UserExtension").Value; }
            set { ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_CodeExport_UserExtension", "UserExtension").Value = value; }
        }

        [Browsable(false)]
        [DataMember()]
        public EntityReference<UserExtension> UserExtensionReference
        {
            get { return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<UserExtension>("EntityDataModel.FK_CodeExport_UserExtension", "UserExtension"); }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<UserExtension>("EntityDataModel.FK_CodeExport_UserExtension", "UserExtension", value);
                }
            }
        }

        /// <summary>
        /// One CodeExport relates to many Licence rows through FK_Licence_CodeExport.
        /// </summary>
        [EdmRelationshipNavigationProperty("EntityDataModel", "FK_Licence_CodeExport", "Licence")]
        [DataMember()]
        [XmlIgnore]
        [SoapIgnore]
        public EntityCollection<Licence> Licence
        {
            get {
                // Returns a collection object rather than null; it is empty when no licences are
                // related or loaded.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Licence>("EntityDataModel.FK_Licence_CodeExport", "Licence");
            }
            set
            {
                // As with the references, null is ignored, so the existing collection stays
                // attached to the relationship manager.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Licence>("EntityDataModel.FK_Licence_CodeExport", "Licence", value);
                }
            }
        }

        public void ObjToRef()
        {
        }
        /// <summary>
        /// The related order number's Code, or null when none is related, so bound views need no
        /// null check of their own.
        /// </summary>
        public string OrderNumberCode
        {
            get
            {
                if (OrderNumber != null)
                    return OrderNumber.Code;
                return null;
            }
        }
        public string OrderNumberDescription
        {
            get
            {
                // With a CompleteDisplayNameWithFallback of "A" and a packet type DisplayName of
                // "B", this yields "A (B)". Without a packet type it yields "A", and with no order
                // number it yields null. Each branch re-reads OrderNumber through the relationship
                // manager instead of caching it.
                if (OrderNumber != null && OrderNumber.LicencePacketType != null)
                    return string.Format("{0} ({1})", OrderNumber.CompleteDisplayNameWithFallback, OrderNumber.LicencePacketType.DisplayName);
                else if (OrderNumber != null)
                    return OrderNumber.CompleteDisplayNameWithFallback;
                else
                    return null;
            }
        }
    }

    /// <summary>
    /// A standalone entity with no navigation properties; every column except the key is nullable.
    /// </summary>
    [Serializable]
    [DataContract(IsReference=true)]
    [EdmEntityType(NamespaceName="EntityDataModel", Name="DBChanges")]
    public class DBChanges : EntityObject
    {
        /// <summary>
        /// The key is the only required column, so this factory sets Id alone and leaves every
        /// other property null.
        /// </summary>
        public static DBChanges CreateDBChanges(int id)
        {
            return new DBChanges {Id=id};
        }
        private int _Id;

        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=true, IsNullable=false)]
        public int Id
        {
            get
            {
                return _Id;
            }
            set
            {
                // Same guard as CodeExport.Id: the tracker hears of a key assignment only when the
                // value differs.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }
        private string _Name;

        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                ReportPropertyChanging("Name");
                // Each string column of this entity is declared IsNullable=true, so each string
                // setter passes true and accepts null.
                _Name = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Name");
            }
        }
        private string _Author;

        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string Author
        {
            get
            {
                return _Author;
            }
            set
            {
                ReportPropertyChanging("Author");
                _Author = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Author");
            }
        }
        private string _Description;

        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string Description
        {
            get
            {
                return _Description;
            }
            set
            {
                ReportPropertyChanging("Description");
                _Description = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Description");
            }
        }
        private string _Type;

        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string Type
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
        /// <summary>
        /// A nullable DateTime, so an unset Timestamp is stored as a database null rather than a
        /// default date.
        /// </summary>
        private Nullable<System.DateTime> _Timestamp;

        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public Nullable<System.DateTime> Timestamp
        {
            get
            {
                return _Timestamp;
            }
            set
            {
                ReportPropertyChanging("Timestamp");
                // This overload needs no nullability flag, because the type itself already admits
                // null.
                _Timestamp = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Timestamp");
            }
        }
        private string _Version;

        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string Version
        {
            get
            {
                return _Version;
            }
            set
            {
                ReportPropertyChanging("Version");
                _Version = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("Version");
            }
        }
        private string _SerialNumber;

        [DataMember()]
        [EdmScalarProperty(EntityKeyProperty=false, IsNullable=true)]
        public string SerialNumber
        {
            get
            {
                return _SerialNumber;
            }
            set
            {
                ReportPropertyChanging("SerialNumber");
                // As with the other string setters, SetValidValue checks only nullability here,
                // with no length or format check on the serial number.
                _SerialNumber = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("SerialNumber");
            }
        }

    }
}
