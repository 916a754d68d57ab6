/*
 * Converter that measures the length of a value's text, counting null as length 0. Without an
 * integer parameter it returns the length itself. With one, it returns whether the length equals
 * the parameter, inverted when Negate is set, as a bool or as Visibility.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SharedElements.Converter
{
    [ValueConversion(typeof(object), typeof(int))]
    public class StringLengthConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            int length = 0;
            if (value != null)
            {
                length = value.ToString().Length;
            }
            int param;
            // For example, value "abc" with parameter "3" gives true, or Visible, and Collapsed
            // when Negate is set. A parameter that does not parse as an int falls through to
            // returning the length.
            if (parameter != null && int.TryParse(parameter.ToString(), out param))
            {
                var isCorrectLength = length == param;
                if (Negate)
                {
                    isCorrectLength = !isCorrectLength;
                }
                if (targetType == typeof(Visibility))
                {
                    return isCorrectLength ? Visibility.Visible : Visibility.Collapsed;
                }
                return isCorrectLength;
            }
            return length;
        }


        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        public bool Negate
        {
            get;
            set;
        }
    }
}
