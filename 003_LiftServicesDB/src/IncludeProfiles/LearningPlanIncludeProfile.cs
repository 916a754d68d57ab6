namespace LiftServicesDB.IncludeProfiles
{
    using global::System;

    /// <summary>
    /// This Class is used to deliver a user which Entityobjects should be included into the result from the database.
    /// </summary>
    [Serializable]
    public class LearningPlanIncludeProfile
    {
        /// <summary>
        /// Sollen für die ermittelten CLPs Bearbeitungsinformationen ermittelt werden?
        /// </summary>
        public bool IncludeLearningPlanStatus
        {
            // Every flag defaults to false, so a new profile loads no related data.
            get;
            set;
        }

        #region concretelearningplan

        /// <summary>
        /// The CLP-level flags below only have effect when concrete learning plans are loaded at
        /// all.
        /// </summary>
        public bool IncludeConcreteLearningPlans
        {
            get;
            set;
        }

        /// <summary>
        /// Soll ein Studentenobjekt zu einem CLP geladen werden?
        /// </summary>
        public bool IncludeStudentUserExtension
        {
            get;
            set;
        }

        /// <summary>
        /// The CLP2 flags need this enabled, because they refer to rows reached through
        /// CLP2ExerciseCollection.
        /// </summary>
        public bool IncludeCLP2Exercise
        {
            get;
            set;
        }

        #region CLP2

        /// <summary>
        /// Soll bezüglich der CLP2Objekte der aktuelle Bearbeitungsstatus ermittelt werden?
        /// </summary>
        public bool IncludeCLPStatus
        {
            // Feeds vw_CLPStatus; without it AvrResult, CompletionDate and StatusToEnum return
            // their defaults.
            get;
            set;
        }

        /// <summary>
        /// Sollen für die ermittelten CLP2-Objekte Bearbeitungsinformationen ermittelt werden?
        /// </summary>
        public bool IncludeCLP2ExerciseResult
        {
            get;
            set;
        }

        #endregion

        #region Exercise

        /// <summary>
        /// Wenn aus der Zuordnung zwischen CLP und CLP2 zu Exercise gesprungen werden kann, ist ein Objektstatus nachzuladen.
        /// </summary>
        public bool IncludeExercise
        {
            // Needed for ExercisesToEvaluateCount and GetCLP2Exercise, which skip rows whose
            // Exercise is not loaded.
            get;
            set;
        }

        /// <summary>
        /// DynamicExercise
        /// </summary>
        public bool IncludeDynamicExercise
        {
            get;
            set;
        }

        /// <summary>
        /// Course
        /// </summary>
        public bool IncludeCourse
        {
            get;
            set;
        }

        /// <summary>
        /// LicencePacket
        /// </summary>
        public bool IncludeLicencePacket
        {
            get;
            set;
        }

        /// <summary>
        /// Übungseinstufung
        /// </summary>
        public bool IncludeExerciseSeverity
        {
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Sollen zusätzlich LP2Exercise engeladen werden - bedeutet, daß die Objektstruktur nicht eine Tiefe von 3 oder mehr aufweisen soll.
        /// </summary>
        public bool IncludeLP2Exercise
        {
            get;
            set;
        }

        /// <summary>
        /// Dozent (zugeordnet zu Kurs)
        /// </summary>
        public bool IncludeTutor
        {
            get;
            set;
        }

        /// <summary>
        /// Abgabedatum
        /// </summary>
        public bool IncludeCompletionDate
        {
            get;
            set;
        }
        #endregion concretelearningplan
    }
}
