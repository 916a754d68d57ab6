/*
 * Two WPF validation rules for integer input, each accepting either an Int32 or its text form and
 * returning a German error message when the input is invalid.
 */
using System;
using System.Windows.Controls;

namespace SharedElements.ValidationRules
{
    public class StringToNaturalNumberValidationRule : ValidationRule
    {
        public StringToNaturalNumberValidationRule()
        {
            MaxValue = Int32.MaxValue;
        }

        public int MaxValue { get; set; }

        /// <summary>
        /// Valid means parsable, at least 1 and at most MaxValue. For example "0" and "-3" fail,
        /// and with MaxValue 10, "10" passes but "11" fails. Values that are neither Int32 nor
        /// string fail because TryParse receives null.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            Int32 iValue;
            bool fIsInt;
            if (value is Int32)
            {
                iValue = (Int32)value;
                fIsInt = true;
            }
            else
            {
                fIsInt = Int32.TryParse(value as String, out iValue);
            }
            return new ValidationResult((fIsInt && iValue > 0 && !(iValue > MaxValue)), "Ungültige Eingabe. Bitte nur positive ganze Zahlen verwenden!");
        }
    }

    public class StringToIntValidationRule : ValidationRule
    {
        public StringToIntValidationRule()
        {
            MaxValue = Int32.MaxValue;
            MinValue = Int32.MinValue;
        }

        public int MaxValue { get; set; }
        public int MinValue { get; set; }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            // Int32 values pass without any range check.
            if (value is Int32)
                return new ValidationResult(true, "Ungültige Eingabe. Bitte nur Zahlen verwenden!");
            else
            {
                string strValue = value as string;
                // Other non-null values are judged by their ToString text.
                if (strValue == null && value != null)
                {
                    strValue = value.ToString();
                }
                int iValue;
                bool fIsInt = Int32.TryParse(strValue, out iValue);
                // The range test applies only when MaxValue differs from its default. Otherwise
                // any parsable number passes and MinValue is ignored, so setting only MinValue 0
                // still accepts "-5".
                if (MaxValue != Int32.MaxValue)
                    return new ValidationResult((fIsInt && iValue >= MinValue && !(iValue > MaxValue)), "Ungültige Eingabe. Bitte nur Zahlen verwenden, die kleiner oder gleich " + MaxValue + " sind!");
                else
                    return new ValidationResult(fIsInt, "Ungültige Eingabe. Bitte nur Zahlen verwenden!");
            }
        }
    }
}
