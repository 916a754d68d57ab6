namespace TransferFormat.ContentType
{
    /// <summary>
    /// Line direction for drag-and-drop layouts.
    /// </summary>
    public enum LineOrientation
    {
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
