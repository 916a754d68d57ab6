/*
 * Maps the LPT2Exercise entity type onto an Entity Framework EntityObject: one row ties an
 * Exercise to a LearningPlanTemplate and gives it an Orderkey. Scalar setters report each change
 * to the object context through ReportPropertyChanging and ReportPropertyChanged. Both navigation
 * properties go through the RelationshipManager under the FK_LPT2Exercise_Exercise and
 * FK_LPT2Exercise_LearningPlanTemplate associations. CreateNew builds an instance from related
 * objects and CreateLPT2Exercise builds one from raw ids. ObjToRef, from IReferenceCloser, turns
 * both loaded relations into key-only EntityReference objects and copies their Ids into the scalar
 * key fields.
 */
namespace LiftServicesDB.EntityDataModel
{
    using System;
    using System.ComponentModel;
    using System.Data.Objects.DataClasses;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using LiftServicesDB.Interfaces;


    [DataContract(IsReference=true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="LPT2Exercise")]
    public class LPT2Exercise : EntityObject,IReferenceCloser
    {
        /// <summary>
        /// Backing fields; writing them directly bypasses the change notifications raised by the
        /// setters.
        /// </summary>
        private Int32 _Id;

        private Int32 _Orderkey;

        private Int32 _ExerciseId;

        private Int32 _LearningPlanTemplateId;

        /// <summary>
        /// Assigns both navigation properties even when an argument is null. It copies the Id into
        /// the matching key field only for a non-null argument, so a null argument leaves that Id
        /// at 0. For example, oPlan with Id 7, a null oExercise and iOrderKey 3 give
        /// LearningPlanTemplateId 7, ExerciseId 0 and Orderkey 3. The Id property itself is never
        /// set here and stays 0.
        /// </summary>
        public static LPT2Exercise CreateNew(LearningPlanTemplate oPlan, Exercise oExercise, int iOrderKey)
        {
            LPT2Exercise oLPT2Exercise = new LPT2Exercise();

            // The navigation assignment comes before the null check, so a null oExercise writes a
            // null Value into the Exercise reference.
            oLPT2Exercise.Exercise = oExercise;
            if (oExercise != null)
            {
                oLPT2Exercise.ExerciseId = oExercise.Id;
            }

            oLPT2Exercise.LearningPlanTemplate = oPlan;
            if (oPlan != null)
            {
                oLPT2Exercise.LearningPlanTemplateId = oPlan.Id;
            }

            oLPT2Exercise.Orderkey = iOrderKey;
            return oLPT2Exercise;
        }

