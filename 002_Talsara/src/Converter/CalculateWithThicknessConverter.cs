/*
 * Combines a binding's values into one double. Numbers are taken as they are, strings are parsed,
 * and a Thickness contributes the sum of its selected sides. The first value that is not skipped
 * seeds the result, and each later one is added or subtracted according to Operator, so the order
 * of the bindings matters for SUB.
 */
namespace Talsara.Converter
{
    using System;
    using System.Windows.Data;
    using System.Globalization;
    using System.Windows;

    public class CalculateWithThicknessConverter : IMultiValueConverter
    {
        public enum OperatorEnum
        {
            ADD,
            SUB,
        }

        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double? dResult = null;

            // Example with SUB and with Top and Bottom set: the values 100 and
            // Thickness(5,10,5,10) give 100 - (10 + 10) = 80. An empty array returns null.
            foreach (Object oValue in values)
            {
                double dCurrent = 0;
                if (oValue is double)
                {
                    dCurrent = (double)oValue;
                }
                else if (oValue is int)
                {
                    dCurrent = (int)oValue;
                }
                else if (oValue is float)
                {
                    dCurrent = (float)oValue;
                }
                else if (oValue is string)
                {
                    // A string that does not parse is skipped entirely. A value of any other
                    // unlisted type falls through with 0 and still takes part.
                    if (Double.TryParse(oValue.ToString(), out dCurrent) == false)
                    {
                        continue;
                    }
                }
                else if (oValue is Thickness)
                {
                    // Only the sides whose flag is true are summed; with no flag set, the
                    // Thickness counts as 0.
                    Thickness oThickness  = (Thickness)oValue;
                    if(this.CalculateWithTop)
                    {
                        dCurrent += oThickness.Top;
                    }
                    if(this.CalculateWithBottom)
                    {
                        dCurrent += oThickness.Bottom;
                    }
                    if(this.CalculateWithLeft)
                    {
                        dCurrent += oThickness.Left;
                    }
                    if(this.CalculateWithRight)
                    {
                        dCurrent += oThickness.Right;
                    }
                   
                }

                if (dResult.HasValue == false)
                {
                    dResult = dCurrent;
                }
                else
                {
                    if (this.Operator == OperatorEnum.ADD)
                    {
                        dResult = dResult + dCurrent;
                    }
                    else if (this.Operator == OperatorEnum.SUB)
                    {
                        dResult = dResult - dCurrent;
                    }
                }

            }
            return dResult;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

        #region Public Propertys

        /// <summary>
        /// Defaults to ADD, the first enum member, when it is not set in XAML.
        /// </summary>
        public OperatorEnum Operator { get; set; }

        public bool CalculateWithTop{ get;set; }

        public bool CalculateWithBottom { get;set; }

        public bool CalculateWithLeft{ get;set; }

        public bool CalculateWithRight { get;set; }

        #endregion
    }
}
