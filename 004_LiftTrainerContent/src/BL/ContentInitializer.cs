/*
 * Default IInitializer for content packages, reached through a single lazily created instance.
 * Init calls EnvironmentServices.DoCopy32Or64BitFiles on the program-files directory with the
 * "32Bit" and "64Bit" names. It then stores the extension and application directories in
 * ContentSettings, where the other content code reads them. GetDBVersion reports no database
 * version.
 */
using System.Windows;
using LiftTrainerContent.Interfaces;
using LiftTrainerContent.Data;
using log4net;
using System.Reflection;
using Talsara.Services.Tools;

namespace LiftTrainerContent.BL
{
    public class ContentInitializer : IInitializer
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private static ContentInitializer s_oInstance;

        protected ContentInitializer()
        { }
        /// <summary>
        /// Created on first read and returned unchanged after that; the constructor is protected,
        /// so code outside the class hierarchy obtains the object only here.
        /// </summary>
        public static ContentInitializer Instance
        {
            get
            {
                if (s_oInstance == null)
                {
                    s_oInstance = new ContentInitializer();
                }
                return s_oInstance;
            }
        }
        public virtual bool Init(string strExtensionDir, string strApplicationDir, string strProgramFilesDir)
        {
            EnvironmentServices.DoCopy32Or64BitFiles(strProgramFilesDir, "32Bit", "64Bit");

            ContentSettings.ExtensionBaseDir = strExtensionDir;
            ContentSettings.ApplicationBaseDir = strApplicationDir;

            return true;
        }
        /// <summary>
        /// Returns null, which LiftHomeContent.GetContentInformations copies unchanged into
        /// ContentDBVersion.
        /// </summary>
        public virtual string GetDBVersion()
        { 
            return null;
        }
    }
}
