/*
 * Models one text entry field of an exercise: the expected solution, a list of further accepted
 * answers, and the font, colour, alignment and emphasis used to draw it. WPF values such as the
 * foreground brush, font weight, style and underline are kept in fields and mirrored by
 * ForSerialize properties, which the XML serializer writes as a colour string or as booleans.
 * Change events from each alternative are forwarded through this input, so the handler is attached
 * or detached wherever the list changes: in the list setter, in add and remove, after
 * deserialization and on dispose. Copy builds a new instance with copied alternatives, while Merge
 * updates this instance in place and raises change events only for values that differ.
 * ModifyForPrint strips solutions or darkens the text for output, and the Apply methods set a
 * standard font, size or colour and count real changes by page type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Media;

using TransferFormat.Tools;
using System.Collections.ObjectModel;

namespace TransferFormat.ContentType
{
    /// <summary>Represents a simple text input</summary>
    [Serializable()]
    public class TextInput : InputElement, IGroupable
    {
        /// <summary>m_strSolution</summary>
        private string m_strSolution;
        /// <summary>m_oAlternativeList</summary>
        private ObservableCollection<TextInputAlternative> m_oAlternativeList = new ObservableCollection<TextInputAlternative>();
        /// <summary>m_dTextSize</summary>
        private double m_dTextSize = 14;
        /// <summary>m_strTextFont</summary>
        private string m_strTextFont = @"Comic Sans MS";
        /// <summary>m_oVerticalAlignment</summary>
        private VerticalAlignment m_oVerticalAlignment;
        /// <summary>m_oHorizontalAlignment</summary>
        private HorizontalAlignment m_oHorizontalAlignment;
        /// <summary>m_oForegroundBrush</summary>
        private Brush m_oForegroundBrush = Brushes.Black;
        /// <summary>m_iTextBold</summary>
        private FontWeight m_iTextBold = FontWeights.Normal;
        /// <summary>m_iTextItalic</summary>
        private FontStyle m_iTextItalic = FontStyles.Normal;
        /// <summary>m_iTextUnderline</summary>
        private TextDecorationCollection m_iTextUnderline = new TextDecorationCollection();

        #region constructor
        /// <summary>Creates a new text input</summary>
        public TextInput()
        {
            // A new input starts on a white background; the base class holds the background brush.
            BackgroundBrush = Brushes.White;
        }
        #endregion

        /// <summary>
        /// The expected answer; ModifyForPrint blanks it when solutions are hidden, and Merge
        /// assigns it through this setter so a change event is raised.
        /// </summary>
        [XmlElement(Order = 1)]
        public string Solution
        {
            get
            {
                return m_strSolution;
            }
            set
            {
                m_strSolution = value;
                OnPropertyChanged(@"Solution");
            }
        }

        /// <summary>List with all alternatives, which a valid</summary>
        [XmlElement(Order = 2)]
        public ObservableCollection<TextInputAlternative> AlternativeList
        {
            get
            {
                return m_oAlternativeList;
            }
            set
            {
                // Handlers are detached from the outgoing items first; otherwise alternatives that
                // are no longer in the list would keep raising change events on this input.
                if (m_oAlternativeList != null)
                {
                    foreach (TextInputAlternative oAlternative in m_oAlternativeList)
                    {
                        oAlternative.PropertyChanged -= oAlternative_PropertyChanged;
                    }
                }
                m_oAlternativeList = value;
                OnPropertyChanged(@"AlternativeList");
                // The new list may be null, which leaves the input with no subscribed
                // alternatives; a non-null list gets the forwarding handler on every item.
                if (m_oAlternativeList != null)
                {
                    foreach (TextInputAlternative oAlternative in m_oAlternativeList)
                    {
                        oAlternative.PropertyChanged += oAlternative_PropertyChanged;
                    }
                }
            }
        }

        /// <summary>Adds a new alternative to the alternativelist</summary>
        public void AddAlternative(TextInputAlternative oAlternative)
        {
            // The item is added before its handler is attached, so the list change is announced
            // even though the new alternative has not yet forwarded anything.
            m_oAlternativeList.Add(oAlternative);
            OnPropertyChanged(@"AlternativeList");
            oAlternative.PropertyChanged += oAlternative_PropertyChanged;
        }

        /// <summary>Removes an alternative from the alternativelist</summary>
        public void RemoveAlternative(TextInputAlternative oAlternative)
        {
            // Detaching after removal stops the removed alternative from reporting its later edits
            // as changes to this input.
            m_oAlternativeList.Remove(oAlternative);
            OnPropertyChanged(@"AlternativeList");
            oAlternative.PropertyChanged -= oAlternative_PropertyChanged;
        }

        /// <summary>Gets or sets the fontsize of the text</summary>
        [XmlElement(Order = 3)]
        public double TextSize
        {
            get
            {
                return m_dTextSize;
            }
            set
            {
                m_dTextSize = value;
                OnPropertyChanged(@"TextSize");
            }
        }

        /// <summary>Gets or sets the font of the text</summary>
        [XmlElement(Order = 4)]
        public string TextFont
        {
            get
            {
                return m_strTextFont;
            }
            set
            {
                m_strTextFont = value;
                OnPropertyChanged(@"TextFont");
            }
        }

        #region XAML Alignment stuff
        /// <summary>Gets or sets the vertical textalignment</summary>
        [XmlElement(Order = 5)]
        public VerticalAlignment VerticalAlignment
        {
            get
            {
                return m_oVerticalAlignment;
            }
            set
            {
                m_oVerticalAlignment = value;
                OnPropertyChanged(@"VerticalAlignment");
            }
        }

        /// <summary>Gets or sets the horizontal textalignment</summary>
        [XmlElement(Order = 6)]
        public HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return m_oHorizontalAlignment;
            }
            set
            {
                m_oHorizontalAlignment = value;
                OnPropertyChanged(@"HorizontalAlignment");
            }
        }
        #endregion

        #region XAML TextBox stuff

        /// <summary>Gets or sets the fontcolor</summary>
        [XmlIgnore]
        public Brush ForegroundBrush
        {
            get
            {
                return m_oForegroundBrush;
            }
            set
            {
                m_oForegroundBrush = value;
                OnPropertyChanged(@"ForegroundBrush");
            }
        }

        /// <summary>Gets or sets the fontcolor in the serialize format</summary>
        [XmlElement(Order = 7)]
        public string ForegroundBrushForSerialize
        {
            get
            {
                return SerializeServices.GetSolidColorBrushAsString(m_oForegroundBrush as SolidColorBrush);
            }
            set
            {
                // A null string clears the brush directly and never reaches the colour parser.
                if (value == null)
                {
                    m_oForegroundBrush = null;
                    return;
                }
                m_oForegroundBrush = SerializeServices.GetSolidColorBrushFromString(value);
            }
        }

        /// <summary>Gets or sets the textbold</summary>
        [XmlIgnore]
        public FontWeight TextBold
        {
            get
            {
                return m_iTextBold;
            }
            set
            {
                m_iTextBold = value;
                OnPropertyChanged(@"TextBold");
            }
        }


        [XmlElement(Order = 8)]
        public Boolean TextBoldForSerialize
        {
            get
            {
                // Any weight other than Normal counts as bold, so a SemiBold text is written as
                // true and reads back as FontWeights.Bold.
                if (m_iTextBold == FontWeights.Normal)
                    return false;
                else
                    return true;
            }
            set
            {
                // Only two weights can come out of deserialization, Bold or Normal, and the
                // notification uses the TextBold name that bindings listen to.
                if (value)
                    m_iTextBold = FontWeights.Bold;
                else
                    m_iTextBold = FontWeights.Normal;
                OnPropertyChanged(@"TextBold");
            }
        }

        /// <summary>Gets or sets the textitalic</summary>
        [XmlIgnore]
        public FontStyle TextItalic
        {
            get
            {
                return m_iTextItalic;
            }
            set
            {
                m_iTextItalic = value;
                OnPropertyChanged(@"TextItalic");
            }
        }

        [XmlElement(Order = 9)]
        public Boolean TextItalicForSerialize
        {
            get
            {
                // Any style other than Normal is written as true, so an Oblique style reads back
                // as Italic after a save and load.
                if (m_iTextItalic == FontStyles.Normal)
                    return false;
                else
                    return true;
            }
            set
            {
                if (value)
                    m_iTextItalic = FontStyles.Italic;
                else
                    m_iTextItalic = FontStyles.Normal;
                OnPropertyChanged(@"TextItalic");
            }
        }

        /// <summary>Gets or sets the textunderline</summary>
        [XmlIgnore]
        public TextDecorationCollection TextUnderline
        {
            get
            {
                return m_iTextUnderline;
            }
            set
            {
                m_iTextUnderline = value;
                OnPropertyChanged(@"TextUnderline");
            }
        }

        [XmlElement(Order = 10)]
        public Boolean TextUnderlineForSerialize
        { 
            get
            {
                // The equality test compares collection references, so it yields true only for the
                // TextDecorations.Underline instance that the setter assigns; any other
                // collection, even one holding an underline, is written as false.
                if (m_iTextUnderline == TextDecorations.Underline)
                    return true;
                else
                    return false;
            }
            set
            {
                // False installs a new empty collection rather than null, so TextUnderline always
                // holds a collection after deserialization.
                if (value)
                    m_iTextUnderline = TextDecorations.Underline;
                else
                    m_iTextUnderline = new TextDecorationCollection();
                OnPropertyChanged(@"TextUnderline");
            }
        }

        #endregion

        #region Event handling

        /// <summary>Event listener for alternative object changes</summary>
        private void oAlternative_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The alternative's property name is prefixed, so a change to AlternativeString on an
            // alternative is raised here as AlternativeList.AlternativeString.
            OnPropertyChanged(@"AlternativeList." + e.PropertyName);
        }

        #endregion Event handling

        /// <summary>Fires directly after the deserialization process, but before any other operations like resolving the relative resources
        /// uri are executed</summary>
        public override void OnAfterDeserialize()
        {
            base.OnAfterDeserialize();
            // The serializer fills the list without going through AddAlternative, so the handlers
            // are attached here; calling this a second time would attach them again, and each
            // change would then be forwarded twice.
            if (m_oAlternativeList != null)
            {
                foreach (TextInputAlternative m_oAlternative in m_oAlternativeList)
                {
                    m_oAlternative.PropertyChanged += oAlternative_PropertyChanged;
                }
            }
        }

        /// <summary>Compress the resources assigned to this element. All resources were copied into the temporary directory before</summary>
        /// <param name="oExerciseChain">Exercisechain with element to compress</param>
        /// <param name="iMaxWidth">Maximum width of exercise or target container</param>
        /// <param name="iMaxHeight">Maximum height of exercise or target container</param>
        /// <param name="oSizeKind">Together with the widthpercentage or height percentage the maximum bounds of the displayelement could be calculated.</param>
        public override void CompressResources(
            ExerciseChain oExerciseChain,
            int iMaxWidth,
            int iMaxHeight,
            SizeKind oSizeKind,
            Stretch oStretch)
        {
        }

        #region IClonable Member

        /// <summary>Get a deep copy of an content element</summary>
        /// <returns>Returns the copy</returns>
        public override ExerciseElement Copy()
        {
            TextInput oCopy = new TextInput();
            DoCopy(oCopy);
            return oCopy;
        }

        /// <summary>Copyhelps</summary>
        /// <param name="oCopy"></param>
        protected void DoCopy(TextInput oCopy)
        {
            // The base part is copied first; the fields below are then copied value by value into
            // the instance that Copy created.
            base.DoCopy(oCopy);
            oCopy.m_strSolution = m_strSolution;
            oCopy.m_oVerticalAlignment = m_oVerticalAlignment;
            oCopy.m_oHorizontalAlignment = m_oHorizontalAlignment;
            oCopy.m_dTextSize = m_dTextSize;
            oCopy.m_strTextFont = m_strTextFont;
            // The brush is rebuilt from its colour so the copy never shares a brush instance; a
            // non-solid brush is cloned instead.
            if (!object.ReferenceEquals(m_oForegroundBrush, null))
            {
                SolidColorBrush oSolidForeground = m_oForegroundBrush as SolidColorBrush;
                oCopy.m_oForegroundBrush = oSolidForeground != null ? new SolidColorBrush(oSolidForeground.Color) : m_oForegroundBrush.Clone();
            }
            oCopy.m_iTextBold = m_iTextBold;
            oCopy.m_iTextItalic = m_iTextItalic;
            // The decoration collection is assigned by reference, unlike the brush above, so both
            // inputs refer to the same collection.
            oCopy.m_iTextUnderline = m_iTextUnderline;
            // Each alternative is copied with its own Copy, so editing an answer in the copy
            // leaves the original list untouched; the loop adds to the empty list that the new
            // instance already holds.
            foreach (TextInputAlternative m_oAlternative in m_oAlternativeList)
            {
                oCopy.m_oAlternativeList.Add(m_oAlternative.Copy());
            }
        }
        #endregion IClonable Member

        /// <summary>Modify the visualisation to prepare an ouput</summary>
        /// <param name="bHideSolution">Hide the solutions of this element</param>
        /// <param name="bHideBackground">Hide the background images or colours</param>
        /// <param name="bFontsBlack">Set all font colours to black</param>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
			base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
            // Hiding solutions empties both the main answer and every accepted alternative, so the
            // printed field carries no answer.
            if (bHideSolution)
            {
                m_strSolution = string.Empty;
                OnPropertyChanged(@"Solution");
                m_oAlternativeList.Clear();
                OnPropertyChanged(@"AlternativeList");
            }
            if (bFontcolorBlack)
            {
                // Only a solid brush keeps its opacity; a gradient, any other brush or null is
                // replaced by plain Brushes.Black.
                SolidColorBrush oBrush = m_oForegroundBrush as SolidColorBrush;
                if (ReferenceEquals(oBrush, null))
                {
                    m_oForegroundBrush = Brushes.Black;
                }
                else
                {
                    // The alpha channel is kept and only the colour becomes black, so a
                    // half-transparent red (A=128) turns into a half-transparent black (A=128).
                    m_oForegroundBrush = new SolidColorBrush(Color.FromArgb(oBrush.Color.A, 0, 0, 0));
                }
                OnPropertyChanged(@"ForegroundBrush");
            }
            // When solutions are hidden the list has already been cleared, so this loop reaches
            // alternatives only for the background and font colour options.
            foreach (TextInputAlternative m_oAlternative in m_oAlternativeList)
            {
                m_oAlternative.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack);
            }
        }

        #region Merge
        /// <summary>Merge an object from another target</summary>
        /// <param name="oMergeobject">Object to merge</param>
        public override void Merge(ExerciseElement oMergeobject)
        {
            DoMerge(oMergeobject as TextInput);
        }

        /// <summary>Merge helper</summary>
        /// <param name="oMergeobject"></param>
        protected void DoMerge(TextInput oMergeobject)
        {
            // The as-cast in Merge yields null for any element that is not a TextInput, so merging
            // a different element type also ends here with the exception.
            if (oMergeobject == null)
            {
                throw new ArgumentNullException(@"oMergeobject");
            }
            base.DoMerge(oMergeobject);
            // Each property is compared before it is assigned, so listeners get a change event
            // only for values that actually differ.
            if (!string.Equals(oMergeobject.m_strSolution, m_strSolution))
            {
                Solution = oMergeobject.m_strSolution;
            }
            if (oMergeobject.m_oVerticalAlignment != m_oVerticalAlignment)
            {
                VerticalAlignment = oMergeobject.m_oVerticalAlignment;
            }
            if (oMergeobject.m_oHorizontalAlignment != m_oHorizontalAlignment)
            {
                HorizontalAlignment = oMergeobject.m_oHorizontalAlignment;
            }
            if (oMergeobject.m_dTextSize != m_dTextSize)
            {
                TextSize = oMergeobject.m_dTextSize;
            }
            if (!string.Equals(oMergeobject.m_strTextFont, m_strTextFont))
            {
                TextFont = oMergeobject.m_strTextFont;
            }
            // A source without a brush clears this input's brush; a source with a brush is handled
            // by the colour comparison below.
            if (ReferenceEquals(oMergeobject.m_oForegroundBrush, null))
            {
                if (!ReferenceEquals(m_oForegroundBrush, null))
                {
                    ForegroundBrush = null;
                }
            }
            else if (ReferenceEquals(m_oForegroundBrush, null) ||
                     !Equals((m_oForegroundBrush as SolidColorBrush).Color, (oMergeobject.m_oForegroundBrush as SolidColorBrush).Color))
            {
                // A new brush is built from the source colour and frozen, so it is never the
                // source's instance and cannot be changed afterwards.
                ForegroundBrush = new SolidColorBrush((oMergeobject.m_oForegroundBrush as SolidColorBrush).Color);
                ForegroundBrush.Freeze();
            }

            if (oMergeobject.m_iTextBold != m_iTextBold)
            {
                TextBold = oMergeobject.m_iTextBold;
            }
            if (oMergeobject.m_iTextItalic != m_iTextItalic)
            {
                TextItalic = oMergeobject.m_iTextItalic;
            }
            if (oMergeobject.m_iTextUnderline != m_iTextUnderline)
            {
                TextUnderline = oMergeobject.m_iTextUnderline;
            }
            // The merged alternative list is rebuilt in the order of the source; alternatives
            // found only in this input are left out.
            ObservableCollection<TextInputAlternative> oAlternativeList = new ObservableCollection<TextInputAlternative>();
            foreach (TextInputAlternative oAlternative in oMergeobject.m_oAlternativeList)
            {
                Boolean bFound = false;
                // Alternatives are matched by their text: a match is merged in place and its
                // existing instance is kept. For example, with B and C in this list and A and B in
                // the source, the result is a copy of A followed by this input's B, merged.
                foreach (TextInputAlternative ia in m_oAlternativeList)
                {
                    if (string.Equals(oAlternative.AlternativeString,ia.AlternativeString))
                    {
                        bFound = true;
                        ia.Merge(oAlternative);
                        oAlternativeList.Add(ia);
                        break;
                    }
                }
                if (!bFound)
                {
                    // An alternative without a match is copied, so the source keeps sole ownership
                    // of its own instance.
                    oAlternativeList.Add(oAlternative.Copy());
                }
            }
            // Assigning through the property detaches the handlers from the old list and attaches
            // them to every item of the new one, including kept instances.
            AlternativeList = oAlternativeList;
        }
        #endregion Merge

        /// <summary>Gets or sets the flag, if the instance is evaluated</summary>
        [XmlIgnore]
        public Boolean IsEvaluated { get; set; }

        protected override void Dispose(bool disposing)
        {
            // The Disposed check skips the whole body once it is set, so a second Dispose does not
            // detach or clear again.
            if (!Disposed)
            {
                if (disposing)
                {
                    // Handlers are detached before the list is cleared and released, so no
                    // alternative keeps calling into a disposed input.
                    if (m_oAlternativeList != null)
                    {
                        foreach (TextInputAlternative oAlternative in m_oAlternativeList)
                        {
                            oAlternative.PropertyChanged -= oAlternative_PropertyChanged;
                        }
                    }
                    m_oAlternativeList.Clear();
                    m_oAlternativeList = null;
                }
                base.Dispose(disposing);
            }
        }

        /// <summary>Apply an font for the content element</summary>
        /// <param name="oFontFamily"></param>
        /// <param name="strFontName"></param>
        /// <param name="oChanges"></param>
        /// <param name="oPage"></param>
        public override void ApplyFont(FontFamily oFontFamily, string strFontName, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFont(oFontFamily, strFontName, oChanges, oPage);

            // The count goes up only when the font actually differs, for example applying the font
            // a text already uses counts nothing.
            if (!string.Equals(TextFont, strFontName))
            {
                // Only the introduction, exercise and feedback pages are counted; for any other
                // page type the font still changes but no counter goes up.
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
                TextFont = strFontName;
            }
        }

        /// <summary>Applies an fontsize for the contentelement</summary>
        /// <param name="dFontSize"></param>
        /// <param name="oChanges"></param>
        /// <param name="oPage"></param>
        public override void ApplyFontSize(double dFontSize, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFontSize(dFontSize, oChanges, oPage);
            // The size comparison goes through the shared comparer rather than a plain equality
            // test, and a different size increments the counter for the page it lies on.
            if (!ValueComparerServices.ComplexEquals(TextSize, dFontSize))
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
                TextSize = dFontSize;
            }
        }

        /// <summary>Applies an fontcolor for the element</summary>
        /// <param name="oBrush"></param>
        /// <param name="oChanges"></param>
        /// <param name="oPage"></param>
        public override void ApplyFontColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFontColor(oBrush, oChanges, oPage);

            // Brushes are compared through the format service; a foreground that is not a solid
            // brush reaches it as null.
            if (!FormatServices.BrushesEquals(ForegroundBrush as SolidColorBrush, oBrush))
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
                // A clone is stored, so later changes to the caller's brush do not alter this
                // input's text colour.
                ForegroundBrush = oBrush.Clone();
            }
        }
    }
}
