namespace SharedElements.Exercise.Crossword.BL
{
    using System;

    /// <summary>
    /// Interface for Labels and Cells
    /// </summary>
    public interface ICrosswordCellable : IDisposable
    {
        /// <summary>
        /// In welche Reihe ist das Control gelegt.
        /// </summary>
        /// <value>
        /// The row.
        /// </value>
        int Row { get; set; }

        /// <summary>
        /// In welche Spalte ist das Control gelegt.
        /// </summary>
        /// <value>
        /// The column.
        /// </value>
        int Column { get; set; }
    }
}
