/*
 * Read-only contract for a billable author item with a display name, a bill date and an amount.
 */
namespace LiftServicesDB.Interfaces
{
    using System;

    public interface IAuthorBillable
    {
        string AuthorFriendlyName { get; }

        string BillDate { get; }

        /// <summary>
        /// BillDate is a string, so this DateTime is the value to sort by.
        /// </summary>
        DateTime BillDateSortMember { get; }

        decimal Value { get; }

        Type Type { get; }
    }
}
