using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Talsara.Services.Tools;
using log4net;
using SharedElements.Converter;
using TransferFormat;
using TransferFormat.Cloze;
using TransferFormat.Dictation;
using TransferFormat.Tools;
using Timer = System.Timers.Timer;

namespace SharedElements.Exercise.Dictation
{
    /// <summary>
    /// A UserControl to input and play a dictation exercise.
    /// </summary>
    public partial class DictationExercisePlayerControl : UserControl, INotifyPropertyChanged, IDisposable, ITextStyleable
    {
        /// <summary>
        /// Delegates for Dispatcher.Invoke, which on .NET 4.0 needs a concrete delegate type.
        /// </summary>
        private delegate void ChangeTextBoxCursorDelegate(Cursor oCursor);
        private delegate void ParseAuthorTextDelegate();

        public event PropertyChangedEventHandler PropertyChanged;

        private readonly SolidColorBrush m_oErrorBrush = new SolidColorBrush(Color.FromArgb(100, 255, 0, 0));
        private readonly SolidColorBrush m_oAlternativeTextBrush = new SolidColorBrush(Color.FromArgb(100, 255, 255, 0));

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private Storyboard m_oStoryboard;
        private bool m_bIsEditMode = true;

        /// <summary>
        /// The interval is one second, the quiet time after the last edit before parsing.
        /// </summary>
        private Timer m_oParsingTimer = new Timer(1000);
        private TextStyle m_oTextStyleForDatabinding;
        private TextStyle m_oControlTextStyleForDatabinding;
        private bool m_bMediaPlayerErrorShowed = true;
        private bool m_bHandleTextChanged = true;
        private object m_oLockObject = new object();
        private bool m_bNewSoundfileSelected;
        private bool m_bStartAfterPositionchange;
        private bool disposed;
        private bool m_bControlRectSelected;
        #region public methods

        /// <summary>Class DictationExercisePlayerControl constructor.</summary>
        public DictationExercisePlayerControl()
        {
            InitializeComponent();
            m_oTextStyleForDatabinding = new TextStyle();
            m_oControlTextStyleForDatabinding = new TextStyle();
            m_oTextStyleForDatabinding.PropertyChanged += oTextStyle_PropertyChanged;
            m_oControlTextStyleForDatabinding.PropertyChanged += oTextStyle_PropertyChanged;
            m_oParsingTimer.Elapsed += m_oParsingTimer_Elapsed;
            // One-shot: the timer fires once per restart and never repeats on its own.
            m_oParsingTimer.AutoReset = false;
            m_oParsingTimer.Stop();
        }

        /// <summary>
        /// Gets or sets if the control is in edit mode.
        /// True: The control allows the editing of the text and the creation of new breakpoints.
        /// False: The control doesn't allow the editing of the text and the creation of new breakpoints.
        /// </summary>
        public bool IsEditMode
        {
            get { return m_bIsEditMode; }
            set
            {
                m_bIsEditMode = value;
                if (m_bIsEditMode)
                {
                    // Outside edit mode the label row takes no clicks, so its control text style
                    // cannot be selected and the context menu for alternatives is hidden.
                    m_oLabelGrid.IsHitTestVisible = true;
                    m_cmAlternative.Visibility = Visibility.Visible;
                    // Entering edit mode re-parses, so highlights match text that may have changed
                    // while parsing was off.
                    ParseAuthorText();
                }
                else
                {
                    m_oLabelGrid.IsHitTestVisible = false;
                    m_cmAlternative.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Sets the TextBox-control into ReadOnly mode.
        /// </summary>
        public void SetReadOnly()
        {
            m_oDictationText.IsReadOnly = true;
        }

        /// <summary>
        /// Displays a solution document.
        /// </summary>
        /// <param name="oSolutionDocument"></param>
        public void DisplaySolution(FlowDocument oSolutionDocument)
        {
            // TextChanged is detached so that loading a solution never overwrites the parent's
            // DictationText or starts the parsing timer.
            m_oDictationText.TextChanged -= m_oDictationText_TextChanged;
            m_bHandleTextChanged = false;
            SetReadOnly();
            m_oDictationText.Document = oSolutionDocument;
            m_bHandleTextChanged = true;
        }

        /// <summary>
        /// Displays the solution text within the DictationText-Control.
        /// </summary>
        /// <param name="oExercise">The exercise.</param>
        /// <param name="strText">The text.</param>
        public void DisplaySolution(DictationExercise oExercise, string strText)
        {
            m_oDictationText.TextChanged -= m_oDictationText_TextChanged;
            m_bHandleTextChanged = false;
            var n_oDocument = CreateDictationFlowDocument(oExercise);
            // Assigning Text to a range replaces the document content with plain text in a single
            // paragraph, inheriting the fonts set on the document.
            new TextRange(n_oDocument.ContentStart, n_oDocument.ContentEnd).Text = strText;
            m_oDictationText.Document = n_oDocument;
            TextStyle = GetTextStyleFromTransferObject();
            SetTextStyle(n_oDocument);
            SetReadOnly();
            m_bHandleTextChanged = true;
        }

        /// <summary>
        /// Creates a flowdocument from the given dictation-exercise
        /// </summary>
        public FlowDocument CreateDictationFlowDocument(DictationExercise oExercise)
        {
            var oDocument = new FlowDocument();
            // This is the base URI for resolving font family names that point at fonts packed in
            // the application.
            var oBaseUri = new Uri("pack://application:,,,/App.xaml.cs");
            var oTypeFace = FontServices.GetFontFamily(oExercise.TextFont, oBaseUri);
            if (!ReferenceEquals(oTypeFace, null))
            {
                oDocument.FontFamily = oTypeFace;
            }
            // These properties are value types, so these null checks are always true and the
            // values are always copied.
            if (!ReferenceEquals(oExercise.TextSize, null)) oDocument.FontSize = oExercise.TextSize;
            if (!ReferenceEquals(oExercise.TextBold, null)) oDocument.FontWeight = oExercise.TextBold;
            if (!ReferenceEquals(oExercise.TextItalic, null)) oDocument.FontStyle = oExercise.TextItalic;
            if (!ReferenceEquals(oExercise.TextBrush, null)) oDocument.Foreground = oExercise.TextBrush;
            return oDocument;
        }

        public DictationExercise TransferDictationExercise
        {
            get { return (DictationExercise)GetValue(TransferDictationExerciseProperty); }
            set { SetValue(TransferDictationExerciseProperty, value); }
        }

        public static readonly DependencyProperty TransferDictationExerciseProperty =
            DependencyProperty.Register("TransferDictationExercise", typeof(DictationExercise),
            MethodBase.GetCurrentMethod().DeclaringType,
            new FrameworkPropertyMetadata(TransferDictationExerciseChanged));

        /// <summary>Is invoked when a change in the dependency property occurs.</summary>
        /// <param name="sender">The dependency object.</param>
        /// <param name="e">The event arguments.</param>
        private static void TransferDictationExerciseChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as DictationExercisePlayerControl).OnTransferDictationExerciseChanged(e.NewValue as DictationExercise, e.OldValue as DictationExercise);
        }

        /// <summary>Is invoked when a change in the dependency property occurs.</summary>
        /// <param name="oNewValue">The ne value.</param>
        /// <param name="oOldValue">The old value.</param>
        private void OnTransferDictationExerciseChanged(DictationExercise oNewValue, DictationExercise oOldValue)
        {
            
        }

        /// <summary>
        /// Gets or sets the DictationParent
        /// </summary>
        public IDictationParent DictationParent
        {
            get { return (IDictationParent)GetValue(DictationParentProperty); }
            set { SetValue(DictationParentProperty, value); }
        }

        public static readonly DependencyProperty DictationParentProperty =
            DependencyProperty.Register("DictationParent",
                typeof(IDictationParent),
                MethodBase.GetCurrentMethod().DeclaringType);

        #endregion public methods

        #region private methods

        /// <summary>
        /// Handles the PropertyChanged event of the m_oTransferElement control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void TransferElement_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (string.Equals("SoundUri", e.PropertyName))
            {
                SetSoundFile();
            }
            else if (e.PropertyName.Equals("ParsingResultsChanged"))
            {
                DisplayParsingResults();
            }
            else if (string.Equals("Font", e.PropertyName))
            {
                TextStyle = GetTextStyleFromTransferObject();
                SetTextStyle(m_oDictationText.Document);
            }
        }

