using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Threading;
using System.Xml.Serialization;
using log4net;

namespace TransferFormat
{
    /// <summary>
    /// Serialized both by DataContractSerializer through the DataMember attributes and by
    /// XmlSerializer, whose element order is fixed by the Order values on the properties.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Exercise2Guid : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing delegate for PropertyChanged; subscribers are added and removed lock-free
        /// through Interlocked.CompareExchange.
        /// </summary>
        private PropertyChangedEventHandler m_eventPropertyChanged;

        // automatisch implementierte Properties Start
        private string m_strLocalExercisePath;

        /// <summary>
        /// Gets or sets the local exercise path.
        /// </summary>
        /// <value>
        /// The local exercise path.
        /// </value>
        [DataMember, XmlElement(Order = 1)]
        public string LocalExercisePath
        {
            get { return m_strLocalExercisePath; }
            set
            {
                // Raises PropertyChanged only on a real change, so assigning the same string again
                // notifies nobody.
                if (m_strLocalExercisePath != value)
                {
                    m_strLocalExercisePath = value;
                    OnPropertyChanged("LocalExercisePath");
                }
            }
        }

        private string m_strGuid;
        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>
        /// The GUID.
        /// </value>
        [XmlElement(Order = 2), DataMember]
        public string Guid
        {
            get { return m_strGuid; }
            set
            {
                if (m_strGuid != value)
                {
                    m_strGuid = value;
                    OnPropertyChanged("Guid");
                }
            }
        }

        private string m_strLogicalExercisePath;
        /// <summary>
        /// Gets or sets the logical exercise path.
        /// </summary>
        /// <value>
        /// The logical exercise path.
        /// </value>
        [DataMember, XmlElement(Order = 3)]
        public string LogicalExercisePath
        {
            get { return m_strLogicalExercisePath; }
            set
            {
                if (m_strLogicalExercisePath != value)
                {
                    m_strLogicalExercisePath = value;
                    OnPropertyChanged("LogicalExercisePath");
                }
            }
        }

        private string m_strName;
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember, XmlElement(Order = 4)]
        public string Name
        {
            get { return m_strName; }
            set
            {
                if (m_strName != value)
                {
                    m_strName = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        private string m_strIdentifier;

        /// <summary>
        /// Gets or sets the ID.
        /// </summary>
        /// <value>
        /// The ID.
        /// </value>
        [DataMember, XmlElement(Order = 5)]
        public string Identifier
        {
            get { return m_strIdentifier; }
            set
            {
                if (m_strIdentifier != value)
                {
                    m_strIdentifier = value;
                    OnPropertyChanged("Identifier");
                }
            }
        }

        #region INotifyPropertyChanged Member
        /// <summary>
        /// Occurs when a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free subscribe: combine with the current delegate and publish only if no
                // other thread swapped it meanwhile; otherwise retry with the value
                // CompareExchange returned.
                var oHandler = m_eventPropertyChanged;
                PropertyChangedEventHandler oExpected;
                do
                {
                    oExpected = oHandler;
                    var oNewValue = (PropertyChangedEventHandler) Delegate.Combine(oExpected, value);
                    oHandler = Interlocked.CompareExchange(ref m_eventPropertyChanged, oNewValue, oExpected);
                } while (oHandler != oExpected);
            }
            remove
            {
                PropertyChangedEventHandler oHandler = m_eventPropertyChanged;
                PropertyChangedEventHandler oExpected;
                do
                {
                    oExpected = oHandler;
                    // Delegate.Remove returns the list unchanged when the handler is not
                    // subscribed, so the loop ends after one pass in that case.
                    var oNewValue = (PropertyChangedEventHandler) Delegate.Remove(oExpected, value);
                    oHandler = Interlocked.CompareExchange(ref m_eventPropertyChanged, oNewValue, oExpected);
                } while (oHandler != oExpected);
            }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Exercise2Guid"/> class.
        /// </summary>
        public Exercise2Guid()
        {
            
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Exercise2Guid"/> class.
        /// </summary>
        /// <param name="strLocalExercisePath">The local excercise path.</param>
        /// <param name="strGuid">The GUID.</param>
        /// <param name="strLogicalExercisePath">The logical excercise path.</param>
        /// <param name="strName">The name of the excercise</param>
        /// <param name="strID">The id.</param>
        public Exercise2Guid(string strLocalExercisePath, string strGuid, string strLogicalExercisePath, string strID, string strName)
        {
            // Writes the fields directly, so construction raises no PropertyChanged events.
            m_strLocalExercisePath = strLocalExercisePath;
            m_strGuid = strGuid;
            m_strLogicalExercisePath = strLogicalExercisePath;
            m_strIdentifier = strID;
            m_strName = strName;
        }

        /// <summary>
        /// Löst das PropertyChanged-Ereignis aus.
        /// </summary>
        /// <param name="strObjectName">Der Name des geänderten Properties</param>
        protected void OnPropertyChanged(string strObjectName)
        {
            // Reads the field twice; a handler removed on another thread between the check and the
            // call can leave a null delegate here.
            if (m_eventPropertyChanged != null)
            {
                m_eventPropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }
    }
}
