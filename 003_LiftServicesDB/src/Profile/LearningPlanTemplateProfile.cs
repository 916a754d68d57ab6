/*
 * Serializable set of criteria for learning plan templates: an `Id` with a `RestrictId` flag, a
 * `Category` with a recursion flag, a `Name`, `Author`, `Tutor`, `LicencePacket` and an `IsTutor`
 * flag. Every property is a plain get/set over its backing field with no checks. `ToString`
 * renders the criteria as name/value lines via `ObjectServices.GetParamsString`, one per line.
 */
#region usings

using System;
using System.Text;
using LiftServicesDB.EntityDataModel;
using LiftServicesDB.Interfaces;

#endregion

namespace LiftServicesDB.Profile
{
	/// <summary>
	/// Summary description for LearningPlanTemplateProfile.
	/// </summary>
	[Serializable]
	public class LearningPlanTemplateProfile
	{
		#region constructor/destructor

		public LearningPlanTemplateProfile()
		{
		}

		#endregion

		#region properties

		/// <summary>
		/// `Id` starts at -1 and `RestrictId` at false; other fields default to null or false.
		/// </summary>
		private int m_iId = -1;
		private Boolean m_bRestrictId = false;
		private Category m_oCategory;
		/// <summary>
		/// Backs the `RecurseCategory` property.
		/// </summary>
		private Boolean m_bRecurceCategory;
		private String m_strName;
		private UserExtension m_oAuthor;
		private UserExtension m_oTutor;
		private LicencePacket m_oLicencePacket;
		private Boolean m_bIsTutor;

		public Boolean RestrictId
		{
			get { return m_bRestrictId; }
			set { m_bRestrictId = value; }
		}

		public int Id
		{
			get { return m_iId; }
			set { m_iId = value; }
		}

		public Boolean IsTutor
		{
			get { return m_bIsTutor; }
			set { m_bIsTutor = value; }
		}

		public Category Category
		{
			get { return m_oCategory; }
			set { m_oCategory = value; }
		}

		public Boolean RecurseCategory
		{
			get { return m_bRecurceCategory; }
			set { m_bRecurceCategory = value; }
		}

		public String Name
		{
			get { return m_strName; }
			set { m_strName = value; }
		}

		public UserExtension Author
		{
			get { return m_oAuthor; }
			set { m_oAuthor = value; }
		}

		public UserExtension Tutor
		{
			get { return m_oTutor; }
			set { m_oTutor = value; }
		}

		public LicencePacket LicencePacket
		{
			get { return m_oLicencePacket; }
			set { m_oLicencePacket = value; }
		}

		#endregion

		#region functions

		/// <summary>
		/// Returns String with parameter names and values formated in indented manner.
		/// </summary>
		/// <returns></returns>
		public override String ToString()
		{
			StringBuilder oSB = new StringBuilder();

			// Writes every property except `IsTutor`, in this fixed order.
			oSB.AppendLine(Util.ObjectServices.GetParamsString("RestrictId", RestrictId));
			oSB.AppendLine(Util.ObjectServices.GetParamsString("Id", Id));
			oSB.AppendLine(Util.ObjectServices.GetParamsString("Category", Category));
			oSB.AppendLine(Util.ObjectServices.GetParamsString("RecurseCategory", RecurseCategory));
			oSB.AppendLine(Util.ObjectServices.GetParamsString("Name", Name));
			oSB.AppendLine(Util.ObjectServices.GetParamsString("Author", Author));
			oSB.AppendLine(Util.ObjectServices.GetParamsString("Tutor", Tutor));
			oSB.AppendLine(Util.ObjectServices.GetParamsString("LicencePacket", LicencePacket));

			// Each `AppendLine` adds a newline, so the text ends with one.
			return oSB.ToString();
		}


		#region generated code

		public override int GetHashCode()
		{
			// Uses the identity hash, so profiles with the same values hash differently.
			return base.GetHashCode();
		}

		#endregion

		#endregion
	}
}
