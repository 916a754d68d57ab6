/*
 * Places a formula inside flowing text as an inline element that shows a bitmap through a WPF
 * Image and keeps the formula's MathML text alongside it. The full constructor inserts the
 * container at a text position, makes the image its child and passes the bitmap through the
 * BitmapSource property, which wraps it in an EmbeddedBitmapSource.
 */
using System;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;


namespace TransferFormat.EmbeddedBitmap
{
    /// <summary>
    /// Class for handling MathML formulas
    /// </summary>
    [Serializable]
    public class FormulaContainer : InlineUIContainer
    {
        private Image m_oFormulaImage;
        private String m_strFormulaMathMl;

        public FormulaContainer() : base()
        {
            // TextBottom lines the bottom of the image up with the bottom of the surrounding text.
            this.BaselineAlignment = System.Windows.BaselineAlignment.TextBottom;
            // The image is created here but not assigned as Child; only the other constructor does
            // that.
            m_oFormulaImage = new Image();
        }

        /// <summary>
        /// base(null, position) inserts the container at the given position with no child; the
        /// image becomes the child just below.
        /// </summary>
        public FormulaContainer(BitmapSource oBitmapSource, String strFormulaMathMl, TextPointer insertationPosition) : base(null, insertationPosition)
        {
            this.BaselineAlignment = System.Windows.BaselineAlignment.TextBottom;
            m_oFormulaImage = new Image();
            // Stretch.None shows the bitmap at its own pixel size.
            m_oFormulaImage.Stretch = System.Windows.Media.Stretch.None; 

            this.Child = m_oFormulaImage;
            this.BitmapSource = oBitmapSource;
            m_strFormulaMathMl = strFormulaMathMl;
       }

        public BitmapSource BitmapSource
        {
            get
            {
                return m_oFormulaImage.Source as BitmapSource;
            }
            set
            {
                // A source that is already an EmbeddedBitmapSource is used as is. Any other source
                // is wrapped, so the getter returns the wrapper, not the object that was passed
                // in.
                if (value is EmbeddedBitmapSource)
                {
                    m_oFormulaImage.Source = value;
                }
                else
                {
                    m_oFormulaImage.Source = new EmbeddedBitmapSource(value);
                }
                // Makes the Image re-read its Source after the change.
                m_oFormulaImage.InvalidateProperty(Image.SourceProperty);
            }
        }

        public String FormulaMathMl
        {
            get
            {
                return m_strFormulaMathMl;
            }
            set
            {
                m_strFormulaMathMl = value;
            }
        }
    }
}
