/*
 * One-way converter that hides an element when the bound value is null or its ToString() text is
 * empty, and shows it otherwise. Any object works, not only strings.
 */
namespace SharedElements.Converter
{
    using System.Windows;
    using System.Windows.Data;

    [ValueConversion( typeof( string ), typeof( Visibility ) )]
    public class StringEmptyVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert( object value,
                               System.Type targetType,
                               object parameter,
                               System.Globalization.CultureInfo culture )
        {
            // Only truly empty text hides: "" gives Hidden, while " " gives Visible because
            // whitespace is not empty.
            if( value == null ||
                string.IsNullOrEmpty( value.ToString() ) )
            {
                return Visibility.Hidden;
            }
            return Visibility.Visible;
        }

        /// <summary>
        /// No reverse conversion; null is returned.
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
