/*
 * Describes one lesson by a number, name, title, image and colour, written as XML elements in that
 * order and observable through INotifyPropertyChanged. Image and Color are plain strings that this
 * type stores without interpreting them.
 */
#region Namespaces

using System;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Controls;

#endregion Namespaces

namespace TransferFormat.SeriesConfiguration
{
    [Serializable]        
    public class Lesson : INotifyPropertyChanged
    {
        #region Variables

        private int m_iNumber;
        private string m_strName;
        private string m_strTitle;
        private string m_strImage;
        private string m_strColor;

        #endregion Variables

        public event PropertyChangedEventHandler PropertyChanged;

        #region Constructors

        /// <summary>
        /// The only constructor; the strings start null and Number starts at 0 until they are
        /// assigned.
        /// </summary>
        public Lesson()
        {
        }

        #endregion Constructors

        #region Properties

        [XmlElement(Order = 1)]
        public int Number
        {
            get { return m_iNumber; }
            // Unlike the other notifying types, these setters raise PropertyChanged on every
            // assignment, even when the new value equals the old one, so listeners can receive
            // repeated notifications.
            set
            {
                m_iNumber = value;
                OnPropertyChanged("Number");
            }
        }

        [XmlElement(Order = 2)]
        public string Name
        {
            get { return m_strName; }
            set
            {
                m_strName = value;
                OnPropertyChanged("Name");
            }
        }

        [XmlElement(Order = 3)]
        public string Title
        {
            get { return m_strTitle; }
            set
            {
                m_strTitle = value;
                OnPropertyChanged("Title");
            }
        }

        [XmlElement(Order = 4)]
        public string Image
        {
            get { return m_strImage; }
            set
            {
                m_strImage = value;
                OnPropertyChanged("Image");
            }
        }

        [XmlElement(Order = 5)]
        public string Color
        {
            get { return m_strColor; }
            set
            {
                m_strColor = value;
                OnPropertyChanged("Color");
            }
        }

        #endregion Properties

        /// <summary>
        /// Raises the event with the given property name; the null check covers the case where
        /// nothing is subscribed.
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
