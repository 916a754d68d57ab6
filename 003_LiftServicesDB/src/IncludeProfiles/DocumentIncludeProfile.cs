/*
 * Holds two serializable boolean flags, a recursive category one and a licence packet collection
 * one, both false by default.
 */
namespace LiftServicesDB.IncludeProfiles
{
    using System;

    [Serializable]
    public class DocumentIncludeProfile
    {
        public DocumentIncludeProfile()
        { }

        public Boolean IncludeCategoryRecursive { get; set; }

        #region Child

        public Boolean IncludeLicencePacketCollection { get; set; }

        #endregion
    }
}
