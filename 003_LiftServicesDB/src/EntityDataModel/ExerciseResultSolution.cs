/*
 * Maps the ExerciseResultSolution entity for the Entity Framework object layer. It carries a key
 * Id, an optional byte array StudentSolution and a single reference to an ExerciseResult. The
 * ExerciseResult and ExerciseResultReference properties read the same relationship-manager entry,
 * one as the related object and one as the reference wrapper that holds its key. ObjToRef uses
 * both to drop the loaded object while keeping its key.
 */
using System;
using System.ComponentModel;
using System.Data.Objects.DataClasses;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using LiftServicesDB.Interfaces;

namespace LiftServicesDB.EntityDataModel
{
    [DataContract(IsReference = true)]
    [Serializable()]
    [EdmEntityTypeAttribute(NamespaceName="EntityDataModel", Name="ExerciseResultSolution")]
    public partial class ExerciseResultSolution : EntityObject, IReferenceCloser
    {
        #region Standard Factory-Methode
        /// <summary>
        /// Erstellen Sie ein neues ExerciseResultSolution-Objekt.
        /// </summary>
        /// <param name="id">Anfangswert der Id-Eigenschaft.</param>
        public static ExerciseResultSolution CreateExerciseResultSolution(global::System.Int32 id)
        {
            // Assigns Id through the setter, so a non-zero id raises the Id hooks and change
            // notifications.
            ExerciseResultSolution exerciseResultSolution = new ExerciseResultSolution();
            exerciseResultSolution.Id = id;
            return exerciseResultSolution;
        }
        #endregion
        #region Einfache Eigenschaften
        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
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
                    _Id = StructuralObject.SetValidValue(value);
                    ReportPropertyChanged("Id");
                    OnIdChanged();
                }
            }
        }
        private global::System.Int32 _Id;
        partial void OnIdChanging(global::System.Int32 value);
        partial void OnIdChanged();

        [DataMember()]
        [EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Byte[] StudentSolution
        {
            get
            {
                return StructuralObject.GetValidValue(_StudentSolution);
            }
            set
            {
                OnStudentSolutionChanging(value);
                ReportPropertyChanging("StudentSolution");
                // The true argument allows a null array, matching the nullable mapping; the value
                // is validated before it replaces the stored one.
                _StudentSolution = StructuralObject.SetValidValue(value, true);
                ReportPropertyChanged("StudentSolution");
                OnStudentSolutionChanged();
            }
        }
        private global::System.Byte[] _StudentSolution;
        partial void OnStudentSolutionChanging(global::System.Byte[] value);
        partial void OnStudentSolutionChanged();

        #endregion
        #region Navigationseigenschaften

        /// <summary>
        /// Keine Dokumentation zu Navigationseigenschaft ExerciseResultSolution.FK_ExerciseResultSolution_ExerciseResult verfügbar.
        /// </summary>
        [DataMember()]
        [EdmRelationshipNavigationPropertyAttribute("EntityDataModel", "FK_ExerciseResultSolution_ExerciseResult", "ExerciseResult")]
        [XmlIgnore]
        [SoapIgnore]
        public ExerciseResult ExerciseResult
        {
            get
            {
                // Reads Value from the reference, which is null when no ExerciseResult is loaded
                // or attached.
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ExerciseResult>("EntityDataModel.FK_ExerciseResultSolution_ExerciseResult", "ExerciseResult").Value;
            }
            // Assigning here sets the reference's Value, so null removes the related object and a
            // non-null entity is linked in its place.
            set
            {
                ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ExerciseResult>("EntityDataModel.FK_ExerciseResultSolution_ExerciseResult", "ExerciseResult").Value = value;
            }
        }
        /// <summary>
        /// Keine Dokumentation zu Navigationseigenschaft ExerciseResultSolution.FK_ExerciseResultSolution_ExerciseResult verfügbar.
        /// </summary>
        [DataMember()]
        [Browsable(false)]
        public EntityReference<ExerciseResult> ExerciseResultReference
        {
            get
            {
                return ((IEntityWithRelationships)this).RelationshipManager.GetRelatedReference<ExerciseResult>("EntityDataModel.FK_ExerciseResultSolution_ExerciseResult", "ExerciseResult");
            }
            set
            {
                // Unlike the ExerciseResult setter, this one ignores null. A non-null reference is
                // registered with the relationship manager as the reference for this relationship.
                if ((value != null))
                {
                    ((IEntityWithRelationships)this).RelationshipManager.InitializeRelatedReference<ExerciseResult>("EntityDataModel.FK_ExerciseResultSolution_ExerciseResult", "ExerciseResult", value);
                }
            }
        }

        #endregion

        #region IReferenceCloser Member

        public void ObjToRef()
        {
            // Does nothing when no related object is loaded, so a key-only reference that is
            // already in place stays untouched.
            if (ExerciseResult != null) {
                var er = new EntityReference<ExerciseResult>();
                // The key is copied before ExerciseResult is cleared, because after the next line
                // the property returns null and the key can no longer be read from it.
                er.EntityKey = ExerciseResult.EntityKey;
                ExerciseResult = null;
                // Installs the key-only reference through the ExerciseResultReference setter.
                // Afterwards the entity still names its ExerciseResult by key but no longer holds
                // the object itself.
                ExerciseResultReference = er;
            }
        }

        #endregion

        /// <summary>
        /// Creates a new object instance and initializes it.
        /// </summary>
        /// <returns>ExerciseResultSolution object</returns>
        public static ExerciseResultSolution CreateNew()
        {
            // The field starts at 0, so assigning -1 passes the Id setter's inequality check and
            // raises its hooks and change notifications.
            return new ExerciseResultSolution { Id = -1 };
        }
    }
}
