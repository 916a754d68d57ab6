using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows;

namespace Talsara.Converter
{
    /// <summary>
    /// Relationiert mehrere Boolean-Eingaben und liefert ein Boolean-Wert als Ausgabe.
    /// </summary>
    public class MultiBooleanConverter : IMultiValueConverter
    {
        /// <summary>
        /// Logische Operatoren.
        /// </summary>
        public enum LogicalOperator
        {
            /// <summary>Logisches AND.</summary>
            AND,

            /// <summary>Logisches OR.</summary>
            OR
        }

        /// <summary>
        /// Wandelt die Boolean-Eingaben in eine einzige Boolean-Ausgabe.
        /// </summary>
        /// <param name="values">Die Eingabe-Werte.</param>
        /// <param name="targetType">Der Zieltyp.</param>
        /// <param name="parameter">Der Eingabeparameter.</param>
        /// <param name="culture">Die aktuelle Kultur.</param>
        /// <returns>Das Ergebnis als Boolean oder Visibility.</returns>
        public object Convert(object[] values, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            if (values.Length > 0)
            {
                // Starting at true makes AND over no usable values give true.
                bool bResult = true;

                List<bool> oBoolValues = new List<bool>();
                foreach (var oValue in values)
                {
                    if (oValue is bool)
                    {
                        oBoolValues.Add((bool)oValue);
                    }
                    else if (oValue is Visibility)
                    {
                        // Hidden and Collapsed both count as false.
                        oBoolValues.Add((Visibility)oValue == Visibility.Visible);
                    }
                    else if (oValue is string && bool.TryParse(oValue as string, out bool bValue))
                    {
                        oBoolValues.Add(bValue);
                    }
                }

                if (Operator == LogicalOperator.AND)
                {
                    foreach (bool b in oBoolValues)
                    {
                        bResult &= b;
                    }
                }
                else if (Operator == LogicalOperator.OR)
                {
                    // OR starts at false, so with no usable values the result is false before
                    // negation.
                    bResult = false;
                    foreach (bool b in oBoolValues)
                    {
                        bResult |= b;
                    }
                }

                // Negation is applied after the combination, so Negate with AND gives NAND.
                if (Negate)
                {
                    bResult = !bResult;
                }

                // A false result maps to Collapsed, not Hidden.
                if (targetType == typeof(Visibility))
                {
                    return bResult ? Visibility.Visible : Visibility.Collapsed;
                }
                else
                {
                    return bResult;
                }
            }

            return Binding.DoNothing;
        }

        /// <summary>
        /// Wandelt einen einzelnen Wert wieder in die urspr nglichen Eingabe-Werte.
        /// </summary>
        /// <param name="value">Der zu bergebende Wert.</param>
        /// <param name="targetTypes">Die Zieltyp-Information.</param>
        /// <param name="parameter">Der Eingabeparameter.</param>
        /// <param name="culture">Die aktuelle Kultur.</param>
        /// <returns>Das Array der gewandelten Werte.</returns>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            System.Globalization.CultureInfo culture)
        {
            // Every source gets the same value back, unchanged and without negation.
            var oValues = new object[targetTypes.Length];

            // R ckgabe des Wertes f r die Eingabewerte.
            for (int i = 0; i < oValues.Length; i++)
            {
                oValues[i] = value;
            }

            return oValues;
        }

        /// <summary>
        /// Complement the result.
        /// </summary>
        public bool Negate
        {
            get;
            set;
        }

        /// <summary>
        /// Der eingestellte logische Operator.
        /// </summary>
        public LogicalOperator Operator
        {
            get;
            set;
        }
    }
}
