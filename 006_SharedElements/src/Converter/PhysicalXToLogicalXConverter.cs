/*
 * Converts an X coordinate between physical and logical space of the Drawing given as
 * ConverterParameter. Only X is converted, through a point whose Y is 0. Convert rounds the result
 * to one decimal, and ConvertBack accepts any value whose string form parses as a double.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SharedElements.Tools;
using DynamicGeometry;
using System.Windows;
using System.Windows.Controls;
using Math = System.Math;

namespace SharedElements.Converter
{
    [ValueConversion(typeof(double), typeof(double))]
    public class PhysicalXToLogicalXConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing or wrong-type parameter gives a null drawing; what the point conversion
            // does then is up to GeometryHelper.PhysicalPointToLogical.
            Drawing drawing = parameter as Drawing;
            if (value is Double)
            {
                Point p1 = new Point((double)value, 0);
                // Rounded for display; for example, a logical X of 2.36 is shown as 2.4.
                return Math.Round(GeometryHelper.PhysicalPointToLogical(p1, drawing).X,1);                
            }
            // Values that aren't doubles pass through unchanged.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Drawing drawing = parameter as Drawing;
            double dblValue;
            // Handles typed text as well as numbers; TryParse here uses the current culture, not
            // the culture argument, and unparseable input is returned unchanged.
            if (value != null && double.TryParse(value.ToString(), out dblValue))
            {
                Point p1 = new Point(dblValue, 0);
                return GeometryHelper.LogicalPointToPhysical(p1, drawing).X;
            }
            return value;
        }
    }
}
