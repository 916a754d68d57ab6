/*
 * Bundles the product IDs a reactivation may apply to, the hardware it is bound to and the
 * activation code, each exposed through a getter only.
 */
using System;
using System.Collections.Generic;

namespace ActivationTransfer
{
    /// <summary>
    /// Vom Aktivierungsserver signierter Reaktivierungsschlüssel.
    /// </summary>
    [Serializable]
    public class Reactivation
    {
        #region IVariables

        private List<string> m_aPossibleProductIDs;
        private HardwareInformation m_oHardwareInformation;
        private string m_strActivationCode;

        #endregion IVariables

        #region IProperties

        /// <summary>
        /// Returns the stored List itself, so callers that change it also change this object's IDs.
        /// </summary>
        public List<string> PossibleProductIDs
        {
            get
            {
                return m_aPossibleProductIDs;
            }
        }

        public HardwareInformation HardwareInformation
        {
            get
            {
                return m_oHardwareInformation;
            }
        }

        public string ActivationCode
        {
            get
            {
                return m_strActivationCode;
            }
        }

        #endregion IProperties
    }
}
