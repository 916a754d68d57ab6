/*
 * Describes the machine an activation is tied to by its network card MAC addresses, motherboard
 * name and processor ID. The constructor stores the three values as given, and read-only
 * properties return them.
 */
using System;
using System.Collections.ObjectModel;

namespace ActivationTransfer
{
    /// <summary>
    /// Hardwaremerkmale des Rechners, an den eine Aktivierung gebunden ist.
    /// </summary>
    [Serializable]
    public class HardwareInformation
    {
        #region IVariables

        /// <summary>
        /// The caller's collection is kept, not copied, so later changes the caller makes to it
        /// show up here.
        /// </summary>
        private Collection<string> m_oMACAdresses;
        private string m_strBoardName;
        private string m_strProcessorID;

        #endregion IVariables

        #region CCtor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="oMACAdresses">MAC-Adressen der Netzwerkkarten.</param>
        /// <param name="strBoardName">Name des Motherboards.</param>
        /// <param name="strProcessorID">ID des ersten Prozessors.</param>
        public HardwareInformation(Collection<string> oMACAdresses, string strBoardName, string strProcessorID)
        {
            m_oMACAdresses = oMACAdresses;
            m_strBoardName = strBoardName;
            m_strProcessorID = strProcessorID;
        }

        #endregion CCtor

        #region IProperties

        /// <summary>
        /// Returns the stored Collection itself; since Collection&lt;string&gt; is mutable, callers
        /// can add or remove addresses through it.
        /// </summary>
        public Collection<string> MACAdresses
        {
            get
            {
                return m_oMACAdresses;
            }
        }

        public string BoardName
        {
            get
            {
                return m_strBoardName;
            }
        }

        public string ProcessorID
        {
            get
            {
                return m_strProcessorID;
            }
        }

        #endregion IProperties
    }
}
