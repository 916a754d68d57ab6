/*
 * Defines two serializable value holders. LicenceProfile groups a licence code with its CodeType,
 * activity and expiry states, customer, name and email fields, a LicenceType, paging and ordering
 * settings and the values set by its second constructor. ExerciseAffinityProfile groups an
 * optional Id restriction, an ExerciseCLSId and an Author. Neither class acts on its values, and
 * unset values stay null, Undefined or -1, so a reader can tell "not given" apart from a real
 * value. Both override ToString to write one line per selected property through
 * ObjectServices.GetParamsString, and both keep reference-based hashing.
 */
using System;
using System.Text;
using LiftServicesDB.EntityDataModel;
using LiftServicesDB.IncludeProfiles;
using LiftServicesDB.Util;

namespace LiftServicesDB.Profile
{
	#region LicenceProfile
	[Serializable]
	public class LicenceProfile
	{
		/// <summary>
		/// Undefined is -1, so it stays apart from the explicit values Both = 0, Licence = 1 and
		/// Activation = 2; LicCodeType starts at Undefined.
		/// </summary>
		public enum CodeType
		{
			Undefined = -1,
			Both = 0,
			Licence,
			Activation
		}

		public LicenceProfile()
		{
		}

		public LicenceProfile(string strObfuscateDir, string strObfuscateName)
		{
			m_strObfuscateDir = strObfuscateDir;
			m_strObfuscateName = strObfuscateName;
			m_bUseObfuscatedInfo = true;
		}

		private UserExtension m_oDocumentOwner = null;
		public UserExtension DocumentOwner
		{
			get
			{
				return m_oDocumentOwner;
			}
			set
			{
				m_oDocumentOwner = value;
			}
		}

		private string m_strObfuscateDir = null;
		public string ObfuscateDir
		{
			get
			{
				return m_strObfuscateDir;
			}
			set
			{
				m_strObfuscateDir = value;
			}
		}

		private string m_strObfuscateName = null;
		public string ObfuscateName
		{
			get
			{
				return m_strObfuscateName;
			}
			set
			{
				m_strObfuscateName = value;
			}
		}

		private bool m_bUseObfuscatedInfo = false;
		public bool UseObuscatedInfo
		{
			get
			{
				return m_bUseObfuscatedInfo;
			}
			set
			{
				m_bUseObfuscatedInfo = value;
			}
		}

		/// <summary>
		/// Nullable, so null, the default, stays distinct from an explicit false; Expired and
		/// LicenceType follow the same pattern.
		/// </summary>
		private bool? m_bActive = null;
		public bool? Active
		{
			get
			{
				return m_bActive;
			}
			set
			{
				m_bActive = value;
			}
		}

		private bool? m_bExpired = null;
		public bool? Expired
		{
			get
			{
				return m_bExpired;
			}
			set
			{
				m_bExpired = value;
			}
		}

		private string m_strLicenseCode = null;
		public string LicenseCode
		{
			get
			{
				return m_strLicenseCode;
			}
			set
			{
				m_strLicenseCode = value;
			}
		}

		CodeType m_oLicCodeType = CodeType.Undefined;
		public CodeType LicCodeType
		{
			get
			{
				return m_oLicCodeType;
			}
			set
			{
				m_oLicCodeType = value;
			}
		}

		private bool m_bFindCurrentIfAncestor = false;
		public bool FindCurrentIfAncestor
		{
			get
			{
				return m_bFindCurrentIfAncestor;
			}
			set
			{
				m_bFindCurrentIfAncestor = value;
			}
		}

		private string m_strCustomerNumber = null;
		public string CustomerNumber
		{
			get
			{
				return m_strCustomerNumber;
			}
			set
			{
				m_strCustomerNumber = value;
			}
		}

		private string m_strFirstname = null;
		public string Firstname
		{
			get
			{
				return m_strFirstname;
			}
			set
			{
				m_strFirstname = value;
			}
		}

