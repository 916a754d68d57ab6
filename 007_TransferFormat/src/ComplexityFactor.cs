namespace TransferFormat
{
    /// <summary>
    /// Complexity of exercise
    /// </summary>
    public enum ComplexityFactor
    {
        /// <summary>
        /// Ordered from easiest to hardest; the numeric values follow this order.
        /// </summary>
        Easy,
        Normal,
        Hard
    }
}
