using System;
using System.Collections.Generic;

namespace ActivationTransfer
{
    /// <summary>
    /// Anfrage des Clients zur Aktivierung eines Codes (online oder per E-Mail).
    /// </summary>
    [Serializable]
    public class ActivationObject
    {
        #region IVariables

        private List<string> m_aProductIDs;
        private string m_strActivationCode;
        private HardwareInformation m_oHardwareInformation;

        #endregion IVariables

        #region CCtor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="aProductIDs">Akzeptierte Produkt-IDs.</param>
        /// <param name="strActivationCode">Aktivierungscode.</param>
        /// <param name="oHardwareInformation">Aktuelle Hardware.</param>
        public ActivationObject(List<string> aProductIDs, string strActivationCode, HardwareInformation oHardwareInformation)
        {
            m_aProductIDs = aProductIDs;
            m_strActivationCode = strActivationCode;
            m_oHardwareInformation = oHardwareInformation;
        }

        #endregion CCtor
    }
}
