/*
 * Serializable holder of five Boolean switches, each false after construction until a caller sets
 * it.
 */
using System;

namespace LiftServicesDB.IncludeProfiles
{
	[Serializable]
	public class OrderNumberIncludeProfile
	{
		public OrderNumberIncludeProfile()
		{

		}

		public Boolean IncludeLicencePacket { get; set; }

		/// <summary>
		/// Not tied to IncludeLicencePacket; each switch is set independently.
		/// </summary>
		public Boolean IncludeLicencePacketSubject { get; set; }
		
		public Boolean IncludeOrderNumberSeries { get; set; }

		public Boolean IncludeLicencePacketType { get; set; }

		public Boolean IncludeDemoActivationKey { get; set; }
	}
}
