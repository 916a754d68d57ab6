/*
 * A crossword cell marker that shows the numbers of the row word and the column word starting in
 * that cell, each with an arrow. Clicks and hovering over either part raise events for the owner
 * to handle. Changes of highlight or answer state queue named storyboards on
 * ParallelStoryboardPlayer. Row and Column map to Grid attached properties, so the control places
 * itself in a parent grid. ShowSolution plays the normal-state storyboards for both directions
 * directly through WPFServices.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using SharedElements.Exercise.Crossword.BL;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using SharedElements.Tools;

namespace SharedElements.Exercise.Crossword.GUI
{
    /// <summary>
    /// Interaktionslogik für NumberControl.xaml
    /// </summary>
    public partial class NumberControl : UserControl, ICrosswordNumber
    {
        /// <summary>
        /// Null means no word of that direction starts here, and its arrow and number stay hidden.
        /// </summary>
        int? m_iRowNumber = null;
        int? m_iColNumber = null;
        /// <summary>
        /// The answer states of the row word and the column word that start in this cell.
        /// </summary>
        WordAnswerState m_eWordAnswerState;
        /// <summary>
        /// Both answer states start at the enum's default value.
        /// </summary>
        WordAnswerState m_eWordAnswerStateCol;

        /// <summary>
        /// Both start as Normal; because the setters skip unchanged values, assigning Normal first
        /// plays nothing.
        /// </summary>
        HighlightState m_eRowHighlightState = HighlightState.Normal;
        HighlightState m_eColHighlightState = HighlightState.Normal;

        //Declare the event
        public event EventHandler<EventArgs> RowHeaderClicked;
        //Declare the event
        public event EventHandler<EventArgs> ColHeaderClicked;
        //Declare the event
        public event EventHandler<EventArgs> MouseLeaveRow;
        //Declare the event
        public event EventHandler<EventArgs> MouseEnterRow;
        //Declare the event
        public event EventHandler<EventArgs> MouseLeaveCol;
        //Declare the event
        public event EventHandler<EventArgs> MouseEnterCol;

        //Declare the custom tooltip dependency property
        public static readonly DependencyProperty TooltipTextRowProperty = DependencyProperty.Register(
          "TooltipTextRow", typeof(String),
          MethodBase.GetCurrentMethod().DeclaringType,
          new UIPropertyMetadata(null));

        //Declare the custom tooltip dependency property
        public static readonly DependencyProperty TooltipTextColProperty = DependencyProperty.Register(
          "TooltipTextCol", typeof(String),
          MethodBase.GetCurrentMethod().DeclaringType,
          new UIPropertyMetadata(null));

        /// <summary>
        /// Gets or sets the word number in the word.
        /// </summary>
        /// <value>The word number.</value>
        public int? RowWordNumber
        {
            get { return m_iRowNumber; }
            set
            {
                // Hidden keeps the element's layout space. For example, 7 shows "7" with the
                // arrow, and null hides both and clears the text.
                if (value == null)
                {
                    m_iRowNumber = value;
                    m_vbRowArrow.Visibility = Visibility.Hidden;
                    m_tbRowNumber.Visibility = Visibility.Hidden;
                    m_tbRowNumber.Text = String.Empty;
                }
                else
                {
                    m_iRowNumber = value;
                    m_vbRowArrow.Visibility = Visibility.Visible;
                    m_tbRowNumber.Visibility = Visibility.Visible;
                    m_tbRowNumber.Text = value.ToString();
                }
            }
        }
        /// <summary>
        /// Gets or sets the word number in the word.
        /// </summary>
        /// <value>The word number.</value>
        public int? ColWordNumber
        {
            get { return m_iColNumber; }
            set
            {
                // Same rule as RowWordNumber, for the column word.
                if (value == null)
                {
                    m_iColNumber = value;
                    m_vbColArrow.Visibility = Visibility.Hidden;
                    m_tbColNumber.Visibility = Visibility.Hidden;
                    m_tbColNumber.Text = String.Empty;
                }
                else
                {
                    m_iColNumber = value;
                    m_vbColArrow.Visibility = Visibility.Visible;
                    m_tbColNumber.Visibility = Visibility.Visible;
                    m_tbColNumber.Text = value.ToString();
                }
            }
        }
        /// <summary>
        /// Only stored here; Dispose clears it.
        /// </summary>
        public ITransferCrosswordExercise TransferCrosswordExercise { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="NumberControl"/> class.
        /// </summary>
        /// <param name="oTransferCrosswordExercise">The o transfer crossword exercise.</param>
        public NumberControl(ITransferCrosswordExercise oTransferCrosswordExercise)
        {
            this.TransferCrosswordExercise = oTransferCrosswordExercise;

            this.InitializeComponent();
            // Starts with everything hidden, matching the null numbers, until the word numbers are
            // set.
            m_vbColArrow.Visibility = Visibility.Hidden;
            m_vbRowArrow.Visibility = Visibility.Hidden;
            m_tbColNumber.Visibility = Visibility.Hidden;
            m_tbRowNumber.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Called when [col clicked].
        /// </summary>
        private void m_vbCol_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The null check skips raising the event when nothing is subscribed.
            if (ColHeaderClicked != null)
                ColHeaderClicked(this, new EventArgs());
        }

        /// <summary>
        /// Called when [row clicked].
        /// </summary>
        private void m_vbRow_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Raised when the mouse button is released over the row part.
            if (RowHeaderClicked != null)
                RowHeaderClicked(this, new EventArgs());
        }

        /// <summary>
        /// Called when [row enter].
        /// </summary>
        private void m_vbRow_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hover events over the row and column parts are passed on the same way.
            if (MouseEnterRow != null)
                MouseEnterRow(this, new EventArgs());
        }

        /// <summary>
        /// Called when [row leave].
        /// </summary>
        private void m_vbRow_MouseLeave(object sender, MouseEventArgs e)
        {
            if (MouseLeaveRow != null)
                MouseLeaveRow(this, new EventArgs());
        }

        /// <summary>
        /// Called when [col enter].
        /// </summary>
        private void m_vbCol_MouseEnter(object sender, MouseEventArgs e)
        {
            if (MouseEnterCol != null)
                MouseEnterCol(this, new EventArgs());
        }

        /// <summary>
        /// Called when [col leave].
        /// </summary>
        private void m_vbCol_MouseLeave(object sender, MouseEventArgs e)
        {
            if (MouseLeaveCol != null)
                MouseLeaveCol(this, new EventArgs());
        }

        public int Row
        {
            // Reads and writes the Grid.Row attached property, which affects layout only when the
            // parent is a Grid.
            get { return Grid.GetRow(this); }
            set { Grid.SetRow(this, value); }
        }

        public int Column
        {
            // Same for Grid.Column.
            get { return Grid.GetColumn(this); }
            set { Grid.SetColumn(this, value); }
        }

        public HighlightState RowHighlightState
        {
            get
            {
                return m_eRowHighlightState;
            }
            set
            {
                // Only a real change queues a storyboard, so repeated mouse-over events don't
                // stack the same animation; enum values not listed here play nothing.
                if (m_eRowHighlightState != value)
                {
                    m_eRowHighlightState = value;
                    if (value == HighlightState.MouseOver)
                    {
                        ParallelStoryboardPlayer.Instance.AddStoryboard(this, "CrosswordNumber_OnMouseOverRow");

                    }
                    else if (value == HighlightState.Normal)
                    {
                        ParallelStoryboardPlayer.Instance.AddStoryboard(this, "CrosswordNumber_OnNormalStateRow");

                    }
                    else if (value == HighlightState.Focused)
                    {
                        ParallelStoryboardPlayer.Instance.AddStoryboard(this, "CrosswordNumber_OnFocusedRow");
                    }
                }
            }
        }


        public HighlightState ColHighlightState
        {
            get
            {
                return m_eColHighlightState;
            }
            set
            {
                // Column counterpart of RowHighlightState, with the same change check.
                if (m_eColHighlightState != value)
                {
                    m_eColHighlightState = value;
                    if (value == HighlightState.MouseOver)
                    {
                        ParallelStoryboardPlayer.Instance.AddStoryboard(this, "CrosswordNumber_OnMouseOverCol");

                    }
                    else if (value == HighlightState.Normal)
                    {
                        ParallelStoryboardPlayer.Instance.AddStoryboard(this, "CrosswordNumber_OnNormalStateCol");

                    }
                    else if (value == HighlightState.Focused)
                    {
                        ParallelStoryboardPlayer.Instance.AddStoryboard(this, "CrosswordNumber_OnFocusedCol");
                    }
                }
            }
        }

        public WordAnswerState WordAnswerStateRow
        {
            get { return m_eWordAnswerState; }
            set
            {
                // Unlike the highlight setters, there is no change check, so assigning the same
                // state again queues its storyboard again; NotAnswered reuses the normal-state row
                // storyboard.
                m_eWordAnswerState = value;

                if (m_eWordAnswerState == WordAnswerState.Correct)
                {
                    ParallelStoryboardPlayer.Instance.AddStoryboard(this, "CrosswordNumber_OnCorrectAnswerRow");
                }
                else if (m_eWordAnswerState == WordAnswerState.Wrong)
                {
                    ParallelStoryboardPlayer.Instance.AddStoryboard(this, "CrosswordNumber_OnWrongAnswerRow");
                }
                else if (m_eWordAnswerState == WordAnswerState.HelpDisplayed)
                {
                    ParallelStoryboardPlayer.Instance.AddStoryboard(this, "CrosswordNumber_OnHelpDisplayedRow");
                }
                else if (m_eWordAnswerState == WordAnswerState.NotAnswered)
                {
                    ParallelStoryboardPlayer.Instance.AddStoryboard(this, "CrosswordNumber_OnNormalStateRow");
                }

            }
        }
        public WordAnswerState WordAnswerStateCol
        {
            get { return m_eWordAnswerStateCol; }
            set
            {
                // Same as WordAnswerStateRow, with the column storyboards.
                m_eWordAnswerStateCol = value;

                if (m_eWordAnswerStateCol == WordAnswerState.Correct)
                {
                    ParallelStoryboardPlayer.Instance.AddStoryboard(this, "CrosswordNumber_OnCorrectAnswerCol");
                }
                else if (m_eWordAnswerStateCol == WordAnswerState.Wrong)
                {
                    ParallelStoryboardPlayer.Instance.AddStoryboard(this, "CrosswordNumber_OnWrongAnswerCol");
                }
                else if (m_eWordAnswerStateCol == WordAnswerState.HelpDisplayed)
                {
                    ParallelStoryboardPlayer.Instance.AddStoryboard(this, "CrosswordNumber_OnHelpDisplayedCol");
                }
                else if (m_eWordAnswerStateCol == WordAnswerState.NotAnswered)
                {
                    ParallelStoryboardPlayer.Instance.AddStoryboard(this, "CrosswordNumber_OnNormalStateCol");
                }

            }
        }

        public string TooltipTextRow
        {
            // Backed by a dependency property so that XAML can bind to it.
            get { return (string)GetValue(TooltipTextRowProperty); }
            set { SetValue(TooltipTextRowProperty, value); }
        }

        public string TooltipTextCol
        {
            get { return (string)GetValue(TooltipTextColProperty); }
            set { SetValue(TooltipTextColProperty, value); }
        }
        #region ICrosswordNumber Members


        public void ShowSolution()
        {
            // Invoked synchronously through the dispatcher, so it can be called from another
            // thread; the stored highlight and answer states are left unchanged.
            Dispatcher.Invoke(DispatcherPriority.Normal, new WPFServices.StoryboardDelegate(WPFServices.PlayStoryboard), this, new object[] {"CrosswordNumber_OnNormalStateRow" });
            Dispatcher.Invoke(DispatcherPriority.Normal, new WPFServices.StoryboardDelegate(WPFServices.PlayStoryboard), this, new object[] {"CrosswordNumber_OnNormalStateCol" });
        }
        #endregion


        /// <summary>
        /// Standard dispose pattern; it only drops the exercise reference.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // When called with false, nothing is released.
            if (disposing)
            {
                TransferCrosswordExercise = null;
            }
        }
    }
}
