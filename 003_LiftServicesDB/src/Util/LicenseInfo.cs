/*
 * Data-contract record gathering descriptive fields of a licence: `BN`, title, additional title,
 * short name, demo flag, version and `LicenceType`. All are auto-properties marked `DataMember`,
 * so each serializes.
 */
#region

using System;
using System.Linq;
using System.Runtime.Serialization;
using LiftServicesDB.EntityDataModel;
using LiftServicesDB.Util;

#endregion

namespace LiftServicesDB.Util
{
	/// <summary>
	/// Summens up information from LicencePackets.
	/// </summary>
	[DataContract]
	public class LicenseInfo
	{
		#region properties

		[DataMember]
		public String BN { get; set; }

		[DataMember]
		public String Title { get; set; }

		[DataMember]
		public String AdditionalTitel { get; set; }

		[DataMember]
		public String ShortName { get; set; }

		[DataMember]
		public Boolean IsDemoVersion { get; set; }

		/// <summary>
		/// Defaults to 0 when not set.
		/// </summary>
		[DataMember]
		public int Version { get; set; }

		[DataMember]
		public LicenceTypeEnum LicenceType { get; set; }

		#endregion
	}
}
