namespace SharedElements.DragDrop
{
    using TransferFormat;
    using TransferFormat.ContentType;
    using TransferFormat.StudentSolutions;

    /// <summary>
    ///   Interface zum Hinzufügen von Elementen zu den Drop-Flächen
    /// </summary>
    public interface IDragExercise
    {
        /// <summary>
        /// Adds a container to the drop surfaces. The answer can only be read through
        /// ExerciseAnswer, which has no setter.
        /// </summary>
        void AddDropElement(DragPanelContainer oElement);

        /// <summary>
        /// Gets Solution.
        /// </summary>
        StudentExerciseSolution ExerciseAnswer { get; }
    }
}
