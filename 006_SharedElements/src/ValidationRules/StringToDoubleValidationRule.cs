/*
 * Validates text input as a double within an inclusive MinValue–MaxValue range. It rejects text
 * that contains the UI culture's group separator, and the error message suggests the decimal
 * separator instead. By default the whole double range is allowed.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Globalization;

namespace SharedElements.ValidationRules
{
    public class StringToDoubleValidationRule : ValidationRule
    {
        public StringToDoubleValidationRule()
        {
            MaxValue = Double.MaxValue;
            MinValue = Double.MinValue;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            ValidationResult oResult;

            String strValue = String.Format(cultureInfo, "{0}", value);

            // Under a German UI culture the group separator is ".", so "1.5" is rejected here
            // before any parsing happens.
            if (strValue.Contains(CultureInfo.CurrentUICulture.NumberFormat.NumberGroupSeparator))
            {
                oResult = new ValidationResult(false, "Ungültige Zahl, bitte " + CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator +
                                                      " statt " + CultureInfo.CurrentUICulture.NumberFormat.NumberGroupSeparator + "verwenden");
            }
            else
            {
                double dResult;
                // TryParse without a provider parses using the current culture.
                Boolean bTryParse = Double.TryParse(strValue, out dResult);
                // Both bounds are inclusive, so with MinValue 0 an input of "0" passes.
                oResult = new ValidationResult(bTryParse && dResult >= MinValue && dResult <= MaxValue ,
                                                  "Ungültige Eingabe. Bitte nur Zahlen verwenden!");
            }
            
            return oResult;
        }

        public Double MaxValue { get; set; }

        public Double MinValue { get; set; }
    }
}
