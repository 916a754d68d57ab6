using System;
using System.Collections.ObjectModel;
using System.Windows.Documents;
using System.Xml.Serialization;
using Talsara.Services.Tools;

namespace TransferFormat.StudentSolutions
{
    /// <summary>
    /// This class represents cloze student solutions, which is evaluated by the application
    /// </summary>
    [Serializable]
    public class ClozeMarkStudentSolution : ClozeStudentSolution
    {
        #region Answer

        /// <summary>
        /// <see cref="Answer"/>
        /// </summary>
        private FlowDocument m_oAnswer;

        /// <summary>
        /// Gets or sets the answer
        /// </summary>
        [XmlIgnore]
        public FlowDocument Answer
        {
            // The answer is XmlIgnore because FlowDocument cannot be XML serialized; it is saved
            // through AnswerForSerialization.
            get
            {
                return m_oAnswer;
            }
            set
            {
                m_oAnswer = value;
            }
        }

        /// <summary>
        /// For serialization purpose only
        /// </summary>
        [XmlElement(Order = 1)]
        public byte[] AnswerForSerialization
        {
            get
            {
                // The document is converted on every read of this property, so each access during
                // serialization builds a new byte array.
                return FlowDocumentServices.FlowDocument2ByteArray(this.Answer); 
            }
            set
            {
                this.Answer = FlowDocumentServices.ByteArray2FlowDocument(value);
            }
        }
        #endregion

        #region MarkerResults

        /// <summary>
        /// <see cref="MarkerResults"/>
        /// </summary>
        private Collection<MarkerResult> m_oMarkerResults;

        /// <summary>
        /// Gets or sets the markerResults
        /// </summary>
        [XmlIgnore]
        public Collection<MarkerResult> MarkerResults
        {
            // Marker results are XmlIgnore, so they are never written to the XML and are null
            // after loading.
            get
            {
                return m_oMarkerResults;
            }
            set
            {
                m_oMarkerResults = value;
            }
        }
        #endregion
    }
}
