using System;
using System.IO;
using System.Windows.Controls;
using System.Windows;

namespace TransferFormat
{
    /// <summary>
    /// Static helpers for comparing directory paths; the instance is never used.
    /// </summary>
    public sealed class HelperClass
    {
        public static bool CompareDirectoryPath(string oA, string oB)
        {
            return CompareDirectoryPath(new DirectoryInfo(oA),new DirectoryInfo(oB));
        }
        /// <summary>
        /// Compares the two full directory paths without trailing separators, ignoring case like
        /// Windows paths.
        /// </summary>
        public static bool CompareDirectoryPath(DirectoryInfo oA, DirectoryInfo oB)
        {
            char[] aSeparators = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            return string.Equals(oA.FullName.TrimEnd(aSeparators), oB.FullName.TrimEnd(aSeparators), StringComparison.OrdinalIgnoreCase);
        }
    }
}
