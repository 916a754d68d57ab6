/*
 * Holds two serializable sets of boolean switches with no logic of their own; the code that reads
 * them decides what each switch includes.
 */
using System;
using LiftServicesDB.EntityDataModel;

namespace LiftServicesDB.IncludeProfiles
{
    [Serializable()]
    public class LPT2ExerciseIncludeProfile
    {
        public Boolean IncludeExercise { get; set; }
        public Boolean IncludeExerciseImages { get; set; }
        public Boolean IncludeExerciseSeverity { get; set; }
        public Boolean IncludeDynamicExerciseType { get; set; }
    }


    [Serializable()]
    public class CourseMemberIncludeProfile
    {
        public Boolean IncludeUserExtension{ get; set;}
    }
}
