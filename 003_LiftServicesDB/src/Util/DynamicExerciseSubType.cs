namespace LiftServicesDB.Util
{
    using Talsara.Converter;

    /// <summary>
    /// enum Lift@school 2 - Verwaltung- und NID - Enumeration
    /// Erläuterung der verfügbaren Untertypen für die beiden dynamischen Übungstypen (Vokabelart und Grammatikart)
    /// diese enums werden bei der Generierung von dynamischen Übungen benutzt.
    /// </summary>
    public enum DynamicExerciseSubType
    {
        /// <summary>
        /// enum Lift@school 2 - Verwaltung- und NID - Enumeration
        /// None = Nicht definiert
        /// </summary>
        [EnumFriendlyName("Nicht definiert")]
        None = 0,

        /// <summary>
        /// enum Lift@school 2 - Verwaltung- und NID - Enumeration
        /// ForeignLanguage2NativeLanguage = Fremdsprache - Deutsch
        /// </summary>
        [EnumFriendlyName("Fremdsprache - Deutsch")]
        ForeignLanguage2NativeLanguage = 1,

        /// <summary>
        /// enum Lift@school 2 - Verwaltung- und NID - Enumeration
        /// NativeLanguage2ForeignLanguage = Deutsch - Fremdsprache
        /// </summary>
        [EnumFriendlyName("Deutsch - Fremdsprache")]
        NativeLanguage2ForeignLanguage = 2,

        /// <summary>
        /// enum Lift@school 2 - Verwaltung- und NID - Enumeration
        /// Adjective = Adjektiv
        /// </summary>
        [EnumFriendlyName("Adjektiv")]
        Adjective = 3,

        /// <summary>
        /// enum Lift@school 2 - Verwaltung- und NID - Enumeration
        /// Participle = Partizip
        /// </summary>
        [EnumFriendlyName("Partizip")]
        Participle = 4,

        /// <summary>
        /// enum Lift@school 2 - Verwaltung- und NID - Enumeration
        /// Pronoun = Pronomen
        /// </summary>
        [EnumFriendlyName("Pronomen")]
        Pronoun = 5,

        /// <summary>
        /// enum Lift@school 2 - Verwaltung- und NID - Enumeration
        /// Substantive = Substantiv
        /// </summary>
        [EnumFriendlyName("Substantiv")]
        Substantive = 6,

        /// <summary>
        /// enum Lift@school 2 - Verwaltung- und NID - Enumeration
        /// Verb = Verb
        /// </summary>
        [EnumFriendlyName("Verb")]
        Verb = 7,
    }
}
