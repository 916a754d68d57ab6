using System;
using System.Collections.Generic;
using SharedElements.Exercise.Crossword.GUI;

namespace SharedElements.Exercise.Crossword.BL
{
    /// <summary>
    /// One row or column word of the grid. CellList holds its cells in grid order, so a cell index
    /// passed to SetFocus counts from the word's first cell.
    /// </summary>
    public interface ITransferCrosswordWord : IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets the question.
        /// </summary>
        /// <value>The question.</value>
        ITransferCrosswordQuestion Question { get; set; }

        /// <summary>
        /// Gets or sets the answer state.
        /// </summary>
        /// <value>The answer state.</value>
        WordAnswerState AnswerState { get; set; }

        /// <summary>
        /// Gets or sets the cell list.
        /// </summary>
        /// <value>The cell list.</value>
        List<ITransferCellInformation> CellList { get; set; }

        /// <summary>
        /// Gets the number.
        /// </summary>
        /// <value>The number.</value>
        int Number { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Sets the state of the highlight.
        /// </summary>
        /// <param name="oState">The state.</param>
        void SetHighlightState(HighlightState oState);

        /// <summary>
        /// Sets the focus.
        /// </summary>
        /// <param name="iCellIndex">Index of the cell.</param>
        /// <param name="bNavBack">if set to <c>true</c> [b nav back].</param>
        void SetFocus(int iCellIndex, bool bNavBack);

        /// <summary>
        /// Sets the focus.
        /// </summary>
        /// <param name="bNavBack">if set to <c>true</c> [b nav back].</param>
        void SetFocus(bool bNavBack);

        #endregion
    }
}
