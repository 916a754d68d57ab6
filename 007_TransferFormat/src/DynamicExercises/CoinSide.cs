namespace TransferFormat.DynamicExercises
{
    /// <summary>
    /// Side chosen in the coin exercise.
    /// </summary>
    public enum CoinSide
    {
        /// <summary>
        /// hit the front
        /// </summary>
        Front,
        /// <summary>
        /// hit the backside
        /// </summary>
        Back
    }
}
