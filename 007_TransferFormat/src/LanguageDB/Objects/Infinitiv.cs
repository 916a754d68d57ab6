namespace TransferFormat.LanguageDB.Objects
{
    /// <summary>
    /// These are the lookup key names used for infinitive forms in the LanguageDB.
    /// </summary>
    public class Infinitiv
    {
        /// <summary>
        /// Diathese
        /// </summary>
        public const string DIATHESE = "Diathese";
        /// <summary>
        /// Deponentia
        /// </summary>
        public const string DEPONENTIA = "Deponentia";
        /// <summary>
        /// Tempus
        /// </summary>
        public const string TEMPUS = "Tempus";
        /// <summary>
        /// Numerus
        /// </summary>
        public const string NUMERUS = "Numerus";
        /// <summary>
        /// Genus
        /// </summary>
        public const string GENUS = "Genus";
    }
}
