using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Talsara.Converter
{
    /// <summary>
    /// Der FixedImageDisableConverter zeigt das als Converter-Parametser übergebenene Image in Graustufen an, wenn das als Bindung definierte Objekt
    /// ein boolisches Objekt ist und dieses false liefert. In allen anderen Fällen wird das als Parameter definierte Image angezeigt.
    /// Alternativ zum ersetzen des Images kann eine Instanz dieser Converter-Klasse auch als StaticResource verwendet werden. In diesem Fall muss
    /// das darzustellende Image in der Eigenschaft "Image" definiert werden, um eine Robuste Ausführung zu gewährleisten muss das Image nicht als Parameter des Converters übergeben werden,
    /// wenn ein Image in "Image" gesetzt ist.
    /// </summary>
    public sealed class FixedImageDisableConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool bParsedValue;
            // Any value whose text parses as "false" counts, including strings; null and
            // non-booleans leave the image in colour.
            if (value != null && bool.TryParse(value.ToString(), out bParsedValue) && bParsedValue == false)
            {
                // Image takes precedence over the converter parameter when both are given.
                if (Image != null || parameter is ImageSource || parameter is BitmapSource)
                {
                    if (Image != null)
                    {
                        FormatConvertedBitmap oGrayImage = new FormatConvertedBitmap(Image, PixelFormats.Gray32Float, BitmapPalettes.Gray256Transparent, 0);
                        return oGrayImage;
                    }
                    else
                    {
                        // An ImageSource parameter that is not a BitmapSource becomes null here,
                        // so the grey conversion gets no source.
                        FormatConvertedBitmap oGrayImage = new FormatConvertedBitmap(parameter as BitmapSource, PixelFormats.Gray32Float, BitmapPalettes.Gray256Transparent, 0);
                        return oGrayImage;
                    }
                }
            }

            // Non-false values return the original image unchanged.
            if (Image != null)
            {
                return Image;
            }
            return parameter;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Kann das als Parameter im Converter anzuzeigende Image enthalten. In diesem Fall wird der Converter als StaticResource eingebunden
        /// und braucht nicht noch explizit in die Bindung eingebunden zu werden.
        /// </summary>
        public BitmapSource Image
        {
            get;
            set;
        }
    }
}
