/*
 * Holds the drawing style shared by the auto forms: a fill brush, a stroke brush, a stroke
 * thickness and a dash pattern, each raising a property change when set. The brushes are not
 * written to XML directly; string companion properties convert them to and from solid colours.
 * Subclasses chain their own Copy and Merge work through DoCopy and DoMerge, which call the
 * ExerciseElement versions first. Merging assigns only the values that differ, so change
 * notifications fire only for real changes. ModifyForPrint turns both brushes black while keeping
 * their alpha, and ApplyLineColor sets the stroke and counts each change per page type.
 */
using System;
using System.Windows.Media;
using System.Xml.Serialization;
using TransferFormat.ContentType;
using TransferFormat.Tools;

namespace TransferFormat.AutoForm
{
    /// <summary>
    /// This class represents base for auto form objects.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(TransferAutoFormLine))]
    [XmlInclude(typeof(TransferAutoFormArea))]
    public abstract class TransferAutoForm : ExerciseElement
    {
        #region Fill

        /// <summary>
        /// <see cref="Fill"/>
        /// </summary>
        private Brush m_oFill = Brushes.Black;

        /// <summary>
        /// Gets or sets the <see cref="Fill"/>
        /// </summary>
        [XmlIgnore]
        public Brush Fill
        {
            get
            {
                return m_oFill;
            }
            set
            {
                m_oFill = value;
                // The setter raises Fill even when the same brush is assigned again; there is no
                // equality check here, unlike in DoMerge.
                OnPropertyChanged("Fill");
            }
        }

        /// <summary>
        /// Contains serialize text
        /// </summary>
        [XmlElement(Order = 1)]
        public string FillForSerialize
        {
            get
            {
                // Only a SolidColorBrush can be expressed as a string; the "as" cast hands null to
                // the helper for any other brush kind.
                return SerializeServices.GetSolidColorBrushAsString(m_oFill as SolidColorBrush);
            }
            set
            {
                // A null string leaves the form without a fill brush instead of being parsed.
                if (value == null)
                {
                    m_oFill = null;
                }
                else
                {
                    m_oFill = SerializeServices.GetSolidColorBrushFromString(value);
                }
                
                // The notification names Fill, not FillForSerialize, so bindings on the brush
                // property refresh after deserialization.
                OnPropertyChanged("Fill");
            }
        }
        #endregion

        #region Stroke

        /// <summary>
        /// <see cref="Stroke"/>
        /// </summary>
        private Brush m_oStroke = Brushes.Black;

        /// <summary>
        /// Gets or sets the <see cref="Stroke"/>
        /// </summary>
        [XmlIgnore]
        public Brush Stroke
        {
            get
            {
                return m_oStroke;
            }
            set
            {
                m_oStroke = value;
                OnPropertyChanged("Stroke");
            }
        }

        /// <summary>
        /// Contains serialize text
        /// </summary>
        [XmlElement(Order = 2)]
        public string StrokeForSerialize
        {
            get
            {
                // Same conversion as FillForSerialize; a non-solid stroke reaches the helper as
                // null.
                return SerializeServices.GetSolidColorBrushAsString(m_oStroke as SolidColorBrush);
            }
            set
            {
                // A null string leaves the outline without a brush, mirroring the fill case.
                if (value == null)
                {
                    m_oStroke = null;
                }
                else
                {
                    m_oStroke = SerializeServices.GetSolidColorBrushFromString(value);
                }

                OnPropertyChanged("Stroke");
            }
        }

        #endregion

        #region StrokeThickness

        /// <summary>
        /// <see cref="StrokeThickness"/>
        /// </summary>
        private double m_dStrokeThickness = 2.0;

        /// <summary>
        /// Gets or sets the <see cref="StrokeThickness"/>
        /// </summary>
        [XmlElement(Order = 3)]
        public double StrokeThickness
        {
            get
            {
                return m_dStrokeThickness;
            }
            set
            {
                m_dStrokeThickness = value;
                // Unlike the brushes, the thickness is a plain double and is serialized directly;
                // it defaults to 2.0.
                OnPropertyChanged("StrokeThickness");
            }
        }

