/*
 * Licence types with German display names. None is -1 and the other members have no explicit
 * values, so Course is 0 and Software4LA is 5. Because the numbers follow declaration order,
 * inserting a member shifts every later value.
 */
namespace LiftServicesDB.Util
{
    using Talsara.Converter;

    /// <summary>
    /// enum LicenceTypeEnum
    /// </summary>
    public enum LicenceTypeEnum
    {
        [EnumFriendlyName("")]
        None = -1,

        [EnumFriendlyName("Lift@school")]
        Course,

        [EnumFriendlyName("Einzeldokument")]
        SingleDocument,

        [EnumFriendlyName("Dokumentenabo")]
        DocumentSubscription,

        [EnumFriendlyName("Lift@home")]
        HomeVersion,

        [EnumFriendlyName("Weitere Software")]
        ActivationSoftware,

        [EnumFriendlyName("Lehrerassistent")]
        Software4LA
    }
}
