// Stand-in for the DynamicGeometry library (interactive geometry engine and renderer): point
// arithmetic of the geometry (points used as vectors).
using System.Windows;

namespace DynamicGeometry
{
    public static class Math
    {
        /// <summary>
        /// The point symmetric to ptPoint about ptCenter.
        /// </summary>
        public static Point GetSymmetricPoint(Point ptPoint, Point ptCenter)
        {
            return new Point(2 * ptCenter.X - ptPoint.X, 2 * ptCenter.Y - ptPoint.Y);
        }

        /// <summary>
        /// Oriented angle from ptFirst to ptSecond around ptCenter, in radians 0..2π.
        /// </summary>
        public static double OAngle(Point ptFirst, Point ptCenter, Point ptSecond)
        {
            double dAngle = System.Math.Atan2(ptSecond.Y - ptCenter.Y, ptSecond.X - ptCenter.X)
                - System.Math.Atan2(ptFirst.Y - ptCenter.Y, ptFirst.X - ptCenter.X);
            return dAngle < 0 ? dAngle + 2 * System.Math.PI : dAngle;
        }

        /// <summary>
        /// The point at the distance dLength from ptStart along the vector ptDirection.
        /// </summary>
        public static Point PointInDirection(Point ptStart, Point ptDirection, double dLength)
        {
            return ptStart.Plus(ptDirection.Scale(dLength / ptDirection.Length()));
        }

        public static double Distance(this Point ptFirst, Point ptSecond)
        {
            return ptSecond.Minus(ptFirst).Length();
        }

        public static Point Plus(this Point ptFirst, Point ptSecond)
        {
            return new Point(ptFirst.X + ptSecond.X, ptFirst.Y + ptSecond.Y);
        }

        public static Point Minus(this Point ptFirst, Point ptSecond)
        {
            return new Point(ptFirst.X - ptSecond.X, ptFirst.Y - ptSecond.Y);
        }

        public static Point Scale(this Point ptPoint, double dFactor)
        {
            return new Point(ptPoint.X * dFactor, ptPoint.Y * dFactor);
        }

        public static double Length(this Point ptPoint)
        {
            return System.Math.Sqrt(ptPoint.X * ptPoint.X + ptPoint.Y * ptPoint.Y);
        }

        /// <summary>
        /// Foot of the perpendicular from ptPoint on the line through the pair.
        /// </summary>
        internal static Point ProjectOnLine(Point ptPoint, PointPair oLine)
        {
            Point ptDirection = oLine.P2.Minus(oLine.P1);
            double dLengthSquared = ptDirection.X * ptDirection.X + ptDirection.Y * ptDirection.Y;
            if (dLengthSquared == 0)
            {
                return oLine.P1;
            }
            double dParameter = ((ptPoint.X - oLine.P1.X) * ptDirection.X + (ptPoint.Y - oLine.P1.Y) * ptDirection.Y) / dLengthSquared;
            return oLine.P1.Plus(ptDirection.Scale(dParameter));
        }

        /// <summary>
        /// Intersection of the two lines through the pairs, or null when they are parallel.
        /// </summary>
        internal static Point? IntersectLines(PointPair oFirst, PointPair oSecond)
        {
            Point ptR = oFirst.P2.Minus(oFirst.P1);
            Point ptS = oSecond.P2.Minus(oSecond.P1);
            double dCross = ptR.X * ptS.Y - ptR.Y * ptS.X;
            if (dCross == 0)
            {
                return null;
            }
            Point ptQP = oSecond.P1.Minus(oFirst.P1);
            double dParameter = (ptQP.X * ptS.Y - ptQP.Y * ptS.X) / dCross;
            return oFirst.P1.Plus(ptR.Scale(dParameter));
        }
    }
}
