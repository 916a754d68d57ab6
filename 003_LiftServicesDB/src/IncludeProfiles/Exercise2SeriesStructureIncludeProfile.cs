/*
 * Holds eight independent boolean Include flags, all false after construction, for related data
 * around an exercise, from its parent (IncludeParentRecursive) to affinity, severities, licence
 * packets and creating author. Nothing here reads them, and [Serializable] carries their values
 * along when an instance is serialized.
 */
using System;

namespace LiftServicesDB.IncludeProfiles
{
	#region Exercise2SeriesStructureIncludeProfile

	[Serializable]
	public class Exercise2SeriesStructureIncludeProfile
	{
		public Exercise2SeriesStructureIncludeProfile()
		{
		}

		public bool IncludeParentRecursive
		{
			get;
			set;
		}

		public bool IncludeExercise
		{
			get;
			set;
		}

		public bool IncludeDynamicExerciseType
		{
			get;
			set;
		}

		public bool IncludeExerciseAffinity
		{
			get;
			set;
		}

		public bool IncludeExerciseAffinityAuthor
		{
			get;
			set;
		}

		public bool IncludeExerciseSeverityCollection
		{
			get;
			set;
		}

		public bool IncludeLicencePackets
		{
			get;
			set;
		}

		public bool IncludeCreatedByAuthor
		{
			get;
			set;
		}
	}

	#endregion  // Exercise2SeriesStructureIncludeProfile
}
