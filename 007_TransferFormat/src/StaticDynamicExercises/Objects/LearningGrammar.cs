/*
 * Models a grammar exercise page with a question and an infinitive, plus a derived page that adds
 * a solution string. Every setter raises PropertyChanged only when the value changes. The derived
 * class reuses the base's protected OnPropertyChanged, so the base's subscribers also receive
 * Solution changes.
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
    /// <summary>
    /// The XmlInclude attributes tell XmlSerializer which derived page types may appear where
    /// LearningGrammarExercisePage is declared. Without them, a list of base pages could not hold
    /// and restore the derived kinds.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(LearningGrammarIntellegoExercisePage))]
    [XmlInclude(typeof(LearningGrammarFormoExercisePage))]
    public class LearningGrammarExercisePage : INotifyPropertyChanged
    {
        #region Variables

        private string m_strQuestion;
        private string m_strInfinitiv;

        #endregion Variables

        public event PropertyChangedEventHandler PropertyChanged;

        #region Properties

        [XmlElement(Order = 1)]
        public string Question
        {
            get { return m_strQuestion; }
            set { 
                if (m_strQuestion != value)
                {
                    m_strQuestion = value;
                    OnPropertyChanged("Question");
                }
            }
        }

        [XmlElement(Order = 2)]
        public string Infinitiv
        {
            get { return m_strInfinitiv; }
            set 
            { 
                if (m_strInfinitiv != value)
                {
                    m_strInfinitiv = value;
                    OnPropertyChanged("Infinitiv");
                }
            }
        }
        
        #endregion Properties

        /// <summary>
        /// Shared by the derived page through protected access; it does nothing when nothing is
        /// subscribed.
        /// </summary>
        protected void OnPropertyChanged(string strObjectName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }
    }

    /// <summary>
    /// Adds a solution string to the inherited question and infinitive and raises notifications
    /// through the same event.
    /// </summary>
    [Serializable]
    public class LearningGrammarFormoExercisePage : LearningGrammarExercisePage
    {
        #region Variables

        private string m_strSolution;
        
        #endregion Variables

        #region Properties

        [XmlElement(Order = 1)]
        public string Solution
        {
            get { return m_strSolution; }
            set
            {
                // Strings are compared by value, so assigning an equal solution raises no
                // notification.
                if (m_strSolution != value)
                {
                    m_strSolution = value;
                    OnPropertyChanged("Solution");
                }
            }
        }
        
        #endregion Properties
    }
}
