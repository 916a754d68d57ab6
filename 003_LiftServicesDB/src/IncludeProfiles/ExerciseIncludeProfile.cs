/*
 * Bundles eleven independent boolean switches in a serializable class with a parameterless
 * constructor. Every property is an auto-property with no backing logic, so the switches do not
 * affect one another.
 */
using System;

namespace LiftServicesDB.IncludeProfiles
{
    [Serializable()]
    public class ExerciseIncludeProfile
    {
        #region Constructor

        /// <summary>
        /// The empty constructor leaves every switch at its default of false, so only the
        /// properties a caller sets read true.
        /// </summary>
        public ExerciseIncludeProfile() { }

        #endregion

        #region Getters and setters

        public bool IncludeCategoryPath { get; set; }

        public bool IncludeCategoryRecursive { get; set; }

        public bool IncludeCreatedByAuthor { get; set; }

        public bool IncludeCreatedByTutor { get; set; }

        public bool IncludeDynamicExerciseType { get; set; }

        public bool IncludeLicencePacketCollection { get; set; }

        public bool IncludeExerciseSeverityCollection { get; set; }

        public bool IncludeSeriesStructureCollection { get; set; }

        public bool IncludeExerciseAffinityAuthor { get; set; }

        public bool IncludeSubject { get; set; }

        public bool IncludeSeries { get; set; }

        #endregion
    }
}