        #endregion

        #region StrokeDashArray
        /// <summary>
        /// <see cref="StrokeDashArray"/>
        /// </summary>
        private DoubleCollection m_oStrokeDashArray = new DoubleCollection();

        /// <summary>
        /// Written as an XML array of doubles; the default empty collection draws a solid, undashed
        /// outline in WPF.
        /// </summary>
        [XmlArray(Order = 4)]
        public DoubleCollection StrokeDashArray
        {
            get
            {
                return m_oStrokeDashArray;
            }
            set
            {
                // The caller's collection is stored as is, so later edits to it change this form's
                // dashes too.
                m_oStrokeDashArray = value;
                OnPropertyChanged("StrokeDashArray");
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public TransferAutoForm() : base()
        {
            
        }
        #endregion

        #region Compress Resources

        /// <summary>
        /// Does nothing: auto forms keep their brushes and geometry unchanged when an exercise
        /// chain compresses resources.
        /// </summary>
        public override void CompressResources(ExerciseChain oExerciseChain, int iMaxWidth, int iMaxHeight, SizeKind oSizeKind, Stretch oStretch)
        {

        }
        #endregion

        #region ICopyable Members

        /// <summary>
        /// Copy content to the specified object
        /// </summary>
        /// <param name="oCopy">the object to write the copy into.</param>
        protected void DoCopy(TransferAutoForm oCopy)
        {
            //execute ancester's copy
            base.DoCopy(oCopy);

            //oCopy properties
            oCopy.m_oFill = this.m_oFill;
            // Brushes are assigned by reference, so the original and the copy point to the same
            // brush objects.
            oCopy.m_oStroke = this.m_oStroke;
            oCopy.m_dStrokeThickness = this.m_dStrokeThickness;
            // The dash pattern is copied into a new collection so editing one form's dashes leaves
            // the other unchanged.
            oCopy.m_oStrokeDashArray = new DoubleCollection(this.m_oStrokeDashArray);
        }
        #endregion

        #region IMergeable Members

        /// <summary>
        /// Method executes the merging behavior.
        /// Property not set on oMergeObject.Property will be recognized for merging.
        /// </summary>
        /// <param name="oMergeobject">object to merge</param>
        protected void DoMerge(TransferAutoForm oMergeobject)
        {
            // Rejects null before any base merging happens, so a failed merge changes nothing on
            // this object.
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }

            //merge ancestor
            base.DoMerge(oMergeobject);

            //merge properties
            if (oMergeobject.m_oFill == null)
            {
                // A missing fill on the source clears ours, but only if ours is set, which avoids
                // a needless Fill notification.
                if (m_oFill != null)
                {
                    this.Fill = null;    
                }
            }
            else
            {
                // Only colours are compared, and both brushes are cast to SolidColorBrush; a
                // different colour or a missing local fill triggers the assignment.
                if (m_oFill == null || !((SolidColorBrush) oMergeobject.m_oFill).Color.Equals(
                    ((SolidColorBrush) this.m_oFill).Color))
                {
                    this.Fill = new SolidColorBrush(((SolidColorBrush) oMergeobject.m_oFill).Color);
                    // A fresh brush carrying the source colour is frozen, so it cannot be modified
                    // later and does not share the source's instance.
                    this.Fill.Freeze();
                }
            }

            // Stroke follows the same rules as fill: null on the source clears, a different colour
            // replaces with a new frozen brush.
            if (oMergeobject.m_oStroke == null)
            {
                if (m_oStroke != null)
                {
                    this.Stroke = null;
                }
            }
            else
            {
                if (m_oStroke == null || !((SolidColorBrush) oMergeobject.m_oStroke).Color.Equals(
                    ((SolidColorBrush) this.m_oStroke).Color))
                {
                    this.Stroke = new SolidColorBrush(((SolidColorBrush) oMergeobject.m_oStroke).Color);
                    this.Stroke.Freeze();
                }
            }

            // Thickness is taken over on any exact difference; equal values leave it untouched and
            // raise nothing.
            if (oMergeobject.m_dStrokeThickness != m_dStrokeThickness)
            {
                this.StrokeThickness = oMergeobject.m_dStrokeThickness;
            }

            // Dash arrays count as different if their lengths differ or any element at the same
            // index differs; for example, [4,2] against [4,3] differs at index 1, and [4,2]
            // against [4,2,1] differs by count.
            Boolean bIsDiverent = false;
            if (oMergeobject.m_oStrokeDashArray.Count != this.m_oStrokeDashArray.Count)
            {
                bIsDiverent = true;
            }
            // The loop runs only when the counts match, so every index is valid in both arrays; it
            // stops at the first mismatch.
            for (int iIndex = 0; iIndex < this.m_oStrokeDashArray.Count && !bIsDiverent; iIndex++)
            {
                if (oMergeobject.m_oStrokeDashArray[iIndex] != this.m_oStrokeDashArray[iIndex])
                {
                    bIsDiverent = true;
                }
            }
            if (bIsDiverent)
            {
                // The source's dashes are copied into a new collection, so the two forms do not
                // share one.
                this.StrokeDashArray = new DoubleCollection(oMergeobject.m_oStrokeDashArray);
            }
        }
        #endregion

        #region Modify For Print

        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);

