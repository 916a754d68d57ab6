/*
 * Hosts one crossword exercise and keeps its display parts in step. InitializeLesson stores the
 * exercise and passes it to the crossword grid and the question chalkboard. It then builds one
 * character control per resolution-word cell and lays out the optional work instruction and
 * solution word. DisplayAnalysis and DisplaySolution clear leftover highlights and hand the
 * exercise to CrosswordControl. They then update the resolution characters through the CellObject
 * links that InitializeLesson set, so InitializeLesson must run before either of them. Disposing
 * the control disposes the exercise it holds.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Annotations;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using System.Globalization;
using SharedElements.Exercise.Crossword.BL;

namespace SharedElements.Exercise.Crossword.GUI
{
    /// <summary>
    /// Interaction logic for ExerciseCrosswordWPFControl.xaml
    /// </summary>
    public partial class ExerciseCrosswordWPFControl : UserControl, ICrosswordExercise, INotifyPropertyChanged, IDisposable
    {
        #region Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The control owns this exercise: Dispose(true) disposes it and sets the field to null.
        /// </summary>
        private ITransferCrosswordExercise m_oExercise;

        #endregion

        #region Interfaces

        protected void OnPropertyChanged(String strPropertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(strPropertyName));
            }
        }

        public ExerciseCrosswordWPFControl()
        {
            InitializeComponent();
        }

        #endregion

        #region IDisposable Members

        private bool disposed = false;

        protected bool Disposed
        {
            get { return disposed; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes a second call do nothing. The exercise is released only when
        /// disposing is true, so the finalizer path leaves managed objects alone.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (m_oExercise != null)
                    {
                        m_oExercise.Dispose();
                        m_oExercise = null;
                    }
                }
                disposed = true;
            }
        }

        ~ExerciseCrosswordWPFControl()
        {
            // Passes false because other managed objects may already be finalized by the time this
            // runs.
            Dispose(false);
        }

        #endregion

        private void m_buDisplaySolution_Click(object sender, RoutedEventArgs e)
        {
        }

        /**
         * sets visibility and position of optional elements
         */
        private void ReorderDisplayElements()
        {
            if (Exercise != null)
            {
                // By default the crossword sits at row 1 and spans 5 rows. A work instruction
                // moves it to row 3 and takes 2 rows; a solution word takes 2 more. With both, it
                // ends at row 3 with span 1; with only the solution word, it is at row 1 with span
                // 3.
                int iRowCrosswordControl = 1;
                int iRowSpanCrosswordControl = 5;
                if (Exercise.CrosswordExercise.HasWorkInstruction)
                {
                    iRowSpanCrosswordControl -= 2;
                    iRowCrosswordControl = 3;
                    m_oWorkInstruction.Visibility = System.Windows.Visibility.Visible;
                    // A large instruction spans all 5 columns and moves the chalkboard to row 3
                    // with span 3, with its background widened to 900.
                    if (Exercise.CrosswordExercise.LargeWorkInstruction)
                    {
                        Grid.SetColumnSpan(m_oWorkInstruction, 5);
                        Grid.SetRow(m_oQuestionChalkboardControl, 3);
                        Grid.SetRowSpan(m_oQuestionChalkboardControl, 3);

                        m_oWorkInstructionBackgroundRect.Width = 900;
                    }
                }
                else
                {
                    // Hidden rather than Collapsed, so the element still keeps its layout space.
                    m_oWorkInstruction.Visibility = System.Windows.Visibility.Hidden;
                }

                if (Exercise.CrosswordExercise.HasSolutionWord)
                {
                    iRowSpanCrosswordControl -= 2;
                    m_oSolutionWord.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    m_oSolutionWord.Visibility = System.Windows.Visibility.Hidden;
                }
                Grid.SetRowSpan(m_oCrosswordControl, iRowSpanCrosswordControl);
                Grid.SetRow(m_oCrosswordControl, iRowCrosswordControl);
            }
        }

        /// <summary>
        /// Initializes the lesson.
        /// </summary>
        /// <param name="oExercise">The o lesson.</param>
        public void InitializeLesson(ITransferCrosswordExercise oExercise)
        {
            // Exercise must be assigned first, because ReorderDisplayElements reads it; the layout
            // step comes last, after every child has been filled.
            Exercise = oExercise;

            m_oCrosswordControl.InitializeCrossword(oExercise);
            m_oQuestionChalkboardControl.InitializeQuestions(oExercise);
            InitializeResolutionWord(oExercise);
            ReorderDisplayElements();
        }

        /// <summary>
        /// Creates the character controls of the resolution word and shows its question.
        /// </summary>
        /// <param name="oExercise">The crossword exercise.</param>
        private void InitializeResolutionWord(ITransferCrosswordExercise oExercise)
        {
            // Each cell gets a new CharacterControl stored in its CellObject. DisplayAnalysis and
            // DisplaySolution later cast that object to ICrosswordCharacter.
            foreach (ITransferCellInformation oTransferCellInformation in oExercise.ResolutionWord.CellList)
            {
                CharacterControl oCharacterControl = new CharacterControl(oExercise);
                oCharacterControl.CurrentCharacter = string.Empty;
                oCharacterControl.ResolutionNumber = oTransferCellInformation.ResolutionNumber;
                oCharacterControl.HorizontalAlignment = HorizontalAlignment.Left;
                oCharacterControl.VerticalAlignment = VerticalAlignment.Stretch;
                oCharacterControl.Margin = new Thickness(2);

                oTransferCellInformation.CellObject = oCharacterControl;
                m_spResolution.Children.Add(oCharacterControl);
            }
            {
                // The row height shrinks as the column count grows, capped at 40. For example, 10
                // columns give 50, which is capped to 40, while 20 columns give 25.
                double nMaxResolutionCharacterWidth = 500 / oExercise.NumberOfColumns;
                if (nMaxResolutionCharacterWidth > 40)
                {
                    nMaxResolutionCharacterWidth = 40;
                }
                m_oResolutionViewbox.MaxHeight = nMaxResolutionCharacterWidth;
                m_tbSolutionQuestion.Document = oExercise.ResolutionWord.Question.Question;
            }
        }

        /**
         * displays the analysis of the given exercise, optionally played serially
         */
        public void DisplayAnalysis(ITransferCrosswordExercise oExercise, bool bPlaySeriell)
        {
            // Focus and mouse-over highlights are reset to Normal and cleared, so no stale
            // emphasis shows over the analysis.
            if (oExercise.FocusedWord != null)
            {
                oExercise.FocusedWord.SetHighlightState(HighlightState.Normal);
                oExercise.FocusedWord = null;
            }
            if (oExercise.MouseOverWord != null)
            {
                oExercise.MouseOverWord.SetHighlightState(HighlightState.Normal);
                oExercise.MouseOverWord = null;
            }

            // Any running animation is cancelled before CrosswordControl queues the new analysis.
            SharedElements.Tools.ParallelStoryboardPlayer.Instance.CancelPlayback();

            CrosswordControl.DisplayAnalysis(oExercise, bPlaySeriell);

            if (oExercise.ResolutionWord != null)
            {
                if (bPlaySeriell)
                {
                    // For serial playback, a new parallel list is opened before the resolution
                    // characters are updated.
                    SharedElements.Tools.ParallelStoryboardPlayer.Instance.MakeNewParallelList();
                }
                // Every cell gets the same word-level AnswerState; its correct character is
                // upper-cased with the current culture.
                foreach (ITransferCellInformation oTransferCellInformation in oExercise.ResolutionWord.CellList)
                {
                    ((ICrosswordCharacter)oTransferCellInformation.CellObject).CorrectCharacter = oTransferCellInformation.CorrectCharacter.ToUpper(CultureInfo.CurrentCulture);
                    ((ICrosswordCharacter)oTransferCellInformation.CellObject).WordAnswerState = oExercise.ResolutionWord.AnswerState;
                }
            }
            // Playback starts even when there is no resolution word, so the grid's queued analysis
            // still plays.
            SharedElements.Tools.ParallelStoryboardPlayer.Instance.StartPlayback();
        }

        public void DisplaySolution(ITransferCrosswordExercise oExercise)
        {
            // Unlike DisplayAnalysis, this cancels playback before clearing highlights and never
            // calls StartPlayback.
            SharedElements.Tools.ParallelStoryboardPlayer.Instance.CancelPlayback();

            // make sure no old highligts are showing
            if (oExercise.FocusedWord != null)
            {
                oExercise.FocusedWord.SetHighlightState(HighlightState.Normal);
                oExercise.FocusedWord = null;
            }
            if (oExercise.MouseOverWord != null)
            {
                oExercise.MouseOverWord.SetHighlightState(HighlightState.Normal);
                oExercise.MouseOverWord = null;
            }

            CrosswordControl.DisplaySolution(oExercise);

            if (oExercise.ResolutionWord != null)
            {
                // CorrectCharacter is set before ShowSolution for each cell, so the character
                // knows what to reveal.
                foreach (ITransferCellInformation oTransferCellInformation in oExercise.ResolutionWord.CellList)
                {
                    ((ICrosswordCharacter)oTransferCellInformation.CellObject).CorrectCharacter = oTransferCellInformation.CorrectCharacter.ToUpper(CultureInfo.CurrentCulture);
                    ((ICrosswordCharacter)oTransferCellInformation.CellObject).ShowSolution();
                }
            }
        }

        /// <summary>
        /// Gets the o lesson.
        /// </summary>
        /// <value>The o lesson.</value>
        public ITransferCrosswordExercise Exercise
        {
            get
            {
                return m_oExercise;
            }
            set
            {
                m_oExercise = value;
                // The notification is raised on every assignment, even when the same exercise is
                // assigned again.
                OnPropertyChanged("Exercise");
            }
        }

        /// <summary>
        /// Exposes the overlay canvas from the XAML layout so other code can draw on top of the
        /// exercise.
        /// </summary>
        public Canvas OverlayCanvas
        {
            get
            {
                return m_oOverlayCanvas;
            }
        }

        public Canvas WorkInstructionCanvas
        {
            get
            {
                return m_oWorkInstructionCanvas;
            }
        }

        /// <summary>
        /// Gives callers the crossword grid that DisplayAnalysis and DisplaySolution hand their
        /// work to.
        /// </summary>
        public CrosswordControl CrosswordControl
        {
            get
            {
                return m_oCrosswordControl;
            }
        }
    }
}
