/*
 * Plain data holder for one content package's title, version, revision, database version and demo
 * flag, each a read-write property over its own field with no checks.
 * LiftHomeContent.GetContentInformations fills the title, version, demo flag and database version,
 * and leaves the revision unset.
 */
namespace LiftTrainerContent.Data
{
    public class ContentInformations
    {
        private string m_strContentTitle;
        private string m_strContentVersion;
        private string m_strContentSVNRevision;
        private string m_strContentDBVersion;
        private bool m_bContentIsDemo;

        public string ContentTitle
        {
            get { return m_strContentTitle; }
            set { m_strContentTitle = value; }
        }

        public string ContentVersion
        {
            get { return m_strContentVersion; }
            set { m_strContentVersion = value; }
        }

        public string ContentSVNRevision
        {
            get { return m_strContentSVNRevision; }
            set { m_strContentSVNRevision = value; }
        }

        public string ContentDBVersion
        {
            get { return m_strContentDBVersion; }
            set { m_strContentDBVersion = value; }
        }

        public bool ContentIsDemo
        {
            get { return m_bContentIsDemo; }
            set { m_bContentIsDemo = value; }
        }
    }
}
