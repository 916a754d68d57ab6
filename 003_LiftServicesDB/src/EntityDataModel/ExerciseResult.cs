/*
 * Maps the ExerciseResult entity type of the EntityDataModel schema onto an Entity Framework
 * EntityObject. Each scalar setter wraps its write in ReportPropertyChanging and
 * ReportPropertyChanged so that an owning object context can track the change. The two navigation
 * properties read and write through the RelationshipManager under the
 * FK_ExerciseResult_CLP2Exercise and FK_ExerciseResultSolution_ExerciseResult associations.
 * CreateNew and CreateExerciseResult are the factory entry points: the first sets only Id, and the
 * second sets every non-nullable column. ObjToRef, from IReferenceCloser, swaps loaded related
 * objects for EntityReference objects that carry only the key, and keeps CLP2ExerciseId in step
 * with the related exercise.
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
    /// IsReference=true makes the data contract serializer preserve object identity, so an entity
    /// reached twice in one graph is written once and then referred to.
    /// </summary>
    [DataContract(IsReference=true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="ExerciseResult")]
    public class ExerciseResult : EntityObject,IReferenceCloser
    {
        /// <summary>
        /// Backing fields for the scalar properties; writing them directly skips the change
        /// notifications that the property setters raise.
        /// </summary>
        private Int32 _Id;

        /// <summary>
        /// This field and _EvaluationDate, _PointsAchieved and _PointsPossible are nullable,
        /// matching IsNullable=true on their properties; the other scalars always hold a value.
        /// </summary>
        private Nullable<Double> _ExeciseResult;

        private Int32 _Orderkey;

        private DateTime _CreatedDate;

        private Nullable<DateTime> _EvaluationDate;

        private Boolean _AutoEvaluated;

        /// <summary>
        /// Scalar key value of the related CLP2Exercise; ObjToRef copies the related exercise's Id
        /// into it.
        /// </summary>
        private Int32 _CLP2ExerciseId;

        private Nullable<Int32> _PointsAchieved;

        private Nullable<Int32> _PointsPossible;


        /// <summary>
        /// Returns a detached instance whose Id is -1 and whose other fields keep their CLR
        /// defaults: Orderkey and CLP2ExerciseId 0, CreatedDate DateTime.MinValue, AutoEvaluated
        /// false, and the nullable fields null. A new object starts with Id 0, so the -1 write
        /// passes the Id setter's inequality check and does raise notifications.
        /// </summary>
        public static ExerciseResult CreateNew()
        {
            ExerciseResult oExerciseResult = new ExerciseResult();

            oExerciseResult.Id = -1;
           
            return oExerciseResult;
        }

        /// <summary>
        /// Replaces each loaded related object with a fresh EntityReference that carries only that
        /// object's EntityKey. A relation whose navigation value is already null is skipped and its
        /// existing reference is left as it is. For CLP2Exercise the Id is also copied into
        /// CLP2ExerciseId.
        /// </summary>
        public void ObjToRef()
        {
            if (this.CLP2Exercise != null)
            {
                EntityReference<CLP2Exercise> oRef = new EntityReference<CLP2Exercise>();
                oRef.EntityKey = this.CLP2Exercise.EntityKey;
                this.CLP2ExerciseId = this.CLP2Exercise.Id;
                // After this assignment CLP2Exercise reads null, which is why its EntityKey and Id
                // were taken on the two lines above.
                this.CLP2Exercise = null;
                this.CLP2ExerciseReference = oRef;
            }

            // There is no Id copy in this branch because this class has no scalar property for the
            // ExerciseResultSolution key.
            if (this.ExerciseResultSolution != null)
            {
               EntityReference<ExerciseResultSolution> oRef = new EntityReference<ExerciseResultSolution>();
                oRef.EntityKey = this.ExerciseResultSolution.EntityKey;
                // The key must already be saved in oRef here, since the navigation value is gone
                // after this line.
                this.ExerciseResultSolution = null;
                this.ExerciseResultSolutionReference = oRef;
            }

        }

        /// <summary>
        /// Create a new ExerciseResult object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="orderkey">Initial value of the Orderkey property.</param>
        /// <param name="createdDate">Initial value of the CreatedDate property.</param>
        /// <param name="autoEvaluated">Initial value of the AutoEvaluated property.</param>
        /// <param name="cLP2ExerciseId">Initial value of the CLP2ExerciseId property.</param>
        public static ExerciseResult CreateExerciseResult(Int32 id, Int32 orderkey, DateTime createdDate, Boolean autoEvaluated, Int32 cLP2ExerciseId)
        {
            // Sets only the non-nullable columns; ExeciseResult, EvaluationDate, PointsAchieved,
            // PointsPossible and both navigation values stay null.
            ExerciseResult exerciseResult = new ExerciseResult();
            exerciseResult.Id = id;
            exerciseResult.Orderkey = orderkey;
            exerciseResult.CreatedDate = createdDate;
            exerciseResult.AutoEvaluated = autoEvaluated;
            exerciseResult.CLP2ExerciseId = cLP2ExerciseId;
            return exerciseResult;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Id
        {
            get
            {
                return this._Id;
            }
            set
            {
                // Id is the entity key (EntityKeyProperty=true), and only this setter compares
                // values first, so assigning the current key raises no notifications.
                if (this._Id != value)
                {
                    this.ReportPropertyChanging("Id");
                    this._Id = StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("Id");
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Double> ExeciseResult
        {
            get
            {
                return this._ExeciseResult;
            }
            set
            {
                // Each assignment raises both notifications even when the value is unchanged; the
                // other non-key scalar setters below work the same way.
                this.ReportPropertyChanging("ExeciseResult");
                this._ExeciseResult = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ExeciseResult");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 Orderkey
        {
            get
            {
                return this._Orderkey;
            }
            set
            {
                this.ReportPropertyChanging("Orderkey");
                this._Orderkey = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Orderkey");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.DateTime CreatedDate
        {
            get
            {
                return this._CreatedDate;
            }
            set
            {
                this.ReportPropertyChanging("CreatedDate");
                this._CreatedDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CreatedDate");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.DateTime> EvaluationDate
        {
            get
            {
                return this._EvaluationDate;
            }
            set
            {
                this.ReportPropertyChanging("EvaluationDate");
                this._EvaluationDate = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("EvaluationDate");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Boolean AutoEvaluated
        {
            get
            {
                return this._AutoEvaluated;
            }
            set
            {
                this.ReportPropertyChanging("AutoEvaluated");
                this._AutoEvaluated = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("AutoEvaluated");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 CLP2ExerciseId
        {
            get
            {
                return this._CLP2ExerciseId;
            }
            set
            {
                this.ReportPropertyChanging("CLP2ExerciseId");
                this._CLP2ExerciseId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("CLP2ExerciseId");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> PointsAchieved
        {
            get
            {
                return this._PointsAchieved;
            }
            set
            {
                this.ReportPropertyChanging("PointsAchieved");
                this._PointsAchieved = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PointsAchieved");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        [DataMemberAttribute()]
        public Nullable<global::System.Int32> PointsPossible
        {
            get
            {
                return this._PointsPossible;
            }
            set
            {
                this.ReportPropertyChanging("PointsPossible");
                this._PointsPossible = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("PointsPossible");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseResultSolution_ExerciseResult", "ExerciseResultSolution")]
        public ExerciseResultSolution ExerciseResultSolution
        {
            get
            {
                // Returns the Value of the reference for this association, which is null while no
                // related solution is present.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ExerciseResultSolution>("EntityDataModel.FK_ExerciseResultSolution_ExerciseResult", "ExerciseResultSolution").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ExerciseResultSolution>("EntityDataModel.FK_ExerciseResultSolution_ExerciseResult", "ExerciseResultSolution").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [BrowsableAttribute(false)]
        public EntityReference<ExerciseResultSolution> ExerciseResultSolutionReference
        {
            get
            {
                // Returns the reference object itself, whose EntityKey can identify the related
                // solution even when Value is null.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ExerciseResultSolution>("EntityDataModel.FK_ExerciseResultSolution_ExerciseResult", "ExerciseResultSolution");
            }
            set
            {
                // A null assignment is ignored and leaves the current reference in place. A
                // non-null one is handed to InitializeRelatedReference so the relationship manager
                // takes it over for this role, as ObjToRef relies on.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ExerciseResultSolution>("EntityDataModel.FK_ExerciseResultSolution_ExerciseResult", "ExerciseResultSolution", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseResult_CLP2Exercise", "CLP2Exercise")]
        public CLP2Exercise CLP2Exercise
        {
            get
            {
                // Returns null while no related CLP2Exercise is present; CLP2ExerciseId may still
                // hold a value in that case.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<CLP2Exercise>("EntityDataModel.FK_ExerciseResult_CLP2Exercise", "CLP2Exercise").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<CLP2Exercise>("EntityDataModel.FK_ExerciseResult_CLP2Exercise", "CLP2Exercise").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [BrowsableAttribute(false)]
        public EntityReference<CLP2Exercise> CLP2ExerciseReference
        {
            get
            {
                // The returned reference keeps the EntityKey that ObjToRef stored, even after the
                // navigation value has been cleared.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<CLP2Exercise>("EntityDataModel.FK_ExerciseResult_CLP2Exercise", "CLP2Exercise");
            }
            set
            {
                // A null assignment is ignored; only a non-null reference is bound under the
                // CLP2Exercise role.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<CLP2Exercise>("EntityDataModel.FK_ExerciseResult_CLP2Exercise", "CLP2Exercise", value);
                }
            }
        }
    }
}
