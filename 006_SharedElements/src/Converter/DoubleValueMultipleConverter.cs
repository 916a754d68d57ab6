/*
 * Scales a bound number by a factor given in the converter parameter, and ConvertBack divides by
 * that factor again.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;

namespace SharedElements.Converter
{
	public class DoubleValueMultipleConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// A null or NaN value becomes 1. Otherwise value "2.5" with parameter "4" gives 10,
			// and with no parameter the value passes through as a double.
			if (value == null || Double.IsNaN(System.Convert.ToDouble(value, CultureInfo.InvariantCulture)))
				return (double)1;

			else if (value != null && parameter != null)
				return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) * System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
			else
				return System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The division happens only for a positive parameter, so 10 with "4" gives 2.5; a zero
			// or negative parameter returns the value unchanged.
			if (value == null)
				return 1;
			else if (value != null && parameter != null && System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture) > 0)
				return (System.Convert.ToDouble(value, CultureInfo.InvariantCulture) / System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture));
			else
				return System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}
		#endregion
	}
}
