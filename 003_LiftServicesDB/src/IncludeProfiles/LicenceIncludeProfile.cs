/*
 * Serializable set of include flags, all false by default, naming which related licence data
 * (consumer info, owner, ancestor, packet, order number, documents) a caller asks for.
 */
#region

using System;

#endregion

namespace LiftServicesDB.IncludeProfiles
{
	/// <summary>
	/// Summary description for LicenceIncludeProfile.
	/// </summary>
	[Serializable]
	public class LicenceIncludeProfile
	{
		public LicenceIncludeProfile()
		{
		}
		public bool IncludeConsumerInfo { get; set; }
		public bool IncludeOwner { get; set; }
		public bool IncludeAncestor { get; set; }
		public bool IncludeLicencePacket { get; set; }
		public bool IncludeOrderNumber { get; set; }
		public bool IncludeDocuments { get; set; }
	}
}
