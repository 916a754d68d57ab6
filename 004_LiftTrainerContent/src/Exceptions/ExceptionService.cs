/*
 * Sets up process-wide handling of unhandled exceptions for the WPF application and records
 * application details for error reports. InitExceptionHandling must run after the WPF Application
 * exists. It subscribes to both the AppDomain and dispatcher events and passes the version,
 * revision and log path to SystemInformations. Both handlers log at fatal level, show the
 * error-export message box with the log file name and shut the application down. A Win32Exception
 * reaching the AppDomain handler is only logged and asserted.
 */
using System;
using System.Deployment.Application;
using System.Windows;
using System.Windows.Threading;
using System.Reflection;
using System.Diagnostics;
using log4net;
using System.Windows.Interop;
using System.ComponentModel;
using System.Globalization;
using System.IO;

namespace LiftTrainerContent.Exceptions
{
    public class ExceptionService
    {
        /// <summary>
        /// Log file name set by InitExceptionHandling; the message boxes receive it as is, and
        /// SystemInformations receives it joined with the app base directory.
        /// </summary>
        static string s_strLogFile;

        #region Member Variables

        private static readonly ILog s_oLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        #endregion Member Variables


        #region Public Methods

        public static void InitExceptionHandling(string strApplicationID, string strExtensionTitle, string strLogFile)
        {
            SharedElements.BelleLioErrorExportMessageBox.Init();
            SharedElements.BelleLioMessageBox.Init();
            s_strLogFile = strLogFile;
            AppDomain oDomain = AppDomain.CurrentDomain;
            oDomain.UnhandledException += new UnhandledExceptionEventHandler(currentDomain_UnhandledException);
            System.Windows.Application.Current.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(Current_DispatcherUnhandledException);

            //Besorgen der Exe-Version

            string strVersion;
            if (ApplicationDeployment.IsNetworkDeployed)
                strVersion = ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString();
            else
                strVersion = Assembly.GetEntryAssembly().GetName().Version.ToString();


            string strApplicationDataDirectory;
            if (ApplicationDeployment.IsNetworkDeployed)
                strApplicationDataDirectory = ApplicationDeployment.CurrentDeployment.DataDirectory; //ClickOnce
            else
                strApplicationDataDirectory = AppDomain.CurrentDomain.BaseDirectory;  //keine ClickOnce

            // The log path is the app base directory joined with the log file name by a backslash;
            // the revision comes from GetRevision and may be null.
            SharedElements.Tools.SystemInformations.Instance.SetApplicationInformations(strApplicationID, "n.a.", 0,
                string.Format(CultureInfo.InvariantCulture, @"{0}\{1}", AppDomain.CurrentDomain.BaseDirectory, s_strLogFile),
                strExtensionTitle, strVersion,
                GetRevision(), "n.a.");
        }

        /// <summary>
        /// Reads res\svnrev.txt under the app base directory and parses its whole content as an
        /// int. It returns null if the file is missing, the text does not parse or reading throws;
        /// read errors are logged, not rethrown. int.TryParse accepts surrounding whitespace, so
        /// "1234" followed by a newline gives 1234.
        /// </summary>
        private static int? GetRevision()
        {
            string strLines = string.Empty;
            string strSvnRevFilePath = string.Format(CultureInfo.InvariantCulture, @"{0}\res\svnrev.txt", AppDomain.CurrentDomain.BaseDirectory);
            try
            {
                if (File.Exists(strSvnRevFilePath))
                {
                    strLines = File.ReadAllText(strSvnRevFilePath);
                    int iRevitionNumber;
                    if (int.TryParse(strLines, out iRevitionNumber))
                        return iRevitionNumber;
                }
            }
            catch (Exception exc)
            {
                s_oLog.Error("Fehler beim Lesen der Revisionsnummer!", exc);
            }
            return null;
        }

        /// <summary>
        /// Handles exceptions that nothing caught on any thread. A Win32Exception is logged with
        /// its error code and raises a debug assertion, but shows no message box and does not shut
        /// the application down.
        /// </summary>
        private static void currentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Abfangen, falls der Splashscreen beim letzten mal zu einer Win32Exception führte
            var oWin32Ex = e.ExceptionObject as Win32Exception;
            if (oWin32Ex != null)
            {
                s_oLog.Error("Es ist eine Win32Exception mit dem ErrorCode " + oWin32Ex.ErrorCode + " aufgetreten.", oWin32Ex);
                Debug.Fail("Es ist eine Win32Exception aufgetreten");
            }
            else
            {
                if (e.IsTerminating)
                    s_oLog.Fatal("Die Anwendung muss beendet werden");

                // ExceptionObject is typed object because non-Exception objects can be thrown from
                // other languages, hence the type check before logging it as an exception.
                if (e.ExceptionObject is Exception)
                    s_oLog.Fatal("Es ist eine nicht abgefangene Exception aufgetreten.", e.ExceptionObject as Exception);
                else
                    s_oLog.Fatal("Es ist eine nicht abgefangene Exception aufgetreten.");


                SharedElements.BelleLioErrorExportMessageBox.Show("Es ist ein unerwarteter Fehler aufgetreten. Sollte dieser Fehler erneut auftreten, wenden Sie sich bitte an den Support.",
                    "Unerwarteter Fehler", s_strLogFile);

                // When the runtime is already terminating the process, no shutdown is requested;
                // otherwise the WPF application is shut down if it still exists.
                if (!e.IsTerminating)
                {
                    s_oLog.Fatal("Die Anwendung wird sicherheitshalber beendet!");
                    if (System.Windows.Application.Current != null)
                        System.Windows.Application.Current.Shutdown();
                }
            }
        }

        /// <summary>
        /// Catches exceptions thrown on the UI dispatcher. Setting Handled stops WPF from passing
        /// the exception on as unhandled, so it does not also reach the AppDomain handler. The
        /// application then ends through the Shutdown after the message box.
        /// </summary>
        private static void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (e.Exception != null)
                s_oLog.Fatal("Es ist eine nicht abgefangene Exception aufgetreten.", e.Exception);
            else
                s_oLog.Fatal("Es ist eine nicht abgefangene Exception aufgetreten.");

            SharedElements.BelleLioErrorExportMessageBox.Show("Es ist ein unerwarteter Fehler aufgetreten. Sollte dieser Fehler erneut auftreten, wenden Sie sich bitte an den Support.",
                "Unerwarteter Fehler", s_strLogFile);

            e.Handled = true;

            s_oLog.Fatal("Die Anwendung wird sicherheitshalber beendet!");
            if (System.Windows.Application.Current != null)
                System.Windows.Application.Current.Shutdown();
        }

        #endregion Methods
    }
}
