/*
 * Maps points between physical and logical coordinates through GeometryHelper, using the Drawing
 * passed as the converter parameter.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DynamicGeometry;
using SharedElements.Tools;

namespace SharedElements.Converter
{
	[ValueConversion(typeof(Point),typeof(Point))]
	public class PhysicalToLogicalConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A parameter that is not a Drawing becomes null here; values that are not Points are
			// returned unchanged.
			Drawing oDrawing = parameter as Drawing;
			if (value is Point)
				return GeometryHelper.PhysicalPointToLogical((Point)value, oDrawing);

			return value;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			Drawing oDrawing = parameter as Drawing;
			if (value is Point)
				return GeometryHelper.LogicalPointToPhysical((Point)value, oDrawing);

			return value;
		}

		#endregion
	}
}
