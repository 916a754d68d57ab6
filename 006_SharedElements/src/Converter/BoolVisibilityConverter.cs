/*
 * Converts between bool and WPF Visibility in either binding direction, with an optional parameter
 * that inverts the mapping when it reads as true. Convert and ConvertBack each accept either type
 * and apply the same rules, so both directions work whichever type the bound value has.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SharedElements.Converter
{
    /// <summary>
    /// Converter between boolean and Visisibility type (bit and bit inverted).
    /// </summary>
    /// <remarks>
    /// Based on http://www.codeproject.com/KB/WPF/BindingVisibilityToBoolean.aspx
    /// 
    /// this requires the assembly Source/net_4.0/PresentationCore.dll;
    /// </remarks>
    [ValueConversion(typeof(bool), typeof(System.Windows.Visibility))]
    public class BoolVisibilityConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// True maps to Visible and false to Hidden, so a hidden element keeps its layout space; a
        /// Visibility input instead yields a bool. Any other input, including null, returns null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool)
            {
                bool val = (bool)value;
                // System.Convert.ToBoolean accepts a bool or a string such as "True"; a parameter
                // it cannot parse throws rather than being ignored.
                if (parameter != null && System.Convert.ToBoolean(parameter, System.Globalization.CultureInfo.InvariantCulture))
                    val = !val;

                if (val)
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Hidden;
            }

            if (value is System.Windows.Visibility)
            {
                System.Windows.Visibility val = (System.Windows.Visibility)value;
                // When inverted, both Hidden and Collapsed count as true; otherwise only Visible
                // does.
                if (parameter != null && System.Convert.ToBoolean(parameter, System.Globalization.CultureInfo.InvariantCulture))
                    return val == System.Windows.Visibility.Hidden || val == System.Windows.Visibility.Collapsed;
                else
                    return val == System.Windows.Visibility.Visible;
            }
            return null;
        }


        /// <summary>
        /// Mirrors Convert with the type checks in the opposite order, so a Visibility becomes a
        /// bool and a bool becomes Visible or Hidden.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is System.Windows.Visibility)
            {
                System.Windows.Visibility val = (System.Windows.Visibility)value;
                if (parameter != null && System.Convert.ToBoolean(parameter, System.Globalization.CultureInfo.InvariantCulture))
                    return val == System.Windows.Visibility.Hidden || val == System.Windows.Visibility.Collapsed;
                else
                    return val == System.Windows.Visibility.Visible;
            }

            if (value is bool)
            {
                bool val = (bool)value;
                if (parameter != null && System.Convert.ToBoolean(parameter, System.Globalization.CultureInfo.InvariantCulture))
                    val = !val;

                if (val)
                    return System.Windows.Visibility.Visible;
                else
                    return System.Windows.Visibility.Hidden;
            }
            return null;
        }

        #endregion
    }
}
