/*
 * Process-wide static store for content configuration: the extension and application base
 * directories, the factory handler, a database connection string and the home licence packet.
 * ContentInitializer.Init writes the two directories. LiftHomeContent reads and writes the licence
 * packet through these properties and exposes the factory handler read-only. Every value lasts for
 * the whole AppDomain and is null until something assigns it.
 */
using TransferFormat.LicenceExport;

namespace LiftTrainerContent.Data
{
    public static class ContentSettings
    {
        #region Member Variables

        private static string m_strExtensionBaseDir;
        private static string m_strApplicationBaseDir;
        private static FactoryHandlerBase m_oDynamicFactoryHandler;
        private static string m_strDBConnectionString;
        private static HomeLicencePacket m_oHomeLicencePacket;
        #endregion Member Variables

        public static string ExtensionBaseDir
        {
            get { return m_strExtensionBaseDir; }
            set { m_strExtensionBaseDir = value; }
        }
        public static string ApplicationBaseDir
        {
            get { return m_strApplicationBaseDir; }
            set { m_strApplicationBaseDir = value; }
        }
        public static FactoryHandlerBase DynamicFactoryHandler
        {
            get { return LiftTrainerContent.Data.ContentSettings.m_oDynamicFactoryHandler; }
            set { LiftTrainerContent.Data.ContentSettings.m_oDynamicFactoryHandler = value; }
        }
        public static string DBConnectionString
        {
            get { return LiftTrainerContent.Data.ContentSettings.m_strDBConnectionString; }
            set { LiftTrainerContent.Data.ContentSettings.m_strDBConnectionString = value; }
        }
        
        public static HomeLicencePacket HomeLicencePacket
        {
            get { return LiftTrainerContent.Data.ContentSettings.m_oHomeLicencePacket; }
            set { LiftTrainerContent.Data.ContentSettings.m_oHomeLicencePacket = value; }
        }
    }
}
