namespace SharedElements.DragDrop
{
    /// <summary>
    ///     The IDropTarget interface.
    /// </summary>
    public interface IDropTarget
    {
        #region Public Methods and Operators

        /// <summary>
        /// Starts the mouse-over blinking of the drop box; DeactivateDropBoxMouseOverBlinking stops
        /// it.
        /// </summary>
        void ActivateDropBoxMouseOverBlinking();

        void DeactivateDropBoxMouseOverBlinking();

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets a value indicating whether IsDragAllowed.
        /// </summary>
        bool IsDragAllowed { get; }

        #endregion
    }
}
