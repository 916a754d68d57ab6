/*
 * Pairs a student tool with an enabled flag and a display description, raises PropertyChanged on
 * every set and writes the three values to XML in the given order. Equality and hashing use only
 * the tool. Two entries for the same tool with different flags or descriptions therefore count as
 * equal, for example in List.Contains or a hash set.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace TransferFormat
{
    [Serializable]
    public class StudentToolEnabling : INotifyPropertyChanged
    {

        StudentTool m_eTool;
        bool m_bIsEnabled;
        string m_strDescription;

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string strObjectName)
        {
            PropertyChangedEventHandler oEventHandler = this.PropertyChanged;
            if (oEventHandler != null)
            {
                oEventHandler(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

        public StudentToolEnabling()
            : base()
        {

        }

        /// <summary>
        /// Gets the description for the tool from StudentToolUtilities, then delegates to the
        /// three-argument constructor.
        /// </summary>
        public StudentToolEnabling(StudentTool eTool, bool bIsEnabled) : this(eTool, StudentToolUtilities.GetStudentToolDescription(eTool), bIsEnabled)
        {

        }

        public StudentToolEnabling(StudentTool eTool, String strDescription, bool bIsEnabled)
        {
            m_eTool = eTool;
            m_strDescription = strDescription;
            m_bIsEnabled = bIsEnabled;
        }

         [XmlElement(Order = 1)]
        public StudentTool Tool
        {
            get
            {
                return m_eTool;
            }
            set
            {
                m_eTool = value;
                OnPropertyChanged("Tool");
            }
        }

        [XmlElement(Order = 2)]
        public Boolean IsEnabled
        {
            get
            {
                return m_bIsEnabled;
            }
            // Notifies even when the value is unchanged.
            set
            {
                m_bIsEnabled = value;
                OnPropertyChanged("IsEnabled");
            }
        }

        [XmlElement(Order = 3)]
        public String Description
        {
            get
            {
                return m_strDescription;
            }
            set
            {
                m_strDescription = value;
                OnPropertyChanged("Description");
            }
        }

        [XmlIgnore]
        public String ToolImageName
        {
            get
            {
                // Built from the enum value's name, so a value named X gives "XIcon.png". Renaming
                // an enum member changes the image name it expects. The value is not serialized.
                return String.Format("{0}Icon.png", m_eTool.ToString());
            }
        }

        public override bool Equals(object obj)
        {
            StudentToolEnabling oOtherSTE = obj as StudentToolEnabling;
            if (oOtherSTE != null)
            {
                return oOtherSTE.Tool.Equals(this.Tool);
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Hashes the tool alone, matching Equals.
            return m_eTool.GetHashCode();
        }


        internal StudentToolEnabling Copy()
        {
            StudentToolEnabling oCopy = new StudentToolEnabling();
            // Fields are copied directly, so the copy raises no notification and starts with no
            // event subscribers.
            oCopy.m_eTool = m_eTool;
            oCopy.m_bIsEnabled = m_bIsEnabled;
            oCopy.m_strDescription = m_strDescription;
            return oCopy;
        }
    }
}
