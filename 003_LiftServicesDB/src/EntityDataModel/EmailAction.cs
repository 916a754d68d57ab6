/*
 * Maps an email action record onto an Entity Framework `EntityObject`. The record has an integer
 * key `Id`, a `Code` string and a `RoleId` Guid. It links to many `UserExtension` entities through
 * the User2EmailAction association and to one `aspnet_Roles` through FK_EmailAction_Roles. Scalar
 * setters wrap each assignment in `ReportPropertyChanging`/`ReportPropertyChanged` so the object
 * context's change tracker sees edits. Navigation properties keep no fields of their own and go
 * through the `RelationshipManager`. `CodeToEnum` turns the stored text into an `EmailActionCode`.
 */
#region usings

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
	/// No Metadata Documentation available.
	/// </summary>
	[EdmEntityTypeAttribute(NamespaceName = "EntityDataModel", Name = "EmailAction")]
	[Serializable]
	[DataContractAttribute(IsReference = true)]
	public class EmailAction : EntityObject, IReferenceCloser
	{
		#region constructor/destructor

		public EmailAction()
		{
		}
		#endregion

		#region properties

		public EmailActionCode CodeToEnum
		{
			get
			{
				// `IsDefined` with a string compares it case-sensitively to member names, so
				// `Parse` only runs on a name it accepts. A numeric text such as "1" or an unknown
				// name falls through to `Undefined`.
				if (Enum.IsDefined(typeof(EmailActionCode), Code))
				{
					return (EmailActionCode)Enum.Parse(typeof(EmailActionCode), Code);
				}
				return EmailActionCode.Undefined;
			}
		}
		#endregion

		#region interface ICloseable

		public void ObjToRef()
		{
		}

		#endregion

		#region functions

		/// <summary>
		/// Create a new EmailAction object.
		/// </summary>
		/// <param name="id">Initial value of the Id property.</param>
		/// <param name="code">Initial value of the Code property.</param>
		/// <param name="roleId">Initial value of the RoleId property.</param>
		public static EmailAction CreateEmailAction(Int32 id, String code, Guid roleId)
		{
			// The initializer assigns through the public setters, so each value passes through
			// change reporting; no relationship is set here.
			return new EmailAction
			{
				Id = id,
				Code = code,
				RoleId = roleId
			};
		}

		#endregion

		#region primitive properties

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty = true, IsNullable = false)]
		[DataMemberAttribute()]
		public Int32 Id
		{
			get
			{
				return _Id;
			}
			set
			{
				// Only `Id` skips reporting when the value is unchanged; `Code` and `RoleId`
				// report on every assignment.
				if (_Id != value)
				{
					ReportPropertyChanging("Id");
					_Id = StructuralObject.SetValidValue(value);
					ReportPropertyChanged("Id");
				}
			}
		}
		private Int32 _Id;

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
		[DataMemberAttribute()]
		public String Code
		{
			get
			{
				return _Code;
			}
			set
			{
				ReportPropertyChanging("Code");
				// The `false` argument marks `Code` as non-nullable, so assigning null makes
				// `SetValidValue` throw a `ConstraintException` instead of storing it.
				_Code = StructuralObject.SetValidValue(value, false);
				ReportPropertyChanged("Code");
			}
		}
		private String _Code;

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty = false, IsNullable = false)]
		[DataMemberAttribute()]
		public System.Guid RoleId
		{
			get
			{
				return _RoleId;
			}
			set
			{
				ReportPropertyChanging("RoleId");
				_RoleId = StructuralObject.SetValidValue(value);
				ReportPropertyChanged("RoleId");
			}
		}
		private System.Guid _RoleId;
		#endregion

		#region navigation properties

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnore]
		[SoapIgnore]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "User2EmailAction", "UserExtension")]
		public EntityCollection<UserExtension> UserExtensionCollection
		{
			get
			{
				// Returns the collection tracked by the `RelationshipManager` for this association
				// end, not a copy held by the entity.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<UserExtension>("EntityDataModel.User2EmailAction", "UserExtension");
			}
			set
			{
				// A null assignment is ignored rather than clearing the relationship.
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<UserExtension>("EntityDataModel.User2EmailAction", "UserExtension", value);
				}
			}
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[XmlIgnore]
		[SoapIgnore]
		[DataMemberAttribute()]
		[EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_EmailAction_Roles", "aspnet_Roles")]
		public aspnet_Roles aspnet_Roles
		{
			get
			{
				// `Value` is null while the related role is not loaded or not set.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Roles>("EntityDataModel.FK_EmailAction_Roles", "aspnet_Roles").Value;
			}
			set
			{
				((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Roles>("EntityDataModel.FK_EmailAction_Roles", "aspnet_Roles").Value = value;
			}
		}

		/// <summary>
		/// No Metadata Documentation available.
		/// </summary>
		[BrowsableAttribute(false)]
		[DataMemberAttribute()]
		public EntityReference<aspnet_Roles> aspnet_RolesReference
		{
			get
			{
				// Hands out the same `EntityReference` whose `Value` the `aspnet_Roles` property
				// reads, so callers can call `Load` on it or inspect its key.
				return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<aspnet_Roles>("EntityDataModel.FK_EmailAction_Roles", "aspnet_Roles");
			}
			set
			{
				// As with the collection, null is ignored here.
				if ((value != null))
				{
					((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<aspnet_Roles>("EntityDataModel.FK_EmailAction_Roles", "aspnet_Roles", value);
				}
			}
		}
		#endregion
	}
}
