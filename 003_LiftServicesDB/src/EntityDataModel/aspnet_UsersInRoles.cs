/*
 * Maps the link between an ASP.NET membership user and a role as an Entity Framework entity.
 * UserId and RoleId together form the entity key, and both setters report changes only when the
 * value really differs. The aspnet_Roles property reaches the linked role through the relationship
 * manager.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// Zuordnung eines Benutzers der ASP.NET-Mitgliedschaft zu einer Rolle.
    /// </summary>
    [Serializable()]
    [DataContract(IsReference = true)]
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="aspnet_UsersInRoles")]
    public partial class aspnet_UsersInRoles : EntityObject
    {
        #region Primitive Properties

        /// <summary>
        /// Both EntityKeyProperty flags are true, so the key is composite and neither half
        /// identifies an entity on its own.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public System.Guid UserId
        {
            get
            {
                return _UserId;
            }
            set
            {
                if (_UserId != value)
                {
                    ReportPropertyChanging("UserId");
                    _UserId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("UserId");
                }
            }
        }
        private System.Guid _UserId;

        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public System.Guid RoleId
        {
            get
            {
                return _RoleId;
            }
            set
            {
                // As with UserId, assigning the same Guid again raises no notification.
                if (_RoleId != value)
                {
                    ReportPropertyChanging("RoleId");
                    _RoleId = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("RoleId");
                }
            }
        }
        private System.Guid _RoleId;

        #endregion

        #region Navigation Properties

        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK__aspnet_Us__RoleI__1B29035F", "aspnet_Roles")]
        public aspnet_Roles aspnet_Roles
        {
            get
            {
                // Returns the related role held by the relationship reference, or null when none
                // is attached or loaded. The association name string must stay identical to the
                // one in the attribute.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Roles>("EntityDataModel.FK__aspnet_Us__RoleI__1B29035F", "aspnet_Roles").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Roles>("EntityDataModel.FK__aspnet_Us__RoleI__1B29035F", "aspnet_Roles").Value = value;
            }
        }

        #endregion
    }
}
