using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SharedElements.Converter
{
	public class MultiStringFormatConverter : IMultiValueConverter
	{
		/// <summary>
		/// The converter parameter is the composite format string and the bound values fill its
		/// placeholders, e.g. "{0} of {1}" with 3 and 5 gives "3 of 5".
		/// </summary>
		public object Convert(object[] values, Type targetType,object parameter, CultureInfo culture)
		{
			// Die Parameter enthälten die in diesem Fall benötigte Formatangabe
			return string.Format(culture, parameter as string, values);
		}

		/// <summary>
		/// One-way only; two-way bindings throw here.
		/// </summary>
		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			// Wird zur Zeit nicht benötigt
			throw new NotImplementedException("Wird zur Zeit nicht benötigt");
		}
	}
}
