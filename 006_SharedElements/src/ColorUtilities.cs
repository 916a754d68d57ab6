/*
 * Converts colors between RGB and HSV and builds a sequence of fully saturated hues.
 * ConvertRgbToHsv takes channels in 0..255 and returns hue in degrees, with saturation and value
 * in 0..1. ConvertHsvToRgb takes that same form back and yields an opaque WPF Color.
 * GenerateHsvSpectrum uses it to step around the color wheel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace SharedElements
{
    /// <summary>
    /// Holds hue in degrees (0 up to 360) with saturation and value as fractions, the form that
    /// ConvertRgbToHsv returns and ConvertHsvToRgb takes.
    /// </summary>
    internal struct HsvColor
    {
        public Double H;
        public Double S;
        public Double V;

        public HsvColor(Double h, Double s, Double v)
        {
            H = h;
            S = s;
            V = v;
        }
    }

    internal static class ColorUtilities
    {
        /// <summary>
        /// Parameters come in the order r, b, g. Value is the largest channel, and saturation is
        /// the channel spread divided by that maximum. For example, pure blue (0,0,255) gives delta
        /// 255 and s 1; the b branch then gives h = 4 + 0 = 4, and 4 times 60 is 240 degrees.
        /// </summary>
        public static HsvColor ConvertRgbToHsv(int r, int b, int g)
        {
            Double delta;
            Double min;
            Double h = 0;
            Double s;

            min = Math.Min(Math.Min(r, g), b);
            Double v = Math.Max(Math.Max(r, g), b);
            delta = v - min;

            // Black has no spread to measure, and this guard keeps s from becoming NaN through
            // 0/0.
            if (v == 0.0)
            {
                s = 0;
            }
            else
            {
                s = delta / v;
            }

            // Gray levels have no defined hue, so 0 is used; this also avoids dividing by a zero
            // delta below.
            if (s == 0)
            {
                h = 0.0;
            }
            else
            {
                if (r == v)
                {
                    h = (g - b) / delta;
                }
                else if (g == v)
                {
                    h = 2 + (b - r) / delta;
                }
                else if (b == v)
                {
                    h = 4 + (r - g) / delta;
                }

                h *= 60;

                // Red-dominant colors with b greater than g give a negative hue, which is wrapped
                // into 0..360.
                if (h < 0.0)
                {
                    h = h + 360;
                }
            }

            // Only V needs scaling to 0..1; S is already a ratio of channels.
            return new HsvColor { H = h, S = s, V = v / 255 };
        }

        public static Color ConvertHsvToRgb(Double h, Double s, Double v)
        {
            Double r;
            Double g;
            Double b;

            if (s == 0.0)
            {
                r = v;
                g = v;
                b = v;
            }
            else
            {
                // the color wheel consists of 6 sectors. Figure out which sector
                // you´re in.

                if (h == 360)
                    h = 0;
                else
                    h /= 60;
                // Hue 360 is mapped to 0 so the sector stays in 0..5; otherwise h becomes the
                // sector position. For example, 90 degrees gives 1.5, which is sector 1 with
                // fractional 0.5.
                int sector = (int)(Math.Truncate(h));
                Double fractional = h - sector;

                // p, q and t are the lowest, falling and rising channel levels within the sector;
                // with s = 1, v = 1 and fractional 0.5 they are 0, 0.5 and 0.5, so sector 1 yields
                // r 0.5, g 1, b 0.
                Double p = v * (1 - s);
                Double q = v * (1 - s * fractional);
                Double t = v * (1 - s * (1 - fractional));

                switch (sector)
                {
                    case 0:
                        r = v;
                        g = t;
                        b = p;
                        break;

                    case 1:
                        r = q;
                        g = v;
                        b = p;
                        break;

                    case 2:
                        r = p;
                        g = v;
                        b = t;
                        break;

                    case 3:
                        r = p;
                        g = q;
                        b = v;
                        break;

                    case 4:
                        r = t;
                        g = p;
                        b = v;
                        break;

                    // Covers sector 5 and any other sector value, such as one from a hue outside
                    // 0..360.
                    default:		// case 5:
                        r = v;
                        g = p;
                        b = q;
                        break;
                }
            }

            // The byte cast truncates, so a channel of 0.5 becomes 127 rather than 128.
            return Color.FromArgb(0xff, (byte)(r * 255), (byte)(g * 255), (byte)(b * 255));
        }

        /// <summary>
        /// Returns 30 colors: hues 0 to 336 in 12 degree steps at full saturation and value, then
        /// red again so the sequence ends where it started. The list starts with capacity 8 and
        /// grows as needed.
        /// </summary>
        public static List<Color> GenerateHsvSpectrum()
        {
            var colors = new List<Color>(8);
            for (int i = 0; i < 29; ++i)
                colors.Add(ConvertHsvToRgb(i * 12, 1, 1));
            colors.Add(ConvertHsvToRgb(0, 1, 1));
            return colors;
        }
    }
}
