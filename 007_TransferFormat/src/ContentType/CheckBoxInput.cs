using System;
using TransferFormat.Tools;
using SDW = System.Diagnostics.Debug;
using System.Windows.Media;
using System.Windows;
using System.Xml.Serialization;
namespace TransferFormat.ContentType
{
	/// <summary>
	/// Implements the checkbox input element.
	/// </summary>
	[Serializable]
	public class CheckBoxInput : InputElement
 	{
		#region Fields (20)

        /// <summary>
        /// Serialized as the Solution element; ModifyForPrint resets it to false when the solution
        /// is to be hidden.
        /// </summary>
        private bool m_bSolution;

        /// <summary>
        /// Kept as a frozen brush from the constructor and DoCopy; DoCopy reads its Color without a
        /// null check, so setting BorderBrush to null makes a later Copy throw.
        /// </summary>
        private SolidColorBrush m_oBorderBrush;

        private bool m_bHasLabel;

        private string m_strLabel = "";
        /// <summary>
        /// Defaults to Right, so the enum's own default (Stretch) only appears when set explicitly
        /// or read from XML.
        /// </summary>
        private HorizontalAlignment m_oHorizontalAlignment = HorizontalAlignment.Right;

        private bool m_bIsSquareCut;

        private VerticalAlignment m_oVerticalAlignment = VerticalAlignment.Center;

        /// <summary>
        /// Starts at 0 until a size is set, applied or deserialized.
        /// </summary>
        private double m_dTextSize;
        private string m_strTextFont;

        private Brush m_oForegroundBrush;

        private FontWeight m_iTextBold = FontWeights.Normal;
        private FontStyle m_iTextItalic = FontStyles.Normal;
        /// <summary>
        /// Starts as an empty collection, which TextUnderlineForSerialize reads as not underlined.
        /// </summary>
        private TextDecorationCollection m_iTextUnderline = new TextDecorationCollection();

		#endregion Fields 

