using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

using Talsara.Services.Tools;

using TransferFormat.ContentType;
using TransferFormat.Tools;

namespace TransferFormat.Cloze
{
    /// <summary>
    /// <para>This class represents a cloze exercise. It provides all necessary properties.</para>
    /// <para>This class also implements a generic Copy-Functionality.</para>
    /// </summary>
    [Serializable]
    public class ClozeExercise : Exercise
    {
        #region Member Variables

        // FlowDocument containing the Authors Text for the Exercise
        private FlowDocument m_oAuthorText = new FlowDocument(new Paragraph(new Run(""))) { FontSize = 1 };

        // Collections which store the results of a Parsing done with the ParseAuthorText method.
        private Collection<Breach> m_oBreaches;
        /// <summary>
        /// Both parse results stay null until ParseAuthorText runs and are never serialized.
        /// </summary>
        private Collection<ParsingError> m_oErrors;

        // Specifies in which mode the exercise works. 
        private ClozeExerciseType m_eClozeExerciseType = ClozeExerciseType.ClozeExercise;

        // Specifies if the breaches of the Exercise have a fixed Width.
        private bool m_bFixedBreachWidth = false;

        // Specifies the Width of the Breaches when the FixedBreachWidth is enabled.
        private int m_iFixedBreachWidth = 10;

        // Color of the drop elements
        private Brush m_oDropElementColorBrush = new SolidColorBrush(Color.FromArgb(255, 198, 217, 240)).GetAsFrozen() as SolidColorBrush;

        // specifies if the char count to be entered should be shown in Cloze-Exercises in IntroductionPresenter or ExercisePresenter
        private bool m_bIsDisplayCharCount = false;

        #endregion

        public ClozeExercise()
            : this(string.Empty)
        {
        }

        public ClozeExercise(string strTempPath)
            : base(strTempPath)
        {
        }

        public override ExerciseType GetExerciseType()
        {
            // This version identifies the cloze exercise format; changing it changes the reported
            // exercise type.
            return new ExerciseType(this.GetType().ToString(), new Version(1, 1, 0, 0));
        }

        /// <summary>
        /// Parses the AuthorText to the Excercise, to find parsing errors and to find Breaches. 
        /// </summary>
        public void ParseAuthorText()
        {
            Collection<Breach> oBreaches;
            Collection<ParsingError> oParsingErrors;
            // The parse result replaces both collections; errors are assigned first, then
            // breaches, then one combined notification is raised.
            ClozeParsingServices.ParseFlowDocument(m_oAuthorText, out oBreaches, out oParsingErrors);

            ParsingErrors = oParsingErrors;
            Breaches = oBreaches;

            OnPropertyChanged("ParsingResultsChanged");
        }

        /// <summary>
        /// Compresses all the Resources used in the Exercise.
        /// </summary>
        public override void CompressResources(ExerciseChain oExerciseChain)
        {
            // Compress InputElements
            foreach (ExerciseElement oExerciseElement in this.OverlayElements)
            {
                // Each overlay element is scaled to fit within 1280 x 1024 keeping its aspect
                // ratio (Uniform), while the background below is stretched to fill (Fill).
                oExerciseElement.CompressResources(oExerciseChain, 1280, 1024, TransferFormat.SizeKind.Relative, Stretch.Uniform);
            }

            // It is faster if the background image is compressed manually because the input elements have to be rendered for that.
            if (BackgroundUri != null && File.Exists(BackgroundUri.LocalPath))
            {
                // Passes the field by ref so the helper can replace the background URI with that
                // of the compressed image.
                Exercise.CompressImage(ref m_oBackgroundUri, this.m_strTempPath, 1280, 1024, Stretch.Fill);
            }
        }

        /// <summary>
        /// Gets or sets the Authortext.
        /// </summary>
        [XmlIgnore]
        public FlowDocument AuthorText
        {
            set
            {
                m_oAuthorText = value;
                OnPropertyChanged("AuthorText");
            }

            get
            {
                return m_oAuthorText;
            }
        }

