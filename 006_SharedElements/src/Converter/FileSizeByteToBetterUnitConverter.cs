/*
 * Converter that formats a byte count as readable text in steps of 1024. Convert accepts a long,
 * or any value whose text parses as a long, and returns Binding.DoNothing for null. DoConvert does
 * the formatting and is public so code can call it directly.
 */
using System;
using System.Windows.Data;
using System.Globalization;

namespace SharedElements.Converter
{
    [ValueConversion(typeof(string), typeof(double))]
    public class FileSizeByteToBetterUnitConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                long i64TemptValue; 
                if (value is System.Int64)
                {
                    i64TemptValue = (Int64)value;
                }
                else
                {
                    // Other types go through their text, so an int 5 becomes "5" and then 5L. Text
                    // that is not an integer makes Convert.ToInt64 throw.
                    i64TemptValue = System.Convert.ToInt64(value.ToString());
                }

                return FileSizeByteToBetterUnitConverter.DoConvert(i64TemptValue);
            }

            return Binding.DoNothing;
        }

        /// <summary>
        /// Picks the first unit in which the value drops below 1024: 1023 gives "1023 Byte", and
        /// 1536 gives 1.5 and "1.5 KB". The "#.#" format shows at most one decimal and drops a
        /// trailing zero, so 2048 gives "2 KB". GB is the largest unit, so larger sizes stay in GB.
        /// A negative count is always below 1 KB and prints as bytes.
        /// </summary>
        public static string DoConvert(Int64 i64Value)
        {
            double dKB = (double)i64Value / 1024.0;

            if (dKB < 1.0)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0} Byte", i64Value);
            }

            double dMB = dKB / 1024.0;

            if (dMB < 1.0)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0:#.#} KB", dKB);
            }

            double dGB = dMB / 1024.0;

            if (dGB < 1.0)
            {
                return string.Format(CultureInfo.CurrentCulture, "{0:#.#} MB", dMB);
            }

            return string.Format(CultureInfo.CurrentCulture, "{0:#.#} GB", dGB);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Windows.Data.Binding.DoNothing;
        }

        #endregion IValueConverter Members
    }
}
