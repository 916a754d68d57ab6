/*
 * Reads the unnamed default value of a file extension's registry key, looking under the machine
 * classes first and then under the user classes.
 */
using Microsoft.Win32;
using System.Globalization;

namespace Talsara.Services.Tools
{
    public static class FileEndingServices
    {
        /// <summary>
        /// Gibt den Dateibeschreibung zur Dateiendung zurück.
        /// </summary>
        /// <param name="strEnding">Dateiendung</param>
        /// <returns>null, wenn die Dateiendung nicht gefunden wird.</returns>
        public static string GetFileEndingDescription(string strEnding)
        {
            // The extension is expected without its dot: "pdf" opens Software\Classes\.pdf.
            using (var subKey = Registry.LocalMachine.OpenSubKey(string.Format(CultureInfo.InvariantCulture, @"Software\Classes\.{0}", strEnding), false))
            {
                if (subKey != null)
                {
                    // A machine key that exists wins, even if its default value is missing. In
                    // that case the result is an empty string rather than null.
                    return subKey.GetValue("", string.Empty).ToString();
                }
            }

            using (var subKeyUser = Registry.CurrentUser.OpenSubKey(string.Format(CultureInfo.InvariantCulture, @"Software\Classes\.{0}", strEnding), false))
            {
                if (subKeyUser != null)
                {
                    return subKeyUser.GetValue("", string.Empty).ToString();
                }
            }

            return null;
        }
    }
}