        /// <summary>
        /// This property is used only for serialization purposes to be able to store complex authortext flowdocuments.
        /// <para>Although this property is not actually part of the Exercise API, you may use it to get the Authortext in XML/XAML Format to store it as you wish.</para>
        /// </summary>
        [XmlElement(Order = 1)]
        public string AuthorTextForSerialization
        {
            set
            {
                // A null document is replaced before loading because the TextRange needs a
                // document to load into; this replacement lacks the FontSize 1 of the field
                // initializer.
                if (m_oAuthorText == null)
                    m_oAuthorText = new FlowDocument(new Paragraph(new Run("")));

                TextRange oRange = new TextRange(m_oAuthorText.ContentStart, m_oAuthorText.ContentEnd);
                using (Stream oStreamValue = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(value)))
                {
                    // Loading replaces the whole content of the existing document instead of
                    // creating a new one, so holders of the AuthorText reference see the loaded
                    // text.
                    oRange.Load(oStreamValue, DataFormats.Xaml);
                }

                OnPropertyChanged("AuthorText");
            }
            get
            {
                string strValue = string.Empty;
                TextRange oRange = new TextRange(m_oAuthorText.ContentStart, m_oAuthorText.ContentEnd);

                using (Stream oStreamValue = new MemoryStream())
                {
                    // Saves the whole document as XAML and decodes it as UTF-8; the setter reads
                    // the same encoding back, so the two must stay in step.
                    oRange.Save(oStreamValue, DataFormats.Xaml);
                    strValue = System.Text.Encoding.UTF8.GetString((oStreamValue as MemoryStream).ToArray());
                }
                return strValue;
            }
        }

        /// <summary>
        /// <para>Gets or sets the type of the Exerciseelement which underlies the Exercise.</para>
        /// </summary>
        [XmlElement(Order = 2)]
        public ClozeExerciseType ClozeExerciseType
        {
            set
            {
                m_eClozeExerciseType = value;
                OnPropertyChanged("ClozeExerciseType");
                // IsFixedBreachWidth depends on the exercise type, so its binding must be
                // refreshed here too.
                OnPropertyChanged("IsFixedBreachWidth");
            }

            get
            {
                return m_eClozeExerciseType;
            }
        }

        /// <summary>
        /// Gets or sets if the BreachWidth of the Exercise is fixed or dynamic.
        /// </summary>
        [XmlElement(Order = 3)]
        public bool IsFixedBreachWidth
        {
            set
            {
                m_bFixedBreachWidth = value;
                OnPropertyChanged("IsFixedBreachWidth");
            }

            get
            {
                // Drag-and-drop breaches always report a fixed width regardless of the stored
                // flag; the stored flag is kept and applies again when the type changes back.
                if (m_eClozeExerciseType == ClozeExerciseType.DragDropExercise)
                    return true;
                return m_bFixedBreachWidth;
            }
        }

        /// <summary>
        /// Gets or sets the FixedWidth of each Breach when IsFixedBreachWidth is true.
        /// </summary>
        [XmlElement(Order = 4)]
        public int FixedBreachWidth
        {
            set
            {
                m_iFixedBreachWidth = value;
                OnPropertyChanged("FixedBreachWidth");
            }

            get
            {
                return m_iFixedBreachWidth;
            }
        }

        /// <summary>
        /// <para>Gets or sets the Errors that occured in the Authortext when it was parsed with the ParseAuthorText method.</para>
        /// <para>If ParseAuthorText is not called, this property has always the value null.</para>
        /// </summary>
        [XmlIgnore]
        public Collection<ParsingError> ParsingErrors
        {
            set
            {
                m_oErrors = value;
                OnPropertyChanged("ParsingErrors");
            }

            get
            {
                return m_oErrors;
            }
        }

        /// <summary>
        /// <para>Gets or sets the breaches occured in the Authortext when it was parsed with the ParseAuthorText method.</para>
        /// <para>If ParseAuthorText is not called, this property has always the value null.</para>
        /// </summary>
        [XmlIgnore]
        public Collection<Breach> Breaches
        {
            set
            {
                m_oBreaches = value;
                OnPropertyChanged("Breaches");
            }

            get
            {
                return m_oBreaches;
            }
        }

        /// <summary>
        /// Gets or sets the drop element color
        /// </summary>
        [XmlIgnore]
        public Brush DropElementColorBrush
        {
            set
            {
                m_oDropElementColorBrush = value;
                OnPropertyChanged("DropElementColorBrush");
            }

            get
            {
                return m_oDropElementColorBrush;
            }
        }

        /// <summary>
        /// Gets and sets the drop element color for Serialization reasons.
        /// </summary>
        [XmlElement(Order = 5)]
        public string DropElementColorForSerialize
        {
            set
            {
                // A null string yields a null brush, matching DoCopy and DoMerge which treat a
                // null brush as its own state.
                if (value == null)
                {
                    this.m_oDropElementColorBrush = null;
                    return;
                }

                this.m_oDropElementColorBrush = SerializeServices.GetSolidColorBrushFromString(value);
            }

            get
            {
                // The brush is assumed to be a SolidColorBrush; any other brush type is passed on
                // as null.
                return SerializeServices.GetSolidColorBrushAsString(m_oDropElementColorBrush as SolidColorBrush);
            }
        }

