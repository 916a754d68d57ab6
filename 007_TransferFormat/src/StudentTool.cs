/*
 * Lists the tools a student can use in exercises, backed by long. The members take consecutive
 * values from 0 upward in declaration order, so adding only at the end keeps every existing number
 * unchanged.
 */
using System.Linq;

namespace TransferFormat
{
    /// <summary>
    /// Student exercise tools.
    /// </summary>
    /// <remarks>Don't remove any items from this enum. Add new items at the end.</remarks>
    public enum StudentTool : long
    {
        /// <summary>
        /// None is 0, the value an unset field of this type holds.
        /// </summary>
        None,
        Arrow,
        Point,
        MidPoint,
        SymPoint,
        Segment,
        Ray,
        Line,
        Parallel,
        Perpendicular,
        Circle,
        CircleByRadius,
        PointCoordinates,
        Distance,
        AngleMeasuring,
        AngleMarking,
        Area,
        Polygon,
        EquationSqrt,
        EquationExponent,
        EquationIndex,
        EquationFraction,
        EquationBracket,
        EquationText,
        EquationMathSymbols,
        DiagramMoveOrigin,
        DiagramPoint,
        DiagramLine,
        DiagramVerticalBar,
        DiagramHorizontalBar,
        CharMap,
        Reflection,
        DisplayDependencies,
        EquationSquaredBracket,
        DeleteGeometryElements,
        CircleArc
    }
}
