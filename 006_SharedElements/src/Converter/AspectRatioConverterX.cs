/*
 * Multi-value converter that returns a length fitting both a width and a height. values[0] is the
 * width and values[1] the height; an optional int count above 1 divides the width, an optional
 * double factor scales the height, and the smaller of the two wins. A width or height that is not
 * a double gives 0.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace SharedElements.Converter
{
  public class AspectRatioConverterX : IMultiValueConverter
  {
    public object Convert(object[] values, Type targetType,
                                         object parameter, System.Globalization.CultureInfo culture)
    {
      double dWidth = double.NaN;
      if (values[0] is double)
        dWidth = (double)values[0];

      double dHeight = double.NaN;
      if (values[1] is double)
        dHeight = (double)values[1];

      int iMode = 1;
      if (values.Length >= 3 && values[2] is int)
        iMode = (int)values[2];

      double divider = 1;
      if (values.Length >= 4 && values[3] is double)
        divider = (double)values[3];

      if (!double.IsNaN(dWidth) && !double.IsNaN(dHeight))
      {
        if (iMode > 1)
          dWidth = dWidth / iMode;
        // Example: width 900, count 3, height 200, factor 1.5 compare 300 with 300, so 300 is
        // returned.
        double dMetric = dHeight * divider;
        if (dMetric < dWidth)
          return dMetric;
        else
          return dWidth;
      }
      return 0;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
    {
      double width = (((double)value) / 4) * 3;
      object[] widthAndHeight = new object[] { value, width };
      return widthAndHeight;
    }
  }
}
