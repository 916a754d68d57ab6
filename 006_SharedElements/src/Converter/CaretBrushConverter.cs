/*
 * Turns a solid-colour brush into a new brush whose red, green and blue channels are inverted and
 * whose alpha is 0. Convert and ConvertBack use the same mapping.
 */
#region

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

#endregion

namespace SharedElements.Converter
{
	[ValueConversion(typeof(Brush), typeof(Brush))]
	public class CaretBrushConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var brush = value as SolidColorBrush;
			// Any value that is not a SolidColorBrush, including null or a gradient brush, yields
			// transparent black.
			if (ReferenceEquals(brush,null))
				return new SolidColorBrush(Color.FromArgb((byte)0, (byte)0, (byte)0, (byte)0));
			var color = brush.Color;

			// Each channel becomes 255 minus itself, so R=200 gives 55. The result stays within
			// 0..255, so ToByte cannot overflow.
			return new SolidColorBrush(Color.FromArgb((byte)0, System.Convert.ToByte(255 - color.R), System.Convert.ToByte(255 - color.G), System.Convert.ToByte(255 - color.B)));
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var brush = value as SolidColorBrush;
			if (ReferenceEquals(brush, null))
				return new SolidColorBrush(Color.FromArgb((byte)0, (byte)0, (byte)0, (byte)0));
			var color = brush.Color;
			
			return new SolidColorBrush(Color.FromArgb((byte)0, System.Convert.ToByte(255 - color.R),System.Convert.ToByte(255 - color.G),System.Convert.ToByte(255 - color.B)));
		}
	}
}
