/*
 * Adds stroke appearance to geometric figures: a line colour, a width and a dash pattern, with the
 * colour serialized as a string in the same way as the base background. Hiding a figure from
 * students switches its dash pattern to a dotted style, and showing it again restores the default
 * style. DoCopy and DoMerge extend the TransferFigureBase chain with the stroke fields,
 * ModifyForPrint turns the colour black for printing, and ApplyLineColor records format changes
 * per page.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using System.Reflection.Emit;
using TransferFormat.Tools;
using TransferFormat.ContentType;
using log4net.Util;
using System.Xml;
using TransferFormat.Freehand;

namespace TransferFormat.GeometryObjects
{
    [Serializable]
    [XmlInclude(typeof(GeometryObjects.Lines.TransferLineBase))]
    [XmlInclude(typeof(GeometryObjects.Circles.TransferCircleBase))]
    
    public abstract class LinedShapeBase : TransferFigureBase
	{
        private Brush m_oColor;
        private double m_dLineWidth = 2;
        private DoubleCollection m_oStrokeDashArray;

        #region Constructors
        /// <summary>
        /// The initial colour and dash pattern come from the virtual DefaultColor and
        /// DefaultLineStyle, so a derived override decides them.
        /// </summary>
        public LinedShapeBase()
        {
            m_oColor = DefaultColor;
            m_oStrokeDashArray = DefaultLineStyle;
        }
        #endregion Constructors

        #region Properties
		/// <summary>
		/// The Color of this Exercise Element.
		/// </summary>
		[XmlIgnore]
		public Brush Color
		{
			get
			{
				return m_oColor;
			}
			set
			{
				m_oColor = value;
				OnPropertyChanged("Color");
			}
        }
		[XmlElement(Order = 1)]
		public string ColorForSerialize
        {
            get
            {
				// Only SolidColorBrush colours survive serialization; a null string on read clears
				// the colour.
				return SerializeServices.GetSolidColorBrushAsString(m_oColor as SolidColorBrush);
            }
            set
            {
                if (value == null)
                {
                    m_oColor = null;
                    return;
                }

				m_oColor = SerializeServices.GetSolidColorBrushFromString(value);
            }
        }

		/// <summary>
		/// The line-width of this element
		/// </summary>
		[XmlElement(Order = 2)]
		public double LineWidth
		{
			get
			{
				return m_dLineWidth;
			}
			set
			{
				m_dLineWidth = value;
				OnPropertyChanged("LineWidth");
			}
		}

		/// <summary>
		/// Strichart
		/// </summary>
		[XmlArray(Order = 3)]
		public DoubleCollection StrokeDashArray
		{
			get
			{
				return m_oStrokeDashArray;
			}
			set
			{
				m_oStrokeDashArray = value;
				OnPropertyChanged("StrokeDashArray");
			}
		}

        [XmlIgnore]
        public override bool IsVisibleForStudent
        {
            get
            {
                return base.IsVisibleForStudent;
            }
            set
            {
                // Writes the base field directly instead of calling the base setter, so
                // IsVisibleForStudent is raised once after the dash pattern has been replaced; any
                // custom dash pattern is overwritten in both branches.
                m_bIsVisibleForStudent = value;
                if (value)
                {
                    //sichbar fuer student --> alte Style gueltig
                    this.StrokeDashArray = this.DefaultLineStyle;
                }
                else
                {
                    //unsichtbar fuer student --> Strich-Punkt-Linie
                    this.StrokeDashArray = this.StudentHiddenLineStyle;
                }
                OnPropertyChanged("IsVisibleForStudent");
            }
        }

        [XmlIgnore]
        public virtual Brush DefaultColor
        {
            get
            {
                return Brushes.Black;
            }
        }

        [XmlIgnore]
        public virtual DoubleCollection DefaultLineStyle
        {
            get
            {
                // A new collection is returned on each call; a dash of 1 with a gap of 0 draws a
                // solid line.
                return new DoubleCollection() { 1, 0 }; 
            }
        }

        [XmlIgnore]
        public DoubleCollection StudentHiddenLineStyle
        {
            get
            {
                // Dash and gap are multiples of the stroke thickness, so with LineWidth 2 this
                // draws 2-unit dashes separated by 4-unit gaps.
                return new DoubleCollection() { 1, 2 }; 
            }
        }
        #endregion Properties

		/// <summary>
		/// Erstellt eine Kopie dieses Objektes (Verwendungszweck siehe MergeElements())
		/// </summary>
		protected void DoCopy(LinedShapeBase oCopy)
		{
			base.DoCopy(oCopy as TransferFigureBase);
			if (!ReferenceEquals(m_oColor, null))
			    oCopy.m_oColor = new SolidColorBrush((m_oColor as SolidColorBrush).Color);
			oCopy.m_dLineWidth = m_dLineWidth;
			oCopy.m_oStrokeDashArray = m_oStrokeDashArray;
		}

		/// <summary>
		/// Merges the properties of the given element into this element
		/// </summary>
		/// <param name="oMergeobject">Merge-Object</param>
		protected void DoMerge(LinedShapeBase oMergeobject)
		{
			if (oMergeobject == null)
				throw new ArgumentNullException("oMergeobject");

			base.DoMerge(oMergeobject as TransferFigureBase);

			// The colour is merged by value like the base background: a null source clears it, and
			// a different colour installs a new frozen brush.
			if (ReferenceEquals(oMergeobject.m_oColor, null))
			{
				if (!ReferenceEquals(m_oColor, null))
					Color = null;
			}
			else
			{
				SolidColorBrush oNewBrush = (SolidColorBrush)oMergeobject.m_oColor;
				if (ReferenceEquals(m_oColor, null) || !Equals(((SolidColorBrush)m_oColor).Color, oNewBrush.Color))
				{
					Color = new SolidColorBrush(oNewBrush.Color);
					Color.Freeze();
				}
			}
			if (oMergeobject.m_dLineWidth != m_dLineWidth)
				LineWidth = oMergeobject.m_dLineWidth;
			// The dash collections are compared by reference, so an equal pattern held in another
			// collection is still assigned and raises StrokeDashArray.
			if (oMergeobject.m_oStrokeDashArray != m_oStrokeDashArray)
				StrokeDashArray = oMergeobject.m_oStrokeDashArray;
		}

        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);

            if (bFontcolorBlack)
            {
                // Alpha is kept and red, green and blue are set to zero: a brush of ARGB
                // (128,255,0,0) becomes (128,0,0,0), while a missing or non-solid brush becomes
                // opaque black.
                SolidColorBrush oBrush = this.m_oColor as SolidColorBrush;
                if (ReferenceEquals(oBrush, null))
                    this.m_oColor = Brushes.Black;
                else
                    this.m_oColor = new SolidColorBrush(System.Windows.Media.Color.FromArgb(oBrush.Color.A, 0, 0, 0));
                OnPropertyChanged("Color");
            }
        }

        public override void ApplyLineColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyLineColor(oBrush, oChanges, oPage);

            // A change is applied and counted only when FormatServices.BrushesEquals reports that
            // the colours differ; the counter matches the page kind, and other page kinds apply
            // the colour without counting. The stored brush is a clone, so the element does not
            // share the caller's instance.
            if (!FormatServices.BrushesEquals(this.Color as SolidColorBrush, oBrush))
            {
                if (oPage == PageType.Introduction)
                    oChanges.ChangesOnIntroduction++;
                else if (oPage == PageType.Exercise)
                    oChanges.ChangesOnExercise++;
                else if (oPage == PageType.Feedback)
                    oChanges.ChangesOnFeedback++;
                this.Color = oBrush.Clone();
            }
        }
	}
}
