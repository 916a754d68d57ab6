/*
 * Gives shared access to the support report service through a lazily created instance. Each read
 * of SupportReportService builds a new client with user-name credentials taken from the class
 * constants.
 */
namespace SharedElements.Tools
{
    using SharedElements.SupportReportServiceReference;

    public class SharedServices
    {
        private const string SupportReportService_UserName = "SUPPORT_REPORT_USER";
        private const string SupportReportService_Pass = "SUPPORT_REPORT_PASSWORD";

        public SupportReportServiceClient SupportReportService
        {
            get
            {
                // A new client is created on every access, so callers own each instance and must
                // close it themselves.
                return new SupportReportServiceClient()
                {
                    ClientCredentials =
                    {
                        UserName =
                        {
                            UserName = SupportReportService_UserName,
                            Password = SupportReportService_Pass
                        }
                    }
                };
            }
        }

        #region Singleton

        static SharedServices() { }

        public SharedServices() { }

        private static SharedServices m_Instance = null;
        public static SharedServices Instance
        {
            get
            {
                // The instance is created on first access; the public constructor still lets
                // callers create separate instances.
                if (m_Instance == null)
                {
                    m_Instance = new SharedServices();
                }

                return m_Instance;
            }
        }

        #endregion Singleton

    }
}
