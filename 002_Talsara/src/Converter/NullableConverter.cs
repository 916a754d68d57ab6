/*
 * Converts between a plain value and a Nullable<T> target. The value is converted to T with
 * System.Convert.ChangeType, and then the Nullable<T>(T) constructor, found by reflection, is
 * invoked.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace Talsara.Converter
{
    public sealed class NullableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            // For int?, GetUnderlyingType gives int, which both selects the constructor and is the
            // ChangeType target. For example, the string "7" becomes 7.
            Type underlyingType = Nullable.GetUnderlyingType(targetType);

            var targetConstructorInfo = targetType.GetConstructor(new Type[] { underlyingType });

            return targetConstructorInfo.Invoke(new object[] { System.Convert.ChangeType(value, underlyingType) });

        }


        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // An empty string counts as no value, so clearing a text field sets the source to
            // null.
            if (value == null || (value is string && ((string)value).Length == 0))
                return null;

            Type underlyingType = Nullable.GetUnderlyingType(targetType);

            var targetConstructorInfo = targetType.GetConstructor(new Type[] { underlyingType });

            return targetConstructorInfo.Invoke(new object[] { System.Convert.ChangeType(value, underlyingType) });
        }
    }
}