        /// <summary>
        /// Gets and sets the property for display char count in Cloze-Exercises in IntroductionPresenter or ExercisePresenter
        /// </summary>
        [XmlElement(Order = 6)]
        public bool DisplayCharCount
        {
            set
            {
                m_bIsDisplayCharCount = value;
                OnPropertyChanged("DisplayCharCount");
            }

            get
            {
                return m_bIsDisplayCharCount;
            }
        }

        #region ICopyable<Exercise> Member

        public override Exercise Copy()
        {
            ClozeExercise oCopy = new ClozeExercise(this.TempPath);
            DoCopy(oCopy);
            return oCopy;
        }

        protected void DoCopy(ClozeExercise oCopy)
        {
            base.DoCopy(oCopy);

            // The document is deep-copied so edits to the copy never reach the original's text.
            oCopy.m_oAuthorText = FlowDocumentServices.CopyDocument((FlowDocument)this.m_oAuthorText);
            oCopy.m_eClozeExerciseType = m_eClozeExerciseType;
            oCopy.m_bFixedBreachWidth = m_bFixedBreachWidth;
            oCopy.m_iFixedBreachWidth = m_iFixedBreachWidth;
            oCopy.m_bIsDisplayCharCount = m_bIsDisplayCharCount;

            // A null brush leaves the copy with its constructor default colour, not null.
            if (!object.ReferenceEquals(this.m_oDropElementColorBrush, null))
            {
                // A new frozen brush per copy, so the two exercises share no mutable brush; only
                // the colour is carried over.
                oCopy.m_oDropElementColorBrush = new SolidColorBrush((this.m_oDropElementColorBrush as SolidColorBrush).Color);
                oCopy.m_oDropElementColorBrush.Freeze();
            }
        }
        #endregion

        #region IModifyForPrint Member

        /// <summary>
        /// Modifies the current instance of the excercise so that it can be properly printed on a black and white printer.
        /// </summary>
        /// <param name="bHideSolution">true if the solution is hidden, false if not</param>
        /// <param name="bHideBackground">true if the background is hidden, false if not</param>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);

