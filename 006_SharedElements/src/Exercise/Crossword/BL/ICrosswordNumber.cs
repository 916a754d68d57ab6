namespace SharedElements.Exercise.Crossword.BL
{
    using System;

    using SharedElements.Exercise.Crossword.GUI;

    /// <summary>
    /// The CrosswordNumber interface.
    /// </summary>
    public interface ICrosswordNumber : ICrosswordCellable
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets RowHighlightState.
        /// </summary>
        HighlightState RowHighlightState { get; set; }

        /// <summary>
        /// Gets or sets ColHighlightState.
        /// </summary>
        HighlightState ColHighlightState { get; set; }

        /// <summary>
        /// Gets or sets WordAnswerState.
        /// </summary>
        WordAnswerState WordAnswerStateRow { get; set; }

        /// <summary>
        /// Gets or sets WordAnswerState.
        /// </summary>
        WordAnswerState WordAnswerStateCol { get; set; }

        #endregion

        /// <summary>
        /// A number label can start both a row word and a column word, so tooltip, highlight and
        /// answer state are each kept per direction.
        /// </summary>
        string TooltipTextRow { get; set; }

        string TooltipTextCol { get; set; }

        #region Other Methods

        /// <summary>
        /// Row and column headers raise separate click events, so a handler can tell which word was
        /// chosen.
        /// </summary>
        event EventHandler<EventArgs> RowHeaderClicked;

        event EventHandler<EventArgs> ColHeaderClicked;

        /// <summary>
        /// Mouse enter and leave also come per direction, in matching pairs for row and column.
        /// </summary>
        event EventHandler<EventArgs> MouseLeaveRow;

        event EventHandler<EventArgs> MouseEnterRow;

        event EventHandler<EventArgs> MouseLeaveCol;

        event EventHandler<EventArgs> MouseEnterCol;

        void ShowSolution();

        #endregion
    }
}
