using System;
using System.Globalization;
using System.Windows.Data;

namespace SharedElements.Converter
{
    /// <summary>
    /// Negates a boolean value in both directions
    /// </summary>
    [ValueConversion(typeof(bool), typeof(bool))]
    public class NegateBooleanConverter : IValueConverter
    {
        /// <summary>
        /// Returns the negated value, false for null
        /// </summary>
        /// <param name="value">boolean value</param>
        /// <param name="targetType">type of the target</param>
        /// <param name="parameter">not used</param>
        /// <param name="culture">not used</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null source yields false rather than true, so an unset value does not turn the
            // negated target on.
            if (value == null)
            {
                return false;
            }
            // Any non-null value that is not a boxed bool throws InvalidCastException here.
            bool bValue = (bool)value;
            return !bValue;
        }

        /// <summary>
        /// Returns the negated value if it can be read as boolean, otherwise the value itself
        /// </summary>
        /// <param name="value">boolean value</param>
        /// <param name="targetType">type of the source</param>
        /// <param name="parameter">not used</param>
        /// <param name="culture">not used</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool bValue;
            // bool.TryParse ignores case and surrounding whitespace, so a string such as " TRUE "
            // also converts back.
            if (value != null && bool.TryParse(value.ToString(), out bValue))
            {
                return !bValue;
            }
            // Null and unparseable values are passed through unchanged instead of throwing.
            return value;
        }
    }
}
