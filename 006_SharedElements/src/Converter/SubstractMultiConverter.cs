/*
 * Subtracts bound numbers from each other. The first double in the values becomes the start, each
 * later double is subtracted from it, and a true bool parameter returns the absolute difference.
 */
#region

using System;
using System.Globalization;
using System.Windows.Data;

#endregion

namespace SharedElements.Converter
{
	public class SubstractMultiConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			double result = double.MinValue;
			for (int i = 0; i < values.Length; i++)
			{
				if (values[i] is double)
				{
					// double.MinValue marks that no double has been seen yet. For example, values
					// 10, "x", 3 and 2 give 10 − 3 − 2 = 5, because the string is skipped. If no
					// value is a double, the result stays double.MinValue.
					if (Math.Abs(result - double.MinValue) < 0.0001)
					{
						result = (double)values[i];
					}
					else
					{
						result -= (double)values[i];
					}
				}
			}

			if (parameter is bool && (bool)parameter)
			{
				return Math.Abs(result);
			}
			else
			{
				return result;
			}
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException("Wird zur Zeit nicht benötigt");
		}
	}
}
