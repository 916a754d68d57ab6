/*
 * Value entry holding a stored text, a display text and a selection flag. Each setter raises
 * PropertyChanged only when the value actually changes. Text and DisplayText are written to XML,
 * while the selection is kept out of it. The one-argument constructor derives the display text
 * from the text, and Clone copies all three values into a new instance.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TransferFormat.DynamicExercises
{
    [Serializable]
    public class IntellegoCategorieValue : ICloneable, INotifyPropertyChanged
    {
        private string m_strText;
        private string m_strDisplayText;
        private bool m_bIsSelected;

        /// <summary>
        /// The event's backing field is excluded from binary serialization, so attached handlers
        /// are not serialized with the value.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        public IntellegoCategorieValue()
        {

        }
        public IntellegoCategorieValue(string strText)
        {
            Text = strText;
            // A null or empty text shows a fixed placeholder instead. For example, new
            // IntellegoCategorieValue("") has Text "" and DisplayText "- ohne -".
            if (string.IsNullOrEmpty(strText))
            {
                DisplayText = "- ohne -";
            }
            else
            {
                DisplayText = strText;
            }
        }
        /// <summary>
        /// The display text comes first and the stored text second, which is the reverse of the
        /// property order.
        /// </summary>
        public IntellegoCategorieValue(string strDisplayText,string strText)
        {
            DisplayText = strDisplayText;
            Text = strText;
        }

        [XmlElement(Order=1)]
        public string Text
        {
            get { return m_strText; }
            set { 
                if (m_strText != value)
                {
                    m_strText = value; 
                    OnPropertyChanged("Text");
                }
            }
        }

        [XmlElement(Order = 2)]
        public string DisplayText
        {
            get { return m_strDisplayText; }
            set { 
                if(m_strDisplayText != value){
                    m_strDisplayText = value; 
                    OnPropertyChanged("DisplayText");
                }
            }
        }

        [XmlIgnore]
        public bool IsSelected
        {
            get { return m_bIsSelected; }
            set { 
                if(m_bIsSelected != value)
                {
                    m_bIsSelected = value; 
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        protected void OnPropertyChanged(string strObjectName)
        {
            // Nothing is raised when no handler is attached.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }



        #region ICloneable Members

        public object Clone()
        {
            // The clone goes through the two-argument constructor, so DisplayText and Text are
            // copied as they are.
            return new IntellegoCategorieValue(DisplayText, Text) { IsSelected = IsSelected };
        }

        #endregion
    }
}
