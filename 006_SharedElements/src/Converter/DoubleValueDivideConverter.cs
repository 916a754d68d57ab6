/*
 * Binding converter that divides a numeric value by the parameter and never yields less than 1;
 * ConvertBack multiplies by the parameter instead.
 */
using System;

using System.Windows.Data;

using System.Globalization;


namespace SharedElements.Converter {
	public class DoubleValueDivideConverter : IValueConverter {


		public object Convert(object value, Type targetType, object parameter, CultureInfo culture) {
			double dbResult;

			// Null or NaN input counts as 1; a missing or non-positive parameter leaves the value
			// undivided.
			if(value == null || double.IsNaN(System.Convert.ToDouble(value, CultureInfo.InvariantCulture))) {
                dbResult = 1;
            }
			else {
				if(value != null && parameter != null && System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture) > 0) {
					dbResult = System.Convert.ToDouble(value, CultureInfo.InvariantCulture)/System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
				}
				else {
					dbResult = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
				}
			}

			// Clamps small results up: value 2 with parameter 4 gives 0.5, returned as 1, while
			// 300 with 4 gives 75.
			if(dbResult < 1) {
				return 1;
			}
			return dbResult;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
			if(value == null) {
				return 1;
			}
			if(value != null && parameter != null) {
				return System.Convert.ToDouble(value, CultureInfo.InvariantCulture)*System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
			}
			return System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
		}
	}
}
