/*
 * Wraps a string so that numeric text sorts by length first and by string order second. This puts
 * digit strings without leading zeros in numeric order. CompareTo accepts another StringNumber or
 * a plain string, and any other object is treated as a null value.
 */
namespace LiftServicesDB.Util
{
    using System;

    /// <summary>
    /// Numerische bzw. alphanumerische Repräsentation eines Strings mit Zahlenwert
    /// </summary>
    public class StringNumber : IComparable
    {
        #region .ctor

        public StringNumber()
        {
        }

        public StringNumber(string strValue)
        {
            Value = strValue;
        }

        #endregion

        #region general Properties

        public string Value
        { get; set; }

        public override string ToString()
        {
            return Value;
        }

        #endregion

        #region Equals and HashCode

        public override int GetHashCode()
        {
            // A null Value hashes to 0, so a null wrapper value does not throw here.
            if (Value != null)
                return Value.GetHashCode();
            else
                return 0;
        }

        #endregion

        #region IComparable Members

        /// <summary>
        /// Example: "9" against "10" gives -1 because length 1 is less than 2, whereas plain string
        /// order would put "10" first. Strings of equal length fall back to culture-sensitive
        /// string.CompareTo, so "12" against "09" is positive. Leading zeros count toward length,
        /// so "09" ranks above "9".
        /// </summary>
        public int CompareTo(object obj)
        {
            string value = null;

            if (obj is string)
            {
                value = (obj as string);
            }
            else if (obj is StringNumber)
            {
                value = ((StringNumber)obj).Value;
            }

            // A null value ranks below any non-null value. Comparing a non-null Value with an
            // object of an unsupported type therefore returns 1.
            if (value == null && Value == null)
            {
                return 0;
            }
            else if (value == null && Value != null)
            {
                return 1;
            }
            else if (value != null && Value == null)
            {
                return -1;
            }

            int length_compare = Value.Length.CompareTo(value.Length);
            if (length_compare == 0)
            {
                return Value.CompareTo(value);
            }
            else
            {
                return length_compare;
            }
        }
        #endregion
    }
}
