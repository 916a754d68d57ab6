/*
 * Holds the fill brush of a polygon shape, starting from a half-transparent light blue and written
 * to XML only as a color string. Copy and Merge rebuild the brush from its color instead of
 * sharing it. Print preparation in black darkens the fill while keeping its transparency. Every
 * step treats a non-null fill as a SolidColorBrush.
 */
using System;
using System.Windows.Media;
using System.Xml.Serialization;
using TransferFormat.ContentType;
using TransferFormat.Tools;
namespace TransferFormat.GeometryObjects.Shapes
{
    /// <summary>
    /// Basisklasse für alle Polygone
    /// </summary>
    [Serializable]
    public class TransferPolygonBase : TransferFigureBase
    {
        /// <summary>
        /// Hintergrung- bzw. Füllfarbe des Polygons
        /// </summary>
        private Brush m_oFillColor;
        /// <summary>
        /// Ctor
        /// </summary>
        public TransferPolygonBase()
            : base()
        {
            
            
            // The constructor reads the virtual DefaultFillColor, so a subclass override decides
            // the starting fill.
            m_oFillColor = this.DefaultFillColor;
            
        }

        #region Serialization/Deserialization

        /// <summary>
        /// Hintergrung- bzw. Füllfarbe des Polygons
        /// </summary>
        [XmlIgnore]
        public Brush FillColor
        {
            get { return m_oFillColor; }
            set { m_oFillColor = value;
                this.OnPropertyChanged("FillColor");
            }
        }

        /// <summary>
        /// Hintergrung- bzw. Füllfarbe des Polygons
        /// </summary>
        [XmlElement(Order = 1)]
        public string FillColorForSerialize
        {
            get
            {
                // Only a SolidColorBrush can be expressed; any other brush reaches the service as
                // null after the as cast.
                return SerializeServices.GetSolidColorBrushAsString(this.m_oFillColor as SolidColorBrush);
            }
            set
            {
                // Reading from XML writes the field directly, so no FillColor notification is
                // raised. A null string leaves the polygon without a fill.
                if (value == null)
                {
                    this.m_oFillColor = null;
                    return;
                }
                this.m_oFillColor = SerializeServices.GetSolidColorBrushFromString(value);
            }
        }

        #endregion Serialization/Deserialization

        #region Public-/ProtectedProperties

        /// <summary>
        /// Gibt die Standardfüllfarbe des Polygons an
        /// </summary>
        [XmlIgnore]
        public virtual Brush DefaultFillColor
        {
            get
            {
                // A new brush is built on every read, with alpha 127 of 255 (about half
                // transparent), so each caller gets its own instance.
                return new SolidColorBrush(Color.FromArgb(127, 149, 179, 215));
            }
        }
        #endregion Public-/ProtectedProperties

        #region interface impplementation

        /// <summary>
        /// generische Implementierung von "Copy"
        /// </summary>
        public override TransferFormat.ContentType.ExerciseElement Copy()
        {
            var oRet = new TransferPolygonBase();
            this.DoCopy(oRet);
            return oRet;
        }

        /// <summary>
        /// Copyimplementierung für die Basisklasse
        /// </summary>
        /// <param name="oCopy"></param>
        protected void DoCopy(TransferPolygonBase oCopy)
        {
            base.DoCopy(oCopy);
            // A new brush with the same color keeps the copy from sharing the source's brush. A
            // null fill leaves the copy with its constructor default.
            if (!ReferenceEquals(m_oFillColor, null))
            {
                oCopy.m_oFillColor = new SolidColorBrush((m_oFillColor as SolidColorBrush).Color);
            }
        }

        public override void Merge(TransferFormat.ContentType.ExerciseElement oMergeobject)
        {
            DoMerge(oMergeobject as TransferPolygonBase);
        }

        protected void DoMerge(TransferPolygonBase oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }
            base.DoMerge(oMergeobject);
            // The merged fill is applied only when it differs: a null source clears a present
            // fill, and a different color replaces it with a frozen copy. Equal colors keep the
            // current brush and raise no notification.
            if (ReferenceEquals(oMergeobject.m_oFillColor, null))
            {
                if (!ReferenceEquals(m_oFillColor, null))
                {
                    this.FillColor = null;
                }
            }
            else
            {
                if (ReferenceEquals(m_oFillColor, null) || !Equals(((SolidColorBrush)m_oFillColor).Color, ((SolidColorBrush)oMergeobject.m_oFillColor).Color))
                {
                    FillColor = new SolidColorBrush((oMergeobject.m_oFillColor as SolidColorBrush).Color);
                    FillColor.Freeze();
                }
            }
        }

        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
            // Black print keeps the fill's alpha and only turns the RGB to black; a missing fill
            // stays empty.
            if (bFontcolorBlack)
            {
                SolidColorBrush oTemp = m_oFillColor as SolidColorBrush;
                if (ReferenceEquals(oTemp, null))
                {
                    // A brush of another kind becomes the shared Brushes.Black. A solid fill keeps
                    // its alpha, e.g. the default ARGB (127,149,179,215) turns into (127,0,0,0).
                    m_oFillColor = ReferenceEquals(m_oFillColor, null) ? null : Brushes.Black;
                }
                else
                {
                    m_oFillColor = new SolidColorBrush(Color.FromArgb(oTemp.Color.A, 0, 0, 0));
                }
                // The field is written directly, so the change is announced here, once.
                OnPropertyChanged("FillColor");
            }
        }
        #endregion
    }
}
