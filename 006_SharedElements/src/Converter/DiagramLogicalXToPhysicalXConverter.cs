/*
 * Converts an X coordinate between logical diagram units and physical units for WPF bindings,
 * passing both directions to static DiagramControl helpers relative to the settable Origin point.
 * Input that is null, or whose string form does not parse as a double, returns Binding.DoNothing,
 * so the other side of the binding keeps its value.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;
using SharedElements.Diagram;


namespace SharedElements.Converter
{
	[ValueConversion(typeof(object), typeof(int))]
	public class DiagramLogicalXToPhysicalXConverter : IValueConverter
	{
		#region IValueConverter Members
		public Point Origin
		{
			get;
			set;
		}


		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			double dValue;
			if (value != null && Double.TryParse(value.ToString(), out dValue))
			{
				return DiagramControl.ConvertLogicalXToPhysicalX(dValue, this.Origin);
			}
			else
			{
				return Binding.DoNothing;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			double dValue;
			if (value != null && Double.TryParse(value.ToString(), out dValue))
			{
				return DiagramControl.ConvertPhysicalXToLogicalX(dValue, this.Origin);
			}
			else
			{
				return Binding.DoNothing;
			}
		}
		#endregion
	}
}
