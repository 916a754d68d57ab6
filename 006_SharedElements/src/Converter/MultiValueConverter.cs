/*
 * Returns the first bound value of a multi-binding as the result, and on the way back copies the
 * single value to every source.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

using SharedElements.MathControls;

namespace SharedElements.Converter
{
    public class MultiValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty values array yields null.
            if (values.Length > 0)
                return values[0];
            return null;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The array is sized by targetTypes, so each binding source receives the same object.
            object[] obj = new object[targetTypes.Length];
            for (int i = 0; i < obj.Length; i++)
                obj[i] = value;

            return obj;
        }
    }

}
