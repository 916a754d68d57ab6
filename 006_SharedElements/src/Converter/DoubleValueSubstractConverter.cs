/*
 * Subtracts the parameter on the way to the target and adds it back on the way to the source,
 * reading both numbers in the invariant culture.
 */
using System;

using System.Windows.Data;

using System.Globalization;


namespace SharedElements.Converter {
	/// <summary>
	/// Subtracts the parameter from the value: 50 with parameter -16 gives 66, 50 with 8 gives 42.
	/// </summary>
	public class DoubleValueSubstractConverter : IValueConverter {

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			// A null value gives 0.0 instead of failing.
			if(value == null) {
				return 0.0;
			}
			// Without a parameter, the value passes through and is only converted to double.
			if(parameter == null) {
				return System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
			}
			return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) - System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			if(value == null) {
				return 0.0;
			}
			if(parameter == null) {
				return System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
			}
			// Adding undoes the subtraction: 42 with parameter 8 gives 50 again.
			return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) + System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
		}
	}
}
