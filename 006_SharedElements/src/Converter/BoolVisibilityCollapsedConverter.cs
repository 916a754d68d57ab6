/*
 * Converts between bool and Visibility in both directions, so Convert and ConvertBack each accept
 * either type and work whichever side of the binding holds the bool. True becomes Visible, false
 * becomes Collapsed, and a Visibility becomes true only when it is Visible. A parameter that
 * converts to true inverts the mapping.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

using SharedElements.MathControls;

namespace SharedElements.Converter
{
    /// <summary>
    /// Converter to collapse or show controls depended of boolean true/false
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BoolVisibilityCollapsedConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                bool bVal = (bool)value;
                // The parameter is read with Convert.ToBoolean, so a boolean or a string such as
                // "True" inverts the mapping, while null or false keeps it. For example, false
                // with parameter "True" yields Visible.
                if (parameter != null && System.Convert.ToBoolean(parameter, CultureInfo.InvariantCulture))
                    bVal = !bVal;
                if (bVal == true)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;
            }
            else if (value is Visibility)
            {
                Visibility vVal = (Visibility)value;
                if (parameter != null && System.Convert.ToBoolean(parameter, CultureInfo.InvariantCulture))
                    return vVal == Visibility.Hidden || vVal == Visibility.Collapsed;
                return vVal == Visibility.Visible;
            }
            else
                return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is Visibility)
            {
                Visibility vVal = (Visibility)value;
                if (parameter != null && System.Convert.ToBoolean(parameter, CultureInfo.InvariantCulture))
                    return vVal == Visibility.Hidden || vVal == Visibility.Collapsed;
                return vVal == Visibility.Visible;
            }
            else if (value is bool)
            {
                bool bVal = (bool)value;
                if (parameter != null && System.Convert.ToBoolean(parameter, CultureInfo.InvariantCulture))
                    bVal = !bVal;
                if (bVal == true)
                    return Visibility.Visible;
                else
                    return Visibility.Collapsed;

            }
            // A value of any other type, including null, yields null.
            return null;
        }
    }

}
