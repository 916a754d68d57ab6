/*
 * Holds four strings for an extension module: an ID, a name, a starter file extension and an
 * install directory. They are written as XML elements in that order. The type only stores the
 * values. Its setters assign without raising any change notification, and nothing here validates
 * or uses the values.
 */
#region NameSpaces

using System;
using System.Windows; 
using System.Windows.Interop;
using System.Xml.Serialization;

#endregion NameSpaces


namespace TransferFormat.Modules
{
    [Serializable]
    public class ExtensionModul
    {
        #region Variables

        private string m_strID;
        private string m_strName;
        private string m_strStarterFileExtension;
        private string m_strInstallDir; 
        
        #endregion Variables


        #region Constructors

        /// <summary>
        /// XmlSerializer requires this parameterless constructor; it creates the object empty and
        /// fills it through the setters.
        /// </summary>
        public ExtensionModul()
        {

        }

        /// <summary>
        /// Stores the arguments exactly as given, including null.
        /// </summary>
        public ExtensionModul(string strID, string strName, string strStarterFileExtension, string strInstallDir)
        {
            m_strID = strID;
            m_strName = strName;
            m_strStarterFileExtension = strStarterFileExtension;
            m_strInstallDir = strInstallDir;
        }
        #endregion Constructors


        #region Properties

        [XmlElement(Order = 0)]
        public string ID
        {
            get { return m_strID; }
            set
            {
                // The inequality check only skips a redundant assignment, and no event is raised
                // either way.
                if (m_strID != value)
                {
                    m_strID = value;
                }
            }
        }

        [XmlElement(Order = 1)]
        public string Name
        {
            get { return m_strName; }
            set
            {
                if (m_strName != value)
                {
                    m_strName = value;
                }
            }
        }

        [XmlElement(Order = 2)]
        public string StarterFileExtension
        {
            get { return m_strStarterFileExtension; }
            set
            {
                if (m_strStarterFileExtension != value)
                {
                    m_strStarterFileExtension = value;
                }
            }
        }

        [XmlElement(Order = 3)]
        public string InstallDir
        {
            get { return m_strInstallDir; }
            set
            {
                if (m_strInstallDir != value)
                {
                    m_strInstallDir = value;
                }
            }
        }

        #endregion Properties
    }
}