        /// <summary>
        /// Handles the PreviousPressed event of the m_oMediaManagerControl control.
        /// Searching through the break points in the media timeline.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MediaManagerControl_PreviousPressed(object sender, EventArgs e)
        {
            int i = GetActualSection();
            TimeSpan oBreakTime = new TimeSpan(0);
            if (i >= 1)
            {
                TimeSpan currentTime = m_oStoryboard.GetCurrentTime();
                TimeSpan breakTime = TransferDictationExercise.DictationBreaks[i - 1].BreakTime.Add(new TimeSpan(0, 0, 1));
                // When playback is more than one second past the current section's start, Previous
                // returns to that start. Example: breaks at 10s and 20s, now 25s: i is 2, the
                // threshold is 21s, so the seek goes to 20s.
                if (currentTime > breakTime)
                {
                    oBreakTime = TransferDictationExercise.DictationBreaks[i - 1].BreakTime;
                }
                else if (i >= 2)
                {
                    oBreakTime = TransferDictationExercise.DictationBreaks[i - 2].BreakTime;
                }
            }
            m_oStoryboard.SeekAlignedToLastTick(oBreakTime, TimeSeekOrigin.BeginTime);
        }

        /// <summary>
        /// Handles the NextPressed event of the m_oMediaManagerControl control.
        /// Searching through the break points in the media timeline.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MediaManagerControl_NextPressed(object sender, EventArgs e)
        {
            int i = GetActualSection();
            if (i < TransferDictationExercise.DictationBreaks.Count)
            {
                m_oStoryboard.SeekAlignedToLastTick(TransferDictationExercise.DictationBreaks[i].BreakTime, TimeSeekOrigin.BeginTime);
            }
        }

        /// <summary>
        /// Handles the PausePressed event of the m_oMediaManagerControl control.
        /// Stops the player.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MediaManagerControl_PausePressed(object sender, EventArgs e)
        {
            Pause();
        }

        /// <summary>
        /// Handles the PlayPressed event of the m_oMediaManagerControl control.
        /// Starts the player.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MediaManagerControl_PlayPressed(object sender, EventArgs e)
        {
            Play();
        }

        /// <summary>
        /// Handles the MediaOpened event of the m_oSound control.
        /// Used to get the DurationTime.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void m_oSound_MediaOpened(object sender, RoutedEventArgs e)
        {
            OnMediaOpened();
        }

        private void m_oSound_MediaFailed(object sender, ExceptionRoutedEventArgs e)
        {
            // [Bug#6678] Best Microsoft Media Player 10 required to play media
            lock (m_oLockObject)
            {
                if (e.ErrorException is InvalidWmpVersionException && !m_bMediaPlayerErrorShowed)
                {
                    m_bMediaPlayerErrorShowed = true;
                    // The warning shows at most once per loaded sound file, because SetSoundFile
                    // clears the flag and this sets it.
                    BelleLioMessageBox.Show(Application.Current.MainWindow,
                            "Zum Abspielen der Multimediadatei ist der Microsoft Media Player 10.0 oder höher erforderlich. Bitte installieren Sie den Microsoft Media Player 10.0 oder höher.",
                            "Microsoft Media Player 10.0", MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

            log.Error("MediaFailed!", e.ErrorException);
            // After a failure all player buttons stay disabled until new media opens.
            m_oMediaManagerControl.IsPreviousEnabled = false;
            m_oMediaManagerControl.IsNextEnabled = false;
            m_oMediaManagerControl.IsPlayPauseEnabled = false;
        }

        /// <summary>
        /// Handles the Completed event of the m_oMediaTimeline control.
        /// Resets the player.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void oMediaTimeline_Completed(object sender, EventArgs e)
        {
            Stop();
        }

        /// <summary>
        /// Handles the CurrentTimeInvalidated event of the m_oMediaTimeline control.
        /// Updates the slider position, the actual Playtime und the actual Section.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void oMediaTimeline_CurrentTimeInvalidated(object sender, EventArgs e)
        {
            UpdateCurrentTime();
        }

        /// <summary>
        /// Handles the ValueChanged event of the m_oPlayPosition control.
        /// Sets the current time when the playback is stopped.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void m_oPlayPosition_ValueChanged(object sender, RoutedEventArgs e)
        {
            if (!ReferenceEquals(m_oStoryboard, null) && m_oStoryboard.GetIsPaused())
            {
                // Slider values are seconds and TimeSpan ticks are 100 ns, so the factor is
                // 10,000,000. Example: 2.5 gives 25,000,000 ticks. Seeking happens only while
                // paused, so a slider moved by UpdateCurrentTime during playback does not seek
                // back into the running clock.
                m_oStoryboard.SeekAlignedToLastTick(new TimeSpan((long)(m_oPlayPosition.Value * 10000000)), TimeSeekOrigin.BeginTime);
                UpdateCurrentTime();
            }
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonDown event of the m_oPlayPosition control.
        /// Saves the status of the player (play or pause).
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void m_oPlayPosition_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (m_oMediaManagerControl.IsPlay)
            {
                m_bStartAfterPositionchange = true;
            }
            else
            {
                m_bStartAfterPositionchange = false;
            }
            // The clock is paused while the thumb is dragged, so ValueChanged seeks (which only
            // act when paused) follow the mouse. The mouse-up handler resumes playback only if it
            // was playing before.
            Pause();
        }

        /// <summary>
        /// Handles the PreviewMouseLeftButtonUp event of the m_oPlayPosition control.
        /// Restores the status of the player (play or pause).
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void m_oPlayPosition_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (m_bStartAfterPositionchange)
            {
                Play();
            }
        }

        /// <summary>
        /// Handles the TextChanged event of the m_oDictationText control.
        /// Called when the user enters a character and called when the user pastes text.
        /// Starts the parsing timer.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.TextChangedEventArgs"/> instance containing the event data.</param>
        private void m_oDictationText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_bHandleTextChanged)
            {
                // Each change restarts the one-second one-shot timer, so parsing runs one second
                // after the last keystroke rather than on every change.
                m_oParsingTimer.Stop();
                var oContent = new TextRange(m_oDictationText.Document.ContentStart, m_oDictationText.Document.ContentEnd);

                var strContent = new TextRange(m_oDictationText.Document.ContentStart, m_oDictationText.Document.ContentEnd).Text;
                // An empty FlowDocument still reports a paragraph break as text. Trimming CR/LF
                // makes the length zero for an empty box, which drives the placeholder and the
                // paste check below.
                strContent = strContent.Trim(new[] { '\r', '\n' });

                if (e.Changes.Count == 1)
                {
                    var n_oEnumerator = e.Changes.GetEnumerator();
                    n_oEnumerator.MoveNext();
                    if (!ReferenceEquals(n_oEnumerator.Current, null))
                    {
                        // Quotation replacement runs for a single typed character, or for a paste
                        // into a box that held nothing before. Multi-character edits into existing
                        // text are left alone.
                        if (n_oEnumerator.Current.AddedLength == 1 || (strContent.Length == 1 && n_oEnumerator.Current.AddedLength > 1))
                        {
                            // The flag is cleared while the replacement edits the document, so the
                            // nested TextChanged it raises is ignored instead of recursing.
                            m_bHandleTextChanged = false;
                            FlowDocumentServices.CheckQuotationReplace(m_oDictationText);
                            m_bHandleTextChanged = true;
                        }
                    }
                }

                // The untrimmed text, trailing paragraph break included, is stored in the parent.
                DictationParent.DictationText = oContent.Text;

                //switch the placeholder on or off
                m_oOverlayViewbox.Visibility = strContent.Length == 0 ? Visibility.Visible : Visibility.Hidden;
                SetTextStyle(m_oDictationText.Document);
                if (m_bIsEditMode)
                {
                    m_oParsingTimer.Start();
                }
            }
        }

