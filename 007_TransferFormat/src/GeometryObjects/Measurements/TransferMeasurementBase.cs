/*
 * Holds the text settings of a measurement label (offset, size, font, color, bold, italic,
 * underline) and maps them to XML. The WPF-typed properties are XmlIgnore, and each has a string
 * or bool twin marked "ForSerialize" that the serializer reads and writes in their place. Copy and
 * Merge chain through the base DoCopy/DoMerge before handling these fields. The Apply* methods
 * change a value only when it differs, and they count each change per page in the supplied
 * ApplyStandardFormatChanges.
 */
using System;
using System.Xml.Serialization;

using TransferFormat.ContentType;
using TransferFormat.Tools;
using System.Windows.Media;
using System.Windows;

namespace TransferFormat.GeometryObjects.Measurements
{
	/// <summary>
	/// Zeichenoperation für eine der Messen-Übungen
	/// </summary>
	[XmlInclude(typeof (TransferFormat.GeometryObjects.Measurements.TransferAreaMeasurement))]
	[XmlInclude(typeof (TransferFormat.GeometryObjects.Measurements.TransferDistanceMeasurement))]
	[XmlInclude(typeof (TransferFormat.GeometryObjects.Measurements.TransferCoordinatesMeasurement))]
	[XmlInclude(typeof (TransferFormat.GeometryObjects.Measurements.TransferAngleMeasurement))]
	[Serializable]	//XML-Serialisierung ist aktiv! API-Änderungen müssen sich auch auf die XML-Serialisierung auswirken.
	public class TransferMeasurementBase : TransferFigureBase
	{
		public TransferMeasurementBase()
		{
		}

		#region Methoden

		#region Props

		private Point m_oOffset = new Point(-15,-35);
		private double m_dTextSize = 14.0;
		private string m_strTextFont = "Comic Sans MS";

		private Brush m_oTextColorBrush = Brushes.Black;

		private FontWeight m_iTextBold = FontWeights.Normal;

		private FontStyle m_iTextItalic = FontStyles.Normal;

		private TextDecorationCollection m_iTextUnderline = new TextDecorationCollection();


		[XmlElement(Order = 1)]
		public Point Offset
		{
			get { return this.m_oOffset; }
			set
			{
				this.m_oOffset = value;
				this.OnPropertyChanged("Offset");
			}
		}

		[XmlElement(Order = 2)]
		public double TextSize
		{
			get { return m_dTextSize; }
			set { m_dTextSize = value; this.OnPropertyChanged("TextSize"); }
		}

		[XmlElement(Order = 3)]
		public string TextFont
		{
			get { return m_strTextFont; }
			set { m_strTextFont = value; this.OnPropertyChanged("TextFont"); }
		}

		[XmlIgnore]
		public Brush ForegroundBrush
		{
			get { return m_oTextColorBrush; }
			set { this.m_oTextColorBrush = value; this.OnPropertyChanged("ForegroundBrush"); }
		}

		[XmlElement(Order = 4)]
		public string TextColorBrushForSerialize
		{
			// The `as` cast passes null to the helper when the brush is not a SolidColorBrush.
			get { return SerializeServices.GetSolidColorBrushAsString(this.m_oTextColorBrush as SolidColorBrush); }
			set
			{
				// A null string clears the brush. Any other string is turned back into a
				// SolidColorBrush by SerializeServices.
				if (value == null)
				{
					this.m_oTextColorBrush = null;
				}
				else
				{
					this.m_oTextColorBrush = SerializeServices.GetSolidColorBrushFromString(value);
				}
			}
		}

		[XmlIgnore]
		public FontWeight TextBold
		{
			get { return m_iTextBold; }
			set { m_iTextBold = value; this.OnPropertyChanged("TextBold"); }
		}

		[XmlElement(Order = 5)]
		public bool TextBoldForSerialize
		{
			get
			{
				// Any weight other than Normal serializes as true, so it comes back as Bold after
				// a round trip. For example, SemiBold is saved as true and reloads as Bold.
				if (this.m_iTextBold == FontWeights.Normal)
					return false;
				else
					return true;
			}
			set
			{
				if (value)
				{
					this.m_iTextBold = FontWeights.Bold;
				}
				else
				{
					this.m_iTextBold = FontWeights.Normal;
				}
				// Raises the event under the UI property name "TextBold", because bindings watch
				// that property and not its serialization twin.
				this.OnPropertyChanged("TextBold");
			}
		}

