namespace SharedElements.Exercise.Crossword.BL
{
    using System;

    using SharedElements.Exercise.Crossword.GUI;

    /// <summary>
    /// The QuestionLabel interface.
    /// </summary>
    public interface IQuestionable : IDisposable
    {
        #region Public Methods and Operators

        /// <summary>
        /// Scrolls the question label into the visible area.
        /// </summary>
        void BringIntoView();

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets Number.
        /// </summary>
        int Number { get; set; }

        /// <summary>
        /// Gets or sets HighlightState.
        /// </summary>
        HighlightState HighlightState { get; set; }

        #endregion

        #region Other Methods

        event EventHandler<EventArgs> MouseEntered;

        event EventHandler<EventArgs> MouseLeaved;

        /// <summary>
        /// Raised when the question itself is clicked, separate from the mouse enter and leave
        /// events above.
        /// </summary>
        event EventHandler<EventArgs> QuestionClicked;
        #endregion
    }
}
