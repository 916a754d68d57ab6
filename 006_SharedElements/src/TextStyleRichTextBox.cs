/*
 * Wraps a WPF RichTextBox so that the formatting of the current selection is exposed as one shared
 * TextStyle object that bindings can read and write. Reading TextStyle fills that object from the
 * selection. Writing TextStyle, or changing one of its properties, applies the style back to the
 * selection or the whole document, including paragraph line spacing and re-rendered formula
 * images. Text edits restart a one-second one-shot timer, so the bubbling DelayedTextChanged event
 * fires only after typing pauses. A style change raises that event at once. Paste accepts plain
 * text only. Formulas are inserted as MathML-backed bitmaps tinted to the text colour.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using SharedElements.Converter;
using System.Windows;
using System.Windows.Documents;
using System.Diagnostics.CodeAnalysis;
using log4net.Config;
using System.Timers;
using TransferFormat.EmbeddedBitmap;
using System.Windows.Input;
using System.Reflection;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using SharedElements.Properties;
using System.Runtime.InteropServices;

namespace SharedElements
{
    /// <summary>
    /// to encapsulate the text style of the TextStyleRichTextBox
    /// </summary>
    public class TextStyleRichTextBox : RichTextBox, ITextStyleable, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Used by GetCurrentForeground and GetCurrentFontSize to log an error when neither the
        /// style nor the adjacent element supplies a value.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The one TextStyle instance the getter returns every time. The getter refills it from the
        /// selection, the setter copies into it, and its PropertyChanged subscription drives
        /// applying changes back to the document.
        /// </summary>
        private TextStyle m_oTextStyleForDatabinding = null;
        #region properties from INotifyPropertyChanged

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private delegate void RaiseDelayedTextChangedEventDelegate();

        /// <summary>
        /// Bubbling event registered in the static constructor. It is raised by the timer one
        /// second after the last text edit, or at once when a style property changes.
        /// </summary>
        public static readonly RoutedEvent DelayedTextChangedEvent;

        public event RoutedEventHandler DelayedTextChanged
        {
            add { AddHandler(DelayedTextChangedEvent, value); }
            remove { RemoveHandler(DelayedTextChangedEvent, value); }
        }

        private void RaiseDelayedTextChangedEvent()
        {
            RoutedEventArgs e = new RoutedEventArgs(DelayedTextChangedEvent);
            RaiseEvent(e); // Raise the event which will bubble up through elements
        }

        /// <summary>
        /// A System.Timers.Timer without a SynchronizingObject raises Elapsed on a thread-pool
        /// thread. Dispatcher.Invoke marshals the raise onto the UI thread that owns the control.
        /// </summary>
        void oDelayedTextChangedTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Dispatcher.Invoke(new RaiseDelayedTextChangedEventDelegate(RaiseDelayedTextChangedEvent));
        }

        /// <summary>
        /// Raised by the TextStyle setter after a style has been applied to the text.
        /// </summary>
        public static readonly RoutedEvent TextFormatChangedEvent;

        public event RoutedEventHandler TextFormatChanged
        {
            add { AddHandler(TextFormatChangedEvent, value); }
            remove { RemoveHandler(TextFormatChangedEvent, value); }
        }

        private void RaiseTextFormatChangedEvent()
        {
            RoutedEventArgs e = new RoutedEventArgs(TextFormatChangedEvent);
            RaiseEvent(e); // Raise the event which will bubble up through elements
        }
        #endregion properties from INotifyPropertyChanged

        /// <summary>
        /// When set to false, OnSelectionChanged still recolours the background but skips the base
        /// handler and the TextStyle notification.
        /// </summary>
        public bool m_bCanSelectionChangeEventFire = true;
        private bool m_bAllowUnderline = true;
        private bool m_bAllowColor = true;
        private bool m_bAllowBaselineAlignment = true;

        static TextStyleRichTextBox()
        {
           
            DelayedTextChangedEvent = EventManager.RegisterRoutedEvent("DelayedTextChanged", RoutingStrategy.Bubble,
                                                                           typeof(RoutedEventHandler), typeof(TextStyleRichTextBox));
            TextFormatChangedEvent = EventManager.RegisterRoutedEvent("TextFormatChanged", RoutingStrategy.Bubble,
                                                                          typeof(RoutedEventHandler), typeof(TextStyleRichTextBox));
            IsMathEquationSupportedProperty = DependencyProperty.Register("IsMathEquationSupported", typeof(bool), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(true));
            // This static flag is shared by all instances. When it is false, OnTextChanged stops
            // the timer without restarting it, so typing never produces DelayedTextChanged.
            IsRaiseDelayedTextChangedEnabled = true;
        }

        /// <summary>
        /// Re-entrancy guard. It is true while the TextStyle getter fills the style and while
        /// SetTextStyleInSelection applies it, so oTextStyle_PropertyChanged does not feed those
        /// writes back into the setter.
        /// </summary>
        bool m_bIsHandlingTextChange = false;

        /// <summary>
        /// The timer runs for 1000 ms and is one-shot (AutoReset is false). OnTextChanged stops and
        /// restarts it on every edit. For example, three keystrokes 300 ms apart produce a single
        /// event about one second after the third keystroke.
        /// </summary>
        private Timer m_oDelayedTextChangedTimer = new Timer(1000);

        /// <summary>
        /// FindResource throws if "ToolbarColor" or "LiftMenuItemStyle" cannot be found, so these
        /// resources must be reachable from the control when it is constructed.
        /// </summary>
        public TextStyleRichTextBox()
            : base()
        {
            this.Padding = new Thickness(1);
            this.m_oTextStyleForDatabinding = new TextStyle();
            this.m_oTextStyleForDatabinding.TextFontName = "Arial";
            this.FontFamily =  m_oTextStyleForDatabinding.FontFamily;
            // Style edits made by bound controls reach the document through this subscription;
            // Dispose removes it.
            this.m_oTextStyleForDatabinding.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(oTextStyle_PropertyChanged);
            m_oDelayedTextChangedTimer.Elapsed += new ElapsedEventHandler(oDelayedTextChangedTimer_Elapsed);
            m_oDelayedTextChangedTimer.AutoReset = false;

            // Every paste goes through OnPaste, which cancels the built-in command.
            DataObject.AddPastingHandler(this, OnPaste);
            this.AllowDrop = false;
            this.AcceptsReturn = true;
            this.AcceptsTab = true;
            ContextMenu oContextMenu = new ContextMenu();
            oContextMenu.Background = this.FindResource("ToolbarColor") as Brush;

            MenuItem oCutMenuItem = new MenuItem()
            {
                Header = Properties.Resources.MenuItemCut,
                Style = this.FindResource("LiftMenuItemStyle") as Style,
                Command = ApplicationCommands.Cut
            };
            MenuItem oCopyMenuItem = new MenuItem()
            {
                Header = Properties.Resources.MenuItemCopy,
                Style = this.FindResource("LiftMenuItemStyle") as Style,
                Command = ApplicationCommands.Copy
            };
            MenuItem oPasteMenuItem = new MenuItem()
            {
                Header = Properties.Resources.MenuItemPaste,
                Style = this.FindResource("LiftMenuItemStyle") as Style,
                Command = ApplicationCommands.Paste
            };
            oContextMenu.Items.Add(oCutMenuItem);
            oContextMenu.Items.Add(oCopyMenuItem);
            oContextMenu.Items.Add(oPasteMenuItem);

            MenuItem oAddEquationMenuItem = new MenuItem()
            {
                Header = Properties.Resources.MenuItemAddEquation,
                Style = this.FindResource("LiftMenuItemStyle") as Style,
                Command = LiftApplicationCommands.MathEquation
            };
            oContextMenu.Items.Add(new Separator());
            oContextMenu.Items.Add(oAddEquationMenuItem);
            this.ContextMenu = oContextMenu;
            // The built-in undo stack is off. OnPreviewKeyDown sends Ctrl+Z and Ctrl+Y to custom
            // commands instead.
            this.IsUndoEnabled = false;
        }

        /// <summary>
        /// Only plain string data is inserted; the command is cancelled in both branches, so the
        /// built-in paste never runs. Data without a string format, such as images or files, is
        /// dropped silently.
        /// </summary>
        void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            string[] aFormats = e.DataObject.GetFormats();
            
            if (aFormats.Contains(DataFormats.StringFormat))
            {
                TextSelection oTextSelection = Selection;
                // Replacing the selection text discards the source formatting. The next call gives
                // the pasted text the box's current style, and the caret then moves behind it.
                oTextSelection.Text = e.DataObject.GetData(DataFormats.StringFormat) as string;
                SetTextStyleInSelection(oTextSelection);
                CaretPosition = oTextSelection.End;
                e.CancelCommand();
                e.Handled = true;
            }
            else
            {
                e.CancelCommand();
                e.Handled = true;
            }
        }

        /// <summary>
        /// give the Text of the TextStyleRichTextBox
        /// </summary>
        public string Text
        {
            get
            {
                // A full-document range ends with a paragraph break, so trimming CR and LF turns
                // "Hello\r\n" into "Hello". Line breaks between paragraphs are kept.
                return new TextRange(Document.ContentStart, Document.ContentEnd).Text.Trim(new char[] { '\r', '\n'});
            }
        }
        
        /// <summary>
        /// give/ set the FlowDocument of the TextStyleRichTextBox
        /// </summary>
        public new FlowDocument Document
        {
            get
            {
                return base.Document;
            }
            set
            {
                base.Document = value;
                // Notifying "TextStyle" makes bindings call the getter again, so they re-read the
                // formatting from the new document.
                OnPropertyChanged("TextStyle");
            }
        }

        public static readonly DependencyProperty IsMathEquationSupportedProperty;
        public bool IsMathEquationSupported
        {
            get { return (bool)GetValue(IsMathEquationSupportedProperty); }
            set { SetValue(IsMathEquationSupportedProperty, value); }
        }

        /// <summary>
        /// give/ set the allowance of the usage of the Underline in the TextStyleRichTextBox
        /// </summary>
        public bool AllowUnderline
        {
            get
            {
                return m_bAllowUnderline;
            }
            set
            {
                // The local flag controls whether underline is read in the getter and applied in
                // SetTextStyleInSelection. It is pushed into the style object only when that
                // object's value differs.
                m_bAllowUnderline = value;
                if (m_oTextStyleForDatabinding.IsUnderlineAllowed != value)
                {
                    m_oTextStyleForDatabinding.IsUnderlineAllowed = value;
                }
            }
        }

        /// <summary>
        /// give/ set the allowance of the usage of a color in the TextStyleRichTextBox
        /// </summary>
        public bool AllowColor
        {
            get
            {
                return m_bAllowColor;
            }
            set
            {
                // The local flag is only mirrored into the style object here; the paths in this
                // class that read and apply colour do not check it.
                m_bAllowColor = value;
                if (m_oTextStyleForDatabinding.IsColorAllowed != value)
                {
                    m_oTextStyleForDatabinding.IsColorAllowed = value;
                }
            }
        }

        /// <summary>
        /// give/ set the allowance of the usage of the baseline allignment in the TextStyleRichTextBox
        /// </summary>
        public bool AllowBaselineAlignment
        {
            get
            {
                return m_bAllowBaselineAlignment;
            }
            set
            {
                // The local flag controls whether baseline alignment is read and applied. It is
                // pushed into the style object only when that object's value differs.
                m_bAllowBaselineAlignment = value;
                if (m_oTextStyleForDatabinding.IsBaselineAlignmentAllowed != value)
                {
                    m_oTextStyleForDatabinding.IsBaselineAlignmentAllowed = value;
                }
            }
        }

        public static bool IsRaiseDelayedTextChangedEnabled { get; set; }

        /// <summary>
        /// give/ set the current TextStyle of the TextStyleRichTextBox
        /// </summary>
        public TextStyle TextStyle
        {
            get
            {
                // The handler is detached while the fields are refilled and attached again before
                // returning. Without this, each assignment below would call the setter and
                // re-apply the style to the selection.
                m_bIsHandlingTextChange = true;
                this.m_oTextStyleForDatabinding.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(oTextStyle_PropertyChanged);
                TextRange oTextRange = new TextRange(Selection.Start, Selection.End);
                // TextRange.GetPropertyValue returns DependencyProperty.UnsetValue when a property
                // varies across the range. The "as" casts below then give null, and null is how
                // "mixed" is carried into the style.
                this.m_oTextStyleForDatabinding.TextFontName = oTextRange.GetPropertyValue(FontFamilyProperty).ToString();

                this.m_oTextStyleForDatabinding.TextFontSize = oTextRange.GetPropertyValue(TextElement.FontSizeProperty) as double?;
                
                this.m_oTextStyleForDatabinding.TextBold = oTextRange.GetPropertyValue(TextElement.FontWeightProperty) as FontWeight?;
                this.m_oTextStyleForDatabinding.TextItalic = oTextRange.GetPropertyValue(TextElement.FontStyleProperty) as FontStyle?;

                // Line spacing is worked out as one factor for all paragraphs the selection
                // touches. If any paragraph disagrees with the first one, the result is null
                // (mixed).
                double? dParagraphLineSpacing = null;
                double dLineHeight = Double.NaN;
                double dLocalParagraphLineSpacing = Double.NaN;
                foreach (Paragraph oParagraph in GetParagraphsInTextRange(oTextRange))
                {
                    if (oParagraph != null)
                    {
                        if (oParagraph.Tag != null)
                        {
                            // A factor stored in Tag by UpdateLineSpacing is taken as it stands
                            // instead of being worked back from LineHeight.
                            dLocalParagraphLineSpacing = (double)oParagraph.Tag;
                        }
                        else
                        {
                            // Double.Equals treats NaN as equal to NaN, unlike ==. This test
                            // therefore detects the automatic (NaN) LineHeight, which counts as
                            // spacing 1.
                            if (!oParagraph.LineHeight.Equals(Double.NaN))
                            {
                                dLineHeight = oParagraph.LineHeight;
                                // This reverses UpdateLineSpacing. With multiplier M, a LineHeight
                                // of 18·M and a largest font size of 12 give 18·M / M / 12 = 1.5.
                                // The value is rounded to one decimal.
                                dLocalParagraphLineSpacing = dLineHeight / TextStyle.LINESPACINGMULTIPLICATOR / GetMaxFontSizeInParagraph(oParagraph);
                                dLocalParagraphLineSpacing = Math.Round(dLocalParagraphLineSpacing, 1);
                            }
                            else
                            {
                                dLocalParagraphLineSpacing = 1;
                            }
                        }
                        if (!dParagraphLineSpacing.HasValue)
                        {
                            dParagraphLineSpacing = dLocalParagraphLineSpacing;
                        }
                        else if (!TransferFormat.Tools.ValueComparerServices.ComplexEquals(dParagraphLineSpacing.Value, dLocalParagraphLineSpacing))
                        {
                            dParagraphLineSpacing = null;
                            break;
                        }
                    }
                }
                this.m_oTextStyleForDatabinding.ParagraphLineSpacing = dParagraphLineSpacing;

                // When underline is not allowed, TextUnderline is not refreshed and keeps whatever
                // value the style object already held. Baseline alignment below works the same
                // way.
                if (m_bAllowUnderline)
                {
                    this.m_oTextStyleForDatabinding.TextUnderline = oTextRange.GetPropertyValue(Inline.TextDecorationsProperty) as TextDecorationCollection;
                }
                if (m_bAllowBaselineAlignment)
                {
                    this.m_oTextStyleForDatabinding.TextBaselineAlignment = oTextRange.GetPropertyValue(Inline.BaselineAlignmentProperty) as BaselineAlignment?;
                }
                this.m_oTextStyleForDatabinding.TextColor = oTextRange.GetPropertyValue(TextElement.ForegroundProperty) as SolidColorBrush;
                this.m_oTextStyleForDatabinding.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(oTextStyle_PropertyChanged);
                m_bIsHandlingTextChange = false;
                return this.m_oTextStyleForDatabinding;
            }
            set
            {
                // A null value is ignored, so nothing is applied and no events are raised.
                if (!ReferenceEquals(value, null))
                {
                    this.m_oTextStyleForDatabinding.Copy(value);

                    // A focused box styles only the selection. Without keyboard focus, the whole
                    // document is restyled.
                    if (this.IsKeyboardFocused)
                    {
                        SetTextStyleInSelection(Selection);
                    }
                    else
                    {
                        SetTextStyleInSelection(new TextRange(Document.ContentStart, Document.ContentEnd));
                    }
                    RaiseTextFormatChangedEvent();
                    OnPropertyChanged("TextStyle");
                }
            }
        }

        /// <summary>
        /// Collects the paragraph holding the range start, followed by its following sibling blocks
        /// whose content starts before the range end. For example, a selection from the middle of
        /// P1 to the middle of P3 gives P1, P2, P3; P4 starts after the end, so the walk stops.
        /// </summary>
        private Paragraph[] GetParagraphsInTextRange(TextRange oTextRange)
        {
            var aParagrahs = new List<Paragraph>();
            Paragraph oParagraph = oTextRange.Start.Paragraph;
            // TextPointer.Paragraph is null outside a paragraph, so the array can hold a single
            // null entry; both callers check for it. The walk also stops at the first sibling that
            // is not a Paragraph.
            aParagrahs.Add(oParagraph);
            while (oParagraph != null && oParagraph.ContentStart.CompareTo(oTextRange.End) < 0)
            {
                // The start paragraph is added before the loop and is met again on the first pass,
                // so this check keeps it from appearing twice.
                if (!aParagrahs.Contains(oParagraph))
                {
                    aParagrahs.Add(oParagraph);
                }
                oParagraph = oParagraph.NextBlock as Paragraph;
            }
            return aParagrahs.ToArray();
        }

        /// <summary>
        /// Starts from the paragraph's own FontSize and raises it only for direct Run children.
        /// Other inlines, such as formula containers or Spans, count as 0. Example: a paragraph at
        /// 12 with runs at 10 and 16 gives 16.
        /// </summary>
        private double GetMaxFontSizeInParagraph(Paragraph oParagraph)
        {
            double dMaxFontSize = oParagraph.FontSize;
            Run oRun;
            double dFontSize;
            foreach (Inline oInline in oParagraph.Inlines)
            {
                oRun = oInline as Run;
                dFontSize = 0;
                if (oRun != null)
                {
                    dFontSize = oRun.FontSize;
                }
                if (dMaxFontSize < dFontSize)
                {
                    dMaxFontSize = dFontSize;
                }
            }
            return dMaxFontSize;
        }



        /// <summary>
        /// Applies every field of the shared style that is not null to the range. Null fields
        /// (mixed or unset) leave the text as it is. Line spacing and embedded formulas are then
        /// updated so that they match the new size and colour.
        /// </summary>
        private void SetTextStyleInSelection(TextRange oTextRange)
        {
            m_bIsHandlingTextChange = true;

            // This test uses the box's Selection, not the range passed in. When the selection
            // spans from the first insertion position to the document end, each value is also
            // written onto the FlowDocument itself.
            bool bWholeRange = 
                this.Selection.Start.CompareTo(Document.ContentStart.GetInsertionPosition(LogicalDirection.Forward)) == 0 &&
                this.Selection.End.CompareTo(Document.ContentEnd) == 0;

            if (!ReferenceEquals(m_oTextStyleForDatabinding.FontFamily, null))
            {
                oTextRange.ApplyPropertyValue(TextElement.FontFamilyProperty, m_oTextStyleForDatabinding.FontFamily);
                if (bWholeRange) Document.FontFamily = m_oTextStyleForDatabinding.FontFamily;
            }
            if (!ReferenceEquals(m_oTextStyleForDatabinding.TextFontSize, null))
            {
                oTextRange.ApplyPropertyValue(TextElement.FontSizeProperty, m_oTextStyleForDatabinding.TextFontSize);
                if (bWholeRange) Document.FontSize = m_oTextStyleForDatabinding.TextFontSize.Value;
            }
            if (!ReferenceEquals(m_oTextStyleForDatabinding.TextBold, null))
            {
                oTextRange.ApplyPropertyValue(TextElement.FontWeightProperty, m_oTextStyleForDatabinding.TextBold);
                if (bWholeRange) Document.FontWeight = m_oTextStyleForDatabinding.TextBold.Value;
            }
            if (!ReferenceEquals(m_oTextStyleForDatabinding.TextItalic, null))
            {
                oTextRange.ApplyPropertyValue(TextElement.FontStyleProperty, m_oTextStyleForDatabinding.TextItalic);
                if (bWholeRange) Document.FontStyle = m_oTextStyleForDatabinding.TextItalic.Value;
            }
            if (!ReferenceEquals(m_oTextStyleForDatabinding.TextUnderline, null) &&
                m_bAllowUnderline)
            {
                oTextRange.ApplyPropertyValue(Inline.TextDecorationsProperty, m_oTextStyleForDatabinding.TextUnderline);
            }
            if (!ReferenceEquals(m_oTextStyleForDatabinding.TextBaselineAlignment, null) && m_bAllowBaselineAlignment)
            {
                oTextRange.ApplyPropertyValue(Inline.BaselineAlignmentProperty, m_oTextStyleForDatabinding.TextBaselineAlignment);
            }
            if (!ReferenceEquals(m_oTextStyleForDatabinding.TextColor, null))
            {
                // The box background is derived from the text colour through CaretBrushConverter.
                // OnSelectionChanged performs the same step.
                Background = new CaretBrushConverter().Convert(m_oTextStyleForDatabinding.TextColor, null, null, null) as Brush;
                oTextRange.ApplyPropertyValue(TextElement.ForegroundProperty, m_oTextStyleForDatabinding.TextColor);
                if (bWholeRange) Document.Foreground = m_oTextStyleForDatabinding.TextColor;
            }
            UpdateLineSpacing(oTextRange);
            // Formulas are bitmaps, so they cannot take a new font size or colour. Each
            // FormulaContainer in the range is removed and rendered again from its MathML.
            using (WaitCursor oWaitCursor = new WaitCursor())
            {
                TextPointer oTextPointer = oTextRange.Start;
                FormulaContainer oLastFormulaContainer = null;
                while (oTextPointer.CompareTo(oTextRange.End) < 0)
                {
                    FormulaContainer oFormulaContainer = oTextPointer.Parent as FormulaContainer;
                    if (!ReferenceEquals(oFormulaContainer, null) && !ReferenceEquals(oFormulaContainer, oLastFormulaContainer))
                    {
                        oTextPointer.Paragraph.Inlines.Remove(oFormulaContainer);

                        FormulaEditor oFormulaEditor = new FormulaEditor(oFormulaContainer.FormulaMathMl);
                        oFormulaEditor.Owner = Application.Current.MainWindow;
                        double dTextFontSize;
                        // The style's size and colour are used when present; otherwise the values
                        // stored on the old container by InsertFormula are kept.
                        if (!ReferenceEquals(m_oTextStyleForDatabinding.TextFontSize, null))
                        {
                            dTextFontSize = m_oTextStyleForDatabinding.TextFontSize.Value;
                        }
                        else
                        {
                            dTextFontSize = FormulaContainer.GetFontSize(oFormulaContainer);
                        }
                        Brush oForeground;
                        if (!ReferenceEquals(m_oTextStyleForDatabinding.TextColor, null))
                        {
                            oForeground = m_oTextStyleForDatabinding.TextColor;
                        }
                        else
                        {
                            oForeground = FormulaContainer.GetForeground(oFormulaContainer);
                        }

                        // The new container sits at the same position the pointer is walking.
                        // Remembering it keeps the loop from re-rendering it again on the next
                        // context position.
                        oLastFormulaContainer = InsertFormula(oFormulaEditor, oTextPointer, dTextFontSize, oForeground);
                    }
                    oTextPointer = oTextPointer.GetNextContextPosition(LogicalDirection.Forward);
                }
            }
            m_bIsHandlingTextChange = false;
        }

        /// <summary>
        /// Does nothing when the style's spacing factor is null (mixed), so each paragraph keeps
        /// its own LineHeight.
        /// </summary>
        private void UpdateLineSpacing(TextRange oTextRange)
        {
            foreach (Paragraph oParagraph in GetParagraphsInTextRange(oTextRange))
            {
                if (!ReferenceEquals(m_oTextStyleForDatabinding.ParagraphLineSpacing, null))
                {
                    UpdateLineSpacing(oParagraph, m_oTextStyleForDatabinding.ParagraphLineSpacing.Value);
                }
            }                
        }

        /// <summary>
        /// LineHeight is set to largest font × factor × LINESPACINGMULTIPLICATOR. For example, a
        /// largest font of 16 and factor 1.5 give 24·M. A product of 0 or less leaves the paragraph
        /// unchanged.
        /// </summary>
        private void UpdateLineSpacing(Paragraph oParagraph, double dParagraphLineSpacing)
        {
            if (oParagraph != null)
            {
                double dLineHeight = GetMaxFontSizeInParagraph(oParagraph) * dParagraphLineSpacing;
                if (dLineHeight > 0)
                {
                    // Tag keeps the exact factor, so the getter reads it back directly instead of
                    // dividing LineHeight and rounding.
                    oParagraph.Tag = dParagraphLineSpacing;
                    oParagraph.LineHeight = dLineHeight * TextStyle.LINESPACINGMULTIPLICATOR;
                }
            }
        }

        protected void OnPropertyChanged(string strObjectName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

        /// <summary>
        /// applies a changed TextStyle and raises the DelayedTextChanged event
        /// </summary>
        private void oTextStyle_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!m_bIsHandlingTextChange)
            {
                this.TextStyle = sender as TextStyle;
            }
            // The three boolean-view property names are excluded. Every other style change cancels
            // a pending timer and raises DelayedTextChanged immediately.
            if (!e.PropertyName.Equals("TextBoldBool") &&
                !e.PropertyName.Equals("TextItalicBool") &&
                !e.PropertyName.Equals("TextUnderlineBool"))
            {
                m_oDelayedTextChangedTimer.Stop();
                RaiseDelayedTextChangedEvent();
            }
        }

        protected override void OnSelectionChanged(RoutedEventArgs e)
        {
            TextRange oSelection = new TextRange(Selection.Start, Selection.End);
            // The selection's foreground is null when colours are mixed, and the background is
            // then left as it is.
            SolidColorBrush oSelctionForeground = oSelection.GetPropertyValue(TextElement.ForegroundProperty) as SolidColorBrush;
            if (!ReferenceEquals(oSelctionForeground, null))
            {
                this.Background = new CaretBrushConverter().Convert(oSelctionForeground, null, null, null) as Brush;
            }
            if (m_bCanSelectionChangeEventFire)
            {
                base.OnSelectionChanged(e);
                // Bindings re-read TextStyle, and the getter reloads the shared style from the new
                // selection.
                OnPropertyChanged("TextStyle");
            }
        }

        /// <summary>
        /// While this is true, OnTextChanged keeps only the latest arguments. Setting it back to
        /// false replays that single stored change, so several edits collapse into one.
        /// </summary>
        private bool m_bDoNotRaiseTextChangedEvent = false;
        /// <summary>
        /// give/ set if the TextChanged event of the TextStyleRichTextBox is raiseed
        /// </summary>
        public bool DoNotRaiseTextChangedEvent 
        { 
            get
            {
                return m_bDoNotRaiseTextChangedEvent;
            }
            set
            {
                m_bDoNotRaiseTextChangedEvent = value;
                if (!value && !ReferenceEquals(m_oWaitForRaiseTextChangedEventArgs, null))
                {
                    TextChangedEventArgs oEventArgs = m_oWaitForRaiseTextChangedEventArgs;
                    m_oWaitForRaiseTextChangedEventArgs = null;
                    OnTextChanged(oEventArgs);
                }
            }
        }

        /// <summary>
        /// on insert a MathML text the TextChanged event is suppressed
        /// </summary>
        public bool IsInsertingFormula{ get; set; }

        private TextChangedEventArgs m_oWaitForRaiseTextChangedEventArgs = null;
        /// <summary>
        /// The same flag also guards against re-entry. Text changes caused by base handlers or by
        /// the quotation check are stored in m_oWaitForRaiseTextChangedEventArgs instead of
        /// recursing.
        /// </summary>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (!m_bDoNotRaiseTextChangedEvent)
            {
                m_bDoNotRaiseTextChangedEvent = true;
                base.OnTextChanged(e);
                // A single change that adds exactly one character, which is what typing produces,
                // triggers the quotation-mark replacement. Pastes and deletions do not.
                if (e.Changes.Count == 1)
                {
                    IEnumerator<TextChange> oEnumerator = e.Changes.GetEnumerator();
                    oEnumerator.MoveNext();
                    if (!ReferenceEquals(oEnumerator.Current, null) && oEnumerator.Current.AddedLength == 1)
                    {
                        Talsara.Services.Tools.FlowDocumentServices.CheckQuotationReplace(this);
                    }
                }
                OnPropertyChanged("Text");

                // The timer is not restarted while a document is being assigned silently or before
                // the control is loaded.
                if (!m_bUpdateDocumentSilent && this.IsLoaded)
                {
                    m_oDelayedTextChangedTimer.Stop();
                    if (IsRaiseDelayedTextChangedEnabled)
                    {
                        m_oDelayedTextChangedTimer.Start();
                    }
                }
                // The field is reset directly rather than through the property. Arguments stored
                // during this call are kept but not replayed here.
                m_bDoNotRaiseTextChangedEvent = false;
            }
            else
            {
                m_oWaitForRaiseTextChangedEventArgs = e;
            }
        }


#region Drag and Drop
        /// <summary>
        /// A drag whose source is an Image is refused with no effect. Other drags use the base
        /// behaviour, although the constructor sets AllowDrop to false.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            if (e.Source is Image)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
            else
            {
                base.OnDragEnter(e);
            }
        }

        /// <summary>
        /// The same Image refusal is applied for every drag-over update.
        /// </summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            if (e.Source is Image)
            {
                e.Effects = DragDropEffects.None;
                e.Handled = true;
            }
            else
            {
                base.OnDragOver(e);
            }
        }

        protected override void OnDragLeave(DragEventArgs e)
        {
            base.OnDragLeave(e);
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            base.OnGiveFeedback(e);
        }
#endregion Drag and Drop

        /// <summary>
        /// Only Ctrl with no other modifier matches, so Ctrl+Shift+Z is not intercepted. Handling
        /// the key stops the built-in editing commands from seeing it.
        /// </summary>
        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Z && Keyboard.Modifiers == ModifierKeys.Control)
            {
                LiftApplicationCommands.LiftUndo.Execute(this, this);
                e.Handled = true;
            }
            else if (e.Key == Key.Y && Keyboard.Modifiers == ModifierKeys.Control)
            {
                LiftApplicationCommands.LiftRedo.Execute(this, this);
                e.Handled = true;
            }
        }

        /// <summary>
        /// GetHbitmap creates a GDI bitmap that the garbage collector does not release.
        /// InsertFormula frees it with this call.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Each 4 bytes are treated as B, G, R, A. Alpha becomes (255 − average of RGB) × alpha /
        /// 255, and the colour becomes the text colour. Opaque white turns fully transparent, black
        /// stays opaque, and grey 128 gives alpha 127.
        /// </summary>
        private BitmapSource ConvertWhiteToTransparent(BitmapSource oBitmapSource, Color oTextColor)
        {
            // Calculate stride of source
            int stride = (int)Math.Ceiling(oBitmapSource.PixelWidth * (oBitmapSource.Format.BitsPerPixel / 8.0));
            byte[] aPixelArray = new byte[4 * oBitmapSource.PixelHeight * oBitmapSource.PixelWidth];

            oBitmapSource.CopyPixels(aPixelArray, stride, 0);
            for (int x = 0; x < aPixelArray.Length; x += 4)
            {
                aPixelArray[x + 3] = (byte)(((255.0 - Math.Round((aPixelArray[x] + aPixelArray[x + 1] + aPixelArray[x + 2]) / 3.0)) * (aPixelArray[x + 3]) / 255.0));
                aPixelArray[x] = oTextColor.B;             // B
                aPixelArray[x + 1] = oTextColor.G;         // G
                aPixelArray[x + 2] = oTextColor.R;         // R
            }

            BitmapSource oConvertedBitmapSource = BitmapSource.Create(oBitmapSource.PixelWidth, oBitmapSource.PixelHeight,
                oBitmapSource.DpiX, oBitmapSource.DpiY, oBitmapSource.Format, oBitmapSource.Palette, aPixelArray, stride);

            return oConvertedBitmapSource;
        }

        public FormulaContainer InsertFormula(FormulaEditor oFormulaEditor)
        {
            // Inserts at the caret. GetCurrentFontSize reads the TextStyle getter, which refreshes
            // the shared style from the selection first.
            return InsertFormula(oFormulaEditor, CaretPosition, GetCurrentFontSize(), GetCurrentForeground());
        }

        public FormulaContainer InsertFormula(FormulaEditor oFormulaEditor, TextPointer oInsertPosition, double dTextFontSize, Brush oForeground)
        {
            IsInsertingFormula = true;
            FormulaContainer oFormulaContainer = null;
            using (WaitCursor oWaitCursor = new WaitCursor())
            {
                // Non-solid brushes fall back to black for tinting.
                Color oFormulaColor = Colors.Black;
                SolidColorBrush oFormulaColorBrush = oForeground as SolidColorBrush;
                if (!ReferenceEquals(oFormulaColorBrush, null))
                {
                    oFormulaColor = oFormulaColorBrush.Color;
                }

                IntPtr hFormulaBitmap;
                // The drawing bitmap is disposed once its HBITMAP has been taken. The HBITMAP
                // itself lives until the finally block below.
                using (var oFormulaBitmap = oFormulaEditor.GetFormulaBitmap((float)dTextFontSize))
                {
                    hFormulaBitmap = oFormulaBitmap.GetHbitmap();
                }
                BitmapSource oBitmapSource;
                try
                {
                    oBitmapSource = Imaging.CreateBitmapSourceFromHBitmap(
                                                hFormulaBitmap,
                                                IntPtr.Zero, Int32Rect.Empty,
                                                BitmapSizeOptions.FromEmptyOptions());
                }
                finally
                {
                    // The HBITMAP is freed even if the conversion throws.
                    // CreateBitmapSourceFromHBitmap has already copied the pixels, so deleting it
                    // is not harmful.
                    DeleteObject(hFormulaBitmap);
                }
                BitmapSource oTransparentBitmapSource = ConvertWhiteToTransparent(oBitmapSource, oFormulaColor);

                oFormulaContainer = new FormulaContainer(
                    oTransparentBitmapSource,
                    oFormulaEditor.GetFormulaMathMl(),
                    oInsertPosition);
                {
                    // These attached values are what FormulaContainer.GetFontSize and
                    // GetForeground return when SetTextStyleInSelection later re-renders this
                    // formula without a style value.
                    TextElement.SetFontSize(oFormulaContainer, dTextFontSize);
                    TextElement.SetForeground(oFormulaContainer, oFormulaColorBrush);

                    // An empty range at the insert point selects that paragraph, so its LineHeight
                    // is recomputed.
                    UpdateLineSpacing(new TextRange(oInsertPosition, oInsertPosition));
                }
            }
            IsInsertingFormula = false;
            // TextChanged is raised directly so that listeners learn of the insertion.
            TextChangedEventArgs oTextChangedEventArgs = new TextChangedEventArgs(TextChangedEvent, UndoAction.None);
            RaiseEvent(oTextChangedEventArgs);
            return oFormulaContainer;
        }

        /// <summary>
        /// Measures the height of strText in a normal-weight, upright typeface at the given font
        /// and size, using the installed UI culture.
        /// </summary>
        double GetHeightForText(string strText, FontFamily oFontFamily, double dTextFontSize)
        {
            FormattedText oFormattedText = new FormattedText(strText,
                System.Globalization.CultureInfo.InstalledUICulture,
                FlowDirection.LeftToRight,
                new Typeface(oFontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal),
                dTextFontSize,
                Brushes.Black);
            return oFormattedText.Height;
        }

        /// <summary>
        /// Resolves the colour for a new formula in this order: the style's colour, then the local
        /// Foreground of the element just before the selection start, then black with an error
        /// logged.
        /// </summary>
        Brush GetCurrentForeground()
        {
            Brush oFormulaColorBrush = Brushes.Black;

            // TextColor
            if (!ReferenceEquals(m_oTextStyleForDatabinding.TextColor, null))
            {
                oFormulaColorBrush = m_oTextStyleForDatabinding.TextColor;
            }
            else
            {
                // im TextStyle war die Farbe nicht vorhanden, schau im Text-Element nach
                DependencyObject oDependencyObject = Selection.Start.GetAdjacentElement(System.Windows.Documents.LogicalDirection.Backward);
                // ReadLocalValue returns UnsetValue when no local value is set, which the cast
                // turns into null. Inherited colours are therefore not found.
                Brush oDependencyBrush = oDependencyObject != null ? oDependencyObject.ReadLocalValue(System.Windows.Documents.TextElement.ForegroundProperty) as SolidColorBrush : null;
                if (!ReferenceEquals(oDependencyBrush, null))
                {
                    oFormulaColorBrush = oDependencyBrush;
                }
                else
                {
                    log.Error("TextColor ist an der Einfüge-Position und im Textstyle gleichzeitig nicht gefüllt!");
                }
            }

            return oFormulaColorBrush;
        }

        /// <summary>
        /// Resolves the font size in this order: the refreshed style's size, then the local
        /// FontSize of the element just before the selection start, then 10 with an error logged.
        /// </summary>
        double GetCurrentFontSize()
        {
            double dTextFontSize = 10;

            if (!ReferenceEquals(this.TextStyle.TextFontSize, null))
            {
                dTextFontSize = this.TextStyle.TextFontSize.Value;
            }
            else
            {
                // im TextStyle war die Schriftgröße nicht vorhanden. schau im Text-Element nach
                DependencyObject oDependencyObject = Selection.Start.GetAdjacentElement(System.Windows.Documents.LogicalDirection.Backward);
                double? dDependencyDouble = oDependencyObject != null ? oDependencyObject.ReadLocalValue(System.Windows.Documents.TextElement.FontSizeProperty) as double? : null;
                if (!ReferenceEquals(dDependencyDouble, null))
                {
                    dTextFontSize = dDependencyDouble.Value;
                }
                else
                {
                    log.Error("FontSize ist an der Einfüge-Position und im Textstyle gleichzeitig nicht gefüllt!");
                }
            }

            return dTextFontSize;
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Detaches the style handler, replaces the document with an empty one, and stops, detaches
        /// and drops the timer, so no delayed event reaches a disposed box.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose managed resources.
                if (this.m_oTextStyleForDatabinding != null)
                {
                    this.m_oTextStyleForDatabinding.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(oTextStyle_PropertyChanged);
                }
                this.TextStyle = null;

                Document = new FlowDocument();

                m_oDelayedTextChangedTimer.Stop();
                m_oDelayedTextChangedTimer.Elapsed -= new ElapsedEventHandler(oDelayedTextChangedTimer_Elapsed);
                m_oDelayedTextChangedTimer = null;
            }
        }
        #endregion

        /// <summary>
        /// True only during SetDocumentSilent. It suppresses only the timer restart in
        /// OnTextChanged; TextChanged and the Document setter's "TextStyle" notification still
        /// fire.
        /// </summary>
        private bool m_bUpdateDocumentSilent = false;
        /// <summary>
        /// assign a new Document silently without raising any events
        /// </summary>
        /// <param name="oFlowDocument"></param>
        public void SetDocumentSilent(FlowDocument oFlowDocument)
        {
            m_bUpdateDocumentSilent = true;
            this.Document = oFlowDocument;
            m_bUpdateDocumentSilent = false;
        }
    }
}
