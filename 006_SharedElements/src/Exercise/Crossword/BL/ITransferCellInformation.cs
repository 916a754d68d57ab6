using System;

namespace SharedElements.Exercise.Crossword.BL
{
    /// <summary>
    /// The TransferCellInformation contains all information related to a
    /// certain cell in a crossword.
    /// </summary>
    public interface ITransferCellInformation : IDisposable
    {
        #region Properties

        /// <summary>
        /// Gets a value indicating whether this instance is number field.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is number field; otherwise, <c>false</c>.
        /// </value>
        bool IsNumberField { get; }

        /// <summary>
        /// Gets or sets the cell object.
        /// </summary>
        /// <value>The cell object.</value>
        ICrosswordCellable CellObject { get; set; }

        /// <summary>
        /// Gets the row.
        /// </summary>
        /// <value>The row.</value>
        int Row { get; }

        /// <summary>
        /// Gets the column.
        /// </summary>
        /// <value>The column.</value>
        int Column { get; }

        /// <summary>
        /// Gets or sets the row word.
        /// </summary>
        /// <value>The row word.</value>
        ITransferCrosswordWord RowWord { get; set; }

        /// <summary>
        /// Gets or sets the column word.
        /// </summary>
        /// <value>The column word.</value>
        ITransferCrosswordWord ColumnWord { get; set; }

        /// <summary>
        /// Gets or sets the number to identify the word.
        /// </summary>
        /// <value>The resolution number.</value>
        int? ResolutionNumber { get; set; }

        /// <summary>
        /// The correct solution for the crossword character.
        /// </summary>
        string CorrectCharacter { get; set; }
        
        #endregion

        #region Methods

        /// <summary>
        /// Sets the focus.
        /// </summary>
        /// <param name="oFocusWord">The focus word.</param>
        /// <param name="bNavBack">if set to <c>true</c> [b nav back].</param>
        void SetFocus(ITransferCrosswordWord oFocusWord, bool bNavBack);

        #endregion
    }
}
