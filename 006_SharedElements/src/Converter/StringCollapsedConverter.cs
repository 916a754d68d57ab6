/*
 * Converter that maps a value's text to Visible or Collapsed. With no parameter, the element is
 * visible only when the text is empty. With a parameter, it is visible when the text differs from
 * the parameter and collapsed when they match.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SharedElements.Converter
{
    [ValueConversion(typeof(string), typeof(Visibility))]
    public class StringCollapsedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must not be null, since ToString is called on it directly. The comparison
            // is ordinal: with parameter "0", a value of 0 gives Collapsed and a value of 3 gives
            // Visible.
            if ((parameter == null && string.IsNullOrEmpty(value.ToString())) ||
                (parameter != null && !value.ToString().Equals(parameter.ToString())))
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }
    }
}
