namespace LiftServicesDB.Interfaces
{
    /// <summary>
    /// File objects that can be dragged, giving the file name and download link as strings.
    /// </summary>
    public interface IDragableFileObjects
    {
        /// <summary>
        /// Gibt den Original-Dateinamen zurück
        /// </summary>
        string OriFilename { get; set; }

        /// <summary>
        /// Gibt den Downloadlink für das Struct-Objekt zurück
        /// </summary>
        string DownloadUrlAsString { get; set; }

    }

}
