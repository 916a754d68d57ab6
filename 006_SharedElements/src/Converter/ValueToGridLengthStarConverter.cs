using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;

namespace SharedElements.Converter
{
    /// <summary>
    /// Konvertiert eine Fließkommazahl oder Array in die jeweils andere Form.
    /// </summary>
    [ValueConversion(typeof(System.Int32[]), typeof(System.Windows.GridLength))]
    public class ValueToGridLengthStarConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Konvertiert vom WPF-Datentyp in den Datentyp des Envelops.
        /// Dabei erfolgt die Konvertierung gegenteilig.
        /// </summary>
        /// <param name="value">Der Eingangswert.</param>
        /// <param name="targetType">Der Typ, auf welchen konvertiert werden soll.</param>
        /// <param name="parameter">Ein optionaler Parameter.</param>
        /// <param name="culture">Die zu verwendende Globalisierung.</param>
        /// <returns>Der konvertierte Wert.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Konvertieren von WPF-RowDefinition auf ArrangeEnvelope.Height
            if (value is double)
            {
                // NaN is passed on as Binding.DoNothing, so the target keeps its current
                // GridLength rather than getting an invalid star size.
                if (double.IsNaN((double)value)) return Binding.DoNothing;
                // The value is already a double, so this conversion only copies it.
                double SettingValue = System.Convert.ToDouble(value, 
                                                              CultureInfo.InvariantCulture);

                // Without a parameter, the value becomes the star weight directly.
                if (parameter != null)
                {
                    // +/- x ist gewünscht
                    double ParameterValue = System.Convert.ToDouble(parameter, 
                                                                    CultureInfo.InvariantCulture);
                    // With a parameter, the complement is used. For example, parameter 1 and value
                    // 0.3 give 0.7*, so two rows bound with and without the parameter split the
                    // space 30 to 70. The parameter is parsed with the invariant culture, so a
                    // decimal point is expected.
                    SettingValue = ParameterValue - SettingValue;
                }

                // GridLength rejects negative values, so a value larger than the parameter throws
                // here.
                return new GridLength(SettingValue, GridUnitType.Star);
            }
            // Anything other than a double gives null, not DoNothing.
            return null;
        }

        /// <summary>
        /// Konvertiert vom Datentyp des Envelops auf den WPF-Datentyp.
        /// Dabei erfolgt die Konvertierung gegenteilig.
        /// </summary>
        /// <param name="value">Der Eingangswert.</param>
        /// <param name="targetType">Der Typ, auf welchen konvertiert werden soll.</param>
        /// <param name="parameter">Ein optionaler Parameter.</param>
        /// <param name="culture">Die zu verwendende Globalisierung.</param>
        /// <returns>Der konvertierte Wert.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Konvertieren von ArrangeEnvelope.Height auf WPF-RowDefinition
            if (value is GridLength)
            {
                // This returns the star weight. With a parameter, the complement is taken as in
                // Convert.
                double BackValue = ((GridLength)value).Value;
                if (parameter != null)
                {
                    BackValue = System.Convert.ToDouble(parameter,
                                                        CultureInfo.InvariantCulture) - BackValue;
                }
                return BackValue;
            }
            else
            {
                // -1 marks input that is not a GridLength.
                return -1;
            }
        }

        #endregion
    }
}
