/*
 * Holds the texts of one vocabulary entry for a synonym exercise: the exercise translations, all
 * possible translations, a translation string and the Exemplum list. Each property raises
 * PropertyChanged only when a new value differs from the stored one, and the XmlElement orders fix
 * the sequence in which XmlSerializer writes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TransferFormat.StaticDynamicExercises.Objects
{
    [Serializable]
    public class LearningVocablesSynonymElement : INotifyPropertyChanged
    {
        private List<string> m_oExerciseTranslations;
        private List<string> m_oAllPossibleTranslations;
        private string m_strTranslationsString;
        private List<string> m_oExemplum;

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region INotifyPropertyChanged Helpers

        /// <summary>
        /// Raises the event for the named property only if a handler is attached; callers pass the
        /// property's own name.
        /// </summary>
        protected void OnPropertyChanged(string strObjectName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
        }

        #endregion

        #region Serializable Values

        /// <summary>
        /// With XmlElement on a list, each string is written as a repeated element of this name,
        /// with no wrapping element.
        /// </summary>
        [XmlElement(Order = 1)]
        public List<string> ExerciseTranslations
        {
            get { return m_oExerciseTranslations; }
            set
            {
                // Lists are compared by reference: changing items in the stored list or setting
                // the same list again raises nothing, while a new list with equal items does.
                if (m_oExerciseTranslations != value)
                {
                    m_oExerciseTranslations = value;
                    OnPropertyChanged("ExerciseTranslations");
                }
            }
        }


        [XmlElement(Order = 2)]
        public List<string> AllPossibleTranslations
        {
            get { return m_oAllPossibleTranslations; }
            set
            {
                if (m_oAllPossibleTranslations != value)
                {
                    m_oAllPossibleTranslations = value;
                    OnPropertyChanged("AllPossibleTranslations");
                }
            }
        }

        [XmlElement(Order = 3)]
        public string TranslationsString
        {
            get { return m_strTranslationsString; }
            set
            {
                // Strings compare by value here, so setting equal text raises no notification.
                if (m_strTranslationsString != value)
                {
                    m_strTranslationsString = value;
                    OnPropertyChanged("TranslationsString");
                }
            }
        }

        [XmlElement(Order = 4)]
        public List<string> Exemplum
        {
            get { return m_oExemplum; }
            set
            {
                if (m_oExemplum != value)
                {
                    m_oExemplum = value;
                    OnPropertyChanged("Exemplum");
                }
            }
        }

        #endregion
    }
}
