using System;
using ActivationTransfer.Errors;

namespace ActivationTransfer
{
    /// <summary>
    /// Antwort des Aktivierungsservers: die signierte Aktivierung oder ein Fehler.
    /// </summary>
    [Serializable]
    public class ActivationResult
    {
        #region IVariables

        private ActivationError m_oError;
        private string m_strMessage;
        private SignedActivationObject m_oActivation;

        #endregion IVariables

        #region CCtor

        /// <summary>
        /// Constructor.
        /// Fehlgeschlagene Aktivierung.
        /// </summary>
        /// <param name="oError">Fehler.</param>
        public ActivationResult(ActivationError oError)
        {
            m_oError = oError;
        }

        #endregion CCtor

        #region IProperties

        /// <summary>
        /// true, wenn die Aktivierung fehlgeschlagen ist.
        /// </summary>
        public bool IsFailed
        {
            get
            {
                return m_oError != null;
            }
        }

        /// <summary>
        /// Fehler der Aktivierung.
        /// </summary>
        public ActivationError Error
        {
            get
            {
                return m_oError;
            }
        }

        /// <summary>
        /// Meldung für den Anwender, im Fehlerfall die des Fehlers.
        /// </summary>
        public string Message
        {
            get
            {
                return m_oError != null ? m_oError.Message : m_strMessage;
            }
        }

        /// <summary>
        /// Die signierte Aktivierung.
        /// </summary>
        public SignedActivationObject Activation
        {
            get
            {
                return m_oActivation;
            }
        }

        #endregion IProperties
    }
}
