using System;
using System.Xml.Serialization;

namespace TransferFormat.StudentSolutions
{
    /// <summary>
    /// Diese Klasse bildet die Lösung eines Schülers für eine Übung mit Zeitvorgabe ab
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(DynamicExercises.StaticOneFromFourSolution))]
    [XmlInclude(typeof(DynamicExercises.StaticFlippingTheCoinSolution))]
    [XmlInclude(typeof(DynamicExercises.StaticInflectTimeSolution))]
    public class DynamicTimeExerciseStudentSolution : StudentContentTypeExerciseSolution
    {
        /// <summary>
        /// Seconds; setters raise PropertyChanged only on real change.
        /// </summary>
        private int m_oAvailableTimeInSecounds;
        private int m_iNeededTimeInSecounds;

        /// <summary>
        /// Konstruktor
        /// </summary>
        public DynamicTimeExerciseStudentSolution()
        {

        }

        #region --- Properties ---
        /// <summary>
        /// Gibt die verfügbare Zeit zum Lösen der Aufgabe in Sekunden an
        /// </summary>
        [XmlElement(Order = 1)]
        public int AvailableTimeInSecounds
        {
            get
            {
                return m_oAvailableTimeInSecounds;
            }
            set
            {
                if (m_oAvailableTimeInSecounds != value)
                {
                    m_oAvailableTimeInSecounds = value;
                    OnPropertyChanged("AvailableTimeInSecounds");
                }
            }
        }

        /// <summary>
        /// Gibt die Anzahl der vom User benutzten Sekunden an
        /// </summary>
        [XmlElement(Order = 2)]
        public int NeededTimeInSecounds
        {
            // Not checked against the available time; may exceed it.
            get
            {
                return m_iNeededTimeInSecounds;
            }
            set
            {
                if (m_iNeededTimeInSecounds != value)
                {
                    m_iNeededTimeInSecounds = value;
                    OnPropertyChanged("NeededTimeInSecounds");
                }
            }
        }
        #endregion --- Properties ---
    }
}
