using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SharedElements.Converter
{
    /// <summary>
    /// Shows a double as text and reads the text back as a double, both in the thread's current
    /// culture as StringToDoubleValidationRule does; text that is no number is not written back.
    /// </summary>
    public class StringToDoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double)
            {
                return ((double)value).ToString(CultureInfo.CurrentCulture);
            }
            return value == null ? string.Empty : value.ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double dValue;
            if (value != null && Double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.CurrentCulture, out dValue))
            {
                return dValue;
            }
            return DependencyProperty.UnsetValue;
        }
    }
}
