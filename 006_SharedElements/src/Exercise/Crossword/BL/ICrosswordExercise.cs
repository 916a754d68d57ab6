namespace SharedElements.Exercise.Crossword.BL
{
    /// <summary>
    /// The CrosswordExercise interface.
    /// </summary>
    public interface ICrosswordExercise
    {
        #region Public Methods and Operators

        /// <summary>
        /// The initialize lesson.
        /// </summary>
        /// <param name="oExercise">
        /// The o exercise.
        /// </param>
        void InitializeLesson(ITransferCrosswordExercise oExercise);

        /// <summary>
        /// The display analysis.
        /// </summary>
        /// <param name="oExercise">
        /// The o exercise.
        /// </param>
        /// <param name="bPlaySeriell">
        /// The b play seriell.
        /// </param>
        void DisplayAnalysis(ITransferCrosswordExercise oExercise, bool bPlaySeriell);

        /// <summary>
        /// The display solution.
        /// </summary>
        /// <param name="oExercise">
        /// The o exercise.
        /// </param>
        void DisplaySolution(ITransferCrosswordExercise oExercise);

        #endregion
    }
}
