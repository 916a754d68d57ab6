/*
 * Serializable holder of a single Boolean switch, false after construction.
 */
using System;

namespace LiftServicesDB.IncludeProfiles
{
	[Serializable]
	public class HomeAreaIncludeProfile
	{
		public HomeAreaIncludeProfile()
		{

		}

		public Boolean IncludeLicencePacket { get; set; }
	}
}
