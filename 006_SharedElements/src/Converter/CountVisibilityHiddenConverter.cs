/*
 * One-way converter from an int count to Visibility: Hidden when the parameter is null or equals
 * the count, Visible otherwise. Hidden keeps the element's layout space, unlike Collapsed.
 */
namespace SharedElements.Converter
{
    using System.Windows;
    using System.Windows.Data;

    [ValueConversion( typeof( int ), typeof( Visibility ) )]
    public class CountVisibilityHiddenConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert( object value,
                               System.Type targetType,
                               object parameter,
                               System.Globalization.CultureInfo culture )
        {
            // The parameter, typically a string in XAML, goes through Convert.ToInt32, while value
            // must be a boxed int or the cast throws. For example, with parameter "0" a count of 0
            // gives Hidden and 3 gives Visible; with no parameter the result is always Hidden.
            if( parameter == null ||
                System.Convert.ToInt32( parameter ) == ( int ) value )
            {
                return Visibility.Hidden;
            }
            return Visibility.Visible;
        }

        /// <summary>
        /// Only one-way bindings are supported; conversion back yields null.
        /// </summary>
        public object ConvertBack( object value,
                                   System.Type targetType,
                                   object parameter,
                                   System.Globalization.CultureInfo culture )
        {
            return null;
        }

        #endregion
    }
}