		[XmlIgnore]
		public FontStyle TextItalic
		{
			get { return m_iTextItalic; }
			set { m_iTextItalic = value; this.OnPropertyChanged("TextItalic"); }
		}

		[XmlElement(Order = 6)]
		public bool TextItalicForSerialize
		{
			get
			{
				// As with bold, any style other than Normal round-trips as Italic.
				if (this.m_iTextItalic == FontStyles.Normal)
					return false;
				else
					return true;
			}
			set
			{
				if (value)
				{
					this.m_iTextItalic = FontStyles.Italic;
				}
				else
				{
					this.m_iTextItalic = FontStyles.Normal;
				}
				this.OnPropertyChanged("TextItalic");
			}
		}

		[XmlIgnore]
		public TextDecorationCollection TextUnderline
		{
			get { return m_iTextUnderline; }
			set { m_iTextUnderline = value; this.OnPropertyChanged("TextUnderline"); }
		}

		[XmlElement(Order = 7)]
		public bool TextUnderlineForSerialize
		{
			get
			{
				if (this.m_iTextUnderline == TextDecorations.Underline)
					return true;
				else
					return false;
			}
			// True assigns the shared TextDecorations.Underline collection, and the getter reports
			// true for that value. False assigns a new empty collection.
			set
			{
				if (value)
				{
					this.m_iTextUnderline = TextDecorations.Underline;
				}
				else
				{
					this.m_iTextUnderline = new TextDecorationCollection();
				}
				this.OnPropertyChanged("TextUnderline");
			}
		}

		#endregion Props

		public override ExerciseElement Copy()
		{
			TransferMeasurementBase oCopy = new TransferMeasurementBase();

			this.DoCopy(oCopy);

			return oCopy;
		}

		/// <summary>
		/// Runs the base copy first, then copies this class's own fields directly, so the copy
		/// raises no PropertyChanged events.
		/// </summary>
		protected void DoCopy(TransferMeasurementBase oCopy)
		{
			base.DoCopy(oCopy);

			oCopy.m_oOffset = this.Offset;
			oCopy.m_dTextSize = m_dTextSize;
			oCopy.m_strTextFont = m_strTextFont;
			// A non-null brush is treated as a SolidColorBrush, so any other brush type makes this
			// cast throw. The copy gets a new brush of the same color and does not share the
			// instance.
			if (!Object.ReferenceEquals(this.m_oTextColorBrush, null))
				oCopy.m_oTextColorBrush = new SolidColorBrush(((SolidColorBrush)this.m_oTextColorBrush).Color);

			oCopy.m_iTextBold = this.m_iTextBold;
			oCopy.m_iTextItalic = this.m_iTextItalic;
			oCopy.m_iTextUnderline = this.m_iTextUnderline;
		}

		/// <summary>
		/// If the argument is not a TransferMeasurementBase, the `as` cast yields null and DoMerge
		/// throws ArgumentNullException.
		/// </summary>
		public override void Merge(ExerciseElement oMergeobject)
		{
			this.DoMerge(oMergeobject as TransferMeasurementBase);
		}


		protected void DoMerge(TransferMeasurementBase oMergeobject)
		{
			if (oMergeobject == null)
				throw new ArgumentNullException("oMergeobject");

			base.DoMerge(oMergeobject);

			// Each property is assigned through its setter only when the values differ. This way
			// PropertyChanged fires only for values that really change.
			if (oMergeobject.m_oOffset.X != this.m_oOffset.X || oMergeobject.m_oOffset.Y != this.m_oOffset.Y)
				this.Offset = new Point(oMergeobject.m_oOffset.X, oMergeobject.m_oOffset.Y);

			if (oMergeobject.m_dTextSize != this.m_dTextSize)
				this.TextSize = oMergeobject.m_dTextSize;

			if (!string.Equals(oMergeobject.m_strTextFont, this.m_strTextFont))
				this.TextFont = oMergeobject.m_strTextFont;

			if (Object.ReferenceEquals(oMergeobject.m_oTextColorBrush, null))
			{
				if (!Object.ReferenceEquals(this.m_oTextColorBrush, null))
					this.ForegroundBrush = null;
			}
			else
			{
				// A new brush is built when this side has none or when the colors differ. Both
				// brushes are assumed to be SolidColorBrush.
				if (Object.ReferenceEquals(this.m_oTextColorBrush, null)
					|| !Object.Equals(((SolidColorBrush)oMergeobject.m_oTextColorBrush).Color, ((SolidColorBrush)this.m_oTextColorBrush).Color))
				{
					this.ForegroundBrush = new SolidColorBrush(((SolidColorBrush)oMergeobject.m_oTextColorBrush).Color);
					// Freezing makes the merged brush immutable, so it can be shared across
					// threads and cannot be changed in place later.
					this.ForegroundBrush.Freeze();
				}
			}

			if (oMergeobject.m_iTextBold != this.m_iTextBold)
				this.TextBold = oMergeobject.m_iTextBold;
			if (oMergeobject.m_iTextItalic != this.m_iTextItalic)
				this.TextItalic = oMergeobject.m_iTextItalic;
			if (oMergeobject.m_iTextUnderline != this.m_iTextUnderline)
				this.TextUnderline = oMergeobject.m_iTextUnderline;


		}

