namespace LiftServicesDB.Util
{
    /// <summary>
    /// enum Lift@school 2 - Verwaltung- und NID - Enumeration
    /// VocableExercise = Vokabel-Übungen
    /// GrammarExercise = Grammatik-Übungen
    /// </summary>
    public enum DynamicExerciseKind
    {
        /// <summary>
        /// enum WEB Enumeration - nicht definiert
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// enum WEB Enumeration - Vokabel-Übungstyp
        /// </summary>
        VocableExercise = 1,

        /// <summary>
        /// enum WEB Enumeration - Grammatik-Übungstyp
        /// </summary>
        GrammarExercise
    }
}
