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
        /// Compares the ancestor directory names level by level, not the final directory names
        /// themselves. Comparison is ordinal and case-sensitive.
        /// </summary>
        public static bool CompareDirectoryPath(DirectoryInfo oA, DirectoryInfo oB)
        {
            while (oA.Parent != null && !string.IsNullOrEmpty(oA.Parent.Name))
            {
                // If oB runs out of parents before oA does, oB.Parent is null here and this line
                // throws.
                if (!string.Equals(oA.Parent.Name, oB.Parent.Name))
                {
                    return false;
                }
                oA = oA.Parent;
                oB = oB.Parent;
            }
            // Reached when oA has no more named parents, so any extra ancestors above oB are not
            // checked.
            return true;
        }
    }
}
