namespace LiftServicesDB.Util
{
    using Talsara.Converter;

    /// <summary>
    /// enum Lift@school 2 - Verwaltung- und NID - Enumeration
    /// Undefined = Nicht festgelegt,
    /// Individual = Individuelles Kundenproblem,
    /// Bug = Allgemeines Problem,
    /// Suggestion = Verbesserungsvorschlag
    /// </summary>
    public enum ProblemType
    {
        /// <summary>
        /// enum Lift@school 2 - Verwaltung- und NID - Enumeration
        /// Undefined = Nicht festgelegt,
        /// </summary>
        [EnumFriendlyName("Nicht festgelegt")]
        Undefined = 0,

        /// <summary>
        /// enum Lift@school 2 - Verwaltung- und NID - Enumeration
        /// Individual = Individuelles Kundenproblem,
        /// </summary>
        [EnumFriendlyName("Individuelles Kundenproblem")]
        Individual = 1,

        /// <summary>
        /// enum Lift@school 2 - Verwaltung- und NID - Enumeration
        /// Bug = Allgemeines Problem,
        /// </summary>
        [EnumFriendlyName("Allgemeines Problem")]
        Bug = 2,

        /// <summary>
        /// enum Lift@school 2 - Verwaltung- und NID - Enumeration
        /// Suggestion = Verbesserungsvorschlag
        /// </summary>
        [EnumFriendlyName("Verbesserungsvorschlag")]
        Suggestion = 3
    }
}
