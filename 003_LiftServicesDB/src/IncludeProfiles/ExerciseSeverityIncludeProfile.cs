/*
 * Groups eight independent boolean switches in a serializable class that starts with all of them
 * false. Several names match ExerciseIncludeProfile, but the two types are unrelated by
 * inheritance, so setting a switch on one never changes the other.
 */
using System;

namespace LiftServicesDB.IncludeProfiles
{
    [Serializable()]
    public class ExerciseSeverityIncludeProfile
    {

        #region Constructor
        public ExerciseSeverityIncludeProfile() { }
        #endregion

        #region Getters and setters
        public bool IncludeCategoryRecursive { get; set; }

        public bool IncludeCreatedByAuthor { get; set; }

        public bool IncludeCreatedByTutor { get; set; }

        public bool IncludeDynamicExerciseType { get; set; }

        public bool IncludeLicencePacketCollection { get; set; }

        public bool IncludeExerciseAffinityAuthor { get; set; }

        public bool IncludeHomeArea { get; set; }

        public bool IncludeExercise { get; set; }
        #endregion
    }
}
