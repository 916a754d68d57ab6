/*
 * Describes one separator line of a matrix: its form, its orientation and its color, with change
 * notifications for bound views. The brush is not serialized itself; LineColorForSerialize turns a
 * solid color into an A|R|G|B text and back. LineStyle is derived from form and orientation for
 * display. Copy, Merge, ModifyForPrint and ApplyLineColor first let the base class do its part and
 * then handle the three fields declared here.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Media;
using System.Globalization;
namespace TransferFormat.ContentType.Matrix
{
    [Serializable]
    public class MatrixLineElement : DisplayElement, IDisposable
    {
        /// <summary>
        /// Only its Type member is read here; LineStyle is empty when that Type is LineType.None.
        /// </summary>
        private LineForm m_oLineType;
        private LineOrientation m_eLineOrientation;
        /// <summary>
        /// Held as any Brush but written to XML only through LineColorForSerialize, which keeps
        /// solid colors alone.
        /// </summary>
        private Brush m_oLineColor;

        #region Properties
        [XmlElement(Order=1)]
        public LineForm LineType
        {
            get
            {
                return m_oLineType;
            }
            set
            {
                m_oLineType = value;
                OnPropertyChanged("LineType");
                // LineStyle is computed from LineType and Orientation, so a change to either one
                // also announces LineStyle.
                OnPropertyChanged("LineStyle");
            }
        }

        [XmlElement(Order=2)]
        public LineOrientation Orientation
        {
            get
            {
                return m_eLineOrientation;
            }
            set
            {
                m_eLineOrientation = value;
                OnPropertyChanged("Orientation");
                OnPropertyChanged("LineStyle");
            }
        }

        /// <summary>
        /// Diese Property dient der Darstellung im Konfigurator
        /// </summary>
        [XmlIgnore]
        public string LineStyle
        {
            // Empty when either part is None; otherwise the line type name, the word Style and the
            // orientation name are joined, so a vertical line gives a text ending in
            // StyleVertical.
            get
            {
                //Wenn die Linie ung黮tig ist oder kein LineType und Orientation angegeben sind, dann wollen wir auch
                //keine Styleproperty zur満kgeben, die f黵 Fehler sorgt
                if(m_oLineType.Type == LineForm.LineType.None || m_eLineOrientation == LineOrientation.None)
                    return string.Empty;

                return string.Format(CultureInfo.InvariantCulture, "{0}Style{1}", this.LineType.Type, this.Orientation);
            }
        }

        
        [XmlIgnore]
        public Brush LineColor
        {
            get
            {
                return m_oLineColor;
            }
            set
            {
                m_oLineColor = value;
                OnPropertyChanged("LineColor");
            }
        }

        [XmlElement(Order=3)]
        public string LineColorForSerialize
        {
            // Only a SolidColorBrush survives; a null or any other kind of brush serializes as
            // null. Opaque red, for example, becomes "255|255|0|0".
            get
            {
                SolidColorBrush oBrush = m_oLineColor as SolidColorBrush;

                if (oBrush == null)
                    return null;
                else
                    return string.Format(CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}", oBrush.Color.A, oBrush.Color.R, oBrush.Color.G, oBrush.Color.B);
            }
            // Writes the field without a LineColor notification. Exactly four parts are needed,
            // otherwise the color becomes null; byte.Parse throws on a part that is not a whole
            // number from 0 to 255.
            set
            {
                //Format: A|R|G|B
                if (value == null)
                {
                    m_oLineColor = null;
                }
                else
                {
                    string[] strCodes = value.Split('|');
                    if (strCodes.Length == 4)
                    {
                        m_oLineColor = new SolidColorBrush(Color.FromArgb(byte.Parse(strCodes[0]), byte.Parse(strCodes[1]), byte.Parse(strCodes[2]), byte.Parse(strCodes[3])));
                    }
                    else
                        m_oLineColor = null;
                }
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            //Zuerst die Basisklasse die Aufr鋖mer etc. in Ordnung bringen lassen
            base.Dispose(disposing);
        }

        public override void CompressResources(ExerciseChain oExerciseChain, int iMaxWidth, int iMaxHeight, SizeKind oSizeKind, Stretch oStretch)
        {
        }

        public override ExerciseElement Copy()
        {
            MatrixLineElement element = new MatrixLineElement();
            DoCopy(element);
            return element;
        }

        /// <summary>
        /// Fields are written directly, so the copy raises no notifications. The line form gets its
        /// own copy, while the brush reference is shared with the original.
        /// </summary>
        protected void DoCopy(MatrixLineElement oCopy)
        {
            base.DoCopy(oCopy);
            
            //Im Copy-Objekt来ann ja nichts anderes passiert ist, als im Original, daher kopieren wir auch innere Attribute
            oCopy.m_eLineOrientation = m_eLineOrientation;
            oCopy.m_oLineType = m_oLineType.Copy();
            oCopy.m_oLineColor = this.m_oLineColor;
        }

        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
            
            // Goes straight to the field, so bound views get no LineColor notification; the other
            // flags only reach the base class.
            if (bFontcolorBlack)
                m_oLineColor = System.Windows.Media.Brushes.Black;
        }

        /// <summary>
        /// 黚ernimmt die Werte des 黚ergebenen Objekts
        /// </summary>
        public override void Merge(ExerciseElement oMergeobject)
        {
            // A merge object of another type arrives here as null and makes DoMerge throw
            // ArgumentNullException.
            DoMerge(oMergeobject as MatrixLineElement);
        }

        protected void DoMerge(MatrixLineElement oMergeobject)
        {
            if(oMergeobject == null)
                throw new ArgumentNullException("oMergeobject");

            base.DoMerge(oMergeobject);
            //erklasse die verwalteten Attribute f黵 sich mit dem 黚ergebenen Element gleich
            if(oMergeobject.m_eLineOrientation != m_eLineOrientation)
                this.Orientation = oMergeobject.m_eLineOrientation;

            // The form is compared by reference, so an equal but distinct LineForm is still
            // assigned, and afterwards both elements hold the same instance.
            if(!object.ReferenceEquals(oMergeobject.m_oLineType, m_oLineType))
                this.LineType = oMergeobject.m_oLineType;
            
            // Both brushes are treated as SolidColorBrush when their colors are compared. A null
            // source clears the color; otherwise a missing or different color is replaced by a
            // new, frozen brush of the source color, so no brush object is shared with the merge
            // object.
            if(object.ReferenceEquals(oMergeobject.m_oLineColor, null))
            {
                if(!object.ReferenceEquals(m_oLineColor, null))
                    LineColor = null;
            }
            else if(object.ReferenceEquals(m_oLineColor, null) || !object.Equals(((System.Windows.Media.SolidColorBrush)m_oLineColor).Color, ((System.Windows.Media.SolidColorBrush)oMergeobject.m_oLineColor).Color))
            {
                LineColor = new System.Windows.Media.SolidColorBrush(((System.Windows.Media.SolidColorBrush)oMergeobject.m_oLineColor).Color);
                LineColor.Freeze();
            }
        }

        /// <summary>
        /// The counter for the given page rises by one only when the color really changes; any page
        /// other than the three named ones changes the color without counting. A clone of the brush
        /// is stored, not the caller's instance.
        /// </summary>
        public override void ApplyLineColor(SolidColorBrush oBrush, TransferFormat.Tools.ApplyStandardFormatChanges oChanges, TransferFormat.Tools.PageType oPage)
        {
            base.ApplyLineColor(oBrush, oChanges, oPage);
            if (!TransferFormat.Tools.FormatServices.BrushesEquals(this.LineColor as SolidColorBrush, oBrush))
            {
                if (oPage == TransferFormat.Tools.PageType.Introduction)
                    oChanges.ChangesOnIntroduction++;
                else if (oPage == TransferFormat.Tools.PageType.Exercise)
                    oChanges.ChangesOnExercise++;
                else if (oPage == TransferFormat.Tools.PageType.Feedback)
                    oChanges.ChangesOnFeedback++;

                this.LineColor = oBrush.Clone();
            }

        }



    }
}
