/*
 * Stores a student's dictation answer as a FlowDocument, which is written to XML as a byte array.
 * The answer is scored by the share of lesson words written without error, rescaled so that only
 * results above 66 percent earn credit.
 */
using System;
using System.Windows.Documents;
using System.Xml.Serialization;
using Talsara.Services.Tools;

namespace TransferFormat.StudentSolutions
{
    [Serializable]
    public class DictationStudentSolution : StudentExerciseSolution
    {
        private FlowDocument m_oAnswer;

        private const int DICTATIONPERCENTFLOOR = 66;

        public DictationStudentSolution()
            : base()
        {
        }

        [XmlIgnore]
        public FlowDocument Answer
        {
            get
            {
                return m_oAnswer;
            }
            set
            {
                m_oAnswer = value;
            }
        }

        [XmlElement(Order = 1)]
        public byte[] AnswerForSerialization
        {
            get
            {
                // Each XML write converts the current document to bytes, and each read builds a
                // new FlowDocument through FlowDocumentServices.
                return FlowDocumentServices.FlowDocument2ByteArray(Answer);
            }
            set
            {
                Answer = FlowDocumentServices.ByteArray2FlowDocument(value);
            }
        }

        /// <summary>
        /// Bildet den Prozentsatz aus Fehlern und Lösungswörtern ab.
        /// </summary>
        /// <returns>Prozentzahl</returns>
        protected override double CalculatePercent()
        {
            double dPercentage = 0;
            // Without a positive word count and an error count, the raw percentage stays 0 and the
            // final result is 0.
            if (TotalLessonWords != null && TotalLessonWords > 0 && WrongAnswers != null)
            {
                dPercentage = (((int)TotalLessonWords - (int)WrongAnswers) * 100.0f) / (int)TotalLessonWords;

                if (dPercentage < 0)
                {
                    dPercentage = 0;
                }
            }

            // Example: 30 words with 3 errors give 90; minus 66 gives 24; 24 * 100 / 34 is about
            // 70.6. With no errors the result is 100. With 12 errors the raw 60 falls below the
            // floor and the result is 0.
            dPercentage -= DICTATIONPERCENTFLOOR;

            if (dPercentage < 0)
                dPercentage = 0;

            // Der Prozentsatz muss jetzt auf einen Wert zwischen 0 und 100 angepasst werden.
            dPercentage = (dPercentage*100.0d)/ (100.0d - DICTATIONPERCENTFLOOR);

            return dPercentage;
        }

    }
}
