namespace TransferFormat
{
    /// <summary>
    /// Defines how to evaluate width or height
    /// </summary>
    public enum SizeKind
    {
        /// <summary>
        /// Uses the real width or heights for scaling
        /// </summary>
        Relative,
        /// <summary>
        /// caclulates the width or height for scaling
        /// </summary>
        Absolute
    }
}
