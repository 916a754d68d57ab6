using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TransferFormat.SeriesConfiguration
{
    /// <summary>
    /// Klasse mit Daten für ein Arbeitsblatt Nummer zur Serie
    /// </summary>
    [Serializable]
    public class Workbook : INotifyPropertyChanged
    {
        #region PropertyChangedEventHandler

        /// <summary>
        /// wenn sich eines der Objekte hier ändert dann wird ein PropertyChanged-Event feuern
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        
        #endregion

        /// <summary>
        /// Standardkonstruktur zur Instanzierung der Workbook-Klasse
        /// </summary>
        public Workbook()
        {
        }

        /// <summary>
        /// int-Wert des Arbeitsblatts 
        /// </summary>
        private int m_iNumber;
        /// <value>
        /// int-Wert des Arbeitsblatts 
        /// </value>
        [XmlElement(Order = 1)]
        public int Number
        {
            // The event is raised on every assignment, even when the value is unchanged.
            set
            {
                m_iNumber = value;
                OnPropertyChanged("Number");
            }
            get { return m_iNumber; }
        }

        /// <summary>
        /// string-Wert des Titels des Arbeitsblatts
        /// </summary>
        private string m_strTitle;
        /// <value>
        /// string-Wert des Titels des Arbeitsblatts
        /// </value>
        [XmlElement(Order = 2)]
        public string Title
        {
            set
            {
                m_strTitle = value;
                OnPropertyChanged("Title");
            }
            get { return m_strTitle; }
        }
                
        /// <summary>
        /// int-Wert der ersten Lektion des Arbeitsblatts
        /// </summary>
        private int m_iFirstLesson;
        /// <value>
        /// int-Wert der ersten Lektion des Arbeitsblatts
        /// </value>
        [XmlElement(Order = 3)]
        public int FirstLesson
        {
            set
            {
                m_iFirstLesson = value;
                OnPropertyChanged("FirstLesson");
            }
            get { return m_iFirstLesson; }
        }
                
        /// <summary>
        /// int-Wert der letzten Lektion des Arbeitsblatts
        /// </summary>
        private int m_iLastLesson;
        /// <value>
        /// int-Wert der letzten Lektion des Arbeitsblatts
        /// </value>
        [XmlElement(Order = 4)]
        public int LastLesson
        {
            // Nothing here enforces LastLesson >= FirstLesson.
            set
            {
                m_iLastLesson = value;
                OnPropertyChanged("LastLesson");
            }
            get { return m_iLastLesson; }
        }

        #region protected Methods

        /// <summary>
        /// feuert das Event PropertyChanged (wenn der handler dazu registriert ist)
        /// </summary>
        /// <param name="strObjectName">string-Wert des betroffenen Objektes welches Event auslöst</param>
        protected void OnPropertyChanged(string strObjectName)
        {
            // With no subscribers the event field is null, and calling it without this check would
            // throw.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

        #endregion
    }
}
