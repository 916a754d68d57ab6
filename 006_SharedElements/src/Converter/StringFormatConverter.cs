using System;
using System.Globalization;
using System.Windows.Data;

namespace SharedElements.Converter
{

	/// <summary>
	/// Used to convert a binding with a specific parameter to a string value.
	/// </summary>
	[ValueConversion(typeof(string), typeof(string))]
	public class StringFormatConverter : IValueConverter
	{
		#region methods

		/// <summary>
		/// Wandelt eine Zahl in einen String für die Textanzeige.
		/// </summary>
		/// <param name="value">Für den Converter von der Quelle geliefert.</param>
		/// <param name="targetType"></param>
		/// <param name="parameter">Das Format als String.</param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// The parameter is used as the format string, so every non-null value needs a
			// converter parameter.
			if (value == null) return null;

			if (value is Int32) return String.Format(CultureInfo.CurrentCulture, parameter.ToString(), (Int32)value);
			if (value is Double) return String.Format(CultureInfo.CurrentCulture, parameter.ToString(), (Double)value);

			// A boxed nullable is either null or a plain double, so the double branch above
			// already takes every case that gets here.
			if (value is double?)
			{
				double? dValue = value as double?;
				if (dValue.HasValue == true) return String.Format(CultureInfo.CurrentCulture, parameter.ToString(), dValue.Value);

				return String.Empty;
			}

			// Any other type is formatted as an object, so strings and other numbers still honour
			// the format.
			if (value != null) return String.Format(CultureInfo.CurrentCulture, parameter.ToString(), value);

			return Binding.DoNothing;
		}

		/// <summary>
		/// Wandelt einen Text zurück in eine Zahl für die inerne Verarbeitung.
		/// </summary>
		/// <param name="value">Für den Converter von der Quelle geliefert.</param>
		/// <param name="targetType"></param>
		/// <param name="parameter"></param>
		/// <param name="culture"></param>
		/// <returns></returns>
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Parsing uses the current culture, the same culture Convert formats with.
			if (value != null)
			{
				// In den jeweiligen Typ zurück parsen.
				if (targetType.Equals(typeof(double)))
				{
                    double dOut;
                    if (double.TryParse(value.ToString(), System.Globalization.NumberStyles.Float, CultureInfo.CurrentCulture, out dOut)) return dOut;
                    return Binding.DoNothing;
				}

				if (targetType.Equals(typeof(double?)))
				{
                    double dOut;
                    if (double.TryParse(value.ToString(), System.Globalization.NumberStyles.Float, CultureInfo.CurrentCulture, out dOut)) return dOut;
                    // For a nullable target, unparsable text clears the source value to null
                    // instead of leaving it alone.
                    return null;
				}

				if (targetType.Equals(typeof(uint)))
				{
					UInt32 iOut;
                    // A uint target receives a UInt32; Float style allows a decimal point, but a
                    // fractional value still fails the parse.
                    if (UInt32.TryParse(value.ToString(), System.Globalization.NumberStyles.Float, CultureInfo.CurrentCulture, out iOut)) return iOut;
                    return Binding.DoNothing;
				}

				// Sonst kommt ein String raus.
				return value.ToString();
			}
			// A null value from the target leaves the source unchanged.
			return Binding.DoNothing;
		}

		#endregion
	}
}
