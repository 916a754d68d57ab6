/*
 * Wraps one content package under a base directory and loads its code from the package's
 * ProgramFiles folder. GetContentInformations must run first. It scans that folder for an assembly
 * exposing an IInitializer, remembers that file and runs the initializer. It then reports the
 * title, version, demo flag and database version. Until the scan succeeds, CreateInstance and
 * CreateWindowInstance return default values. The constructor also hooks AssemblyResolve so that
 * dependencies of the package are looked up as DLLs in the same ProgramFiles folder.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using LiftTrainerContent.Interfaces;
using Talsara.Services.Tools;
using System.IO;

namespace LiftTrainerContent.Data
{
    public class LiftHomeContent
    {
        string m_strProgramFilesDir;
        string m_strAssemblyBaseDir;
        string m_strFullAssemblyName;
        string m_strContentTitle;
        int m_iContentVersion;
        string m_strApplicationBaseDir;
        bool m_bContentIsDemo;
        Assembly m_oContentAssembly;
        IInitializer m_oInitializer;

        /// <summary>
        /// Hooks AssemblyResolve on the current AppDomain so that later loads of package
        /// dependencies can be served from the base directory.
        /// </summary>
        public LiftHomeContent(string strAssemblyBaseDir, string strContentTitle, int iContentVersion, string strAppDir, bool bIsDemo)
        {
            m_strAssemblyBaseDir = strAssemblyBaseDir;
            m_strContentTitle = strContentTitle;
            m_iContentVersion = iContentVersion;
            m_strApplicationBaseDir = strAppDir;
            m_bContentIsDemo = bIsDemo;
            AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(CurrentDomain_AssemblyResolve);
        }

        public string BaseDirectory
        {
            get
            {
                return m_strAssemblyBaseDir;
            }
        }
        /// <summary>
        /// Loaded lazily from the file chosen in GetContentInformations. Before that call the path
        /// is null, and the property returns null.
        /// </summary>
        public Assembly Assembly
        {
            get
            {
                if (m_oContentAssembly == null && m_strFullAssemblyName != null)
                {
                    m_oContentAssembly = Assembly.LoadFile(m_strFullAssemblyName);
                }
                return m_oContentAssembly;
            }
        }

        /// <summary>
        /// Passes the base directory as the extension directory, together with the application and
        /// ProgramFiles paths; without a found initializer there is nothing to set up, so it
        /// reports success.
        /// </summary>
        public bool Init()
        {
            if (m_oInitializer != null)
                return m_oInitializer.Init(m_strAssemblyBaseDir, m_strApplicationBaseDir, m_strProgramFilesDir);
            else return true;
        }

        public ContentInformations GetContentInformations(string strModuleBaseDir)
        {

            //Inits die Klasse, wenn Verzeichnis und entsprechend Util Klasse im Content Deploy vorhanden


            if (m_oInitializer == null)
            {
                // Plain concatenation with no separator added, so strModuleBaseDir must end with
                // one: C:\Pkg\ gives C:\Pkg\ProgramFiles. The whole scan sits behind the null
                // check, so a found initializer is never searched for again, while a failed search
                // is repeated on the next call.
                m_strProgramFilesDir = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}ProgramFiles", strModuleBaseDir);
                if (Directory.Exists(m_strProgramFilesDir))
                {
                    // Files are tried in the order GetFiles returns them; the first that loads and
                    // yields an IInitializer wins and its path becomes the content assembly, while
                    // files that throw are skipped by the empty catch.
                    foreach (string strFile in Directory.GetFiles(m_strProgramFilesDir))
                    {
                        try
                        {
                            Assembly oAssembly = Assembly.LoadFile(strFile);
                            if (oAssembly != null)
                            {
                                IInitializer oInitializer = CompositeServices.CreateInstance<IInitializer>(oAssembly);
                                if (oInitializer != null)
                                {
                                    m_oInitializer = oInitializer;
                                    m_strFullAssemblyName = strFile;
                                    break;
                                }
                            }
                        }
                        catch { };
                    }
                }
                // Runs even when no initializer was found, in which case Init simply returns true.
                Init();
            }

            // The version is the constructor's integer as text, e.g. 3 becomes "3"; the database
            // version stays null when no initializer was found.
            ContentInformations oCI = new ContentInformations();
            if (m_oInitializer != null)
            {
                oCI.ContentDBVersion = m_oInitializer.GetDBVersion();
            }
            oCI.ContentTitle = m_strContentTitle;
            oCI.ContentVersion = m_iContentVersion.ToString();
            oCI.ContentIsDemo = m_bContentIsDemo;
            return oCI;
        }

        /// <summary>
        /// Returns default(I), which is null for reference types, until GetContentInformations has
        /// located the content assembly; after that, CompositeServices builds the instance from
        /// that assembly and receives oParams.
        /// </summary>
        public I CreateInstance<I>(params object[] oParams)
        {
            Assembly oAssembly = this.Assembly;
            if (oAssembly != null)
                return CompositeServices.CreateInstance<I>(oAssembly, oParams);
            else return default(I);
        }

        /// <summary>
        /// Creates the window like CreateInstance, then sets its owner and gives it a frozen copy
        /// of the owner's icon. Freezing makes the copy unmodifiable and usable across WPF threads.
        /// oOwner and its Icon must be non-null, because both are dereferenced.
        /// </summary>
        public I CreateWindowInstance<I>(Window oOwner, params object[] oParams) where I : IWindowable
        {
            Assembly oAssembly = this.Assembly;
            if (oAssembly != null)
            {
                IWindowable oWindow = (IWindowable)CompositeServices.CreateInstance<I>(oAssembly, oParams);
                oWindow.Owner = oOwner;
                oWindow.Icon = oOwner.Icon.Clone();
                oWindow.Icon.Freeze();
                return (I)oWindow;
            }
            else return default(I);
        }

        /// <summary>
        /// Passes straight through to ContentSettings, so all LiftHomeContent instances share one
        /// packet.
        /// </summary>
        public TransferFormat.LicenceExport.HomeLicencePacket HomeLicencePacket
        {
            get { return LiftTrainerContent.Data.ContentSettings.HomeLicencePacket; }
            set { LiftTrainerContent.Data.ContentSettings.HomeLicencePacket = value; }
        }

        public FactoryHandlerBase DynamicFactoryHandler
        {
            get { return LiftTrainerContent.Data.ContentSettings.DynamicFactoryHandler; }
        }

        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string strFileToLoad = string.Format("{0}ProgramFiles\\{1}.dll", m_strAssemblyBaseDir, args.Name.Split(',').First());
            if (File.Exists(strFileToLoad))
            {
                Assembly oAsm = Assembly.LoadFile(strFileToLoad);
                return oAsm;
            }
            else return null;
        }
    }
}
