#region Using Directives
using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

#endregion

namespace SharedElements.Converter
{
	/// <summary>
	/// Yields a height equal to the per-column width divided by the scale, capped by the available
	/// height; e.g. width 900, 3 columns, scale 1.5, height 250 gives min(200, 250) = 200.
	/// </summary>
	public class AspectRatioConverterY : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double dWidth = double.NaN;
            // Non-double inputs such as unset values leave NaN, and the result is then 0.
            if (values[0] is double) dWidth = (double) values[0];

            double dAvailableHeight = double.NaN;
            if (values[1] is double) dAvailableHeight = (double) values[1];

            int iShowColumns = 1; // default value, if nothing is given. (No new part-chooser!)
            if (values.Length >= 3 && values[2] is int) iShowColumns = (int) values[2];

            double dCorrectionScale = 1;    // default value, if nothing is given. (No DPI-correction)
            if (values.Length >= 4 && values[3] is double) dCorrectionScale = (double)values[3];


            if (!double.IsNaN(dWidth) && !double.IsNaN(dAvailableHeight))
            {
                // Zero or negative column counts are ignored and the full width is used.
                if (iShowColumns > 1) dWidth = dWidth / iShowColumns;

                double dX = dWidth/dCorrectionScale;

                if (dX < dAvailableHeight) return dX;

                return dAvailableHeight;
            }

            return 0;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // what would be the height if we were four by three?
            double dX = (double)value / 3 * 4;

            // return it (you might need to retype these)
            object[] result = { dX, value };

            return result;
        }

    }
}
