/*
 * Divides a double by a factor written as a string in the parameter, and ConvertBack multiplies it
 * back.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SharedElements.Converter
{
    /// <summary>
    /// Converts the value either by a division by the parameter or a multiplication by it
    /// </summary>
    [ValueConversion(typeof(double), typeof(double))]
    public class ValueDivisionConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed double and the parameter a string. Double.Parse uses the
            // current culture, so "2" turns 300 into 150 and ConvertBack turns 150 into 300. A
            // divisor of "0" gives infinity, or NaN when the value is also 0.
            Double dValue = (double)value;
            Double dDivisor = Double.Parse((String)parameter);

            Double dReturn = dValue / dDivisor;

            return dReturn;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            Double dValue = (double)value;
            Double dDivisor = Double.Parse((String)parameter);

            Double dReturn = dValue * dDivisor;

            return dReturn;
        }

        #endregion
    }
}
