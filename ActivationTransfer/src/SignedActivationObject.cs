using System;

namespace ActivationTransfer
{
    /// <summary>
    /// Vom Aktivierungsserver signiertes Objekt: verschlüsselte, komprimierte Daten und ihre Signatur.
    /// Wird binär übertragen und beim Client per XmlSerializer gespeichert.
    /// </summary>
    [Serializable]
    public class SignedActivationObject
    {
        #region IVariables

        private byte[] m_aObject;
        private string m_strSignature;

        #endregion IVariables

        #region CCtor

        /// <summary>
        /// Constructor.
        /// </summary>
        public SignedActivationObject()
        {
        }

        #endregion CCtor

        #region IProperties

        /// <summary>
        /// Die signierten Daten.
        /// </summary>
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
        /// Signatur der Daten (Base64).
        /// </summary>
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

        #endregion IProperties
    }
}
