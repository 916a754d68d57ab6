/*
 * Converts a number, or anything whose text parses as a double, into a GridLength in the unit
 * given by UnitType, and converts back to the plain double. The class derives from
 * FrameworkElement so that UnitType can be a dependency property; its default is Pixel.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace Talsara.Converter
{
    [ValueConversion(typeof(int), typeof(GridLength))]
    public class ValueToGridLengthConverter : FrameworkElement, System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// The owner type comes from the static initializer that is running, which belongs to this
        /// class.
        /// </summary>
        public static readonly DependencyProperty UnitTypeProperty = DependencyProperty.Register(
            "UnitType", typeof(GridUnitType), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(GridUnitType.Pixel));

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double d;
            // Parsing the ToString text accepts ints, doubles and numeric strings alike, using the
            // current culture. For example, 120 gives a 120-pixel length. Input that is null or
            // not numeric returns null.
            if (value != null && double.TryParse(value.ToString(), out d))
            {
                return new GridLength(d, UnitType);
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is GridLength)
            {
                // Only the numeric value goes back; the unit type is dropped.
                return ((GridLength)value).Value;
            }
            else
            {
                return Binding.DoNothing;
            }
        }

        public GridUnitType UnitType
        {
            get { return (GridUnitType)GetValue(UnitTypeProperty); }
            set { SetValue(UnitTypeProperty, value); }
        }

        #endregion
    }
}
