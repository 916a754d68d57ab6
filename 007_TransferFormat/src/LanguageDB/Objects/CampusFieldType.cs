namespace TransferFormat.LanguageDB.Objects
{
    /// <summary>
    /// Explicit values 1 and 2; 0 is not a defined member.
    /// </summary>
    public enum CampusFieldType
    {
        /// <summary>
        /// Sachfeld
        /// </summary>
        Thingfield = 1,

        /// <summary>
        /// Wortfeld
        /// </summary>
        Wordfield = 2
    }
}
