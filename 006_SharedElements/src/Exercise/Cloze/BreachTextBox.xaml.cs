/*
 * Implements one gap of a cloze exercise as a WPF control that edits, shows and grades the
 * learner's answer for that gap. The constructor copies the gap's fonts, builds the fixed text
 * before and after it, sizes itself and then sets up one of four modes: a shuffled combo box, a
 * drop target for dragged answers, a row of text boxes and fixed text blocks for fill-in gaps, or
 * a plain default. In fill mode every text box binds two-way to the Text property through a shared
 * ClozeAnswerConverter, and text and selection handlers copy Text into
 * Breach.BreachSolution.StudentText while the answer state is still None. ShowSampleSolutions,
 * ShowStudentSolution, HideAnswerState and DisplayAnswerState switch the gap to read-only and show
 * solutions, storyboards and tooltips. Several fields are filled by the constructor and read
 * later, so those methods expect a fully constructed instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Talsara.Services.Tools;
using Talsara.Services.Extensions;
using log4net;
using SharedElements.Converter;
using SharedElements.DragDrop;
using SharedElements.Tools;
using TransferFormat.Cloze;
using TransferFormat.ContentType;
using TransferFormat.StudentSolutions;


namespace SharedElements.Exercise.Cloze
{
    public partial class BreachTextBox : IDropTarget, ISolutionPresenter
    {
        #region private static member vars

        /// <summary>
        /// Logger keyed by this type; its only use is the warning for an unexpected answer state in
        /// DisplayAnswerState.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Tooltip texts shared by all instances and read once by the static constructor from
        /// application properties; each stays null when its key is missing, and DisplayAnswerState
        /// then treats it as empty text or skips formatting it.
        /// </summary>
        private static string s_strCorrectTooltip;
        private static string s_strHelpDisplayedTooltip;
        private static string s_strNotAnsweredTooltip;

        #endregion private static member vars

        #region private member vars

        /// <summary>
        /// Answer state recorded by the last DisplayAnswerState call. ShowSampleSolutions reveals
        /// the solution overlay only while it is None, and DisplayAnswerState reads the value from
        /// the previous call to decide between queuing and playing its storyboard.
        /// </summary>
        private AnswerState m_eAnswerStatus;
        /// <summary>
        /// When true, DisplayAnswerState plays its storyboards at once instead of handing them to
        /// SerialStoryboardPlayer.
        /// </summary>
        private bool m_bDisplayShortStoryboards;
        private ClozeExercise m_oClozeExercise;
        private ClozeExerciseType m_oClozeExerciseType;
        /// <summary>
        /// Guard for m_oTextBox_TextChanged: it is cleared while the handler edits the box through
        /// CheckQuotationReplace, so the TextChanged events that edit raises are ignored instead of
        /// re-entering the handler.
        /// </summary>
        private bool m_bHandleTextChanged = true;
        // The box in which the last key went down; KeyUp moves on only from that box.
        private TextBox m_oKeyDownTextBox;
        /// <summary>
        /// Only the drag-drop mode assigns this storyboard; in every other mode it stays null and
        /// the blinking methods do nothing.
        /// </summary>
        private Storyboard m_oBlinkingStoryboard;
        /// <summary>
        /// Prefix handed to FlowDocumentServices.CheckQuotationReplace each time a text box
        /// changes.
        /// </summary>
        private string m_strBreachPrefix;
        /// <summary>
        /// Position of this gap in the exercise; AddAnswer passes it to SetIndexForAnswer when an
        /// element is dropped here.
        /// </summary>
        private int m_iBreachIndex = -1;
        /// <summary>
        /// Font settings copied from the breach in the constructor and applied to every TextBox and
        /// TextBlock created later, so generated parts match the surrounding text.
        /// </summary>
        private double m_dTextBoxFontSize;
        private System.Windows.Media.FontFamily m_oTextBoxFontFamily;
        private FontStretch m_oTextBoxFontStretch;
        private FontStyle m_oTextBoxFontStyle;
        private FontWeight m_oTextBoxFontWeight;
        private TextDecorationCollection m_oTextBoxTextDecorations;
        /// <summary>
        /// Editable parts and fixed presettings of the gap, keyed by their position in
        /// m_oTextBoxesPanel. Both lists share one index space, so together they must cover the
        /// keys 0 to Count-1 without gaps. Only the fill mode creates them; in the other modes both
        /// stay null.
        /// </summary>
        private SortedList<int, TextRange> m_oBreaches;
        private SortedList<int, TextRange> m_oPresettings;

        #endregion private member vars

        #region DependencyProperties

        /// <summary>
        /// The field initialisers run inside the type initialiser, so
        /// MethodBase.GetCurrentMethod().DeclaringType is BreachTextBox and every property here is
        /// owned by this control.
        /// </summary>
        public static readonly DependencyProperty BreachProperty =
            DependencyProperty.Register("Breach", typeof(Breach), MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The learner's text for this gap. In fill mode each text box binds two-way to it through
        /// the converter; in other modes the single box binds to it directly.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), MethodBase.GetCurrentMethod().DeclaringType,
                                        new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Solution text for the modes other than fill, set by ShowSampleSolutions and UsingHelp;
        /// fill mode keeps it empty and writes the solution into Text instead.
        /// </summary>
        public static readonly DependencyProperty SolutionProperty =
            DependencyProperty.Register("Solution", typeof(string), MethodBase.GetCurrentMethod().DeclaringType,
                                        new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// Width of the gap alone. Its change callback recomputes the control's total Width from it
        /// plus the surrounding text.
        /// </summary>
        public static readonly DependencyProperty BreachWidthProperty =
            DependencyProperty.Register("BreachWidth", typeof(double), MethodBase.GetCurrentMethod().DeclaringType,
                new FrameworkPropertyMetadata(BreachWidthChanged));

        public static readonly DependencyProperty DropTargetDragMouseOverColorProperty =
            DependencyProperty.Register("DropTargetDragMouseOverColor", typeof(System.Windows.Media.Brush), MethodBase.GetCurrentMethod().DeclaringType,
                new UIPropertyMetadata(System.Windows.Media.Brushes.LightSteelBlue));

        /// <summary>
        /// When false, DisplayAnswerState still makes the gap read-only and shows the student text,
        /// but plays no storyboard and leaves the tooltip as it is.
        /// </summary>
        public static readonly DependencyProperty IsDisplayAnswerStateAllowedProperty =
            DependencyProperty.Register("IsDisplayAnswerStateAllowed", typeof(bool), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(true));

        /// <summary>
        /// Bottom margin computed by GetTextMargins in the constructor; every generated TextBox
        /// binds its Margin to it one-way.
        /// </summary>
        public static readonly DependencyProperty TextMarginsProperty =
            DependencyProperty.Register("TextMargins", typeof(Thickness), MethodBase.GetCurrentMethod().DeclaringType);

        #endregion DependencyProperties

        #region C Tor

        /// <summary>
        /// Runs once, when the type is first used, so Application.Current must already exist by
        /// then; later changes to the application properties do not reach the tooltip fields.
        /// </summary>
        static BreachTextBox()
        {
            if (Application.Current.Properties.Contains("TooltipTextCorrectAnswer"))
            {
                s_strCorrectTooltip                = Application.Current.Properties["TooltipTextCorrectAnswer"] as string;
            }
            if (Application.Current.Properties.Contains("TooltipTextHelpDisplayedAnswer"))
            {
                s_strHelpDisplayedTooltip          = Application.Current.Properties["TooltipTextHelpDisplayedAnswer"] as string;
            }
            if (Application.Current.Properties.Contains("MistakeBreachNotAnswered"))
            {
                s_strNotAnsweredTooltip            = Application.Current.Properties["MistakeBreachNotAnswered"] as string;
            }
        }

        /// <summary>
        /// The order matters: InitializeComponent creates the named parts before they are touched,
        /// Breach must be set before CreateStudentSolutionTextBox reads Breach.Range, and the font
        /// fields must be filled before any text box or block is built.
        /// </summary>
        public BreachTextBox(int iBreachIndex, Breach oBreach, string strBreachPrefix, ClozeExercise oExercise, bool bDisplayShortStoryboards)
        {
            m_bDisplayShortStoryboards             = bDisplayShortStoryboards;
            m_iBreachIndex                         = iBreachIndex;

            InitializeComponent();

            Breach                                 = oBreach;
            
            m_oClozeExerciseType                   = oExercise.ClozeExerciseType;
            m_oClozeExercise                       = oExercise;
            
            m_strBreachPrefix                      = strBreachPrefix;
            // Each chained assignment runs right to left, so all four named parts and the matching
            // field receive the breach's value; the combo box gets no TextDecorations because it
            // has no such property.
            m_oComboBox.FontSize                   = m_oSolution.FontSize   = m_oPre.FontSize   = m_oPost.FontSize   = m_dTextBoxFontSize   = oBreach.FontSize;
            m_oComboBox.FontFamily                 = m_oSolution.FontFamily = m_oPre.FontFamily = m_oPost.FontFamily = m_oTextBoxFontFamily = oBreach.FontFamily;
            m_oComboBox.FontStretch                = m_oSolution.FontStretch= m_oPre.FontStretch= m_oPost.FontStretch= m_oTextBoxFontStretch= oBreach.FontStretch;
            m_oComboBox.FontStyle                  = m_oSolution.FontStyle  = m_oPre.FontStyle  = m_oPost.FontStyle  = m_oTextBoxFontStyle  = oBreach.FontStyle;
            m_oComboBox.FontWeight                 = m_oSolution.FontWeight = m_oPre.FontWeight = m_oPost.FontWeight = m_oTextBoxFontWeight = oBreach.FontWeight;
            m_oSolution.TextDecorations            = m_oPre.TextDecorations = m_oPost.TextDecorations                = m_oTextBoxTextDecorations= oBreach.TextDecorations;
            
            // ForegroundColor is needed for display answer state (right/wrong)
            ForegroundColor                        = (oBreach.Foreground as SolidColorBrush).Color;
            // Breach.Foreground must be a SolidColorBrush, otherwise the line before throws.
            // HideAnswerState later restores the foreground from the same stored color.
            userControl.Foreground                 = new SolidColorBrush(ForegroundColor);

            // Moves the formatted text before the gap into m_oPre; arranging it with an unbounded
            // size lays it out, so OnBreachWidthChanged can read its DesiredSize.
            if (oBreach.PreDocument != null)
            {
                CreateDocumentRuns(oBreach.PreDocument, m_oPre);
                m_oPre.Arrange(new Rect(new System.Windows.Point(), new Size(double.MaxValue, double.MaxValue)));
            } else
            {
                // Dropping the reference tells OnBreachWidthChanged to add no width for the text
                // before the gap.
                m_oPre = null;
            }

            if (oBreach.PostDocument != null)
            {
                CreateDocumentRuns(oBreach.PostDocument, m_oPost);
                m_oPost.Arrange(new Rect(new System.Windows.Point(), new Size(double.MaxValue, double.MaxValue)));
            } else
            {
                // Same as for m_oPre: without post text the width calculation adds nothing for it.
                m_oPost = null;
            }

            // Height is the height of "W" in the breach font plus 7.
            SetBreachHeight(oBreach);
            // the y dimension of the offset that needs to be added to the margins if we want to centre the text
            TextMargins                            = GetTextMargins(oBreach);

            // Each case returns, so the default branch runs only for exercise types other than the
            // three named ones.
            switch (m_oClozeExercise.ClozeExerciseType)
            {
            case ClozeExerciseType.SelectboxExercise:
                // The select box gets five extra units of gap width; the hidden student text box
                // is still created so Text keeps a bound box at index 0.
                SetBreachWidth(oBreach, 5);
                CreateStudentSolutionTextBox();
                m_oComboBox.Opacity                = 1;
                m_oComboBox.Visibility             = Visibility.Visible;
                m_oTextBoxesPanel.Opacity          = 0;
                m_oDragDrop.Opacity                = 0;
                m_oDragDrop.Visibility             = Visibility.Hidden;
                Collection<string> oCollection     = new Collection<string>();
                // Items are the alternatives plus the standard solution in shuffled order; for
                // example alternatives "a" and "b" with standard "c" give three entries in random
                // order.
                oCollection.AddRange(oBreach.Alternatives);
                oCollection.Add(oBreach.StandardSolution);
                m_oComboBox.ItemsSource            = oCollection.RandomizeCollection();
                return;
            // The text panel is transparent and not hit-testable, so mouse input and drops reach
            // the drag-drop area instead.
            case ClozeExerciseType.DragDropExercise:
                SetBreachWidth(oBreach);
                CreateStudentSolutionTextBox();
                m_oComboBox.Opacity                = 0;
                m_oComboBox.Visibility             = Visibility.Hidden;
                m_oTextBoxesPanel.Opacity          = 0;
                m_oTextBoxesPanel.IsHitTestVisible = false;
                m_oDragDrop.Opacity                = 1;
                m_oDragDrop.Visibility             = Visibility.Visible;
                m_oBlinkingStoryboard              = WPFServices.GetStoryboard(this, "OnMouseOverWithDragElement");
                return;
            // Fill mode takes its width from the measured text boxes in
            // CreateTextBoxesForClozeExercise rather than from SetBreachWidth.
            case ClozeExerciseType.ClozeExercise:
                CreateTextBoxesForClozeExercise();
                m_oComboBox.Opacity                = 0;
                m_oComboBox.Visibility             = Visibility.Hidden;
                m_oTextBoxesPanel.Opacity          = 1;
                m_oDragDrop.Opacity                = 0;
                m_oDragDrop.Visibility             = Visibility.Hidden;
                return;
            // No text boxes are created here, so the panel stays empty and IsReadOnly reports
            // true.
            default:
                SetBreachWidth(oBreach);
                m_oComboBox.Opacity                = 0;
                m_oComboBox.Visibility             = Visibility.Hidden;
                m_oTextBoxesPanel.Opacity          = 1;
                m_oDragDrop.Opacity                = 0;
                m_oDragDrop.Visibility             = Visibility.Hidden;
                return;
            }
        }

        #endregion C Tor
          
        /// <summary>
        /// In fill mode only the first panel child is focused, and only if it is a hit-testable
        /// text box; a gap that starts with a presetting TextBlock gets no focus. Drag-drop and
        /// default gaps are not focused at all.
        /// </summary>
        public void SetFocus()
        {
            if (m_oClozeExerciseType == ClozeExerciseType.ClozeExercise)
            {
                if (m_oTextBoxesPanel.Children.Count > 0)
                {
                    TextBoxBase oControl = m_oTextBoxesPanel.Children[0] as TextBoxBase;
                    if (oControl != null && oControl.IsHitTestVisible)
                    {
                        oControl.Focus();
                    }
                }
            }
            else
            if (m_oClozeExerciseType == ClozeExerciseType.SelectboxExercise)
            {
                this.m_oComboBox.Focus();
            }
        }

        private void CreateDocumentRuns(FlowDocument oDocument, TextBlock oTextBlock)
        {
            // Each pass takes the paragraph's last block and first inline instead of indexing by
            // the counter; adding an inline to the TextBlock moves it out of its paragraph, so the
            // first inline is a new one every time. The counters only bound the number of passes.
            for (int iBlock = oDocument.Blocks.Count - 1; iBlock >= 0; iBlock--)
            {
                Paragraph oParagraph = oDocument.Blocks.LastBlock as Paragraph;
                if (oParagraph != null)
                {

                    for (int iInline = oParagraph.Inlines.Count - 1; iInline >= 0; iInline--)
                    {
                        // Inlines are taken from the front and appended, so the TextBlock keeps
                        // their order.
                        Inline oInline = oParagraph.Inlines.FirstInline;
                        if (oInline != null)
                        {
                            // Rebuilds each inline's font family against the document's base URI,
                            // so relative font sources still resolve once the inline sits in the
                            // TextBlock.
                            Uri oBaseUri = oDocument.FontFamily.BaseUri;
                            string strSource = oInline.FontFamily.Source;
                            FontFamily oNewFontFamily = new System.Windows.Media.FontFamily(oBaseUri, strSource);
                            oInline.FontFamily = oNewFontFamily;

                            // Gives each inline its own brush of the same color instead of the one
                            // it had in the document; an inline whose foreground is not a
                            // SolidColorBrush throws here.
                            oInline.Foreground = new SolidColorBrush((oInline.Foreground as SolidColorBrush).Color);
                            oTextBlock.Inlines.Add(oInline);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Breach data for this gap: fonts, solutions, alternatives, text range and the learner's
        /// BreachSolution.
        /// </summary>
        public Breach Breach
        {
            get { return (Breach)GetValue(BreachProperty); }
            set { SetValue(BreachProperty, value); }
        }

        /// <summary>
        /// Text color taken from the breach in the constructor and used to reset the foreground in
        /// HideAnswerState.
        /// </summary>
        public Color ForegroundColor { get; set; }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string Solution
        {
            get { return (string)GetValue(SolutionProperty); }
            set { SetValue(SolutionProperty, value); }
        }

        public double BreachWidth
        {
            get { return (double)GetValue(BreachWidthProperty); }
            set { SetValue(BreachWidthProperty, value); }
        }

        public Thickness TextMargins
        {
            get { return (Thickness)GetValue(TextMarginsProperty); }
            set { SetValue(TextMarginsProperty, value); }
        }

        /// <summary>
        /// The property is registered only on this type, so the sender is always a BreachTextBox.
        /// The callback fires only when the value actually changes.
        /// </summary>
        private static void BreachWidthChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as BreachTextBox).OnBreachWidthChanged((double)e.NewValue);
        }

        /// <summary>
        /// Total width is the gap plus the laid-out text before and after it, plus 22 for select
        /// boxes. For example a gap of 60 with 12 before and 8 after gives 80, or 102 in a select
        /// box exercise.
        /// </summary>
        private void OnBreachWidthChanged(double dNewBreachWidth)
        {
            double dPreDesiredSize = dNewBreachWidth;

            if (m_oPre != null)
            {
                dPreDesiredSize += m_oPre.DesiredSize.Width;
            }
            if (m_oPost != null)
            {
                dPreDesiredSize += m_oPost.DesiredSize.Width;
            }
            if (m_oClozeExerciseType == ClozeExerciseType.SelectboxExercise)
            { 
                dPreDesiredSize += 22; 
            }

            Width = dPreDesiredSize;
        }

        public System.Windows.Media.Brush DropTargetDragMouseOverColor
        {
            get { return (System.Windows.Media.Brush)GetValue(DropTargetDragMouseOverColorProperty); }
            set { SetValue(DropTargetDragMouseOverColorProperty, value); }
        }

        public bool IsDisplayAnswerStateAllowed
        {
            get { return (bool)GetValue(IsDisplayAnswerStateAllowedProperty); }
            set { SetValue(IsDisplayAnswerStateAllowedProperty, value); }
        }

        /// <summary>
        /// Reads the state from the first panel child only; with no children, or a TextBlock first,
        /// it reports true. Setting it also sets the tab stop to the opposite value, and setting
        /// true also disables the combo box and drop area.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                if (m_oTextBoxesPanel.Children.Count > 0)
                {
                    TextBoxBase oTextBox = m_oTextBoxesPanel.Children[0] as TextBoxBase;
                    if (oTextBox != null)
                    {
                        return oTextBox.IsReadOnly;
                    }
                }
                return true;
            }
            set
            {
                SetTextBoxAttributes(value, null, !value);
            }
        }

        /// <summary>
        /// Part of the drop-target contract: the gap itself is never dragged.
        /// </summary>
        public bool IsDragElement { get { return false; } }

        // SetReadOnly = true breaks strict separation between view and model! Use with care.
        public void SetReadOnly()
        {
            // Locks every text box without a tab stop, then shows only the text panel by hiding
            // the solution overlay, combo box and drop area through opacity.
            SetTextBoxAttributes(true, null, false);
            m_oComboBox.IsTabStop = false;
            m_oTextBoxesPanel.ContextMenu = null;
            m_oSolution.Opacity = 0;
            m_oTextBoxesPanel.Opacity = 1;
            m_oComboBox.Opacity = 0;
            m_oDragDrop.Opacity = 0;
        }

        /// <summary>
        /// iIndex must be below the child count, because only emptiness is checked. The method
        /// returns the text of the TextBox or TextBlock at that position, or an empty string when
        /// the panel has no children.
        /// </summary>
        internal string GetTextFromIndex(int iIndex)
        {
            if (m_oTextBoxesPanel.Children.Count > 0)
            {
                TextBox oTextBox = m_oTextBoxesPanel.Children[iIndex] as TextBox;
                TextBlock oTextBlock = m_oTextBoxesPanel.Children[iIndex] as TextBlock;
                if (oTextBox is TextBox)
                {
                    return oTextBox.Text;
                }
                else
                    if (oTextBlock is TextBlock)
                {
                        return oTextBlock.Text;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Used by the select box and drag-drop modes: one box at index 0 covers the whole breach
        /// range and has no converter, so its binding passes Text through unchanged.
        /// </summary>
        private void CreateStudentSolutionTextBox()
        {
            // NEVER CREATE BREACH STRING WITH WHITESPACE!
            UIElement oBreachSolution = CreateTextBox(0, Breach.Range, null);
            m_oTextBoxesPanel.Children.Add(oBreachSolution);
            DockPanel.SetDock(oBreachSolution, Dock.Left);
        }

        private void CreateTextBoxesForClozeExercise()
        {
            // Splits the breach into editable ranges and fixed presettings; the keys give the
            // order in which they appear in the panel.
            ClozeParsingServices.GetPresettingRanges(Breach, out m_oBreaches, out m_oPresettings);

            // With DisplayCharCount every part is split into one-character entries, and the keys
            // are renumbered across both lists.
            if (m_oClozeExercise.DisplayCharCount)
            {
                // split breaches having more than one character
                // sorter neue SortedList für Breaches und Presetting erstellen, so das jeder Breach nur aus einem Zeichen besteht                
                SortedList<int, TextRange> oSplitBreaches = new SortedList<int, TextRange>();
                SortedList<int, TextRange> oSplitPresettings = new SortedList<int, TextRange>();
                // Next free key in the split lists; each SplitBreaches call returns how many
                // entries it added. For example breach "ab" at key 0 and presetting "c" at key 1
                // become breaches {0:a, 1:b} and presetting {2:c}.
                int iIndexCorrection = 0;
                // A pending space survives between calls, so a space at the end of one part is
                // emitted before the next visible character, in whichever list that character goes
                // to.
                TextRange oWhitespace = null;
                // Walks the shared keys in order, so each key must exist in exactly one of the two
                // lists.
                for (int iIndex = 0; iIndex < m_oBreaches.Count + m_oPresettings.Count; iIndex++)
                {
                    TextRange oTextRange;
                    if (m_oBreaches.TryGetValue(iIndex, out oTextRange))
                    {
                        iIndexCorrection += SplitBreaches(iIndexCorrection, oTextRange, ref oSplitBreaches, ref oWhitespace);
                    }
                    else
                    if (m_oPresettings.TryGetValue(iIndex, out oTextRange))
                    {
                        iIndexCorrection += SplitBreaches(iIndexCorrection, oTextRange, ref oSplitPresettings, ref oWhitespace);
                    }
                }
                m_oBreaches = oSplitBreaches;
                m_oPresettings = oSplitPresettings;
            }

            // One converter serves all boxes of this gap; it gets both lists and a reference back
            // to this control.
            ClozeAnswerConverter oClozeAnswerConverter = new ClozeAnswerConverter();
            oClozeAnswerConverter.Breaches = m_oBreaches;
            oClozeAnswerConverter.Presettings = m_oPresettings;
            oClozeAnswerConverter.BreachBox = this;

            // create the TextBoxes / presettings now
            for (int iIndex = 0; iIndex < m_oBreaches.Count + m_oPresettings.Count; iIndex++)
            {
                TextRange oTextRange;
                // create empty textboxes
                UIElement oTextBox = null;
                // A breach key becomes an editable TextBox and a presetting key a read-only
                // TextBlock, so the panel child index equals the key; GetTextFromIndex and
                // CreateClozeExerciseBreachSolutionText rely on this.
                if (m_oBreaches.TryGetValue(iIndex, out oTextRange))
                {
                    oTextBox = CreateTextBox(iIndex, oTextRange, oClozeAnswerConverter);
                } else
                if (m_oPresettings.TryGetValue(iIndex, out oTextRange))
                {
                    oTextBox = CreateTextBlock(iIndex, oTextRange);
                }
                if (oTextBox != null)
                {
                    m_oTextBoxesPanel.Children.Add(oTextBox);
                }
            }
            
            // A gap with a single part is centred; gaps with several parts line up from the left.
            if (m_oBreaches == null || m_oPresettings == null || m_oBreaches.Count + m_oPresettings.Count == 1)
            {
                m_oTextBoxesPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            } else
            {
                m_oTextBoxesPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
            }
            
            // Measuring with unbounded space yields the natural width of all parts. Widths below
            // 15 are raised to 15 and also fixed on the panel: a desired width of 9 becomes 15,
            // while 40 stays 40 with an automatic panel width. Setting BreachWidth also updates
            // the control Width through its change callback.
            m_oTextBoxesPanel.Measure(new Size(double.MaxValue, double.MaxValue));
            if (m_oTextBoxesPanel.DesiredSize.Width < 15)
            {
                m_oSolution.Width  = BreachWidth = m_oTextBoxesPanel.Width = 15;
            } else
            {
                m_oSolution.Width = BreachWidth = m_oTextBoxesPanel.DesiredSize.Width;
            }

            // With a fixed gap width the underline and the last part get automatic width, so the
            // panel stretches and the last part fills the space the layout gives it.
            if (m_oClozeExercise.IsFixedBreachWidth)
            {
                // first line width is resized to location width by measure mechanism
                m_oHorizontalLineBox.Width = double.NaN;

                // displayed solution will get the correct size in next measure phase
                m_oTextBoxesPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                if (m_oTextBoxesPanel.Children.Count > 0)
                {
                    m_oTextBoxesPanel.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
                    FrameworkElement oFrameworkElement = m_oTextBoxesPanel.Children[m_oTextBoxesPanel.Children.Count - 1] as FrameworkElement;
                    if (oFrameworkElement != null)
                    {
                        oFrameworkElement.Width = double.NaN;
                    }
                }
            } else
            {
                // Otherwise the underline is exactly as wide as the solution area.
                m_oHorizontalLineBox.Width = m_oSolution.Width;
            }

            // In one-character mode the single underline is replaced by one short line per part,
            // each as wide as the first part: the "W" width for a text box or 0.9 of it for a
            // presetting block.
            if (m_oClozeExercise.DisplayCharCount)
            {
                // switch off standard solution oneline box when creating the solution
                m_oHorizontalLineBox.Visibility = Visibility.Hidden;
                m_oOneCharOneLinePanel.Visibility = Visibility.Visible;
                // draw lines

                if (m_oTextBoxesPanel.Children.Count > 0)
                {
                    double dLineWidth = (m_oTextBoxesPanel.Children[0] as FrameworkElement).Width;
                    for (int iIndex = 0; iIndex < m_oTextBoxesPanel.Children.Count; iIndex++)
                    {
                        m_oOneCharOneLinePanel.Children.Add(CreateLine(dLineWidth));
                    }
                }
            }
        }

        /// <summary>
        /// Builds one short underline: a styled Control stretched into a 5-unit-high Viewbox of the
        /// given width. Its Background follows this control's Foreground one-way, so answer-state
        /// colors reach it until SetLineColor assigns a brush instead.
        /// </summary>
        private UIElement CreateLine(double dWidth)
        {
            Viewbox oViewbox          = new Viewbox();
            oViewbox.Height           = 5;
            oViewbox.Stretch          = Stretch.Fill;
            oViewbox.Width            = dWidth;

            Control oControl          = new Control();
            oControl.Style            = this.TryFindResource("ChalkLineStyleHorizontal") as Style;
            oControl.Foreground       = null;
            
            Binding oBinding          = new Binding("Foreground");
            oBinding.Source           = this;
            oBinding.Mode             = BindingMode.OneWay;
            oControl.SetBinding(Control.BackgroundProperty, oBinding);
            oViewbox.Child            = oControl;

            return oViewbox;
        }

        /// <summary>
        /// Walks the range one insertion position at a time and adds each visible character as its
        /// own entry, starting at iIndex. It stops at the first "/", so alternatives after a slash
        /// are left out; bracket and brace characters are skipped, and the return value is the
        /// number of entries added.
        /// </summary>
        private int SplitBreaches(int iIndex, TextRange oRange, ref SortedList<int, TextRange> oAfterSplitBreaches, ref TextRange oWhitespace)
        {
            int iSplitCounter = 0;
            TextPointer oStart = oRange.Start;
            for (int iCharIndex = 0; iCharIndex < oRange.Text.Length; iCharIndex++)
            {
                TextPointer oNextInsertionPosition = oStart.GetNextInsertionPosition(LogicalDirection.Forward);
                if (oNextInsertionPosition == null)
                {
                    break;
                }
                TextRange oShortRange = new TextRange(oStart, oNextInsertionPosition);
                // Text after a slash is an alternative and gets no boxes of its own.
                if (oShortRange.Text.Equals("/"))
                {
                    break;
                }

                // After bracket and brace characters are removed they leave an empty string, which
                // counts as neither visible text nor a space and is simply skipped.
                string strCompare = oShortRange.Text.Replace("[", "").Replace("]", "").Replace("{", "").Replace("}", "");
                if (strCompare.Trim().Length > 0)
                {
                    // A space held from before is written first, so "x y" yields three entries: x,
                    // the space and y.
                    if (oWhitespace != null)
                    {
                        oAfterSplitBreaches.Add(iIndex, oWhitespace);
                        oWhitespace = null;
                        ++iIndex;
                        ++iSplitCounter;
                    }
                    oAfterSplitBreaches.Add(iIndex, oShortRange);
                    ++iIndex;
                    ++iSplitCounter;
                } else
                {
                    // Only a single plain space is remembered; several spaces in a row leave just
                    // the last one, and other blanks such as tabs are dropped.
                    if (strCompare.Length == 1)
                    {
                        if (strCompare.Equals(" "))
                        {
                            oWhitespace = oShortRange;
                        }
                    }
                }

                oStart = oNextInsertionPosition;
            }
            return iSplitCounter;
        }

        /// <summary>
        /// Builds the read-only display of a presetting part. Text shows the part without brackets
        /// or braces, while Tag keeps the square brackets and drops only the braces; for example
        /// "{[ab]}" shows "ab" with Tag "[ab]".
        /// </summary>
        private UIElement CreateTextBlock(int iIndex, TextRange oTextRange)
        {
            TextBlock oTextBlock = new TextBlock();
            oTextBlock.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            oTextBlock.TextWrapping = TextWrapping.NoWrap;
            oTextBlock.Opacity = 1;
            oTextBlock.ClipToBounds = true;
            oTextBlock.IsHitTestVisible = true;
            oTextBlock.Cursor = Cursors.IBeam;
            oTextBlock.Padding = new Thickness(0);
            oTextBlock.Background = null;
            oTextBlock.ContextMenu = null;
            oTextBlock.TextAlignment = TextAlignment.Center;
            oTextBlock.Width = double.NaN;

            oTextBlock.FontSize = m_dTextBoxFontSize;
            oTextBlock.FontFamily = m_oTextBoxFontFamily;

            oTextBlock.FontStretch = m_oTextBoxFontStretch;
            oTextBlock.FontStyle = m_oTextBoxFontStyle;
            oTextBlock.FontWeight = m_oTextBoxFontWeight;
            oTextBlock.TextDecorations = m_oTextBoxTextDecorations;

            oTextBlock.Text = oTextRange.Text.Replace("{", "").Replace("}", "").Replace("[", "").Replace("]", "").Trim();
            oTextBlock.Tag = oTextRange.Text.Replace("{", "").Replace("}", "").Trim();

            FormattedText oFormattedText = GeFormattedTextForText(oTextBlock.Text, Breach);
            // Baseline and height come from the presetting text in the breach font; the bottom
            // margin is its OverhangAfter plus 8 minus the font family's Baseline.
            oTextBlock.BaselineOffset = oFormattedText.Baseline;
            oTextBlock.Height = oFormattedText.Height;
            oTextBlock.Margin = new Thickness(0,0, 0, oFormattedText.OverhangAfter + 8 - m_oTextBoxFontFamily.Baseline);

            if (m_oClozeExercise.DisplayCharCount)
            {
                // In one-character mode a presetting is 0.9 times the width of "W".
                oTextBlock.Width = this.GetWidthForText("W", Breach) * 0.9;
            }

            // Foreground follows the control's, so answer-state color changes reach fixed text as
            // well.
            Binding oBinding = new Binding("Foreground");
            oBinding.Source = this;
            oBinding.Mode = BindingMode.Default;
            oTextBlock.SetBinding(Control.ForegroundProperty, oBinding);

            return oTextBlock;
        }

        private UIElement CreateTextBox(int iIndex, TextRange oTextRange, ClozeAnswerConverter oClozeAnswerConverter)
        {

            // The text box Tag is the part's text without brackets or braces, cut at the first
            // slash; for example "[red/rot]" gives "red". CreateClozeExerciseBreachSolutionText
            // later writes this Tag as the solution.
            string strBreachText = oTextRange.Text.Replace("{", "").Replace("}", "").Replace("[", "").Replace("]", "").Trim();
            if (strBreachText.Contains("/"))
            {
                strBreachText = strBreachText.Substring(0, strBreachText.IndexOf("/"));
            }

            TextBox oTextBox = new TextBox();
            oTextBox.MaxLines = 1;
            oTextBox.VerticalAlignment = System.Windows.VerticalAlignment.Bottom;
            oTextBox.TextWrapping = TextWrapping.NoWrap;
            oTextBox.BorderThickness = new Thickness(0);
            oTextBox.Opacity = 1;
            oTextBox.ClipToBounds = true;
            oTextBox.IsHitTestVisible = true;
            oTextBox.Cursor = Cursors.IBeam;
            oTextBox.TabIndex = 50004;
            oTextBox.Padding = new Thickness(0);
            oTextBox.BorderBrush = null;
            oTextBox.Background = null;
            oTextBox.ContextMenu = null;
            
            oTextBox.FontSize = m_dTextBoxFontSize;
            oTextBox.FontFamily = m_oTextBoxFontFamily;
            oTextBox.FontStretch = m_oTextBoxFontStretch;
            oTextBox.FontStyle = m_oTextBoxFontStyle;
            oTextBox.FontWeight = m_oTextBoxFontWeight;
            oTextBox.TextDecorations = m_oTextBoxTextDecorations;
            oTextBox.Tag = strBreachText;

            // A part equal to the standard solution is sized for the widest accepted answer; any
            // other part is 1.15 times its own text width.
            if (strBreachText.Equals(Breach.StandardSolution))
            {
                CalculateAndSetTextBoxWidth(oTextBox, Breach);
            } else
            {
                oTextBox.Width = this.GetWidthForText(strBreachText, Breach) * 1.15;
            }

            // One-character mode allows a single centred character, and the width set above is
            // replaced by the "W" width.
            if (m_oClozeExercise.DisplayCharCount)
            {
                oTextBox.MaxLength = 1;
                oTextBox.TextAlignment = TextAlignment.Center;
                CalculateAndSetTextBoxWidth(oTextBox, Breach);
            } else
            // textbox text is to be centered in case of a single breach
                if (m_oBreaches == null || m_oPresettings == null || m_oBreaches.Count + m_oPresettings.Count == 1)
            {
                oTextBox.TextAlignment = TextAlignment.Center;
            } else
            {
                oTextBox.TextAlignment = TextAlignment.Left;
            }

            oTextBox.TextChanged += new TextChangedEventHandler(m_oTextBox_TextChanged);
            oTextBox.GotFocus += m_oTextBox_GotFocus;
            oTextBox.PreviewKeyUp += oTextBox_PreviewKeyUp;
            oTextBox.PreviewKeyDown += oTextBox_PreviewKeyDown;

            // Only in one-character mode: focusing selects the character so the next key replaces
            // it, and releasing a key moves on to the next box.
            if (m_oClozeExercise.DisplayCharCount)
            {
                oTextBox.KeyUp += oTextBox_KeyUp;
                oTextBox.GotFocus += oTextBox_GotFocus;
            }

            // All boxes share the bottom margin computed by GetTextMargins.
            Binding oMarginBinding              = new Binding("TextMargins");
            oMarginBinding.Source               = this;
            oMarginBinding.Mode                 = BindingMode.OneWay;
            oTextBox.SetBinding(TextBox.MarginProperty, oMarginBinding);

            // Two-way binding to Text, updated on every keystroke. The converter receives this
            // box's key as its parameter, so each box works with its own part of Text; without a
            // converter the box takes the whole Text.
            Binding oBinding                    = new Binding("Text");
            oBinding.Source                     = this;
            oBinding.Converter                  = oClozeAnswerConverter;
            oBinding.ConverterParameter         = iIndex;
            oBinding.Mode                       = BindingMode.TwoWay;
            oBinding.UpdateSourceTrigger        = UpdateSourceTrigger.PropertyChanged;
            
            oTextBox.SetBinding(TextBox.TextProperty, oBinding);

            Binding oBinding2                   = new Binding("Foreground");
            oBinding2.Source                    = this;
            oBinding2.Mode                      = BindingMode.Default;
            oTextBox.SetBinding(Control.ForegroundProperty, oBinding2);

            return oTextBox;
        }

        /// <summary>
        /// Drag-drop and select box gaps get an automatic width. One-character mode uses the width
        /// of "W". Otherwise the widest of the standard solution and all non-empty alternatives is
        /// taken and multiplied by 1.15; for example widths 40 and 50 give 57.5. Alternatives must
        /// not be null, because they are enumerated without a check.
        /// </summary>
        private void CalculateAndSetTextBoxWidth(TextBox oTextBox, Breach oBreach)
        {
            if (m_oClozeExerciseType == ClozeExerciseType.DragDropExercise || m_oClozeExerciseType == ClozeExerciseType.SelectboxExercise)
            {
                // when width line does not recalculate directly, do not show line
                oTextBox.Width = double.NaN;
                return;
            }

            if (m_oClozeExercise.DisplayCharCount)
            {
                // fixed width for textbox
                oTextBox.Width = this.GetWidthForText("W", Breach) * 1;
                return;
            } else
            {
                double dTextBoxWidth = 0;
                if (oBreach.StandardSolution != null)
                {
                    dTextBoxWidth = GetWidthForText(oBreach.StandardSolution, oBreach) * 1.15;
                }
                double dCurrent;
                foreach (string strBreachSolution in oBreach.Alternatives)
                {
                    if (!string.IsNullOrEmpty(strBreachSolution))
                    {
                        dCurrent = GetWidthForText(strBreachSolution, oBreach) * 1.15;
                        if (dCurrent > dTextBoxWidth)
                        {
                            dTextBoxWidth = dCurrent;
                        }
                    }
                }

                oTextBox.Width = dTextBoxWidth;
            }
        }

        /// <summary>
        /// Width is assigned first and BreachWidth second; the BreachWidth change callback then
        /// replaces Width with the gap plus the text around it. For example a widest answer of 50
        /// plus an append of 5 gives a gap width of 55 before that is added.
        /// </summary>
        public void SetBreachWidth(Breach oBreach, double dOptionalWidthAppend = 0)
        {
            BreachWidth = Width = GetBreachWidth(oBreach) + dOptionalWidthAppend;
        }

        /// <summary>
        /// This overload sets only Width, so BreachWidth and its callback are untouched. A fixed
        /// width is iWidth times the width of "O"; for example an "O" 10 wide and iWidth 6 give 60.
        /// </summary>
        public void SetBreachWidth(Breach oBreach, bool bIsFixedWidth, int iWidth)
        {
            if (bIsFixedWidth == false)
            {
                Width = GetBreachWidth(oBreach);
            } else
            {
                Width = GetWidthForText("O", oBreach) * iWidth;
            }
        }

        private void SetBreachHeight(Breach oBreach)
        {
            Height = GetBreachHeight(oBreach);
        }

        /// <summary>
        /// With MaxLength 1, a box that already holds a character would block typing; selecting it
        /// all lets the next key replace it.
        /// </summary>
        private void oTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox oTextBox=sender as TextBox;
            oTextBox.SelectAll();
        }

        /// <summary>
        /// Every key-down records its box for the KeyUp advance. Backspace with the caret at the
        /// start moves focus to the previous element and puts the caret at the end of the box that
        /// receives focus; the event is not marked handled.
        /// </summary>
        private void oTextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            TextBox oTextBox = sender as TextBox;
            m_oKeyDownTextBox = oTextBox;
            switch (e.Key)
            {
                case Key.Back:
                    if (oTextBox.CaretIndex == 0)
                    {
                        DependencyObject oDepObj = this.GetParent(typeof(ClozeDocumentViewer));
                        oTextBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                        IInputElement oElt = FocusManager.GetFocusedElement(oDepObj);
                        if (oElt != null && oElt is TextBox)
                        {
                            TextBox oTextBoxFocus = oElt as TextBox;
                            oTextBoxFocus.Select(oTextBoxFocus.Text.Length, 0);
                        }
                    }
                    break;
            }

        }

        private void oTextBox_KeyUp(object sender, KeyEventArgs e)
        {
            TextBox oTextBox = sender as TextBox;
            // This handler is attached only in char-count mode: a key release that leaves a
            // character in the box it went down in moves on to the next one. The release of a key
            // that went down elsewhere, such as Shift or a backspace that moved here, stays.
            bool bKeyWentDownHere = oTextBox == m_oKeyDownTextBox;
            // Cleared on every release, so one key press moves focus forward at most once.
            m_oKeyDownTextBox = null;
            if (oTextBox != null && bKeyWentDownHere && oTextBox.Text.Length > 0)
            {
                DependencyObject oDepObj = this.GetParent(typeof(ClozeDocumentViewer));
                oTextBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                e.Handled = true;
            }            
        }

        /// <summary>
        /// Runs on key release: Return always moves to the next element and Right does so only at
        /// the end of the text, with the caret at the start of the new box. Left at position 0
        /// moves back with the caret at the end. Handled stops further processing only when focus
        /// moved.
        /// </summary>
        private void oTextBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            TextBox oTextBox = sender as TextBox;
            switch (e.Key)
            {
                case Key.Return:
                case Key.Right:
                    if (oTextBox.CaretIndex == oTextBox.Text.Length
                        || e.Key == Key.Return)
                    {
                        DependencyObject oDepObj = this.GetParent(typeof(ClozeDocumentViewer));
                        oTextBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                        IInputElement oElt = FocusManager.GetFocusedElement(oDepObj);
                        if (oElt != null && oElt is TextBox)
                        {
                            (oElt as TextBox).Select(0, 0);
                        }
                        e.Handled = true;
                    }
                    break;
                case Key.Left:
                    if (oTextBox.CaretIndex == 0)
                    {
                        DependencyObject oDepObj = this.GetParent(typeof(ClozeDocumentViewer));
                        oTextBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                        IInputElement oElt = FocusManager.GetFocusedElement(oDepObj);
                        if (oElt != null && oElt is TextBox)
                        {
                            TextBox oTextBoxFocus = oElt as TextBox;
                            oTextBoxFocus.Select(oTextBoxFocus.Text.Length, 0);
                        }
                        e.Handled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// The solution overlay appears only if no graded state has been recorded. Fill mode writes
        /// the solution string into Text and empties Solution; the other modes show the standard
        /// solution in Solution and empty Text.
        /// </summary>
        public void ShowSampleSolutions()
        {
            SetReadOnly();
            if (m_eAnswerStatus == AnswerState.None)
            {
                m_oSolution.Opacity = 1;
            }
            if (m_oClozeExerciseType == ClozeExerciseType.ClozeExercise)
            {
                this.Text = CreateClozeExerciseBreachSolutionText();
                this.Solution = string.Empty;
            } else
            {
                this.Solution = this.Breach.StandardSolution;
                this.Text = string.Empty;
            }
        }

        /// <summary>
        /// Writing Text updates the bound boxes with the stored student text, or clears them when
        /// no BreachSolution exists.
        /// </summary>
        public void ShowStudentSolution()
        {
            if (Breach.BreachSolution != null)
            {
                this.Text = Breach.BreachSolution.StudentText;
            } else
            {
                this.Text = string.Empty;
            }
        }


        /// <summary>
        /// Null arguments leave that setting unchanged. Read-only true also locks and hides the
        /// combo box and disables the drop area, while false re-enables only the text boxes.
        /// </summary>
        private void SetTextBoxAttributes(bool? bIsReadOnly, Cursor oCursor, bool? bIsTabStop)
        {
            foreach (UIElement oUIElement in m_oTextBoxesPanel.Children)
            {
                TextBoxBase oTextBox = oUIElement as TextBoxBase;
                if (oTextBox != null)
                {
                    if (bIsReadOnly.HasValue)
                    {
                        oTextBox.IsReadOnly = bIsReadOnly.Value;
                    }
                    if (bIsTabStop.HasValue)
                    {
                        oTextBox.IsTabStop = bIsTabStop.Value;
                    }
                    if (oCursor != null)
                    {
                        oTextBox.Cursor = oCursor;
                    }
                }
            }

            if (bIsReadOnly.HasValue && bIsReadOnly.Value)
            {
                m_oComboBox.IsReadOnly = true;
                m_oComboBox.IsHitTestVisible = false;
                m_oDragDrop.IsHitTestVisible = false;
                m_oComboBox.Visibility = Visibility.Hidden;
                m_oComboBox.ContextMenu = null;
                m_oTextBoxesPanel.ContextMenu = null;
            }
        }

        /// <summary>
        /// Locks the boxes with an arrow cursor and no tab stop, plays the solution storyboard, and
        /// resets the foreground to the color stored in the constructor.
        /// </summary>
        public void HideAnswerState()
        {
            SetTextBoxAttributes(bIsReadOnly: true, oCursor: Cursors.Arrow, bIsTabStop: false);
            WPFServices.PlayStoryboard(this, "OnDisplaySolutions");
            this.userControl.Foreground = new SolidColorBrush(this.ForegroundColor);
        }

        public void DisplayAnswerState()
        {
            // Computed before the state is updated, so it is true only when the previous call left
            // None and short storyboards are off; in that case the storyboards go to
            // SerialStoryboardPlayer instead of starting at once.
            bool bAnswerStatusUndefined = (m_eAnswerStatus == AnswerState.None) && !m_bDisplayShortStoryboards;
            
            if (Breach.BreachSolution != null)
            {
                m_eAnswerStatus = Breach.BreachSolution.AnswerState;
            } else 
            {
                // A gap without a BreachSolution counts as not answered.
                m_eAnswerStatus = AnswerState.NotAnswered;
            }
            
            SetTextBoxAttributes(bIsReadOnly: true, oCursor: Cursors.Arrow, bIsTabStop: false);

            // Boxes are locked before the student text is written back into them.
            ShowStudentSolution();

            if (IsDisplayAnswerStateAllowed)
            {
                String strToolTipText = string.Empty;
                switch (m_eAnswerStatus)
                {
                    case AnswerState.None:
                        WPFServices.PlayStoryboard(this, "OnUndefinedState");
                        break;
                    case AnswerState.Correct:
                        if (bAnswerStatusUndefined)
                        {
                            SerialStoryboardPlayer.Instance.AddStoryboard(this, "OnCorrectAnswer", null);
                        }
                        else
                        {
                            WPFServices.PlayStoryboard(this, "OnCorrectAnswer");
                        }


                        // The correct-answer tooltip is extended with the trimmed Information text
                        // on a new line when it has any content.
                        strToolTipText = s_strCorrectTooltip;
                        if (Breach.BreachSolution.Information != null && !string.IsNullOrEmpty(Breach.BreachSolution.Information.Trim()))
                        {
                            strToolTipText = strToolTipText + Environment.NewLine + Breach.BreachSolution.Information.Trim();
                        }
                        break;
                    case AnswerState.Wrong:
                    case AnswerState.NotAnswered:
                        if (bAnswerStatusUndefined)
                        {
                            SerialStoryboardPlayer.Instance.AddStoryboard(this, "OnWrongAnswer", null);
                        }
                        else
                        {
                            WPFServices.PlayStoryboard(this, "OnWrongAnswer");
                        }
                        // Wrong or unanswered gaps show the recorded mistakes; without a
                        // BreachSolution the not-answered text is formatted with the standard
                        // solution as its first argument.
                        if (Breach.BreachSolution != null)
                        {
                            strToolTipText = Breach.BreachSolution.Mistakes;
                        }
                        else
                            if (s_strNotAnsweredTooltip != null)
                        {
                            strToolTipText = String.Format(s_strNotAnsweredTooltip, Breach.StandardSolution);
                        }
                        break;
                    case AnswerState.HelpDisplayed:
                        if (bAnswerStatusUndefined)
                        {
                            SerialStoryboardPlayer.Instance.AddStoryboard(this, "OnUserDisplaySolutions", null);
                        }
                        else
                        {
                            WPFServices.PlayStoryboard(this, "OnUserDisplaySolutions");
                        }
                        strToolTipText = s_strHelpDisplayedTooltip;
                        break;
                    default:
                        log.Warn("Unbekannter AnswerStatus:" + Breach.BreachSolution.AnswerState);
                        break;
                }

                // An empty or null text removes any earlier tooltip.
                if (string.IsNullOrEmpty(strToolTipText))
                {
                    this.ToolTip = null;
                }
                else
                {
                    ToolTip oToolTip = new ToolTip();
                    // Trailing line breaks are removed so the tooltip ends without an empty line.
                    oToolTip.Content = new TextBlock() { Text = strToolTipText.TrimEnd('\r', '\n') };

                    // Sets TextBlock.LineHeight to NaN, which TextBlock treats as automatic line
                    // height.
                    PropertyInfo property = oToolTip.Content.GetType().GetProperty("LineHeight");
                    if (property != null)
                    {
                        property.GetSetMethod().Invoke(oToolTip.Content, new object[] { double.NaN });
                    }

                    this.ToolTip = oToolTip;
                }
            }
        }

        /// <summary>
        /// Assigning a brush replaces the Foreground binding that CreateLine set on each short
        /// line, so later color changes no longer reach those lines.
        /// </summary>
        public void SetLineColor(SolidColorBrush solidColorBrush)
        {
            m_oHorizontalLine.Background = solidColorBrush;
            foreach (UIElement oUIElement in m_oOneCharOneLinePanel.Children)
            {
                Viewbox oViewbox = oUIElement as Viewbox;
                if (oViewbox != null)
                {
                    Control oControl = oViewbox.Child as Control;
                    if (oControl != null)
                    {
                        oControl.Background = solidColorBrush;
                    }
                }
            }
        }

        /// <summary>
        /// Scrolls the surrounding view so the focused box becomes visible.
        /// </summary>
        void m_oTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            BringIntoView();
        }

        /// <summary>
        /// A gap holds one dropped element: any current one is sent back to the drag panel first,
        /// so passing null only clears the old element. The index and student text are recorded
        /// only while the exercise solution is New, and the drop area takes the element's current
        /// size.
        /// </summary>
        public void AddAnswer(BreachDropElementControl oBreachDropElementControl)
        {
            if (m_oDropTarget.Content != null)
            {
                (m_oDropTarget.Content as BreachDropElementControl).BackToDragpanel();
            }

            if (oBreachDropElementControl != null)
            {
                ClozeStudentSolution oClozeSolution = oBreachDropElementControl.DragExercise.ExerciseAnswer as ClozeStudentSolution;
                if (oClozeSolution != null && oClozeSolution.ProcessingStatus == StudentExerciseSolution.Status.New)
                {
                    oClozeSolution.SetIndexForAnswer(oBreachDropElementControl.BreachSolution, m_iBreachIndex);

                    // This is a hack to synchronize the Breach student data with the newly created ClozeStudentSolution.
                    // Breach.BreachSolution is the old BreachSolution, which gets replaced by oClozeSolution.SetIndexForAnswer.
                    // Take special care of this on changes !

                    Breach.BreachSolution.StudentText = oBreachDropElementControl.BreachSolution.SolutionText;
                }

                m_oDropTarget.Content = oBreachDropElementControl;

                m_oDropTarget.Width = oBreachDropElementControl.ActualWidth;
                m_oDropTarget.Height = oBreachDropElementControl.ActualHeight;
            }
        }

        /// <summary>
        /// Restores the element's stored drop-element size. Breach.BreachSolution must not be null,
        /// and the index is reset to -1 only while the answer state is None.
        /// </summary>
        public void RemoveAnswer(BreachDropElementControl oBreachDropElementControl)
        {
            m_oDropTarget.Content = null;

            oBreachDropElementControl.Height = oBreachDropElementControl.DropelementHeigth;
            oBreachDropElementControl.Width = oBreachDropElementControl.DropelementWidth;

            ClozeStudentSolution oClozeSolution = oBreachDropElementControl.DragExercise.ExerciseAnswer as ClozeStudentSolution;
            // NOTE: Don't set index when help has been displayed (HELP_DISPLAYED). Otherwise the original index is lost (set to -1)
            // when the help was pressed and the exercise was saved!
            if (oClozeSolution != null && Breach.BreachSolution.AnswerState == AnswerState.None)
            {
                oClozeSolution.SetIndexForAnswer(Breach.BreachSolution, -1);
                // This is a hack to synchronize the Breach student data with the newly created ClozeStudentSolution.
                // Breach.BreachSolution is the old BreachSolution, which gets replaced by oClozeSolution.SetIndexForAnswer.

                // Without this line the student cannot remove an answer with AnswerState undefined
                // Take special care of this on changes !
                Breach.BreachSolution.StudentText = string.Empty;
            }
        }

        /// <summary>
        /// Only edits that arrive as a single change are handled. The quotation check may rewrite
        /// the box, and the guard keeps that rewrite from re-entering; the full Text then becomes
        /// the student text while the answer is ungraded.
        /// </summary>
        private void m_oTextBox_TextChanged(object sender, TextChangedEventArgs e) 
        {
            if (m_bHandleTextChanged)
            {
                TextBox oTextBox = sender as TextBox;
                if (oTextBox != null && e.Changes.Count == 1)
                {
                    IEnumerator<TextChange> oEnumerator = e.Changes.GetEnumerator();
                    oEnumerator.MoveNext();
                    if (oEnumerator.Current != null)
                    {
                        m_bHandleTextChanged = false;
                        FlowDocumentServices.CheckQuotationReplace(oTextBox, m_strBreachPrefix);
                        if (Breach.BreachSolution != null && Breach.BreachSolution.AnswerState == AnswerState.None)
                        {
                            Breach.BreachSolution.StudentText = Text;
                        }
                        m_bHandleTextChanged = true;
                    }
                }
            }
        }

        /// <summary>
        /// While ungraded, the chosen item becomes both Text and the stored student text.
        /// </summary>
        private void m_oComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Breach.BreachSolution != null && Breach.BreachSolution.AnswerState == AnswerState.None)
            {
                Text = Breach.BreachSolution.StudentText = this.m_oComboBox.SelectedValue.ToString();
            }
        }

        /// <summary>
        /// After help is used, focus moves from the main window's focused text box to the next
        /// element.
        /// </summary>
        private void DisplaySolution_Click(object sender, RoutedEventArgs e)
        {
            //Hilfe benutzt, deshalb keine richtigen Aufspielung mehr
            UsingHelp();
            TextBox oTextBox = FocusManager.GetFocusedElement(Application.Current.MainWindow) as TextBox;
            if(oTextBox is TextBox)
            {
                oTextBox.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        /// <summary>
        /// Help marks only an ungraded answer as HelpDisplayed; a graded answer keeps its state and
        /// just shows the solution. In fill mode the generated solution string also becomes the
        /// student text.
        /// </summary>
        private void UsingHelp()
        {
            // Nur wenn AnswerState UNDEFINED ist wird der answerState geändert. Wenn die Antwort schon richtig oder falsch ist, wird nur die Lösung angezeigt
            if (Breach != null && Breach.BreachSolution != null && Breach.BreachSolution.AnswerState == AnswerState.None) Breach.BreachSolution.AnswerState = AnswerState.HelpDisplayed;
            if (m_oClozeExerciseType == ClozeExerciseType.ClozeExercise)
            {
                Text = CreateClozeExerciseBreachSolutionText();
            }
            else
            {
                // Non-fill breaches take the text from BreachSolution, so a null BreachSolution
                // throws here.
                Solution = Breach.BreachSolution.SolutionText;
            }
            if (Breach.BreachSolution != null) Breach.BreachSolution.StudentText = Text;
            SetReadOnly();
        }

        //Programmatical SolutionCreation for exercises of type 'Fill'
        private string CreateClozeExerciseBreachSolutionText()
        {
            // Writes each text box as "[key]" plus its Tag and each presetting as "{#[key]" plus
            // its Tag and "#}". For example a box with Tag "red" at key 0 and a block with Tag "x"
            // at key 1 give "[0]red{#[1]x#}". Only fill mode calls this, where both lists exist
            // and child positions match the keys.
            StringBuilder oStringBuilder = new StringBuilder();
            // because the set of indexes use the same index values only index values used in the loop
            // therefore count presettings and both lists together
            for (int iIndex = 0; iIndex < m_oBreaches.Count + m_oPresettings.Count; iIndex++)
            {
                TextBox oTextBox = m_oTextBoxesPanel.Children[iIndex] as TextBox;
                TextBlock oTextBlock = m_oTextBoxesPanel.Children[iIndex] as TextBlock;
                if (oTextBox is TextBox)
                {
                    oStringBuilder.Append("[" + iIndex + "]" + oTextBox.Tag);
                } else
                    if (oTextBlock is TextBlock)
                {
					oStringBuilder.Append("{#[" + iIndex + "]" + oTextBlock.Tag + "#}");
                }
            }
            return oStringBuilder.ToString();
        }

        /// <summary>
        /// Only drag-drop gaps have a storyboard; for other gaps both blinking methods do nothing.
        /// </summary>
        public void ActivateDropBoxMouseOverBlinking()
        {
            if (m_oBlinkingStoryboard != null)
            {
                m_oBlinkingStoryboard.Begin();
            }
        }

        public void DeactivateDropBoxMouseOverBlinking()
        {
            if (m_oBlinkingStoryboard != null)
            {
                m_oBlinkingStoryboard.Stop();
            }
        }

        /// <summary>
        /// Drops are accepted only while an ungraded BreachSolution exists.
        /// </summary>
        public bool IsDragAllowed
        {
            get
            {
                return Breach.BreachSolution != null && Breach.BreachSolution.AnswerState == AnswerState.None;
            }
        }

        /// <summary>
        /// Both measurements use the same font settings, so the margin is the baseline of "W" minus
        /// its line height plus 7; for example a baseline of 14.5 and a height of 18.6 give a
        /// bottom margin of 2.9.
        /// </summary>
        private Thickness GetTextMargins(Breach oBreach)
        {
            string strMistakenText = "W";
            double dMaxCHeight = this.GetHeightForText(strMistakenText, oBreach);

            FormattedText oFormattedText = new FormattedText(strMistakenText,
                                                              CultureInfo.InstalledUICulture,
                                                              FlowDirection.LeftToRight,
                                                              new Typeface(oBreach.FontFamily, oBreach.FontStyle, oBreach.FontWeight, oBreach.FontStretch),
                                                              oBreach.FontSize, oBreach.Foreground);

            double dBottomBearing = oFormattedText.Baseline - dMaxCHeight + 7;
            return new Thickness(0, 0, 0, dBottomBearing);
        }


        #region Hilfsmethoden


        /// <summary>
        /// Gets the maximum width of a breach calculated from its standard solution and alternatives
        /// </summary>
        /// <param name="oBreach">Breach</param>
        /// <returns></returns>
        private double GetBreachWidth(Breach oBreach)
        {
            // Widest of the standard solution and all non-empty alternatives, each multiplied by
            // 1.15. For example widths 40 and 50 give 57.5; with no standard solution and no
            // usable alternative the result is 0.
            double dWidth = 0;
            if (oBreach.StandardSolution != null)
            {
                dWidth = GetWidthForText(oBreach.StandardSolution, oBreach) * 1.15;
            }
            double current;
            foreach (string strBreachSolution in oBreach.Alternatives)
            {
                if (!string.IsNullOrEmpty(strBreachSolution))
                {
                    current = GetWidthForText(strBreachSolution, oBreach) * 1.15;
                    if (current > dWidth)
                    {
                        dWidth = current;
                    }
                }
            }

            return dWidth;
        }

        /// <summary>
        /// Sums the widths of single insertion-position slices, each measured in its own font
        /// settings, until the range end or the document end is reached.
        /// </summary>
        private double GetTextRangeWidth(TextRange oTextRange)
        {
            // add the widths of all single characters as foratted well enough to get the correct width
            TextPointer lastPointer = oTextRange.Start;
            TextPointer thisPointer;
            double dWholeStudentSolutionWidth = 0;
            
            do
             {
                thisPointer = lastPointer;
                lastPointer = thisPointer.GetNextInsertionPosition(LogicalDirection.Forward);
            if (lastPointer != null)
            {
                TextRange oShortTextRange = new TextRange(thisPointer, lastPointer);
                FormattedText oFormattedBreachText = new FormattedText(oShortTextRange.Text,
                                                                        CultureInfo.InstalledUICulture,
                                                                        FlowDirection.LeftToRight,
                                                                        new Typeface(oShortTextRange.GetPropertyValue(TextElement.FontFamilyProperty) as System.Windows.Media.FontFamily,
                                                                                    (FontStyle)oShortTextRange.GetPropertyValue(TextElement.FontStyleProperty),
                                                                                    (FontWeight)oShortTextRange.GetPropertyValue(TextElement.FontWeightProperty),
                                                                                    (FontStretch)oShortTextRange.GetPropertyValue(TextElement.FontStretchProperty)),
                                                                        (double)oShortTextRange.GetPropertyValue(TextElement.FontSizeProperty),
                                                                        Brushes.Black)
                {
                    MaxLineCount = 1
                };
                    dWholeStudentSolutionWidth += oFormattedBreachText.Width;
            }
        } while (lastPointer != null && (lastPointer.CompareTo(oTextRange.End) < 0));

            return dWholeStudentSolutionWidth;
        }


        private double GetBreachHeight(Breach oBreach)
        {
            // Height of "W" in the breach font plus 7.
            return GetHeightForText("W", oBreach) + 7; // TextBox does not use default BorderThickness 
        }

        /// <summary>
        /// Trailing spaces count towards the width because WidthIncludingTrailingWhitespace is
        /// used.
        /// </summary>
        private double GetWidthForText(string strText, Breach oBreach)
        {
            FormattedText oFormattedBreachText = new FormattedText(strText,
                                                                     CultureInfo.InstalledUICulture,
                                                                     FlowDirection.LeftToRight,
                                                                     new Typeface(oBreach.FontFamily, oBreach.FontStyle, oBreach.FontWeight, oBreach.FontStretch),
                                                                     oBreach.FontSize, oBreach.Foreground);

            return oFormattedBreachText.WidthIncludingTrailingWhitespace;
        }

        private double GetHeightForText(string strText, Breach oBreach)
        {
            FormattedText oFormattedBreachText = new FormattedText(strText,
                                                                     CultureInfo.InstalledUICulture,
                                                                     FlowDirection.LeftToRight,
                                                                     new Typeface(oBreach.FontFamily, oBreach.FontStyle, oBreach.FontWeight, oBreach.FontStretch),
                                                                     oBreach.FontSize, oBreach.Foreground);
            return oFormattedBreachText.Height;
        }

        /// <summary>
        /// Returns the whole formatted text so callers can read its baseline, height and overhang
        /// in one measurement.
        /// </summary>
        private FormattedText GeFormattedTextForText(string strText, Breach oBreach)
        {
            FormattedText oFormattedBreachText = new FormattedText(strText,
                                                                     CultureInfo.InstalledUICulture,
                                                                     FlowDirection.LeftToRight,
                                                                     new Typeface(oBreach.FontFamily, oBreach.FontStyle, oBreach.FontWeight, oBreach.FontStretch),
                                                                     oBreach.FontSize, oBreach.Foreground);
            return oFormattedBreachText;
        }


        #endregion
    }
}
