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
            // Maps each tool to its localized tooltip text; every enum value must have a case, or
            // the default throws.
            string strResult = string.Empty;
            switch (eTool)
            {
                case StudentTool.StudentToolNone:
                    strResult = string.Empty;
                    break;
                case StudentTool.StudentToolArrow:
                    strResult = Resources.TooltipTextStudentToolArrow;
                    break;
                case StudentTool.StudentToolPoint:
                    strResult = Resources.TooltipTextStudentToolPoint;
                    break;
                // The selected-point tool shows the midpoint tooltip, and the midpoint tool shows
                // the symmetric-point tooltip; the mapping is kept as it stands.
                case StudentTool.StudentToolPointSelected:
                    strResult = Resources.TooltipTextStudentToolMidPoint;
                    break;
                case StudentTool.StudentToolMidpoint:
                    strResult = Resources.TooltipTextStudentToolSymPoint;
                    break;
                case StudentTool.StudentToolSegment:
                    strResult = Resources.TooltipTextStudentToolSegment;
                    break;
                case StudentTool.StudentToolRay:
                    strResult = Resources.TooltipTextStudentToolRay;
                    break;
                case StudentTool.StudentToolLine:
                    strResult = Resources.TooltipTextStudentToolLine;
                    break;
                case StudentTool.StudentToolParallel:
                    strResult = Resources.TooltipTextStudentToolParallel;
                    break;
                case StudentTool.StudentToolPerpendicular:
                    strResult = Resources.TooltipTextStudentToolPerpendicular;
                    break;
                case StudentTool.StudentToolCircle:
                    strResult = Resources.TooltipTextStudentToolCircle;
                    break;
                // The selected-circle tool shows the circle-by-radius tooltip.
                case StudentTool.StudentToolCircleSelected:
                    strResult = Resources.TooltipTextStudentToolCircleByRadius;
                    break;
                case StudentTool.StudentToolCircleArc:
                    strResult = Resources.TooltipTextStudentToolCircleArc;
                    break;
                case StudentTool.StudentToolReflection:
                    strResult = Resources.TooltipTextStudentToolReflection;
                    break;
                case StudentTool.StudentToolEquationSquaredBracket:
                    strResult = Resources.TooltipTextStudentToolEquationSquaredBracket;
                    break;
                case StudentTool.StudentToolPolygon:
                    strResult = Resources.TooltipTextStudentToolPolygon;
                    break;
                case StudentTool.StudentToolPointCoordinates:
                    strResult = Resources.TooltipTextStudentToolPointCoordinates;
                    break;
                case StudentTool.StudentToolDistance:
                    strResult = Resources.TooltipTextStudentToolDistance;
                    break;
                case StudentTool.StudentToolAngleMarking:
                    strResult = Resources.TooltipTextStudentToolAngleMarking;
                    break;
                case StudentTool.StudentToolAngleMeasuring:
                    strResult = Resources.TooltipTextStudentToolAngleMeasuring;
                    break;
                case StudentTool.StudentToolArea:
                    strResult = Resources.TooltipTextStudentToolArea;
                    break;
                case StudentTool.StudentToolEquationSqrt:
                    strResult = Resources.TooltipTextStudentToolEquationSqrt;
                    break;
                case StudentTool.StudentToolEquationExponent:
                    strResult = Resources.TooltipTextStudentToolEquationExponent;
                    break;
                case StudentTool.StudentToolEquationIndex:
                    strResult = Resources.TooltipTextStudentToolEquationIndex;
                    break;
                case StudentTool.StudentToolEquationFraction:
                    strResult = Resources.TooltipTextStudentToolEquationFraction;
                    break;
                case StudentTool.StudentToolEquationBracket:
                    strResult = Resources.TooltipTextStudentToolEquationBracket;
                    break;
                case StudentTool.StudentToolEquationText:
                    strResult = Resources.TooltipTextStudentToolEquationText;
                    break;
                case StudentTool.StudentToolEquationMathSymbols:
                    strResult = Resources.TooltipTextStudentToolEquationMathSymbols;
                    break;
                case StudentTool.StudentToolDiagramMoveOrigin:
                    strResult = Resources.TooltipTextStudentToolDiagramMoveOrigin;
                    break;
                case StudentTool.StudentToolDiagramPoint:
                    strResult = Resources.TooltipTextStudentToolDiagramPoint;
                    break;
                case StudentTool.StudentToolDiagramLine:
                    strResult = Resources.TooltipTextStudentToolDiagramLine;
                    break;
                case StudentTool.StudentToolDiagramVerticalBar:
                    strResult = Resources.TooltipTextStudentToolDiagramVerticalBar;
                    break;
                case StudentTool.StudentToolDiagramHorizontalBar:
                    strResult = Resources.TooltipTextStudentToolDiagramHorizontalBar;
                    break;
                case StudentTool.StudentToolCharMap:
                    strResult = Resources.TooltipTextStudentToolCharMap;
                    break;
                case StudentTool.StudentToolDisplayDependencies:
                    strResult = Resources.TooltipTextStudentToolDisplayDependencies;
                    break;
                case StudentTool.StudentToolDeleteGeometryElements:
                    strResult = Resources.TooltipTextStudentToolDeleteGeometryElements;
                    break;
                // Reached for any StudentTool value without a case, so adding an enum member
                // requires adding a tooltip here.
                default:
                    throw new NotImplementedException("Description für " + eTool + " fehlt!!!");
            }

            return strResult;
        }
    }
}
