/*
 * Turns a value into display text. For an enum member it returns the FriendlyName from its
 * EnumFriendlyNameAttribute, and it falls back to ToString when the attribute is absent or its
 * name is empty. The static Convert wraps the instance method for use outside bindings.
 */
namespace Talsara.Converter
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using System.Globalization;
    using System.Windows.Controls;
    using System.Reflection;

    /// <summary>
    /// Der EnumToFriendlyNameConverter wandelt einen Enum-Wert in einen 
    /// anzeigbares Klartext-Wert um.
    /// Hierzu muss dem Enum-Wert das <see cref="EnumFriendlyNameAttribute"/> Attribute
    /// angehängt werden.
    /// </summary>
    [ValueConversion(typeof(object), typeof(String))]
    public class EnumToFriendlyNameConverter : IValueConverter
    {
        public static string Convert(object value)
        {
            return new EnumToFriendlyNameConverter().Convert(value, null, null, CultureInfo.CurrentCulture) as string;
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return String.Empty;
            }

            // The field is looked up by the value's text, so non-enum values and combined flag
            // values such as "A, B" find no field and fall back to ToString.
            FieldInfo fi = value.GetType().GetField(value.ToString());
            if (fi != null)
            {
                // Only the first attribute found is read.
                EnumFriendlyNameAttribute[] attributes = (EnumFriendlyNameAttribute[])(fi.GetCustomAttributes(typeof(EnumFriendlyNameAttribute), false));
                if (attributes.Length > 0)
                {
                    if (String.IsNullOrEmpty(attributes[0].FriendlyName))
                    {
                        // return existing value if there is nothing to map it to
                        return value.ToString();
                    }
                    else
                    {
                        return attributes[0].FriendlyName;
                    }
                }
                else
                {
                    return value.ToString();
                }
            }
            else
            {
                return value.ToString();
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Conversion is one-way only; any attempt to write back throws.
            throw new Exception("Cant convert back");
        }
    }

}
