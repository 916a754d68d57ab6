/*
 * Stores one pair for a memory exercise: a pair number and the two texts that belong together.
 * Each setter notifies PropertyChanged only when the value actually changes, and the XmlElement
 * orders fix the sequence in which XmlSerializer writes the three values.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TransferFormat.StaticDynamicExercises.Objects
{
    [Serializable]
    public class MemoryElement : INotifyPropertyChanged
    {
        private Int32 m_iPairNumber;
        private String m_strFirstPairElement;
        private String m_strSecondPairElement;

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region INotifyPropertyChanged Helpers
        
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string strObjectName)
        {
            if (this.PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
        }

        #endregion

        #region Serializable Values
        [XmlElement(Order = 1)]
        public Int32 PairNumber
        {
            get
            {
                return m_iPairNumber;
            }
            set
            {
                // Setting the current number again raises no event.
                if (m_iPairNumber != value)
                {
                    m_iPairNumber = value;
                    OnPropertyChanged("PairNumber");
                }
            }
        }

        [XmlElement(Order = 2)]
        public String FirstPairElement
        {
            get
            {
                return m_strFirstPairElement;
            }
            set
            {
                // String != compares contents, so only a different text, or a switch between null
                // and text, notifies.
                if (m_strFirstPairElement != value)
                {
                    m_strFirstPairElement = value;
                    OnPropertyChanged("FirstPairElement");
                }
            }
        }

        [XmlElement(Order = 3)]
        public String SecondPairElement
        {
            get
            {
                return m_strSecondPairElement;
            }
            set
            {
                if (m_strSecondPairElement != value)
                {
                    m_strSecondPairElement = value;
                    OnPropertyChanged("SecondPairElement");
                }
            }
        }
        #endregion
    }
}
