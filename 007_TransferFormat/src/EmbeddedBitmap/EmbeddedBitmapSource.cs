/*
 * Wraps a BitmapSource and keeps its pixels, format, palette, DPI and stride in a BitmapInfo that
 * can be serialized, so the image travels with its owner. Construction and the BitmapInfo setter
 * both run the same order: BeginInit, take the bitmap, SetBytes, InitWicInfo, EndInit. Drawing
 * goes through the wrapped bitmap's native WIC handle, taken over by reflection on non-public
 * BitmapSource members. Every Freezable clone or freeze path goes through CopyFrom, so copies
 * share the inner bitmap and its BitmapInfo.
 */
namespace TransferFormat.EmbeddedBitmap
{
    using System;
    using System.Windows.Media.Imaging;
    using System.Reflection;
    using System.Windows;
    using System.ComponentModel;

    /// <summary>
    /// Bitmapquelle, deren Bilddaten in serialisierbarer Form mitgeführt werden
    /// </summary>
    public class EmbeddedBitmapSource : BitmapSource
    {
        private BitmapSource m_bitmap;
        private BitmapInfo m_bitmapInfo;

        public EmbeddedBitmapSource()
        {
            // Tell BitmapSource to use virtual methods to get bitmap data
            FieldInfo f = typeof(BitmapSource).GetField("_useVirtuals", 
                BindingFlags.Instance | BindingFlags.NonPublic);
            // Sets a non-public BitmapSource field by reflection, so this line depends on the
            // framework's internal field name.
            f.SetValue(this, true);
        }

        public EmbeddedBitmapSource(BitmapSource source) : this()
        {
            // The check comes before BeginInit, so a null source throws without opening an init
            // block.
            if (source == null)
                throw new ArgumentNullException("source");
            BeginInit();

            m_bitmap = source;
            this.SetBytes();
            InitWicInfo(m_bitmap);

            EndInit();
        }

        /// <summary>
        /// Die Bilddaten in serialisierbarer Form
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public BitmapInfo BitmapInfo
        {
            get { return m_bitmapInfo; }
            set
            {
                BeginInit();

                m_bitmapInfo = value;
                // The bitmap is rebuilt from the stored bytes with the stored stride; Bytes must
                // hold at least RawStride times PixelHeight bytes.
                m_bitmap = Create(m_bitmapInfo.PixelWidth, m_bitmapInfo.PixelHeight,
                    m_bitmapInfo.DpiX, m_bitmapInfo.DpiY, m_bitmapInfo.Format, m_bitmapInfo.Palette,
                    m_bitmapInfo.Bytes, m_bitmapInfo.RawStride);

                // SetBytes reads the pixels back from the rebuilt bitmap and replaces m_bitmapInfo
                // with a new object, so after this the getter no longer returns the instance that
                // was assigned.
                SetBytes();
                InitWicInfo(m_bitmap);

                EndInit();
            }
        }

        private void SetBytes()
        {
            // PixelWidth and PixelHeight give the size in pixels at any resolution, so the stride
            // and buffer size here match the pixel dimensions.
            int width = m_bitmap.PixelWidth;
            int height = m_bitmap.PixelHeight;
            // Rounds the bits of one row up to whole bytes: 10 pixels at 32 bits give (320 + 7) /
            // 8 = 40 bytes, and 10 pixels at 1 bit give (10 + 7) / 8 = 2 bytes.
            int rawStride = (width * m_bitmap.Format.BitsPerPixel + 7) / 8;
            byte[] bytes = new byte[rawStride * height];

            // Offset 0 with a buffer of stride times height copies the whole image, for example 40
            // times 5 = 200 bytes.
            m_bitmap.CopyPixels(bytes, rawStride, 0);

            m_bitmapInfo = new BitmapInfo();
            m_bitmapInfo.PixelWidth = m_bitmap.PixelWidth;
            m_bitmapInfo.PixelHeight = m_bitmap.PixelHeight;
            m_bitmapInfo.Palette = m_bitmap.Palette;
            m_bitmapInfo.Format = m_bitmap.Format;
            m_bitmapInfo.DpiX = m_bitmap.DpiX;
            m_bitmapInfo.DpiY = m_bitmap.DpiY;
            m_bitmapInfo.RawStride = rawStride;
            m_bitmapInfo.Bytes = bytes;
        }

        private void BeginInit()
        {
            FieldInfo f = typeof(BitmapSource).GetField("_bitmapInit", 
                BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo m = f.FieldType.GetMethod("BeginInit", 
                BindingFlags.Instance | BindingFlags.Public);
            // Calls BeginInit on the base class's private init-state object; EndInit must follow,
            // as every caller here does.
            m.Invoke(f.GetValue(this), null);
        }

        private void EndInit()
        {
            FieldInfo f = typeof(BitmapSource).GetField("_bitmapInit", 
                BindingFlags.NonPublic | BindingFlags.Instance);
            MethodInfo m = f.FieldType.GetMethod("EndInit", 
                BindingFlags.Instance | BindingFlags.Public);
            m.Invoke(f.GetValue(this), null);
        }

        private void InitWicInfo(BitmapSource source)
        {
            PropertyInfo p = typeof(BitmapSource).GetProperty("WicSourceHandle", 
                BindingFlags.Instance | BindingFlags.NonPublic);
            MethodInfo getter = p.GetGetMethod(true);
            MethodInfo setter = p.GetSetMethod(true);
            // The handle read from the source bitmap becomes this object's own WIC source, so both
            // draw from the same native image.
            object handle = getter.Invoke(source, null);
            setter.Invoke(this, new object[] { handle });
        }

        private void CopyFrom(EmbeddedBitmapSource source)
        {
            BeginInit();

            // Clone and freeze share the source bitmap instance and its BitmapInfo.
            m_bitmap = source.m_bitmap;
            m_bitmapInfo = source.m_bitmapInfo;
            InitWicInfo(m_bitmap);

            EndInit();
        }

        protected override void CloneCore(Freezable sourceFreezable)
        {
            // The cast throws InvalidCastException if the source is not an EmbeddedBitmapSource.
            EmbeddedBitmapSource bitmap = (EmbeddedBitmapSource)sourceFreezable;
            CopyFrom(bitmap);
        }

        protected override void CloneCurrentValueCore(Freezable sourceFreezable)
        {
            EmbeddedBitmapSource bitmap = (EmbeddedBitmapSource)sourceFreezable;
            CopyFrom(bitmap);
        }

        protected override void GetAsFrozenCore(Freezable sourceFreezable)
        {
            EmbeddedBitmapSource bitmap = (EmbeddedBitmapSource)sourceFreezable;
            CopyFrom(bitmap);
        }

        protected override void GetCurrentValueAsFrozenCore(Freezable sourceFreezable)
        {
            EmbeddedBitmapSource bitmap = (EmbeddedBitmapSource)sourceFreezable;
            CopyFrom(bitmap);
        }

        protected override Freezable CreateInstanceCore()
        {
            // The empty instance made here is filled by the Core overrides above through CopyFrom.
            return new EmbeddedBitmapSource();
        }
    }
}
