/*
 * Holds the data for one page of an inflection exercise: a question, an infinitive, a work
 * instruction and a FlectionFolderMatrix. The class is marked serializable, and its four
 * properties are written as XML elements. Each setter stores a value and raises PropertyChanged
 * only when the new value differs from the current one, so listeners such as data bindings are
 * notified only of real changes.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using TransferFormat.DynamicExercises;

namespace TransferFormat.StaticDynamicExercises.Objects
{
    [Serializable()]
    public class InflectTimeExercisePage : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Элементы

        /// <summary>
        /// Starts as null; OnPropertyChanged checks for null first, so a change with no subscribers
        /// raises nothing.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = null;
        #endregion

        #region Private field
        private string m_strQuestion;
        private string m_strInfinitiv;
        private string m_strWorkInstruction;
        private FlectionFolderMatrix m_oFlectionFolderMatrix;
        #endregion

        #region Свойства
        /// <summary>
        /// The Order values fix the XML element sequence as Question, Infinitiv, WorkInstruction,
        /// Matrix, so reordering them changes the serialized layout.
        /// </summary>
        [XmlElement(Order = 1)]
        public string Question
        {
            get { return this.m_strQuestion; }
            set
            {
                // String inequality compares contents, so assigning an equal string stores nothing
                // and fires no event.
                if (this.m_strQuestion != value)
                {
                    this.m_strQuestion = value;
                    this.OnPropertyChanged("Question");
                }
            }
        }

        [XmlElement(Order = 2)]
        public string Infinitiv
        {
            get { return this.m_strInfinitiv; }
            set
            {
                if (this.m_strInfinitiv != value)
                {
                    this.m_strInfinitiv = value;
                    this.OnPropertyChanged("Infinitiv");
                }
            }
        }

        [XmlElement(Order = 3)]
        public string WorkInstruction
        {
            get { return this.m_strWorkInstruction; }
            set
            {
                if (this.m_strWorkInstruction != value)
                {
                    this.m_strWorkInstruction = value;
                    this.OnPropertyChanged("WorkInstruction");
                }
            }
        }

        [XmlElement(Order = 4)]
        public FlectionFolderMatrix Matrix
        {
            get { return this.m_oFlectionFolderMatrix; }
            set
            {
                // The Matrix property is compared with != before the store, so assigning the value
                // it already holds raises no notification.
                if (this.m_oFlectionFolderMatrix != value)
                {
                    this.m_oFlectionFolderMatrix = value;
                    this.OnPropertyChanged("Matrix");
                }
            }
        }

        #endregion


        #region Методы
        #region Public
        /// <summary>
        /// A public parameterless constructor lets XmlSerializer create the page when reading XML;
        /// all fields stay null until they are set.
        /// </summary>
        public InflectTimeExercisePage()
        { 
        }
        #endregion //End of Public
        #region Internal
        #endregion //End Of Internal
        #region Protected
        /// <summary>
        /// The name passed must match the property's own name exactly, or bound listeners will not
        /// match the notification to that property.
        /// </summary>
        protected void OnPropertyChanged(string strObjectName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }
        #endregion //End Of Protected
        #region Private
        #endregion //End of Private

        #endregion //End of Методы
    }
}