		#region Constructors (1)
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckBoxInput"/> class.
        /// </summary>
        public CheckBoxInput()
            : base()
        {
            // Frozen so the brush becomes read-only and can be shared across threads and copies
            // without change notifications.
            this.BackgroundBrush = new SolidColorBrush(Color.FromArgb(255, 242, 242, 242));
            this.BackgroundBrush.Freeze();

            // The border brush is set here and frozen in the same way; DoCopy depends on it being
            // non-null.
            this.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 54, 96, 146));
            this.BorderBrush.Freeze();
        }
		#endregion Constructors 

		#region Properties (23)
        /// <summary>
        /// Gets or sets a value indicating whether "this" is checked.
        /// </summary>
        /// <value><c>true</c> if solution; otherwise, <c>false</c>.</value>
		[XmlElement(Order = 1)]
		public bool Solution
		{
			get
			{
				return this.m_bSolution;
			}

			set
			{
				this.m_bSolution = value;

				this.OnPropertyChanged("Solution");
			}
		}

        /// <summary>
        /// Das Feld <c>m_oBorderBrush</c> implementiert das Attribut <see cref="BorderBrush"/>.
        /// </summary>
        [XmlIgnore]
        public SolidColorBrush BorderBrush
        {
            get
            {
                return m_oBorderBrush;
            }
            set
            {
                m_oBorderBrush = value;
                OnPropertyChanged("BorderBrush");
            }
        }
        /// <summary>
        /// Hilfsproperty zur Serialisierung von <see cref="BorderBrush"/>-Pinseln.
        /// </summary>
        [XmlElement(Order = 2)]
        public string BorderBrushForSerialize
        {
            // Converts the brush to the string form SerializeServices uses, because XmlSerializer
            // cannot write a SolidColorBrush and BorderBrush itself is XmlIgnore.
            get 
            {
                return SerializeServices.GetSolidColorBrushAsString(m_oBorderBrush);
            }
            // Writes the field directly, so no change notification is raised during
            // deserialization.
            set 
            {
                // A null string gives a null brush; any other string is parsed by
                // SerializeServices.
                if (value == null)
                {
                    this.m_oBorderBrush = null;
                }
                else
                {
                    this.m_oBorderBrush = SerializeServices.GetSolidColorBrushFromString(value);
                }
            }
        }

        /// <summary>
        /// Das Feld <c>m_strLabel</c> implementiert das Attribut <see cref="Label"/>.
        /// </summary>
		[XmlElement(Order = 3)]
		public string Label
		{
			get
			{
				return this.m_strLabel;
			}
			set
			{
				this.m_strLabel = value;
				OnPropertyChanged("Label");
			}
		}

        /// <summary>
        /// Gets or sets the horizontal alignment of the <see cref="CheckBoxInput"/>.
        /// </summary>
        /// <value>The horizontal alignment.</value>
        [XmlElement(Order = 4)]
        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return this.m_oHorizontalAlignment;
            }
            set
            {
                this.m_oHorizontalAlignment = value;
                OnPropertyChanged("HorizontalAlignment");
            }
        }

        /// <summary>
        /// Das Feld <c>m_bHasLabel</c> implementiert das Attribut <see cref="HasLabel"/>.
        /// </summary>
		[XmlElement(Order = 5)]
        public bool HasLabel 
        {
            get
            {
                return this.m_bHasLabel;
            }
            set
            {
                this.m_bHasLabel = value;
                OnPropertyChanged("HasLabel");
            }
        }

		/// <summary>
        /// Gets or sets the size of the text: <see cref="m_dTextSize"/>.
        /// </summary>
        [XmlElement(Order = 6)]
        public double TextSize
        {
            get
            {
                return this.m_dTextSize;
            }
            set
            {
                this.m_dTextSize = value;
                OnPropertyChanged("TextSize");
            }
        }

        /// <summary>
        /// Gets or sets the font of the text: <see cref="m_strTextFont"/>.
        /// </summary>
        [XmlElement(Order = 7)]
        public string TextFont
        {
            get
            {
                return this.m_strTextFont;
            }
            set
            {
                this.m_strTextFont = value;
                OnPropertyChanged("TextFont");
            }
        }

        /// <summary>
        /// Gets or sets the vertical alignment of the <see cref="CheckBoxInput"/>.
        /// </summary>
        /// <value>The vertical alignment.</value>
        [XmlElement(Order = 8)]
        public VerticalAlignment VerticalAlignment
        {
            get
            {
                return this.m_oVerticalAlignment;
            }
            set
            {
                this.m_oVerticalAlignment = value;
                OnPropertyChanged("VerticalAlignment");
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Brush"/> used as foreground of the <see cref="CheckBoxInput"/>:
        /// <see cref="m_oForegroundBrush"/>.
        /// </summary>
        /// <value>The <see cref="Brush"/> used as foreground.</value>
        [XmlIgnore]
        public Brush ForegroundBrush
        {
            get
            {
                return this.m_oForegroundBrush;
            }
            set
            {
                this.m_oForegroundBrush = value;
                OnPropertyChanged("ForegroundBrush");
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Brush"/> used as foreground of the <see cref="CheckBoxInput"/> for serialization.
        /// </summary>
        [XmlElement(Order = 9)]
        public string ForegroundBrushForSerialize
        {
            get
            {
                // A foreground that is not a SolidColorBrush becomes null here, so only solid
                // colours survive serialization.
                return SerializeServices.GetSolidColorBrushAsString(this.m_oForegroundBrush as SolidColorBrush);
            }
            set
            {
                if (value == null)
                {
                    m_oForegroundBrush = null;
                }
                else
                {
                    // Assigns the field directly without a notification, unlike the
                    // ForegroundBrush setter.
                    m_oForegroundBrush = SerializeServices.GetSolidColorBrushFromString(value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text of the container element is displayed bold as <see cref="FontWeight"/>: <see cref="m_iTextBold" />.
        /// </summary>
        [XmlIgnore]
        public FontWeight TextBold
        {
            get
            {
                return this.m_iTextBold;
            }
            set
            {
                this.m_iTextBold = value;
                OnPropertyChanged("TextBold");
            }
        }

        /// <summary>
        /// Property to help serialization of <see cref="TextBold"/>.
        /// </summary>
        [XmlElement(Order = 10)]
        public bool TextBoldForSerialize
        {
            // Any weight other than Normal, including non-Bold ones such as SemiBold, is stored as
            // true and comes back as Bold.
            get
            {
                if (m_iTextBold == FontWeights.Normal)
                {
                    return false;
                }

                return true;
            }
            // Unlike the other serialization setters, this one raises TextBold's change
            // notification.
            set
            {
                if (value == true)
                {
                    m_iTextBold = FontWeights.Bold;
                }
                else
                {
                    m_iTextBold = FontWeights.Normal;
                }

                OnPropertyChanged("TextBold");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text of the container element is displayed italic as <see cref="m_iTextItalic"/>.
        /// </summary>
        [XmlIgnore]
        public FontStyle TextItalic
        {
            get
            {
                return this.m_iTextItalic;
            }
            set
            {
                this.m_iTextItalic = value;
                OnPropertyChanged("TextItalic");
            }
        }

        /// <summary>
        /// Property to help serialization of <see cref="TextItalic"/>.
        /// </summary>
        [XmlElement(Order = 11)]
        public bool TextItalicForSerialize
        {
            // Any style other than Normal, including Oblique, is stored as true and comes back as
            // Italic.
            get
            {
                if (m_iTextItalic == FontStyles.Normal)
                {
                    return false;
                }

                return true;
            }
            set
            {
                if (value == true)
                {
                    m_iTextItalic = FontStyles.Italic;
                }
                else
                {
                    m_iTextItalic = FontStyles.Normal;
                }

                OnPropertyChanged("TextItalic");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the text of the container element is displayed underlined as <see cref="TextDecorationCollection"/>: <see cref="m_iTextUnderline"/>.
        /// </summary>
        [XmlIgnore]
        public TextDecorationCollection TextUnderline
        {
            get
            {
                return this.m_iTextUnderline;
            }
            set
            {
                this.m_iTextUnderline = value;
                OnPropertyChanged("TextUnderline");
            }
        }

        /// <summary>
        /// Property to help serialization of <see cref="TextUnderline"/>.
        /// </summary>
        [XmlElement(Order = 12)]
        public bool TextUnderlineForSerialize
        {
            // Compares references, not contents: only the shared TextDecorations.Underline
            // instance counts as underlined, so an equal collection built elsewhere is written as
            // false.
            get
            {
				// ReSharper disable ConditionIsAlwaysTrueOrFalse
				// ReSharper disable HeuristicUnreachableCode
				if (m_iTextUnderline == TextDecorations.Underline)
				// ReSharper restore HeuristicUnreachableCode
				// ReSharper restore ConditionIsAlwaysTrueOrFalse
                {
                    return true;
                }
                
                return false;
            }
            set
            {
                // Reuses the shared TextDecorations.Underline instance so the reference comparison
                // in the getter matches after a round trip.
                if (value == true)
                {
                    m_iTextUnderline = TextDecorations.Underline;
                }
                else
                {
                    // A fresh empty collection means no decoration.
                    m_iTextUnderline = new TextDecorationCollection();
                }

                OnPropertyChanged("TextUnderline");
            }
        }

        /// <summary>
        /// speichert, ob das Häkchen eckig darstellt wird: <see cref="IsSquareCut"/>
        /// </summary>
        [XmlElement(Order = 13)]
        public bool IsSquareCut
        {
            get
            {
                return this.m_bIsSquareCut;
            }
            set
            {
                this.m_bIsSquareCut = value;
                OnPropertyChanged("IsSquareCut");
            }

        }

		#endregion Properties 

		#region Methods (13)

		// Public Methods (9) 

		/// <summary>
		/// Komprimiert die Grafiken der interaktiven Einzelelemene:
		/// </summary>
		/// <param name="oExerciseChain">Die Übungskette.</param>
		/// <param name="iMaxWidth">Die maximale Breite des zu komprimierenden Bildes.</param>
		/// <param name="iMaxHeight">Die maximale Höhe des zu komprimierenden Bildes.</param>
		/// <param name="oSizeKind">Die SizeKind des zu komprimierenden Bildes.</param>
        /// <param name="oStretch">Die Stretch-Einstellungen des zu komprimierenden Bildes.</param>
        public override void CompressResources(ExerciseChain oExerciseChain, int iMaxWidth, int iMaxHeight, SizeKind oSizeKind, Stretch oStretch)
		{
            // Es ist noch keine Komprimierung in diesem Sinne für dieses Element implementiert.
        }

        /// <summary>
        /// Erstellt eine physische Kopie des <see cref="ExerciseElement"/>.
        /// </summary>
        /// <returns>Eine Kopie dieses <see cref="ExerciseElement"/>.</returns>
        public override ExerciseElement Copy()
        {
            // Copy uses a new instance, whose constructor brushes DoCopy then replaces with copies
            // of this element's brushes.
            CheckBoxInput cpy = new CheckBoxInput();
            DoCopy(cpy);
            return cpy;
        }

        /// <summary>
        /// Führt die physische Kopie aus.
        /// </summary>
        /// <param name="oCopy">Das kopierte <see cref="CheckBoxInput"/>.</param>
        protected void DoCopy(CheckBoxInput oCopy)
        {
            // Base fields are copied first, then the fields of this type.
            base.DoCopy(oCopy);
            oCopy.m_bSolution = this.m_bSolution;
            // Der Rahmenpinsel ist immer gefüllt
            oCopy.m_oBorderBrush = new SolidColorBrush(this.m_oBorderBrush.Color);
            // The copied border brush is frozen like the original; copying the Color instead of
            // the brush keeps the two elements independent.
            oCopy.m_oBorderBrush.Freeze();

            oCopy.m_strLabel = this.m_strLabel;
            oCopy.m_oHorizontalAlignment = this.m_oHorizontalAlignment;
            oCopy.m_bHasLabel = this.m_bHasLabel;
            oCopy.m_oVerticalAlignment = this.m_oVerticalAlignment;
			oCopy.m_dTextSize = this.m_dTextSize;
			oCopy.m_strTextFont = this.m_strTextFont;
            // If the foreground is null, the copy keeps the null it got from its constructor.
            if (!object.ReferenceEquals(this.m_oForegroundBrush, null))
            {
                // A non-solid foreground is cloned instead of rebuilt from its colour.
                // Unlike the border brush, the copy is not frozen.
                SolidColorBrush oSolidForeground = this.m_oForegroundBrush as SolidColorBrush;
                oCopy.m_oForegroundBrush = oSolidForeground != null ? new SolidColorBrush(oSolidForeground.Color) : this.m_oForegroundBrush.Clone();
            }
            oCopy.m_iTextBold = this.m_iTextBold;
            oCopy.m_iTextItalic = this.m_iTextItalic;
            // The decoration collection is shared by reference, not copied; this keeps the
            // Underline reference check working for the copy.
            oCopy.m_iTextUnderline = this.m_iTextUnderline;
            oCopy.m_bIsSquareCut = this.m_bIsSquareCut;
        }

        /// <summary>
        /// Rendert das Datenobjekt nachträglich.
        /// </summary>
        /// <param name="bHideSolution">Der Lösungs- und Fehlerstatus soll im Ersteller nicht angezeigt werden.</param>
        /// <param name="bHideBackground">Es soll kein Hintergrund gezeichnet werden.</param>
        /// <param name="bFontcolorBlack">Die Schriftfarbe ist immer Schwarz.</param>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            // Base print changes run first; then only the solution mark is cleared, and only when
            // bHideSolution is true.
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);

            if (bHideSolution)
            {
                this.m_bSolution = false;
                OnPropertyChanged("Solution");
            }
        }

        /// <summary>
        /// Merges the current element with the provided element.
        /// </summary>
        /// <param name="oMergeobject">The element to merge the current element with.</param>
        public override void Merge(ExerciseElement oMergeobject)
        {
            // A different element type gives null from the cast, and DoMerge throws
            // ArgumentNullException for it.
            DoMerge(oMergeobject as CheckBoxInput);
        }

        /// <summary>
        /// Führt die Zusammenführung aus.
        /// </summary>
        /// <param name="oMergeobject">Das zusammenzuführende <see cref="CheckBoxInput"/>.</param>
        protected void DoMerge(CheckBoxInput oMergeobject)
        {
            // Every field is compared before it is set, so a property notification only fires for
            // values that actually differ.
            if (oMergeobject == null)
            {
                throw new ArgumentNullException("oMergeobject");
            }
            // Base fields are merged before the fields of this type.
            base.DoMerge(oMergeobject);
            if (oMergeobject.m_bSolution != this.m_bSolution)
            {
                this.Solution = oMergeobject.m_bSolution;
            }
            // A null border brush on the source clears this one; otherwise the colour is copied
            // into a new frozen brush, so the two elements never share a brush instance.
            if (object.ReferenceEquals(oMergeobject.m_oBorderBrush, null))
            {
                if (!object.ReferenceEquals(this.m_oBorderBrush, null))
                {
                    this.BorderBrush = null;
                }
            }
            else if (object.ReferenceEquals(this.m_oBorderBrush, null) || !object.Equals(this.m_oBorderBrush.Color, oMergeobject.m_oBorderBrush.Color))
            {
                this.BorderBrush = new SolidColorBrush(oMergeobject.m_oBorderBrush.Color);
                this.BorderBrush.Freeze();
            }
            if (oMergeobject.m_strLabel != this.m_strLabel)
            {
                this.Label = oMergeobject.m_strLabel;
            }
            if (oMergeobject.m_oHorizontalAlignment != this.m_oHorizontalAlignment)
            {
                this.HorizontalAlignment = oMergeobject.m_oHorizontalAlignment;
            }
            if (oMergeobject.m_bHasLabel != this.m_bHasLabel)
            {
                this.HasLabel= oMergeobject.m_bHasLabel;
            }
            if (oMergeobject.m_oVerticalAlignment != this.m_oVerticalAlignment)
            {
                this.VerticalAlignment = oMergeobject.m_oVerticalAlignment;
            }
			if (oMergeobject.m_dTextSize != this.m_dTextSize)
			{
				this.TextSize = oMergeobject.m_dTextSize;
			}
			if (!string.Equals(oMergeobject.m_strTextFont, this.m_strTextFont))
			{
				this.TextFont = oMergeobject.m_strTextFont;
			}
            // Handled like the border brush; both casts assume SolidColorBrush, and a non-solid
            // foreground on either side throws a NullReferenceException.
            if (object.ReferenceEquals(oMergeobject.m_oForegroundBrush, null))
            {
                if (!object.ReferenceEquals(this.m_oForegroundBrush, null))
                {
                    this.ForegroundBrush = null;
                }
            }
            else if (object.ReferenceEquals(this.m_oForegroundBrush, null) || 
                !object.Equals((this.m_oForegroundBrush as SolidColorBrush).Color, (oMergeobject.m_oForegroundBrush as SolidColorBrush).Color))
            {
                this.ForegroundBrush = new SolidColorBrush((oMergeobject.m_oForegroundBrush as SolidColorBrush).Color);
                this.ForegroundBrush.Freeze();
            }
            if (oMergeobject.m_iTextBold != this.m_iTextBold)
            {
                this.TextBold = oMergeobject.m_iTextBold;
            }
            if (oMergeobject.m_iTextItalic != this.m_iTextItalic)
            {
                this.TextItalic = oMergeobject.m_iTextItalic;
            }
            // Compares collection references, so an equal but separate collection is still copied
            // over.
            if (oMergeobject.m_iTextUnderline != this.m_iTextUnderline)
            {
                this.TextUnderline = oMergeobject.m_iTextUnderline; 
            }
            if (oMergeobject.m_bIsSquareCut != this.m_bIsSquareCut)
            {
                this.IsSquareCut = oMergeobject.m_bIsSquareCut;
            }
        }

        /// <summary>
		/// Wendet die angegebenene Schriftart auf diese Instanz an.
		/// </summary>
		/// <param name="oFontFamily">Gibt die anzuwendende Schriftart an.</param>
		/// <param name="strFontName">Gibt die Bezeichnung der anzuwendenden Schriftart an.</param>
		/// <param name="oChanges">Enthält die Statistik mit den Vorgenommenen Änderungen.</param>
		/// <param name="oPage">Gibt die Seite im Übungsaufbau an, auf der die Änderung ausgeführt wird.</param>
		public override void ApplyFont(System.Windows.Media.FontFamily oFontFamily, string strFontName, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
            // Each Apply method runs the base first, then counts one change for the current page
            // only when this element's value differs; pages other than the three listed still get
            // the value but are not counted.
            base.ApplyFont(oFontFamily, strFontName, oChanges, oPage);
			// Compares names with ordinal string equality; oFontFamily itself is not stored on
			// this element.
			if (!string.Equals(this.TextFont, strFontName))
			{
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
				this.TextFont = strFontName;
			}
		}

		/// <summary>
		/// Wendet die angegebenene Schriftgröße auf diese Instanz an.
		/// </summary>
		/// <param name="dFontSize">Gibt die anzuwendende Schriftgröße an.</param>
		/// <param name="oChanges">Enthält die Statistik mit den Vorgenommenen Änderungen.</param>
		/// <param name="oPage">Gibt die Seite im Übungsaufbau an, auf der die Änderung ausgeführt wird.</param>
		public override void ApplyFontSize(double dFontSize, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
            base.ApplyFontSize(dFontSize, oChanges, oPage);
			// Sizes are compared with ComplexEquals rather than ==, so tiny floating-point
			// differences do not count as a change.
			if (!ValueComparerServices.ComplexEquals(this.TextSize, dFontSize))
			{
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
				this.TextSize = dFontSize;
			}
		}

		/// <summary>
        /// Wendet die angegebenene Schriftfarbe auf diese Instanz an.
		/// </summary>
		/// <param name="oBrush">Gibt die anzuwendende Schriftfarbe an.</param>
		/// <param name="oChanges">Enthält die Statistik mit den Vorgenommenen Änderungen.</param>
		/// <param name="oPage">Gibt die Seite im Übungsaufbau an, auf der die Änderung ausgeführt wird.</param>
		public override void ApplyFontColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
		{
            base.ApplyFontColor(oBrush, oChanges, oPage);
            // BrushesEquals compares ARGB values and treats two nulls as equal.
            if (!FormatServices.BrushesEquals(this.ForegroundBrush as SolidColorBrush, oBrush))
			{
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
                // Stores a clone so later changes to the caller's brush do not reach this element;
                // a null oBrush throws here once it differs from the current brush.
                this.ForegroundBrush = oBrush.Clone();
			}
		}

		#endregion Methods
    }
}
