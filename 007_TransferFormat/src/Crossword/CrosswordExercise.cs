/*
 * Holds a crossword exercise: grid size, the list of words, an optional solution word, box and
 * character brushes and the character font, all on top of the shared Exercise state. WPF brushes
 * are kept out of XML by XmlIgnore and are stored through string properties, and the XmlElement
 * Order values fix the element sequence. Copy and Merge first run the base-class step and then
 * handle the crossword fields, copying words and the solution. The Apply* and ModifyForPrint
 * overrides also call the base first, then push the same change into the solution and into every
 * word.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Xml;
using System.Xml.Serialization;
using TransferFormat.GeometryObjects;
using TransferFormat.Tools;

namespace TransferFormat.Crossword
{
    [Serializable]
    public class CrosswordExercise: Exercise
    {
        /// <summary>
        /// Grid dimensions. Nothing in this class checks them against the word cells, so they are
        /// stored exactly as set or deserialized.
        /// </summary>
        private int m_iHeigth;
        private int m_iWidth;
        [XmlElement(Order = 1)]
        public int Heigth
        {
            get { return m_iHeigth; }
            // object.Equals boxes both ints and compares their values, so assigning the current
            // size again raises no change notification.
            set { if (!object.Equals(m_iHeigth, value)) { m_iHeigth = value; OnPropertyChanged("Heigth"); } }
        }

        [XmlElement(Order = 2)]
        public int Width
        {
            get { return m_iWidth; }
            set { if (!object.Equals(m_iWidth, value)) { m_iWidth = value; OnPropertyChanged("Width"); } }
        }

        /// <summary>
        /// Starts as an empty collection, so a new or deserialized exercise can be filled without a
        /// null check. The setter still accepts null, which is why the Apply* methods test for it.
        /// </summary>
        private Collection<CrosswordWord> m_oCrosswordWords = new Collection<CrosswordWord>();
        [XmlElement(Order = 3)]
        public Collection<CrosswordWord> CrosswordWords
        {
            get { return m_oCrosswordWords; }
            set { m_oCrosswordWords = value; OnPropertyChanged("CrosswordWords"); }
        }

        /// <summary>
        /// Stays null until assigned. HasSolutionWord, Copy, Merge, ModifyForPrint and the Apply*
        /// methods each treat null as no solution.
        /// </summary>
        private CrosswordWord m_oSolution;
        [XmlElement(Order = 4)]
        public CrosswordWord Solution
        {
            get { return m_oSolution; }
            set { m_oSolution = value; OnPropertyChanged("Solution"); }
        }

        /// <summary>
        /// Computed from Solution: true when it has non-empty question text or at least one cell.
        /// For example, empty QuestionText with two cells gives true. The empty setter exists so
        /// XmlSerializer, which only writes public read/write properties, emits the value; any
        /// value read back is dropped.
        /// </summary>
        [XmlElement(Order = 5)]
        public bool HasSolutionWord
        {
            get 
            {
                // A null Solution counts as no solution word.
                if (m_oSolution != null && (m_oSolution.QuestionText.Length > 0 || m_oSolution.CellInformations.Count > 0))
                    return true;
                else
                    return false;
            }
            set
            {
                //nothing to do
            }
        }

        /// <summary>
        /// Default box brush. XML stores the companion string property instead of this field, so
        /// the two always describe the same brush.
        /// </summary>
        private Brush m_oCharacterBoxBrush = new SolidColorBrush(Color.FromArgb(255, 188, 47, 50));
        [XmlIgnore()]
        public Brush CharacterBoxBrush
        {
            get { return m_oCharacterBoxBrush; }
            // Only this setter raises a change notification; the ForSerialize setter below writes
            // the field directly.
            set { m_oCharacterBoxBrush = value; OnPropertyChanged("CharacterBoxBrush"); }
        }
        /// <summary>
        /// String form of CharacterBoxBrush for XML. The brush must be a SolidColorBrush or null,
        /// because the cast throws InvalidCastException for any other Brush type.
        /// </summary>
        [XmlElement(Order = 6)]
        public string CharacterBoxBrushForSerialize
        {
            get
            {
                return SerializeServices.GetSolidColorBrushAsString((SolidColorBrush)m_oCharacterBoxBrush);
            }
            set
            {
                // A null string from XML yields a null brush and is not passed to the parser.
                if (value == null)
                    m_oCharacterBoxBrush = null;
                else
                    m_oCharacterBoxBrush = SerializeServices.GetSolidColorBrushFromString(value);
            }
        }

        private Brush m_oSolutionBoxBrush = new SolidColorBrush(Color.FromArgb(255, 251, 149, 149));
        [XmlIgnore()]
        public Brush SolutionBoxBrush
        {
            get { return m_oSolutionBoxBrush; }
            set { m_oSolutionBoxBrush = value; OnPropertyChanged("SolutionBoxBrush"); }
        }
        /// <summary>
        /// Same scheme as CharacterBoxBrushForSerialize, applied to SolutionBoxBrush; Order 7
        /// places it right after the character box colour.
        /// </summary>
        [XmlElement(Order = 7)]
        public string SolutionBoxBrushForSerialize
        {
            get
            {
                return SerializeServices.GetSolidColorBrushAsString((SolidColorBrush)m_oSolutionBoxBrush);
            }
            set
            {
                if (value == null)
                    m_oSolutionBoxBrush = null;
                else
                    m_oSolutionBoxBrush = SerializeServices.GetSolidColorBrushFromString(value);
            }
        }

        private string m_strCharacterFont = "Comic Sans MS";
        [XmlElement(Order = 8)]
        public string CharacterFont
        {
            get { return m_strCharacterFont; }
            // Changing the font also notifies CharacterFontFamily, so bindings on that name
            // re-evaluate together with this one.
            set { if (!object.Equals(m_strCharacterFont, value)) { m_strCharacterFont = value; OnPropertyChanged("CharacterFont"); OnPropertyChanged("CharacterFontFamily"); } }
        }

        /// <summary>
        /// Has no default, unlike the box brushes. It stays null until it is assigned, merged,
        /// deserialized or set by ApplyFontColor.
        /// </summary>
        private Brush m_oCharacterBrush;
        [XmlIgnore()]
        public Brush CharacterBrush
        {
            get { return m_oCharacterBrush; }
            set { m_oCharacterBrush = value; OnPropertyChanged("CharacterBrush"); }
        }
        /// <summary>
        /// Serialized after CharacterFont (Order 9). Like the other ForSerialize setters, setting
        /// it from XML bypasses OnPropertyChanged.
        /// </summary>
        [XmlElement(Order = 9)]
        public string CharacterBrushForSerialize
        {
            get
            {
                return SerializeServices.GetSolidColorBrushAsString((SolidColorBrush)m_oCharacterBrush);
            }
            set
            {
                if (value == null)
                    m_oCharacterBrush = null;
                else
                    m_oCharacterBrush = SerializeServices.GetSolidColorBrushFromString(value);
            }
        }

        private bool m_bLargeWorkInstruction;
        [XmlElement(Order = 10)]
        public bool LargeWorkInstruction
        {
            get { return m_bLargeWorkInstruction; }
            set { if (m_bLargeWorkInstruction != value) { m_bLargeWorkInstruction = value; OnPropertyChanged("LargeWorkInstruction"); } }
        }

        /// <summary>
        /// Derived, so XML ignores it. A background image for the instruction is enough on its own;
        /// otherwise the instruction document must contain visible text.
        /// </summary>
        [XmlIgnore()]
        public override bool HasWorkInstruction 
        {
            get
            {
                if (WorkInstructionBackgroundImageUri != null)
                    return true;

                if (this.WorkInstruction != null)
                {
                    // The TextRange over the whole document yields its plain text. Trim makes an
                    // instruction of only spaces and line breaks count as length 0, so the result
                    // is false.
                    TextRange oTextRange = new TextRange(WorkInstruction.ContentStart, WorkInstruction.ContentEnd);
                    return oTextRange.Text.Trim().Length > 0;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                //nothing to do
            }
        }

        /// <summary>
        /// Parameterless constructor for XmlSerializer, which requires one; it passes an empty temp
        /// path to the base.
        /// </summary>
        public CrosswordExercise()
            : this(string.Empty)
        { }

        public CrosswordExercise(string strTempPath) : base(strTempPath) { }

        /// <summary>
        /// Shrinks images to fit 1280 by 1024: every overlay element with uniform stretch, the
        /// background with fill. The background is handled only when its local file exists, so a
        /// missing file is skipped.
        /// </summary>
        public override void CompressResources(ExerciseChain oExerciseChain)
        {
            foreach (TransferFormat.ContentType.ExerciseElement oExerciseElement in OverlayElements)
            { 
                oExerciseElement.CompressResources(oExerciseChain, 1280, 1024, SizeKind.Relative, Stretch.Uniform); 
            }
            if (BackgroundUri != null && File.Exists(BackgroundUri.LocalPath))
            {
                // The field goes by ref, so CompressImage can replace the stored Uri directly,
                // without going through the BackgroundUri setter.
                Exercise.CompressImage(ref this.m_oBackgroundUri, this.m_strTempPath, 1280 , 1024, Stretch.Fill);
            }
        }

        public override ExerciseType GetExerciseType()
        {
            // GetType() reports the runtime type name, so a subclass gets its own name paired with
            // version 1.1.0.0.
            return new ExerciseType(GetType().ToString(), new Version(1,1,0,0));
        }
        
        public override Exercise Copy() 
        {
            // The copy gets the same TempPath as this instance.
            CrosswordExercise oCopy = new CrosswordExercise(this.TempPath);
            DoCopy(oCopy);
            return oCopy;
        }
        
        /// <summary>
        /// Copies base state first, then writes the crossword fields directly, so the copy raises
        /// no change notifications.
        /// </summary>
        protected void DoCopy(CrosswordExercise oCopy)
        {
            base.DoCopy(oCopy);
            
            oCopy.m_iHeigth = this.m_iHeigth;
            oCopy.m_iWidth = this.m_iWidth;
            // Brushes are assigned by reference, so the original and the copy share the same Brush
            // objects; a later change to a mutable brush shows in both.
            oCopy.m_oCharacterBoxBrush = this.m_oCharacterBoxBrush;
            oCopy.m_oSolutionBoxBrush = this.m_oSolutionBoxBrush;
            oCopy.m_strCharacterFont = this.m_strCharacterFont;
            oCopy.m_oCharacterBrush = this.m_oCharacterBrush;
            oCopy.m_bLargeWorkInstruction = this.m_bLargeWorkInstruction;
            // The solution and every word get their own Copy(), so editing the copy's words leaves
            // the original untouched.
            if (!ReferenceEquals(m_oSolution, null))
                oCopy.m_oSolution = m_oSolution.Copy() as CrosswordWord;
            // The copy's collection comes from its field initializer, so the words are appended to
            // an empty list.
            foreach (CrosswordWord oCrosswordWord in m_oCrosswordWords)
            {
                oCopy.m_oCrosswordWords.Add(oCrosswordWord.Copy() as CrosswordWord); 
            }
        }

        /// <summary>
        /// Changes this instance in place for printing: base first, then the crossword colours,
        /// then the solution and each word with the same flags.
        /// </summary>
        public override void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack, PreviewMode ePreviewMode)
        {
            base.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);

            // Writes all three crossword brushes as fields, so no OnPropertyChanged fires. The
            // other flags are only forwarded here.
            if (bFontcolorBlack == true)
            {
                m_oCharacterBoxBrush = Brushes.Black;
                m_oSolutionBoxBrush = Brushes.Black;
                m_oCharacterBrush = Brushes.Black;
            }

            // A null Solution is skipped.
            if (m_oSolution != null)
                m_oSolution.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);

            foreach (CrosswordWord oCrosswordWork in m_oCrosswordWords)
            {
                oCrosswordWork.ModifyForPrint(bHideSolution, bHideBackground, bFontcolorBlack, ePreviewMode);
            }
        }

        public override void Merge(Exercise oMergeobject)
        {
            // 'as' yields null for any other Exercise type, so DoMerge throws
            // ArgumentNullException both for null and for a non-crossword argument.
            DoMerge(oMergeobject as CrosswordExercise);
        }

        /// <summary>
        /// Makes this instance match oMergeobject while keeping its own objects. Base state goes
        /// first, then sizes and the flag through their setters so listeners see each real change,
        /// then brushes, font, solution and words.
        /// </summary>
        protected void DoMerge(CrosswordExercise oMergeobject)
        {
            if(oMergeobject == null)
                throw new System.ArgumentNullException("oMergeobject");

            base.DoMerge(oMergeobject);

            if(oMergeobject.m_iHeigth != m_iHeigth)
                Heigth = oMergeobject.m_iHeigth;

            if (oMergeobject.m_iWidth != m_iWidth)
                Width = oMergeobject.m_iWidth;


            if (oMergeobject.m_bLargeWorkInstruction != m_bLargeWorkInstruction)
                LargeWorkInstruction = oMergeobject.m_bLargeWorkInstruction;

            // Brushes are compared by colour, not by reference, and both must be SolidColorBrush
            // for the casts. Null on the source clears ours; a differing or missing colour gets a
            // new frozen brush of the source colour. Example: ours red and the source red in
            // another instance leaves ours as is and raises nothing.
            if (ReferenceEquals(oMergeobject.m_oCharacterBoxBrush, null))
            {
                if (!ReferenceEquals(m_oCharacterBoxBrush, null))
                {
                    CharacterBoxBrush = null;
                }
            }
            else
            {
                if (ReferenceEquals(m_oCharacterBoxBrush, null) || !object.Equals(((SolidColorBrush)m_oCharacterBoxBrush).Color, ((SolidColorBrush)oMergeobject.m_oCharacterBoxBrush).Color))
                {
                    // Builds a fresh brush instead of taking the source instance, so the two are
                    // not shared. It is frozen after assignment, so it can no longer be changed.
                    this.CharacterBoxBrush = new SolidColorBrush(((SolidColorBrush)oMergeobject.m_oCharacterBoxBrush).Color);
                    this.CharacterBoxBrush.Freeze();
                }
            }

            // Same rule as the character box brush above.
            if (ReferenceEquals(oMergeobject.m_oSolutionBoxBrush, null))
            {
                if (!ReferenceEquals(m_oSolutionBoxBrush, null))
                {
                    SolutionBoxBrush = null;
                }
            }
            else
            {
                if (ReferenceEquals(m_oSolutionBoxBrush, null) || !object.Equals(((SolidColorBrush)m_oSolutionBoxBrush).Color, ((SolidColorBrush)oMergeobject.m_oSolutionBoxBrush).Color))
                {
                    this.SolutionBoxBrush = new SolidColorBrush(((SolidColorBrush)oMergeobject.m_oSolutionBoxBrush).Color);
                    this.SolutionBoxBrush.Freeze();
                }
            }

            // Static string.Equals compares ordinally and treats two nulls as equal, so only a
            // real change goes through the setter.
            if (!string.Equals(oMergeobject.m_strCharacterFont, m_strCharacterFont))
                this.CharacterFont = oMergeobject.m_strCharacterFont;

            // Same null-or-colour rule as the two box brushes.
            if (ReferenceEquals(oMergeobject.m_oCharacterBrush, null))
            {
                if (!ReferenceEquals(m_oCharacterBrush, null))
                {
                    this.CharacterBrush = null;
                }
            }
            else
            {
                if (ReferenceEquals(m_oCharacterBrush, null) || !object.Equals(((SolidColorBrush)m_oCharacterBrush).Color, ((SolidColorBrush)oMergeobject.m_oCharacterBrush).Color))
                {
                    this.CharacterBrush = new SolidColorBrush(((SolidColorBrush)oMergeobject.m_oCharacterBrush).Color);
                    this.CharacterBrush.Freeze();
                }
            }

            // Merged in place only when this exercise already has a solution; the source solution
            // passed on may be null.
            if (!ReferenceEquals(m_oSolution, null))
            {
                m_oSolution.Merge(oMergeobject.m_oSolution);
            }

            // Words are not merged one by one. The list is emptied and refilled with copies of the
            // source words in their order, keeping this collection instance and raising no
            // CrosswordWords notification.
            this.m_oCrosswordWords.Clear();
            foreach (CrosswordWord oCrosswordWord in oMergeobject.m_oCrosswordWords)
            {
                this.m_oCrosswordWords.Add(oCrosswordWord.Copy() as CrosswordWord);
            }
        }



        /// <summary>
        /// Sets CharacterFont through its setter so both font notifications fire, then reformats
        /// the question document of the solution and of each word.
        /// </summary>
        public override void ApplyFont(FontFamily oFontFamily, string strFontName, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFont(oFontFamily, strFontName, oChanges, oPage);

            CharacterFont = strFontName;            

            if (this.Solution != null)
            {
                // Updating before notifying means listeners read the document already reformatted.
                FormatServices.UpdateFont(this.Solution.Question, oFontFamily, strFontName, oChanges, oPage);
                this.Solution.NotifyQuestionDocumentChanged();
            }

            if (this.CrosswordWords != null)
            {
                foreach (CrosswordWord oCrosswordWord in this.CrosswordWords)
                {
                    FormatServices.UpdateFont(oCrosswordWord.Question, oFontFamily, strFontName, oChanges, oPage);
                    oCrosswordWord.NotifyQuestionDocumentChanged();
                }
            }
        }

        /// <summary>
        /// Unlike ApplyFont and ApplyFontColor, font size leaves the grid characters alone and only
        /// reaches the base and the question documents.
        /// </summary>
        public override void ApplyFontSize(double dFontSize, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFontSize(dFontSize, oChanges, oPage);

            if (this.Solution != null)
            {
                FormatServices.UpdateFontSize(this.Solution.Question, dFontSize, oChanges, oPage);
                this.Solution.NotifyQuestionDocumentChanged();
            }

            if (this.CrosswordWords != null)
            {
                foreach (CrosswordWord oCrosswordWord in this.CrosswordWords)
                {
                    FormatServices.UpdateFontSize(oCrosswordWord.Question, dFontSize, oChanges, oPage);
                    oCrosswordWord.NotifyQuestionDocumentChanged();
                }
            }
        }
        /// <summary>
        /// Follows the same path as font size: the base, then the solution question, then each
        /// word's question, each followed by its change notification.
        /// </summary>
        public override void ApplyLineSpacing(double dLineSpacing, double dLineSpacingMultiplicator, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyLineSpacing(dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);

            if (this.Solution != null)
            {
                FormatServices.UpdateLineSpacing(this.Solution.Question, dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);
                this.Solution.NotifyQuestionDocumentChanged();
            }

            if (this.CrosswordWords != null)
            {
                foreach (CrosswordWord oCrosswordWord in this.CrosswordWords)
                {
                    FormatServices.UpdateLineSpacing(oCrosswordWord.Question, dLineSpacing, dLineSpacingMultiplicator, oChanges, oPage);
                    oCrosswordWord.NotifyQuestionDocumentChanged();
                }
            }
        }

        public override void ApplyFontColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyFontColor(oBrush, oChanges, oPage);

            // Clone makes CharacterBrush independent of oBrush, and the clone stays modifiable
            // even when oBrush is frozen.
            CharacterBrush = oBrush.Clone();

            if (this.Solution != null)
            {
                FormatServices.UpdateFontColor(this.Solution.Question, oBrush, oChanges, oPage);
                this.Solution.NotifyQuestionDocumentChanged();
            }

            if (this.CrosswordWords != null)
            {
                foreach (CrosswordWord oCrosswordWord in this.CrosswordWords)
                {
                    FormatServices.UpdateFontColor(oCrosswordWord.Question, oBrush, oChanges, oPage);
                    oCrosswordWord.NotifyQuestionDocumentChanged();
                }
            }
        }

        /// <summary>
        /// Line, scrollbar and drop target colours have no crossword-specific target, so these
        /// three overrides only pass through to the base.
        /// </summary>
        public override void ApplyLineColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyLineColor(oBrush, oChanges, oPage);
        }

        public override void ApplyScrollbarColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyScrollbarColor(oBrush, oChanges, oPage);
        }

        public override void ApplyDropTargetElementColor(SolidColorBrush oBrush, ApplyStandardFormatChanges oChanges, PageType oPage)
        {
            base.ApplyDropTargetElementColor(oBrush, oChanges, oPage);
        }
    }
}
