/*
 * Maps a Y value between logical and physical diagram coordinates relative to Origin, handing the
 * arithmetic to static methods of DiagramControl.
 */
using System;
using System.Windows.Data;
using System.Windows;
using System.Globalization;

namespace SharedElements.Converter
{
    [ValueConversion(typeof(object), typeof(Int32))]
    public class DiagramLogicalYToPhysicalYConverter : IValueConverter
    {
        #region Properties
        /// <summary>
        /// Set this before the binding first evaluates; until then it is the default point (0,0).
        /// </summary>
        public Point Origin { get; set; }
        #endregion

        #region Methods
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double dValue;
            // The value is parsed from its string form, so both numbers and numeric strings are
            // accepted; parsing uses the current culture, not the culture argument.
            if (value != null && Double.TryParse(value.ToString(), out dValue))
            {
                return Diagram.DiagramControl.ConvertLogicalYToPhysicalY(dValue, this.Origin);
            }
            // Binding.DoNothing leaves the target property as it is instead of writing a value.
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double dValue;
            if (value != null && Double.TryParse(value.ToString(), out dValue))
            {
                return Diagram.DiagramControl.ConvertPhysicalYToLogicalY(dValue, this.Origin);
            }
            // Here DoNothing leaves the source untouched.
            return Binding.DoNothing;
        }
        #endregion
    }
}
