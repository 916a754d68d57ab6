using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;

namespace TransferFormat.Tools
{
  /// <summary>
  /// Provides services concerning the Serialization/Deserialization.
  /// </summary>
  public sealed class SerializeServices
  {
    /// <summary>
    /// Gets a string representation of a solid color brush.
    /// </summary>
    /// <param name="oBrush">The Brush.</param>
    /// <returns></returns>
    public static string GetSolidColorBrushAsString(SolidColorBrush oBrush)
    {
      if ( object.ReferenceEquals( oBrush, null ) )
        return null;

      return string.Format( CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}", 
        oBrush.Color.A, oBrush.Color.R, oBrush.Color.G, oBrush.Color.B );
    }

    /// <summary>
    /// Gets a solid color brush from string.
    /// </summary>
    /// <param name="strBrushString">The BrushString.</param>
    /// <returns></returns>
    public static SolidColorBrush GetSolidColorBrushFromString(string strBrushString)
    {
      string[] oArgbParts = strBrushString.Split( new[] { '|' } );

      if (oArgbParts.Length == 4)
      {
        return new SolidColorBrush(Color.FromArgb(Byte.Parse(oArgbParts[0]), Byte.Parse(oArgbParts[1]),
          Byte.Parse(oArgbParts[2]), Byte.Parse(oArgbParts[3])));
      }
      return null;
    }
  }
}
