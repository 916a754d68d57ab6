using System;
using System.Windows.Media;
using System.Xml.Serialization;
using TransferFormat.ContentType;
using TransferFormat.Tools;

namespace TransferFormat.GeometryObjects.Measurements
{
    /// <summary>
    /// Diese Klasse repräsentiert einen Winkelbogen
    /// </summary>
    [Serializable]
    public class TransferAngleArc : TransferFigureBase
    {
        #region Eigenschaften
        /// <summary>
        /// die m_oFillColor speichert die Füllfarbe des Elementes
        /// </summary>
        private Brush m_oFillColor;

        /// <summary>
        /// Füllfarbe des Elementes
        /// </summary>
        [XmlIgnore]
        public Brush FillColor
        {
            set
            {
                m_oFillColor = value;
                OnPropertyChanged("FillColor");
            }
            get { return m_oFillColor; }
        }

        /// <summary>
        /// Füllfarbe der AngleArc (Kompatibilität mit SkinObjectInEditor-Parametern geschaffen)
        /// </summary>
        [XmlElement(Order = 1)]
        public string FillColorForSerialize
        {
            // Only a SolidColorBrush survives serialization. Any other brush type is passed as
            // null.
            get { return SerializeServices.GetSolidColorBrushAsString(m_oFillColor as SolidColorBrush); }
            set
            {
                if (value == null)
                {
                    m_oFillColor = null;
                }
                else
                {
                    m_oFillColor = SerializeServices.GetSolidColorBrushFromString(value);
                }
            }
        }

        /// <summary>
        /// Default-Bgrundfarbe für den Winkelbogen
        /// </summary>
        [XmlIgnore]
        public virtual Brush DefaultFillColor
        {
            get
            {
                // The alpha value of 127 makes the default arc fill about half transparent.
                return new SolidColorBrush(Color.FromArgb(127, 149, 179, 215));
            }
        }
        #endregion

        /// <summary>
        /// Defaultkonstruktor der TransferAngleArc -Klasse
        /// </summary>
        public TransferAngleArc()
        {
            // This calls a virtual property from the constructor, so subclasses get their own
            // default before their own constructors have run.
            m_oFillColor = DefaultFillColor;
        }

        #region ICopyable Member

        /// <summary>
        /// Gibt eine Kopie dieser Klasse zurück
        /// </summary>
        /// <returns>die Kopie der TransferAngleArc-Klasse</returns>
        public override ExerciseElement Copy()
        {
            TransferAngleArc oCopy = new TransferAngleArc();

            DoCopy(oCopy);

            return oCopy;
        }

        /// <summary>
        /// Kopiert die Eigenschaften in das übergebenen oCopy-Objekt
        /// </summary>
        /// <param name="oCopy">Referenz auf das Objekt in welches diese Klasse kopiert wird</param>
        protected void DoCopy(TransferAngleArc oCopy)
        {
            base.DoCopy(oCopy);

            if (!object.ReferenceEquals(m_oFillColor, null))
            {
                // A fresh brush is made so that freezing or changing one arc's colour cannot
                // affect the other. Brushes other than a SolidColorBrush are cloned.
                SolidColorBrush oSolidFill = m_oFillColor as SolidColorBrush;
                oCopy.m_oFillColor = object.ReferenceEquals(oSolidFill, null) ? m_oFillColor.Clone() : new SolidColorBrush(oSolidFill.Color);
            }
        }

        #endregion

        /// <summary>
        /// Merged das angegebene Objekt mit diesem Objekt
        /// </summary>
        /// <param name="oMergeobject">das Objekt das gemerged werden soll</param>
        public override void Merge(ExerciseElement oMergeobject)
        {
            DoMerge(oMergeobject as TransferAngleArc);
        }

        /// <summary>
        /// Merged das angegebene TransferAngleArc-Objekt mit diesem TransferAngleArc-Objekt
        /// </summary>
        /// <param name="oMergeobject">TransferAngleArc-Objekt das gemerged werden soll</param>
        /// <exception cref="ArgumentNullException">wenn kein TransferAngleArc-Objekt angegeben wurde in oMergeobject</exception>
        protected void DoMerge(TransferAngleArc oMergeobject)
        {
            if (oMergeobject == null)
                throw new ArgumentNullException("oMergeobject");

            base.DoMerge(oMergeobject);

            // A null fill on the source clears this fill. The setter runs only when something
            // actually changes, so no PropertyChanged is raised needlessly.
            if (object.ReferenceEquals(oMergeobject.m_oFillColor, null))
            {
                if (!object.ReferenceEquals(this.m_oFillColor, null))
                {
                    this.FillColor = null;
                }
            }
            else if ((object.ReferenceEquals(this.m_oFillColor, null))
                  || !(this.m_oFillColor is SolidColorBrush) || !(oMergeobject.m_oFillColor is SolidColorBrush)
                  || (this.m_oFillColor as SolidColorBrush).Color != (oMergeobject.m_oFillColor as SolidColorBrush).Color)
            {
                SolidColorBrush oMergeFill = oMergeobject.m_oFillColor as SolidColorBrush;
                this.FillColor = object.ReferenceEquals(oMergeFill, null) ? oMergeobject.m_oFillColor.Clone() : new SolidColorBrush(oMergeFill.Color);
                // The brush is frozen after assignment when it can be, so later code must replace
                // it rather than modify it.
                if (this.FillColor.CanFreeze)
                    this.FillColor.Freeze();
            }
        }

        /// <summary>
        /// Bereitet das Objekt für den Druck vor
        /// </summary>
        /// <param name="bHideSolution"><see cref="ExerciseElement.ModifyForPrint"/></param>
        /// <param name="bHideBackground"><see cref="ExerciseElement.ModifyForPrint"/></param>
        /// <param name="bFontcolorBlack"><see cref="ExerciseElement.ModifyForPrint"/></param>
        /// <param name="ePreviewMode"><see cref="ExerciseElement.ModifyForPrint"/></param>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
            if (bFontcolorBlack)
            {
                SolidColorBrush oColor = m_oFillColor as SolidColorBrush;
                if (object.ReferenceEquals(oColor, null))
                {
                    // A missing fill stays empty; a non-solid fill becomes fully opaque black.
                    m_oFillColor = object.ReferenceEquals(m_oFillColor, null) ? null : Brushes.Black;
                }
                else
                {
                    // Black keeps the original alpha, so a half-transparent fill prints as
                    // half-transparent black.
                    m_oFillColor = new SolidColorBrush(Color.FromArgb(oColor.Color.A, 0, 0, 0));
                }

                OnPropertyChanged("FillColor");
            }
        }
    }
}
