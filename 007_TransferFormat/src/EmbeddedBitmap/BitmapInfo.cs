/*
 * Holds a bitmap's pixel size, resolution, pixel format, palette, row stride and pixel bytes in
 * plain serializable fields, and converts the format and palette back to WPF types on read.
 * Because it is a struct, copies share the same byte array and palette list references.
 */
using System;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Collections.Generic;
using System.ComponentModel;

namespace TransferFormat.EmbeddedBitmap
{

	/// <summary>
	/// Represent important properties (parameters) of the BitmpSource object.  It also stores the actual (decompressed) pixel image.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(BitmapInfoConverter))]
	public struct BitmapInfo
	{
		private int m_pixelWidth;
		private int m_pixelHeight;
		private double m_dpiX;
		private double m_dpiY;
		/// <summary>
		/// The pixel format is stored as its string form, so the struct can be serialized. The
		/// Format property turns it back into a PixelFormat.
		/// </summary>
		private string m_pixelFormat;
		private List<Color> m_palette;
		private int m_rawStride;
		private byte[] m_bytes;

		internal int PixelWidth
		{
			get { return m_pixelWidth; }
			set { m_pixelWidth = value; }
		}

		internal int PixelHeight
		{
			get { return m_pixelHeight; }
			set { m_pixelHeight = value; }
		}

		internal double DpiX
		{
			get { return m_dpiX; }
			set { m_dpiX = value; }
		}

		internal double DpiY
		{
			get { return m_dpiY; }
			set { m_dpiY = value; }
		}

		internal PixelFormat Format
		{
			get
			{
				// A new converter parses the stored string on every read of Format.
				PixelFormatConverter oConv = new PixelFormatConverter();

				return (PixelFormat)oConv.ConvertFrom(this.m_pixelFormat);
			}
			set { this.m_pixelFormat = value.ToString(); }
		}

		/// <summary>
		/// A null palette stays null in both directions. The setter copies the colors into a new
		/// list, and the getter builds a new BitmapPalette from that list on every read.
		/// </summary>
		internal BitmapPalette Palette
		{
			get
			{
				BitmapPalette oRetVal = null;

				if (this.m_palette != null)
				{
					oRetVal = new BitmapPalette(this.m_palette);
				}

				return oRetVal;
			}
			set
			{
				if (value == null)
				{
					this.m_palette = null;
				}
				else
				{
					this.m_palette = new List<Color>(value.Colors);
				}
			}
		}

		internal int RawStride
		{
			get { return m_rawStride; }
			set { m_rawStride = value; }
		}

		internal byte[] Bytes
		{
			get { return m_bytes; }
			set { m_bytes = value; }
		}
	}
}
