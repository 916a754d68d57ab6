/*
 * Serializable holder of seven Boolean switches, each false after the empty constructor until a
 * caller sets it.
 */
using System;

namespace LiftServicesDB.IncludeProfiles
{
	[Serializable]
	public class CourseIncludeProfile
	{
		public CourseIncludeProfile()
		{

		}

		public Boolean IncludeTutor { get; set; }

		public Boolean IncludeLicence { get; set; }
		
		public Boolean IncludeLicencePacket { get; set; }
		
		public Boolean IncludeOrderNumber { get; set; }

		public Boolean IncludeCourseMember { get; set; }

		/// <summary>
		/// Nothing here ties this to IncludeCourseMember; each switch is set independently.
		/// </summary>
		public Boolean IncludeCourseMemberUserExtension { get; set; }

		public Boolean IncludeOrderNumberLicencePacketType { get; set; }
	}
}
