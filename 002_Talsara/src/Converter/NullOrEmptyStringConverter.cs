using System;
using System.Globalization;
using System.Windows.Data;

namespace Talsara.Converter
{
    /// <summary>
    /// Dieser Konverter prüft ob ein Text vorhanden ist. Wenn ja, wird dieser zurück gegeben ansonsten der übergebene Parameter.
    /// </summary>
    public sealed class NullOrEmptyStringConverter : IValueConverter
    {
        /// <summary>
        /// NullOrEmptyStringConverter-Konstruktor
        /// </summary>
        public NullOrEmptyStringConverter()
        {
        }

        /// <summary>Convert das von der GUI kommende Attribut.
        /// </summary>
        /// <param name="value">Der vom XAML übergebene Wert.</param>
        /// <param name="targetType">Der Typ des Wertes, der aus diese Methode zurückgegeben werden soll.</param>
        /// <param name="parameter">Hier steht der Wert, der zurückgegeben werden soll, falls value leer oder null ist.</param>
        /// <param name="culture">Culture</param>
        /// <returns>-</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A non-string value returns Binding.DoNothing, so the target keeps its current value.
            // Null or empty text returns the converter parameter. Other text is passed through
            // unchanged.
            return value != null && !(value is string) ? Binding.DoNothing : string.IsNullOrEmpty(value as string) ? parameter : value;
        }

        /// <summary>Convert das von der GUI kommende Attribut, nach dem die Änderungen im GUI vorgenommen wurden.
        /// </summary>
        /// <param name="value">Der vom XAML übergebene Wert.</param>
        /// <param name="targetType">Der Typ des Wertes, der aus diese Methode zurückgegeben werden soll.</param>
        /// <param name="parameter">Hier steht der Wert, der zurückgegeben werden soll, falls value leer oder null ist.</param>
        /// <param name="culture">Culture</param>
        /// <returns>-</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: edits in the target are never written back to the source.
            return Binding.DoNothing;
        }
    }
}
