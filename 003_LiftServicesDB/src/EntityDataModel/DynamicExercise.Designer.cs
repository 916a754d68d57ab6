namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="DynamicExercise")]
    [global::System.Serializable()]
    public partial class DynamicExercise : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new DynamicExercise object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="name">Initial value of the Name property.</param>
        /// <param name="type">Initial value of the Type property.</param>
        /// <param name="kind">Initial value of the Kind property.</param>
        /// <param name="subType">Initial value of the SubType property.</param>
        public static DynamicExercise CreateDynamicExercise(global::System.Int32 id, global::System.String name, global::System.Int32 type, global::System.Int32 kind, global::System.Int32 subType)
        {
            DynamicExercise dynamicExercise = new DynamicExercise();
            dynamicExercise.Id = id;
            dynamicExercise.Name = name;
            dynamicExercise.Type = type;
            dynamicExercise.Kind = kind;
            dynamicExercise.SubType = subType;
            return dynamicExercise;
        }

        #endregion

        #region Primitive Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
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
                    OnIdChanging(value);
                    ReportPropertyChanging("Id");
                    _Id = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int32 _Id;
        partial void OnIdChanging(global::System.Int32 value);
        partial void OnIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.String Name
        {
            get
            {
                return _Name;
            }
            set
            {
                OnNameChanging(value);
                ReportPropertyChanging("Name");
                _Name = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                ReportPropertyChanged("Name");
                OnNameChanged();
            }
        }
        private global::System.String _Name;
        partial void OnNameChanging(global::System.String value);
        partial void OnNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 Type
        {
            get
            {
                return _Type;
            }
            set
            {
                OnTypeChanging(value);
                ReportPropertyChanging("Type");
                _Type = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Type");
                OnTypeChanged();
            }
        }
        private global::System.Int32 _Type;
        partial void OnTypeChanging(global::System.Int32 value);
        partial void OnTypeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 Kind
        {
            get
            {
                return _Kind;
            }
            set
            {
                OnKindChanging(value);
                ReportPropertyChanging("Kind");
                _Kind = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Kind");
                OnKindChanged();
            }
        }
        private global::System.Int32 _Kind;
        partial void OnKindChanging(global::System.Int32 value);
        partial void OnKindChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 SubType
        {
            get
            {
                return _SubType;
            }
            set
            {
                OnSubTypeChanging(value);
                ReportPropertyChanging("SubType");
                _SubType = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("SubType");
                OnSubTypeChanged();
            }
        }
        private global::System.Int32 _SubType;
        partial void OnSubTypeChanging(global::System.Int32 value);
        partial void OnSubTypeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.String SubTypeDisplayText
        {
            get
            {
                return _SubTypeDisplayText;
            }
            set
            {
                OnSubTypeDisplayTextChanging(value);
                ReportPropertyChanging("SubTypeDisplayText");
                _SubTypeDisplayText = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("SubTypeDisplayText");
                OnSubTypeDisplayTextChanged();
            }
        }
        private global::System.String _SubTypeDisplayText;
        partial void OnSubTypeDisplayTextChanging(global::System.String value);
        partial void OnSubTypeDisplayTextChanged();

        #endregion


        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_DynamicExercise2LicencePacket_DynamicExercise", "DynamicExercise2LicencePacket")]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::LiftServicesDB.EntityDataModel.DynamicExercise2LicencePacket> LicencePacketCollection
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::LiftServicesDB.EntityDataModel.DynamicExercise2LicencePacket>("EntityDataModel.FK_DynamicExercise2LicencePacket_DynamicExercise", "DynamicExercise2LicencePacket");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::LiftServicesDB.EntityDataModel.DynamicExercise2LicencePacket>("EntityDataModel.FK_DynamicExercise2LicencePacket_DynamicExercise", "DynamicExercise2LicencePacket", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_Exercise_DynamicExercise", "Exercise")]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::LiftServicesDB.EntityDataModel.Exercise> ExerciseCollection
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::LiftServicesDB.EntityDataModel.Exercise>("EntityDataModel.FK_Exercise_DynamicExercise", "Exercise");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::LiftServicesDB.EntityDataModel.Exercise>("EntityDataModel.FK_Exercise_DynamicExercise", "Exercise", value);
                }
            }
        }

        #endregion
        public TransferFormat.LicenceExport.DynamicExerciseType TypeAsEnum
        {
            get
            {
                return (TransferFormat.LicenceExport.DynamicExerciseType)this.Type;
            }
        }

        public LiftServicesDB.Util.DynamicExerciseKind KindAsEnum
        {
            get
            {
                return (Util.DynamicExerciseKind)this.Kind;
            }
        }

        public LiftServicesDB.Util.DynamicExerciseSubType SubTypAsEnum
        {
            get
            {
                return (Util.DynamicExerciseSubType)this.SubType;
            }
        }


        public string FullName
        {
            get
            {
                if (string.IsNullOrEmpty(this.SubTypeDisplayText))
                {
                    return this.Name;
               }
                return string.Format("{0} ({1})", this.Name, this.SubTypeDisplayText);
            }
        }
    }
}
