namespace SharedElements
{
    /// <summary>
    /// Aktion wenn in SplitButton geklickt wird.
    /// </summary>
    public enum SplitButtonMode
    {
        /// <summary>
        /// Eigentliche Action wird ausgeführt
        /// De default SplitButton selbst führt eigentlich selbst keine Action aus
        /// </summary>
        Split,

        /// <summary>
        /// Menu wird aufgeklappt.
        /// </summary>
        Dropdown
    };
}
