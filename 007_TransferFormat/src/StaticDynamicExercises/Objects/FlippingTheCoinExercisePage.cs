using System;
using System.ComponentModel;
using System.Xml.Serialization;
using TransferFormat.Tools;
using TransferFormat.AutoForm;
using TransferFormat.DynamicExercises;

namespace TransferFormat.StaticDynamicExercises.Objects
{
    /// <summary>
    /// A page within a flipping the coin page
    /// </summary>
    [Serializable]
    public class FlippingTheCoinExercisePage : INotifyPropertyChanged
    {
        /// <summary>
        /// The event is excluded from binary serialization so that listeners such as bound views
        /// are never written out with the page.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        #region Question / RiddleText

        /// <summary>
        /// <see cref="QuestionText"/>
        /// </summary>
        private String m_strQuestionText;

        /// <summary>
        /// Gets/sets the <see cref="QuestionText"/>
        /// </summary>
        [XmlElement(Order = 1)]
        public String QuestionText
        {
            get
            {
                return m_strQuestionText;
            }

            set
            {
                // Raising only on a real change avoids redundant notifications when a binding
                // writes back the same text; string comparison here is by value.
                if (m_strQuestionText != value)
                {
                    m_strQuestionText = value;
                    OnPropertyChanged("QuestionText");
                }
            }
        }

        #endregion

        #region Question / RiddleForm

        /// <summary>
        /// Is the <see cref="QuestionForm"/>
        /// </summary>
        private String m_strQuestionForm;

        /// <summary>
        /// Gets or sets the <see cref="QuestionForm"/>
        /// </summary>
        [XmlElement(Order = 2)]
        public String QuestionForm
        {
            get
            {
                return m_strQuestionForm;
            }

            set
            {
                // Same guard as for the question text: an identical form string raises no event.
                if (m_strQuestionForm != value)
                {
                    m_strQuestionForm = value;
                    OnPropertyChanged("QuestionForm");
                }
            }
        }

        #endregion

        #region Answer / WordText

        /// <summary>
        /// <see cref="AnswerText"/>
        /// </summary>
        private String m_strAnswerText;

        /// <summary>
        /// Gets/sets the <see cref="AnswerText"/>
        /// </summary>
        [XmlElement(Order = 3)]
        public String AnswerText
        {
            get
            {
                return m_strAnswerText;
            }

            set
            {
                if (m_strAnswerText != value)
                {
                    m_strAnswerText = value;
                    OnPropertyChanged("AnswerText");
                }
            }
        }

        #endregion

        #region Answer / WordForm

        /// <summary>
        /// Is the <see cref="AnswerForm"/>
        /// </summary>
        private String m_strAnswerForm;

        /// <summary>
        /// Gets or sets the <see cref="AnswerForm"/>
        /// </summary>
        [XmlElement(Order = 4)]
        public String AnswerForm
        {
            get
            {
                return m_strAnswerForm;
            }

            set
            {
                // Assigning the same answer form again leaves listeners unnotified.
                if (m_strAnswerForm != value)
                {
                    m_strAnswerForm = value;
                    OnPropertyChanged("AnswerForm");
                }
            }
        }

        #endregion

        #region CoinSide

        /// <summary>
        /// <see cref="CoinSide"/>
        /// </summary>
        private CoinSide? m_oCoinSide;

        /// <summary>
        /// Gets/sets the <see cref="CoinSide"/>
        /// </summary>
        [XmlElement(Order = 5)]
        public CoinSide? CoinSide
        {
            get
            {
                return m_oCoinSide;
            }

            // CoinSide is nullable, so null means no side has been chosen; the lifted comparison
            // treats null and a value as different and raises the event.
            set
            {
                if (m_oCoinSide != value)
                {
                    m_oCoinSide = value;
                    OnPropertyChanged("CoinSide");
                }
            }
        }

        #endregion

        /// <summary>
        /// This Method lets the object raise the INotifyPropertyChanged event
        /// </summary>
        /// <param name="strObjectName">name of the changed property</param>
        protected void OnPropertyChanged(string strObjectName)
        {
            // Copying to a local is not done, so a handler removed on another thread between the
            // check and the call could leave a null delegate; callers are expected on one thread.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }
    }
}