            // Colours change only when black output is requested; otherwise only the base print
            // changes apply.
            if (bFontcolorBlack)
            {
                SolidColorBrush oPenColor = m_oStroke as SolidColorBrush;
                if (oPenColor == null)
                {
                    m_oStroke = Brushes.Black;
                }
                else
                {
                    // The alpha is kept and RGB is set to zero; for example, red at A=128 becomes
                    // black at A=128. A missing or non-solid stroke becomes opaque black.
                    m_oStroke = new SolidColorBrush(System.Windows.Media.Color.FromArgb(oPenColor.Color.A, 0, 0, 0));
                }
                // The field is written directly, so the notification has to be raised by hand.
                OnPropertyChanged("Stroke");

                //Fillcolor usually is no fontcolor but its more convinient to do because of printing on grey paper.
                SolidColorBrush oBrushColor = m_oFill as SolidColorBrush;
                if (oBrushColor == null)
                {
                    // A non-solid fill becomes opaque black; a missing fill stays unfilled.
                    if (m_oFill != null)
                    {
                        m_oFill = Brushes.Black;
                    }
                }
                else
                {
                    // Like the stroke, a solid fill keeps its alpha while its colour becomes
                    // black.
                    m_oFill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(oBrushColor.Color.A, 0, 0, 0));
                }
                OnPropertyChanged("Fill");
            }
        }
        #endregion

        #region Line Color
        public override void ApplyLineColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            // The new colour is compared with the current stroke; an equal colour leaves the
            // stroke and all counters unchanged.
            base.ApplyLineColor(oBrush, oChanges, oPage);
            //check if line color is different and if set it
            if (!FormatServices.BrushesEquals(Stroke as SolidColorBrush, oBrush))
            {
                // Only the counter matching the page type grows; any other page type gets the new
                // colour without being counted.
                if (oPage == PageType.Introduction)
                {
                    oChanges.ChangesOnIntroduction++;
                }
                else if (oPage == PageType.Exercise)
                {
                    oChanges.ChangesOnExercise++;
                }
                else if (oPage == PageType.Feedback)
                {
                    oChanges.ChangesOnFeedback++;
                }
                // A clone is stored so later changes to the caller's brush do not affect this
                // stroke.
                Stroke = oBrush.Clone();
            }
        }
        #endregion
    }
}
