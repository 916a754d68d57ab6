// Interface for Solutionpresenters
namespace TransferFormat.StudentSolutions
{
    /// <summary>
    /// Implemented by elements that show a student's solution and its correctness.
    /// </summary>
    public interface ISolutionPresenter
    {
        /// <summary>
        /// Show the correctness-status 
        /// </summary>
        void DisplayAnswerState();

        /// <summary>
        /// Hide the correctness-status
        /// </summary>
        void HideAnswerState();

        /// <summary>
        /// Is it a presenter for a dragelement
        /// </summary>
        bool IsDragElement { get; }

        /// <summary>
        /// Set the element in a readonly-state
        /// </summary>
        void SetReadOnly();
    }
}
