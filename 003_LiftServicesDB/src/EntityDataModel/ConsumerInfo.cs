/*
 * Represents a consumer record as an Entity Framework entity: an integer key, optional text fields
 * for title, names, e-mail, three address lines and a number, and the Licence entities linked
 * through the FK_Licence_ConsumerInfo relationship. Every scalar setter wraps its assignment in
 * ReportPropertyChanging and ReportPropertyChanged so the change tracker of the owning context
 * records the edit. The licence collection is kept in no field of its own and is fetched from the
 * relationship manager on each access. CreateConsumerInfo sets only the key, so every other value
 * starts as null.
 */
using System;
using System.Data.EntityClient;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using LiftServicesDB.Interfaces;

namespace LiftServicesDB.EntityDataModel
{
	/// <summary>
	/// IsReference = true makes the DataContract serializer write each instance once and point back
	/// to it afterwards, so a consumer reached twice in one object graph is not duplicated.
	/// </summary>
	[Serializable()]
	[global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute( NamespaceName = "EntityDataModel", Name = "ConsumerInfo" )]
	[DataContract( IsReference = true )]
	public class ConsumerInfo : global::System.Data.Objects.DataClasses.EntityObject, IReferenceCloser
	{
		/// <summary>
		/// Satisfies IReferenceCloser; the body is empty, so calling it leaves the licence
		/// collection and every scalar value as it was.
		/// </summary>
		public void ObjToRef()
		{
		}

		#region Properties

			#region Properties: Id
				[DataMemberAttribute()]
				[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute( EntityKeyProperty = true, IsNullable = false )]
				public int Id
				{
					get { return _Id; }
					set
					{
						// Assigning the current Id raises no change events at all. Example:
						// CreateConsumerInfo(0) on a fresh object reports nothing, because _Id
						// already holds 0.
						if( _Id != value )
						{
							ReportPropertyChanging( "Id" );
							// For an int, SetValidValue hands the value back unchanged; the call
							// only keeps the pattern shared with the nullable setters.
							_Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue( value );
							ReportPropertyChanged( "Id" );
						}
					}
				}
				private int _Id;

			#endregion

			#region Properties: Title
					[DataMemberAttribute()]
				[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = true )]
				public string Title
				{
					get { return _Title; }
					set
					{
						// Unlike Id, this setter and the other text setters report a change even
						// when the new value equals the old one.
						ReportPropertyChanging( "Title" );
						// Passing true marks the column as nullable, so null is stored as is; the
						// same holds for every other text property of this entity.
						_Title = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue( value, true );
						ReportPropertyChanged( "Title" );
					}
				}
				private string _Title;

			#endregion

			#region Properties: Firstname
					[DataMemberAttribute()]
				[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = true )]
				public string Firstname
				{
					get { return _Firstname; }
					set
					{
						ReportPropertyChanging( "Firstname" );
						_Firstname = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue( value, true );
						ReportPropertyChanged( "Firstname" );
					}
				}
				private string _Firstname;

			#endregion

			#region Properties: Lastname
					[DataMemberAttribute()]
				[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = true )]
				public string Lastname
				{
					get { return _Lastname; }
					set
					{
						ReportPropertyChanging( "Lastname" );
						_Lastname = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue( value, true );
						ReportPropertyChanged( "Lastname" );
					}
				}
				private string _Lastname;

			#endregion

			#region Properties: Email
					[DataMemberAttribute()]
				[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = true )]
				public string Email
				{
					get { return _Email; }
					set
					{
						ReportPropertyChanging( "Email" );
						_Email = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue( value, true );
						ReportPropertyChanged( "Email" );
					}
				}
				private string _Email;

			#endregion

			#region Properties: Address1
					[DataMemberAttribute()]
				[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = true )]
				public string Address1
				{
					get { return _Address1; }
					set
					{
						ReportPropertyChanging( "Address1" );
						_Address1 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue( value, true );
						ReportPropertyChanged( "Address1" );
					}
				}
				private string _Address1;

			#endregion

			#region Properties: Address2
					[DataMemberAttribute()]
				[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = true )]
				public string Address2
				{
					get { return _Address2; }
					set
					{
						ReportPropertyChanging( "Address2" );
						_Address2 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue( value, true );
						ReportPropertyChanged( "Address2" );
					}
				}
				private string _Address2;

			#endregion

			#region Properties: Address3
					[DataMemberAttribute()]
				[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = true )]
				public string Address3
				{
					get { return _Address3; }
					set
					{
						ReportPropertyChanging( "Address3" );
						_Address3 = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue( value, true );
						ReportPropertyChanged( "Address3" );
					}
				}
				private string _Address3;

			#endregion

			#region Properties: Number
					[DataMemberAttribute()]
				[global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute( EntityKeyProperty = false, IsNullable = true )]
				public string Number
				{
					get { return _Number; }
					set
					{
						ReportPropertyChanging( "Number" );
						_Number = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue( value, true );
						ReportPropertyChanged( "Number" );
					}
				}
				private string _Number;

			#endregion

		#endregion

		#region Navigation Properties

			#region Navigation Properties: LicenceCollection
				/// <summary>
				/// XmlIgnore and SoapIgnore keep the collection out of XML and SOAP serialization,
				/// while DataMember still includes it in DataContract serialization.
				/// </summary>
				[XmlIgnoreAttribute()]
				[SoapIgnoreAttribute()]
				[DataMemberAttribute()]
				[global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute( "EntityDataModel", "FK_Licence_ConsumerInfo", "Licence" )]
				public global::System.Data.Objects.DataClasses.EntityCollection<Licence> LicenceCollection
				{
					get
					{
						// The relationship name and the target role must match the entity model
						// exactly; the manager hands back the live collection tracked for this
						// entity.
						return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<Licence>( "EntityDataModel.FK_Licence_ConsumerInfo", "Licence" );
					}
					set
					{
						// A null assignment is ignored and leaves the current collection in place;
						// any other collection is handed to InitializeRelatedCollection.
						if ((value != null))
						{
							((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<Licence>( "EntityDataModel.FK_Licence_ConsumerInfo", "Licence", value );
						}
					}
				}

			#endregion

		#endregion

		#region Methods

			/// <summary>
			/// Create a new ConsumerInfo object.
			/// </summary>
			/// <param name="id">Initial value of the Id property.</param>
			public static ConsumerInfo CreateConsumerInfo( int id )
			{
				// Only Id is set here; the text properties stay null, which their nullable setters
				// allow.
				return new ConsumerInfo()
						{
							Id = id,
						};
			}

		#endregion
	}
}
