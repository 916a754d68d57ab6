using System;
using System.Collections.Generic;

namespace ActivationTransfer
{
    /// <summary>
    /// Anfrage einer Reaktivierung, wenn die Anzahl der Aktivierungen ausgeschöpft ist.
    /// </summary>
    [Serializable]
    public class ReactivationRequest
    {
        #region IVariables

        private List<string> m_aProductIDs;
        private string m_strActivationCode;
        private HardwareInformation m_oHardwareInformation;
        private string m_strEmail;

        #endregion IVariables

        #region CCtor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="aProductIDs">Akzeptierte Produkt-IDs.</param>
        /// <param name="strActivationCode">Aktivierungscode.</param>
        /// <param name="oHardwareInformation">Aktuelle Hardware.</param>
        /// <param name="strEmail">E-Mail-Adresse des Anwenders.</param>
        public ReactivationRequest(List<string> aProductIDs, string strActivationCode, HardwareInformation oHardwareInformation, string strEmail)
        {
            m_aProductIDs = aProductIDs;
            m_strActivationCode = strActivationCode;
            m_oHardwareInformation = oHardwareInformation;
            m_strEmail = strEmail;
        }

        #endregion CCtor
    }
}
