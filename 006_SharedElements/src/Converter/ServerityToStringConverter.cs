using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace SharedElements.Converter
{
     /// <summary>
    /// Wandelt den Schwierigkeitsgrad in einen lesbaren String zur Anzeige.
    /// </summary>
    [ValueConversion(typeof(int),typeof(string))]
    public class ServerityToStringConverter : FrameworkElement, IValueConverter
    {
        #region member functions

        /// <summary>
        /// Selects the according string to a recieved integer value.
        /// </summary>
        /// <param name="value">Integer value recieved from input.</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string strSeverity = "";
            if (value != null && value is Int32)
            {
                Int32 iSeverity = (int)value;
                // Only 0, 1 and 2 map to labels; any other integer or non-integer value yields an
                // empty string.
                switch (iSeverity)
                {
                    case 0:
                        strSeverity = "Leicht";
                        break;
                    case 1:
                        strSeverity = "Mittel";
                        break;
                    case 2:
                        strSeverity = "Schwer";
                        break;
                }
            }
            return strSeverity;
        }

        /// <summary>
        /// Not implemented convert back.
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Always throws, so this converter suits only one-way bindings.
            throw (new NotImplementedException("Nicht implementiert"));
        }

        #endregion
    }
}
