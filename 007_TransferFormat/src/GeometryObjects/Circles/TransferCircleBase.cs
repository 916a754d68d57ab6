/*
 * Abstract base for serializable circle shapes that adds a fill brush on top of the lined shape
 * base. The brush is ignored by XmlSerializer and travels as a string through
 * FillColorForSerialize. DoCopy, DoMerge and ModifyForPrint extend the base versions, and each
 * calls the base first.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using TransferFormat.ContentType;
using TransferFormat.Tools;

namespace TransferFormat.GeometryObjects.Circles
{
    /// <summary>
    /// XmlInclude lets XmlSerializer recognise the three derived circle types where a
    /// TransferCircleBase is declared.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(TransferCircleByRadius))]
    [XmlInclude(typeof(TransferCircleArc))]
    [XmlInclude(typeof(TransferCircle))]
    public abstract class TransferCircleBase : LinedShapeBase
    {
        private Brush m_oFillColor;


        public TransferCircleBase()
        {
            // Reads the virtual property, so a derived class's override decides the starting fill.
            this.m_oFillColor = this.DefaultFillColor;
        }

        [XmlIgnore]
        public Brush FillColor
        {
            get { return this.m_oFillColor; }
            set
            {
                this.m_oFillColor = value;
                this.OnPropertyChanged("FillColor");
            }
        }

        [XmlElement(Order = 1)]
        public string FillColorForSerialize
        {
            // A fill that is not a SolidColorBrush reaches SerializeServices as null because of
            // the as cast.
            get { return SerializeServices.GetSolidColorBrushAsString(this.m_oFillColor as SolidColorBrush); }
            set
            {
                // Writes the field without raising PropertyChanged, so deserializing sends no
                // notification; null means no fill.
                if (value == null)
                {
                    this.m_oFillColor = null;
                    return;
                }
                this.m_oFillColor = SerializeServices.GetSolidColorBrushFromString(value);
            }
        }

        [XmlIgnore]
        public virtual Brush DefaultFillColor
        {
            // Alpha 0 makes the default fill fully transparent, and each read returns a new brush.
            get { return new SolidColorBrush(System.Windows.Media.Color.FromArgb(0, 149, 179, 215)); }
        }

        protected void DoCopy(TransferCircleBase oCopy)
        {
            base.DoCopy(oCopy);

            if (!ReferenceEquals(this.m_oFillColor, null))
            {
                oCopy.m_oFillColor = new SolidColorBrush((this.m_oFillColor as SolidColorBrush).Color);
            }
        }

        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);

            // Black keeps the original alpha, so the transparent default stays invisible: alpha 0
            // with any colour becomes black with alpha 0. A non-solid brush becomes opaque
            // Brushes.Black, and a missing fill stays null.
            if (bFontcolorBlack)
            {
                SolidColorBrush oColor = this.m_oFillColor as SolidColorBrush;
                if (ReferenceEquals(oColor, null))
                {
                    this.m_oFillColor = ReferenceEquals(this.m_oFillColor, null) ? null : Brushes.Black;
                }
                else
                {
                    this.m_oFillColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(oColor.Color.A, 0, 0, 0));
                }
                OnPropertyChanged("FillColor");
            }

        }

        protected void DoMerge(TransferCircleBase oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }

            base.DoMerge(oMergeobject);

            // A missing fill in the source clears this one; otherwise the colour is taken only
            // when this has none or the colours differ, so equal colours raise no event.
            if (ReferenceEquals(oMergeobject.m_oFillColor, null))
            {
                if (!ReferenceEquals(this.m_oFillColor, null))
                {
                    this.FillColor = null;
                }
            }
            else if (ReferenceEquals(this.m_oFillColor, null) ||
                     !System.Windows.Media.Color.Equals(((SolidColorBrush)this.m_oFillColor).Color, ((SolidColorBrush)oMergeobject.m_oFillColor).Color))
            {
                this.FillColor = new SolidColorBrush(((SolidColorBrush)oMergeobject.m_oFillColor).Color);
                // Freezing makes the new brush read-only.
                this.FillColor.Freeze();
            }
        }
    }
}
