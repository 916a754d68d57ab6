/*
 * Builds a ScaleTransform from the bound values. The first double is taken as a height, and every
 * later double is subtracted from it; values that are not doubles are ignored. A negative result
 * gives a vertical mirror, and anything else gives the identity scale.
 */
namespace SharedElements.Converter
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using System.Windows.Media;

    using Tools;

    public class NegateRectangleHeightConverter : IMultiValueConverter
    {
        #region Public Methods and Operators

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            double dRecHeight = double.MinValue;
            for (int i = 0; i < values.Length; i++)
            {
                // double.MinValue marks that no height has been read yet, so the first double
                // starts the sum.
                if( values[i] is double)
                {
                    if (dRecHeight == double.MinValue)
                    {
                        dRecHeight = (double)values[i];
                    }
                    else
                    {
                        dRecHeight -= (double)values[i];
                    }
                }
            }

            if (dRecHeight < 0)
            {
                // For a negative result, flip around y = -dRecHeight. For example, values 10 and
                // 30 give -20, CenterY 20, and a point at y maps to 40 - y.
                return new ScaleTransform { ScaleY = -1, ScaleX = 1, CenterX = 0, CenterY = -dRecHeight };
            }
            else
            {
                return new ScaleTransform { ScaleY = 1, ScaleX = 1 };
            }
        }

        #endregion

        /// <summary>
        /// Only used one way; converting back throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException("Wird zur Zeit nicht benötigt");
        }
    }
}
