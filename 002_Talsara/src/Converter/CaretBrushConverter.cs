/*
 * Turns a SolidColorBrush into a fully opaque brush of the inverted colour, so that a caret stays
 * visible on that background. Both directions apply the same inversion, so converting back
 * restores the original RGB channels. Any input that is not a SolidColorBrush yields a transparent
 * brush.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace Talsara.Converter
{
    /// <summary>
    /// Konverter dient der Konvertierung einer Fensterhintergrund <see cref="SolidColorBrush"/>-Eingabe in eine kontrastreiche <c>Caret-<see cref="SolidColorBrush"/></c> -Ausgabe
    /// zur Darstellung eines kontrastreichen Cursors in <strong><see cref="System.Windows.Controls.TextBox"/></strong>, ...
    /// </summary>
	[ValueConversion(typeof(Brush), typeof(Brush))]
    public class CaretBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            SolidColorBrush oBrush = value as SolidColorBrush;
            if (object.ReferenceEquals(oBrush, null))
            {
                // Null, gradient and image brushes all end up here and get transparent black.
                return new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            }

            Color oColor = oBrush.Color;
            // Each channel becomes 255 minus its value, which always stays within a byte. For
            // example, (30, 144, 255) becomes (225, 111, 0). Alpha is forced to 255, even for a
            // semi-transparent input.
            return new SolidColorBrush(Color.FromArgb(255, System.Convert.ToByte(255 - oColor.R), System.Convert.ToByte(255 - oColor.G), System.Convert.ToByte(255 - oColor.B)));
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            SolidColorBrush oBrush = value as SolidColorBrush;
            if (object.ReferenceEquals(oBrush, null))
            {
                // ConvertBack treats a non-solid input the same way as Convert does.
                return new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            }

            Color oColor = oBrush.Color;
            return new SolidColorBrush(Color.FromArgb(255, System.Convert.ToByte(255 - oColor.R), System.Convert.ToByte(255 - oColor.G), System.Convert.ToByte(255 - oColor.B)));
        }
    }
}
