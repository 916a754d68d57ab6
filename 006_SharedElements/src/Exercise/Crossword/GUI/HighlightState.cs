namespace SharedElements.Exercise.Crossword.GUI
{
    /// <summary>
    /// The CrosswordHighlightState enum contains states to define highlight state
    /// of a crossword word.
    /// </summary>
    public enum HighlightState
    {
        /// <summary>
        /// Mouse-over is a separate state from Focused, and each has its own character, question
        /// and number storyboard.
        /// </summary>
        MouseOver,
        Normal,
        Focused,
    }
}
