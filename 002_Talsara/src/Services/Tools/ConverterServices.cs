using System;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace Talsara.Services.Tools
{
    /// <summary>
    /// Diese Klasse stellt Methoden zur Typkonvertierung zur Verfügung.
    /// </summary>
    public static class ConverterServices
    {
        /// <summary>
        /// Konvertiert einen beliebigen Typ in den unter oType angegeben Typ und gibt diesen zurück.
        /// </summary>
        /// <param name="oValue">Der zu konvertierende Wert.</param>
        /// <param name="oType">Der aktuelle Typ.</param>
        /// <param name="oFormatProvieder">Der Informationen über das Format bereitstellt</param>
        /// <returns>Der neu konvertierte Wert.</returns>
        /// <exception cref="System.ArgumentException"></exception>
        public static object ChangeType(object oValue, Type oType, CultureInfo oFormatProvieder)
        {
            // Beim enums != nulll, da wir hier einen Fehler benötigen, wenn, dann auch nur der Fehler bei null.
            if (oType.IsEnum) return oValue != null ? Enum.Parse(oType, oValue.ToString()) : throw new ArgumentException("Der Wert '" + oValue + "' exisitiert nicht in der Enum vom Typ '" + oType + "'");

            // Wenn es sich um Brushes handelt, müssen wir erstmal nachschauen ob es sich um einen normalen Brush handelt.
            // Ist dies nicht der Fall, dann rufen wir ganz normal die Werte aus Color ab und erzeugen uns eine SolidColorBrush.
            if (oType == typeof(Brushes))
            {
                // For brush targets, a name that matches a static property of Brushes returns that
                // predefined brush. Any other value is read as a colour string.
                if (oValue == null) return null;

                // Wir haben einen normalen Brush:
                PropertyInfo oProperty = oType.GetProperty(oValue.ToString());
                if (oProperty != null) return oProperty.GetValue(null, null);

                return new SolidColorBrush(GetAsColor(oValue));
            }

            // Fall das es sich um einen CursorType handelt, dieser gibt uns aber den normalen Cursor.
            // Der eigentliche WPF-Cursor ist: System.Windows.Input.Cursor, worin der CursorType enthalten ist.
            // Allerdings ist Cursor eine ArbstrakteKlasse, die so nicht genutzt werden kann. :-(
            if (oType == typeof(Cursors))
            {
                // Only names of predefined cursors resolve. Anything else gives null without an
                // exception.
                if (oValue == null) return null;

                // Wir haben einen CursorType:
                PropertyInfo oProperty = oType.GetProperty(oValue.ToString());
                if (oProperty != null) return oProperty.GetValue(null, null);

                return null;
            }

            // Wenn etwas als DateTime gemappt wird, gehen wir davon aus, dass der String dazu ein Long ist.
            // Also rufen wir das etwas abschwächende TryParse auf.
            if (oType == typeof(DateTime) && oValue != null)
            {
                // A numeric string is read as a tick count. An existing DateTime is passed through
                // as it is. Anything else gives null instead of throwing.
                if (long.TryParse(oValue.ToString(), out long lValue))
                {
                    return new DateTime(lValue);
                }
                else if (oValue is DateTime dValue)
                {
                    return dValue;
                }

                return null;
            }

            // Hier für Width und Height.
            if (oType == typeof(GridLength) && oValue != null)
            {
                // A number gives a pixel GridLength. Text such as "*" or "Auto" does not parse and
                // gives null.
                if (double.TryParse(oValue.ToString(), out double dValue))
                {
                    return new GridLength(dValue);
                }

                return null;
            }

            // Wenn der Typ gleich oder abgeleitet ist, dann den Wert direkt zurückgeben.
            if (oValue != null)
            {
                // No conversion is done when the value already fits the target type.
                if (oType == oValue.GetType() || oType.IsAssignableFrom(oValue.GetType())) return oValue;
            }

            // Wir wollen nicht null for int haben.
            if (oValue == null)
            {
                // Null becomes a zero or false default for these value types, so callers never
                // unbox null into them. The boxed type matches the requested type.
                if (oType == typeof(short)) return (short)0;
                if (oType == typeof(int)) return 0;
                if (oType == typeof(long)) return 0L;
                if (oType == typeof(double)) return 0.0;
                if (oType == typeof(float)) return 0f;
                if (oType == typeof(decimal)) return 0m;
                if (oType == typeof(bool)) return false;

                return null;
            }

            // Types not handled above fall through to Convert.ChangeType. It throws for values
            // that cannot be converted.
            if (oFormatProvieder != null) return Convert.ChangeType(oValue, oType, oFormatProvieder);

            return Convert.ChangeType(oValue, oType);
        }

        /// <summary>
        /// Erstellt eine Farbe aus einem Objekt-Wert.
        /// </summary>
        /// <param name="oValue">Der Farb-Wert.</param>
        /// <returns>Die neu erstellte Color.</returns>
        public static Color GetAsColor(object oValue)
        {
            if (oValue != null)
            {
                string sColor = oValue.ToString();

                // Only the 9-character "#AARRGGBB" form is accepted. Shorter forms such as
                // "#RRGGBB" fall through to Transparent.
                if (sColor.StartsWith("#") && sColor.Length == 9)
                {
                    // Each pair of hex digits is one channel byte, in alpha, red, green, blue
                    // order. Convert.ToByte with base 16 accepts the "0x" prefix.
                    byte bAlpha = Convert.ToByte("0x" + sColor.Substring(1, 2), 16);
                    byte bRed = Convert.ToByte("0x" + sColor.Substring(3, 2), 16);
                    byte bGreen = Convert.ToByte("0x" + sColor.Substring(5, 2), 16);
                    byte bBlue = Convert.ToByte("0x" + sColor.Substring(7, 2), 16);

                    return Color.FromArgb(bAlpha, bRed, bGreen, bBlue);
                }
            }

            // Null or unrecognised input gives Transparent rather than an exception.
            return Colors.Transparent;
        }
    }
}
