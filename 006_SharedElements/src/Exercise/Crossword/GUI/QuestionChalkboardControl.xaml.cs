namespace SharedElements.Exercise.Crossword.GUI
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for QuestionChalkboardControl.xaml
    /// </summary>
    public partial class QuestionChalkboardControl : UserControl
    {
        public QuestionChalkboardControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Adds a question control for each word of the crossword exercise.
        /// </summary>
        /// <param name="oExercise">the crossword exercise</param>
        public void InitializeQuestions(SharedElements.Exercise.Crossword.BL.ITransferCrosswordExercise oExercise)
        {
            // Questions are added in the order of CrosswordWords; nothing clears the panel first,
            // so a second call adds every question again.
            foreach (SharedElements.Exercise.Crossword.BL.ITransferCrosswordWord oWord in oExercise.CrosswordWords)
            {
                QuestionControl oQuestionControl = new QuestionControl(oWord.Question.Number, oWord.Question.Question, oExercise);
                // The word keeps a link back to its control so that the exercise can reach its
                // question on screen later.
                oWord.Question.QuestionObject = oQuestionControl;
                this.m_spQuestionPanel.Children.Add(oQuestionControl);
            }
        }
    }
}
