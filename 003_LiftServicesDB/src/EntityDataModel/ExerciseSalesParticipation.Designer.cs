namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// Abrechnugenzuordnungen mit Budgetangabe.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="ExerciseSalesParticipation")]
    [global::System.Serializable()]
    public partial class ExerciseSalesParticipation : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ExerciseSalesParticipation object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="value">Initial value of the Value property.</param>
        /// <param name="exerciseBillId">Initial value of the ExerciseBillId property.</param>
        /// <param name="orderNumberId">Initial value of the OrderNumberId property.</param>
        public static ExerciseSalesParticipation CreateExerciseSalesParticipation(global::System.Int32 id, global::System.Decimal value, global::System.Int32 exerciseBillId, global::System.Int32 orderNumberId)
        {
            ExerciseSalesParticipation exerciseSalesParticipation = new ExerciseSalesParticipation();
            exerciseSalesParticipation.Id = id;
            exerciseSalesParticipation.Value = value;
            exerciseSalesParticipation.ExerciseBillId = exerciseBillId;
            exerciseSalesParticipation.OrderNumberId = orderNumberId;
            return exerciseSalesParticipation;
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
        public global::System.Decimal Value
        {
            get
            {
                return _Value;
            }
            set
            {
                OnValueChanging(value);
                ReportPropertyChanging("Value");
                _Value = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("Value");
                OnValueChanged();
            }
        }
        private global::System.Decimal _Value;
        partial void OnValueChanging(global::System.Decimal value);
        partial void OnValueChanged();
    
        /// <summary>
        /// 1: credit, 2: debit
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Int32> Type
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
        private global::System.Nullable<global::System.Int32> _Type;
        partial void OnTypeChanging(global::System.Nullable<global::System.Int32> value);
        partial void OnTypeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 ExerciseBillId
        {
            get
            {
                return _ExerciseBillId;
            }
            set
            {
                OnExerciseBillIdChanging(value);
                ReportPropertyChanging("ExerciseBillId");
                _ExerciseBillId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ExerciseBillId");
                OnExerciseBillIdChanged();
            }
        }
        private global::System.Int32 _ExerciseBillId;
        partial void OnExerciseBillIdChanging(global::System.Int32 value);
        partial void OnExerciseBillIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 OrderNumberId
        {
            get
            {
                return _OrderNumberId;
            }
            set
            {
                OnOrderNumberIdChanging(value);
                ReportPropertyChanging("OrderNumberId");
                _OrderNumberId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("OrderNumberId");
                OnOrderNumberIdChanged();
            }
        }
        private global::System.Int32 _OrderNumberId;
        partial void OnOrderNumberIdChanging(global::System.Int32 value);
        partial void OnOrderNumberIdChanged();

        #endregion


        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseSalesParticipation_ExerciseBill", "ExerciseBill")]
        public global::LiftServicesDB.EntityDataModel.ExerciseBill ExerciseBill
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.ExerciseBill>("EntityDataModel.FK_ExerciseSalesParticipation_ExerciseBill", "ExerciseBill").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.ExerciseBill>("EntityDataModel.FK_ExerciseSalesParticipation_ExerciseBill", "ExerciseBill").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::LiftServicesDB.EntityDataModel.ExerciseBill> ExerciseBillReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.ExerciseBill>("EntityDataModel.FK_ExerciseSalesParticipation_ExerciseBill", "ExerciseBill");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.ExerciseBill>("EntityDataModel.FK_ExerciseSalesParticipation_ExerciseBill", "ExerciseBill", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseSalesParticipation_OrderNumber", "OrderNumber")]
        public global::LiftServicesDB.EntityDataModel.OrderNumber OrderNumber
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.OrderNumber>("EntityDataModel.FK_ExerciseSalesParticipation_OrderNumber", "OrderNumber").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.OrderNumber>("EntityDataModel.FK_ExerciseSalesParticipation_OrderNumber", "OrderNumber").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::LiftServicesDB.EntityDataModel.OrderNumber> OrderNumberReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.OrderNumber>("EntityDataModel.FK_ExerciseSalesParticipation_OrderNumber", "OrderNumber");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.OrderNumber>("EntityDataModel.FK_ExerciseSalesParticipation_OrderNumber", "OrderNumber", value);
                }
            }
        }

        #endregion

    }
}
