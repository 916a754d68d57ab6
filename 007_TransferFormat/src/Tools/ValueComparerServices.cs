using System;

namespace TransferFormat.Tools
{
    /// <summary>
    /// Helpers for equality of doubles that treat NaN and equal infinities as equal.
    /// </summary>
    public static class ValueComparerServices
    {
        #region public Static Methods

        /// <summary>
        /// ComplexEquals allows the comparison of double values. The standard comparison function Equals(Object)
        /// compares double values with a strong restriction.
        /// </summary>
        /// <param name="dA">First value.</param>
        /// <param name="dB">Second value to be compared.</param>
        /// <returns>True, if the values are a lot similar.</returns>
        public static bool ComplexEquals(this double dA, double dB)
        {
            // Double.Epsilon is the smallest positive double. With it this amounts to nearly exact
            // equality, e.g. 0.1+0.2 versus 0.3 gives false.
            return ComplexEquals(dA, dB, Double.Epsilon);
        }

        /// <summary>
        /// ComplexEquals allows the comparison of double values. The standard comparison function Equals(Object)
        /// compares double values with a strong restriction.
        /// </summary>
        /// <param name="dA">First value.</param>
        /// <param name="dB">Second value to be compared.</param>
        /// <param name="dEpsilon">This defines the measuring accurancy of the comparison.</param>
        /// <returns>True, if the values are a lot similar.</returns>
        public static bool ComplexEquals(this double dA, double dB, double dEpsilon)
        {
            // Boxed Equals already treats NaN as equal to NaN; the explicit NaN test below also
            // covers it.
            if (object.Equals(dA, dB))
            {
                return true;
            }
            if (Double.IsNaN(dA) && Double.IsNaN(dB))
            {
                return true;
            }
            // Needed because infinity minus infinity is NaN, which fails the distance test.
            if (Double.IsNegativeInfinity(dA) && Double.IsNegativeInfinity(dB))
            {
                return true;
            }
            if (Double.IsPositiveInfinity(dA) && Double.IsPositiveInfinity(dB))
            {
                return true;
            }
            // The tolerance is absolute, not relative, so for large values it must be scaled by
            // the caller.
            if (Math.Abs(dA - dB) <= dEpsilon)
            {
                return true;
            }
            return false;
        }
        #endregion public Static Methods
    }
}