            if (bFontcolorBlack == true)
            {
                // Forces every run of the author text to black; this changes the document itself,
                // not a printing copy.
                TextRange oRange = new TextRange(m_oAuthorText.ContentStart, m_oAuthorText.ContentEnd);
                oRange.ApplyPropertyValue(FlowDocument.ForegroundProperty, System.Windows.Media.Brushes.Black);
                OnPropertyChanged("AuthorText");
            }
        }

        #endregion

        #region IMergeExercise<Exercise> Member

        public override void Merge(Exercise oMergeobject)
        {
            // A merge object that is not a ClozeExercise becomes null and is rejected by DoMerge
            // with ArgumentNullException.
            DoMerge(oMergeobject as ClozeExercise);
        }

        protected void DoMerge(ClozeExercise oMergeobject)
        {
            if (oMergeobject == null)
                throw new ArgumentNullException("oMergeobject");

            base.DoMerge(oMergeobject);

            // The author text is always replaced and always raises a change, unlike the other
            // members which change only when they differ.
            this.AuthorText = FlowDocumentServices.CopyDocument((FlowDocument)oMergeobject.m_oAuthorText);
            // Each member is set only on a real difference, so unchanged values raise no property
            // change.
            if (oMergeobject.m_eClozeExerciseType != m_eClozeExerciseType)
                this.ClozeExerciseType = oMergeobject.m_eClozeExerciseType;

            if (oMergeobject.m_bFixedBreachWidth != m_bFixedBreachWidth)
                this.IsFixedBreachWidth = oMergeobject.m_bFixedBreachWidth;

            if (oMergeobject.m_iFixedBreachWidth != m_iFixedBreachWidth)
                this.FixedBreachWidth = oMergeobject.m_iFixedBreachWidth;

            if (oMergeobject.m_bIsDisplayCharCount != m_bIsDisplayCharCount)
                this.DisplayCharCount = oMergeobject.m_bIsDisplayCharCount;

            // Brushes are compared by colour rather than reference, so an equal-coloured brush
            // from the merge source causes no update.
            if (object.ReferenceEquals(oMergeobject.m_oDropElementColorBrush, null))
            {
                if (!object.ReferenceEquals(m_oDropElementColorBrush, null))
                    this.DropElementColorBrush = null;
            }
            else if (object.ReferenceEquals(m_oDropElementColorBrush, null) || (m_oDropElementColorBrush as SolidColorBrush).Color != (oMergeobject.m_oDropElementColorBrush as SolidColorBrush).Color)
            {
                // A fresh frozen brush is created instead of taking the source brush, so the two
                // exercises never share it.
                this.DropElementColorBrush = new SolidColorBrush((oMergeobject.m_oDropElementColorBrush as SolidColorBrush).Color);
                DropElementColorBrush.Freeze();
            }
        }
        #endregion


        #region methods to support IAppliesStandardFormatValues

        /// <summary>
        /// Applies the given font to the element
        /// </summary>
        /// <param name="oFontFamily">the font family</param>
        /// <param name="strFontName">the name of the font (i.e. Arial, or Times New Roman)</param>
        /// <param name="oChanges">the object the counts the changes made to the elements for each page (introduction, exercise, or done)</param>
        /// <param name="oPage">the PageType that defines which page it is (introduction, exercise, done)</param>
        public override void ApplyFont(FontFamily oFontFamily, string strFontName, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFont(oFontFamily, strFontName, oChanges, oPage);
            if (AuthorText != null)
                FormatServices.UpdateFont(AuthorText, oFontFamily, strFontName, oChanges, oPage);
        }

        /// <summary>
        /// Applies the given font size
        /// </summary>
        /// <param name="dFontSize">font size</param>
        /// <param name="oChanges">the object the counts the changes made to the elements for each page (introduction, exercise, or done)</param>
        /// <param name="oPage">the PageType that defines which page it is (introduction, exercise, done)</param>
        public override void ApplyFontSize(double dFontSize, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFontSize(dFontSize, oChanges, oPage);
            if (AuthorText != null)
                FormatServices.UpdateFontSize(AuthorText, dFontSize, oChanges, oPage);
        }

        /// <summary>
        /// Applies the given line spacing
        /// </summary>
        /// <param name="dLineSpacing">line spacing</param>
        /// <param name="dLineSpacingMultiplicator">multiplicator for the line spacing</param>
        /// <param name="oChanges">the object the counts the changes made to the elements for each page (introduction, exercise, or done)</param>
        /// <param name="oPage">the PageType that defines which page it is (introduction, exercise, done)</param>
        public override void ApplyLineSpacing(double dLineSpacing, double dLineSpacingMultiplicator, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyLineSpacing(dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);
            if (AuthorText != null)
                FormatServices.UpdateLineSpacing(AuthorText, dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);
        }

        /// <summary>
        /// Applies the given font color
        /// </summary>
        /// <param name="oBrush">the solid color brush for the font color</param>
        /// <param name="oChanges">the object the counts the changes made to the elements for each page (introduction, exercise, or done)</param>
        /// <param name="oPage">the PageType that defines which page it is (introduction, exercise, done)</param>
        public override void ApplyFontColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFontColor(oBrush, oChanges, oPage);
            if (AuthorText != null)
                FormatServices.UpdateFontColor(AuthorText, oBrush, oChanges, oPage);
        }

        /// <summary>
        /// Applies the given line color
        /// </summary>
        /// <param name="oBrush">the solid color brush for the line color</param>
        /// <param name="oChanges">the object the counts the changes made to the elements for each page (introduction, exercise, or done)</param>
        /// <param name="oPage">the PageType that defines which page it is (introduction, exercise, done)</param>
        public override void ApplyLineColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyLineColor(oBrush, oChanges, oPage);
        }

        /// <summary>
        /// Applies the given Scrollbar color
        /// </summary>
        /// <param name="oBrush">the solid color brush for the Scrollbar color</param>
        /// <param name="oChanges">the object the counts the changes made to the elements for each page (introduction, exercise, or done)</param>
        /// <param name="oPage">the PageType that defines which page it is (introduction, exercise, done)</param>
        public override void ApplyScrollbarColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyScrollbarColor(oBrush, oChanges, oPage);
        }

        /// <summary>
        /// Applies the given DropTarget Color
        /// </summary>
        /// <param name="oBrush">the solid color brush for the DropTarget color</param>
        /// <param name="oChanges">the object the counts the changes made to the elements for each page (introduction, exercise, or done)</param>
        /// <param name="oPage">the PageType that defines which page it is (introduction, exercise, done)</param>
        public override void ApplyDropTargetElementColor(SolidColorBrush oBrush, Tools.ApplyStandardFormatChanges oChanges, Tools.PageType oPage)
        {
            base.ApplyDropTargetElementColor(oBrush, oChanges, oPage);
            // Counts and applies a change only when the colour differs; an equal colour leaves the
            // counters and the brush untouched.
            if (!FormatServices.BrushesEquals(DropElementColorBrush as SolidColorBrush, oBrush))
            {
                // Only these three page types are counted; any other page type still applies the
                // colour without counting it.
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
                // Cloned so later changes to the caller's brush do not change this exercise.
                DropElementColorBrush = oBrush.Clone();
            }
        }
        #endregion
    }
}
