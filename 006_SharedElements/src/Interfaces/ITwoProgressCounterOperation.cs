/*
 * Describes an operation that reports progress on two levels: an overall count and a count for the
 * current step. Each level has a current value and a total, and an event fires whenever either one
 * changes.
 */
using System;

namespace SharedElements.Interfaces
{
    public interface ITwoProgressCounterOperation
    {
        #region events

        event EventHandler OverallProgressChanged;

        event EventHandler OverallProgressTotalChanged;

        event EventHandler CurrentOperationProgressChanged;

        event EventHandler CurrentOperationProgressTotalChanged;

        event EventHandler Completed;

        event EventHandler Started;

        #endregion

        #region properties

        int OverallTotal { get; }

        int OverallCurrent { get; }

        int CurrentOperationTotal { get; }

        int CurrentOperationCurrent { get; }

        #endregion

        #region methods

        void CancelAsync();

        #endregion
    }
}
