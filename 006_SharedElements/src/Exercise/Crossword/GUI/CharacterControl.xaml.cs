/*
 * Implements one crossword grid cell as a WPF control: the entered letter sits in a text box, and
 * the correct letter sits in a second text block that stays hidden until it is revealed. Keyboard,
 * focus and mouse input become events, and subscribers do the moving of focus, the checking of
 * words and the switching of direction, because the cell does none of that itself. The
 * WordAnswerState and HighlightState setters drive how the cell looks by queuing named storyboards
 * on the shared ParallelStoryboardPlayer. ShowSolution instead plays its storyboard through the
 * dispatcher. The font and brushes come from the ITransferCrosswordExercise given to the
 * constructor, and setting ResolutionNumber can later replace the box background.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using SharedElements.Events;
using SharedElements.Exercise.Crossword.BL;
using SharedElements.Tools;

namespace SharedElements.Exercise.Crossword.GUI
{
    /// <summary>
    /// Interaktionslogik für CharacterControl.xaml: ein Buchstabenfeld des Kreuzworträtsels.
    /// </summary>
    public partial class CharacterControl : UserControl, ICrosswordCharacter
    {
        /// <summary>
        /// Null marks a cell outside the resolution word; the number text block then shows nothing.
        /// </summary>
        int? m_iResolutionNumber = null;
        string m_strCorrectCharacter = String.Empty;
        WordAnswerState m_eWordAnswerState = WordAnswerState.NotAnswered;
        /// <summary>
        /// Because the field starts at Normal, setting HighlightState to Normal before any other
        /// value queues no storyboard.
        /// </summary>
        HighlightState m_eHighlightState = HighlightState.Normal;

        /// <summary>
        /// Every event passes this control as sender, so one handler can serve all cells; an event
        /// without subscribers is simply skipped.
        /// </summary>
        public event EventHandler<EventArgs> FocusEnter;
        public event EventHandler<EventArgs> FocusLeave;
        public event EventHandler<EventArgs> MouseEntered;
        public event EventHandler<EventArgs> MouseLeaved;
        public event EventHandler<EventArgs> MouseHover;
        public event EventHandler<EventArgs> TextChanged;
        /// <summary>
        /// Navigation keys carry an arrow direction, while control keys carry Back, Tab, ShiftTab
        /// or Enter.
        /// </summary>
        public event EventHandler<CrosswordKeyEventArgs> CrosswordNavigationKeyPressed;
        public event EventHandler<CrosswordKeyEventArgs> CrosswordControlKeyPressed;
        public event EventHandler<CrosswordCharacterEventArgs> CrosswordCharacterKeyPressed;
        public event EventHandler<EventArgs> ChangeEditDirection;
        public event EventHandler<EventArgs> DisplayWordSolution;

        //Declare the custom tooltip dependency property
        public static readonly DependencyProperty TooltipTextProperty = DependencyProperty.Register(
          "TooltipText", typeof(String),
          MethodBase.GetCurrentMethod().DeclaringType,
          new UIPropertyMetadata(null));

        /// <summary>
        /// May be null; the constructor and the ResolutionNumber setter both check before use, and
        /// Dispose sets it back to null.
        /// </summary>
        public ITransferCrosswordExercise TransferCrosswordExercise { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CharacterControl"/> class.
        /// </summary>
        /// <param name="oTransferCrosswordExercise">The transfer crossword exercise.</param>
        public CharacterControl(ITransferCrosswordExercise oTransferCrosswordExercise)
        {
            this.TransferCrosswordExercise = oTransferCrosswordExercise;

            // The named XAML elements exist only after this call, so the menu header and the font
            // and brush settings must come after it.
            this.InitializeComponent();
            m_miDisplaySolution.Header = Properties.Resources.MenuItemDisplaySolution;

            // Font and brushes come from the exercise; unset values keep the defaults.
            if (oTransferCrosswordExercise != null)
            {
                // Each setting is checked on its own, so a missing font still lets the brushes
                // apply and vice versa.
                if (oTransferCrosswordExercise.CharacterFont != null)
                {
                    m_tbCharacter.FontFamily = oTransferCrosswordExercise.CharacterFont;
                    m_tbCorrectCharacter.FontFamily = oTransferCrosswordExercise.CharacterFont;
                }
                if (oTransferCrosswordExercise.CharacterBrush != null)
                {
                    m_tbCharacter.Foreground = oTransferCrosswordExercise.CharacterBrush;
                    m_tbCorrectCharacter.Foreground = oTransferCrosswordExercise.CharacterBrush;
                }
                if (oTransferCrosswordExercise.CharacterBoxBrush != null)
                {
                    m_oBorder.Background = oTransferCrosswordExercise.CharacterBoxBrush;
                }
            }
        }

        #region ICrosswordCharacter Members

        public string CurrentCharacter
        {
            get { return m_tbCharacter.Text; }
            set
            {
                // Null is stored as an empty string, so assigning null to an empty cell counts as
                // no change and raises no TextChanged.
                string strValue = value ?? String.Empty;
                if (m_tbCharacter.Text != strValue)
                {
                    m_tbCharacter.Text = strValue;
                    // Raised after the text is written, so handlers that read CurrentCharacter
                    // already see the new letter.
                    if (TextChanged != null)
                        TextChanged(this, new EventArgs());
                }
            }
        }

        public string CorrectCharacter
        {
            get { return m_strCorrectCharacter; }
            set
            {
                // The same value feeds the hidden text block that Wrong, HelpDisplayed and
                // ShowSolution reveal.
                m_strCorrectCharacter = value;
                m_tbCorrectCharacter.Text = value;
            }
        }

        /// <summary>
        /// Cells of the resolution word show their number and the solution box brush.
        /// </summary>
        public int? ResolutionNumber
        {
            get { return m_iResolutionNumber; }
            set
            {
                m_iResolutionNumber = value;
                // A number of 7 shows "7", and null clears the text.
                m_tbResolutionNumber.Text = value == null ? String.Empty : value.ToString();
                // The background is only ever replaced here, so setting null afterwards clears the
                // number but keeps the solution brush.
                if (value != null && TransferCrosswordExercise != null && TransferCrosswordExercise.SolutionBoxBrush != null)
                {
                    m_oBorder.Background = TransferCrosswordExercise.SolutionBoxBrush;
                }
            }
        }

        public WordAnswerState WordAnswerState
        {
            get { return m_eWordAnswerState; }
            set
            {
                // Unlike HighlightState, there is no change check, so setting Wrong twice queues
                // the wrong-answer storyboard twice.
                m_eWordAnswerState = value;

                // Wrong and help-displayed cells show the correct letter over the entered one.
                if (m_eWordAnswerState == WordAnswerState.Correct)
                {
                    // Correct leaves opacity and visibility untouched, so a correct letter hidden
                    // by an earlier Wrong state stays hidden.
                    ParallelStoryboardPlayer.Instance.AddStoryboard(this, WPFStoryboardNames.Crossword_Character_OnCorrectAnswer);
                }
                else if (m_eWordAnswerState == WordAnswerState.Wrong)
                {
                    m_tbCharacter.Opacity = 0;
                    m_tbCorrectCharacter.Visibility = Visibility.Visible;
                    ParallelStoryboardPlayer.Instance.AddStoryboard(this, WPFStoryboardNames.Crossword_Character_OnWrongAnswer);
                }
                else if (m_eWordAnswerState == WordAnswerState.HelpDisplayed)
                {
                    m_tbCharacter.Opacity = 0;
                    m_tbCorrectCharacter.Visibility = Visibility.Visible;
                    ParallelStoryboardPlayer.Instance.AddStoryboard(this, WPFStoryboardNames.Crossword_Character_OnHelpDisplayed);
                }
                else if (m_eWordAnswerState == WordAnswerState.NotAnswered)
                {
                    // Undoes the Wrong and HelpDisplayed changes, and it shares its storyboard
                    // with HighlightState.Normal.
                    m_tbCharacter.Opacity = 1;
                    m_tbCorrectCharacter.Visibility = Visibility.Hidden;
                    ParallelStoryboardPlayer.Instance.AddStoryboard(this, WPFStoryboardNames.Crossword_Character_OnNormalState);
                }
            }
        }

        public HighlightState HighlightState
        {
            get { return m_eHighlightState; }
            set
            {
                // A storyboard is queued only when the state really changes.
                if (m_eHighlightState != value)
                {
                    m_eHighlightState = value;
                    // A value other than these three is stored without queuing a storyboard.
                    if (value == HighlightState.MouseOver)
                    {
                        ParallelStoryboardPlayer.Instance.AddStoryboard(this, WPFStoryboardNames.Crossword_Character_OnMouseEnter);
                    }
                    else if (value == HighlightState.Normal)
                    {
                        ParallelStoryboardPlayer.Instance.AddStoryboard(this, WPFStoryboardNames.Crossword_Character_OnNormalState);
                    }
                    else if (value == HighlightState.Focused)
                    {
                        ParallelStoryboardPlayer.Instance.AddStoryboard(this, WPFStoryboardNames.Crossword_Character_OnGotFocus);
                    }
                }
            }
        }

        public bool IsCharacterFocused
        {
            // Reflects only the inner text box, not the user control or its menu.
            get { return m_tbCharacter.IsKeyboardFocused; }
        }

        public string TooltipText
        {
            get { return (string)GetValue(TooltipTextProperty); }
            set { SetValue(TooltipTextProperty, value); }
        }

        /// <summary>
        /// Row and Column read and write the Grid attached properties.
        /// </summary>
        public int Row
        {
            // Takes effect only when the parent panel is a Grid.
            get { return Grid.GetRow(this); }
            set { Grid.SetRow(this, value); }
        }

        public int Column
        {
            get { return Grid.GetColumn(this); }
            set { Grid.SetColumn(this, value); }
        }

        public void SetFocus(bool bNavBack)
        {
            // The letter is selected, so the next key replaces it.
            m_tbCharacter.Focus();
            m_tbCharacter.SelectAll();
        }

        public void DisableContextMenu()
        {
            // Nothing in this class puts the menu back once it has been removed.
            m_tbCharacter.ContextMenu = null;
        }

        public void ShowSolution()
        {
            // Gives the same look as Wrong, but WordAnswerState keeps its previous value.
            m_tbCharacter.Opacity = 0;
            m_tbCorrectCharacter.Visibility = Visibility.Visible;
            // Dispatcher.Invoke runs the storyboard on the UI thread.
            Dispatcher.Invoke(DispatcherPriority.Normal, new WPFServices.StoryboardDelegate(WPFServices.PlayStoryboard), this, new object[] { WPFStoryboardNames.Crossword_Character_OnShowSolution });
        }

        #endregion

        #region event handlers

        private void m_tbCharacter_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // At most one of the two is set for each key; a key that matches neither leaves both
            // null and reaches the text box unhandled.
            CrosswordKeyEventArgs.CrosswordKey? eNavigationKey = null;
            CrosswordKeyEventArgs.CrosswordKey? eControlKey = null;
            switch (e.Key)
            {
                case Key.Up: eNavigationKey = CrosswordKeyEventArgs.CrosswordKey.Up; break;
                case Key.Down: eNavigationKey = CrosswordKeyEventArgs.CrosswordKey.Down; break;
                case Key.Left: eNavigationKey = CrosswordKeyEventArgs.CrosswordKey.Left; break;
                case Key.Right: eNavigationKey = CrosswordKeyEventArgs.CrosswordKey.Right; break;
                case Key.Back:
                    // Backspace clears this cell first; the word then moves the focus back.
                    CurrentCharacter = String.Empty;
                    eControlKey = CrosswordKeyEventArgs.CrosswordKey.Back;
                    break;
                case Key.Tab:
                    // The mask checks only for Shift, so Ctrl+Shift+Tab also yields ShiftTab.
                    eControlKey = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift
                        ? CrosswordKeyEventArgs.CrosswordKey.ShiftTab
                        : CrosswordKeyEventArgs.CrosswordKey.Tab;
                    break;
                case Key.Enter: eControlKey = CrosswordKeyEventArgs.CrosswordKey.Enter; break;
            }

            if (eNavigationKey != null)
            {
                // Handled is set even without subscribers, so the text box never moves its caret
                // or focus for these keys.
                e.Handled = true;
                if (CrosswordNavigationKeyPressed != null)
                    CrosswordNavigationKeyPressed(this, new CrosswordKeyEventArgs(eNavigationKey.Value));
            }
            else if (eControlKey != null)
            {
                e.Handled = true;
                if (CrosswordControlKeyPressed != null)
                    CrosswordControlKeyPressed(this, new CrosswordKeyEventArgs(eControlKey.Value));
            }
        }

        private void m_tbCharacter_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only letters are taken; the cell always holds one upper-case letter.
            e.Handled = true;
            // Handled is set before this check, so rejected input such as digits or punctuation
            // never reaches the text box.
            if (String.IsNullOrEmpty(e.Text) || !Char.IsLetter(e.Text, 0)) return;

            // Typing "b" stores "B". TextChanged fires only if the letter differs, but
            // CrosswordCharacterKeyPressed fires every time, after it.
            CurrentCharacter = e.Text.Substring(0, 1).ToUpper(System.Globalization.CultureInfo.CurrentCulture);
            if (CrosswordCharacterKeyPressed != null)
                CrosswordCharacterKeyPressed(this, new CrosswordCharacterEventArgs(CurrentCharacter));
        }

        /// <summary>
        /// The focus events follow the inner text box, while the mouse events below follow the
        /// whole user control.
        /// </summary>
        private void m_tbCharacter_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (FocusEnter != null)
                FocusEnter(this, new EventArgs());
        }

        private void m_tbCharacter_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            if (FocusLeave != null)
                FocusLeave(this, new EventArgs());
        }

        private void userControl_MouseEnter(object sender, MouseEventArgs e)
        {
            if (MouseEntered != null)
                MouseEntered(this, new EventArgs());
        }

        private void userControl_MouseLeave(object sender, MouseEventArgs e)
        {
            if (MouseLeaved != null)
                MouseLeaved(this, new EventArgs());
        }

        /// <summary>
        /// Raised on every mouse move, so subscribers are called many times while the pointer stays
        /// over the cell.
        /// </summary>
        private void userControl_MouseMove(object sender, MouseEventArgs e)
        {
            if (MouseHover != null)
                MouseHover(this, new EventArgs());
        }

        /// <summary>
        /// As a preview handler it reads the focus before the click moves it, so a first click into
        /// an unfocused cell does not switch direction.
        /// </summary>
        private void userControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A click into the cell that already has the focus switches between row and column.
            if (IsCharacterFocused && ChangeEditDirection != null)
                ChangeEditDirection(this, new EventArgs());
        }

        private void m_miDisplaySolution_Click(object sender, RoutedEventArgs e)
        {
            if (DisplayWordSolution != null)
                DisplayWordSolution(this, new EventArgs());
        }

        #endregion

        /// <summary>
        /// Drops only the exercise reference; event subscriptions stay attached.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // After this, the ResolutionNumber setter no longer applies the solution brush.
                TransferCrosswordExercise = null;
            }
        }
    }
}
