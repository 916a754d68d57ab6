/*
 * Turns a length into the offset that centres an element of a given size on it, and turns such an
 * offset back into the length.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace SharedElements.Converter
{
    /// <summary>
    /// Gives the position that centres an element of size parameter on a length value: 100 with
    /// parameter 8 gives 46.
    /// </summary>
    public class CenterBetweenConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return 0.0;
            }
            // A missing parameter counts as size 0, which gives half the value. Parsing uses the
            // invariant culture, so "8.5" reads the same under any culture.
            double dSize = parameter == null ? 0 : System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
            return (System.Convert.ToDouble(value, CultureInfo.InvariantCulture) - dSize) / 2;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return 0.0;
            }
            double dSize = parameter == null ? 0 : System.Convert.ToDouble(parameter, CultureInfo.InvariantCulture);
            // Inverts Convert: 46 with parameter 8 gives 46 * 2 + 8 = 100.
            return System.Convert.ToDouble(value, CultureInfo.InvariantCulture) * 2 + dSize;
        }
    }
}
