/*
 * Maps Visible to NegateOfVisible and maps Hidden or Collapsed to Visible, in both directions, so
 * one element can be shown exactly when another is not.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Talsara.Converter
{
    [ValueConversion(typeof(Visibility), typeof(Visibility))]
    public class NegateVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// Collapsed by default; set it to Hidden to keep the element's layout space while it isn't
        /// visible.
        /// </summary>
        private Visibility m_oNegateOfVisible = Visibility.Collapsed;
 
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that is not a Visibility returns DoNothing, so the target keeps its current
            // value.
            if (value != null && value is Visibility)
            {
                Visibility enumValue = (Visibility)value;
                if (enumValue == Visibility.Visible)
                {
                    return NegateOfVisible;   
                }
                else
                {
                    return Visibility.Visible; 
                }
            }
            return Binding.DoNothing;
        }

        /// <summary>
        /// Uses the same mapping as Convert, so with the default, Visible goes to Collapsed and
        /// Collapsed goes back to Visible.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is Visibility)
            {
                Visibility enumValue = (Visibility)value;
                if (enumValue == Visibility.Visible)
                {
                    return 
                        NegateOfVisible;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
            return Binding.DoNothing;
        }

        /// <summary>
        /// Der jeweils genegierte Wert, wenn auf 'Visible' getestet wird.
        /// Ansonsten wird immer 'Visible' zurückgeliefert.
        /// </summary>
        public Visibility NegateOfVisible
        {
            get { return m_oNegateOfVisible; }
            set { m_oNegateOfVisible = value; }
        }
    }
}
