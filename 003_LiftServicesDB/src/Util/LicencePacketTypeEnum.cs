/*
 * Licence packet types with explicit numbers. The value 9 is not assigned, so HomeScaleLicence100
 * is 10 and SoftwareLA is 11.
 */
namespace LiftServicesDB.Util
{
    public enum LicencePacketTypeEnum
    {
        None = 0,

        HomeSingle = 1,

        HomeDemo = 2,

        HomeScaleLicence35 = 3,

        SchoolAbo = 4,

        SchoolDemo = 5,

        SoftwareSingle = 6,

        SingleDocument = 7,

        DocumentSubscription = 8,

        HomeScaleLicence100 = 10,

        SoftwareLA = 11
    }
}
