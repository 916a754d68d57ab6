/*
 * Formats bound values with the composite format string given as ConverterParameter under the
 * current culture. It parses edited text back for double, nullable double and uint sources, and
 * passes the plain string to other targets.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Talsara.Converter
{
    [ValueConversion(typeof(string), typeof(string))]
    public class StringFormatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                // Null is returned before the parameter is read, so no formatting takes place.
                return null;
            }

            if (value is int)
            {
                // ConverterParameter must be non-null, since ToString is called on it in every
                // formatting branch.
                return string.Format(CultureInfo.CurrentCulture, parameter.ToString(), (int)value);
            }
            if (value is double)
            {
                // With "{0:N2}" as the parameter, 1234.5 becomes "1,234.50" under an en-US
                // culture.
                return string.Format(CultureInfo.CurrentCulture, parameter.ToString(), (double)value);
            }
            if (value is Nullable<double>)
            {
                Nullable<double> oValue = (value as Nullable<double>);
                if (oValue.HasValue)
                {
                    return string.Format(CultureInfo.CurrentCulture, parameter.ToString(), oValue.Value);
                }
                return string.Empty;
            }
            if (value != null)
            {
                // Other types are passed boxed, so their own formatting handles the format item.
                return string.Format(CultureInfo.CurrentCulture, parameter.ToString(), value);
            }
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                // A double source keeps its value when parsing fails, because DoNothing skips the
                // update.
                if (targetType.Equals(typeof(double)))
                {
                    double fValue;
                    // Parsing uses the current culture, the same culture Convert formats with.
                    if (double.TryParse(
                        value.ToString(),
                        System.Globalization.NumberStyles.Float,
                        CultureInfo.CurrentCulture,
                        out fValue))
                    {
                        return fValue;
                    }
                    return Binding.DoNothing;
                }
                // A nullable source gets null when the text doesn't parse, so clearing the box
                // clears the value.
                if (targetType.Equals(typeof(double?)))
                {
                    double fValue;
                    if (double.TryParse(
                        value.ToString(),
                        System.Globalization.NumberStyles.Float,
                        CultureInfo.CurrentCulture,
                        out fValue))
                    {
                        return new Nullable<double>(fValue);  
                    }
                    return null;
                }
                // For a uint target a uint is returned, and Float style rejects any fraction other
                // than zero, so "3.5" leaves the source unchanged.
                if (targetType.Equals(typeof(uint)))
                {
                    uint fValue;
                    if (uint.TryParse(
                        value.ToString(),
                        System.Globalization.NumberStyles.Float,
                        CultureInfo.CurrentCulture,
                        out fValue))
                    {
                        return fValue;
                    }
                    return Binding.DoNothing;
                }

                // Any other target type receives the text as typed.
                return value.ToString();
            }
            return Binding.DoNothing;
        }
    }
}
