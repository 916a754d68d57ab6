/*
 * Converter that wraps a bound ImageSource in a new Image element. The element is 16×16 unless
 * ImageWidth or ImageHeight are set on the converter instance. A value that is not an ImageSource,
 * including null, gives null, and ConvertBack throws NotSupportedException.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Controls;

namespace SharedElements.Converter
{
    [ValueConversion(typeof(string), typeof(ImageSource))]
    public class ImageFromImageSourceConverter : IValueConverter
    {
        public ImageFromImageSourceConverter()
        {
            this.ImageHeight = 16;
            this.ImageWidth = 16;
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ImageSource imageSource = value as ImageSource;
            if (imageSource == null)
            {
                return null;
            }
            else
            {
                // Each conversion creates a new Image, so each binding target gets its own
                // element.
                return new Image { Source = imageSource, Width = ImageWidth, Height = ImageHeight };
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public double ImageWidth
        {
            get;
            set;
        }

        public double ImageHeight
        {
            get;
            set;
        }
    }
}
