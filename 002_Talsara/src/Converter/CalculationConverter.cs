/*
 * Combines several bound values into one double by folding them from left to right with the single
 * operation held in Operator, for use in a XAML MultiBinding. Convert gives up with
 * Binding.DoNothing when there are no values or when any non-null value is not IConvertible.
 * ConvertBack never writes anything back to the sources.
 */
using System;
using System.Windows.Data;

namespace Talsara.Converter
{
    /// <summary>
    /// Dieser Konverter kann mit mehreren Eingangswerten arbeiten und diese zur Berechnung mit der angegebenen Berechnungsoperation heranziehen.
    /// Er ist somit vielseitig verwendbar, um im XAML-Dialog Berechnungen anzustellen.
    /// </summary>
    public sealed class CalculationConverter : IMultiValueConverter
    {
        /// <summary>
        /// Operator starts at add, the first member, when XAML does not set it.
        /// </summary>
        public enum CalculationOperatior { add, sub, div, mul}

        /// <summary>
        /// Fills one Binding.DoNothing per target type so that each source binding keeps its
        /// current value.
        /// </summary>
        private object[] CreateBlankConvertBackArray(Type[] targetTypes)
        {
            object[] oArray = new object[targetTypes.Length];
            for (int i = 0; i < oArray.Length; i++)
            {
                oArray[i] = Binding.DoNothing;
            }
            return oArray;
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Length <= 0)
            {
                return Binding.DoNothing;
            }
            foreach (object oValue in values)
            {
                if (oValue != null && !(oValue is IConvertible))
                {
                    return Binding.DoNothing;
                }
            }
            // The first value seeds the result. With sub and the values 10, 3 and 2 the result is
            // 10 - 3 - 2 = 5.
            double dResult = System.Convert.ToDouble(values[0]);
            for (int i = 1; i < values.Length; i++)
            {
                double dNewValue = System.Convert.ToDouble(values[i]);
                switch (Operator)
                {
                    case CalculationOperatior.add:
                        dResult += dNewValue;
                        break;
                    case CalculationOperatior.sub:
                        dResult -= dNewValue;
                        break;
                    case CalculationOperatior.div:
                        // A zero divisor is skipped and the running result is kept. With div and
                        // the values 12, 0 and 4 the result is 12 / 4 = 3.
                        if (dNewValue != 0)
                        {
                            dResult /= dNewValue;
                        }
                        break;
                    case CalculationOperatior.mul:
                        dResult *= dNewValue;
                        break;
                    default:
                        break;
                }
            }
            // The result is a boxed double whatever targetType asks for.
            return dResult;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            object[] oArray = CreateBlankConvertBackArray(targetTypes);
            return oArray;
        }

        /// <summary>
        /// Dient der Auswahl der arithmetischen Operation für die Berechnung der einzelnen Werte
        /// </summary>
        public CalculationOperatior Operator { get; set; }
    }
}
