/*
 * Combines two bound values, each a Visibility or a bool, into one Visibility for a multi-binding.
 * The element is shown only when both inputs are visible, and the conversion is one-way.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SharedElements.Converter
{
    /// <summary>
    /// Converter between two <see cref="Visibility"/> types with an and connection.
    /// </summary>
    [ValueConversion(typeof(Visibility), typeof(Visibility))]
    public class VisibilityANDRelation : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the first two values are read, and fewer than two makes the indexing throw. A
            // value of any other type makes the result Collapsed.
            if (values[0] is System.Windows.Visibility || values[0] is bool)
                if (values[1] is System.Windows.Visibility || values[1] is bool)
                {
                    // A bool true maps to Visible and false to Collapsed.
                    System.Windows.Visibility first = values[0] is System.Windows.Visibility ? (System.Windows.Visibility)values[0] :
                        System.Convert.ToBoolean(values[0]) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

                    System.Windows.Visibility second = values[1] is System.Windows.Visibility ? (System.Windows.Visibility)values[1] :
                        System.Convert.ToBoolean(values[1]) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

                    // The result is Visible only if both inputs are Visible and Hidden only if
                    // both are Hidden; any mix, such as Visible with Hidden, falls to Collapsed.
                    if (first == Visibility.Visible && second == Visibility.Visible)
                        return System.Windows.Visibility.Visible;
                    else if ((first == Visibility.Hidden) && (second == Visibility.Hidden))
                        return System.Windows.Visibility.Hidden;
                    else
                        return System.Windows.Visibility.Collapsed;
                }
            return Visibility.Collapsed;
        }

        public object[] ConvertBack(object value, Type[] targetTypes,
         object parameter, CultureInfo culture)
        {
            // Throws because the combined value cannot be split back into two inputs.
            throw new NotSupportedException();
        }

        #endregion
    }
}
