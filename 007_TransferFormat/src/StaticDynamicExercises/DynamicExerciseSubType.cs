/*
 * Declares one internal class that has no fields, properties or methods.
 */
namespace TransferFormat.StaticDynamicExercises
{
    /// <summary>
    /// Being internal, it is visible only within its own assembly.
    /// </summary>
    internal class DynamicExerciseSubType
    {
    }
}
