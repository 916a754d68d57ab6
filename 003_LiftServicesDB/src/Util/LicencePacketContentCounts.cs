/*
 * Data-contract record pairing a licence packet id with optional exercise and document counts. The
 * constructor fixes the id; both counts remain null until assigned, and all three members
 * serialize.
 */
#region usings

using System.Runtime.Serialization;

#endregion

namespace LiftServicesDB.Util
{
	[DataContract]
	public class LicencePacketContentCounts
	{
		private int m_iLicencePacketID;
		private int? m_iExerciseCount;
		private int? m_iDocumentCount;

		/// <summary>
		/// Only the id is required; counts are left null.
		/// </summary>
		public LicencePacketContentCounts(int iLicencePacketID)
		{
			m_iLicencePacketID = iLicencePacketID;
		}

		[DataMember]
		public int LicencePacketID
		{
			get { return m_iLicencePacketID; }
			set { m_iLicencePacketID = value; }
		}

		[DataMember]
		public int? ExerciseCount
		{
			get { return m_iExerciseCount; }
			set { m_iExerciseCount = value; }
		}

		[DataMember]
		public int? DocumentCount
		{
			get { return m_iDocumentCount; }
			set { m_iDocumentCount = value; }

		}
	}
}
