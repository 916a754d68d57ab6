using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TransferFormat.StaticDynamicExercises.Objects
{
    /// <summary>
    /// Speichert die Daten einer Seite der Übung Eins-aus-Vier
    /// </summary>
    [Serializable]
    public class OneFromFourExercisePage : INotifyPropertyChanged
    {
        private String m_strQuestion;
        private String m_strCorrectAnswer;
        private String m_strWrongAnswer1;
        private String m_strWrongAnswer2;
        private String m_strWrongAnswer3;
        private String m_strWaveNumberResource;


        /// <summary>
        /// Bestimmt, ob die aktuelle Aufgabe eine Wiederholung ist, die wegen einer falschen Antwort automatisch angezeigt wurde.
        /// </summary>
        [XmlIgnore]
        public Boolean IsRepeat { get; set; }

        /// <summary>
        /// Temporärer Container für die zu wählenden Antworten
        /// </summary>
        [XmlIgnore]
        public String[] TempAnswers { get; set; }

        /// <summary>
        /// Temporärer Container, der die Position der richtigen Antwort im Container TempAnswers speichert
        /// </summary>
        [XmlIgnore]
        public Int32 CorrectAnswerPosition { get; set; }

        #region --- Öffentliche Eigenschaften ---

        /// <summary>
        /// Speichert die Frage der Seite als string
        /// </summary>
        [XmlElement(Order = 1)]
        public String Question
        {
            get
            {
                return m_strQuestion;
            }
            set
            {
                // Setters skip the event when the value is unchanged, avoiding redundant UI
                // refreshes.
                if (this.m_strQuestion != value)
                {
                    this.m_strQuestion = value;
                    OnPropertyChanged("Question");
                }
            }
        }

        /// <summary>
        /// Speichert die richtige Antwort der Seite als string
        /// </summary>
        [XmlElement(Order = 2)]
        public String CorrectAnswer
        {
            get
            {
                return m_strCorrectAnswer;
            }
            set
            {
                if (this.m_strCorrectAnswer != value)
                {
                    this.m_strCorrectAnswer = value;
                    OnPropertyChanged("CorrectAnswer");
                }
            }
        }

        /// <summary>
        /// Speichert die erste falsche Antwort der Seite als string
        /// </summary>
        [XmlElement(Order = 3)]
        public String WrongAnswer1
        {
            get
            {
                return m_strWrongAnswer1;
            }
            set
            {
                if (this.m_strWrongAnswer1 != value)
                {
                    this.m_strWrongAnswer1 = value;
                    OnPropertyChanged("WrongAnswer1");
                }
            }
        }

        /// <summary>
        /// Speichert die zweite falsche Antwort der Seite als string
        /// </summary>
        [XmlElement(Order = 4)]
        public String WrongAnswer2
        {
            get
            {
                return m_strWrongAnswer2;
            }
            set
            {
                if (this.m_strWrongAnswer2 != value)
                {
                    this.m_strWrongAnswer2 = value;
                    OnPropertyChanged("WrongAnswer2");
                }
            }
        }

        /// <summary>
        /// Speichert die dritte falsche Antwort der Seite als string
        /// </summary>
        [XmlElement(Order = 5)]
        public String WrongAnswer3
        {
            get
            {
                return m_strWrongAnswer3;
            }
            set
            {
                if (this.m_strWrongAnswer3 != value)
                {
                    this.m_strWrongAnswer3 = value;
                    OnPropertyChanged("WrongAnswer3");
                }
            }
        }

        /// <summary>
        /// Speichert den link zu der verwendeten wav datei
        /// </summary>
        [XmlElement(Order = 6)]
        public String WaveNumberResource
        {
            get
            {
                return m_strWaveNumberResource;
            }
            set
            {
                if (this.m_strWaveNumberResource != value)
                {
                    this.m_strWaveNumberResource = value;
                    OnPropertyChanged("WaveNumberResource");
                }
            }
        }
        #endregion --- Öffentliche Eigenschaften ---

        #region --- Events ---
        /// <summary>
        /// Tritt ein, wenn eine öffentliche Eigenschaft geändert wird.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = null;
        #endregion --- Events ---

        #region Private
        /// <summary>
        /// löst den PropertyChanged event aus
        /// </summary>
        protected void OnPropertyChanged(String strObjectName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }
        #endregion

    }
}
