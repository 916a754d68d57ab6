using System;
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LiftServicesDB.Interfaces;

namespace LiftServicesDB.EntityDataModel
{
	/// <summary>
	/// The entity and DataContract attributes must keep matching the model names; IsReference=true
	/// lets WCF serialize shared references and cycles in the graph.
	/// </summary>
	[EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="CustomerProblem")]
	[Serializable()]
	[DataContractAttribute(IsReference=true)]
	public class CustomerProblem : EntityObject , IReferenceCloser
	{
		#region IReferenceCloser Members

		/// <summary>
		/// Empty: this entity holds no object references that would need turning into key
		/// references.
		/// </summary>
		public void ObjToRef()
		{

		}

		#endregion

		#region Properties

		/// <summary>
		/// Die eigene Instanz
		/// </summary>
		public CustomerProblem This
		{
			// Returns the instance itself, for callers that bind to the object as a property.
			get { return this; }
		}

		/// <summary>
		/// Prüft, ob Erweiterungsinformationen vorhanden sind
		/// </summary>
		public Boolean HasExtensionData
		{
			get
			{
				// An empty ExtensionName counts as no extension data, the same as null.
				return !String.IsNullOrEmpty(this.ExtensionName);
			}
		}

		/// <summary>
		/// Gibt an, in welche Status dieser Kundenproblem-Datensatz überführt werden kann.
		/// </summary>
		public List<LiftServicesDB.Util.CustomerProblemState> AllowedStateTransitions
		{
			get
			{
				List<LiftServicesDB.Util.CustomerProblemState> cStates = null;
				// State is nullable; a record with no state is treated as "Undefined".
				LiftServicesDB.Util.CustomerProblemState en = this.State.HasValue ? (LiftServicesDB.Util.CustomerProblemState)this.State.Value : Util.CustomerProblemState.Undefined;

				// Every known state currently allows the same three targets, including staying in
				// its own state; a change for one state must be made in its case alone.
				switch (en)
				{
					case Util.CustomerProblemState.Undefined:	//ausgehend von "Undefiniert" können alle Statusübergänge erfolgen
						cStates = new List<Util.CustomerProblemState>() {	Util.CustomerProblemState.New, 
																			Util.CustomerProblemState.InProcess, 
																			Util.CustomerProblemState.Closed };
						break;
					case Util.CustomerProblemState.New:			//auch Neu ist ein Anfangsstatus, alle Übergänge erlaubt
						cStates = new List<Util.CustomerProblemState>() { Util.CustomerProblemState.New, 
																			Util.CustomerProblemState.InProcess, 
																			Util.CustomerProblemState.Closed };
						break;
					case Util.CustomerProblemState.InProcess:
						cStates = new List<Util.CustomerProblemState>() { Util.CustomerProblemState.New, 
																			Util.CustomerProblemState.InProcess, 
																			Util.CustomerProblemState.Closed };
						break;
					case Util.CustomerProblemState.Closed:		//ausgehend von "Geschlossen" können alle Statusübergänge erfolgen
						cStates = new List<Util.CustomerProblemState>() { Util.CustomerProblemState.New, 
																			Util.CustomerProblemState.InProcess, 
																			Util.CustomerProblemState.Closed };
						break;

				}

				// A State value outside the enum matches no case, and the caller then gets an
				// empty list rather than null.
				if (cStates == null)
				{
					cStates = new List<Util.CustomerProblemState>();
				}

				return cStates;
			}
		}

		#endregion

		#region Factory-Methode

		/// <summary>
		/// Erstellt eine neue Instanz von CustomerProblem-Obj.
		/// </summary>
		/// <param name="id">Initial values for this property.</param>
		/// <param name="applicationName">Initial values for this property.</param>
		/// <param name="createdDate">Initial values for this property.</param>
		/// <param name="createdUser">Initial values for this property.</param>
		/// <param name="editedDate">Initial values for this property.</param>
		/// <param name="editedUser">Initial values for this property.</param>
		/// <param name="problemType">Initial values for this property.</param>
		/// <returns>EntityDataModel.CustomerProblem object.</returns>
		public static CustomerProblem CreateCustomerProblem(global::System.Int32 id, global::System.String applicationName, global::System.DateTime createdDate, global::System.String createdUser, global::System.DateTime editedDate, global::System.String editedUser, global::System.Int32 problemType)
		{
			// Sets only the non-nullable columns; nullable ones stay null and State stays unset,
			// which AllowedStateTransitions treats as "Undefined".
			return new CustomerProblem()
			{
				Id = id,
				ApplicationName = applicationName,
				CreatedDate = createdDate,
				CreatedUser = createdUser,
				EditedDate = editedDate,
				EditedUser = editedUser,
				ProblemType = problemType
			};
		}
		#endregion
		#region Primitive Properties
	
		/// <summary>
		/// There are no comments for Property Id in the schema.
		/// </summary>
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
				// Only Id skips change notification when the value is equal; the other setters
				// report a change on every assignment.
				if (_Id != value)
				{
					this.ReportPropertyChanging("Id");
					// Id is the entity key; changing it on an attached entity is rejected by the
					// object context.
					_Id = StructuralObject.SetValidValue(value);
					this.ReportPropertyChanged("Id");
				}
			}
		}
		private global::System.Int32 _Id;
	
		/// <summary>
		/// There are no comments for Property ApplicationName in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public global::System.String ApplicationName
		{
			get
			{
				return _ApplicationName;
			}
			set
			{
				this.ReportPropertyChanging("ApplicationName");
				// The false argument makes the setter reject null, matching IsNullable=false in
				// the schema.
				_ApplicationName = StructuralObject.SetValidValue(value, false);
				this.ReportPropertyChanged("ApplicationName");
			}
		}
		private global::System.String _ApplicationName;
	
		/// <summary>
		/// There are no comments for Property ApplicationVersion in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public global::System.String ApplicationVersion
		{
			get
			{
				return _ApplicationVersion;
			}
			set
			{
				this.ReportPropertyChanging("ApplicationVersion");
				// The true argument allows null; the same applies to every nullable string below.
				_ApplicationVersion = StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("ApplicationVersion");
			}
		}
		private global::System.String _ApplicationVersion;
	
		/// <summary>
		/// There are no comments for Property ApplicationRevision in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<global::System.Int32> ApplicationRevision
		{
			get
			{
				return _ApplicationRevision;
			}
			set
			{
				this.ReportPropertyChanging("ApplicationRevision");
				// Nullable ints take null freely; SetValidValue passes the value through.
				_ApplicationRevision = StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("ApplicationRevision");
			}
		}
		private Nullable<global::System.Int32> _ApplicationRevision;
	
		/// <summary>
		/// There are no comments for Property ExtensionName in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public global::System.String ExtensionName
		{
			get
			{
				return _ExtensionName;
			}
			set
			{
				this.ReportPropertyChanging("ExtensionName");
				// HasExtensionData depends on this value being non-empty.
				_ExtensionName = StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("ExtensionName");
			}
		}
		private global::System.String _ExtensionName;
	
		/// <summary>
		/// There are no comments for Property ExtensionVersion in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public global::System.String ExtensionVersion
		{
			get
			{
				return _ExtensionVersion;
			}
			set
			{
				this.ReportPropertyChanging("ExtensionVersion");
				_ExtensionVersion = StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("ExtensionVersion");
			}
		}
		private global::System.String _ExtensionVersion;
	
		/// <summary>
		/// There are no comments for Property ExtensionRevision in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<global::System.Int32> ExtensionRevision
		{
			get
			{
				return _ExtensionRevision;
			}
			set
			{
				this.ReportPropertyChanging("ExtensionRevision");
				_ExtensionRevision = StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("ExtensionRevision");
			}
		}
		private Nullable<global::System.Int32> _ExtensionRevision;
	
		/// <summary>
		/// There are no comments for Property ExtensionDBVersion in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public global::System.String ExtensionDBVersion
		{
			get
			{
				return _ExtensionDBVersion;
			}
			set
			{
				this.ReportPropertyChanging("ExtensionDBVersion");
				_ExtensionDBVersion = StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("ExtensionDBVersion");
			}
		}
		private global::System.String _ExtensionDBVersion;
	
		/// <summary>
		/// There are no comments for Property ProblemDescription in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public global::System.String ProblemDescription
		{
			get
			{
				return _ProblemDescription;
			}
			set
			{
				this.ReportPropertyChanging("ProblemDescription");
				_ProblemDescription = StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("ProblemDescription");
			}
		}
		private global::System.String _ProblemDescription;
	
		/// <summary>
		/// There are no comments for Property OperationSystem in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public global::System.String OperationSystem
		{
			get
			{
				return _OperationSystem;
			}
			set
			{
				this.ReportPropertyChanging("OperationSystem");
				_OperationSystem = StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("OperationSystem");
			}
		}
		private global::System.String _OperationSystem;
	
		/// <summary>
		/// There are no comments for Property ServicePack in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public global::System.String ServicePack
		{
			get
			{
				return _ServicePack;
			}
			set
			{
				this.ReportPropertyChanging("ServicePack");
				_ServicePack = StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("ServicePack");
			}
		}
		private global::System.String _ServicePack;
	
		/// <summary>
		/// There are no comments for Property SystemType in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public global::System.String SystemType
		{
			get
			{
				return _SystemType;
			}
			set
			{
				this.ReportPropertyChanging("SystemType");
				_SystemType = StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("SystemType");
			}
		}
		private global::System.String _SystemType;
	
		/// <summary>
		/// There are no comments for Property RenderingLevel in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<global::System.Int32> RenderingLevel
		{
			get
			{
				return _RenderingLevel;
			}
			set
			{
				this.ReportPropertyChanging("RenderingLevel");
				_RenderingLevel = StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("RenderingLevel");
			}
		}
		private Nullable<global::System.Int32> _RenderingLevel;
	
		/// <summary>
		/// There are no comments for Property Processor in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public global::System.String Processor
		{
			get
			{
				return _Processor;
			}
			set
			{
				this.ReportPropertyChanging("Processor");
				_Processor = StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("Processor");
			}
		}
		private global::System.String _Processor;
	
		/// <summary>
		/// There are no comments for Property MainMemory in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<global::System.Int32> MainMemory
		{
			get
			{
				return _MainMemory;
			}
			set
			{
				this.ReportPropertyChanging("MainMemory");
				_MainMemory = StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("MainMemory");
			}
		}
		private Nullable<global::System.Int32> _MainMemory;
	
		/// <summary>
		/// There are no comments for Property DirectXVersion in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public global::System.String DirectXVersion
		{
			get
			{
				return _DirectXVersion;
			}
			set
			{
				this.ReportPropertyChanging("DirectXVersion");
				_DirectXVersion = StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("DirectXVersion");
			}
		}
		private global::System.String _DirectXVersion;
	
		/// <summary>
		/// There are no comments for Property CustomerName in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public global::System.String CustomerName
		{
			get
			{
				return _CustomerName;
			}
			set
			{
				this.ReportPropertyChanging("CustomerName");
				_CustomerName = StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("CustomerName");
			}
		}
		private global::System.String _CustomerName;
	
		/// <summary>
		/// There are no comments for Property CustomerEmail in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public global::System.String CustomerEmail
		{
			get
			{
				return _CustomerEmail;
			}
			set
			{
				this.ReportPropertyChanging("CustomerEmail");
				_CustomerEmail = StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("CustomerEmail");
			}
		}
		private global::System.String _CustomerEmail;
	
		/// <summary>
		/// There are no comments for Property State in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<global::System.Int32> State
		{
			get
			{
				return _State;
			}
			set
			{
				this.ReportPropertyChanging("State");
				// Holds a CustomerProblemState value as an int; AllowedStateTransitions casts it
				// back and treats null as "Undefined".
				_State = StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("State");
			}
		}
		private Nullable<global::System.Int32> _State;
	
		/// <summary>
		/// There are no comments for Property TicketNumber in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public Nullable<global::System.Int32> TicketNumber
		{
			get
			{
				return _TicketNumber;
			}
			set
			{
				this.ReportPropertyChanging("TicketNumber");
				_TicketNumber = StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("TicketNumber");
			}
		}
		private Nullable<global::System.Int32> _TicketNumber;
	
		/// <summary>
		/// There are no comments for Property Comment in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public global::System.String Comment
		{
			get
			{
				return _Comment;
			}
			set
			{
				this.ReportPropertyChanging("Comment");
				_Comment = StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("Comment");
			}
		}
		private global::System.String _Comment;
	
		/// <summary>
		/// There are no comments for Property CreatedDate in the schema.
		/// </summary>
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
				this.ReportPropertyChanging("CreatedDate");
				_CreatedDate = StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("CreatedDate");
			}
		}
		private global::System.DateTime _CreatedDate;
	
		/// <summary>
		/// There are no comments for Property CreatedUser in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public global::System.String CreatedUser
		{
			get
			{
				return _CreatedUser;
			}
			set
			{
				this.ReportPropertyChanging("CreatedUser");
				// Required column: null is rejected here, and the factory must supply it.
				_CreatedUser = StructuralObject.SetValidValue(value, false);
				this.ReportPropertyChanged("CreatedUser");
			}
		}
		private global::System.String _CreatedUser;
	
		/// <summary>
		/// There are no comments for Property EditedDate in the schema.
		/// </summary>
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
				this.ReportPropertyChanging("EditedDate");
				_EditedDate = StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("EditedDate");
			}
		}
		private global::System.DateTime _EditedDate;
	
		/// <summary>
		/// There are no comments for Property EditedUser in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public global::System.String EditedUser
		{
			get
			{
				return _EditedUser;
			}
			set
			{
				this.ReportPropertyChanging("EditedUser");
				// Required column: null is rejected, as with CreatedUser.
				_EditedUser = StructuralObject.SetValidValue(value, false);
				this.ReportPropertyChanged("EditedUser");
			}
		}
		private global::System.String _EditedUser;
	
		/// <summary>
		/// There are no comments for Property LogText in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
		[DataMemberAttribute()]
		public global::System.String LogText
		{
			get
			{
				return _LogText;
			}
			set
			{
				this.ReportPropertyChanging("LogText");
				_LogText = StructuralObject.SetValidValue(value, true);
				this.ReportPropertyChanged("LogText");
			}
		}
		private global::System.String _LogText;
	
		/// <summary>
		/// There are no comments for Property ProblemType in the schema.
		/// </summary>
		[EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
		[DataMemberAttribute()]
		public global::System.Int32 ProblemType
		{
			get
			{
				return _ProblemType;
			}
			set
			{
				this.ReportPropertyChanging("ProblemType");
				// Required, non-nullable column set by the factory.
				_ProblemType = StructuralObject.SetValidValue(value);
				this.ReportPropertyChanged("ProblemType");
			}
		}
		private global::System.Int32 _ProblemType;

		#endregion
	}
}
