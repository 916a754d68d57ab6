namespace SharedElements
{
    /// <summary>
    /// Steuert, wie die Border des Fensters gezeichnet wird
    /// </summary>
    public enum WindowBorderStyle
    {
        /// <summary>
        /// UserSettiungs und Messagebox im Windows-Style
        /// </summary>
        Windows,

        /// <summary>
        /// UserSettings und Messagebox im individuellen Style
        /// </summary>
        LiftTrainer
    }
}
