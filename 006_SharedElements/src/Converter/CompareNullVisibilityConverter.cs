using System;
using System.Windows.Data;
using System.Windows.Converters;
using System.Windows;

namespace SharedElements.Converter
{
    /// <summary>
    /// compares null and returns visibility value
    /// </summary>
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class CompareNullVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// converting
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // With no parameter, a null value gives Visible. With any parameter the meaning flips,
            // and a non-null value gives Visible. The other case is Hidden, so layout space is
            // kept.
            if (parameter==null)
                return(value == null ? Visibility.Visible : Visibility.Hidden);

            return (value != null ? Visibility.Visible : Visibility.Hidden);
        }

        /// <summary>
        /// convert back
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: the reverse conversion always yields null.
            return null;
        }

        #endregion
    }
}