		public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
		{
			base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
			// The color is replaced by black while the alpha of a solid brush is kept. For
			// example, ARGB (0x80, r, g, b) becomes (0x80, 0, 0, 0). A null or non-solid brush
			// becomes Brushes.Black.
			if (bFontcolorBlack)
			{
				SolidColorBrush oColor = this.m_oTextColorBrush as SolidColorBrush;
				if (Object.ReferenceEquals(oColor, null))
					this.m_oTextColorBrush = Brushes.Black;
				else
					this.m_oTextColorBrush = new SolidColorBrush(Color.FromArgb(oColor.Color.A, 0x00, 0x00, 0x00));

				// The field was set directly, bypassing the setter, so the event is raised here by
				// hand.
				this.OnPropertyChanged("ForegroundBrush");
			}
		}

		public override void ApplyFont(System.Windows.Media.FontFamily oFontFamily, string strFontName, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyFont(oFontFamily, strFontName, oChanges, oPage);

			// A change is counted only when the font name differs. Pages other than Introduction,
			// Exercise and Feedback still get the new font, but no counter is increased.
			if (!String.Equals(this.TextFont, strFontName))
			{
				if (oPage == PageType.Introduction)
				{
					oChanges.ChangesOnIntroduction = oChanges.ChangesOnIntroduction + 1;
				}
				else if (oPage == PageType.Exercise)
				{
					oChanges.ChangesOnExercise = oChanges.ChangesOnExercise + 1;
				}
				else if (oPage == PageType.Feedback)
				{
					oChanges.ChangesOnFeedback = oChanges.ChangesOnFeedback + 1;
				}
				this.TextFont = strFontName;
			}


		}

		public override void ApplyFontSize(double dFontSize, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyFontSize(dFontSize, oChanges, oPage);

			// For example, with TextSize 14 and dFontSize 16 on an Exercise page,
			// ChangesOnExercise goes up by one and TextSize becomes 16. When the values compare
			// equal, nothing changes and nothing is counted.
			if (!ValueComparerServices.ComplexEquals(this.TextSize, dFontSize))
			{
				if (oPage == PageType.Introduction)
				{
					oChanges.ChangesOnIntroduction = oChanges.ChangesOnIntroduction + 1;
				}
				else if (oPage == PageType.Exercise)
				{
					oChanges.ChangesOnExercise = oChanges.ChangesOnExercise + 1;
				}
				else if (oPage == PageType.Feedback)
				{
					oChanges.ChangesOnFeedback = oChanges.ChangesOnFeedback + 1;
				}
				this.TextSize = dFontSize;
			}
		}

		public override void ApplyFontColor(System.Windows.Media.SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
			base.ApplyFontColor(oBrush, oChanges, oPage);

			if (!FormatServices.BrushesEquals(this.ForegroundBrush as SolidColorBrush, oBrush))
			{
				if (oPage == PageType.Introduction)
				{
					oChanges.ChangesOnIntroduction = oChanges.ChangesOnIntroduction + 1;
				}
				else if (oPage == PageType.Exercise)
				{
					oChanges.ChangesOnExercise = oChanges.ChangesOnExercise + 1;
				}
				else if (oPage == PageType.Feedback)
				{
					oChanges.ChangesOnFeedback = oChanges.ChangesOnFeedback + 1;
				}
				// The brush is cloned so this element does not share the caller's instance.
				this.ForegroundBrush = oBrush.Clone();
			}
		}


		#endregion Methoden
	}
}
