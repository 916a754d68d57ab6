using System;
using System.Windows.Documents;
using System.Xml.Serialization;
using Talsara.Services.Tools;

namespace TransferFormat.StudentSolutions
{

    /// <summary>
    /// L&ouml;sungsobjekt f&uuml;r Freitexteingabefelder (FreeTextInputElement).
    /// </summary>
    [Serializable]
    public class FreeTextInputSolution : InputElementSolution
    {
        #region public Properties
        #region selbsgesetzte Properties
        /// <summary>
        /// FlowDocument is not XML-serializable; it travels as a byte array through
        /// AnswerForSerialization.
        /// </summary>
        private FlowDocument m_oAnswer;

        /// <summary>
        /// Die Antwort des Schülers.
        /// </summary>
        /// <value>Die Antwort des Schülers.</value>
        [XmlIgnore]
        public FlowDocument Answer
        {
            get { return m_oAnswer; }
            set { m_oAnswer = value; }
        }

        /// <summary>
        /// Die Antwort des Schülers für die Serialisierung.
        /// </summary>
        /// <value>Die Antwort des Schülers.</value>
        [XmlElement(Order = 1)]
        public byte[] AnswerForSerialization
        {
            // Converts on every read, so each access to the serialized form re-encodes the whole
            // document.
            get
            {

                return FlowDocumentServices.FlowDocument2ByteArray(m_oAnswer);
            }
            set
            {
                // Deserialization replaces the document with a fresh instance built from the
                // bytes.
                m_oAnswer = FlowDocumentServices.ByteArray2FlowDocument(value);
            }
        }
        #endregion
        #endregion
        #region public Constructors
        /// <summary>
        /// Standardkonstruktor. Bitte nicht direkt verwenden!
        /// </summary>
        public FreeTextInputSolution()
        {
        }

        /// <summary>
        /// Erzeugt eine neue L&ouml;sung.
        /// </summary>
        /// <param name="strInputElementID">ID des Eingabeelements.</param>
        /// <param name="oAnswer">Die Antwort des Schülers.</param>
        public FreeTextInputSolution(string strInputElementID, FlowDocument oAnswer)
            : base(strInputElementID)
        {
            m_oAnswer = oAnswer;
        }
        #endregion
    }
}
