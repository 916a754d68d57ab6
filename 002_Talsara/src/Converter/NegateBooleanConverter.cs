using System;
using System.Windows;
using System.Windows.Data;

namespace Talsara.Converter
{
    /// <summary>
    /// Konverter zum Negieren eines boolean-Wertes. Als optionale Eigenschaft kann eingestellt werden, ob im Falle eines <see langword="null"/>-Wertes der Konverter ein true zurückgeben soll.
    /// </summary>
	[ValueConversion(typeof(bool), typeof(bool))]
    public class NegateBooleanConverter : IValueConverter
    {
        #region Fields
        private Visibility m_oVisibilityForTrue = Visibility.Visible;
        private Visibility m_oVisibilityForFalse;
        #endregion

        #region IValueConverter Member

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Values that are neither bool nor bool? are treated like null and give BoolForNull.
            bool bConvertedValue = BoolForNull;

            if (value is bool)
            {
                bool bInputValue = (bool)value;
                bConvertedValue = !bInputValue;
            }
            else if (value is bool?)
            {
                bool? oInputValue = value as bool?;
                if (oInputValue.HasValue)
                {
                    bConvertedValue = !oInputValue.Value;
                }
                else
                {
                    bConvertedValue = BoolForNull;
                }
            }
            // Unterscheidung ob <see cref="System.Windows.Visibility"/> erwartet wird
            if (targetType == typeof(Visibility))
            {
                if (bConvertedValue)
                {
                    return VisibilityForTrue;
                }
                return VisibilityForFalse;
            }
            // Fallback => es wird irgendein boolean erwartet
            return bConvertedValue;
        }

        /// <summary>
        /// Diese Methode macht die konvertierung "retour". Ein boolischer Wert wird also wie in der <see cref="NegateBooleanConverter.Convert"/> Methode negiert zurückgegeben.
        /// Nicht konvertierbare Werte werden selbst zurückgegeben. <see cref="IValueConverter.ConvertBack"/>
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool bParsedValue;
            // Also accepts strings like "True", so text bindings negate too; values that do not
            // parse are passed back unchanged.
            if (value != null && bool.TryParse(value.ToString(), out bParsedValue) )
            {
                return !bParsedValue;
            }
            return value;
        }
        #endregion

        /// <summary>
        /// Enthaelt die Visibility, die im "true"-Fall der Konvertierung zurückgegeben werden soll.
        /// </summary>
        public Visibility VisibilityForTrue { get { return m_oVisibilityForTrue; } set { m_oVisibilityForTrue = value; } }

        /// <summary>
        /// Enthaelt die Visibility, die im "false"-Fall der Konvertierung zurückgegeben werden soll.
        /// </summary>
        public Visibility VisibilityForFalse { get { return m_oVisibilityForFalse; } set { m_oVisibilityForFalse = value; } }

        /// <summary>
        /// In Rahmen der Konvertierung ohne explizites boolisches Ergebnis (ohne <see cref="NegateBooleanConverter.VisibilityForFalse"/> und <see cref="NegateBooleanConverter.VisibilityForTrue"/>) bestimmt diese Eigenschaft das Konvertierungsergebnis für einen <see langword="null"/>-Wert.
        /// </summary>
        public bool BoolForNull { get; set; }
    }
}
