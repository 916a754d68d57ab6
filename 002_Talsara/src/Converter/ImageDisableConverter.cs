using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Interop;

namespace Talsara.Converter
{
    /// <summary>
    /// Konvertiert ein normales Bild in ein "disabled" Bild (Graustufen!)
    /// Erwartet mindestens ein Argument vom Typ Bild.
    /// Das Zweite Agument ist optional und wird als bool ausgewertet. Ist es nicht vorhanden,
    /// wird das Bild unverändert zurückgegeben. Ist das optionale Argument vorhanden,
    /// wird das Bild als True oder False ausgewertet. 0 == False, 1 == True
    /// </summary>
    public class ImageDisableConverter : IMultiValueConverter
    {
        /// <summary>
        /// Returns the image grey when a second value parses as false and unchanged otherwise; the
        /// parser only reads "True"/"False", so 0 or 1 leave the image unchanged.
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BitmapSource oBitmap = null;

            if (values != null && values.Length > 0)
            {
                // An ImageSource that is not a BitmapSource, such as a drawing, passes the test
                // but becomes null after the cast.
                if (values[0] is ImageSource || values[0] is BitmapSource)
                {
                    oBitmap = values[0] as BitmapSource;
                }
            }

            bool bIsEnabled = false;

            // A null second value gives an empty text, so the image stays unchanged.
            if (values != null && values.Length == 2 && bool.TryParse(System.Convert.ToString(values[1]), out bIsEnabled) && !bIsEnabled)
            {
                if (oBitmap != null)
                {
                    // Gray32Float drops colour but keeps the alpha channel, so transparent areas
                    // stay transparent.
                    FormatConvertedBitmap oConvertedBitmap = new FormatConvertedBitmap(oBitmap, PixelFormats.Gray32Float, BitmapPalettes.Gray256Transparent, 0);
                    return oConvertedBitmap;
                }
            }
            
            return oBitmap;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("Wird zur Zeit nicht benötigt");
        }
    }
}
