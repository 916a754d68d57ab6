/*
 * States of a customer problem with German display names, running from New through InProcess to
 * Closed. Unlike several enums in this document, Undefined here is 0, so a default value reads as
 * Undefined.
 */
namespace LiftServicesDB.Util
{
    using Talsara.Converter;

    /// <summary>
    /// enum CustomerProblemState
    /// </summary>
    public enum CustomerProblemState
    {
        [EnumFriendlyName("Undefiniert")]
        Undefined = 0,

        [EnumFriendlyName("Neu")]
        New = 1,

        [EnumFriendlyName("In Bearbeitung")]
        InProcess = 2,

        [EnumFriendlyName("Geschlossen")]
        Closed = 3,
    }

}
