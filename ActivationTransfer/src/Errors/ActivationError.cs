using System;

namespace ActivationTransfer.Errors
{
    /// <summary>
    /// Fehler einer Aktivierung mit Fehlerart und Meldung für den Anwender.
    /// </summary>
    [Serializable]
    public class ActivationError
    {
        #region IVariables

        private ErrorType m_oErrorType;
        private string m_strMessage;

        #endregion IVariables

        #region CCtor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="oErrorType">Fehlerart.</param>
        /// <param name="strMessage">Meldung.</param>
        public ActivationError(ErrorType oErrorType, string strMessage)
        {
            m_oErrorType = oErrorType;
            m_strMessage = strMessage;
        }

        #endregion CCtor

        #region IProperties

        /// <summary>
        /// Fehlerart.
        /// </summary>
        public ErrorType ErrorType
        {
            get
            {
                return m_oErrorType;
            }
        }

        /// <summary>
        /// Meldung für den Anwender.
        /// </summary>
        public string Message
        {
            get
            {
                return m_strMessage;
            }
        }

        #endregion IProperties
    }
}
