/*
 * Shifts a double coordinate by half of a size given as the converter parameter, so a shape of
 * that size is centred on the coordinate; ConvertBack adds the half back.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace SharedElements.Converter
{
    [ValueConversion(typeof(object), typeof(Int32))]
    public class CenterConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double)
            {
                double dSize = 0;
                // Only a boxed double counts as a size; any other parameter leaves the value
                // unshifted. Example: value 100 with parameter 10 gives 95.
                if (parameter is double)
                    dSize = (double)parameter;
                return (double)value - dSize / 2;
            }
            // A value that is not a double yields the integer 0.
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is double)
            {
                double dSize = 0;
                if (parameter is double)
                    dSize = (double)parameter;
                return (double)value + dSize / 2;
            }
            return 0;
        }
    }
}
