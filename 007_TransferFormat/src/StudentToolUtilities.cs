/*
 * Turns a StudentTool value into its tooltip description text through one static method that
 * switches over the enum and reads one resource string per tool. The method keeps no state. None
 * is the only value that yields an empty string without a resource lookup. Any value without its
 * own case throws an exception, so each new StudentTool member needs a case here before it is
 * passed in.
 */
using System;
using TransferFormat.Properties;

namespace TransferFormat
{
    /// <summary>
    /// Hilfsroutinen für die Verwendung des <see cref="StudentTool"/>.
    /// </summary>
    public static class StudentToolUtilities
    {

        /// <summary>
        /// Liefert die Erklärung für ein Werkzeug.
        /// </summary>
        /// <param name="eTool">Eine exakt spezifizierte StudentActivity</param>
        /// <returns>Die Erklärung für ein Werkzeug.</returns>
        public static string GetStudentToolDescription(StudentTool eTool)
        {
            // Every case assigns this, and the default case throws. The starting empty string
            // therefore never reaches the return unassigned; it only keeps the compiler's
            // definite-assignment check satisfied.
            string strResult = string.Empty;
            // The switch matches by enum value, so the order of the cases has no effect on the
            // result. Only one case can run, and each ends in break or throw.
            switch (eTool)
            {
                // None stands for no selected tool and maps to an empty string instead of a
                // resource entry. It is the one case whose result is not read from Resources.
                case StudentTool.None:
                    strResult = string.Empty;
                    break;
                // Each tool case reads a generated property on Resources whose name is
                // TooltipTextStudentTool followed by the enum member's name. For example, Arrow
                // reads TooltipTextStudentToolArrow. Following the same pattern for a new tool
                // keeps the mapping easy to check.
                case StudentTool.Arrow:
                    strResult = Resources.TooltipTextStudentToolArrow;
                    break;
                case StudentTool.Point:
                    strResult = Resources.TooltipTextStudentToolPoint;
                    break;
                case StudentTool.MidPoint:
                    strResult = Resources.TooltipTextStudentToolMidPoint;
                    break;
                case StudentTool.SymPoint:
                    strResult = Resources.TooltipTextStudentToolSymPoint;
                    break;
                case StudentTool.Segment:
                    strResult = Resources.TooltipTextStudentToolSegment;
                    break;
                case StudentTool.Ray:
                    strResult = Resources.TooltipTextStudentToolRay;
                    break;
                case StudentTool.Line:
                    strResult = Resources.TooltipTextStudentToolLine;
                    break;
                case StudentTool.Parallel:
                    strResult = Resources.TooltipTextStudentToolParallel;
                    break;
                case StudentTool.Perpendicular:
                    strResult = Resources.TooltipTextStudentToolPerpendicular;
                    break;
                case StudentTool.Circle:
                    strResult = Resources.TooltipTextStudentToolCircle;
                    break;
                case StudentTool.CircleByRadius:
                    strResult = Resources.TooltipTextStudentToolCircleByRadius;
                    break;
                case StudentTool.CircleArc:
                    strResult = Resources.TooltipTextStudentToolCircleArc;
                    break;
                case StudentTool.Reflection:
                    strResult = Resources.TooltipTextStudentToolReflection;
                    break;
                // EquationSquaredBracket sits apart from the other Equation cases. Its position
                // makes no difference, because matching depends only on the value.
                case StudentTool.EquationSquaredBracket:
                    strResult = Resources.TooltipTextStudentToolEquationSquaredBracket;
                    break;
                case StudentTool.Polygon:
                    strResult = Resources.TooltipTextStudentToolPolygon;
                    break;
                case StudentTool.PointCoordinates:
                    strResult = Resources.TooltipTextStudentToolPointCoordinates;
                    break;
                case StudentTool.Distance:
                    strResult = Resources.TooltipTextStudentToolDistance;
                    break;
                case StudentTool.AngleMarking:
                    strResult = Resources.TooltipTextStudentToolAngleMarking;
                    break;
                case StudentTool.AngleMeasuring:
                    strResult = Resources.TooltipTextStudentToolAngleMeasuring;
                    break;
                case StudentTool.Area:
                    strResult = Resources.TooltipTextStudentToolArea;
                    break;
                case StudentTool.EquationSqrt:
                    strResult = Resources.TooltipTextStudentToolEquationSqrt;
                    break;
                case StudentTool.EquationExponent:
                    strResult = Resources.TooltipTextStudentToolEquationExponent;
                    break;
                case StudentTool.EquationIndex:
                    strResult = Resources.TooltipTextStudentToolEquationIndex;
                    break;
                case StudentTool.EquationFraction:
                    strResult = Resources.TooltipTextStudentToolEquationFraction;
                    break;
                case StudentTool.EquationBracket:
                    strResult = Resources.TooltipTextStudentToolEquationBracket;
                    break;
                case StudentTool.EquationText:
                    strResult = Resources.TooltipTextStudentToolEquationText;
                    break;
                case StudentTool.EquationMathSymbols:
                    strResult = Resources.TooltipTextStudentToolEquationMathSymbols;
                    break;
                // The Diagram cases follow the same naming rule, so DiagramMoveOrigin reads
                // TooltipTextStudentToolDiagramMoveOrigin.
                case StudentTool.DiagramMoveOrigin:
                    strResult = Resources.TooltipTextStudentToolDiagramMoveOrigin;
                    break;
                case StudentTool.DiagramPoint:
                    strResult = Resources.TooltipTextStudentToolDiagramPoint;
                    break;
                case StudentTool.DiagramLine:
                    strResult = Resources.TooltipTextStudentToolDiagramLine;
                    break;
                case StudentTool.DiagramVerticalBar:
                    strResult = Resources.TooltipTextStudentToolDiagramVerticalBar;
                    break;
                case StudentTool.DiagramHorizontalBar:
                    strResult = Resources.TooltipTextStudentToolDiagramHorizontalBar;
                    break;
                case StudentTool.CharMap:
                    strResult = Resources.TooltipTextStudentToolCharMap;
                    break;
                case StudentTool.DisplayDependencies:
                    strResult = Resources.TooltipTextStudentToolDisplayDependencies;
                    break;
                case StudentTool.DeleteGeometryElements:
                    strResult = Resources.TooltipTextStudentToolDeleteGeometryElements;
                    break;
                // This case runs for a defined member that has no case above and for an undefined
                // integer cast to StudentTool. Either way the method throws
                // NotImplementedException with the tool in the message instead of returning empty
                // text. For example, (StudentTool)999 builds the message "Description für 999
                // fehlt!!!", because an undefined enum value formats as its number.
                default:
                    throw new NotImplementedException("Description für " + eTool + " fehlt!!!");
            }

            // The result here is either the empty string for None or the text of the matched
            // resource property. No other path reaches this line.
            return strResult;
        }
    }
}
