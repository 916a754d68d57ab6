using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SharedElements.Converter
{
    /// <summary>
    /// Gives the smallest of the double values; values that are not doubles are skipped, and with
    /// none at all the target is left unset.
    /// </summary>
    public class MinValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double dResult = double.MaxValue;
            bool bFound = false;
            foreach (object oValue in values)
            {
                if (oValue is double)
                {
                    dResult = Math.Min(dResult, (double)oValue);
                    bFound = true;
                }
            }
            return bFound ? (object)dResult : DependencyProperty.UnsetValue;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
