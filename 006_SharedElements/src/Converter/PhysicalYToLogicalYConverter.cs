/*
 * Converts a Y coordinate between physical and logical units through GeometryHelper, using the
 * ConverterParameter as the Drawing. Only the Y part of a point with X = 0 is converted.
 */
namespace SharedElements.Converter
{
    using System;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;

    using DynamicGeometry;

    using Tools;
    using Math = System.Math;

    [ValueConversion(typeof(double), typeof(double))]
    public class PhysicalYToLogicalYConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The Drawing is null when the parameter is not a Drawing.
            var oDrawing = parameter as Drawing;

            if (value is double)
            {
                // The result is rounded to one decimal for display, for example 12.345 to 12.3. A
                // value that is not a double is returned unchanged.
                return Math.Round(GeometryHelper.PhysicalPointToLogical(new Point(0, (double)value), oDrawing).Y, 1);
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var oDrawing = parameter as Drawing;

            double dTemp;
            // The value is parsed from its text with double.TryParse, which uses the current
            // thread culture rather than the culture argument.
            if (value != null && double.TryParse(value.ToString(), out dTemp))
            {
                return GeometryHelper.LogicalPointToPhysical(new Point(0, dTemp), oDrawing).Y;
            }

            // Text that does not parse is returned as is.
            return value;
        }
    }
}
