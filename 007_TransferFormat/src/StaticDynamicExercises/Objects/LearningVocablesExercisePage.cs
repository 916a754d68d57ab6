/*
 * Holds one page of a vocable-learning exercise. The persisted content is the vocable, the forms
 * text, synonyms, foreign words and a resource name, written to XML in attribute order; runtime
 * progress is kept out of the XML by XmlIgnore. The content setters compare before assigning and
 * raise PropertyChanged only on a change. The progress members are plain auto-properties that
 * raise nothing.
 */
using System;
using System.Collections.Generic;
using TransferFormat.ContentType;
using System.Xml.Serialization;
using System.ComponentModel;

namespace TransferFormat.StaticDynamicExercises.Objects
{
    /// <summary>
    /// LO-3000
    /// </summary>
    [Serializable]
    public class LearningVocablesExercisePage : INotifyPropertyChanged
    {
        public LearningVocablesExercisePage()
        {
            // Only these two progress lists start non-null; Synonyms and ForeignWords stay null
            // until assigned. These lists are not in the XML, so a deserialized page has the empty
            // lists created here.
            AnsweredTranslations = new List<int>();
            UsedLaterTranslations = new List<int>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string strObjectName)
        {
            // Copying the event to a local first means a handler removed between the null check
            // and the call cannot cause a null reference.
            PropertyChangedEventHandler oEventHandler = PropertyChanged;
            if (oEventHandler != null)
            {
                oEventHandler(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

        private string m_strVocable;
        [XmlElement(Order = 1)]
        public string Vocable
        {
            get
            {
                return m_strVocable;
            }
            set
            {
                // Strings compare by value, so assigning equal text raises no notification.
                if (m_strVocable != value)
                {
                    m_strVocable = value;
                    OnPropertyChanged("Vocable");
                }
            }
        }

        private string m_strFormsCave;
        [XmlElement(Order = 2)]
        public string FormsCave
        {
            get
            {
                return m_strFormsCave;
            }
            set
            {
                if (m_strFormsCave != value)
                {
                    m_strFormsCave = value;
                    OnPropertyChanged("FormsCave");
                }
            }
        }

        private List<LearningVocablesSynonymElement> m_oSynonyms;
        [XmlElement(Order = 3)]
        public List<LearningVocablesSynonymElement> Synonyms
        {
            get
            {
                return m_oSynonyms;
            }
            set
            {
                // For the lists this is a reference comparison. Assigning the same list instance
                // raises nothing, and adding to or removing from a list never raises a
                // notification here.
                if (m_oSynonyms != value)
                {
                    m_oSynonyms = value;
                    OnPropertyChanged("Synonyms");
                }
            }
        }

        private List<string> m_oForeignWords;
        [XmlElement(Order = 4)]
        public List<string> ForeignWords
        {
            get
            {
                return m_oForeignWords;
            }
            set
            {
                if (m_oForeignWords != value)
                {
                    m_oForeignWords = value;
                    OnPropertyChanged("ForeignWords");
                }
            }
        }

        private string m_strWaveNumberResource;
        [XmlElement(Order = 5)]
        public string WaveNumberResource
        {
            get
            {
                return m_strWaveNumberResource;
            }
            set
            {
                if (m_strWaveNumberResource != value)
                {
                    m_strWaveNumberResource = value;
                    OnPropertyChanged("WaveNumberResource");
                }
            }
        }

        /// <summary>
        /// Flag der angibt ob die Seite eine Wiederholungsseite ist.
        /// </summary>
        [XmlIgnore]
        public bool IsRepeat
        {
            get;
            set;
        }

        /// <summary>
        /// Beinhaltet alle Wörter auf die falsch geantwortet wurde.
        /// </summary>
        [XmlIgnore]
        public List<int> AnsweredTranslations
        {
            get;
            set;
        }

        /// <summary>
        /// Beinhaltet alle Wörter die oft genug auf die Frage geantwortet wurde (drei mal richtig hintereinander).
        /// Wird verwendet um diese nicht erneut abzufragen.
        /// </summary>
        [XmlIgnore]
        public List<int> UsedLaterTranslations
        {
            get;
            set;
        }

        /// <summary>
        /// Anzahl aller falschen Übersetzungen, die beendet wurden.
        /// </summary>
        [XmlIgnore]
        public int WrongTranslations
        {
            // The counters are plain integers. Changes to them are not announced through
            // PropertyChanged.
            get;
            set;
        }

        /// <summary>
        /// Anzahl aller korrekten Übersetzungen, die beendet wurden.
        /// </summary>
        [XmlIgnore]
        public int CorrectTranslations
        {
            get;
            set;
        }

        /// <summary>
        /// Flag der angibt ob der Benutzer Hilfe in Anspruch genommen hat.
        /// </summary>
        [XmlIgnore]
        public bool UsedHelp
        {
            get;
            set;
        }
    }
}
