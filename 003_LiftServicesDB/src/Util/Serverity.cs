/*
 * Difficulty levels with German display names: Easy 0, Moderate 1, Hard 2, and Undefined -1. A
 * default-initialised value therefore reads as Easy, not Undefined.
 */
namespace LiftServicesDB.Util
{
    using Talsara.Converter;

    /// <summary>
    /// enum Lift@school 2 - Framework Enumeration
    /// Serverity
    /// </summary>
    public enum Serverity
    {
        /// <summary>undefiniert</summary>
        [EnumFriendlyName("Undefiniert")]
        Undefined = -1,

        /// <summary>leicht</summary>
        [EnumFriendlyName("Leicht")]
        Easy = 0,

        [EnumFriendlyName("Mittel")]
        Moderate = 1,

        [EnumFriendlyName("Schwer")]
        Hard = 2
    }
}
