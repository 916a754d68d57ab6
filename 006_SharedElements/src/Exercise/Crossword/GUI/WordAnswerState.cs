namespace SharedElements.Exercise.Crossword.GUI
{
    /// <summary>
    /// The WordAnswerState is used in the wordstate and also to set the desired answer states of the cells within the word.
    /// </summary>
    public enum WordAnswerState
    {
        /// <summary>
        /// Maps to the character and number storyboards in WPFStoryboardNames; HelpDisplayed has
        /// its own storyboard.
        /// </summary>
        NotAnswered,
        Wrong,
        Correct,
        HelpDisplayed
    }
}
