namespace TransferFormat.Crossword
{
    /// <summary>
    /// Direction a crossword word runs; None means unplaced.
    /// </summary>
    public enum WordDirection
    {
        /// <summary>
        /// None
        /// </summary>
        None,
        /// <summary>
        /// Horizontal
        /// </summary>
        Horizontal,
        /// <summary>
        /// Vertical
        /// </summary>
        Vertical
    }
}
