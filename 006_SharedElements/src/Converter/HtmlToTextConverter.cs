using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace SharedElements.Converter
{
    /// <summary>
    /// Converts a string value <...><...><...><...>... to <..>..<..>..<..>
    /// </summary>
    [ValueConversion(typeof(object), typeof(int))]
    public class HtmlToTextConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// Keeps only the text between tags. Example: "&lt;b&gt;Hi&lt;/b&gt; there" splits into
        /// "","b","Hi","/b"," there"; text sits at even indexes, giving "Hi there".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null)
            {
                String content = value.ToString();

                content = content.Trim();

                // Empty pieces between adjacent tags are kept, which keeps
                // tags and text alternating by index, with text at even indexes.
                String[] arr = content.Split(new char[] { '<', '>' }, StringSplitOptions.None);

                System.Text.StringBuilder oSB = new System.Text.StringBuilder();

                for (int i = 0; i < arr.Length; i++)
                {
                    if (i % 2 == 0)
                    {
                        oSB.Append(arr[i]);
                    }
                }
                String sReturn = oSB.ToString();
                // Single pass, so runs of three or more spaces are only partly collapsed.
                sReturn = sReturn.Replace("  ", " ");
                return sReturn;
            }
            else
            {
                // Null passes through unchanged.
                return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }

        public System.Boolean Negate
        {
            get;
            set;
        }

        #endregion
    }
}
