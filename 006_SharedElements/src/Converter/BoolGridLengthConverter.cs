using System;
using System.Windows.Converters;
using System.Windows.Data;

namespace SharedElements.Converter
{
    /// <summary>
    /// converts bool to gridlength width
    /// </summary>
    [ValueConversion(typeof(bool), typeof(System.Windows.GridLength))]
    public class BoolGridLengthConverter : IValueConverter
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
            // A value that is not a bool, including null, throws here.
            bool bValue = (bool)value;

            string strDefWidth;
            if (bValue)
            {
                // True gives a star width that takes the remaining space; false gives zero width,
                // so the column collapses.
                strDefWidth = "*";
            }
            else
            {
                strDefWidth = "0";
            }

            System.Windows.GridLengthConverter oGridConverter = new System.Windows.GridLengthConverter();
            System.Windows.GridLength oDefWidth = (System.Windows.GridLength)oGridConverter.ConvertFromString(strDefWidth);

            return oDefWidth;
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
