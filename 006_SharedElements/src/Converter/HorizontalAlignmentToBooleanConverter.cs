/*
 * Converter that ties a HorizontalAlignment to a set of toggles. Convert reports whether the bound
 * value equals the alignment named in the parameter, as a bool, or as Visible or Collapsed when
 * the target is Visibility. ConvertBack returns the parameter's alignment only when it receives
 * true or Visible, and otherwise leaves the source alone. Turning one option off therefore never
 * overwrites a value chosen through another option.
 */
using System;
using System.Windows.Data;
using System.Windows;

namespace SharedElements.Converter
{
    [ValueConversion(typeof(HorizontalAlignment), typeof(bool))]
    public class HorizontalAlignmentToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool result = false;
            if (value is HorizontalAlignment && parameter != null)
            {
                // The parameter is parsed by enum name, for example "Center", and the match is
                // case-sensitive. An unknown name makes Enum.Parse throw.
                HorizontalAlignment param = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), parameter.ToString());
                result = param.Equals((HorizontalAlignment)value);
            }
            if (targetType == typeof(Visibility))
            {
                return result ? Visibility.Visible : Visibility.Collapsed;
            }
            return result;
        }



        /// <summary>
        /// For example, with parameter "Right", true gives Right, while false gives
        /// Binding.DoNothing.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool && parameter != null)
            {
                HorizontalAlignment param = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), parameter.ToString());
                if ((bool)value)
                {
                    return param;
                }
                else
                {
                    return Binding.DoNothing;
                }
            }
            if (value is Visibility && parameter != null)
            {
                HorizontalAlignment param = (HorizontalAlignment)Enum.Parse(typeof(HorizontalAlignment), parameter.ToString());
                if ((Visibility)value == Visibility.Visible)
                {
                    return param;
                }
                else
                {
                    return Binding.DoNothing;
                }
            }
            return Binding.DoNothing;
        }
    }
}
