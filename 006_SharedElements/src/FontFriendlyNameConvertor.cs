using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using TransferFormat.Tools;

namespace SharedElements
{
    /// <summary>
    /// Converts a font's friendly name ("Arial", or the name of a font embedded under /Fonts) to
    /// its FontFamily and back.
    /// </summary>
    public class FontFriendlyNameConvertor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is FontFamily)
            {
                return value;
            }
            return FontServices.GetFontFamily(value as string, new Uri("pack://application:,,,/"));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            FontFamily oFontFamily = value as FontFamily;
            if (oFontFamily == null)
            {
                return value;
            }
            // An embedded font's source is "/Fonts\#name"; its friendly name is the part after '#'.
            string strSource = oFontFamily.Source;
            int iHash = strSource.LastIndexOf('#');
            return iHash >= 0 ? strSource.Substring(iHash + 1) : strSource;
        }
    }
}
