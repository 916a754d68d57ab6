using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media;

namespace SharedElements.Converter
{
    /// <summary>
    /// Liefert ein Negatives ScaleTransform für die übergebenen Breiten/Höhen zurück
    /// Wenn die Summe der werte z.B. -50 ist.
    /// </summary>
    public class NegateRectangleWidthConverter : IMultiValueConverter
    {
        /// <summary>
        /// Konvertieren
        /// </summary>
        /// <param name="values">3 double parameter: Position, abzuziehende Distanz, Breite</param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Double.MinValue marks that no number has been seen yet. The first double is the
            // start value, and every later double is subtracted. Values that are not doubles are
            // ignored. For example, 100, 30 and 120 give -50, which is mirrored.
            double dWidth = Double.MinValue;

            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] is double)
                {
                    if (dWidth == Double.MinValue)
                    {
                        dWidth = (double)values[i];
                        continue;
                    }
                    else
                    {
                        dWidth -= (double)values[i];
                    }
                }
            }

            // If no double arrived, dWidth is still Double.MinValue, and the result is mirrored.
            if (dWidth < 0)
            {
                // A ScaleX of -1 flips the element horizontally around its render origin.
                return new ScaleTransform(-1, 1);
            }
            else
            {
                return new ScaleTransform(1, 1);
            }
        }

        /// <summary>
        /// Wird nicht genutzt
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetTypes"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings may use this converter.
            throw new NotImplementedException("Wird zur Zeit nicht benötigt");
        }
    }
}
