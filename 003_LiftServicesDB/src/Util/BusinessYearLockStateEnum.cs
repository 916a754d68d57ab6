/*
 * Lock states of a business year, each with a German display name given through EnumFriendlyName.
 * None shows an empty name.
 */
namespace LiftServicesDB.Util
{
    using Talsara.Converter;

    /// <summary>
    /// enum BusinessYearLockStateEnum
    /// </summary>
    public enum BusinessYearLockStateEnum
    {
        [EnumFriendlyName("")]
        None = 0,

        [EnumFriendlyName("Wird abgerechnet")]
        Clearing = 1,

        [EnumFriendlyName("Wird storniert")]
        Cancelling = 2,
    }
}