        /// <summary>
        /// For each loaded relation, saves the EntityKey and Id and then clears the navigation
        /// value. The saved key is installed as a new reference. A relation whose navigation value
        /// is null is skipped and its reference is left untouched.
        /// </summary>
        public void ObjToRef()
         {
             if (this.Exercise != null)
             {
                EntityReference<Exercise> oRef = new EntityReference<Exercise>();
                oRef.EntityKey = this.Exercise.EntityKey;
                this.ExerciseId = this.Exercise.Id;
                // Clearing must come after the two reads above, because Exercise returns null from
                // here on.
                this.Exercise = null;
                this.ExerciseReference = oRef;
             }

             if (this.LearningPlanTemplate != null)
             {
                EntityReference<LearningPlanTemplate> oRef = new EntityReference<LearningPlanTemplate>();
                oRef.EntityKey = this.LearningPlanTemplate.EntityKey;
                this.LearningPlanTemplateId = this.LearningPlanTemplate.Id;
                // The same order as for Exercise holds here: the key and Id are read before the
                // value is cleared.
                this.LearningPlanTemplate = null;
                this.LearningPlanTemplateReference = oRef;
             }

         }
        /// <summary>
        /// Create a new LPT2Exercise object.
        /// </summary>
        /// <param name="id">Initial value of the Id property.</param>
        /// <param name="orderkey">Initial value of the Orderkey property.</param>
        /// <param name="exerciseId">Initial value of the ExerciseId property.</param>
        /// <param name="learningPlanTemplateId">Initial value of the LearningPlanTemplateId property.</param>
        public static LPT2Exercise CreateLPT2Exercise(Int32 id, Int32 orderkey, Int32 exerciseId, Int32 learningPlanTemplateId)
        {
            // Sets all four non-nullable columns; the navigation values stay null until they are
            // loaded or assigned.
            LPT2Exercise lPT2Exercise = new LPT2Exercise();
            lPT2Exercise.Id = id;
            lPT2Exercise.Orderkey = orderkey;
            lPT2Exercise.ExerciseId = exerciseId;
            lPT2Exercise.LearningPlanTemplateId = learningPlanTemplateId;
            return lPT2Exercise;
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
                // Id is the entity key, and only this setter skips the notifications when the
                // value is unchanged.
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
                // Each assignment raises both notifications, even when it writes the same value;
                // ExerciseId and LearningPlanTemplateId behave the same way.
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
        public global::System.Int32 ExerciseId
        {
            get
            {
                return this._ExerciseId;
            }
            set
            {
                // CreateNew and ObjToRef copy the related exercise's Id into this field.
                this.ReportPropertyChanging("ExerciseId");
                this._ExerciseId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("ExerciseId");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [DataMemberAttribute()]
        public global::System.Int32 LearningPlanTemplateId
        {
            get
            {
                return this._LearningPlanTemplateId;
            }
            set
            {
                this.ReportPropertyChanging("LearningPlanTemplateId");
                this._LearningPlanTemplateId = StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("LearningPlanTemplateId");
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LPT2Exercise_Exercise", "Exercise")]
        public Exercise Exercise
        {
            get
            {
                // Returns null while no related Exercise is present.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Exercise>("EntityDataModel.FK_LPT2Exercise_Exercise", "Exercise").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Exercise>("EntityDataModel.FK_LPT2Exercise_Exercise", "Exercise").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [BrowsableAttribute(false)]
        public EntityReference<Exercise> ExerciseReference
        {
            get
            {
                // Returns the reference object itself, whose EntityKey stays available after
                // ObjToRef has cleared the value.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<Exercise>("EntityDataModel.FK_LPT2Exercise_Exercise", "Exercise");
            }
            set
            {
                // A null assignment is ignored; a non-null reference is bound under the Exercise
                // role by InitializeRelatedReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<Exercise>("EntityDataModel.FK_LPT2Exercise_Exercise", "Exercise", value);
                }
            }
        }

        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [XmlIgnoreAttribute()]
        [SoapIgnoreAttribute()]
        [DataMemberAttribute()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_LPT2Exercise_LearningPlanTemplate", "LearningPlanTemplate")]
        public LearningPlanTemplate LearningPlanTemplate
        {
            get
            {
                // Returns null while no related LearningPlanTemplate is present.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LearningPlanTemplate>("EntityDataModel.FK_LPT2Exercise_LearningPlanTemplate", "LearningPlanTemplate").Value;
            }
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LearningPlanTemplate>("EntityDataModel.FK_LPT2Exercise_LearningPlanTemplate", "LearningPlanTemplate").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [DataMemberAttribute()]
        [BrowsableAttribute(false)]
        public EntityReference<LearningPlanTemplate> LearningPlanTemplateReference
        {
            get
            {
                // The returned reference carries the key that ObjToRef installed.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<LearningPlanTemplate>("EntityDataModel.FK_LPT2Exercise_LearningPlanTemplate", "LearningPlanTemplate");
            }
            set
            {
                // A null assignment is ignored, as in ExerciseReference.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<LearningPlanTemplate>("EntityDataModel.FK_LPT2Exercise_LearningPlanTemplate", "LearningPlanTemplate", value);
                }
            }
        }
    }
}