        /// <summary>
        /// Handles the Elapsed event of the m_oParsingTimer control.
        /// Allows it to parse the text in the TextBox after the cooldown time.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Timers.ElapsedEventArgs"/> instance containing the event data.</param>
        private void m_oParsingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Elapsed fires on a thread-pool thread, so cursor changes go through the Dispatcher.
            // The box is read-only while the wait cursor shows, so no edits land in the middle of
            // a parse.
            Dispatcher.Invoke(new ChangeTextBoxCursorDelegate(ChangeTextBoxCursor), Cursors.Wait);

            if (m_bIsEditMode)
            {
                ParseAuthorText();
            }

            Dispatcher.Invoke(new ChangeTextBoxCursorDelegate(ChangeTextBoxCursor), Cursors.IBeam);
        }

        private void ChangeTextBoxCursor(Cursor oCursor)
        {
            m_oDictationText.Cursor = oCursor;
            // Read-only is tied to the cursor: Wait locks the box and any other cursor unlocks it.
            // This also unlocks a box that SetReadOnly locked earlier.
            m_oDictationText.IsReadOnly = oCursor == Cursors.Wait;
        }

        /// <summary>
        /// Disables the input of special chars in the non edit mode.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void m_oDictationText_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (!IsEditMode)
            {
                // AltGr is reported as Ctrl plus right Alt. On a German layout, AltGr with 8 or 9
                // types the square brackets that delimit alternatives, so students outside edit
                // mode cannot type them.
                if (e.Key == System.Windows.Input.Key.D8 || e.Key == System.Windows.Input.Key.D9)
                {
                    if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl) &&
                        System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightAlt))
                    {
                        e.Handled = true;
                    }
                }
            }

            // Undo and redo go to the parent's history instead of the RichTextBox's own. Only the
            // left Ctrl key is checked.
            if (e.Key == Key.Z && System.Windows.Input.Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                DictationParent.Undo();
                e.Handled = true;
            }
            else if (e.Key == Key.Y && System.Windows.Input.Keyboard.IsKeyDown(Key.LeftCtrl))
            {
                DictationParent.Redo();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Calls all eventhandlers subscribed to the PropertyChanged event with a new
        /// argument containing the name of the changed property.
        /// </summary>
        /// <param name="strObjectName">Name of the object.</param>
        protected void OnPropertyChanged(string strObjectName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

        /// <summary>
        /// Initializes the player controls when the media is opened.
        /// </summary>
        private void OnMediaOpened()
        {
            // NaturalDuration only carries a TimeSpan once the media reports a real length.
            // Automatic or Forever would throw on .TimeSpan, so no player control is set up for
            // those.
            if (m_oSound.Clock.NaturalDuration != Duration.Automatic && m_oSound.Clock.NaturalDuration != Duration.Forever)
            {
                TimeSpan oTime = m_oSound.Clock.NaturalDuration.TimeSpan;
                // The slider maximum is cut to hundredths of a second, e.g. 83.4567s becomes
                // 83.45. This keeps the slider end inside the media, so seeking to it never passes
                // the natural duration.
                m_oPlayPosition.Maximum = Math.Floor(oTime.TotalSeconds * 100) / 100;
                m_oTotalPlayTime.Text = string.Format("{0:d}:{1:d2}", m_oSound.Clock.NaturalDuration.TimeSpan.Minutes, m_oSound.Clock.NaturalDuration.TimeSpan.Seconds);

                m_oMediaManagerControl.IsPreviousEnabled = true;
                m_oMediaManagerControl.IsNextEnabled = true;
                m_oMediaManagerControl.IsPlayPauseEnabled = true;

                //Remove invalid dictation breaks: TimeSpan after exercise end!
                for (int i = TransferDictationExercise.DictationBreaks.Count - 1; i >= 0; i--)
                {
                    DictationBreak oBreakPoint = TransferDictationExercise.DictationBreaks[i];
                    if (oBreakPoint.BreakTime >= oTime)
                    {
                        TransferDictationExercise.RemoveDictationBreak(oBreakPoint);
                    }
                }

                // The question is asked only once per NewSoundfileSelected call. Reopening the
                // same media, e.g. via Stop, does not ask again.
                if (TransferDictationExercise.DictationBreaks.Count > 0 && m_bNewSoundfileSelected)
                {
                    m_bNewSoundfileSelected = false;
                    string strQuestionmessage = string.Format("Wollen Sie die vorhandenen Abschnitte löschen?");
                    if (MessageBoxResult.Yes == BelleLioMessageBox.Show(Application.Current.MainWindow, strQuestionmessage,
                        "Löschen bestätigen", MessageBoxButton.YesNo, MessageBoxImage.Question))
                    {
                        TransferDictationExercise.ClearDictationBreaks();
                    }
                }
                UpdateCurrentTime();
            }
        }

        /// <summary>
        /// Set the defaultvalues when no media is available.
        /// </summary>
        private void OnMediaClosed()
        {
            m_oActualSection.Text = "-";
            m_oTotalSections.Text = "-";
            // The effectively unbounded maximum lets slider values pass while no media is loaded.
            m_oPlayPosition.Maximum = Double.MaxValue;
            m_oTotalPlayTime.Text = "-:--";
            m_oActualPlayTime.Text = "-:--";
            m_oMediaManagerControl.IsPreviousEnabled = false;
            m_oMediaManagerControl.IsNextEnabled = false;
            m_oMediaManagerControl.IsPlayPauseEnabled = false;
        }

        /// <summary>
        /// Sets the ParentObject
        /// </summary>
        /// <param name="oDictationExercise"></param>
        /// <param name="oDictationParent"></param>
        public void SetParent(DictationExercise oDictationExercise, IDictationParent oDictationParent)
        {
            // The exercise must be set before SetSoundFile and the text style calls below, which
            // read it.
            TransferDictationExercise = oDictationExercise;
            DictationParent = oDictationParent;

            TransferDictationExercise.PropertyChanged += TransferElement_PropertyChanged;

            SetSoundFile();

            FlowDocument oDocument = new FlowDocument();
            TextRange oContent = new TextRange(oDocument.ContentStart, oDocument.ContentEnd);
            // The parent's stored text is loaded as plain text into a fresh document. TextChanged
            // is not raised for a replaced Document, so nothing is written back.
            oContent.Text = DictationParent.DictationText;
            m_oDictationText.Document = oDocument;
            TextStyle = GetTextStyleFromTransferObject();
            SetTextStyle(m_oDictationText.Document);

            if (m_bIsEditMode)
            {
                ParseAuthorText();
            }
        }

        private TextStyle GetTextStyleFromTransferObject()
        {
            return new TextStyle
            {
                TextFontName = TransferDictationExercise.TextFont,
                TextFontSize = (int)TransferDictationExercise.TextSize,
                TextBold = TransferDictationExercise.TextBold,
                TextItalic = TransferDictationExercise.TextItalic,
                TextColor = TransferDictationExercise.TextBrush as SolidColorBrush,
                IsColorAllowed = false,
                IsUnderlineAllowed = false,
                ParagraphLineSpacing = TransferDictationExercise.ParagraphLineSpacing
            };
        }

        /// <summary>
        /// Sets the text style of the flow document
        /// </summary>
        /// <param name="oFlowDocument">The flow document to set the text style on</param>
        public void SetTextStyle(FlowDocument oFlowDocument)
        {
            // Applying properties to the range raises TextChanged. It is detached for the duration
            // and re-attached at the end, so styling does not restart parsing or push text to the
            // parent.
            m_oDictationText.TextChanged -= m_oDictationText_TextChanged;

            TextRange oTextRange = null;

            oTextRange = new TextRange(oFlowDocument.ContentStart, oFlowDocument.ContentEnd);
            if (!ReferenceEquals(m_oTextStyleForDatabinding.FontFamily, null))
            {
                oFlowDocument.FontFamily = m_oTextStyleForDatabinding.FontFamily;
                // Each value is set both on the document, for new text, and on every existing run,
                // which overrides local formatting such as pasted styles.
                oTextRange.ApplyPropertyValue(TextElement.FontFamilyProperty, m_oTextStyleForDatabinding.FontFamily);
            }
            if (!ReferenceEquals(m_oTextStyleForDatabinding.TextFontSize, null))
            {
                oFlowDocument.FontSize = m_oTextStyleForDatabinding.TextFontSize.Value;
                oTextRange.ApplyPropertyValue(TextElement.FontSizeProperty, m_oTextStyleForDatabinding.TextFontSize);
            }
            if (!ReferenceEquals(m_oTextStyleForDatabinding.TextBold, null))
            {
                oFlowDocument.FontWeight = m_oTextStyleForDatabinding.TextBold.Value;
                oTextRange.ApplyPropertyValue(TextElement.FontWeightProperty, m_oTextStyleForDatabinding.TextBold);
            }
            if (!ReferenceEquals(m_oTextStyleForDatabinding.TextItalic, null))
            {
                oFlowDocument.FontStyle = m_oTextStyleForDatabinding.TextItalic.Value;
                oTextRange.ApplyPropertyValue(TextElement.FontStyleProperty, m_oTextStyleForDatabinding.TextItalic);
            }
            // set TextUnderline to Normal
            oTextRange.ApplyPropertyValue(Inline.TextDecorationsProperty, new TextDecorationCollection());

            if (!ReferenceEquals(m_oTextStyleForDatabinding.TextColor, null))
            {
                oFlowDocument.Foreground = m_oTextStyleForDatabinding.TextColor;
                oTextRange.ApplyPropertyValue(TextElement.ForegroundProperty, m_oTextStyleForDatabinding.TextColor);
            }

            UpdateLineSpacing(oTextRange);

            m_oDictationText.TextChanged += m_oDictationText_TextChanged;
        }

        private void UpdateLineSpacing(TextRange oTextRange)
        {
            foreach (var oParagraph in GetParagraphsInTextRange(oTextRange))
            {
                if (!ReferenceEquals(m_oTextStyleForDatabinding.ParagraphLineSpacing, null))
                {
                    UpdateLineSpacing(oParagraph, m_oTextStyleForDatabinding.ParagraphLineSpacing.Value);
                }
            }
        }

        private void UpdateLineSpacing(Paragraph oParagraph, double dParagraphLineSpacing)
        {
            if (oParagraph != null)
            {
                // The height is the largest run font size times the spacing factor. Example: 20pt
                // and factor 1.5 give 30, so LineHeight is 34.5. Paragraphs with no Run inlines
                // yield 0 and keep their line height.
                double dMaxHeightInParagraph = GetMaxFontSizeInParagraph(oParagraph) * dParagraphLineSpacing;
                if (dMaxHeightInParagraph > 0)
                {
                    //Store the value to decide later on if the value changed
                    oParagraph.Tag = dParagraphLineSpacing;

                    //Workaround: To get the required behaviour, we have to set the actual line spacing adjusted by 15%
                    oParagraph.LineHeight = dMaxHeightInParagraph * TextStyle.LINESPACINGMULTIPLICATOR;
                }
            }
        }

        /// <summary>
        /// Returns an array containing all paragraphs inside the given text range.
        /// </summary>
        private Paragraph[] GetParagraphsInTextRange(TextRange oTextRange)
        {
            List<Paragraph> n_oParagraphsInTextRange = new List<Paragraph>();
            var n_oParagraph = oTextRange.Start.Paragraph;
            n_oParagraphsInTextRange.Add(n_oParagraph);
            // The start paragraph is added unconditionally. Walking stops at the first following
            // block that is not a Paragraph (the cast yields null) or that starts at or after the
            // range end.
            while (n_oParagraph != null && n_oParagraph.ContentStart.CompareTo(oTextRange.End) < 0)
            {
                n_oParagraph = n_oParagraph.NextBlock as Paragraph; //get all paragraphs until reaching the end
                if (!n_oParagraphsInTextRange.Contains(n_oParagraph))
                {
                    n_oParagraphsInTextRange.Add(n_oParagraph);
                }
            }
            return n_oParagraphsInTextRange.ToArray();
        }

        private double GetMaxFontSizeInParagraph(Paragraph oParagraph)
        {
            double dMaxFontSizeInParagraph = 0;
            foreach (var oInline in oParagraph.Inlines)
            {
                var oRun = oInline as Run;
                double dFontSizeInsideRun = 0;
                // Only direct Run inlines count; spans, line breaks and embedded elements
                // contribute 0.
                if (oRun != null) dFontSizeInsideRun = oRun.FontSize;
                if (dMaxFontSizeInParagraph < dFontSizeInsideRun)
                {
                    dMaxFontSizeInParagraph = dFontSizeInsideRun;
                }
            }
            return dMaxFontSizeInParagraph;
        }

        /// <summary>
        /// Updates the actual position, the actual Playtime und the actual Section.
        /// </summary>
        private void UpdateCurrentTime()
        {
            TimeSpan oTime = m_oStoryboard.GetCurrentTime();
            if (oTime.TotalSeconds > m_oPlayPosition.Maximum)
            {
                // The reported time is clamped to the slider maximum, because the maximum was
                // truncated to hundredths and can be slightly below the clock's end time.
                oTime = new TimeSpan((long)(m_oPlayPosition.Maximum * 10000000));
            }
            // A negative time, e.g. before the clock has started, leaves the slider and time label
            // unchanged.
            if (oTime.TotalSeconds >= 0)
            {
                m_oPlayPosition.Value = oTime.TotalSeconds;
                m_oActualPlayTime.Text = String.Format("{0:d}:{1:d2}", oTime.Minutes, oTime.Seconds);
            }
            // n breaks split the recording into n + 1 sections; the display is 1-based.
            m_oTotalSections.Text = (TransferDictationExercise.DictationBreaks.Count + 1).ToString();
            m_oActualSection.Text = (GetActualSection() + 1).ToString();
        }

        /// <summary>
        /// Get the actual Section in the dictation as integer.
        /// </summary>
        /// <returns>The position in the break table</returns>
        private int GetActualSection()
        {
            TimeSpan oCurrentTime = m_oStoryboard.GetCurrentTime();

            // One millisecond is added so that a clock reading just short of a break still counts
            // as past it. After seeking onto a break, the tick-aligned time can come back
            // marginally lower. Example: breaks at 5s and 12s and a reading of 4.9995s gives
            // 5.0005s, so the result is 1 (the second section).
            oCurrentTime = oCurrentTime.Add(new TimeSpan(0, 0, 0, 0, 1));
            int i = 0;
            foreach (DictationBreak oBP in TransferDictationExercise.DictationBreaks)
            {

                // Breaks are walked in list order and counting stops at the first later break, so
                // the result equals the number of breaks already passed. This relies on
                // DictationBreaks being sorted by time.
                if (oCurrentTime < oBP.BreakTime)
                {
                    break;
                }
                i++;
            }

            return i;
        }

        /// <summary>Sets the location of the sound file for the media provider.</summary>
        public void SetSoundFile()
        {
            if (!ReferenceEquals(m_oStoryboard, null))
            {
                // Handlers are taken off the previous timeline first, so the replaced media no
                // longer drives the slider or the Completed reset.
                foreach (MediaTimeline n_oTimeline in m_oStoryboard.Children)
                {
                    n_oTimeline.CurrentTimeInvalidated -= oMediaTimeline_CurrentTimeInvalidated;
                    n_oTimeline.Completed -= oMediaTimeline_Completed;
                }
            }

            if (!ReferenceEquals(TransferDictationExercise.SoundUri, null))
            {
                m_bMediaPlayerErrorShowed = false;

                m_oPlayPosition.IsEnabled = true;
                MediaTimeline m_oMediaTimeline = new MediaTimeline((TransferDictationExercise.SoundUri));
                m_oMediaTimeline.CurrentTimeInvalidated += oMediaTimeline_CurrentTimeInvalidated;
                m_oMediaTimeline.Completed += oMediaTimeline_Completed;
                Storyboard.SetTarget(m_oMediaTimeline, m_oSound);

                m_oStoryboard = new Storyboard();
                m_oStoryboard.Children.Add(m_oMediaTimeline);
                //Needed to get the NaturalDuration (See OnMediaOpened function)
                m_oStoryboard.Begin();
                m_oStoryboard.Pause();

                // This is a provisional slider range, used until OnMediaOpened sets the real
                // duration.
                m_oPlayPosition.Maximum = 10;
                m_oTotalPlayTime.Text = "-:--";
            }
            else
            {
                if (!ReferenceEquals(m_oStoryboard, null))
                {
                    m_oMediaManagerControl.IsPlay = false;
                    m_oStoryboard.Stop();
                }
                m_oPlayPosition.IsEnabled = false;
                OnMediaClosed();
            }
        }

        /// <summary>
        /// Plays this instance.
        /// </summary>
        public void Play()
        {
            if (!ReferenceEquals(m_oStoryboard, null))
            {
                m_oMediaManagerControl.IsPlay = true;
                m_oStoryboard.Resume();
            }
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            if (!ReferenceEquals(m_oStoryboard, null))
            {
                m_oMediaManagerControl.IsPlay = false;
                // Begin restarts the clock at zero and Pause holds it there, so Stop rewinds
                // instead of merely halting.
                m_oStoryboard.Begin();
                m_oStoryboard.Pause();
            }
        }

        /// <summary>
        /// Pauses this instance.
        /// </summary>
        public void Pause()
        {
            if (!ReferenceEquals(m_oStoryboard, null))
            {
                m_oMediaManagerControl.IsPlay = false;
                m_oStoryboard.Pause();
            }
        }

        /// <summary>
        /// Added a new break point at the actual position to the time line.
        /// </summary>
        public void AddBreak()
        {
            if (!ReferenceEquals(m_oStoryboard, null))
            {
                DictationBreak oBreakPoint = new DictationBreak();
                oBreakPoint.BreakTime = m_oStoryboard.GetCurrentTime();

                // A break at zero is rejected because the first section always starts at zero; a
                // break there would create an empty section.
                if (oBreakPoint.BreakTime > new TimeSpan(0))
                {
                    TransferDictationExercise.AddDictationBreak(oBreakPoint);
                    UpdateCurrentTime();
                }
                else
                {
                    string strMessage = string.Empty;
                    strMessage = String.Format("Bitte verschieben Sie die Zeitleiste auf den Anfang des neuen Abschnittes");

                    BelleLioMessageBox.Show(
                        Application.Current.MainWindow, strMessage,
                        "Ungültige Abschnitt", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Deletes the break.
        /// </summary>
        /// <param name="oDictationBreak">The o dictation break.</param>
        public void DeleteBreak(DictationBreak oDictationBreak)
        {
            TransferDictationExercise.RemoveDictationBreak(oDictationBreak);
            UpdateCurrentTime();
        }


        #region Parsing Code

        /// <summary>
        /// Displays the text changes caused by the last parsing.
        /// </summary>
        private void DisplayParsingResults()
        {
            m_oDictationText.TextChanged -= m_oDictationText_TextChanged;

            TextRange oContent = new TextRange(m_oDictationText.Document.ContentStart, m_oDictationText.Document.ContentEnd);
            // All backgrounds are cleared first, so errors fixed since the last parse lose their
            // highlight. Alternatives are painted after errors, so where both overlap the
            // alternative colour shows.
            oContent.ApplyPropertyValue(TextElement.BackgroundProperty, null);

            if (TransferDictationExercise.ParsingErrors != null)
            {
                foreach (ParsingError pe in TransferDictationExercise.ParsingErrors)
                {
                    pe.Range.ApplyPropertyValue(TextElement.BackgroundProperty, m_oErrorBrush);
                }
            }

            if (TransferDictationExercise.AlternativTexts != null)
            {
                foreach (Breach oBreach in TransferDictationExercise.AlternativTexts)
                {
                    oBreach.Range.ApplyPropertyValue(TextElement.BackgroundProperty, m_oAlternativeTextBrush);
                }
            }

            // This also re-attaches TextChanged for the context-menu handlers and Merge, which
            // detach it and rely on this call.
            m_oDictationText.TextChanged += m_oDictationText_TextChanged;
        }

        /// <summary>
        /// Parses the author text.
        /// </summary>
        private void ParseAuthorText()
        {
            // The parser reads the FlowDocument, which belongs to the UI thread. Calls from the
            // timer thread are therefore re-dispatched synchronously.
            if (Dispatcher.CheckAccess())
            {
                TransferDictationExercise.ParseAuthorText(m_oDictationText.Document);
            }
            else
            {
                Dispatcher.Invoke(DispatcherPriority.Normal, new ParseAuthorTextDelegate(ParseAuthorText));
            }
        }

        /// <summary>
        /// Gets the alternative on the given position.
        /// </summary>
        /// <param name="oPosition">The position.</param>
        /// <returns>Returns the alternative on the given position. Null if there isn't one.</returns>
        private Breach GetAlternativeOnPosition(TextPointer oPosition)
        {
            if (TransferDictationExercise.AlternativTexts != null)
            {
                foreach (Breach oBreach in TransferDictationExercise.AlternativTexts)
                {
                    if (oBreach.Range.Contains(oPosition))
                    {
                        return oBreach;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Searches for alternative in the given range.
        /// </summary>
        /// <param name="oStart">The start.</param>
        /// <param name="oEnd">The end.</param>
        /// <returns>Returns alternatives with their start or end in the given range.</returns>
        private Collection<Breach> GetAlternativesInRange(TextPointer oStart, TextPointer oEnd)
        {
            // The range is shrunk by one insertion position on each side. An alternative that only
            // touches the selection's outer edge, e.g. a bracket right before it, is then not
            // counted.
            return GetAlternativesInRange(new TextRange(oStart.GetNextInsertionPosition(LogicalDirection.Forward), oEnd.GetNextInsertionPosition(LogicalDirection.Backward)));
        }

        /// <summary>
        /// Searches for alternative in the given range.
        /// </summary>
        /// <param name="oRange">The range.</param>
        /// <returns>Returns alternatives with their start or end in the given range.</returns>
        private Collection<Breach> GetAlternativesInRange(TextRange oRange)
        {
            Collection<Breach> oReturn = new Collection<Breach>();

            if (TransferDictationExercise.AlternativTexts != null)
            {
                foreach (Breach oBreach in TransferDictationExercise.AlternativTexts)
                {
                    // An alternative is counted when either end lies inside the range, so partly
                    // selected alternatives are included.
                    if (oRange.Contains(oBreach.Start) || oRange.Contains(oBreach.End))
                    {
                        oReturn.Add(oBreach);
                    }
                }
            }

            return oReturn;
        }

        /// <summary>
        /// Stops the text update.
        /// </summary>
        public void StopTextUpdate()
        {
            m_oParsingTimer.Stop();
        }

        #endregion Parsing Code

        #region Context Menu

        /// <summary>
        /// Handles the ContextMenuOpening event of the m_oDictationDocument control.
        /// Prepares the contextmenu for the given case.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.ContextMenuEventArgs"/> instance containing the event data.</param>
        private void m_oDictationText_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Snapping returns the nearest text position even when the click is beside the text,
            // so GetAlternativeOnPosition always gets a position.
            TextPointer oPosition = m_oDictationText.GetPositionFromPoint(new Point(e.CursorLeft, e.CursorTop), true);
            Breach oAlternativ = GetAlternativeOnPosition(oPosition);

            //Is there a marked text ...
            if (m_oDictationText.Selection.Start.CompareTo(m_oDictationText.Selection.End) != 0 &&
                m_oDictationText.Selection.Contains(oPosition))
            {
                //... and does it contain anything that could be marked as an alternative
                Collection<Breach> oAlternatives = GetAlternativesInRange(m_oDictationText.Selection.Start, m_oDictationText.Selection.End);
                // The alternative under the mouse is counted even when it lies outside the
                // selection, so the menu choice covers what was clicked.
                if (oAlternativ != null && !oAlternatives.Contains(oAlternativ))
                {
                    oAlternatives.Add(oAlternativ);
                }

                // - no alternative in the marked text
                if (oAlternatives.Count == 0)
                {
                    m_miCreateAlternative.Visibility = Visibility.Collapsed;
                    m_miMarkAsAlternative.Visibility = Visibility.Visible;
                    m_miUnmarkAlternative.Visibility = Visibility.Collapsed;
                    m_miAddAlternative.Visibility = Visibility.Collapsed;
                }
                // - one alternative in the marked text
                else if (oAlternatives.Count == 1)
                {
                    m_miCreateAlternative.Visibility = Visibility.Collapsed;
                    m_miMarkAsAlternative.Visibility = Visibility.Collapsed;
                    m_miUnmarkAlternative.Visibility = Visibility.Visible;
                    m_miAddAlternative.Visibility = Visibility.Visible;
                }
                // - more than one alternative i the text: replace / insert not possible
                else
                {
                    m_miCreateAlternative.Visibility = Visibility.Collapsed;
                    m_miMarkAsAlternative.Visibility = Visibility.Collapsed;
                    m_miUnmarkAlternative.Visibility = Visibility.Visible;
                    m_miAddAlternative.Visibility = Visibility.Collapsed;
                }
            }
            // no marked text, replace / insert on current possition
            else
            {
                // place caret on position of right mouse click
                m_oDictationText.Selection.Select(oPosition, oPosition);

                // is the current position part of an alternative
                if (oAlternativ == null)
                {
                    m_miCreateAlternative.Visibility = Visibility.Visible;
                    m_miMarkAsAlternative.Visibility = Visibility.Collapsed;
                    m_miUnmarkAlternative.Visibility = Visibility.Collapsed;
                    m_miAddAlternative.Visibility = Visibility.Collapsed;
                }
                else
                {
                    m_miCreateAlternative.Visibility = Visibility.Collapsed;
                    m_miMarkAsAlternative.Visibility = Visibility.Collapsed;
                    m_miUnmarkAlternative.Visibility = Visibility.Visible;
                    m_miAddAlternative.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Handles the Click event of the m_miMarkAsAlternative control.
        /// Creates an empty alternative or marks the selected text as alternative.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void m_miMarkAsAlternative_Click(object sender, RoutedEventArgs e)
        {
            // The exercise's PropertyChanged and the box's TextChanged are detached while brackets
            // are inserted and parsed. The intermediate text then triggers neither highlighting
            // nor the parsing timer. DisplayParsingResults re-attaches TextChanged and the last
            // line re-attaches PropertyChanged.
            TransferDictationExercise.PropertyChanged -= TransferElement_PropertyChanged;
            m_oDictationText.TextChanged -= m_oDictationText_TextChanged;
            #region create empty
            // document is empty
            if (m_oDictationText.Selection.Start.Paragraph == null)
            {
                TextRange oContent = new TextRange(m_oDictationText.Document.ContentStart,
                                                    m_oDictationText.Document.ContentEnd);
                oContent.Text = "[/]";
                m_oDictationText.CaretPosition = oContent.End.GetNextInsertionPosition(LogicalDirection.Backward);
            }
            // no selection -- new alternative at current position
            else if (m_oDictationText.Selection.Start.Equals(m_oDictationText.Selection.End))
            {
                m_oDictationText.Selection.Start.InsertTextInRun(string.Format("[/]"));
                // After inserting at the caret, it moves two insertion positions forward from the
                // selection end.
                m_oDictationText.CaretPosition =
                    m_oDictationText.Selection.End.GetNextInsertionPosition(LogicalDirection.Forward).
                        GetNextInsertionPosition(LogicalDirection.Forward);
            }
            #endregion create empty
            #region make real
            // text has been marked -- mark the selection as a alternative
            else
            {
                // The selection is wrapped: Haus becomes [Haus/]. The caret goes before the
                // closing bracket, ready for the next option.
                m_oDictationText.Selection.Start.InsertTextInRun(string.Format("["));
                m_oDictationText.Selection.End.InsertTextInRun(string.Format("/]"));
                m_oDictationText.CaretPosition =
                    m_oDictationText.Selection.End.GetNextInsertionPosition(LogicalDirection.Backward);
            }
            #endregion make real

            //start parsing to colour the alternative
            ParseAuthorText();
            // Highlights are drawn now, because the PropertyChanged that would normally trigger
            // DisplayParsingResults is detached.
            DisplayParsingResults();
            TransferDictationExercise.PropertyChanged += TransferElement_PropertyChanged;
        }

        /// <summary>
        /// Handles the Click event of the m_miAddAlternative control.
        /// Adds a new possibility to an existing alternative.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void m_miAddAlternative_Click(object sender, RoutedEventArgs e)
        {
            TransferDictationExercise.PropertyChanged -= TransferElement_PropertyChanged;
            m_oDictationText.TextChanged -= m_oDictationText_TextChanged;
            //Logic: Check for the alternative
            Breach oAlternativ = GetAlternativeOnPosition(m_oDictationText.CaretPosition);
            if (oAlternativ == null)
            {
                Collection<Breach> oAlternatives = GetAlternativesInRange(m_oDictationText.Selection.Start,
                                                                          m_oDictationText.Selection.End);
                if (oAlternatives.Count == 1)
                {
                    oAlternativ = oAlternatives[0];
                }
            }

            // A separator is inserted just inside the closing bracket of the alternative at the caret,
            // or else of the one alternative in the selection.
            oAlternativ.End.GetNextInsertionPosition(LogicalDirection.Backward).InsertTextInRun(string.Format(" / "));

            // start parsing to colour the new alternative
            ParseAuthorText();
            DisplayParsingResults();
            m_oDictationText.CaretPosition = oAlternativ.End.GetNextInsertionPosition(LogicalDirection.Backward);
            TransferDictationExercise.PropertyChanged += TransferElement_PropertyChanged;
        }

        /// <summary>
        /// Handles the Click event of the m_miUnmarkAlternative control.
        /// Replaces the marked alternative with one possibility.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void m_miUnmarkAlternative_Click(object sender, RoutedEventArgs e)
        {
            TransferDictationExercise.PropertyChanged -= TransferElement_PropertyChanged;
            m_oDictationText.TextChanged -= m_oDictationText_TextChanged;
            // get alternatives to remove from selected text
            Collection<Breach> oAlternatives = GetAlternativesInRange(m_oDictationText.Selection.Start,
                                                                      m_oDictationText.Selection.End);
            Breach oAlternativ = GetAlternativeOnPosition(m_oDictationText.CaretPosition);
            if (oAlternativ != null && !oAlternatives.Contains(oAlternativ))
            {
                oAlternatives.Add(oAlternativ);
            }

            // remove alternative tag and all but first result
            foreach (Breach oAlter in oAlternatives)
            {
                // The standard solution range comes from the cloze parsing rules; only that text
                // survives the unmarking.
                TextRange oSolution = ClozeParsingServices.GetStandardSolutionRange(oAlter.Range);
                if (oSolution != null)
                {
                    // remove result before standard solution
                    TextPointer oCurrent = oAlter.Start;
                    do
                    {
                        // Deletes one character at a time, from the opening bracket forward, until
                        // the position reaches the start of the standard solution. This strips the
                        // bracket and every option before the solution. The pointer is re-snapped
                        // to an insertion position after each deletion, because the run shrinks
                        // under it.
                        oCurrent.DeleteTextInRun(1);
	                    TextPointer oNext = oCurrent.GetInsertionPosition(LogicalDirection.Forward);
                        oCurrent = oNext;
                    }
                    while (oCurrent.CompareTo(oSolution.Start) < 0);
                    // remove result after standard solution
                    oCurrent = oSolution.End.GetInsertionPosition(LogicalDirection.Forward);
                    do
                    {
                        oCurrent.DeleteTextInRun(1);
                        TextPointer oNext = oCurrent.GetInsertionPosition(LogicalDirection.Forward);
                        oCurrent = oNext;
                    }
                    while (oCurrent.CompareTo(oAlter.End) < 0);
                }
                else
                {
                    // With no standard solution, only the two characters at the first insertion
                    // position inside the alternative are deleted.
                    oAlter.Start.GetInsertionPosition(LogicalDirection.Forward).DeleteTextInRun(2);
                }
            }

            // start parsing to colour the new alternative
            ParseAuthorText();
            DisplayParsingResults();
            TransferDictationExercise.PropertyChanged += TransferElement_PropertyChanged;
        }
        #endregion Context Menu

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// True after Dispose has run.
        /// </summary>
        protected bool Disposed { get { return disposed; } }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated Dispose calls do nothing. From the finalizer only the flag is set, because
            // the handlers belong to managed objects.
            if (!disposed)
            {
                if (disposing)
                {
                    m_oParsingTimer.Elapsed -= m_oParsingTimer_Elapsed;
                    if (m_oSound != null)
                    {
                        m_oSound.MediaFailed -= m_oSound_MediaFailed;
                        m_oSound.MediaOpened -= m_oSound_MediaOpened;
                    }
                    TransferDictationExercise.PropertyChanged -= TransferElement_PropertyChanged;
                    m_oTextStyleForDatabinding.PropertyChanged -= oTextStyle_PropertyChanged;
                }

                disposed = true;
            }
        }

        ~DictationExercisePlayerControl()
        {
            Dispose(false);
        }
        #endregion private methods


        public bool AllowUnderline
        {
            get { return false; }
        }

        public bool AllowColor
        {
            get { return false; }
        }

        public TextStyle TextStyle
        {
            get
            {
                // TextStyle serves two targets. While the label row is selected it reads and
                // writes the label style, otherwise the dictation text style.
                if (IsControlRectSelected)
                {
                    return ControlTextStyle;
                }
                return DictationTextStyle;
            }
            set
            {
                if (IsControlRectSelected)
                {
                    ControlTextStyle = value;
                }
                else
                {
                    DictationTextStyle = value;
                }
            }

        }

        public TextStyle DictationTextStyle
        {
            get
            {
                // The style object is refreshed from the exercise with its handler detached.
                // Loading values therefore does not fire oTextStyle_PropertyChanged and write them
                // straight back.
                m_oTextStyleForDatabinding.PropertyChanged -= oTextStyle_PropertyChanged;

                m_oTextStyleForDatabinding.TextFontName = TransferDictationExercise.TextFont;
                m_oTextStyleForDatabinding.TextFontSize = (int)TransferDictationExercise.TextSize;
                m_oTextStyleForDatabinding.TextBold = TransferDictationExercise.TextBold;
                m_oTextStyleForDatabinding.TextItalic = TransferDictationExercise.TextItalic;
                m_oTextStyleForDatabinding.TextColor = TransferDictationExercise.TextBrush as SolidColorBrush;
                m_oTextStyleForDatabinding.IsColorAllowed = false;
                m_oTextStyleForDatabinding.IsUnderlineAllowed = false;
                m_oTextStyleForDatabinding.ParagraphLineSpacing = TransferDictationExercise.ParagraphLineSpacing;

                m_oTextStyleForDatabinding.PropertyChanged += oTextStyle_PropertyChanged;

                return m_oTextStyleForDatabinding;
            }
            set
            {
                // The incoming style is copied into the bound instance, then only its non-null
                // fields are pushed to the exercise, so null fields keep the exercise's current
                // values.
                m_oTextStyleForDatabinding.Copy(value);

                if (!ReferenceEquals(m_oTextStyleForDatabinding.FontFamily, null))
                {
                    TransferDictationExercise.TextFont = m_oTextStyleForDatabinding.FontFamily.ToString();
                }
                if (!ReferenceEquals(m_oTextStyleForDatabinding.TextFontSize, null))
                {
                    TransferDictationExercise.TextSize = m_oTextStyleForDatabinding.TextFontSize.Value;
                }
                if (!ReferenceEquals(m_oTextStyleForDatabinding.TextBold, null))
                {
                    TransferDictationExercise.TextBold = m_oTextStyleForDatabinding.TextBold.Value;
                }
                if (!ReferenceEquals(m_oTextStyleForDatabinding.TextItalic, null))
                {
                    TransferDictationExercise.TextItalic = m_oTextStyleForDatabinding.TextItalic.Value;
                }

                if (!ReferenceEquals(m_oTextStyleForDatabinding.TextColor, null))
                {
                    // The box background is derived from the text colour through the caret brush
                    // converter.
                    m_oDictationText.Background = new CaretBrushConverter().Convert(m_oTextStyleForDatabinding.TextColor, null, null, null) as Brush;
                    TransferDictationExercise.TextBrush = m_oTextStyleForDatabinding.TextColor;
                }

                if (!ReferenceEquals(m_oTextStyleForDatabinding.ParagraphLineSpacing, null) &&
                    !(TransferDictationExercise.ParagraphLineSpacing == m_oTextStyleForDatabinding.ParagraphLineSpacing))
                {
                    if (m_oTextStyleForDatabinding.ParagraphLineSpacing != null)
                        TransferDictationExercise.ParagraphLineSpacing =
                            m_oTextStyleForDatabinding.ParagraphLineSpacing.Value;
                }

                // The new style is reapplied to the whole document right away.
                SetTextStyle(m_oDictationText.Document);
            }
        }

        /// <summary>
        /// Edits made on the bound style object are written back through the setter for whichever
        /// target is selected.
        /// </summary>
        private void oTextStyle_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsControlRectSelected)
            {
                ControlTextStyle = sender as TextStyle;
            }
            else
            {
                DictationTextStyle = sender as TextStyle;
            }
        }

        public TextStyle ControlTextStyle
        {
            get
            {
                // Same detach, refresh and re-attach pattern as DictationTextStyle. The label
                // style allows underline and has no line spacing.
                m_oControlTextStyleForDatabinding.PropertyChanged -= oTextStyle_PropertyChanged;

                m_oControlTextStyleForDatabinding.TextFontName = TransferDictationExercise.ControlTextFont;
                m_oControlTextStyleForDatabinding.TextFontSize = (int)TransferDictationExercise.ControlTextSize;
                m_oControlTextStyleForDatabinding.TextBold = TransferDictationExercise.ControlTextBold;
                m_oControlTextStyleForDatabinding.TextItalic = TransferDictationExercise.ControlTextItalic;
                m_oControlTextStyleForDatabinding.TextUnderline = TransferDictationExercise.ControlTextUnderline;
                m_oControlTextStyleForDatabinding.TextColor = TransferDictationExercise.ControlTextBrush as SolidColorBrush;
                m_oControlTextStyleForDatabinding.IsUnderlineAllowed = true;
                m_oControlTextStyleForDatabinding.IsParagraphLineSpacingAllowed = false;
                m_oControlTextStyleForDatabinding.PropertyChanged += oTextStyle_PropertyChanged;

                return m_oControlTextStyleForDatabinding;

            }
            set
            {
                m_oControlTextStyleForDatabinding.Copy(value);

                if (!ReferenceEquals(m_oControlTextStyleForDatabinding.FontFamily, null))
                {
                    TransferDictationExercise.ControlTextFont = m_oControlTextStyleForDatabinding.FontFamily.ToString();
                }
                if (!ReferenceEquals(m_oControlTextStyleForDatabinding.TextFontSize, null))
                {
                    TransferDictationExercise.ControlTextSize = m_oControlTextStyleForDatabinding.TextFontSize.Value;
                }
                if (!ReferenceEquals(m_oControlTextStyleForDatabinding.TextBold, null))
                {
                    TransferDictationExercise.ControlTextBold = m_oControlTextStyleForDatabinding.TextBold.Value;
                }
                if (!ReferenceEquals(m_oControlTextStyleForDatabinding.TextItalic, null))
                {
                    TransferDictationExercise.ControlTextItalic = m_oControlTextStyleForDatabinding.TextItalic.Value;
                }
                if (!ReferenceEquals(m_oControlTextStyleForDatabinding.TextUnderline, null))
                {
                    TransferDictationExercise.ControlTextUnderline = m_oControlTextStyleForDatabinding.TextUnderline;
                }
                if (!ReferenceEquals(m_oControlTextStyleForDatabinding.TextColor, null))
                {
                    TransferDictationExercise.ControlTextBrush = m_oControlTextStyleForDatabinding.TextColor;
                }
            }
        }

        private void Grid_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            IsControlRectSelected = true;
        }

        /// <summary>
        /// Selection of the label row decides which style TextStyle edits.
        /// </summary>
        public bool IsControlRectSelected
        {
            get { return m_bControlRectSelected; }
            set
            {
                // State changes only on a real toggle. Selecting focuses the dashed rectangle,
                // which takes focus from the text box. Focusing the text box clears the selection
                // again.
                if (value != m_bControlRectSelected)
                {
                    m_bControlRectSelected = value;
                    if (value)
                    {
                        m_oControlSelectionRect.Visibility = Visibility.Visible;
                        m_oControlSelectionRect.Focus();
                    }
                    else
                    {
                        m_oControlSelectionRect.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        private void m_oDictationText_GotFocus(object sender, RoutedEventArgs e)
        {
            IsControlRectSelected = false;
        }

        private void m_oLabelGrid_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // The hover frame shows only in edit mode, because only then can the label row be
            // selected.
            if (IsEditMode)
                m_oControlMouseOverRect.Visibility = Visibility.Visible;
        }

        private void m_oLabelGrid_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            m_oControlMouseOverRect.Visibility = Visibility.Hidden;
        }

        public void NewSoundfileSelected()
        {
            // Marks the next MediaOpened to offer clearing the existing breaks.
            m_bNewSoundfileSelected = true;
        }

        public void Merge(DictationExercise oDictationExercise)
        {
            m_oDictationText.TextChanged -= m_oDictationText_TextChanged;

            TextRange oTextRange = new TextRange(m_oDictationText.Document.ContentStart, m_oDictationText.Document.ContentEnd);
            // The box's text is replaced by the merged exercise's text with TextChanged detached,
            // so DictationParent is not updated from it. DisplayParsingResults re-attaches the
            // handler at the end.
            oTextRange.Text = oDictationExercise.DictationText;

            DictationTextStyle = GetTextStyleFromTransferObject();
            // TextStyle is announced so bound style editors reload the merged values.
            OnPropertyChanged("TextStyle");

            ParseAuthorText();
            DisplayParsingResults();
        }

        public TextBoxBase DictationTextControl
        {
            get { return m_oDictationText; }
        }

        public void SetTextBoxStyle(Style oStyle)
        {
            m_oDictationText.Style = oStyle;
        }
    }
}
