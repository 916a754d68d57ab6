/*
 * Orders SeriesSubChapterElement items, and tests them for equality, by a single field chosen
 * through CompareBy. This lets one instance serve both as a sort comparer and as an equality
 * comparer for hashed collections.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TransferFormat.LicenceExport
{
    public class SeriesSubChapterElementComparer : Comparer<SeriesSubChapterElement>, IEqualityComparer<SeriesSubChapterElement>
    {
        public enum CompareField
        {
            Lessonnumber,
            OrderNumber,
            Title
        }
        /// <summary>
        /// Changing this while the instance backs a hashed collection changes the hash of items
        /// already stored.
        /// </summary>
        public CompareField CompareBy
        {
            get;
            set;
        }
        public override int Compare(SeriesSubChapterElement x, SeriesSubChapterElement y)
        {
            // Nulls sort after non-null elements, and two nulls are equal; for example, [null, a]
            // sorts to [a, null].
            if (x == null && y == null)
            {
                return 0;
            }
            else if (x == null && y != null)
            {
                return 1;
            }
            else if (x != null && y == null)
            {
                return -1;
            }
            if (this.CompareBy == CompareField.Lessonnumber)
            {
                return x.Lessonnumber.CompareTo(y.Lessonnumber);
            }
            else if (this.CompareBy == CompareField.OrderNumber)
            {
                return x.OrderNumber.CompareTo(y.OrderNumber);
            }
            else if (this.CompareBy == CompareField.Title)
            {
                return x.Title.CompareTo(y.Title);
            }
            // Reached only for a CompareBy value outside the enum, and the result is then -1.
            return -1;
        }
        public bool Equals(SeriesSubChapterElement x, SeriesSubChapterElement y)
        {
            if (x == null && y == null)
            {
                return true;
            }
            else if (x == null && y != null)
            {
                return false;
            }
            else if (x != null && y == null)
            {
                return false;
            }

            // Equality uses the same field as Compare, which keeps Equals consistent with
            // GetHashCode below.
            if (this.CompareBy == CompareField.Lessonnumber)
            {
                return x.Lessonnumber.Equals(y.Lessonnumber);
            }
            else if (this.CompareBy == CompareField.OrderNumber)
            {
                return x.OrderNumber.Equals(y.OrderNumber);
            }
            else if (this.CompareBy == CompareField.Title)
            {
                return x.Title.Equals(y.Title);
            }
            return false;
        }
        public int GetHashCode(SeriesSubChapterElement obj)
        {
            if (obj != null)
            {
                if (this.CompareBy == CompareField.Lessonnumber)
                {
                    return obj.Lessonnumber.GetHashCode();
                }
                else if (this.CompareBy == CompareField.OrderNumber)
                {
                    return obj.OrderNumber.GetHashCode();
                }
                else if (this.CompareBy == CompareField.Title)
                {
                    return obj.Title.GetHashCode();
                }
            }
            // A null element, or a CompareBy value outside the enum, hashes to 0.
            return 0.GetHashCode();
        }
    }
}
