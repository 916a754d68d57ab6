/*
 * Holds two serializable boolean flags, for business year and author, both false until set.
 */
namespace LiftServicesDB.IncludeProfiles
{
    using System;

    [Serializable]
    public class AdvancePaymentIncludeProfile
    {
        #region Child

        public Boolean IncludeBusinessYear { get; set; }
        public Boolean IncludeAuthor { get; set; }

        #endregion
    }
}
