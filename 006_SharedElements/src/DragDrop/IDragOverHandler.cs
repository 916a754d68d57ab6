using System.Windows.Controls;

namespace SharedElements.DragDrop
{
    /// <summary>
    /// DisplayDragObject shows the element under the drag, and RemoveDragObject takes it away
    /// again.
    /// </summary>
    public interface IDragOverHandler
    {
        #region Public Methods and Operators

        /// <summary>
        /// The display drag square.
        /// </summary>
        /// <param name="oElementControl">
        /// The element.
        /// </param>
        void DisplayDragObject(UserControl oElementControl);

        /// <summary>
        /// The remove drag square.
        /// </summary>
        void RemoveDragObject();

        /// <summary>
        /// Returns the drop target found by a hit test at the current drag position.
        /// </summary>
        IDropTarget DoHitTestOnDropTargets();

        #endregion
    }
}
