using System;

namespace LiftTrainerContent.Exceptions
{
    /// <summary>
    /// Exception, die eine Nutzerinformation enthält.
    /// Diese Exception sollte vom GUI abgefangen werden und als Message Text geboxt werden.
    /// </summary>
    public class UserInformationException : Exception
    {
        /// <summary>
        /// Stays DB_UNDEFINED_EXCEPTION (0) when a constructor without a type is used.
        /// </summary>
        private Errortype m_oErrortype;
        /// <summary>
        /// Konstruktor
        /// </summary>
        public UserInformationException()
        {
        }
        ///<exclude />
        public UserInformationException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="oType">Art des Fehlertyps</param>
        /// <param name="message">Meldungstext, der dem Nutzer angezeigt wird</param>
        public UserInformationException(Errortype oType, string message)
            : this(message)
        {
            // The message is passed on through the string constructor; only the type is set here.
            m_oErrortype = oType;
        }
        ///<exclude />
        public UserInformationException(string message, Exception inner)
            : base(message, inner)
        {
        }
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="oType">Art des Fehlertyps</param>
        /// <param name="message">Meldungstext, der dem Nutzer angezeigt wird</param>
        /// <param name="inner">interne Exception zur weitergabe an den Aufrufstack</param>
        public UserInformationException(Errortype oType, string message, Exception inner)
            : base(message, inner)
        {
            // The inner exception is kept so the original cause reaches the caller along with the
            // user text.
            m_oErrortype = oType;
        }

        /// <summary>
        /// Stellt den Errortyp zur Verfügung.
        /// </summary>
        public Errortype Errortype
        {
            get { return m_oErrortype; }
        }
    }
}
