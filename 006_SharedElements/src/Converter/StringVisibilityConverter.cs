/*
 * One-way converter to Visibility that matches text. Without a parameter it shows the element only
 * when the value's text is empty; with a parameter it shows it only when the value's text equals
 * the parameter's text.
 */
namespace SharedElements.Converter
{
    using System.Windows;
    using System.Windows.Data;

    [ValueConversion( typeof( string ), typeof( Visibility ) )]
    public class StringVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert( object value,
                               System.Type targetType,
                               object parameter,
                               System.Globalization.CultureInfo culture )
        {
            // value.ToString() is called unguarded, so value must not be null. The comparison is
            // ordinal and case-sensitive: with parameter "Open", the value "Open" gives Visible
            // and "open" gives Hidden.
            if( ( parameter == null && string.IsNullOrEmpty( value.ToString() ) ) ||
                parameter != null && value.ToString().Equals( parameter.ToString() ) )
            {
                return Visibility.Visible;
            }
            return Visibility.Hidden;
        }

        /// <summary>
        /// One-way only; null comes back.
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
