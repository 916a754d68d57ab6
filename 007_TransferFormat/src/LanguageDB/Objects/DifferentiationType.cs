namespace TransferFormat.LanguageDB.Objects
{
    /// <summary>
    /// Kind of grammatical difference between two forms; None is 0 and the rest number up from 1 in
    /// declared order, so inserting members renumbers the later ones.
    /// </summary>
    public enum DifferentiationType
    {
        None = 0,

        /// <summary>
        /// Wortart unterschiedlich
        /// </summary>
        WORDCLASSDIFFER ,

        /// <summary>
        /// Verbform unterschiedlich
        /// </summary>
        VERBFORMDIFFER,

        /// <summary>
        /// Konjugation unterschiedlich
        /// </summary>
        CONJUGATIONDIFFER,

        /// <summary>
        /// Deklination unterschiedlich
        /// </summary>
        DECLINSIONDIFFER,

        /// <summary>
        /// Kasus unterschiedlich
        /// </summary>
        CASEDIFFER,

        /// <summary>
        /// Tempus unterschiedlich
        /// </summary>
        TENSEDIFFER,

        /// <summary>
        /// Modus unterschiedlich
        /// </summary>
        MODEDIFFER,

        /// <summary>
        /// Genus verbi unterschiedlich
        /// </summary>
        GENUSVERBIDIFFER
    }
}
