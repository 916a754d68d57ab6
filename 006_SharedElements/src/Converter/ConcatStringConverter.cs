/*
 * Joins several bound values into one string for a WPF multi-binding. Null inputs are dropped, and
 * the rest are turned into strings in order. If a ConverterParameter is given, it is used as a
 * format string; otherwise the strings are appended with no separator. If every input is null, the
 * current target value is left as it is.
 */
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Text;


namespace SharedElements.Converter
{
    public class ConcatStringConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            List<String> oStrings = new List<string>();
            foreach (Object oValue in values)
            {
                // Nulls are removed before formatting, so the remaining values shift down in
                // index: inputs "A", null, 3 with "{0}-{1}" give "A-3".
                if (oValue != null)
                {
                    oStrings.Add(oValue.ToString());
                }
            }

            if (oStrings.Count > 0)
            {
                String strFormat = parameter != null ? parameter.ToString() : null;
                if (strFormat != null)
                {
                    return String.Format(CultureInfo.CurrentCulture,
                                         strFormat,
                                         oStrings.ToArray());
                }
                else
                {
                    StringBuilder oSB = new StringBuilder();
                    foreach (String strValue in oStrings)
                    {
                        oSB.Append(strValue);
                    }
                    return oSB.ToString();
                }
            }
            // Binding.DoNothing leaves the target's current value in place rather than clearing
            // it.
            return Binding.DoNothing;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {        
            return null;
        }
    }
}
