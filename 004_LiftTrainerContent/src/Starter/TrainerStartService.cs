/*
 * Launches the separately installed main trainer for this content. Init configures log4net, shows
 * the splash screen and installs exception handling, and Close hides the splash screen again.
 * DoTrainerMainModulInstalledCheck looks up the main trainer's install directory in the registry.
 * If found, it writes a uniquely named start-action file to a temp folder and opens it through the
 * shell, so the program registered for that extension takes over. If not, it tells the user and
 * opens the online install location.
 */
using System;
using System.Windows;
using System.Reflection;
using TransferFormat;
using SharedElements;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;
using System.ComponentModel;
using System.Deployment.Application;
using LiftTrainerContent.Exceptions;
using log4net;

namespace LiftTrainerContent.Starter
{
    public class TrainerStartService
    {
        #region Member Variables

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Member Variables


        #region Public Methods

        #region Init und Close
        /// <summary>
        /// Each step has its own try/catch, so a missing splash image or a failure in exception
        /// setup is only logged and startup continues. log4net is configured first so that those
        /// failures can be logged. The returned splash screen is null when showing it failed.
        /// </summary>
        public static SplashScreen Init(string strExtentionID)
        {

            log4net.Config.XmlConfigurator.Configure();

            SplashScreen oSplashScreen = null;

            try
            {
                Assembly oAssembly = Assembly.GetExecutingAssembly();
                oSplashScreen = new SplashScreen(oAssembly, ".\\res\\images\\SplashScreen.png");
                // Show(false) keeps the splash screen open until the caller closes it, rather than
                // closing it automatically once the application has loaded.
                oSplashScreen.Show(false);
            }
            catch (Exception exc)
            {
                log.Warn("Fehler beim Öffnen des SplashScreens!", exc);
            }

            try
            {
                ExceptionService.InitExceptionHandling("LiftTrainer", strExtentionID, "TrainerContent.log");
            }
            catch (Exception exc)
            {
                log.Error("Fehler beim Initialisieren des Exception-Handlings!", exc);
            }

            return oSplashScreen;
        }

        /// <summary>
        /// Closes at once with a zero fade and accepts null, which Init returns when the splash
        /// screen could not be shown.
        /// </summary>
        public static void Close(SplashScreen oSplashScreen)
        {
            try
            {
                if (oSplashScreen != null)
                    oSplashScreen.Close(TimeSpan.Zero);
            }
            catch (Exception exc)
            {
                log.Warn("Fehler beim Schließen des SplashScreens!", exc);
            }
        }
        #endregion Init und Close

