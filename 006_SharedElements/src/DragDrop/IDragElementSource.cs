namespace SharedElements.DragDrop
{
    using System.Windows.Controls;

    /// <summary>
    /// Move shifts an item from iCurrentIndex to iNewIndex. Both indices refer to the items of
    /// DragSourceItemsControl.
    /// </summary>
    public interface IDragElementSource
    {
        #region Properties

        /// <summary>
        /// Gets DragSourceItemsControl.
        /// </summary>
        ItemsControl DragSourceItemsControl { get; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// The move.
        /// </summary>
        /// <param name="iCurrentIndex">The i current index.</param>
        /// <param name="iNewIndex">The i new index.</param>
        void Move(int iCurrentIndex, int iNewIndex);

        #endregion
    }
}
