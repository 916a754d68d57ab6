/*
 * Carries four independent boolean switches in a serializable object, and a freshly constructed
 * instance reports false for all four, so each must be turned on explicitly.
 */
using System;

namespace LiftServicesDB.IncludeProfiles
{
    [Serializable()]
    public class CodeExportIncludeProfile
    {
        #region Contructor
        public CodeExportIncludeProfile() { }
        #endregion

        #region getters and setters

        public bool IncludeOrderNumber { get; set; }

        public bool IncludeOrderNumberLicencePacketType { get; set; }

        public bool IncludeLicencePacket { get; set; }

        public bool IncludeUserExtension { get; set; }
        #endregion
    }
}
