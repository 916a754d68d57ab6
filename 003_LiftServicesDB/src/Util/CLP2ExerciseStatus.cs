/*
 * Exercise status with German display names. Undefined is -1, so a default-initialised value,
 * which is 0, reads as New and not as Undefined.
 */
namespace LiftServicesDB.Util
{
    using Talsara.Converter;

    public enum CLP2ExerciseStatus
    {
        [EnumFriendlyName("Undefiniert")]
        Undefined = -1,

        [EnumFriendlyName("Neu")]
        New = 0,

        [EnumFriendlyName("Bearbeited")]
        Completed = 1,

        [EnumFriendlyName("Bewertet")]
        Evaluated = 2,
    }
}
