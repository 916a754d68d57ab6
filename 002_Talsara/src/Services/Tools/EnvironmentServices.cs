using System;
using System.IO;
using System.Reflection;

using log4net;
using System.Globalization;

namespace Talsara.Services.Tools
{
    /// <summary>
    /// Hilfsklasse bei Anwendungen im Umfeld von Umgebungen.
    /// </summary>
	public static class EnvironmentServices
	{
		#region log4net
		/// <summary>
		/// Die Instanz des Loggers.
		/// </summary>
        private static readonly ILog s_oLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		#endregion

        /// <summary>
        /// Erm glicht die Pr fung, ob sich das Programm im 64-Bit-Platform-Modus befindet.
        /// </summary>
        /// <returns>True, wenn das Programm im 64-Bit-Modus l uft.</returns>
        public static bool Is64BitMode()
        {
            // Pointer size 8 bytes means the process runs as 64-bit, whatever the operating
            // system.
            return (IntPtr.Size == 8);
        }

        /// <summary>
        /// Erstellt eine Kopie aller Dateien aus dem Unterverzeichnis <paramref name="strRelative32BitDir"/> oder<paramref name="strRelative64BitDir"/>.
        /// </summary>
        /// <param name="strRelative32BitDir">Der Unterverzeichnis-Name f r die 32-Bit-Dateien.</param>
        /// <param name="strRelative64BitDir">Der Unterverzeichnis-Name f r die 64-Bit-Dateien.</param>
        /// <remarks>Das Basisverzeichnis, von dem <paramref name="strRelative32BitDir"/> oder <paramref name="strRelative64BitDir"/> relativ adressiert wird, entspricht dem der aktuellen Anwendungsdom ne.</remarks>
        public static void DoCopy32Or64BitFiles(string strRelative32BitDir, string strRelative64BitDir)
        {
            DoCopy32Or64BitFiles(AppDomain.CurrentDomain.BaseDirectory, strRelative32BitDir, strRelative64BitDir);
        }

        /// <summary>
        /// Erstellt eine Kopie aller Dateien aus dem Unterverzeichnis <paramref name="strRelative32BitDir"/> oder<paramref name="strRelative64BitDir"/>.
        /// </summary>
        /// <param name="strBaseDirectory">Der Basis-Pfad.</param>
        /// <param name="strRelative32BitDir">Der Unterverzeichnis-Name f r die 32-Bit-Dateien.</param>
        /// <param name="strRelative64BitDir">Der Unterverzeichnis-Name f r die 64-Bit-Dateien.</param>
        /// <remarks>Das Basisverzeichnis, von dem <paramref name="strRelative32BitDir"/> oder <paramref name="strRelative64BitDir"/> relativ adressiert wird, ist das per <paramref name="strBaseDirectory"/> angegebene.</remarks>
        public static void DoCopy32Or64BitFiles(string strBaseDirectory, string strRelative32BitDir, string strRelative64BitDir)
        {
            if (string.IsNullOrEmpty(strBaseDirectory))
            {
                throw new ArgumentNullException("strBaseDirectory");
            }

            strBaseDirectory = strBaseDirectory.Trim();

            // Paths are joined by string concatenation, so the base directory must end with a
            // backslash.
            if (!strBaseDirectory.EndsWith(@"\"))
            {
                strBaseDirectory += @"\";
            }

            if (EnvironmentServices.Is64BitMode())
            {
                try
                {
                    s_oLog.Info("64Bit-Dateien werden kopiert.");

                   // Kopiere 64-Bit-Dateien aus dem {Unterverzeichnis}/64Bit nach {aktuelles Verzeichnis}
                   string strEnvironmentDir = string.Format("{0}{1}", strBaseDirectory, strRelative64BitDir);
                   string strTargetDir = strBaseDirectory;

                   // Files are copied into the base directory itself, overwriting files there.
                   CopyFiles(strTargetDir, strEnvironmentDir);
                }
                catch (Exception oException)
                {
                    // Errors are only logged, so the caller never sees a failed copy.
                    s_oLog.Error("Fehler beim Kopieren der 64-Bit-Dateien", oException);
                }
            }
            else
            {
                try
                {
                    s_oLog.Info("32Bit-Dateien werden kopiert.");

                    // Kopiere 32-Bit-Dateien aus dem {Unterverzeichnis}/32Bit nach {aktuelles Verzeichnis}
                    string strEnvironmentDir = string.Format("{0}{1}", strBaseDirectory, strRelative32BitDir);
                    string strTargetDir = strBaseDirectory;

                    CopyFiles(strTargetDir, strEnvironmentDir);
                }
                catch (Exception oException)
                {
                    s_oLog.Error("Fehler beim Kopieren der 32-Bit-Dateien", oException);
                }
            }
        }

        /// <summary>
        /// Erstellt eine Kopie der aus dem angegebenen Quell-Verzeichnis in das angegebene Ziel-Verzeichnis.
        /// </summary>
        /// <param name="strTargetDir">Das Ziel-Verzeichnis.</param>
        /// <param name="strSourceDir">Das Quell-Verzeichnis.</param>
        private static void CopyFiles(string strTargetDir, string strSourceDir)
        {
            // A missing source directory silently copies nothing.
            if (!Directory.Exists(strSourceDir))
            {
                return;
            }

            if (!Directory.Exists(strTargetDir))
            {
                Directory.CreateDirectory(strTargetDir);
            }

            // Kopiere Dateien
            foreach (string strFile in Directory.GetFiles(strSourceDir))
            {
                FileInfo oFileInfo = new FileInfo(strFile);
                // Overwrite is true, so existing files are replaced.
                File.Copy(oFileInfo.FullName, string.Format(@"{0}\{1}", strTargetDir, oFileInfo.Name), true);
            }

            // Kopiere Unter-Verzeichnisse
            foreach (string strDirectory in Directory.GetDirectories(strSourceDir))
            {
                DirectoryInfo oDirectoryInfo = new DirectoryInfo(strDirectory);
                CopyFiles(string.Format(@"{0}\{1}", strTargetDir, oDirectoryInfo.Name), strDirectory);
            }
        }

        public static void CopyFilesRecursive(string strSourceDirectory, string strTargetDirectory, string strTargetDirectoryAppendix)
        {
            string strActualTargetDirectory = string.Format(CultureInfo.InvariantCulture, "{0}{1}", strTargetDirectory, strTargetDirectoryAppendix);

            // The target directory is deleted with all contents first, so it ends up an exact copy
            // of the source.
            if (Directory.Exists(strActualTargetDirectory))
            {
                Directory.Delete(strActualTargetDirectory, true);
            }

            Directory.CreateDirectory(strActualTargetDirectory);

            foreach (string file in Directory.GetFiles(strSourceDirectory))
            {
                // No overwrite, which is fine because the target was just recreated.
                File.Copy(file, string.Format(CultureInfo.InvariantCulture, "{0}\\{1}", strActualTargetDirectory, new FileInfo(file).Name));
            }

            foreach (string subDir in Directory.GetDirectories(strSourceDirectory))
            {
                // The subfolder path relative to the source is appended, e.g. source C:\a, subdir
                // C:\a\b gives appendix plus \b.
                var strSubDirAppend = strTargetDirectoryAppendix + subDir.Replace(strSourceDirectory, string.Empty);
                CopyFilesRecursive(subDir, strTargetDirectory, strSubDirAppend);
            }
        }
	}
}
