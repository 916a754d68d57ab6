namespace LiftServicesDB.EntityDataModel
{
    /// <summary>
    /// Eine Abrechnung, die in einer Verkaufsnummer erfasst wird.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="ExerciseBill")]
    [global::System.Serializable()]
    public partial class ExerciseBill : global::System.Data.Objects.DataClasses.EntityObject
    {
        #region Factory Method
    
        /// <summary>
        /// Create a new ExerciseBill object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="authorBillId">Initial value of the AuthorBillId property.</param>
        /// <param name="exerciseId">Initial value of the ExerciseId property.</param>
        public static ExerciseBill CreateExerciseBill(global::System.Int32 id, global::System.Int32 authorBillId, global::System.Int32 exerciseId)
        {
            ExerciseBill exerciseBill = new ExerciseBill();
            exerciseBill.Id = id;
            exerciseBill.AuthorBillId = authorBillId;
            exerciseBill.ExerciseId = exerciseId;
            return exerciseBill;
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
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.Decimal> PrePay
        {
            get
            {
                return _PrePay;
            }
            set
            {
                OnPrePayChanging(value);
                ReportPropertyChanging("PrePay");
                _PrePay = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("PrePay");
                OnPrePayChanged();
            }
        }
        private global::System.Nullable<global::System.Decimal> _PrePay;
        partial void OnPrePayChanging(global::System.Nullable<global::System.Decimal> value);
        partial void OnPrePayChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 AuthorBillId
        {
            get
            {
                return _AuthorBillId;
            }
            set
            {
                OnAuthorBillIdChanging(value);
                ReportPropertyChanging("AuthorBillId");
                _AuthorBillId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("AuthorBillId");
                OnAuthorBillIdChanged();
            }
        }
        private global::System.Int32 _AuthorBillId;
        partial void OnAuthorBillIdChanging(global::System.Int32 value);
        partial void OnAuthorBillIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Int32 ExerciseId
        {
            get
            {
                return _ExerciseId;
            }
            set
            {
                OnExerciseIdChanging(value);
                ReportPropertyChanging("ExerciseId");
                _ExerciseId = global::System.Data.Objects.DataClasses.StructuralObject.SetValidValue(value);
                ReportPropertyChanged("ExerciseId");
                OnExerciseIdChanged();
            }
        }
        private global::System.Int32 _ExerciseId;
        partial void OnExerciseIdChanging(global::System.Int32 value);
        partial void OnExerciseIdChanged();

        #endregion


        #region Navigation Properties

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseBill_AuthorBill", "AuthorBill")]
        public global::LiftServicesDB.EntityDataModel.AuthorBill AuthorBill
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.AuthorBill>("EntityDataModel.FK_ExerciseBill_AuthorBill", "AuthorBill").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.AuthorBill>("EntityDataModel.FK_ExerciseBill_AuthorBill", "AuthorBill").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::LiftServicesDB.EntityDataModel.AuthorBill> AuthorBillReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.AuthorBill>("EntityDataModel.FK_ExerciseBill_AuthorBill", "AuthorBill");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.AuthorBill>("EntityDataModel.FK_ExerciseBill_AuthorBill", "AuthorBill", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseBill_Exercise", "Exercise")]
        public global::LiftServicesDB.EntityDataModel.Exercise Exercise
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.Exercise>("EntityDataModel.FK_ExerciseBill_Exercise", "Exercise").Value;
            }
            set
            {
                ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.Exercise>("EntityDataModel.FK_ExerciseBill_Exercise", "Exercise").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Objects.DataClasses.EntityReference<global::LiftServicesDB.EntityDataModel.Exercise> ExerciseReference
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<global::LiftServicesDB.EntityDataModel.Exercise>("EntityDataModel.FK_ExerciseBill_Exercise", "Exercise");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<global::LiftServicesDB.EntityDataModel.Exercise>("EntityDataModel.FK_ExerciseBill_Exercise", "Exercise", value);
                }
            }
        }
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseSalesParticipation_ExerciseBill", "ExerciseSalesParticipation")]
        public global::System.Data.Objects.DataClasses.EntityCollection<global::LiftServicesDB.EntityDataModel.ExerciseSalesParticipation> ExerciseSalesParticipation
        {
            get
            {
                return ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.GetRelatedCollection<global::LiftServicesDB.EntityDataModel.ExerciseSalesParticipation>("EntityDataModel.FK_ExerciseSalesParticipation_ExerciseBill", "ExerciseSalesParticipation");
            }
            set
            {
                if ((value != null))
                {
                    ((global::System.Data.Objects.DataClasses.IEntityWithRelationships)this).RelationshipManager.InitializeRelatedCollection<global::LiftServicesDB.EntityDataModel.ExerciseSalesParticipation>("EntityDataModel.FK_ExerciseSalesParticipation_ExerciseBill", "ExerciseSalesParticipation", value);
                }
            }
        }

        #endregion

    }
}
