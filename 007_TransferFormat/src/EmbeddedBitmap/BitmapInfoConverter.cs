using System;
using System.IO;
using System.IO.Packaging;
using System.Windows;
using System.ComponentModel;
using Talsara.Services.Tools;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Globalization;


namespace TransferFormat.EmbeddedBitmap
{
  /// <summary>
  /// Konvertiert die Klasse BitmapInfo, falls sie mit dem Property-Grid bearbeitet
  /// werden soll.
  /// </summary>
  public class BitmapInfoConverter : TypeConverter
  {
    /// <summary>
    /// Gibt an, ob von einer Klasse gefragt werden kann.
    /// </summary>
    /// <param name="context">Der Kontext.</param>
    /// <param name="sourceType">Der Typ von welchem gefragt werden soll.</param>
    /// <returns>True falls gefragt werden kann.</returns>
    public override bool CanConvertFrom (ITypeDescriptorContext context, Type sourceType)
    {
      if (sourceType == typeof (string))
      {
        return true;
      }
      return false;
    }

    /// <summary>
    /// Gibt an, ob von einer Klasse gefragt werden kann.
    /// </summary>
    /// <param name="context">Der Kontext.</param>
    /// <param name="destinationType">Der Typ von welchem gefragt werden soll.</param>
    /// <returns>True falls gefragt werden kann.</returns>
    public override bool CanConvertTo (ITypeDescriptorContext context, Type destinationType)
    {
      // Immer auf String einstellen ist der einfachste Weg eine ordentliche 
      // Präsentiaton im Property-Grid hinzubekommen.
      if (destinationType == typeof (string))
      {
        return (true);
      }
      return base.CanConvertTo (context, destinationType);
    }

    /// <summary>
    /// Lässt beim Deserialisieren nur Typen aus der Assembly von BitmapInfo,
    /// Werttypen, Strings (auch als Arrays) und die Farbliste der Palette zu.
    /// </summary>
    private sealed class BitmapInfoBinder : SerializationBinder
    {
      public override Type BindToType (string assemblyName, string typeName)
      {
        Type oType = Type.GetType (typeName + ", " + assemblyName, false);
        Type oElement = oType;
        while (oElement != null && oElement.HasElementType)
        {
          oElement = oElement.GetElementType ();
        }
        if (oElement != null &&
            (oElement.Assembly == typeof (BitmapInfo).Assembly ||
             oElement.IsValueType ||
             oElement == typeof (string) ||
             oElement == typeof (System.Collections.Generic.List<System.Windows.Media.Color>)))
        {
          return oType;
        }
        throw new SerializationException ("Typ ist nicht zulässig: " + typeName);
      }
    }

    /// <summary>
    /// Wird aufgerufen, sobald ein Stringwert zu einer Instanz der Klasse
    /// umgewandelt werden soll.
    /// </summary>
    /// <param name="context">Der Kontext der Konvertierung.</param>
    /// <param name="culture">Die Kultur des Textes.</param>
    /// <param name="value">der zu konvertierende Wert.</param>
    /// <returns>Das BitmapInfo-Objekt.</returns>
    public override object ConvertFrom (
    ITypeDescriptorContext context,
    System.Globalization.CultureInfo culture,
    object value)
    {
      byte[] rgby = Convert.FromBase64String((string)value);
      MemoryStream oStream = new MemoryStream(rgby);
      BinaryFormatter oFormatter = new BinaryFormatter();
      oFormatter.Binder = new BitmapInfoBinder();
      BitmapInfo oInfo = (BitmapInfo)oFormatter.Deserialize(oStream);
      return (oInfo);
    }

    /// <summary>
    /// Wird aufgerufen, sobald das BitmapInfo als String umgewandelt wird.
    /// </summary>
    /// <param name="context">Der Kontext der Konvertierung.</param>
    /// <param name="culture">Die Kultur des Textes.</param>
    /// <param name="value">der zu konvertierende Wert.</param>
    /// <param name="destinationType">Der Typ des Objektes in welches konvertiert werden soll.</param>
    /// <returns>Das BitmapInfo-Objekt als String serialisiert.</returns>
    public override object ConvertTo (
      ITypeDescriptorContext context,
      CultureInfo culture,
      object value,
      Type destinationType)
    {
      if (destinationType == typeof (string))
      {
        MemoryStream oOut = new MemoryStream();
        BinaryFormatter oFormatter = new BinaryFormatter();
        oFormatter.Serialize(oOut, value);
        return (Convert.ToBase64String(oOut.ToArray()));
      }

      return base.ConvertTo (context, culture, value, destinationType);
    }
  }
}
