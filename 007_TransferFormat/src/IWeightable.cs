namespace TransferFormat
{
    /// <summary>
    /// Provides an interface for things that can be weighted by content.
    /// </summary>
    public interface IWeightable
    {
        /// <summary>
        /// Gets the ratio of this exercises (beeing not initiated) to the document overall.
        /// </summary>
        /// <param name="iHighestLesson">The highest lesson of the chapter, currently used to determine weights of cloze text.</param>
        /// <returns>Weighting of this exercise, double between 0 and 1.</returns>
        double GetWeighting(int iHighestLesson);
    }
}
