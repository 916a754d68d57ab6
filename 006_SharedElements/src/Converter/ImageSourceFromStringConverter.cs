/*
 * Loads an ImageSource from a file path given by a binding value. It returns null when the value
 * is empty or the file does not exist. A Uri value is read through its OriginalString. A string
 * value is a file name placed after the converter parameter. ConvertBack always returns null.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media;

namespace SharedElements.Converter
{
    /// <summary>
    /// noUse
    /// </summary>
    [ValueConversion(typeof(string), typeof(System.Windows.Media.ImageSource))]
    public class ImageSourceFromStringConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // バリュー指定があるけど、中身が空なら
            if (value is System.Uri == false &&
                string.IsNullOrEmpty(value as string))
                return null;

            // パスの生成
            if (value is System.Uri)
            {
                string path = ((System.Uri)value).OriginalString;
                // Checking File.Exists first means a missing file gives null rather than an
                // exception from ImageSourceConverter.
                if (File.Exists(path) == true)
                {
                    return new System.Windows.Media.ImageSourceConverter().ConvertFromString(path) as System.Windows.Media.ImageSource;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                string dir = parameter as string;
                string filename = value as string;

                // The two strings are joined with no separator. A parameter "img/" and a value
                // "a.png" give "img/a.png", while "img" gives "imga.png". A null parameter leaves
                // just the file name.
                if (File.Exists(dir + filename) == true)
                {
                    return new System.Windows.Media.ImageSourceConverter().ConvertFromString(dir + filename) as System.Windows.Media.ImageSource;
                }
                else
                {
                    return null;
                }
            }


        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