		private string m_strLastname = null;
		public string Lastname
		{
			get
			{
				return m_strLastname;
			}
			set
			{
				m_strLastname = value;
			}
		}

		private PagingParameters m_oPagingParameters = null;
		public PagingParameters PagingParameters
		{
			get
			{
				return m_oPagingParameters;
			}
			set
			{
				m_oPagingParameters = value;
			}
		}

		private OrderList m_oOrderList = null;
		public OrderList OrderList
		{
			get
			{
				return m_oOrderList;
			}
			set
			{
				m_oOrderList = value;
			}
		}

		private string m_strEmail = null;
		public string Email
		{
			get
			{
				return m_strEmail;
			}
			set
			{
				m_strEmail = value;
			}
		}

		private LicenceTypeEnum? m_oLicenceType = null;
		public LicenceTypeEnum? LicenceType
		{
			get
			{
				return m_oLicenceType;
			}
			set
			{
				m_oLicenceType = value;
			}
		}

		public override string ToString()
		{
			StringBuilder oResult = new StringBuilder();
			oResult.AppendLine(ObjectServices.GetParamsString("DocumentOwner", DocumentOwner));
			oResult.AppendLine(ObjectServices.GetParamsString("ObfuscateDir", ObfuscateDir));
			oResult.AppendLine(ObjectServices.GetParamsString("ObfuscateName", ObfuscateName));
			oResult.AppendLine(ObjectServices.GetParamsString("UseObuscatedInfo", UseObuscatedInfo));
			oResult.AppendLine(ObjectServices.GetParamsString("Active", Active));
			oResult.AppendLine(ObjectServices.GetParamsString("Expired", Expired));
			oResult.AppendLine(ObjectServices.GetParamsString("LicenceType", LicenceType));			
			return oResult.ToString();
		}

		/// <summary>
		/// Keeps the default identity hash; Equals is not overridden either, so two profiles
		/// holding equal values still count as different keys in a hash table.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
	#endregion  // LicenceProfile


	#region ExerciseAffinityProfile

	[Serializable]
	public class ExerciseAffinityProfile
	{
		public ExerciseAffinityProfile()
		{
		}

		/// <summary>
		/// RestrictId and Id are separate fields, false and -1 by default, and setting one leaves
		/// the other unchanged.
		/// </summary>
		private bool m_bRestrictId = false;
		public bool RestrictId
		{
			get
			{
				return m_bRestrictId;
			}
			set
			{
				m_bRestrictId = value;
			}
		}

		private int m_iId = -1;
		public int Id
		{
			get
			{
				return m_iId;
			}
			set
			{
				m_iId = value;
			}
		}

		private string m_strExerciseCLSId = null;
		public string ExerciseCLSId
		{
			get
			{
				return m_strExerciseCLSId;
			}
			set
			{
				m_strExerciseCLSId = value;
			}
		}

		private UserExtension m_oAuthor = null;
		public UserExtension Author
		{
			get
			{
				return m_oAuthor;
			}
			set
			{
				m_oAuthor = value;
			}
		}

		/// <summary>
		/// Same one-line-per-property format as LicenceProfile.ToString, covering all four
		/// properties of this class.
		/// </summary>
		public override string ToString()
		{
			StringBuilder oResult = new StringBuilder();
			oResult.AppendLine(ObjectServices.GetParamsString("RestrictId", RestrictId));
			oResult.AppendLine(ObjectServices.GetParamsString("Id", Id));
			oResult.AppendLine(ObjectServices.GetParamsString("ExerciseCLSId", ExerciseCLSId));
			oResult.AppendLine(ObjectServices.GetParamsString("Author", Author));
			return oResult.ToString();
		}

		/// <summary>
		/// Identity hash, as in LicenceProfile, since Equals is inherited unchanged.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	#endregion  // ExerciseAffinityProfile
}
