using System;
using System.Xml.Serialization;
using LiftServicesDB.Util;
using LiftServicesDB.EntityDataModel;

namespace LiftServicesDB.IncludeProfiles
{
    /// <summary>
    /// Each flag names a relation to load with a learning plan; all start as false.
    /// </summary>
    [Serializable()]
    public class ConcreteLearningPlanIncludeProfile
    {
        public ConcreteLearningPlanIncludeProfile()
        {
        }

        /// <summary>
        /// Beziehung .LearningPlan
        /// </summary>
        public bool IncludeLearningPlan { get; set; }
        /// <summary>
        /// Beziehung .CLPStatus
        /// </summary>
        public bool IncludeCLPStatus { get; set; }
        /// <summary>
        /// Beziehung .Course
        /// </summary>
        public bool IncludeCourse { get; set; }
        /// <summary>
        /// Beziehung .LicencePacket
        /// </summary>
        public bool IncludeLicencePacket { get; set; }
        /// <summary>
        /// Beziehung .LicencePacket und .LicencePacket.ExerciseSeverity
        /// </summary>
        public bool IncludeExercises { get; set; }
        /// <summary>
        /// Beziehung .ExerciseResult und -Solutions
        /// </summary>
        public bool IncludeExerciseResult { get; set; }
        /// <summary>
        /// Beziehung .ExerciseResult.Solutions
        /// </summary>
        public bool IncludeExerciseResultSolution { get; set; }
        /// <summary>
        /// Beziehung .Student
        /// </summary>
        public bool IncludeStudent { get; set; }
        /// <summary>
        /// Old: Include Beziehung .CLP2ExerciseCollection
        /// </summary>
        public bool IncludeCLP2ExerciseCollection { get; set; }
    }
}
