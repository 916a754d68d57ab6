/*
 * Reduces the numeric bound values to their minimum, maximum or sum, as chosen by Aggregate. The
 * result is then passed to ConverterServices.ChangeType together with ResultType and
 * FormatProvider.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Linq;
using Talsara.Services.Tools;
using System.Globalization;

namespace Talsara.Converter
{
    public class DoubleAggregationConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var dblList = new List<double>();

            // A null or empty values array returns a plain double.NaN, without going through
            // ChangeType.
            if ((values != null) && (values.Length > 0))
            {
                foreach(var oValue in values)
                {
                    if (oValue != null)
                    {
                        // Only double, decimal, int and float values are counted. Other types,
                        // such as long or string, and nulls are skipped. For example, {3, 2.5m,
                        // "x"} gives the list {3, 2.5}, whose Sum is 5.5.
                        if ((oValue is double) || (oValue is decimal))
                        {
                            dblList.Add(oValue is decimal ? (double)(decimal)oValue : (double)oValue);
                        }
                        else if (oValue is int)
                        {
                            dblList.Add((int)oValue);
                        }
                        else if (oValue is float)
                        {
                            dblList.Add((float)oValue);
                        }
                    }
                }

                // If no value was numeric, NaN is still handed to ChangeType.
                double result = double.NaN;

                if (dblList.Count > 0)
                {
                    // An unset Aggregate has the value 0, which is Min.
                    switch (Aggregate)
                    {
                        case Aggregation.Min:
                            result = dblList.Min();
                            break;
                        case Aggregation.Max:
                            result = dblList.Max();
                            break;
                        case Aggregation.Sum:
                            result = dblList.Sum();
                            break;
                    }
                }

                return ConverterServices.ChangeType(result, ResultType, FormatProvider);
            }

            return double.NaN;
        }        

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public enum Aggregation
        {
            /// <summary>
            /// Berechnet den MIN-Wert
            /// </summary>
            Min,

            /// <summary>
            /// Berechnet den MAX-Wert
            /// </summary>
            Max,

            /// <summary>
            /// Berechnet die SUMME der einzelnen Werte
            /// </summary>
            Sum
        }

        public Aggregation Aggregate
        {
            get;
            set;
        }

        public Type ResultType
        {
            get;
            set;
        }
        
        public System.Globalization.CultureInfo FormatProvider
        {
            get;
            set;
        }
    }
}
