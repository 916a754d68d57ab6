/*
 * Learning plan status. Undefined is -1 and has no display name, so the default 0 is New, followed
 * by Activated, Completed and Evaluated.
 */
namespace LiftServicesDB.Util
{
    using Talsara.Converter;

    public enum LearningPlanStatus
    {
        Undefined = -1,

        [EnumFriendlyName("Neu")]
        New = 0,

        [EnumFriendlyName("Freigeschaltet")]
        Activated = 1,

        [EnumFriendlyName("Bearbeited")]
        Completed = 2,

        [EnumFriendlyName("Bewertet")]
        Evaluated = 3,
    }
}
