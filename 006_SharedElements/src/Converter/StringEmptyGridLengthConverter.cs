using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

namespace SharedElements.Converter
{
    /// <summary>
    /// Converts an empty string to "0" and all other strings to "*" to set the height of a row dynamically.
    /// With the parameter you can change the standard value. E.g. {Binding Path=ImageImagePath, Converter={StaticResource StringEmptyGridLengthConverter}, ConverterParameter=5* } with a
    /// row-height saved in the parameter of e.g. 5*
    ///</summary>
    [ValueConversion(typeof(Boolean), typeof(GridLength))]
    public class StringEmptyGridLengthConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// Null or empty text gives a zero-height row; any other text gives the parameter height,
        /// "*" by default.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string strHeight = "*";
            // A parameter that is not a string is ignored and "*" is kept.
            if (parameter != null && parameter is string)
            {
                strHeight = System.Convert.ToString(parameter, CultureInfo.InvariantCulture);
            }
            // A non-string, non-null value throws InvalidCastException here.
            bool bResult = !string.IsNullOrEmpty((string)value);
            string strResult;
            if (bResult)
            {
                strResult = strHeight;
            }
            else
            {
                strResult = "0";
            }
            GridLengthConverter oConverter = new GridLengthConverter();
            // The parameter must be valid GridLength syntax such as "5*", "Auto" or "20";
            // otherwise ConvertFromString throws.
            GridLength oReturnLength = (GridLength)oConverter.ConvertFromString(strResult);
            return oReturnLength;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; a back conversion always yields null.
            return null;
        }

   }
}
