/*
 * Edits a number in three text boxes (whole number, numerator, denominator) and keeps them in sync
 * with one joined string such as "2 3/4" in FullText. Typed text is checked in preview handlers:
 * TryGeneratorFullText joins the proposed box contents and accepts them only if the result matches
 * a decimal, fraction or mixed-fraction pattern. Typing a space or slash moves text between boxes
 * and switches IncludesWhitespace/IncludesSlash instead. Box changes rebuild FullText through
 * CheckNotifyDelete, and an outside write to FullText is split back into the boxes, with two flags
 * stopping each path from re-triggering the other. Arrow, Delete and Backspace keys move the caret
 * between boxes or raise Leave events at the edges, and a one-shot timer raises DelayedTextChanged
 * once input pauses.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Markup;
using System.Globalization;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Media;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Timers;

namespace SharedElements.MathControls
{
    /// <summary>
    /// Interaction logic for FractionInputControl.xaml
    /// </summary>
    public partial class FractionInputControl : UserControl
    {
        #region Events
        /// <summary>
        /// Raised when a key would move the caret out of the control at that edge, so a containing
        /// editor can decide where focus goes next.
        /// </summary>
        public event EventHandler NotifyLeaveLeft;
        public event EventHandler NotifyLeaveRight;
        public event EventHandler NotifyLeaveUp;
        public event EventHandler NotifyLeaveDown;
        /// <summary>
        /// Raised by CheckNotifyDelete when the rebuilt FullText is empty, i.e. all boxes are empty
        /// and neither separator is active.
        /// </summary>
        public event EventHandler NotifyDelete;
        /// <summary>
        /// Raised at the end of OnFullTextChanged on every FullText change, including changes made
        /// from the boxes themselves and null values.
        /// </summary>
        public event EventHandler TextChanged;
        #endregion

        #region Delayed TextChanged Event and Routed Event
        /// <summary>
        /// CLR wrapper for the bubbling routed event, so handlers can be attached in XAML or code
        /// like any routed event.
        /// </summary>
        public event RoutedEventHandler DelayedTextChanged
        {
            add { AddHandler(DelayedTextChangedEvent, value); }
            remove { RemoveHandler(DelayedTextChangedEvent, value); }
        }
        /// <summary>
        /// There are 2 reasons for a delayed changed event:
        /// 1) filter out the temporary states between WholNumber, Numerator and Denominator input
        /// 2) wait until the user stops editing the solution before firing the event (some handlers may be time consuming, e.g. validity checks)
        /// </summary>
        public static readonly RoutedEvent DelayedTextChangedEvent = EventManager.RegisterRoutedEvent("DelayedTextChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(FractionInputControl));
        /// <summary>
        /// Raises the event with this control as source; it must run on the UI thread, which is why
        /// the timer handler goes through the Dispatcher.
        /// </summary>
        private void RaiseDelayedTextChangedEvent()
        {
            RoutedEventArgs oNewArgs = new RoutedEventArgs(DelayedTextChangedEvent);
            RaiseEvent(oNewArgs);
        }

        /// <summary>
        /// Delegate type used only to marshal RaiseDelayedTextChangedEvent through
        /// Dispatcher.Invoke.
        /// </summary>
        private delegate void RaiseDelayedTextChangedEventDelegate();
        /// <summary>
        /// The System.Timers.Timer has no SynchronizingObject, so Elapsed runs on a pool thread;
        /// Invoke blocks that thread until the UI thread has raised the routed event.
        /// </summary>
        private void oDelayedTextChangedTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            Dispatcher.Invoke(new RaiseDelayedTextChangedEventDelegate(RaiseDelayedTextChangedEvent));
        }
        #endregion

        #region Dependency Properties
        /// <summary>
        /// Used to change the appearance (e.g., caption correct/incorrect solution) at runtime
        /// </summary>
        public static readonly DependencyProperty TextDecorationsProperty = DependencyProperty.Register("TextDecorations", typeof(TextDecorationCollection), MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// In these static initializers GetCurrentMethod is the static constructor, so
        /// DeclaringType resolves to FractionInputControl as the owner type. IsReadOnly defaults to
        /// false.
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof(bool), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(false));
        /// <summary>
        /// Mirrors of the three box texts, written by the box TextChanged handlers and parsed by
        /// WholeNumber, Numerator and Denominator.
        /// </summary>
        public static readonly DependencyProperty WholeNumberStringProperty = DependencyProperty.Register("WholeNumberString", typeof(string), MethodBase.GetCurrentMethod().DeclaringType);
        public static readonly DependencyProperty NumeratorStringProperty = DependencyProperty.Register("NumeratorString", typeof(string), MethodBase.GetCurrentMethod().DeclaringType);
        public static readonly DependencyProperty DenominatorStringProperty = DependencyProperty.Register("DenominatorString", typeof(string), MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Writing FullText runs FullTextChanged, which splits the string into the boxes unless
        /// CheckNotifyDelete is the one writing it.
        /// </summary>
        public static readonly DependencyProperty FullTextProperty = DependencyProperty.Register("FullText", typeof(string), MethodBase.GetCurrentMethod().DeclaringType, new FrameworkPropertyMetadata(FullTextChanged));

        public TextDecorationCollection TextDecorations
        {
            get { return (TextDecorationCollection)GetValue(TextDecorationsProperty); }
            set { SetValue(TextDecorationsProperty, value); }
        }
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Accepts an optional minus and a decimal number using the current culture's separator,
        /// read when the control is created. Partial states typing passes through also match, e.g.
        /// empty text, a lone "-", "0" or "12." with nothing after the separator.
        /// </summary>
        private Regex m_oRegExDecimal = new Regex(@"\A[-]?(([0]?|[[1-9][0-9]*]?)|(([0]{1}|[[1-9][0-9]*]?)" + Regex.Escape(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) + @"[0-9]*))\z");
        /// <summary>
        /// A plain fraction: optional minus, numerator, one "/", optional minus, denominator.
        /// Either side may be empty, so "3/", "/" and "3/-4" all match while the user is still
        /// typing.
        /// </summary>
        private Regex m_oRegExFraction = new Regex(@"\A[-]?([0]?|[[1-9][0-9]*]?)\/{1}[-]?([0-9]?|[[1-9][0-9]*]?)\z");
        /// <summary>
        /// A mixed number: a whole part that is a lone "-" or digits not starting with 0, exactly
        /// one whitespace, then a fraction as above. "2 3/4" and "- 3/4" match; "0 1/2" and " 3/4"
        /// do not.
        /// </summary>
        private Regex m_oRegExMixedFraction = new Regex(@"\A([-]|[-]?[1-9][0-9]*)\s{1}[-]?([0]?|[[1-9][0-9]*]?)\/{1}[-]?([0-9]?|[[1-9][0-9]*]?)\z");

        public string WholeNumberString
        {
            get { return (string)GetValue(WholeNumberStringProperty); }
            set { SetValue(WholeNumberStringProperty, value); }
        }
        
        public string NumeratorString
        {
            get { return (string)GetValue(NumeratorStringProperty); }
            set { SetValue(NumeratorStringProperty, value); }
        }

        public string DenominatorString
        {
            get { return (string)GetValue(DenominatorStringProperty); }
            set { SetValue(DenominatorStringProperty, value); }
        }

        public string FullText
        {
            get { return (string)GetValue(FullTextProperty); }
            set { SetValue(FullTextProperty, value); }
        }

        private static void FullTextChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((sender as FractionInputControl)).OnFullTextChanged(e.NewValue as string);
        }

        /// <summary>
        /// True only while OnFullTextChanged writes the boxes; CheckNotifyDelete checks it so box
        /// and flag changes made during the split don't rebuild FullText from half-written boxes.
        /// </summary>
        private bool m_bIsFullTextLoaded = false;
        /// <summary>
        /// Splits a full solution string into the three boxes: no space and no slash goes to the
        /// whole number with the fraction cleared, "w n/d" into all three, and "n/d" into numerator
        /// and denominator with the whole number cleared.
        /// </summary>
        private void OnFullTextChanged(string strFullText)
        {
            // Set by CheckNotifyDelete while it writes FullText from the boxes; splitting that
            // value again would rewrite the boxes and re-enter CheckNotifyDelete through their
            // TextChanged events.
            if (!m_bNoFullTextLoading)
            {
                if (strFullText != null)
                {
                    // Must be set before the flags below, because their change callbacks call
                    // CheckNotifyDelete.
                    m_bIsFullTextLoaded = true;
                    int iWhiteSpace = strFullText.IndexOf(" ");
                    int iSlash = strFullText.IndexOf("/");
                    // The flags are derived from the string alone; NumericValue and the key
                    // handlers then use them to know which layout is active.
                    IncludesWhitespace = (iWhiteSpace == -1 ? false : true);
                    IncludesSlash = (iSlash == -1 ? false : true);
                    if (iWhiteSpace == -1 && iSlash == -1)
                    {
                        m_tbWholeNumber.Text = strFullText;
                        m_tbNumerator.Text = string.Empty;
                        m_tbDenominator.Text = string.Empty;
                    }
                    else
                        if (iWhiteSpace != -1)
                        {
                            // Example "2 3/4": space at 1 and slash at 3, so whole "2", numerator
                            // Substring(2, 1) = "3", denominator "4".
                            m_tbWholeNumber.Text = strFullText.Substring(0, iWhiteSpace);
                            if (IncludesSlash)
                            {
                                m_tbNumerator.Text = strFullText.Substring(iWhiteSpace + 1, iSlash - iWhiteSpace - 1);
                                m_tbDenominator.Text = strFullText.Substring(iSlash + 1);
                            }
                        }
                        else
                        {
                            // Example "3/4": slash at 1, so whole cleared, numerator "3",
                            // denominator "4".
                            m_tbWholeNumber.Text = string.Empty;
                            m_tbNumerator.Text = strFullText.Substring(0, iSlash);
                            m_tbDenominator.Text = strFullText.Substring(iSlash + 1);
                        }

                    m_bIsFullTextLoaded = false;
                }
            }
            // Runs whether or not the split was skipped, so listeners hear about changes that came
            // from the boxes too.
            if (TextChanged != null)
                TextChanged(this, new EventArgs());
        }

        /// <summary>
        /// True when the layout is a mixed number, meaning a space separates whole number and
        /// numerator in the joined string; read by TryGeneratorFullText, CheckNotifyDelete,
        /// NumericValue and the key handlers.
        /// </summary>
        public bool IncludesWhitespace
        {
            get { return (bool)GetValue(IncludesWhitespaceProperty); }
            set { SetValue(IncludesWhitespaceProperty, value); }
        }
        public static readonly DependencyProperty IncludesWhitespaceProperty = DependencyProperty.Register("IncludesWhitespace", typeof(bool), MethodBase.GetCurrentMethod().DeclaringType, new FrameworkPropertyMetadata(IncludesWhitespaceChanged));
        /// <summary>
        /// Any toggle rebuilds FullText, so the joined string gains or drops its separator right
        /// away.
        /// </summary>
        private static void IncludesWhitespaceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((sender as FractionInputControl)).CheckNotifyDelete();
        }

        /// <summary>
        /// True when a fraction is present, meaning a "/" separates numerator and denominator in
        /// the joined string.
        /// </summary>
        public bool IncludesSlash
        {
            get { return (bool)GetValue(IncludesSlashProperty); }
            set { SetValue(IncludesSlashProperty, value); }
        }
        public static readonly DependencyProperty IncludesSlashProperty = DependencyProperty.Register("IncludesSlash", typeof(bool), MethodBase.GetCurrentMethod().DeclaringType, new FrameworkPropertyMetadata(IncludesSlashChanged));

        private static void IncludesSlashChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ((sender as FractionInputControl)).CheckNotifyDelete();
        }
        #endregion

        #region Get Numeric Value of whole fraction string
        /// <summary>
        /// Parses WholeNumberString with the current culture after dropping one leading '+'. Null,
        /// empty or unparseable text gives NaN.
        /// </summary>
        public double WholeNumber
        {
            get
            {
                string wholeNumber = WholeNumberString;
                if (wholeNumber != null && wholeNumber.IndexOf('+') == 0)
                    wholeNumber = wholeNumber.Substring(1);

                double value = Double.NaN;
                // In a mixed number a lone "-" counts as -1, so its sign applies to the fraction:
                // "- 3/4" reads as -1 here and NumericValue gives -0.75.
                if (wholeNumber != null && IncludesWhitespace && wholeNumber.Length == 1 && wholeNumber[0].Equals('-'))
                    value = -1;
                else if (!String.IsNullOrEmpty(wholeNumber))
                {
                    // A failed parse writes 0, so the part is set back to NaN.
                    if (!Double.TryParse(wholeNumber, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                        value = Double.NaN;
                }

                return value;
            }
        }

        /// <summary>
        /// Same parsing as WholeNumber but without the lone-minus case, so "-" alone yields NaN.
        /// </summary>
        public double Numerator
        {
            get
            {
                string numerator = NumeratorString;
                if (numerator != null && numerator.IndexOf('+') == 0)
                    numerator = numerator.Substring(1);

                double value = Double.NaN;
                if (!String.IsNullOrEmpty(numerator))
                {
                    if (!Double.TryParse(numerator, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                        value = Double.NaN;
                }

                return value;
            }
        }

        /// <summary>
        /// A "0" denominator parses to 0; NumericValue then returns the IEEE result of dividing by
        /// zero, an infinity or NaN.
        /// </summary>
        public double Denominator
        {
            get
            {
                string denominator = DenominatorString;
                if (denominator != null && denominator.IndexOf('+') == 0)
                    denominator = denominator.Substring(1);

                double value = Double.NaN;
                if (!String.IsNullOrEmpty(denominator))
                {
                    if (!Double.TryParse(denominator, NumberStyles.Float, CultureInfo.CurrentCulture, out value))
                        value = Double.NaN;
                }

                return value;
            }
        }

        /// <summary>
        /// Turns the delayed event on for all instances by default; the flag is static and shared
        /// by every control.
        /// </summary>
        static FractionInputControl()
        {
            IsRaiseDelayedTextChangedEnabled = true;
        }

        // used to filter out esp. backspace chars while deleting a solution
        public static bool IsRaiseDelayedTextChangedEnabled { get; set; }

        /// <summary>
        /// Combines the three parts by layout. Plain whole number: its value, which may be a
        /// decimal. Mixed: the sign of the whole times (|whole|·d + n)/d, so "-2 3/4" gives
        /// -(2·4+3)/4 = -2.75. Fraction only: n/d. A NaN part makes the mixed or fraction result
        /// NaN.
        /// </summary>
        public double NumericValue
        {
            get
            {
                double value = Double.NaN;
                double whole = WholeNumber;
                double numerator = Numerator;
                double denominator = Denominator;

                // No separator at all, so the whole-number box holds the complete value, e.g.
                // "1.5".
                if (!IncludesWhitespace && !IncludesSlash)
                {
                    value = whole;
                }
                else if (IncludesWhitespace)
                {
                    if (!Double.IsNaN(whole) && !Double.IsNaN(numerator) && !Double.IsNaN(denominator))
                    {
                        // Not null here, since a null string would have made whole NaN and skipped
                        // this branch.
                        string wholeString = WholeNumberString;
                        if (wholeString != null && wholeString.IndexOf('+') == 0)
                            wholeString = wholeString.Substring(1);

                        if (wholeString.Length == 1 && wholeString[0].Equals('-')) // -1 3/4 = -0.75
                            value = Math.Sign(whole) * (numerator / denominator);
                        else
                            value = Math.Sign(whole) * ((Math.Abs(whole) * denominator + numerator) / denominator);
                    }

                }
                else
                    if (!Double.IsNaN(numerator) && !Double.IsNaN(denominator))
                    value = numerator / denominator;

                return value;
            }
        }
        #endregion

        /// <summary>
        /// AutoReset false makes the timer fire once per Start, so each pause in typing raises
        /// DelayedTextChanged once.
        /// </summary>
        public FractionInputControl()
        {
            InitializeComponent();

            m_oDelayedTextChangedTimer.Elapsed += new ElapsedEventHandler(oDelayedTextChangedTimer_Elapsed);
            m_oDelayedTextChangedTimer.AutoReset = false;
        }
        #region WholeNumber
        /// <summary>
        /// Builds the text the box would have after the input replaces the selection. Example: text
        /// "12", selection start 1 length 1, input "5" gives "1" then "15". That text is then
        /// validated before WPF applies it.
        /// </summary>
        private void m_tbWholeNumber_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string tempWholeNumberString = m_tbWholeNumber.Text;
            if (m_tbWholeNumber.SelectionLength > 0)
            {
                tempWholeNumberString = m_tbWholeNumber.Text.Substring(0, m_tbWholeNumber.SelectionStart);
                tempWholeNumberString += m_tbWholeNumber.Text.Substring(m_tbWholeNumber.SelectionStart + m_tbWholeNumber.SelectionLength);
            }
            string tempResultString = tempWholeNumberString.Insert(m_tbWholeNumber.SelectionStart, e.Text);

            // A non-empty whole number beside an existing fraction makes the layout mixed;
            // emptying it returns to a plain fraction.
            if (tempResultString.Length > 0 && IncludesSlash)
                IncludesWhitespace = true;
            else
                if (tempResultString.Length == 0 && IncludesSlash)
                    IncludesWhitespace = false;
            // Handled = true cancels the keystroke. TryGeneratorFullText also returns false after
            // it has moved text between boxes itself, so the original input isn't applied a second
            // time.
            e.Handled = !TryGeneratorFullText(tempResultString, m_tbNumerator.Text, m_tbDenominator.Text);
            // At this point FullText still reflects the state before this input, since the box
            // updates FullText only after its text changes.
            StartTimer();
        }
        #endregion
        #region Numerator
        /// <summary>
        /// Same preview validation as the whole-number box, with the proposed text placed in the
        /// numerator.
        /// </summary>
        private void m_tbNumerator_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string tempNumeratorString = m_tbNumerator.Text;
            if (m_tbNumerator.SelectionLength > 0)
            {
                tempNumeratorString = m_tbNumerator.Text.Substring(0, m_tbNumerator.SelectionStart);
                tempNumeratorString += m_tbNumerator.Text.Substring(m_tbNumerator.SelectionStart + m_tbNumerator.SelectionLength);
            }
            string tempResultString = tempNumeratorString.Insert(m_tbNumerator.SelectionStart, e.Text);
            e.Handled = !TryGeneratorFullText(m_tbWholeNumber.Text, tempResultString, m_tbDenominator.Text);
            StartTimer();
        }
        #endregion
        #region Denominator
        /// <summary>
        /// Same preview validation, with the proposed text placed in the denominator.
        /// </summary>
        private void m_tbDenominator_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            string tempDenominatorString = m_tbDenominator.Text;
            if (m_tbDenominator.SelectionLength > 0)
            {
                tempDenominatorString = m_tbDenominator.Text.Substring(0, m_tbDenominator.SelectionStart);
                tempDenominatorString += m_tbDenominator.Text.Substring(m_tbDenominator.SelectionStart + m_tbDenominator.SelectionLength);
            }
            string tempResultString = tempDenominatorString.Insert(m_tbDenominator.SelectionStart, e.Text);
            e.Handled = !TryGeneratorFullText(m_tbWholeNumber.Text, m_tbNumerator.Text, tempResultString);
            StartTimer();
        }
        #endregion
        /// <summary>
        /// Checks the proposed box texts, rearranging boxes and focus for a typed space or slash,
        /// and returns true only when the joined string matches one of the three patterns. Text
        /// assignments here fire the boxes' TextChanged handlers, which rebuild FullText.
        /// </summary>
        private bool TryGeneratorFullText(string strWholeNumber, string strNumerator, string strDenominator)
        {
            // A second space in a mixed number is not inserted; the caret jumps to the start of
            // the numerator instead.
            if (strWholeNumber.Contains(" ") && IncludesWhitespace)
            {
                m_tbNumerator.Focus();
                m_tbNumerator.Select(0, 0);
                return false;
            }
            else
                if (strWholeNumber.Contains(" ") && !IncludesWhitespace)
                {
                    // A first space splits the whole-number box: text before it stays, text after
                    // it is prepended to the numerator. Example: "12" with caret at 1 gives whole
                    // "1", numerator "2". Both flags switch on together.
                    IncludesWhitespace = true;
                    IncludesSlash = true;
                    m_tbNumerator.Text = strNumerator = strNumerator.Insert(0, strWholeNumber.Substring(strWholeNumber.IndexOf(" ") + 1));
                    m_tbWholeNumber.Text = strWholeNumber = strWholeNumber.Substring(0, strWholeNumber.IndexOf(" "));
                    m_tbNumerator.Focus();
                    return false;
                }
                else
                    if (strNumerator.IndexOf(" ") == 0)
                    {
                        // A space typed at the start of the numerator sends the caret back to the
                        // end of the whole number.
                        m_tbWholeNumber.Focus();
                        m_tbWholeNumber.Select(m_tbWholeNumber.Text.Length, 0);
                        return false;
                    }
                    else
                        if (strWholeNumber.Contains("/") && !IncludesWhitespace && !IncludesSlash && !strWholeNumber.Contains(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))
                        {
                            // A "/" in a plain integer turns it into a fraction: text before the
                            // slash is appended to the numerator, text after it is prepended to
                            // the denominator, and the whole box is cleared. Example: "3" then "/"
                            // gives numerator "3", empty denominator, caret in the denominator.
                            IncludesSlash = true;
                            m_tbDenominator.Text = strDenominator = strDenominator.Insert(0, strWholeNumber.Substring(strWholeNumber.IndexOf("/") + 1));
                            m_tbNumerator.Text = strNumerator = (strNumerator + strWholeNumber.Substring(0, strWholeNumber.IndexOf("/")));
                            m_tbWholeNumber.Text = strWholeNumber = string.Empty;
                            m_tbDenominator.Focus();
                            return false;
                        }
                        else
                            if (strNumerator.Contains("/"))
                            {
                                // A "/" typed in the numerator just moves the caret to the start
                                // of the denominator.
                                m_tbDenominator.Focus();
                                m_tbDenominator.Select(0, 0);
                                return false;
                            }
            // The join matches the one in CheckNotifyDelete, so what is validated here is the
            // FullText the boxes would produce.
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append(strWholeNumber);
            if (IncludesWhitespace)
                stringBuilder.Append(" ");
            stringBuilder.Append(strNumerator);
            if (IncludesSlash)
                stringBuilder.Append("/");
            stringBuilder.Append(strDenominator);
            string tempString = stringBuilder.ToString();
            if (m_oRegExDecimal.IsMatch(tempString))
                return true;
            if (m_oRegExFraction.IsMatch(tempString))
                return true;
            if (m_oRegExMixedFraction.IsMatch(tempString))
                return true;
            // Every rejected keystroke that reaches the patterns beeps, including a space in the
            // denominator, which no branch above handles.
            SystemSounds.Beep.Play();
            return false;
        }

        /// <summary>
        /// Hides rather than overrides UserControl.Focus, so only calls made through this type
        /// redirect into a box: the numerator for a plain fraction, otherwise the whole number, and
        /// only when no box already has focus.
        /// </summary>
        new public void Focus()
        {
            base.Focus();
            if (!m_tbWholeNumber.IsFocused && !m_tbNumerator.IsFocused && !m_tbDenominator.IsFocused)
                if (!IncludesWhitespace && IncludesSlash)
                    m_tbNumerator.Focus();
                else
                    m_tbWholeNumber.Focus();
        }


        /// <summary>
        /// Handles navigation and editing keys in the whole-number box; a space goes through the
        /// same validation as typed text.
        /// </summary>
        private void m_tbWholeNumber_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                // After a decimal separator a space is refused with a beep, since a decimal can't
                // become a mixed number.
                if (!m_tbWholeNumber.Text.Contains(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator))
                {
                    string tempWholeNumberString = m_tbWholeNumber.Text;
                    if (m_tbWholeNumber.SelectionLength > 0)
                    {
                        tempWholeNumberString = m_tbWholeNumber.Text.Substring(0, m_tbWholeNumber.SelectionStart);
                        tempWholeNumberString += m_tbWholeNumber.Text.Substring(m_tbWholeNumber.SelectionStart + m_tbWholeNumber.SelectionLength);
                    }
                    string tempResultString = tempWholeNumberString.Insert(m_tbWholeNumber.SelectionStart, " ");
                    e.Handled = !TryGeneratorFullText(tempResultString, m_tbNumerator.Text, m_tbDenominator.Text);
                }
                else
                {
                    SystemSounds.Beep.Play();
                    e.Handled = true;
                }
            }
            else
                if (e.Key == Key.Delete && (m_tbWholeNumber.SelectionStart + m_tbWholeNumber.SelectionLength) == m_tbWholeNumber.Text.Length)
                {
                    if (IncludesWhitespace || IncludesSlash)
                        if (m_tbNumerator.Text.Length > 0)
                        {
                            m_tbNumerator.Focus();
                            m_tbNumerator.Select(0, 0);
                            e.Handled = true;
                        }
                        else
                            if (m_tbDenominator.Text.Length > 0)
                            {
                                m_tbDenominator.Focus();
                                m_tbDenominator.Select(0, 0);
                                e.Handled = true;
                            }
                            else
                            {
                                IncludesWhitespace = false;
                                IncludesSlash = false;
                            }
                }
                else
                    if (e.Key == Key.Right)
                    {
                        // Right at the end enters the numerator when a fraction exists. Moving
                        // focus doesn't change this box's caret or the flags, so the check below
                        // then fails and the two branches never both act.
                        if ((m_tbWholeNumber.SelectionStart + m_tbWholeNumber.SelectionLength) == m_tbWholeNumber.Text.Length)
                        {
                            if (IncludesWhitespace || IncludesSlash)
                            {
                                m_tbNumerator.Focus();
                                m_tbNumerator.Select(0, 0);
                                e.Handled = true;
                            }
                        }
                        if ((m_tbWholeNumber.SelectionStart + m_tbWholeNumber.SelectionLength) == m_tbWholeNumber.Text.Length && (!IncludesWhitespace && !IncludesSlash))
                            RaiseNotifyLeaveRight();
                    }
                    else
                        if (e.Key == Key.Left && ((m_tbWholeNumber.SelectionStart + m_tbWholeNumber.SelectionLength) == 0))
                            RaiseNotifyLeaveLeft();
                        else
                            if (e.Key == Key.Up)
                                RaiseNotifyLeaveUp();
                            else
                                if (e.Key == Key.Down)
                                    RaiseNotifyLeaveDown();
                                else
                                    if (e.Key == Key.Z && Keyboard.Modifiers == ModifierKeys.Control)
                                    {
                                        ApplicationCommands.Undo.Execute(this, this);
                                        e.Handled = true;
                                    }
                                    else
                                        if (e.Key == Key.Y && Keyboard.Modifiers == ModifierKeys.Control)
                                        {
                                            ApplicationCommands.Redo.Execute(this, this);
                                            e.Handled = true;
                                        }
        }

        /// <summary>
        /// Numerator key handling. A space is valid only at the start, where TryGeneratorFullText
        /// returns the caret to the whole number; elsewhere the pattern check rejects it with a
        /// beep.
        /// </summary>
        private void m_tbNumerator_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                string tempNumeratorString = m_tbNumerator.Text;
                if (m_tbNumerator.SelectionLength > 0)
                {
                    tempNumeratorString = m_tbNumerator.Text.Substring(0, m_tbNumerator.SelectionStart);
                    tempNumeratorString += m_tbNumerator.Text.Substring(m_tbNumerator.SelectionStart + m_tbNumerator.SelectionLength);
                }
                string tempResultString = tempNumeratorString.Insert(m_tbNumerator.SelectionStart, " ");
                e.Handled = !TryGeneratorFullText(m_tbWholeNumber.Text, tempResultString, m_tbDenominator.Text);
            }
            else
                if (e.Key == Key.Delete && ((m_tbNumerator.SelectionStart + m_tbNumerator.SelectionLength) == m_tbNumerator.Text.Length) && IncludesSlash)
                {
                    if (m_tbDenominator.Text.Length > 0)
                    {
                        m_tbDenominator.Focus();
                        m_tbDenominator.Select(0, 0);
                        e.Handled = true;
                    }
                    else
                        if (m_tbNumerator.Text.Length == 0)
                        {
                            IncludesSlash = false;
                            IncludesWhitespace = false;
                            e.Handled = true;
                        }
                }
                else
                    if (e.Key == Key.Back && ((m_tbNumerator.SelectionStart + m_tbNumerator.SelectionLength) == 0))
                    {
                        if (m_tbNumerator.Text.Length == 0 && m_tbDenominator.Text.Length == 0)
                        {
                            IncludesSlash = false;
                            IncludesWhitespace = false;
                        }
                        m_tbWholeNumber.Focus();
                        m_tbWholeNumber.Select(m_tbWholeNumber.Text.Length, 0);
                        e.Handled = true;
                    }
                    else
                        if (e.Key == Key.Right && ((m_tbNumerator.SelectionStart + m_tbNumerator.SelectionLength) == m_tbNumerator.Text.Length) && IncludesSlash)
                        {
                            m_tbDenominator.Focus();
                            m_tbDenominator.Select(0, 0);
                            e.Handled = true;
                        }
                        else
                            if (e.Key == Key.Left && ((m_tbNumerator.SelectionStart + m_tbNumerator.SelectionLength) == 0))
                            {
                                m_tbWholeNumber.Focus();
                                m_tbWholeNumber.Select(m_tbWholeNumber.Text.Length, 0);
                                e.Handled = true;
                            }
                            else
                                if (e.Key == Key.Down)
                                {
                                    m_tbDenominator.Focus();
                                    e.Handled = true;
                                }
                                else
                                    if (e.Key == Key.Up)
                                        RaiseNotifyLeaveUp();
                                    else
                                        if (e.Key == Key.Z && Keyboard.Modifiers == ModifierKeys.Control)
                                        {
                                            ApplicationCommands.Undo.Execute(this, this);
                                            e.Handled = true;
                                        }
                                        else
                                            if (e.Key == Key.Y && Keyboard.Modifiers == ModifierKeys.Control)
                                            {
                                                ApplicationCommands.Redo.Execute(this, this);
                                                e.Handled = true;
                                            }
        }

        /// <summary>
        /// Denominator key handling; as in the numerator, a space here always fails the pattern
        /// check.
        /// </summary>
        private void m_tbDenominator_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                string tempDenominatorString = m_tbDenominator.Text;
                if (m_tbDenominator.SelectionLength > 0)
                {
                    tempDenominatorString = m_tbDenominator.Text.Substring(0, m_tbDenominator.SelectionStart);
                    tempDenominatorString += m_tbDenominator.Text.Substring(m_tbDenominator.SelectionStart + m_tbDenominator.SelectionLength);
                }
                string tempResultString = tempDenominatorString.Insert(m_tbDenominator.SelectionStart, " ");
                e.Handled = !TryGeneratorFullText(m_tbWholeNumber.Text, m_tbNumerator.Text, tempResultString);
            }
            else
                if (e.Key == Key.Back && ((m_tbDenominator.SelectionStart + m_tbDenominator.SelectionLength) == 0))
                {
                    // Both fraction parts filled: only move to the end of the numerator.
                    if (m_tbNumerator.Text.Length > 0 && m_tbDenominator.Text.Length > 0)
                    {
                        m_tbNumerator.Focus();
                        m_tbNumerator.Select(m_tbNumerator.Text.Length, 0);
                    }
                    else
                        if (m_tbNumerator.Text.Length > 0 && m_tbDenominator.Text.Length == 0 && m_tbWholeNumber.Text.Length == 0)
                        {
                            IncludesSlash = false;
                            IncludesWhitespace = false;
                            m_tbWholeNumber.Text = m_tbNumerator.Text;
                            m_tbNumerator.Text = string.Empty;
                            m_tbWholeNumber.Focus();
                            m_tbWholeNumber.Select(m_tbWholeNumber.Text.Length, 0);
                        }
                        else
                            if (m_tbNumerator.Text.Length > 0)
                            {
                                m_tbNumerator.Focus();
                                m_tbNumerator.Select(m_tbNumerator.Text.Length, 0);
                            }
                            else
                            {
                                // Numerator empty: drop the fraction and return to the whole
                                // number.
                                IncludesSlash = false;
                                IncludesWhitespace = false;
                                m_tbWholeNumber.Focus();
                                m_tbWholeNumber.Select(m_tbWholeNumber.Text.Length, 0);
                            }
                    e.Handled = true;
                }
                else
                    if (e.Key == Key.Left && ((m_tbDenominator.SelectionStart + m_tbDenominator.SelectionLength) == 0))
                    {
                        m_tbWholeNumber.Focus();
                        m_tbWholeNumber.Select(m_tbWholeNumber.Text.Length, 0);
                        e.Handled = true;
                    }
                    else
                        if (e.Key == Key.Right && ((m_tbDenominator.SelectionStart + m_tbDenominator.SelectionLength) == m_tbDenominator.Text.Length))
                            RaiseNotifyLeaveRight();
                        else
                            if (e.Key == Key.Up)
                            {
                                m_tbNumerator.Focus();
                                e.Handled = true;
                            }
                            else
                                if (e.Key == Key.Down)
                                    RaiseNotifyLeaveDown();
                                else
                                    if (e.Key == Key.Z && Keyboard.Modifiers == ModifierKeys.Control)
                                    {
                                        ApplicationCommands.Undo.Execute(this, this);
                                        e.Handled = true;
                                    }
                                    else
                                        if (e.Key == Key.Y && Keyboard.Modifiers == ModifierKeys.Control)
                                        {
                                            ApplicationCommands.Redo.Execute(this, this);
                                            e.Handled = true;
                                        }
        }

        #region Notifications
        /// <summary>
        /// The four Leave raisers skip the call when no handler is attached and pass empty
        /// EventArgs.
        /// </summary>
        private void RaiseNotifyLeaveLeft()
        {
            if (NotifyLeaveLeft != null)
                NotifyLeaveLeft(this, new EventArgs());
        }

        private void RaiseNotifyLeaveRight()
        {
            if (NotifyLeaveRight != null)
                NotifyLeaveRight(this, new EventArgs());
        }

        private void RaiseNotifyLeaveUp()
        {
            if (NotifyLeaveUp != null)
                NotifyLeaveUp(this, new EventArgs());
        }

        private void RaiseNotifyLeaveDown()
        {
            if (NotifyLeaveDown != null)
                NotifyLeaveDown(this, new EventArgs());
        }

        /// <summary>
        /// Rebuilds FullText from the box texts and active separators, then raises NotifyDelete if
        /// it came out empty. Example: whole "2", numerator "3", empty denominator, both flags on
        /// gives "2 3/". Empty boxes with a flag still on give " /" or "/", which is not empty, so
        /// no NotifyDelete.
        /// </summary>
        private void CheckNotifyDelete()
        {
            // Does nothing before the control is initialized, so calls arriving while the XAML is
            // still loading do nothing.
            if (this.IsInitialized)
            {
                // Skipped while OnFullTextChanged is splitting a value into the boxes.
                if (!m_bIsFullTextLoaded)
                {
                    StringBuilder stringBuilder = new StringBuilder();
                    stringBuilder.Append(m_tbWholeNumber.Text);
                    if (IncludesWhitespace)
                        stringBuilder.Append(" ");
                    stringBuilder.Append(m_tbNumerator.Text);
                    if (IncludesSlash)
                        stringBuilder.Append("/");
                    stringBuilder.Append(m_tbDenominator.Text);

                    // Makes the FullText callback skip splitting, so the boxes aren't rewritten
                    // from their own text; TextChanged is still raised.
                    m_bNoFullTextLoading = true;
                    FullText = stringBuilder.ToString();
                    if (String.IsNullOrEmpty(FullText))
                        RaiseNotifyDelete();
                    m_bNoFullTextLoading = false;
                }
            }
        }

        private void RaiseNotifyDelete()
        {
            if (NotifyDelete != null)
                NotifyDelete(this, new EventArgs());
        }
        #endregion

        /// <summary>
        /// Emptying the whole number drops the mixed layout. CheckNotifyDelete reads the boxes
        /// directly, so it is correct even before WholeNumberString is updated.
        /// </summary>
        private void m_tbWholeNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (m_tbWholeNumber.Text.Length == 0)
                IncludesWhitespace = false;
            WholeNumberString = m_tbWholeNumber.Text;
            CheckNotifyDelete();
        }

        private void m_tbNumerator_TextChanged(object sender, TextChangedEventArgs e)
        {
            NumeratorString = m_tbNumerator.Text;
            CheckNotifyDelete();
        }

        private void m_tbDenominator_TextChanged(object sender, TextChangedEventArgs e)
        {
            DenominatorString = m_tbDenominator.Text;
            CheckNotifyDelete();
        }

        public void FocusWholeNumber()
        {
            m_tbWholeNumber.Focus();
        }

        /// <summary>
        /// The fraction boxes are focused only while visible.
        /// </summary>
        public void FocusNumerator()
        {
            if (m_tbNumerator.IsVisible)
                m_tbNumerator.Focus();
        }

        public void FocusDenominator()
        {
            if (m_tbDenominator.IsVisible)
                m_tbDenominator.Focus();
        }

        /// <summary>
        /// True only while CheckNotifyDelete writes FullText; OnFullTextChanged checks it.
        /// </summary>
        private bool m_bNoFullTextLoading = false;

        /// <summary>
        /// For a fraction or mixed number with a valid value, lists the same parts with minus signs
        /// placed differently, using the whole number's digits and the absolute numerator and
        /// denominator. Each candidate is added unless the entered signs already have that pattern;
        /// a zero sign passes every test. Example "-2 3/4" (signs -1, 1, 1): "2 3/-4", "2 -3/4" and
        /// "-2 -3/-4" are listed, and "-2 3/4" is skipped. Other layouts give an empty list.
        /// </summary>
        public ReadOnlyCollection<string> SignAlternatives
        {
            get
            {
                List<string> signAlternatives = new List<string>();

                double numericValue = NumericValue;
                if (!Double.IsNaN(numericValue))
                {
                    if (IncludesWhitespace || IncludesSlash)
                    {
                        // An empty whole number in a plain fraction counts as positive.
                        int wholeSign = (Double.IsNaN(WholeNumber)) ? 1 : Math.Sign(WholeNumber);
                        int numeratorSign = Math.Sign(Numerator);
                        int denominatorSign = Math.Sign(Denominator);
                        double numeratorValue = Math.Abs(Numerator);
                        double denominatorValue = Math.Abs(Denominator);

                        // strip the sign of the whole number, e.g. "8" instead of "+8"
                        string wholeNumber = WholeNumberString;
                        if (wholeNumber != null && wholeNumber.IndexOf('+') == 0)
                            wholeNumber = wholeNumber.Substring(1);
                        if (wholeNumber != null && wholeNumber.IndexOf('-') == 0)
                            wholeNumber = wholeNumber.Substring(1);

                        // For a negative value the four patterns each contain an odd number of
                        // minus signs, counting a lone "-" whole part as a sign.
                        if (Math.Sign(numericValue) < 0)
                        {
                            if (wholeSign <= 0 || numeratorSign <= 0 || denominatorSign >= 0)
                            {
                                if (IncludesWhitespace)
                                    signAlternatives.Add(String.Format(CultureInfo.CurrentCulture, "{0} {1}/-{2}", new object[] { wholeNumber, numeratorValue, denominatorValue }));
                                else
                                    signAlternatives.Add(String.Format(CultureInfo.CurrentCulture, "{0}/-{1}", new object[] { numeratorValue, denominatorValue }));
                            }
                            if (wholeSign <= 0 || numeratorSign >= 0 || denominatorSign <= 0)
                            {
                                if (IncludesWhitespace)
                                    signAlternatives.Add(String.Format(CultureInfo.CurrentCulture, "{0} -{1}/{2}", new object[] { wholeNumber, numeratorValue, denominatorValue }));
                                else
                                    signAlternatives.Add(String.Format(CultureInfo.CurrentCulture, "-{0}/{1}", new object[] { numeratorValue, denominatorValue }));
                            }
                            // Added even for a plain fraction, where the whole text is empty and
                            // the result reads like "- 3/4", the lone-minus mixed form.
                            if (wholeSign >= 0 || numeratorSign <= 0 || denominatorSign <= 0)
                                signAlternatives.Add(String.Format(CultureInfo.CurrentCulture, "-{0} {1}/{2}", new object[] { wholeNumber, numeratorValue, denominatorValue }));

                            if (wholeSign >= 0 || numeratorSign >= 0 || denominatorSign >= 0)
                                signAlternatives.Add(String.Format(CultureInfo.CurrentCulture, "-{0} -{1}/-{2}", new object[] { wholeNumber, numeratorValue, denominatorValue }));
                        }
                        else
                        {
                            if (wholeSign <= 0 || numeratorSign <= 0 || denominatorSign <= 0)
                            {
                                if (IncludesWhitespace)
                                    signAlternatives.Add(String.Format(CultureInfo.CurrentCulture, "{0} {1}/{2}", new object[] { wholeNumber, numeratorValue, denominatorValue }));
                                else
                                    signAlternatives.Add(String.Format(CultureInfo.CurrentCulture, "{0}/{1}", new object[] { numeratorValue, denominatorValue }));
                            }
                            if (wholeSign <= 0 || numeratorSign >= 0 || denominatorSign >= 0)
                            {
                                if (IncludesWhitespace)
                                    signAlternatives.Add(String.Format(CultureInfo.CurrentCulture, "{0} -{1}/-{2}", new object[] { wholeNumber, numeratorValue, denominatorValue }));
                                else
                                    signAlternatives.Add(String.Format(CultureInfo.CurrentCulture, "-{0}/-{1}", new object[] { numeratorValue, denominatorValue }));
                            }
                            if (wholeSign >= 0 || numeratorSign <= 0 || denominatorSign >= 0)
                                signAlternatives.Add(String.Format(CultureInfo.CurrentCulture, "-{0} {1}/-{2}", new object[] { wholeNumber, numeratorValue, denominatorValue }));
                            if (wholeSign >= 0 || numeratorSign >= 0 || denominatorSign <= 0)
                                signAlternatives.Add(String.Format(CultureInfo.CurrentCulture, "-{0} -{1}/{2}", new object[] { wholeNumber, numeratorValue, denominatorValue }));
                        }
                    }
                }

                return new ReadOnlyCollection<string>(signAlternatives);
            }
        }

        /// <summary>
        /// Loads a solution into the boxes without the box TextChanged handlers, so the string
        /// mirrors are not updated and FullText itself is not rewritten. Flag callbacks are blocked
        /// by m_bIsFullTextLoaded, but TextChanged is still raised. Removing a freshly created
        /// delegate works because delegates compare by target and method.
        /// </summary>
        public void SetSolutionSilent(string strSolution)
        {
            m_tbWholeNumber.TextChanged -= new TextChangedEventHandler(m_tbWholeNumber_TextChanged);
            m_tbNumerator.TextChanged -= new TextChangedEventHandler(m_tbNumerator_TextChanged);
            m_tbDenominator.TextChanged -= new TextChangedEventHandler(m_tbDenominator_TextChanged);

            OnFullTextChanged(strSolution);

            // Handlers are re-attached only after the split, so edits made from here on flow
            // through CheckNotifyDelete again.
            m_tbDenominator.TextChanged += new TextChangedEventHandler(m_tbDenominator_TextChanged);
            m_tbNumerator.TextChanged += new TextChangedEventHandler(m_tbNumerator_TextChanged);
            m_tbWholeNumber.TextChanged += new TextChangedEventHandler(m_tbWholeNumber_TextChanged);
        }

        /// <summary>
        /// Last FullText seen by StartTimer; an unchanged value doesn't restart the countdown.
        /// </summary>
        private string m_strOldSolution = String.Empty;
        /// <summary>
        /// Interval in milliseconds: DelayedTextChanged fires one second after the last restart.
        /// </summary>
        Timer m_oDelayedTextChangedTimer = new Timer(1000); // sufficient time for regular users


        /// <summary>
        /// Runs only on a loaded control whose FullText changed since the last call. Stop then
        /// Start restarts the countdown, so quick typing gives one event after the pause. With the
        /// static switch off the timer stays stopped, but the value is still recorded and won't
        /// restart it later.
        /// </summary>
        private void StartTimer()
        {
            if (IsLoaded && !String.Equals(m_strOldSolution, FullText))
            {
                // another inputchange occured meanwhile and we have to restart the timer
                m_oDelayedTextChangedTimer.Stop();

                m_strOldSolution = FullText;
                if (IsRaiseDelayedTextChangedEnabled)
                    m_oDelayedTextChangedTimer.Start();
            }
        }

        /// <summary>
        /// All three boxes get the same TabIndex so they stay together in the tab order; index 1
        /// also puts keyboard focus into the whole-number box.
        /// </summary>
        public void SetTabIndex(int iTabIndex)
        {
            m_tbWholeNumber.TabIndex = iTabIndex;
            m_tbNumerator.TabIndex = iTabIndex;
            m_tbDenominator.TabIndex = iTabIndex;

            if (iTabIndex == 1)
                Keyboard.Focus(m_tbWholeNumber);
        }
    }
}
