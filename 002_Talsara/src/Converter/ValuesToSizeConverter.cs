/*
 * Builds a Size from two bound values, width first and height second, by parsing their text as
 * doubles. It also splits a Size back into its width and height.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Talsara.Converter
{
    public class ValuesToSizeConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Exactly two non-null values are required. In every other case an ArgumentException
            // is thrown.
            if (values.Length != 2 || values[0] == null || values[1] == null)
            {
                throw new ArgumentException("ValuesToPointConverter: Es müssen genau zwei Werte angegeben werden.");
            }

            double dWidth, dHeigth;
            if (double.TryParse(values[0].ToString(), out dWidth) &&
                double.TryParse(values[1].ToString(), out dHeigth))
            {
                return new System.Windows.Size(dWidth, dHeigth);
            }

            // If either text does not parse as a double, the target is left unchanged.
            return Binding.DoNothing;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is Size)
            {
                Size oSize = (Size)value;

                return new object[] { oSize.Width, oSize.Height };
            }

            // Any value that is not a Size gives no source values.
            return null;
        }
    }
}
