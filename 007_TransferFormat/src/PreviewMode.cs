namespace TransferFormat
{
    /// <summary>
    /// PreviewMode determines if and in what way any preview is generated.
    /// </summary>
    public enum PreviewMode
    {
        /// <summary>
        /// None means no preview is generated.
        /// </summary>
        None,

        //Flat document (no presettings/no givens etc)
        PrintPreview,

        //Non-flat document
        ExercisePreview
    }
}
