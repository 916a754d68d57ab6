namespace SharedElements
{
    /// <summary>
    /// AllowUnderline and AllowColor are read-only, so each implementer decides which style options
    /// it offers.
    /// </summary>
    public interface ITextStyleable
    {
        #region Properties

        /// <summary>
        /// Gets or sets the text style.
        /// </summary>
        TextStyle TextStyle { get; set; }

        bool AllowUnderline { get; }
        bool AllowColor { get; }

        #endregion
    }
}
