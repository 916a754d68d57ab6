/*
 * Serializable profile that only carries a list of `LicencePacketTypeEnum` values in
 * `OrderNumberTypes`, which stays null until assigned.
 */
#region usings

using System;
using System.Collections.Generic;
using System.Text;
using LiftServicesDB.Util;

#endregion

namespace LiftServicesDB.Profile
{
	[Serializable]
	public class ActivationStatisticProfile
	{
		private List<LicencePacketTypeEnum> m_oOrderNumberTypes;

		#region properties

		public List<LicencePacketTypeEnum> OrderNumberTypes
		{
			get { return m_oOrderNumberTypes; }
			set { m_oOrderNumberTypes = value; }
		}

		#endregion

		#region functions

		/// <summary>
		/// Returns String with parameter names and values formated in indented manner.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Nothing is appended, so the result is always an empty string.
			StringBuilder oSB = new StringBuilder();
			return oSB.ToString();
		}

		#region generated code

		public override int GetHashCode()
		{
			// Defers to the object identity hash, so two profiles with equal lists still hash
			// differently.
			return base.GetHashCode();
		}

		#endregion

		#endregion
	}
}
