/*
 * Display element for a separator line that holds a line form, an orientation and a brush. The
 * form and orientation are serialized and combine into the LineStyle key. The brush is serialized
 * as text built from its ARGB bytes, so only solid brushes are written with a value. Copy, Merge,
 * print preparation and the standard line color pass all work on these three fields. Merge and
 * ApplyLineColor go through the notifying setters.
 */
using System;
using System.Xml.Serialization;
using System.Windows.Media;
using TransferFormat.ContentType.Matrix;
using TransferFormat.Tools;

namespace TransferFormat.ContentType
{
    [Serializable()]
    public class SeperatorLineElement : DisplayElement, IDisposable
    {
        /// <summary>
        /// New elements start with a chalk line form created with the value 10, a horizontal
        /// orientation and a null brush.
        /// </summary>
        LineForm m_oLineType = new LineForm(LineForm.LineType.ChalkLine, 10);
        private LineOrientation m_eLineOrientation = LineOrientation.Horizontal;
        Brush m_oLineColor;

        [XmlElement(Order = 1)]
        public LineForm LineType
        {
            get { return m_oLineType; }
            // LineStyle is derived from both the line type and the orientation, so this setter and
            // the Orientation setter also notify it.
            set { 
                m_oLineType = value;
                OnPropertyChanged("LineType");
                OnPropertyChanged("LineStyle");
            }
        }

        [XmlElement(Order = 2)]
        public LineOrientation Orientation
        {
            get { return m_eLineOrientation; }
            set { 
                m_eLineOrientation = value;
                OnPropertyChanged("Orientation");
                OnPropertyChanged("LineStyle");
            }
        }

        [XmlIgnore]
        public string LineStyle
        {
            get
            {
                // An empty string means no style applies. Either a None line type or a None
                // orientation causes this.
                if (m_oLineType.Type == LineForm.LineType.None || m_eLineOrientation == LineOrientation.None)
                {
                    return string.Empty;
                }
                else
                {
                    // Example: a ChalkLine type with Horizontal orientation gives the key
                    // ChalkLineStyleHorizontal.
                    return string.Format(System.Globalization.CultureInfo.InvariantCulture,"{0}Style{1}", m_oLineType.Type, m_eLineOrientation);
                }
            }
        }

        /// <summary>
        /// The brush itself is kept out of the XML; LineColorForSerialize carries it instead.
        /// </summary>
        [XmlIgnore]
        public Brush LineColor
        {
            get { return m_oLineColor; }
            set { 
                m_oLineColor = value;
                OnPropertyChanged("LineColor");
            }
        }

        [XmlElement(Order = 3)]
        public string LineColorForSerialize
        {
            get { 
                // Only a SolidColorBrush is written, as A|R|G|B decimal bytes in invariant
                // culture, so opaque red gives 255|255|0|0. Any other brush, or null, is written
                // as null.
                if(m_oLineColor is SolidColorBrush){
                    var oBrush = m_oLineColor as SolidColorBrush;
                    return string.Format(System.Globalization.CultureInfo.InvariantCulture,"{0}|{1}|{2}|{3}",
                        oBrush.Color.A,oBrush.Color.R,oBrush.Color.G,oBrush.Color.B);
                }
                else{
                    return null;
                }
            }
            set { 
                if(value == null){
                    m_oLineColor = null;
                }
                else{
                    // A string with exactly four parts becomes a new solid brush, and any other
                    // count clears the color. A part that is not a byte value makes byte.Parse
                    // throw. The setter writes the field directly, so no change notification is
                    // raised.
                    var strSplit = value.Split('|');
                    if (strSplit.Length == 4)
                    {
                        m_oLineColor = new SolidColorBrush(Color.FromArgb(
                            byte.Parse(strSplit[0]), byte.Parse(strSplit[1]),
                            byte.Parse(strSplit[2]), byte.Parse(strSplit[3])));
                    }
                    else
                    {
                        m_oLineColor = null;
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// The body is empty, so compressing resources leaves this element unchanged.
        /// </summary>
        public override void CompressResources(ExerciseChain oExerciseChain, int iMaxWidth, int iMaxHeight, SizeKind oSizeKind, System.Windows.Media.Stretch oStretch)
        {
            
        }
        public override ExerciseElement Copy()
        {
            var oSeperatorLineElement = new SeperatorLineElement();
            DoCopy(oSeperatorLineElement);
            return oSeperatorLineElement;
        }
        protected void DoCopy(SeperatorLineElement oCopy)
        {
            base.DoCopy(oCopy);
            oCopy.m_eLineOrientation = m_eLineOrientation;
            // The line form is duplicated with its own Copy, while the brush reference is shared
            // between the original and the copy.
            oCopy.m_oLineType = m_oLineType.Copy();
            oCopy.m_oLineColor = m_oLineColor;
        }

        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
            if (bFontcolorBlack)
            {
                // Black printing replaces the brush directly in the field, so no change
                // notification is raised.
                m_oLineColor = System.Windows.Media.Brushes.Black;
            }
        }

        public override void Merge(ExerciseElement oMergeobject)
        {
            // A source of another type becomes null here, and DoMerge then throws
            // ArgumentNullException.
            DoMerge(oMergeobject as SeperatorLineElement);
        }
        protected void DoMerge(SeperatorLineElement oMergeobject)
        {
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }
            base.DoMerge(oMergeobject);
            if (oMergeobject.m_eLineOrientation != m_eLineOrientation)
            { 
                Orientation = oMergeobject.m_eLineOrientation; 
            }
            // The line forms are compared by reference, so a distinct LineForm instance is
            // assigned even when its content is equal.
            if ((object)oMergeobject.m_oLineType != (object)m_oLineType)
            {
                LineType = oMergeobject.m_oLineType;
            }
            // A null source color clears this color. Otherwise the color is replaced when this one
            // is null or when the two solid colors differ by value. The replacement is a new brush
            // with the source color, and it is frozen after the setter has run.
            if (object.ReferenceEquals(oMergeobject.m_oLineColor,null))
            {
                    if (!object.ReferenceEquals(m_oLineColor,null))
                    {
                        LineColor = null;
                    }
            }
            else if (object.ReferenceEquals(m_oLineColor, null) || !object.Equals((m_oLineColor as SolidColorBrush).Color, (oMergeobject.m_oLineColor as SolidColorBrush).Color))
            {
                LineColor = new SolidColorBrush((oMergeobject.m_oLineColor as SolidColorBrush).Color);
                LineColor.Freeze();
            }
        }

        public override void ApplyLineColor(System.Windows.Media.SolidColorBrush oBrush, TransferFormat.Tools.ApplyStandardFormatChanges oChanges, TransferFormat.Tools.PageType oPage)
        {
            base.ApplyLineColor(oBrush, oChanges, oPage);
            // The brush is replaced only when FormatServices.BrushesEquals reports a difference.
            // The change is counted for the introduction, exercise or feedback page; any other
            // page kind changes the color without adding to a count.
            if (!FormatServices.BrushesEquals(LineColor as SolidColorBrush, oBrush))
            {
                if (oPage == TransferFormat.Tools.PageType.Introduction)
                    oChanges.ChangesOnIntroduction++;
                else if (oPage == TransferFormat.Tools.PageType.Exercise)
                    oChanges.ChangesOnExercise++;
                else if (oPage == TransferFormat.Tools.PageType.Feedback)
                    oChanges.ChangesOnFeedback++;
                // A clone is stored, so later changes to the passed brush do not reach this
                // element.
                LineColor = oBrush.Clone();
            }
        }
    }
}
