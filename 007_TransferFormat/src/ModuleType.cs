using System;

// Types of modules / Fachgebiete
namespace TransferFormat
{
    /// <summary>
    /// Subject area of content.
    /// </summary>
    public enum ModuleType
    {
        None,
        Latin,
        Math,
        Spain,
        German
    }
}
