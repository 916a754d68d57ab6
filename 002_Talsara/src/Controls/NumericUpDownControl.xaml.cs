/*
 * A numeric spin box: a text box and up and down buttons edit a nullable double, which is rounded
 * to DecimalPlaces digits and kept between Minimum and Maximum. A value can come in three ways:
 * the Value setter, the two buttons, or typed text that is committed on Enter or when focus
 * leaves. Each accepted change ends in the Value setter, and its change callback rewrites the text
 * box with the formatted number. Button clicks and text commits first offer the proposed number to
 * BeforeValueChanged, whose handlers can cancel it; a cancel plays the system beep and keeps the
 * old value. ValueChangeStarted and ValueChangeEnded bracket each text commit and each press of a
 * button, so listeners can group the steps of one edit.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talsara.Controls.EventArguments;

namespace Talsara.Controls
{
	public partial class NumericUpDownControl : Border
    {
        /// <summary>
        /// RoutedEvent Value
        /// </summary>
        public static readonly RoutedEvent ValueChangeStartedEvent = EventManager.RegisterRoutedEvent
            ("ValueChangeStarted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(NumericUpDownControl));

        /// <summary>
        /// RoutedEvent Value
        /// </summary>
        public static readonly RoutedEvent ValueChangeEndedEvent = EventManager.RegisterRoutedEvent
            ("ValueChangeEnded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(NumericUpDownControl));

        /// <summary>
        /// EventHandler Value
        /// </summary>
        public event EventHandler<ValueEventArgs> BeforeValueChanged;

        /// <summary>
        /// True from a left press on the up button until the first release or mouse leave, so that
        /// each press raises exactly one ValueChangeEnded after its ValueChangeStarted.
        /// </summary>
        private bool m_bMouseDownUp = false;
        /// <summary>
        /// Same rule as the flag above, for the down button; the two flags are kept apart so each
        /// button pairs its own start and end.
        /// </summary>
        private bool m_bMouseDownDown = false;

        /// <summary>
        /// CLR wrapper so handlers can be attached in XAML or with +=; the handlers live in the
        /// routed event's list, the same list that direct AddHandler calls use.
        /// </summary>
        public event RoutedEventHandler ValueChangeStarted
        {
            add { AddHandler(ValueChangeStartedEvent, value); }
            remove { RemoveHandler(ValueChangeStartedEvent, value); }
        }

        private void RaiseValueChangeStartedEvent()
        {
            var newEventArgs = new RoutedEventArgs(ValueChangeStartedEvent);
            // The event bubbles from this control up through its ancestors, so one parent handler
            // can serve several spin boxes.
            RaiseEvent(newEventArgs);
        }

        public event RoutedEventHandler ValueChangeEnded
        {
            add { AddHandler(ValueChangeEndedEvent, value); }
            remove { RemoveHandler(ValueChangeEndedEvent, value); }
        }

        private void RaiseValueChangeEndedEvent()
        {
            var newEventArgs = new RoutedEventArgs(ValueChangeEndedEvent);
            RaiseEvent(newEventArgs);
        }

        /// <summary>
        /// DependencyProperty Value
        /// </summary>
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value",
            typeof(double?),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
            new FrameworkPropertyMetadata(null, ValueChanged));

        /// <summary>
        /// DependencyProperty Minimum
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum",
            typeof(double),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
            new FrameworkPropertyMetadata(0.0, MinimumChanged));

        /// <summary>
        /// DependencyProperty Maximum
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum",
            typeof(double),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
            new FrameworkPropertyMetadata(double.MaxValue, MaximumChanged));

        /// <summary>
        /// DependencyProperty Increment
        /// </summary>
        public static readonly DependencyProperty IncrementProperty = DependencyProperty.Register(
            "Increment",
            typeof(double),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
            new FrameworkPropertyMetadata(1.0, IncrementChanged));

        /// <summary>
        /// DependencyProperty DecimalPlaces
        /// </summary>
        public static readonly DependencyProperty DecimalPlacesProperty = DependencyProperty.Register(
            "DecimalPlaces",
            typeof(int),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
            new FrameworkPropertyMetadata(DecimalPlacesChanged));


        /// <summary>
        /// DependencyProperty ShowUpDownButtons
        /// </summary>
        public static readonly DependencyProperty ShowUpDownButtonsProperty =
            DependencyProperty.Register("ShowUpDownButtons",
                typeof(bool),
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
                new UIPropertyMetadata(true));

        /// <summary>
        /// DependencyProperty Foreground
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register(
            "Foreground",
            typeof(System.Windows.Media.Brush),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// DependencyProperty FontFamily
        /// </summary>
        public static readonly DependencyProperty FontFamilyProperty = DependencyProperty.Register(
            "FontFamily",
            typeof(System.Windows.Media.FontFamily),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
            new PropertyMetadata(new System.Windows.Media.FontFamily("Tahoma")));

        /// <summary>
        /// DependencyProperty FontSize
        /// </summary>
        public static readonly DependencyProperty FontSizeProperty = DependencyProperty.Register(
            "FontSize",
            typeof(double),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
            new PropertyMetadata(12.0));

        /// <summary>
        /// DependencyProperty FontWeight
        /// </summary>
        public static readonly DependencyProperty FontWeightProperty = DependencyProperty.Register(
            "FontWeight",
            typeof(FontWeight),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// DependencyProperty FontStyle
        /// </summary>
        public static readonly DependencyProperty FontStyleProperty = DependencyProperty.Register(
            "FontStyle",
            typeof(FontStyle),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// DependencyProperty TextDecorations
        /// </summary>
        public static readonly DependencyProperty TextDecorationsProperty = DependencyProperty.Register(
            "TextDecorations",
            typeof(TextDecorationCollection),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// DependencyProperty ValidationRule
        /// </summary>
        public static readonly DependencyProperty ValidationRuleProperty = DependencyProperty.Register(
            "ValidationRule",
            typeof(ValidationRule),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
            new FrameworkPropertyMetadata(ValidationRuleChanged));

        /// <summary>
        /// DependencyProperty VerticalTextAlignment
        /// </summary>
        public static readonly DependencyProperty VerticalTextAlignmentProperty = DependencyProperty.Register(
            "VerticalTextAlignment",
            typeof(VerticalAlignment),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
            new UIPropertyMetadata(VerticalAlignment.Center));

        /// <summary>
        /// DependencyProperty HorizontalTextAlignment
        /// </summary>
        public static readonly DependencyProperty HorizontalTextAlignmentProperty = DependencyProperty.Register(
            "HorizontalTextAlignment",
            typeof(HorizontalAlignment),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
            new UIPropertyMetadata(HorizontalAlignment.Left));

        /// <summary>
        /// DependencyProperty TextWrapping
        /// </summary>
        public static readonly DependencyProperty TextWrappingProperty = DependencyProperty.Register(
            "TextWrapping",
            typeof(TextWrapping),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
            new UIPropertyMetadata(TextWrapping.Wrap));

        /// <summary>
        /// DependencyProperty IsReadOnly
        /// </summary>
        public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register(
            "IsReadOnly",
            typeof(bool),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
            new UIPropertyMetadata(false));

        #region Properties

        /// <summary>
        /// Value
        /// </summary>
        public double? Value
        {
            // Reads the stored value as it is. A value put there with SetValue, for example by a
            // binding, has not gone through the rounding and clamping in the setter below.
            get { return GetValue(ValueProperty) as double?; }
            set
            {
                if (value != null)
                {
                    // Runden, um z.B. 1.9999999999999999999999994 auf 2 zu runden
                    string sFormat = "{0:F" + DecimalPlaces + "}";
                    // Rounds by formatting with the F specifier and DecimalPlaces digits, then
                    // parsing back, both in the current culture. With DecimalPlaces 2, 1.999
                    // becomes "2.00" and then 2.0; with the default of 0 digits, 2.6 becomes 3.
                    double valueAfter = Convert.ToDouble(string.Format(sFormat, value.Value));
                    // The old value is rounded the same way, so that the comparison below uses the
                    // digits the user actually sees.
                    double? valueBefore = GetValue(ValueProperty) as double?;
                    // NaN stands for "no previous value": NaN is unequal to every number, so the
                    // first value after null is always stored.
                    double bef = double.NaN;
                    if (valueBefore != null)
                        bef = Convert.ToDouble(string.Format(sFormat, valueBefore.Value));

                    // A new value that rounds to the stored one is dropped, so no change callback
                    // runs and the text is left alone. With DecimalPlaces 2, stored 2.004 and new
                    // 1.999 both give 2.00, and nothing is stored.
                    if (valueAfter != bef)
                    {
                        // A value outside the range stores the bound itself, which is not rounded.
                        // With the default Minimum of 0, setting -3 stores 0.
                        if (valueAfter < Minimum)
                        {
                            SetValue(ValueProperty, Minimum);
                        }
                        else if (valueAfter > Maximum)
                        {
                            SetValue(ValueProperty, Maximum);
                        }
                        else
                        {
                            // Inside the range, the rounded number is stored, not the value that
                            // was passed in.
                            SetValue(ValueProperty, (double?)valueAfter);
                        }
                    }
                }
                else
                {

                    // If the stored value was already null, SetValue raises no change callback, so
                    // the text box is cleared here directly; otherwise typed text could remain
                    // beside a null Value.
                    SetValue(ValueProperty, null);
                    if (!string.IsNullOrEmpty(m_ntbTextBox.Text))
                        m_ntbTextBox.Text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Value changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void ValueChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as NumericUpDownControl).OnValueChanged(e.NewValue as double?);
        }

        /// <summary>
        /// Value changed
        /// </summary>
        /// <param name="oNewValue"></param>
        private void OnValueChanged(double? oNewValue)
        {
            // Keeps the text box in step with each change of the stored value, whichever path set
            // it.
            ApplyValue(oNewValue);
        }

        /// <summary>
        /// Minimum
        /// </summary>
        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Minimum changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void MinimumChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as NumericUpDownControl).OnMinimumChanged();
        }

        /// <summary>
        /// Minimum changed
        /// </summary>
        private void OnMinimumChanged()
        {
            double? value = Value;

            // With a null Value the lifted comparison is false, so a null Value stays null when
            // Minimum moves.
            if (value < Minimum && value != null)
            {
                // Goes through the Value setter, which stores the new bound. With Value 5, raising
                // Minimum to 8 gives Value 8.
                Value = Minimum;
            }
        }

        /// <summary>
        /// Maximum
        /// </summary>
        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Maximum changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void MaximumChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as NumericUpDownControl).OnMaximumChanged();
        }

        /// <summary>
        /// Maximum changed
        /// </summary>
        private void OnMaximumChanged()
        {
            double? value = Value;

            // As with Minimum, a null Value compares false and is left alone.
            if (value > Maximum && value != null)
            {
                // With Value 12, lowering Maximum to 10 stores 10 through the setter.
                Value = Maximum;
            }
        }

        /// <summary>
        /// Increment
        /// </summary>
        public double Increment
        {
            get { return (double)GetValue(IncrementProperty); }
            set
            {
                // The value is stored first; an Increment above Maximum is then replaced by
                // Maximum. The recursive call stops because Maximum is not above itself. Only this
                // setter checks this; a direct SetValue on IncrementProperty or a later change of
                // Maximum leaves Increment as it is.
                SetValue(IncrementProperty, value);
                if (value > Maximum)
                {
                    Increment = Maximum;
                }
            }
        }

        /// <summary>
        /// Increment changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void IncrementChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {

        }

        /// <summary>
        /// DecimalPlaces
        /// </summary>
        public int DecimalPlaces
        {
            get { return (int)GetValue(DecimalPlacesProperty); }
            set { SetValue(DecimalPlacesProperty, value); }
        }

        /// <summary>
        /// DecimalPlaces changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void DecimalPlacesChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as NumericUpDownControl).OnDecimalPlacesChanged((int)e.NewValue, (int)e.OldValue);
        }

        /// <summary>
        /// DecimalPlaces changed
        /// </summary>
        /// <param name="oNewValue"></param>
        /// <param name="oOldValue"></param>
        private void OnDecimalPlacesChanged(int oNewValue, int oOldValue)
        {
            // Only reformats the text from the stored value; the stored number is rounded again
            // only the next time it is set. For example, a Value of 1.27 shown as "1.27" is shown
            // as "1.3" at DecimalPlaces 1, while Value stays 1.27.
            ApplyValue(Value);
        }

        /// <summary>
        /// Up and Down buttond as Dependency Property
        /// </summary>
        public bool ShowUpDownButtons
        {
            get { return (bool)GetValue(ShowUpDownButtonsProperty); }
            // No change callback, so no code in this class reacts to this property.
            set { SetValue(ShowUpDownButtonsProperty, value); }
        }
        #endregion

        /// <summary>
        /// Constructor for user NumericUpDownControl
        /// </summary>
        public NumericUpDownControl()
        {
            // InitializeComponent must run first so that m_ntbTextBox exists before
            // ApplyTextChange reads it.
            InitializeComponent();
            // Commits whatever text the box holds at this point, as Enter would, but without
            // raising ValueChangeStarted or ValueChangeEnded.
            ApplyTextChange();
        }

        /// <summary>
        /// Handles the Click event of the m_buUp control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void m_buUp_Click(object sender, RoutedEventArgs e)
        {
            // A null or NaN value counts as 0, so the first click on an empty control proposes
            // Increment, which is 1 by default.
            double temp = 0;
            if (Value != null)
            {
                if (!Double.IsNaN(Value.Value))
                {
                    temp = Value.Value;
                }
            }
            // A step that would pass Maximum is skipped, not clamped. With Maximum 10, Value 9.5
            // and Increment 1, the sum 10.5 is refused and 9.5 stays.
            if (temp + Increment <= Maximum)
            {
                double dVal = temp + Increment;
                // Handlers see the raw sum before the setter rounds it; setting Cancel keeps the
                // old value.
                if (BeforeValueChanged != null)
                {
                    ValueEventArgs oValueArgs = new ValueEventArgs(dVal);
                    BeforeValueChanged(this, oValueArgs);

                    if (!oValueArgs.Cancel)
                    {
                        Value = dVal;
                    }
                    else
                    {
                        // The beep is the only feedback for a refused step; neither Value nor the
                        // text changes.
                        System.Media.SystemSounds.Beep.Play();
                    }
                }
                else
                {
                    // The setter rounds and clamps, and its change callback refreshes the text
                    // box.
                    Value = dVal;
                }

            }
        }

        /// <summary>
        /// Handles the Click event of the m_buDown control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void m_buDown_Click(object sender, RoutedEventArgs e)
        {
            double temp = 0;
            if (Value != null)
            {
                if (!Double.IsNaN(Value.Value))
                {
                    temp = Value.Value;
                }
            }
            // Mirror of the up step. With the default Minimum 0 and Value 0.5, a step of 1 would
            // give -0.5, so nothing happens.
            if (temp - Increment >= Minimum)
            {
                double dVal = temp - Increment;
                if (BeforeValueChanged != null)
                {
                    ValueEventArgs oValueArgs = new ValueEventArgs(dVal);
                    BeforeValueChanged(this, oValueArgs);

                    if (!oValueArgs.Cancel)
                    {
                        Value = dVal;
                    }
                    else
                    {
                        System.Media.SystemSounds.Beep.Play();
                    }
                }
                else
                {
                    Value = dVal;
                }
            }
        }

        /// <summary>
        /// Handles the LostFocus event of the NumericTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void NumericTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // Started and Ended surround every commit on focus loss, even when the text is
            // unchanged or cannot be parsed.
            RaiseValueChangeStartedEvent();
            ApplyTextChange();
            RaiseValueChangeEndedEvent();
        }

        /// <summary>
        /// Set the focus to the Textbox control
        /// </summary>
        public void SetFocus()
        {
            m_ntbTextBox.Focus();
        }

        /// <summary>
        /// Apply the value
        /// </summary>
        /// <param name="oNewValue"></param>
        private void ApplyValue(double? oNewValue)
        {
            // The text is formatted in the current culture, the same culture the setter parses
            // with, so it reads back to the same number. With DecimalPlaces 2, a Value of 3 shows
            // as "3.00".
            if (oNewValue != null)
            {
                string sFormat = "{0:F" + DecimalPlaces + "}";
                m_ntbTextBox.Text = string.Format(sFormat, oNewValue.Value);
            }
            else
            {
                // A null Value is shown as an empty box; ApplyTextChange in turn reads an empty
                // box as null.
                m_ntbTextBox.Text = string.Empty;
            }
        }

        /// <summary>
        /// Apply the text, that is inside the Textbox control
        /// </summary>
        private void ApplyTextChange()
        {
            // Empty text commits null, unless Value is already null; in that case nothing happens
            // and no handler is asked.
            if (string.IsNullOrEmpty(m_ntbTextBox.Text))
            {
                if (Value != null)
                {
                    if (BeforeValueChanged != null)
                    {
                        // Handlers get null as the proposed value when the box was cleared.
                        ValueEventArgs oValueArgs = new ValueEventArgs(null);
                        BeforeValueChanged(this, oValueArgs);

                        if (!oValueArgs.Cancel)
                        {
                            Value = null;
                        }
                        else
                        {
                            System.Media.SystemSounds.Beep.Play();
                        }
                    }
                    else
                    {
                        Value = null;
                    }
                }
            }
            else
            {
                string sFormat = "{0:F" + DecimalPlaces + "}";
                double dNewValue;
                // The F specifier has no effect on a string argument, so TryParse gets the typed
                // text unchanged and parses it in the current culture. Text that cannot be parsed
                // leaves both Value and the text as they are.
                if (double.TryParse(
                    string.Format(System.Globalization.CultureInfo.InstalledUICulture, sFormat, m_ntbTextBox.Text),
                    out dNewValue))
                {
                    // A read-only box skips this clamp, but the Value setter still clamps whatever
                    // is stored.
                    if (IsReadOnly == false)
                    {
                        if (dNewValue > Maximum)
                        {
                            dNewValue = Maximum;
                        }
                        if (dNewValue < Minimum)
                        {
                            dNewValue = Minimum;
                        }
                    }

                    // Under the lifted comparison a null Value is unequal to any number, so the
                    // first entry is always offered. Retyping the stored number skips the
                    // handlers.
                    if (Value != dNewValue || Value == null)
                    {
                        if (BeforeValueChanged != null)
                        {
                            // Handlers see the clamped number before the setter rounds it.
                            ValueEventArgs oValueArgs = new ValueEventArgs(dNewValue);
                            BeforeValueChanged(this, oValueArgs);

                            if (!oValueArgs.Cancel)
                            {
                                // The setter may still drop the number if it rounds to the stored
                                // value.
                                Value = dNewValue;
                            }
                            else
                            {
                                System.Media.SystemSounds.Beep.Play();
                            }
                        }
                        else
                        {
                            Value = dNewValue;
                        }
                    }
                    // Rewrites the box from the stored Value in every case, so a cancelled,
                    // clamped or rounded entry shows the value that was kept. With DecimalPlaces
                    // 1, typing 3.14 shows "3.1". A null Value formats as an empty string.
                    m_ntbTextBox.Text = string.Format(System.Globalization.CultureInfo.CurrentCulture, sFormat,
                                                      Value);
                }
            }
        }

        /// <summary>
        /// Handles the OnPreviewKeyUp event of the m_ntbTextBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void m_ntbTextBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Enter is the only key that commits; other keys just edit the text until Enter or a
            // focus change.
            if (e.Key == Key.Enter)
            {
                RaiseValueChangeStartedEvent();
                ApplyTextChange();
                RaiseValueChangeEndedEvent();
            }
        }

        #region Properties

        /// <summary>
        /// Foreground
        /// </summary>
        public System.Windows.Media.Brush Foreground
        {
            get { return (System.Windows.Media.Brush)GetValue(ForegroundProperty); }
            set { SetValue(ForegroundProperty, value); }
        }

        /// <summary>
        /// FontFamily
        /// </summary>
        public System.Windows.Media.FontFamily FontFamily
        {
            get { return (System.Windows.Media.FontFamily)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }

        /// <summary>
        /// FontSize
        /// </summary>
        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        /// <summary>
        /// FontWeight
        /// </summary>
        public FontWeight FontWeight
        {
            get { return (FontWeight)GetValue(FontWeightProperty); }
            set { SetValue(FontWeightProperty, value); }
        }

        /// <summary>
        /// FontStyle
        /// </summary>
        public FontStyle FontStyle
        {
            get { return (FontStyle)GetValue(FontStyleProperty); }
            set { SetValue(FontStyleProperty, value); }
        }

        /// <summary>
        /// TextDecorations
        /// </summary>
        public TextDecorationCollection TextDecorations
        {
            get { return (TextDecorationCollection)GetValue(TextDecorationsProperty); }
            set { SetValue(TextDecorationsProperty, value); }
        }

        /// <summary>
        /// ValidationRule
        /// </summary>
        public ValidationRule ValidationRule
        {
            get { return (ValidationRule)GetValue(ValidationRuleProperty); }
            set { SetValue(ValidationRuleProperty, value); }
        }

        /// <summary>
        /// ValidationRule changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void ValidationRuleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as NumericUpDownControl).OnValidationRuleChanged(e.NewValue as ValidationRule);
        }

        /// <summary>
        /// ValidationRule changed
        /// </summary>
        /// <param name="oValidationRule"></param>
        private void OnValidationRuleChanged(ValidationRule oValidationRule)
        {

        }

        /// <summary>
        /// Text
        /// </summary>
        public string Text
        {
            get
            {
                // Returns the raw text, which can differ from Value while the user is typing and
                // until Enter or focus loss commits it.
                return m_ntbTextBox.Text;
            }
        }

        /// <summary>
        /// VerticalTextAlignment
        /// </summary>
        public VerticalAlignment VerticalTextAlignment
        {
            get { return (VerticalAlignment)GetValue(VerticalTextAlignmentProperty); }
            set { SetValue(VerticalTextAlignmentProperty, value); }
        }

        /// <summary>
        /// Horizontals the text alignment.
        /// </summary>
        public HorizontalAlignment HorizontalTextAlignment
        {
            get { return (HorizontalAlignment)GetValue(HorizontalTextAlignmentProperty); }
            set { SetValue(HorizontalTextAlignmentProperty, value); }
        }

        /// <summary>
        /// Setzt den Umbruch innerhalb der TextBox.
        /// </summary>
        public TextWrapping TextWrapping
        {
            get { return (TextWrapping)GetValue(TextWrappingProperty); }
            set { SetValue(TextWrappingProperty, value); }
        }

        /// <summary>
        /// Setzt die TextBox auf read only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

		#endregion

		private void m_buUp_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// The flag marks this press so that the matching ValueChangeEnded is raised only once.
			m_bMouseDownUp = true;
			RaiseValueChangeStartedEvent();
		}

		private void m_buUp_MouseLeave(object sender, MouseEventArgs e)
		{
			// Leaving while the button is held ends the edit; a later release then finds the flag
			// cleared and raises nothing.
			if (m_bMouseDownUp)
			{
				m_bMouseDownUp = false;
				RaiseValueChangeEndedEvent();
			}
		}

		private void m_buUp_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// A release ends the edit, unless leaving the button already did.
			if (m_bMouseDownUp)
			{
				m_bMouseDownUp = false;
				RaiseValueChangeEndedEvent();
			}
		}

		private void m_buDown_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Down-button counterpart of the up-button press handler, with its own flag.
			m_bMouseDownDown = true;
			RaiseValueChangeStartedEvent();
		}

		private void m_buDown_MouseLeave(object sender, MouseEventArgs e)
		{
			// Same rule as for the up button: leaving with the button held raises the end event
			// once.
			if (m_bMouseDownDown)
			{
				m_bMouseDownDown = false;
				RaiseValueChangeEndedEvent();
			}
		}

		private void m_buDown_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// The release raises the end event only if leaving has not already done so.
			if (m_bMouseDownDown)
			{
				m_bMouseDownDown = false;
				RaiseValueChangeEndedEvent();
			}
		}

		private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
		{
			// A mouse release handled here moves keyboard focus into the text box.
			SetFocus();
		}
	}
}
