/*
 * Workflow status with German display names, running from New 0 through Approved 4, plus Corrupted
 * 5 and TutorExercise 6. Undefined is -1, so a default value reads as New. TutorExercise is
 * displayed as "OK".
 */
namespace LiftServicesDB.Util
{
    using Talsara.Converter;

    /// <summary>
    /// enum GlobalEnumeration
    /// </summary>
    public enum Status
    {
        [EnumFriendlyName("Undefiniert")]
        Undefined = -1,

        [EnumFriendlyName("Neu")]
        New = 0,

        [EnumFriendlyName("Nachbearbeitet")]
        Changed = 1,

        [EnumFriendlyName("Zur Nachbearbeitung")]
        Feedback = 2,

        [EnumFriendlyName("Redaktionsprüfung")]
        EditorialCheck = 3,

        [EnumFriendlyName("Freigegeben")]
        Approved = 4,

        [EnumFriendlyName("Beschädigt")]
        Corrupted = 5,

        [EnumFriendlyName("OK")]
        TutorExercise = 6
    }
}
