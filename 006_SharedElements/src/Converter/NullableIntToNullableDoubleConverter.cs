/*
 * Converts between a nullable int on the source side and a nullable double on the target side.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

namespace SharedElements.Converter
{
    /// <summary>
    /// Converts a nullable int to a nullable double
    /// </summary>
    [ValueConversion(typeof(object), typeof(int))]
    public class NullableIntToNullableDoubleConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A boxed int becomes a boxed double, for example 5 gives 5.0. Any other non-null type
            // returns Binding.DoNothing, which leaves the target unchanged.
            if (value is Nullable<int>)
            {
                if (value == null)
                    return null;

                return new Nullable<double>(System.Convert.ToDouble(value));
            }
            else
            {
                if (value == null)
                    return null;

                return Binding.DoNothing;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Nullable<double>)
            {
                if (value == null)
                    return null;

                // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                // number, so 2.5 gives 2 and 3.5 gives 4. A value outside the int range throws
                // OverflowException.
                return new Nullable<int>(System.Convert.ToInt32(value));
            }
            else
            {
                if (value == null)
                    return null;

                return Binding.DoNothing;
            }
        }

        #endregion
    }
}
