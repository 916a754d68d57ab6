/*
 * Holds a vocable and its translation as two strings, written as two ordered XML elements. Each
 * setter raises PropertyChanged only when the value actually changes. Strings are compared by
 * value, so assigning an equal string raises nothing.
 */
#region NameSpaces

using System;
using System.ComponentModel;
using System.Windows; 
using System.Windows.Interop;
using System.Xml.Serialization;

#endregion NameSpaces

namespace TransferFormat.StaticDynamicExercises.Objects
{
    [Serializable]
    public class AssignFour2FourElement : INotifyPropertyChanged
    {
        #region Variables

        private string m_strVocable;
        private string m_strTranslation;

        #endregion Variables

        #region Constructors

        /// <summary>
        /// XmlSerializer needs this parameterless constructor; both strings start null.
        /// </summary>
        public AssignFour2FourElement()
        {
        }

        /// <summary>
        /// Stores both strings as given without raising PropertyChanged, since nothing can be
        /// subscribed yet.
        /// </summary>
        public AssignFour2FourElement(string strVocable, string strTranslation)
        {
            this.m_strVocable = strVocable;
            this.m_strTranslation = strTranslation;
        }

        #endregion Constructors

        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        [XmlElement(Order = 1)]
        public string Vocable
        {
            get { return m_strVocable; }
            set {
                if (m_strVocable != value)
                {
                    m_strVocable = value;
                    OnPropertyChanged("Vocable");
                }
            }
        }

        [XmlElement(Order = 2)]
        public string Translation
        {
            get { return m_strTranslation; }
            set {
                if (m_strTranslation != value)
                {
                    m_strTranslation = value;
                    OnPropertyChanged("Translation");
                }
            }
        }

        #endregion Properties

        /// <summary>
        /// Raises the event with the given property name, or does nothing when there are no
        /// subscribers.
        /// </summary>
        protected void OnPropertyChanged(string strObjectName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }
    }
}
