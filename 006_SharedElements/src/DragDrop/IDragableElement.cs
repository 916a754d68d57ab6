namespace SharedElements.DragDrop
{
    using System;

    using TransferFormat.ContentType;

    /// <summary>
    /// The IDragableElement
    /// Ist die Schnittstelle mit der Dragable von außen angesprochen wird
    /// </summary>
    public interface IDragableElement
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets Width.
        /// </summary>
        double Width { get; set; }

        /// <summary>
        /// Gets or sets Height.
        /// </summary>
        double Height { get; set; }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// EXPERIMENTELL
        /// blendet das Icon der Antwort ein
        /// </summary>
        void ShowAnswerState(AnswerState eAnswerState);

        #endregion

        #region Public Events

        /// <summary>
        /// Raised while the element moves during a drag.
        /// </summary>
        event EventHandler DragMoving;

        #endregion

        /// <summary>
        /// Read-only, so callers can query the drag state but only the element changes it.
        /// </summary>
        bool IsInDragMode { get; }
    }
}
