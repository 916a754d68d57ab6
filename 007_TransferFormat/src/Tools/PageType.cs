namespace TransferFormat.Tools
{
    /// <summary>
    /// Kind of page in an exercise sequence; Undefined is the default zero value.
    /// </summary>
    public enum PageType
    {
        /// <summary>
        /// Undefiniert
        /// </summary>
        Undefined,
        /// <summary>
        /// Vorstellungsseite
        /// </summary>
        Introduction,
        /// <summary>
        /// Aufgabenseite
        /// </summary>
        Exercise,
        /// <summary>
        /// Auswertungsseite
        /// </summary>
        Feedback
    }
}
