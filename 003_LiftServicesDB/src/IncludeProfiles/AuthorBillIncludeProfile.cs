/*
 * Serializable holder of three Boolean switches, each false after construction until a caller sets
 * it.
 */
using System;

namespace LiftServicesDB.IncludeProfiles
{
	[Serializable]
	public class AuthorBillIncludeProfile
	{
		public AuthorBillIncludeProfile()
		{

		}

		public Boolean IncludeBusinessYear { get; set; }

		public Boolean IncludeExerciseBills { get; set; }
		
		public Boolean IncludeAuthor { get; set; }
	}
}
