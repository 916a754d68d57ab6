using System;
using System.IO;
using System.Linq;

using System.IO.Packaging; //Package

using System.Runtime.InteropServices; //OptionalAttribute

namespace Talsara.Services.Tools
{
    /// <summary>
    /// Diese statische Serviceklasse findet be noten Einsatz, wenn Daten-Packages verwendet bzw. erstellt werden sollen.
    /// </summary>
    public class PackageServices
    {
        #region extract package

        /// <summary>
        /// Ermittelt die Anzahl der Pakete in dem ZIP-Package.
        /// </summary>
        /// <param name="strPackageFile">Die ZIP-Package-Datei.</param>
        /// <param name="aFileEndings">Die zu zählenden Dateiendungen.</param>
        /// <returns>Die Anzahl der Pakete mit passender Dateiendung.</returns>
        public static int GetPackagePartsCount(string strPackageFile, params string[] aFileEndings)
        {
            int iCount = 0;

            using (Package oPackage = Package.Open(strPackageFile, FileMode.Open, FileAccess.Read))
            {
                foreach (PackagePart oPart in oPackage.GetParts())
                {
                    // The ending is taken after the last '.' of the part URI, without the dot, and
                    // compared case-sensitively; parts without a dot get an empty ending.
                    string strPartUri = oPart.Uri.ToString();
                    string strEnding = string.Empty;
                    int iIndex = strPartUri.LastIndexOf('.');
                    if (iIndex > -1)
                    {
                        strEnding = strPartUri.Substring(iIndex + 1);
                    }

                    // With no endings passed the array is empty and the count is 0.
                    if (aFileEndings.Contains(strEnding))
                    {
                        iCount++;
                    }
                }
            }

            return iCount;
        }

        /// <summary>
        /// Entpackt das in <paramref name="strPackageFile"/> angegebene MS Package in das angegebene Zielverzeichnis.
        /// </summary>
        /// <param name="strPackageFile">Die ZIP-Package-Datei.</param>
        /// <param name="strDestination">Das Zielverzeichnis.</param>
        /// <param name="oPartExtractCallback">Optionaler Callback-Delegate zur Kommunikation des Fortschritts.</param>
        public static int ExtractPackage(string strPackageFile, string strDestination, [OptionalAttribute]PartExtractCallback oPartExtractCallback)
        {
            // Counts every extracted part; the callback is optional.
            int iCurrent = 0;
            using (Package oPackage = Package.Open(strPackageFile, FileMode.Open, FileAccess.Read))
            {
                PackagePartCollection oParts = oPackage.GetParts();
                foreach (PackagePart oPart in oParts)
                {
                    ++iCurrent;
                    if (oPartExtractCallback != null)
                    {
                        // Reports 1-based progress before each part is written, e.g. (1, 5) … (5,
                        // 5).
                        oPartExtractCallback(iCurrent, oParts.Count());
                    }
                    ExtractPackagePart(strDestination, oPart);
                }
            }

            return iCurrent;
        }

        /// <summary>
        /// Extrahiert eine einzelne Datei aus dem Package.
        /// </summary>
        /// <param name="strDestinationDir">Das Zielverzeichnis.</param>
        /// <param name="oPart">Die zu extrahierende Datei.</param>
        private static void ExtractPackagePart(string strDestinationDir, PackagePart oPart)
        {
            // The part URI starts with '/', so the destination is appended as text and must not
            // end with a separator and must be a form Uri accepts.
            string strExtendedSubPath = string.Format("{0}{1}", strDestinationDir, oPart.Uri);
            Uri oUri = new Uri(strExtendedSubPath);
            FileInfo oFileInfo = new FileInfo(Uri.UnescapeDataString(oUri.LocalPath));

            // Normalised destination with exactly one trailing separator, so that a sibling folder
            // sharing the prefix does not pass the check below.
            string strBaseDir = Path.GetFullPath(Uri.UnescapeDataString(new Uri(strDestinationDir).LocalPath))
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Rejects parts whose resolved path, e.g. through "..", leaves the destination
            // directory.
            if (!oFileInfo.FullName.StartsWith(strBaseDir, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidDataException(string.Format("Die Datei '{0}' liegt außerhalb des Zielverzeichnisses.", oPart.Uri));
            }

            if (!Directory.Exists(oFileInfo.Directory.FullName))
            {
                Directory.CreateDirectory(oFileInfo.Directory.FullName);
            }

            // FileMode.Create overwrites existing files.
            using (Stream oFileStream = new FileStream(oFileInfo.FullName, FileMode.Create, FileAccess.Write))
            {
                CopyStream(oPart.GetStream(), oFileStream);
            }
        }

        #region helper methods

        /// <summary>
        /// Kopiert den Bereich aus dem Quell-Datenstrom in den Ziel-Datenstrom.
        /// </summary>
        /// <param name="source">Der Quell-Datenstrom.</param>
        /// <param name="target">Der Ziel-Datenstrom.</param>
        private static void CopyStream(Stream source, Stream target)
        {
            // Copies in 4 KB chunks until Read returns 0.
            const int bufSize = 0x1000;
            byte[] buf = new byte[bufSize];
            int bytesRead = 0;
            while ((bytesRead = source.Read(buf, 0, bufSize)) > 0)
            {
                target.Write(buf, 0, bytesRead);
            }
        }

        /// <summary>
        /// Definiert einen Aufruf-Callback f r Informationen zum aktuellen Fortschritt beim Packen/Entpacken.
        /// </summary>
        /// <param name="iCurrent">Die aktuelle Position.</param>
        /// <param name="iCount">Die Gesamtl nge.</param>
        public delegate void PartExtractCallback(int iCurrent, int iCount);

        #endregion

        #endregion
    }
}
