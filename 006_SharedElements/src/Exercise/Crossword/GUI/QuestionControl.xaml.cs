/*
 * Implements one crossword question as a WPF control, showing its number followed by a period next
 * to its FlowDocument text. Mouse enter, leave and left-button release become MouseEntered,
 * MouseLeaved and QuestionClicked events for the surrounding crossword logic. The HighlightState
 * setter queues the question storyboards on the shared ParallelStoryboardPlayer, in the same way
 * as the letter cell does. The exercise reference is stored, and Dispose sets it back to null.
 */
using System;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using SharedElements.Exercise.Crossword.BL;
using SharedElements.Tools;

namespace SharedElements.Exercise.Crossword.GUI
{
    /// <summary>
    /// Interaktionslogik für QuestionControl.xaml: eine Frage des Kreuzworträtsels mit ihrer Nummer.
    /// </summary>
    public partial class QuestionControl : UserControl, IQuestionable
    {
        /// <summary>
        /// Written only through Number, which keeps it in step with the displayed text.
        /// </summary>
        int m_iNumber;
        HighlightState m_eHighlightState = HighlightState.Normal;

        public event EventHandler<EventArgs> MouseEntered;
        public event EventHandler<EventArgs> MouseLeaved;
        public event EventHandler<EventArgs> QuestionClicked;

        public ITransferCrosswordExercise TransferCrosswordExercise { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionControl"/> class.
        /// </summary>
        /// <param name="iNumber">The number of the question.</param>
        /// <param name="oQuestion">The question text.</param>
        /// <param name="oTransferCrosswordExercise">The transfer crossword exercise.</param>
        public QuestionControl(int iNumber, FlowDocument oQuestion, ITransferCrosswordExercise oTransferCrosswordExercise)
        {
            // Stored for later users; nothing in this class reads it.
            this.TransferCrosswordExercise = oTransferCrosswordExercise;

            // Must come before Number is set, because its setter writes to the XAML text block.
            this.InitializeComponent();
            Number = iNumber;
            // A null question keeps whatever document the XAML gives the box.
            if (oQuestion != null)
            {
                m_tbQuestion.Document = oQuestion;
            }
        }

        public int Number
        {
            get { return m_iNumber; }
            set
            {
                m_iNumber = value;
                // A number of 3 displays as "3.".
                m_tbNumber.Text = value.ToString() + ".";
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
                        ParallelStoryboardPlayer.Instance.AddStoryboard(this, WPFStoryboardNames.Crossword_Question_OnMouseEnter);
                    }
                    else if (value == HighlightState.Normal)
                    {
                        ParallelStoryboardPlayer.Instance.AddStoryboard(this, WPFStoryboardNames.Crossword_Question_OnNormalState);
                    }
                    else if (value == HighlightState.Focused)
                    {
                        ParallelStoryboardPlayer.Instance.AddStoryboard(this, WPFStoryboardNames.Crossword_Question_OnGotFocus);
                    }
                }
            }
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
        /// Fires on the button release, unlike the letter cell's direction switch, which reacts to
        /// the press.
        /// </summary>
        private void userControl_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (QuestionClicked != null)
                QuestionClicked(this, new EventArgs());
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                TransferCrosswordExercise = null;
            }
        }
    }
}
