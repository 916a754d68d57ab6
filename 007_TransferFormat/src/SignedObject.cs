using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace TransferFormat
{
	/// <summary>
	/// Pairs a byte payload with its signature string; both are stored as given, without copying.
	/// </summary>
	[Serializable]
	public class SignedObject
	{
		private string m_strSignature;
		private byte[] m_aObject;

		/// <summary>
		/// Initializes a new instance of the <see cref="SignedObject"/> class.
		/// </summary>
		public SignedObject() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="SignedObject"/> class.
		/// </summary>
		/// <param name="aObject">A object.</param>
		/// <param name="strSignature">The signature.</param>
		public SignedObject(byte[] aObject,string strSignature)
		{
			m_aObject = aObject;
			m_strSignature = strSignature;
		}

		/// <summary>
		/// Gets or sets the signature.
		/// </summary>
		/// <value>The signature.</value>
		public string Signature
		{
			get
			{
				return m_strSignature;
			}
			set
			{
				m_strSignature = value;
			}
		}

		/// <summary>
		/// Gets or sets the object.
		/// </summary>
		/// <value>The object.</value>
		public byte[] Object
		{
			get
			{
				return m_aObject;
			}
			set
			{
				m_aObject = value;
			}
		}

		/// <summary>
		/// Get string from bytes.
		/// </summary>
		/// <param name="oValue"> representing a byte array</param>
		/// <returns></returns>
		public static string GetStringFromBytes(byte[] oValue)
		{
			StringBuilder oStringBuilder = new StringBuilder();

			for (int iLoop = 0; iLoop < oValue.Length; ++iLoop)
			{
				oStringBuilder.Append(string.Format(CultureInfo.InvariantCulture, "{0:x2}", oValue[iLoop]).ToUpper(CultureInfo.InvariantCulture));
			}
			return oStringBuilder.ToString();
		}

		/// <summary>
        /// Gets the bytes from a string.
        /// </summary>
        /// <param name="str">The representing hex bytes.</param>
        /// <returns></returns>
        public static byte[] GetBytesFromString(string str)
        {
            string oResult;
			int iResult;
			List<byte> oBytes = new List<byte>();

			for (int iLoop = 1; iLoop < str.Length; iLoop += 2)
			{
				oResult = string.Format(CultureInfo.InvariantCulture, "{0}{1}", str[iLoop - 1], str[iLoop]);
				iResult = Convert.ToInt32(oResult, 16);
				oBytes.Add(Convert.ToByte(iResult));
			}

			return oBytes.ToArray();
        }
	}
}
