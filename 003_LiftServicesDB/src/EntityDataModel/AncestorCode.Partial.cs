/*
 * Maps an Entity Framework entity, derived from EntityObject, that holds a code, audit data, an
 * activation flag and a licence id, and links to a Licence and to other AncestorCode rows. Each
 * scalar setter wraps the write in ReportPropertyChanging/ReportPropertyChanged so the object
 * context can track edits. It also passes the value through StructuralObject.SetValidValue, which
 * throws for null on the strings marked non-nullable. Navigation properties store nothing
 * themselves: they read and write through the RelationshipManager by relationship and role name.
 * The relationship FK_AncestorCode_AncestorCode appears from both ends, with Ancestor as the
 * single parent and FollowerCode as the children.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Data.Objects.DataClasses;
using System.ComponentModel;
using TransferFormat;

namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// IsReference=true makes the data contract serializer write object references instead of
    /// copies, so the Ancestor/FollowerCode cycle and a shared Licence serialize without endless
    /// nesting.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference=true)]
    [System.Data.Objects.DataClasses.EdmEntityType(NamespaceName="EntityDataModel", Name="AncestorCode")]
    public class AncestorCode : System.Data.Objects.DataClasses.EntityObject
    {
        #region Field backing properties
        /// <summary>
        /// Backing fields for the scalar properties; writes should go through the properties so the
        /// change tracker is notified.
        /// </summary>
        private int _Id;
        private string _Code;
        private System.DateTime _CreatedDate;
        private string _CreatedUser;
        private System.DateTime _EditedDate;
        private string _EditedUser;
        private bool _IsActivation;
        private int _LicenceId;
        /// <summary>
        /// The only nullable scalar; the factory method does not set it, so a new instance has it
        /// null until it is assigned.
        /// </summary>
        private Nullable<int> _AncestorCodeId;

        #endregion

        #region Factory Method

        /// <summary>
        /// Create a new AncestorCode object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="code">Initial value of the Code property.</param>
        /// <param name="createdDate">Initial value of the CreatedDate property.</param>
        /// <param name="createdUser">Initial value of the CreatedUser property.</param>
        /// <param name="editedDate">Initial value of the EditedDate property.</param>
        /// <param name="editedUser">Initial value of the EditedUser property.</param>
        /// <param name="isActivation">Initial value of the IsActivation property.</param>
        /// <param name="licenceId">Initial value of the LicenceId property.</param>
        public static AncestorCode CreateAncestorCode(int id, string code, System.DateTime createdDate, string createdUser, System.DateTime editedDate, string editedUser, bool isActivation, int licenceId)
        {
            // Sets every non-nullable scalar through its property, so each value passes validation
            // and change reporting; AncestorCodeId and all relationships stay unset.
            AncestorCode ancestorCode = new AncestorCode();
            // A new instance has Id 0, and the Id setter reports only a real change, so passing id
            // 0 stores nothing new and raises no Id notification.
            ancestorCode.Id = id;
            ancestorCode.Code = code;
            ancestorCode.CreatedDate = createdDate;
            ancestorCode.CreatedUser = createdUser;
            ancestorCode.EditedDate = editedDate;
            ancestorCode.EditedUser = editedUser;
            ancestorCode.IsActivation = isActivation;
            ancestorCode.LicenceId = licenceId;
            return ancestorCode;
        }
        #endregion
        #region Primitive Properties

        /// <summary>
        /// EntityKeyProperty=true makes Id the entity key the object context uses for identity.
        /// </summary>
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
                // This equality guard exists only on the key; every other setter reports a change
                // even when the new value equals the old one.
                if (_Id != value)
                {
                    ReportPropertyChanging("Id");
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                }
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string Code
        {
            get
            {
                return _Code;
            }
            set
            {
                ReportPropertyChanging("Code");
                // The false argument declares the string non-nullable, so assigning null throws
                // instead of storing it; CreatedUser and EditedUser follow the same rule.
                _Code = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Code");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime CreatedDate
        {
            get
            {
                return _CreatedDate;
            }
            set
            {
                ReportPropertyChanging("CreatedDate");
                _CreatedDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("CreatedDate");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string CreatedUser
        {
            get
            {
                return _CreatedUser;
            }
            set
            {
                ReportPropertyChanging("CreatedUser");
                _CreatedUser = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("CreatedUser");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime EditedDate
        {
            get
            {
                return _EditedDate;
            }
            set
            {
                ReportPropertyChanging("EditedDate");
                _EditedDate = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("EditedDate");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public string EditedUser
        {
            get
            {
                return _EditedUser;
            }
            set
            {
                ReportPropertyChanging("EditedUser");
                _EditedUser = StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("EditedUser");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public bool IsActivation
        {
            get
            {
                return _IsActivation;
            }
            set
            {
                ReportPropertyChanging("IsActivation");
                _IsActivation = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("IsActivation");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public int LicenceId
        {
            get
            {
                return _LicenceId;
            }
            set
            {
                ReportPropertyChanging("LicenceId");
                _LicenceId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("LicenceId");
            }
        }

        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<int> AncestorCodeId
        {
            get
            {
                return _AncestorCodeId;
            }
            set
            {
                ReportPropertyChanging("AncestorCodeId");
                // Null is accepted here, matching IsNullable=true on the attribute.
                _AncestorCodeId = StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AncestorCodeId");
            }
        }

        #endregion
        #region Navigation Properties

        /// <summary>
        /// XmlIgnore and SoapIgnore keep the XML and SOAP serializers off this related object,
        /// while DataMember still includes it in data contract serialization.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_AncestorCode_Licence", "Licence")]
        [DataMemberAttribute()]
        [System.Xml.Serialization.XmlIgnore]
        [SoapIgnore]
        public global::LiftServicesDB.EntityDataModel.Licence Licence
        {
            get
            {
                // Looks up the reference end by relationship and role name on every call and
                // returns its Value, which is null when no Licence is loaded or attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.Licence>("EntityDataModel.FK_AncestorCode_Licence", "Licence").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.Licence>("EntityDataModel.FK_AncestorCode_Licence", "Licence").Value = value;
            }
        }
        /// <summary>
        /// Exposes the reference end itself, so callers can load the Licence or work with its key
        /// without going through the Licence property; hidden from property browsers.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<global::LiftServicesDB.EntityDataModel.Licence> LicenceReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.Licence>("EntityDataModel.FK_AncestorCode_Licence", "Licence");
            }
            set
            {
                // A null assignment is ignored and the existing reference end stays; a non-null
                // one is installed through InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.Licence>("EntityDataModel.FK_AncestorCode_Licence", "Licence", value);
                }
            }
        }
        /// <summary>
        /// Child end of the self-relationship, the rows reached through the Follower role. The
        /// getter returns the live EntityCollection, so adding or removing items changes the
        /// relationship itself.
        /// </summary>
        [DataMemberAttribute()]
        [SoapIgnore]
        [System.Xml.Serialization.XmlIgnore]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_AncestorCode_AncestorCode", "Follower")]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::LiftServicesDB.EntityDataModel.AncestorCode> FollowerCode
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::LiftServicesDB.EntityDataModel.AncestorCode>("EntityDataModel.FK_AncestorCode_AncestorCode", "Follower");
            }
            set
            {
                // As with LicenceReference, a null value is ignored and the current collection is
                // kept.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::LiftServicesDB.EntityDataModel.AncestorCode>("EntityDataModel.FK_AncestorCode_AncestorCode", "Follower", value);
                }
            }
        }

        /// <summary>
        /// Parent end of the same self-relationship; assigning another AncestorCode here also makes
        /// the relationship manager add this entity to that one's FollowerCode.
        /// </summary>
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_AncestorCode_AncestorCode", "Ancestor")]
        [DataMemberAttribute()]
        [SoapIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public global::LiftServicesDB.EntityDataModel.AncestorCode Ancestor
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.AncestorCode>("EntityDataModel.FK_AncestorCode_AncestorCode", "Ancestor").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.AncestorCode>("EntityDataModel.FK_AncestorCode_AncestorCode", "Ancestor").Value = value;
            }
        }
        /// <summary>
        /// Reference end for Ancestor, used to load the parent explicitly or inspect its key; null
        /// assignments are ignored as in the other reference setters.
        /// </summary>
        [BrowsableAttribute(false)]
        [DataMemberAttribute()]
        public EntityReference<global::LiftServicesDB.EntityDataModel.AncestorCode> AncestorReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.AncestorCode>("EntityDataModel.FK_AncestorCode_AncestorCode", "Ancestor");
            }
            set
            {
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.AncestorCode>("EntityDataModel.FK_AncestorCode_AncestorCode", "Ancestor", value);
                }
            }
        }

        #endregion
    }
}
