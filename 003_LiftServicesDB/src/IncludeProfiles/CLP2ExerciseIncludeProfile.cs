/*
 * Holds eight independent boolean Include flags, all false after the empty constructor, naming
 * related records such as the exercise, its result and solution, learning plans, CLP status and
 * category. The class has no logic, so what each flag loads is decided wherever a profile is read.
 */
using System;


namespace LiftServicesDB.IncludeProfiles
{
	#region CLP2ExerciseIncludeProfile

	[Serializable]
	public class CLP2ExerciseIncludeProfile
	{
		public CLP2ExerciseIncludeProfile()
		{
		}

		public bool IncludeExercise
		{
			get;
			set;
		}

		public bool IncludeDynamicExercise
		{
			get;
			set;
		}

		public bool IncludeExerciseResult
		{
			get;
			set;
		}

		public bool IncludeExerciseResultSolution
		{
			get;
			set;
		}

		public bool IncludeConcreteLearningPlan
		{
			get;
			set;
		}

		public bool IncludeLearningPlan
		{
			get;
			set;
		}

		public bool IncludeCLPStatus
		{
			get;
			set;
		}

		public bool IncludeCategory
		{
			get;
			set;
		}
	}
	#endregion  // CLP2ExerciseIncludeProfile
}
