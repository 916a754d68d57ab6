using System;
using System.ComponentModel;
using System.Threading;
using System.Xml.Serialization;

namespace TransferFormat.DynamicExercises
{
    /// <summary>
    /// Serialized only by XmlSerializer and binary formatting; unlike Exercise2Guid there is no
    /// DataContract.
    /// </summary>
    [Serializable]
    public class FlectionFolderMatrixElement : INotifyPropertyChanged
    {
        [NonSerialized]
        private PropertyChangedEventHandler m_eventPropertyChanged;
        #region public Properties
        #region automatisch implementierte Properties
        private string m_strValue;
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        [XmlElement(Order = 1)]
        public string Value
        {
            get { return m_strValue; }
            set
            {
                // Notifies only on a real change, so repeated assignments of the same value stay
                // silent.
                if (m_strValue != value)
                {
                    m_strValue = value;
                    OnPropertyChanged("Value");
                }
            }
        }

        private bool m_bIsLearnValue;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is learn value.
        /// </summary>
        /// <value><c>true</c> if this instance is learn value; otherwise, <c>false</c>.</value>
        [XmlElement(Order = 2)]
        public bool IsLearnValue
        {
            get { return m_bIsLearnValue; }
            set
            {
                if (m_bIsLearnValue != value)
                {
                    m_bIsLearnValue = value;
                    OnPropertyChanged("IsLearnValue");
                }
            }
        }

        private bool m_bExists;
        /// <summary>
        /// Gets or sets a value indicating whether this instance is exists.
        /// </summary>
        /// <value><c>true</c> if this instance is exists; otherwise, <c>false</c>.</value>
        [XmlElement(Order = 3)]
        public bool Exists
        {
            get { return m_bExists; }
            set
            {
                if (m_bExists != value)
                {
                    m_bExists = value;
                    OnPropertyChanged("Exists");
                }
            }
        }

        private bool m_bShowValue;

        /// <summary>
        /// Gets or sets a value indicating whether [show value].
        /// </summary>
        /// <value><c>true</c> if [show value]; otherwise, <c>false</c>.</value>
        [XmlElement(Order = 4)]
        public bool ShowValue
        {
            get { return m_bShowValue; }
            set
            {
                if (m_bShowValue != value)
                {
                    m_bShowValue = value;
                    OnPropertyChanged("ShowValue");
                }
            }
        }



        #endregion
        #endregion
        #region public events
        #region INotifyPropertyChanged Member
        /// <summary>
        /// Occurs when a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free subscribe: retry until CompareExchange confirms that no other thread
                // replaced the delegate between read and write.
                PropertyChangedEventHandler oHandler = m_eventPropertyChanged;
                PropertyChangedEventHandler oExpected;
                do
                {
                    oExpected = oHandler;
                    PropertyChangedEventHandler oNewValue = (PropertyChangedEventHandler)Delegate.Combine(oExpected, value);
                    oHandler = Interlocked.CompareExchange(ref m_eventPropertyChanged, oNewValue, oExpected);
                } while (oHandler != oExpected);
            }
            remove
            {
                // Lock-free unsubscribe, same retry loop; removing a handler that was never added
                // leaves the list unchanged.
                PropertyChangedEventHandler oHandler = m_eventPropertyChanged;
                PropertyChangedEventHandler oExpected;
                do
                {
                    oExpected = oHandler;
                    PropertyChangedEventHandler oNewValue = (PropertyChangedEventHandler)Delegate.Remove(oExpected, value);
                    oHandler = Interlocked.CompareExchange(ref m_eventPropertyChanged, oNewValue, oExpected);
                } while (oHandler != oExpected);
            }
        }
        #endregion
        #endregion



        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="FlectionFolderMatrixElement"/> class.
        /// </summary>
        public FlectionFolderMatrixElement()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FlectionFolderMatrixElement"/> class.
        /// </summary>
        /// <param name="strValue">The value.</param>
        /// <param name="bIsLearnValue">if set to <c>true</c> [b is learn value].</param>
        /// <param name="bShowValue">if set to <c>true</c> [show value].</param>
        /// <param name="bExists">if set to <c>true</c> [b exists].</param>
        public FlectionFolderMatrixElement(string strValue, bool bIsLearnValue, bool bShowValue, bool bExists)
        {
            // Fields are set directly, so constructing an element raises no PropertyChanged
            // events.
            m_strValue = strValue;
            m_bIsLearnValue = bIsLearnValue;
            m_bShowValue = bShowValue;
            m_bExists = bExists;
        }
        #endregion
        #region Events
        /// <summary>
        /// Löst das PropertyChanged-Ereignis aus.
        /// </summary>
        /// <param name="strObjectName">Der Name des geänderten Properties</param>
        protected void OnPropertyChanged(string strObjectName)
        {
            // Raises the event synchronously on the calling thread with the given property name.
            if (m_eventPropertyChanged != null)
            {
                m_eventPropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }
        #endregion

    }
}
