#region

using System;
using System.Text;

#endregion

namespace LiftServicesDB.Profile
{
	/// <summary>
	/// Summary description for AdvancePaymentProfile.
	/// </summary>
	[Serializable]
	public class AdvancePaymentProfile
	{
		/// <summary>
		/// A nullable Id, so leaving it unset means no packet filter rather than Id 0.
		/// </summary>
		private int? m_iId;
		
		public AdvancePaymentProfile()
		{
		}

		#region properties

		public int? Id
		{
			get { return m_iId; }
			set { m_iId = value; }
		}

		#endregion properties

		#region functions

		/// <summary>
		/// Returns String with parameter names and values formated in indented manner.
		/// </summary>
		/// <returns></returns>
		public override String ToString()
		{
			StringBuilder oSB = new StringBuilder();

			oSB.AppendLine(Util.ObjectServices.GetParamsString("Id", m_iId));

			return oSB.ToString();
		}

		#region generated code

		/// <summary>
		/// Hashing falls back to reference identity, so equal criteria are not treated as equal
		/// keys.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		#endregion

		#endregion
	}
}
