namespace SharedElements {
    using System;

    /// <summary>
    /// Exception carrying a message intended for the user.
    /// </summary>
    public class UserInformationException : Exception {
        /// <summary>
        /// Message for the user
        /// </summary>
        private string m_strUserMessage;

        /// <summary>
        /// Initializes a new instance of the <see cref="UserInformationException"/> class.
        /// </summary>
        /// <param name="strUserMessage">Message for the user</param>
        public UserInformationException(string strUserMessage) : this(strUserMessage, null) {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserInformationException"/> class.
        /// </summary>
        /// <param name="strUserMessage">Message for the user</param>
        /// <param name="oInnerException">The inner exception, its message becomes the exception message</param>
        public UserInformationException(string strUserMessage, Exception oInnerException)
            : base(oInnerException != null ? oInnerException.Message : "", oInnerException) {
            // Message is the inner exception's message, or empty without one. The text for the
            // user lives only in UserMessage and never appears in Message.
            this.m_strUserMessage = strUserMessage;
        }

        /// <summary>
        /// Gets the message for the user.
        /// </summary>
        public string UserMessage {
            get {
                return this.m_strUserMessage;
            }
        }
    }
}
