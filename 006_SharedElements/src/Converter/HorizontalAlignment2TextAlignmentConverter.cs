/*
 * Converts HorizontalAlignment to TextAlignment and back again, for XAML bindings. Left, Center
 * and Right map onto each other directly, and Stretch pairs with Justify.
 */
namespace SharedElements.Converter
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    [ValueConversion(typeof(HorizontalAlignment), typeof(TextAlignment))]
    public class HorizontalAlignment2TextAlignmentConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a HorizontalAlignment, such as null or a string, falls through
            // to Left.
            if (value is HorizontalAlignment)
            {
                // Konvertieren in einen Text Alignment
                switch ((HorizontalAlignment)value)
                {
                    case HorizontalAlignment.Left:
                        return TextAlignment.Left;
                    case HorizontalAlignment.Center:
                        return TextAlignment.Center;
                    case HorizontalAlignment.Right:
                        return TextAlignment.Right;
                    case HorizontalAlignment.Stretch:
                        return TextAlignment.Justify;
                }
            }

            // Left is also the fallback for a value outside the four named members.
            return TextAlignment.Left;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Zurückrechnung
            if (value is TextAlignment)
            {
                switch ((TextAlignment)value)
                {
                    case TextAlignment.Left:
                        return HorizontalAlignment.Left;
                    case TextAlignment.Center:
                        return HorizontalAlignment.Center;
                    case TextAlignment.Right:
                        return HorizontalAlignment.Right;
                    case TextAlignment.Justify:
                        return HorizontalAlignment.Stretch;
                }
            }

            return HorizontalAlignment.Left;
        }
    }
}
