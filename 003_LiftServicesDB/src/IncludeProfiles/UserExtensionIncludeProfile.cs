/*
 * Serializable set of flags, all false after construction, that a caller sets to choose which
 * related data of a user record gets included or initialised when it is loaded. Each flag is a
 * plain auto-property with no checks.
 */
namespace LiftServicesDB.IncludeProfiles
{
    using System;
    using LiftServicesDB.EntityDataModel;

    [System.Serializable]
    public class UserExtensionIncludeProfile
    {
        public UserExtensionIncludeProfile()
        {
        }

        public bool IncludeCourseMember { get; set; }

        public bool IncludeCourseMemberCourse { get; set; }

        public bool IncludeCourseMemberLicence { get; set; }

        public bool IncludeCourseMemberLicencePacket { get; set; }

        public bool IncludeCourseMemberOrderNumber { get; set; }

        public bool IncludeEmailActions { get; set; }

        public bool IncludeSubjects { get; set; }

        public bool InitLicencePacketDownloadUris { get; set; }

        public bool IncludeAuthorExercises { get; set; }
    }
}
