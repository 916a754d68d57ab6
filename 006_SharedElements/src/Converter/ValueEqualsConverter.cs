/*
 * Converter that tests a bound value against the converter parameter, with the result inverted
 * when Negate is set. The parameter is first converted to the value's runtime type. Only double,
 * int and string are compared, so any other type gives false, or true under Negate. A null
 * parameter matches only a null value.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using TransferFormat.Tools;

namespace SharedElements.Converter
{
    [ValueConversion(typeof(object), typeof(bool))]
    public class ValueEqualsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var b = false;
            if (value != null && parameter != null)
            {
                // ChangeType lets a string parameter from XAML such as "2" be compared with an int
                // value of 2. A parameter that cannot be converted makes ChangeType throw.
                var other = System.Convert.ChangeType(parameter, value.GetType());
                if (value is double && other is double)
                {
                    b = ValueComparerServices.ComplexEquals((double) value, (double) other);
                }
                else if (value is int && other is int)
                {
                    b = ((int) value).Equals((int) other);
                }
                else if (value is string && other is string)
                {
                    b = string.Equals(value as string, other as string, StringComparison.InvariantCulture);
                }
            }
            else if (parameter == null)
            {
                // Reached only when the parameter is null. A null value with a non-null parameter
                // skips both branches and stays false.
                b = value == null;
            }
            if (this.Negate)
            {
                return !b;
            }
            return b;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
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
