// Type of answerState for studentexercises
namespace TransferFormat.ContentType
{
    /// <summary>
    /// Evaluation result shown for a student exercise.
    /// </summary>
    public enum AnswerState
    {
        None,
        NotAnswered,
        Wrong,
        Correct,
        /// <summary>
        /// Help was shown instead of a right/wrong result.
        /// </summary>
        HelpDisplayed,
        AnswerStateHidden,

        /// <summary>
        /// Keine explizite Richtig/Falsch-Bewertung.
        /// </summary>
        ExternalEvaluation
    }
}