        static public void StartTrainerMainModul(string strContentBNs, string strContentTitle, string strTrainerStarterExtension, bool bIsDemo)
        {
            // The folder under %TEMP% is created on demand. Each start writes a new file there
            // named after the current tick count and the given extension, e.g.
            // Starter_638123456789012345.<extension>.
            string strTrainerStarterExtensionFolder = Environment.GetEnvironmentVariable("TEMP") + "\\Priderex\\LiftHomeContent";
            if (!Directory.Exists(strTrainerStarterExtensionFolder))
            {
                Directory.CreateDirectory(strTrainerStarterExtensionFolder);
            }
            long lTimestamp = DateTime.Now.Ticks;
            string strTrainerStarterExtensionFile = string.Format("{0}\\Starter_{1}.{2}", strTrainerStarterExtensionFolder, lTimestamp, strTrainerStarterExtension);
            string strException = null;
            try
            {
                strException = OpenTrainerModul(strTrainerStarterExtensionFile, strContentBNs, strContentTitle, strTrainerStarterExtension, bIsDemo);
            }
            catch (Exception exception)
            {
                log.Error("Beim Starten des Lift Trainers ist ein Fehler aufgetreten." + exception);
                strException = "Beim Starten des Lift Trainers ist ein Fehler aufgetreten.\r\n" + exception;
            }
            // Both failure paths end here: a message returned by OpenTrainerModul or the text of a
            // thrown exception is shown in an error box owned by the main window.
            if (!string.IsNullOrEmpty(strException))
            {
                MessageBox.Show(System.Windows.Application.Current.MainWindow, strException, "Fehler",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Saves the start action to the given file and opens the file through the shell. A user
        /// message is returned only for native error 1155. A failed save or any other
        /// Win32Exception yields null and no message. Other exceptions propagate to
        /// StartTrainerMainModul.
        /// </summary>
        private static string OpenTrainerModul(string strTempStartAction, string strContentBNs, string strContentTitle, string strTrainerStarterExtension, bool bIsDemo)
        {
            TrainerStartAction oTrainerStartAction = CreateTrainerStartAction(strContentBNs, strContentTitle, bIsDemo);

            if (oTrainerStartAction.Save(strTempStartAction))
            {
                try
                {
                    Process.Start(strTempStartAction);
                }
                catch (Win32Exception win32Exc)
                {
                    if (win32Exc.NativeErrorCode == 1155)
                    {
                        return "Das Basismodul des Lift Trainers wurde nicht installiert. Bitte installieren Sie zuerst das Basismodul des Lift Trainers.";
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// The content base path and version come from ClickOnce when network deployed, otherwise
        /// from the app base directory and the entry assembly. The app base directory, the entry
        /// assembly location, strContentBN, the title and the demo flag are passed along as well.
        /// </summary>
        private static TrainerStartAction CreateTrainerStartAction(string strContentBN, string strContentTitle, bool bIsDemo)
        {
            string strContentBasePath;
            string strContentVersion;
            if (ApplicationDeployment.IsNetworkDeployed)
            {
                strContentBasePath = ApplicationDeployment.CurrentDeployment.DataDirectory;
            }
            else
            {
                strContentBasePath = AppDomain.CurrentDomain.BaseDirectory;
            }

            if (ApplicationDeployment.IsNetworkDeployed)
            {
                strContentVersion = ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString();
            }
            else
            {
                strContentVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();
            }


            return new TrainerStartAction(TrainerStartAction.Action.StartAssemblyByAssemblyfullname
                , AppDomain.CurrentDomain.BaseDirectory
                , Assembly.GetEntryAssembly().Location
                , strContentBasePath
                , strContentBN
                , strContentTitle
                , strContentVersion
                , bIsDemo
            );
        }
        /// <summary>
        /// Installed means the registry lookup yields an existing install directory.
        /// </summary>
        private static bool IsTrainerMainModulInstalled(string strTrainerStarterExtension)
        {
            return !string.IsNullOrEmpty(GetTrainerMainModulInstalledDir());
        }

        /// <summary>
        /// Reads the Path value of the same key in four places, in order: local machine native and
        /// Wow6432Node views, then current user native and Wow6432Node views. The first whose
        /// directory exists wins, otherwise null. A missing Path value becomes an empty string,
        /// which fails the Directory.Exists check.
        /// </summary>
        private static string GetTrainerMainModulInstalledDir()
        {
            //Überprüfung 32bit local machine
            using (RegistryKey oCCKey = Registry.LocalMachine.OpenSubKey(@"Software\TelreRio\Lift", false))
            {
                if (oCCKey != null)
                {
                    string strInstallDir = oCCKey.GetValue("Path", string.Empty).ToString();
                    if (Directory.Exists(strInstallDir))
                    {
                        return strInstallDir;
                    }
                }
            }
            //Überprüfung 64bit local machine
            using (RegistryKey oCCKey = Registry.LocalMachine.OpenSubKey(@"Software\Wow6432Node\TelreRio\Lift", false))
            {
                if (oCCKey != null)
                {
                    string strInstallDir = oCCKey.GetValue("Path", string.Empty).ToString();
                    if (Directory.Exists(strInstallDir))
                    {
                        return strInstallDir;
                    }
                }
            }
            //Überprüfung 32bit current user
            using (RegistryKey oCCKey = Registry.CurrentUser.OpenSubKey(@"Software\TelreRio\Lift", false))
            {
                if (oCCKey != null)
                {
                    string strInstallDir = oCCKey.GetValue("Path", string.Empty).ToString();
                    if (Directory.Exists(strInstallDir))
                    {
                        return strInstallDir;
                    }
                }
            }
            //Überprüfung 64bit current user
            using (RegistryKey oCCKey = Registry.CurrentUser.OpenSubKey(@"Software\Wow6432Node\TelreRio\Lift", false))
            {
                if (oCCKey != null)
                {
                    string strInstallDir = oCCKey.GetValue("Path", string.Empty).ToString();
                    if (Directory.Exists(strInstallDir))
                    {
                        return strInstallDir;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Returns true after starting the main trainer when it is installed; only true or false is
        /// ever returned. Otherwise it closes the splash screen and clears the caller's reference
        /// through ref, so it is not closed again. It then shows a preparation notice, opens the
        /// install location through the shell, shows a wait notice and returns false. The notices
        /// block, so each waits for the user.
        /// </summary>
        public static bool? DoTrainerMainModulInstalledCheck(string strContentBN, string strContentTitle, ref SplashScreen splashScreen, string strTrainerStarterExtension, bool bIsDemo, string strTrainerBaseOnlineInstallLocation)
        {
            if (IsTrainerMainModulInstalled(strTrainerStarterExtension))
            {
                StartTrainerMainModul(strContentBN, strContentTitle, strTrainerStarterExtension, bIsDemo);
                return true;
            }
            Close(splashScreen);
            splashScreen = null;
            MessageBox.Show(Properties.Resources.TextPrepareBasismodulInstall, "Info", MessageBoxButton.OK, MessageBoxImage.Information);
            Process.Start(strTrainerBaseOnlineInstallLocation);
            MessageBox.Show(Properties.Resources.TestWaitForBasismodulInstall, "Info", MessageBoxButton.OK, MessageBoxImage.Information);
            return false;
        }

    }
    #endregion Methods
}
