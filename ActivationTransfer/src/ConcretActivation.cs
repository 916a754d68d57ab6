/*
 * Holds one product activation: the activated product ID and its activation code, four string
 * values named Public, Exponent, Private and Secret, an expiry date and the hardware it is bound
 * to. Each value is exposed only through a getter, so code outside the class cannot change an
 * instance through its properties.
 */
using System;

namespace ActivationTransfer
{
    /// <summary>
    /// Eine einzelne Aktivierung eines Produkts, wie sie der Aktivierungsserver signiert.
    /// </summary>
    [Serializable]
    public class ConcretActivation
    {
        #region IVariables

        private string m_strActivatedProductId;
        private string m_strActivationCode;
        private string m_strPublic;
        private string m_strExponent;
        private string m_strPrivate;
        private string m_strSecret;
        /// <summary>
        /// DateTime is a value type, so an instance with no date stored reports DateTime.MinValue
        /// here.
        /// </summary>
        private DateTime m_oValidUntilDate;
        /// <summary>
        /// Held by reference; the getter returns this same HardwareInformation instance.
        /// </summary>
        private HardwareInformation m_oHardwareInformation;

        #endregion IVariables

        #region IProperties

        public string ActivatedProductId
        {
            get
            {
                return m_strActivatedProductId;
            }
        }

        public string ActivationCode
        {
            get
            {
                return m_strActivationCode;
            }
        }

        public string Public
        {
            get
            {
                return m_strPublic;
            }
        }

        public string Exponent
        {
            get
            {
                return m_strExponent;
            }
        }

        public string Private
        {
            get
            {
                return m_strPrivate;
            }
        }

        public string Secret
        {
            get
            {
                return m_strSecret;
            }
        }

        public DateTime ValidUntilDate
        {
            get
            {
                return m_oValidUntilDate;
            }
        }

        public HardwareInformation HardwareInformation
        {
            get
            {
                return m_oHardwareInformation;
            }
        }

        #endregion IProperties
    }
}
