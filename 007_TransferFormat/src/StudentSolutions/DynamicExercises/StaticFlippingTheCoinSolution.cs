using System;
using System.Xml.Serialization;

namespace TransferFormat.StudentSolutions.DynamicExercises
{
    /// <summary>
    /// Diese Klasse kapselt eine Userlösung zu einer Übung mit Objektklasse 806
    /// </summary>
    [Serializable]
    public class StaticFlippingTheCoinSolution : DynamicTimeExerciseStudentSolution
    {
        private TextInputSolution[] m_aStudentAnswers;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public StaticFlippingTheCoinSolution()
        {

        }

        #region --- Properties ---
        /// <summary>
        /// Die Antworten auf die einzelnen Aufgaben.
        /// </summary>
        [XmlArray(Order = 1)]
        public TextInputSolution[] StudentAnswers
        {
            get
            {
                return m_aStudentAnswers;
            }
            set
            {
                // Compares references, so assigning a different array with equal contents still
                // raises the event.
                if (m_aStudentAnswers != value)
                {
                    m_aStudentAnswers = value;
                    OnPropertyChanged("StudentAnswers");
                }
            }
        }
        #endregion --- Properties ---
    }
}
