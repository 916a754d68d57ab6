/*
 * Replaces one geometry figure in a Drawing with a less constrained one: an intersection point
 * becomes a point on one of its two figures, a point on a figure becomes a free point, a parallel
 * or perpendicular line becomes a line through two points, and a circle by radius becomes a circle
 * defined by two points. Every method follows the same order: capture what the old figure carries
 * (dependents, position, label, colors), unlink it from the figures it depends on, delete it and
 * raise FigureDeletedByConverting. It then builds the replacement, splices it into the selection
 * list and into each dependent's Dependencies at the old figure's index, applies bindings, copies
 * the exercise, adds it, calls Converted and raises FigureCreatedByConverting. The line and circle
 * conversions first create and add a helper free point that the new figure depends on.
 * oSelectedFigures is reassigned only when the old figure was in it.
 */
namespace SharedElements.Tools
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DynamicGeometry;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using Drawing = DynamicGeometry.Drawing;


    public sealed partial class GeometryHelper
    {
        /// <summary>
        /// Re-hosts an intersection point onto just one of the two figures it was defined by,
        /// keeping its label, position and dependents. When oSelectedFigures held the old point, it
        /// is replaced by a new list with the new point in the same slot.
        /// </summary>
        public static void ConvertIntersectionPointToPointOnFigure(IntersectionPoint oIntersectionPoint, IFigure oRemoveFromFigure, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
        {
            //Tries to convert an IntersectionPoint to a PointOnFigure.
            //parameters:
            //  oIntersectionPoint: The point to convert.
            //  oRemoveFromFigure: The figure to remove.
            //  oDrawing: The drawing where the point is on.

            IFigureList ib = oIntersectionPoint.Dependents;
            Point op1 = oIntersectionPoint.Coordinates;
            string str1 = oIntersectionPoint.Label;
            IFigure orf1 = null;
            // The first two dependencies are the figures that meet at this point. If of1 is the
            // figure to drop, of2 hosts the new point; otherwise of1 does, which includes the case
            // where neither matches oRemoveFromFigure.
            IFigure of1 = oIntersectionPoint.Dependencies.ElementAt(0);
            IFigure of2 = oIntersectionPoint.Dependencies.ElementAt(1);

            if (of1.Equals(oRemoveFromFigure))
            {
                orf1 = of2;
            }
            else
            {
                orf1 = of1;
            }

            #region remove
            if (oIntersectionPoint.Dependencies != null)
            {
                // Unlink the point from the Dependents of every figure it depends on, so the
                // figures that defined it no longer list it.
                foreach (IFigure f1 in oIntersectionPoint.Dependencies)
                {
                    if (f1.Dependents != null)
                    {
                        f1.Dependents.Remove(oIntersectionPoint);
                    }

                }
            }

            List<IFigure> listFigure = null;
            // The selection is copied only when it contains the point, so the slot can be reused;
            // otherwise listFigure stays null and the caller's sequence is left as it was.
            if (oSelectedFigures != null && oSelectedFigures.Contains(oIntersectionPoint))
            {
                listFigure = new List<IFigure>(oSelectedFigures);
            }
            // Clearing both lists before Delete detaches the point from the graph; ib still holds
            // the dependents read earlier.
            oIntersectionPoint.Dependents = null;
            oIntersectionPoint.Dependencies = null;
            oIntersectionPoint.Delete();
            oDrawing.Figures.Remove(oIntersectionPoint);
            // Listeners hear of the deletion before the replacement exists.
            if (FigureDeletedByConverting != null)
            {
                FigureDeletedByConverting(oIntersectionPoint, new EventArgs());
            }
            #endregion remove

            #region create
            // The new point is created on the host figure at the saved coordinates and takes over
            // the label, the label display setting and the old dependents list.
            PointOnFigure poF1 = oDrawing.CreatePointOnFigure(orf1, op1);
            poF1.Label = str1;
            poF1.LabelDisplayControl = oIntersectionPoint.LabelDisplayControl;
            poF1.Dependents = ib;
            // HandleCoordinatesChanged is switched off while Coordinates is set and switched back
            // on right after, so this assignment is not handled as a coordinate change of the new
            // point.
            poF1.HandleCoordinatesChanged = false;
            poF1.Coordinates = oIntersectionPoint.Coordinates;
            poF1.HandleCoordinatesChanged = true;
            // Registers the new point in its host's Dependents, the counterpart of the unlinking
            // above, so the host lists the point that now depends on it.
            orf1.Dependents.Add(poF1);
            if (listFigure != null)
            {
                // Puts the new point in the old point's slot. Example: [A, X, B] with X at 1; 1 <
                // 2, so Insert gives [A, new, X, B] and removing X gives [A, new, B]. When X is
                // last, the new point is appended and X removed, so it also ends last.
                int iIndex = listFigure.IndexOf(oIntersectionPoint);
                if (iIndex >= 0)
                {
                    if (iIndex < (listFigure.Count - 1))
                    {
                        listFigure.Insert(iIndex, poF1);
                    }
                    else
                    {
                        listFigure.Add(poF1);
                    }
                    listFigure.Remove(oIntersectionPoint);
                }
                oSelectedFigures = listFigure;
            }
            if (poF1.Dependents != null)
            {
                // Each former dependent still lists the old point in its Dependencies; the list is
                // rebuilt without it and the new point is put at the old point's index, so the
                // dependent keeps its arguments in the same order.
                foreach (IFigure f2 in poF1.Dependents)
                {
                    if (f2.Dependencies != null)
                    {
                        int iIndex = -1;
                        List<IFigure> listF2Dependencies = new List<IFigure>();
                        int iCounter = 0;
                        // Trace for [P, X, Q] with X the old point: X is skipped at counter 1, so
                        // iIndex is 1 and the list is [P, Q]; 2 <= 1 fails, so Insert(1) gives [P,
                        // new, Q]. For [P, X] the list is [P] with iIndex 1, so 1 <= 1 and the new
                        // point is appended. If X occurs more than once, every copy is dropped and
                        // iIndex keeps the last position.
                        foreach (IFigure fDependent in f2.Dependencies)
                        {
                            if (!fDependent.Equals(oIntersectionPoint))
                            {
                                listF2Dependencies.Add(fDependent);
                            }
                            else
                            {
                                iIndex = iCounter;
                            }
                            iCounter++;
                        }
                        if (listF2Dependencies.Count <= iIndex)
                        {
                            listF2Dependencies.Add(poF1);
                        }
                        else
                        {
                            listF2Dependencies.Insert(iIndex, poF1);
                        }
                        f2.Dependencies = listF2Dependencies;
                    }
                }
            }
            // Bindings are applied only once the new point is fully linked.
            SetPointBindings(poF1);
            SetGeneralFigureBindings(poF1);
            // Both the new and the old figure's Data must be transfer figures. Any other or a null
            // Data leads to a null reference, so the exercise is only carried over when both hold.
            TransferFormat.ContentType.ExerciseElement oExerciseElement = poF1.Data as TransferFormat.GeometryObjects.TransferFigureBase;
            oExerciseElement.Exercise = (oIntersectionPoint.Data as TransferFormat.GeometryObjects.TransferFigureBase).Exercise;
            // The point joins the drawing's figures last, then Converted is called and the
            // creation event raised, mirroring the deletion steps.
            oDrawing.Figures.Add(poF1);
            oDrawing.Converted(poF1);
            if (FigureCreatedByConverting != null)
            {
                FigureCreatedByConverting(poF1, new EventArgs());
            }
            #endregion create
        }

        /// <summary>
        /// Turns a point constrained to a figure into a free point at the same coordinates, with
        /// the same label, label display setting and dependents. The steps match the
        /// intersection-point conversion, except that there is no host figure to register the new
        /// point with.
        /// </summary>
        public static void ConvertPointOnFigureToFreePoint(PointOnFigure oPointOnFigure, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
        {
            // Read before the point's lists are cleared and it is deleted.
            IFigureList ib = oPointOnFigure.Dependents;
            Point op1 = oPointOnFigure.Coordinates;
            string str1 = oPointOnFigure.Label;

            #region remove
            // Removing the point from the Dependents of the figure it sat on frees it from that
            // figure.
            if (oPointOnFigure.Dependencies != null)
            {
                foreach (IFigure f1 in oPointOnFigure.Dependencies)
                {
                    if (f1.Dependents != null)
                    {
                        f1.Dependents.Remove(oPointOnFigure);
                    }
                }
            }

            List<IFigure> listFigure = null;
            if (oSelectedFigures != null && oSelectedFigures.Contains(oPointOnFigure))
            {
                listFigure = new List<IFigure>(oSelectedFigures);
            }
            oPointOnFigure.Dependents = null;
            oPointOnFigure.Dependencies = null;
            oPointOnFigure.Delete();
            oDrawing.Figures.Remove(oPointOnFigure);
            if (FigureDeletedByConverting != null)
            {
                FigureDeletedByConverting(oPointOnFigure, new EventArgs());
            }
            #endregion remove

            #region create
            // The free point is created at the saved position and takes the old label, label
            // display setting and dependents.
            FreePoint fp1 = oDrawing.CreateFreePoint(op1);
            fp1.Label = str1;
            fp1.LabelDisplayControl = oPointOnFigure.LabelDisplayControl;
            fp1.Dependents = ib;

            if (listFigure != null)
            {
                // Same slot replacement as for the intersection point: the free point takes the
                // old point's index in the selection.
                int iIndex = listFigure.IndexOf(oPointOnFigure);
                if (iIndex >= 0)
                {
                    if (iIndex < (listFigure.Count - 1))
                    {
                        listFigure.Insert(iIndex, fp1);
                    }
                    else
                    {
                        listFigure.Add(fp1);
                    }
                    listFigure.Remove(oPointOnFigure);
                }
                oSelectedFigures = listFigure;
            }
            // Every former dependent gets the free point at the index the old point held in its
            // Dependencies, as traced in the intersection-point conversion.
            if (fp1.Dependents != null)
            {
                foreach (IFigure f2 in fp1.Dependents)
                {
                    if (f2.Dependencies != null)
                    {
                        int iIndex = -1;
                        List<IFigure> listF2Dependencies = new List<IFigure>();
                        int iCounter = 0;
                        foreach (IFigure fDependent in f2.Dependencies)
                        {
                            if (!fDependent.Equals(oPointOnFigure))
                            {
                                listF2Dependencies.Add(fDependent);
                            }
                            else
                            {
                                iIndex = iCounter;
                            }
                            iCounter++;
                        }
                        if (listF2Dependencies.Count <= iIndex)
                        {
                            listF2Dependencies.Add(fp1);
                        }
                        else
                        {
                            listF2Dependencies.Insert(iIndex, fp1);
                        }
                        f2.Dependencies = listF2Dependencies;
                    }
                }
            }
            SetPointBindings(fp1);
            SetGeneralFigureBindings(fp1);
            // As in the first conversion, both Data values must be transfer figures for the
            // exercise to carry over.
            TransferFormat.ContentType.ExerciseElement oExerciseElement = fp1.Data as TransferFormat.GeometryObjects.TransferFigureBase;
            oExerciseElement.Exercise = (oPointOnFigure.Data as TransferFormat.GeometryObjects.TransferFigureBase).Exercise;
            oDrawing.Figures.Add(fp1);
            oDrawing.Converted(fp1);
            if (FigureCreatedByConverting != null)
            {
                FigureCreatedByConverting(fp1, new EventArgs());
            }
            #endregion create
        }

        /// <summary>
        /// Replaces a parallel line with a line through two points, keeping the old line's
        /// dependents, stroke color, screen element and parent viewbox. The first point is a point
        /// the old line depended on; the second is a new free point one unit length from the line's
        /// Point(1) along the line's direction.
        /// </summary>
        public static void ConvertParallelLineToTwoPointLine(ParallelLine oParallelLine, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
        {
            IFigureList ib = oParallelLine.Dependents;
            // Keeps the last PointBase among the dependencies, since the loop does not stop at the
            // first one; dependencies that are not points are skipped.
            PointBase poB1 = null;
            // The color is read before deletion and must come from a SolidColorBrush, or reading
            // its Color fails.
            Color c1 = (((LineBase)oParallelLine).Color as SolidColorBrush).Color;
            foreach (IFigure f1 in oParallelLine.Dependencies)
            {
                if (f1 is PointBase)
                {
                    poB1 = f1 as PointBase;
                }
            }

            // op1 and op2 are the shape's endpoints; UnitLength divided by their distance scales
            // the endpoint difference to a vector of length UnitLength. Example: op1 (0,0), op2
            // (30,40), distance 50, UnitLength 25 gives db2 0.5; with op3 at (10,10), op4 is
            // (25,30), 25 away from op3 in the direction from op1 to op2.
            Point op1 = new Point(oParallelLine.Shape.X1, oParallelLine.Shape.Y1);
            Point op2 = new Point(oParallelLine.Shape.X2, oParallelLine.Shape.Y2);
            double db1 = op1.Distance(op2);
            double db2 = oDrawing.CoordinateSystem.UnitLength / db1;
            Point op3 = oParallelLine.Point(1);
            Point op4 = new Point(op3.X + ((op2.X - op1.X) * db2), op3.Y + ((op2.Y - op1.Y) * db2));

            // The helper point is bound and added to the drawing before the old line is removed,
            // so it exists when the new line is built from it.
            FreePoint fp1 = oDrawing.CreateFreePoint(op4);
            SetPointBindings(fp1);
            SetGeneralFigureBindings(fp1);
            oDrawing.Add(fp1);

            #region remove
            // Unlink the line from the Dependents of the point and any other figure it depended
            // on.
            if(oParallelLine.Dependencies != null)
            {
                foreach (IFigure f1 in oParallelLine.Dependencies)
                {
                    if (f1.Dependents != null)
                    {
                        f1.Dependents.Remove(oParallelLine);
                    }
                }
            }
            
            List<IFigure> listFigure = null;
            if (oSelectedFigures != null && oSelectedFigures.Contains(oParallelLine))
            {
                listFigure = new List<IFigure>(oSelectedFigures);
            }
            oParallelLine.Dependents = null;
            oParallelLine.Dependencies = null;
            oParallelLine.Delete();
            oDrawing.Figures.Remove(oParallelLine);
            if (FigureDeletedByConverting != null)
            {
                FigureDeletedByConverting(oParallelLine, new EventArgs());
            }
            #endregion remove

            #region create
            // The new line depends on poB1 first and fp1 second.
            FigureList listDependencies = new FigureList();
            listDependencies.Add(poB1);
            listDependencies.Add(fp1);
            LineTwoPoints lineTwoPoints1 = oDrawing.CreateLineTwoPoints(listDependencies);
            // Taking over the old dependents, screen element and parent viewbox lets the displayed
            // element continue with the new line.
            lineTwoPoints1.Dependents = ib;
            lineTwoPoints1.ScreenElement = oParallelLine.ScreenElement;
            lineTwoPoints1.ParentViewbox = oParallelLine.ParentViewbox;

            // Both the helper point and the new line go into the selection. Mid-list they are
            // inserted at the old index, line before point; at the end they are appended point
            // then line. Example: [A, L, B] with L at 1 becomes [A, line, fp1, B].
            if (listFigure != null)
            {
                int iIndex = listFigure.IndexOf(oParallelLine);
                if (iIndex >= 0)
                {
                    if (iIndex < (listFigure.Count - 1))
                    {
                        listFigure.Insert(iIndex, fp1);
                        listFigure.Insert(iIndex, lineTwoPoints1);
                    }
                    else
                    {
                        listFigure.Add(fp1);
                        listFigure.Add(lineTwoPoints1);
                    }
                    listFigure.Remove(oParallelLine);
                }
                oSelectedFigures = listFigure;
            }
            // Each former dependent gets the new line at the index the parallel line held in its
            // Dependencies.
            if (lineTwoPoints1.Dependents != null)
            {
                foreach (IFigure f2 in lineTwoPoints1.Dependents)
                {
                    if (f2.Dependencies != null)
                    {
                        int iIndex = -1;
                        List<IFigure> listF2Dependencies = new List<IFigure>();
                        int iCounter = 0;
                        foreach (IFigure fDependent in f2.Dependencies)
                        {
                            if (!fDependent.Equals(oParallelLine))
                            {
                                listF2Dependencies.Add(fDependent);
                            }
                            else
                            {
                                iIndex = iCounter;
                            }
                            iCounter++;
                        }
                        if (listF2Dependencies.Count <= iIndex)
                        {
                            listF2Dependencies.Add(lineTwoPoints1);
                        }
                        else
                        {
                            listF2Dependencies.Insert(iIndex, lineTwoPoints1);
                        }
                        f2.Dependencies = listF2Dependencies;
                    }
                }
            }
            // A fresh SolidColorBrush built from the saved color is applied through the line
            // bindings.
            SetLineBindings(lineTwoPoints1, new System.Windows.Media.SolidColorBrush(c1));
            SetGeneralFigureBindings(lineTwoPoints1);

            // The exercise comes from the old line's Data; both Data values must be transfer
            // figures.
            TransferFormat.ContentType.ExerciseElement oExerciseElement = lineTwoPoints1.Data as TransferFormat.GeometryObjects.TransferFigureBase;
            oExerciseElement.Exercise = (oParallelLine.Data as TransferFormat.GeometryObjects.TransferFigureBase).Exercise;
            oDrawing.Figures.Add(lineTwoPoints1);
            oDrawing.Converted(lineTwoPoints1);
            if (FigureCreatedByConverting != null)
            {
                FigureCreatedByConverting(lineTwoPoints1, new EventArgs());
            }
            #endregion create
        }

        /// <summary>
        /// Same conversion as for the parallel line, applied to a perpendicular line: the helper
        /// point is computed the same way from the shape's endpoints and Point(1), and removal,
        /// creation, selection and dependency updates run in the same order.
        /// </summary>
        public static void ConvertPerpendicularLineToTwoPointLine(PerpendicularLine oPerpendicularLine, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
        {
            IFigureList ib = oPerpendicularLine.Dependents;
            // The last PointBase among the dependencies becomes the first point of the new line.
            PointBase poB1 = null;
            Color c1 = (((LineBase)oPerpendicularLine).Color as SolidColorBrush).Color;
            foreach (IFigure f1 in oPerpendicularLine.Dependencies)
            {
                if (f1 is PointBase)
                {
                    poB1 = f1 as PointBase;
                }
            }

            Point op1 = new Point(oPerpendicularLine.Shape.X1, oPerpendicularLine.Shape.Y1);
            Point op2 = new Point(oPerpendicularLine.Shape.X2, oPerpendicularLine.Shape.Y2);
            double db1 = op1.Distance(op2);
            // Scales the step from op3 to length UnitLength along the direction from op1 to op2,
            // as in the parallel-line case.
            double db2 = oDrawing.CoordinateSystem.UnitLength / db1;
            Point op3 = oPerpendicularLine.Point(1);
            Point op4 = new Point(op3.X + ((op2.X - op1.X) * db2), op3.Y + ((op2.Y - op1.Y) * db2));

            // The helper point is in the drawing before the old line goes.
            FreePoint fp1 = oDrawing.CreateFreePoint(op4);
            SetPointBindings(fp1);
            SetGeneralFigureBindings(fp1);
            oDrawing.Add(fp1);

            #region remove
            if (oPerpendicularLine.Dependencies != null)
            {
                foreach (IFigure f1 in oPerpendicularLine.Dependencies)
                {
                    if (f1.Dependents != null)
                    {
                        f1.Dependents.Remove(oPerpendicularLine);
                    }
                }
            }
            
            List<IFigure> listFigure = null;
            if (oSelectedFigures != null && oSelectedFigures.Contains(oPerpendicularLine))
            {
                listFigure = new List<IFigure>(oSelectedFigures);
            }
            oPerpendicularLine.Dependents = null;
            oPerpendicularLine.Dependencies = null;
            oPerpendicularLine.Delete();
            oDrawing.Figures.Remove(oPerpendicularLine);
            if (FigureDeletedByConverting != null)
            {
                FigureDeletedByConverting(oPerpendicularLine, new EventArgs());
            }
            #endregion remove

            #region create
            FigureList listDependencies = new FigureList();
            listDependencies.Add(poB1);
            listDependencies.Add(fp1);
            LineTwoPoints lineTwoPoints1 = oDrawing.CreateLineTwoPoints(listDependencies);
            // The new line through poB1 and the helper point takes over the old dependents, screen
            // element and viewbox.
            lineTwoPoints1.Dependents = ib;
            lineTwoPoints1.ScreenElement = oPerpendicularLine.ScreenElement;
            lineTwoPoints1.ParentViewbox = oPerpendicularLine.ParentViewbox;

            // Selection gets line then helper point at the old index, or point then line when the
            // old line was last.
            if (listFigure != null)
            {
                int iIndex = listFigure.IndexOf(oPerpendicularLine);
                if (iIndex >= 0)
                {
                    if (iIndex < (listFigure.Count - 1))
                    {
                        listFigure.Insert(iIndex, fp1);
                        listFigure.Insert(iIndex, lineTwoPoints1);
                    }
                    else
                    {
                        listFigure.Add(fp1);
                        listFigure.Add(lineTwoPoints1);
                    }
                    listFigure.Remove(oPerpendicularLine);
                }
                oSelectedFigures = listFigure;
            }
            // Former dependents get the new line at the old line's position in their Dependencies.
            if (lineTwoPoints1.Dependents != null)
            {
                foreach (IFigure f2 in lineTwoPoints1.Dependents)
                {
                    if (f2.Dependencies != null)
                    {
                        int iIndex = -1;
                        List<IFigure> listF2Dependencies = new List<IFigure>();
                        int iCounter = 0;
                        foreach (IFigure fDependent in f2.Dependencies)
                        {
                            if (!fDependent.Equals(oPerpendicularLine))
                            {
                                listF2Dependencies.Add(fDependent);
                            }
                            else
                            {
                                iIndex = iCounter;
                            }
                            iCounter++;
                        }
                        if (listF2Dependencies.Count <= iIndex)
                        {
                            listF2Dependencies.Add(lineTwoPoints1);
                        }
                        else
                        {
                            listF2Dependencies.Insert(iIndex, lineTwoPoints1);
                        }
                        f2.Dependencies = listF2Dependencies;
                    }
                }
            }
            // The stroke color read before deletion is restored on the new line.
            SetLineBindings(lineTwoPoints1, new System.Windows.Media.SolidColorBrush(c1));
            SetGeneralFigureBindings(lineTwoPoints1);

            TransferFormat.ContentType.ExerciseElement oExerciseElement = lineTwoPoints1.Data as TransferFormat.GeometryObjects.TransferFigureBase;
            oExerciseElement.Exercise = (oPerpendicularLine.Data as TransferFormat.GeometryObjects.TransferFigureBase).Exercise;
            oDrawing.Figures.Add(lineTwoPoints1);
            oDrawing.Converted(lineTwoPoints1);
            if (FigureCreatedByConverting != null)
            {
                FigureCreatedByConverting(lineTwoPoints1, new EventArgs());
            }
            #endregion create
        }

        /// <summary>
        /// Replaces a circle by radius with a circle defined by two points: the old circle's third
        /// dependency and a new free point on it at parameter 0. Stroke and fill colors and
        /// dependents carry over; unlike the line conversions, no screen element or viewbox is
        /// transferred.
        /// </summary>
        public static void ConvertCircleByRadiusToCircle(CircleByRadius oCircleByRadius, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
        {
            IFigureList ib = oCircleByRadius.Dependents;
            // Needs at least three dependencies, and the third must be a PointBase for poB1 to be
            // set.
            PointBase poB1 = oCircleByRadius.Dependencies.ElementAt(2) as PointBase;
            // Both brushes must be SolidColorBrush; they are read now because the circle is
            // deleted below.
            Color c1 = (oCircleByRadius.Color as SolidColorBrush).Color;
            Color c2 = (oCircleByRadius.FillColor as SolidColorBrush).Color;

            // The circle's point at parameter 0 becomes the free point the new circle depends on.
            Point op3 = oCircleByRadius.GetPointFromParameter(0);

            // Created, bound and added before the old circle is removed.
            FreePoint fp1 = oDrawing.CreateFreePoint(op3);
            SetPointBindings(fp1);
            SetGeneralFigureBindings(fp1);
            oDrawing.Add(fp1);

            #region remove
            if (oCircleByRadius.Dependencies != null)
            {
                foreach (IFigure f1 in oCircleByRadius.Dependencies)
                {
                    if (f1.Dependents != null)
                    {
                        f1.Dependents.Remove(oCircleByRadius);
                    }
                }
            }
            
            // The selection is copied only when the circle is in it.
            List<IFigure> listFigure = null;
            if (oSelectedFigures != null && oSelectedFigures.Contains(oCircleByRadius))
            {
                listFigure = new List<IFigure>(oSelectedFigures);
            }
            oCircleByRadius.Dependents = null;
            oCircleByRadius.Dependencies = null;
            oCircleByRadius.Delete();
            oDrawing.Figures.Remove(oCircleByRadius);
            if (FigureDeletedByConverting != null)
            {
                FigureDeletedByConverting(oCircleByRadius, new EventArgs());
            }
            #endregion remove

            #region create
            // Dependencies in order: poB1, then the helper point.
            FigureList listDependencies = new FigureList();
            listDependencies.Add(poB1);
            listDependencies.Add(fp1);
            Circle circle1 = oDrawing.CreateCircle(listDependencies);
            circle1.Dependents = ib;

            // As with the lines, the circle and helper point take the old slot (circle first) or
            // are appended (point first) when the old circle was last.
            if (listFigure != null)
            {
                int iIndex = listFigure.IndexOf(oCircleByRadius);
                if (iIndex >= 0)
                {
                    if (iIndex < (listFigure.Count - 1))
                    {
                        listFigure.Insert(iIndex, fp1);
                        listFigure.Insert(iIndex, circle1);
                    }
                    else
                    {
                        listFigure.Add(fp1);
                        listFigure.Add(circle1);
                    }
                    listFigure.Remove(oCircleByRadius);
                }
                oSelectedFigures = listFigure;
            }
            // Former dependents get circle1 at the index the old circle held in their
            // Dependencies.
            if (circle1.Dependents != null)
            {
                foreach (IFigure f2 in circle1.Dependents)
                {
                    if (f2.Dependencies != null)
                    {
                        int iIndex = -1;
                        List<IFigure> listF2Dependencies = new List<IFigure>();
                        int iCounter = 0;
                        foreach (IFigure fDependent in f2.Dependencies)
                        {
                            if (!fDependent.Equals(oCircleByRadius))
                            {
                                listF2Dependencies.Add(fDependent);
                            }
                            else
                            {
                                iIndex = iCounter;
                            }
                            iCounter++;
                        }
                        if (listF2Dependencies.Count <= iIndex)
                        {
                            listF2Dependencies.Add(circle1);
                        }
                        else
                        {
                            listF2Dependencies.Insert(iIndex, circle1);
                        }
                        f2.Dependencies = listF2Dependencies;
                    }
                }
            }
            // New stroke and fill brushes are built from the saved colors.
            SetCircleBindings(circle1, new System.Windows.Media.SolidColorBrush(c1), new System.Windows.Media.SolidColorBrush(c2));
            SetGeneralFigureBindings(circle1);

            TransferFormat.ContentType.ExerciseElement oExerciseElement = circle1.Data as TransferFormat.GeometryObjects.TransferFigureBase;
            oExerciseElement.Exercise = (oCircleByRadius.Data as TransferFormat.GeometryObjects.TransferFigureBase).Exercise;
            // The circle is added, announced through Converted, and then the creation event is
            // raised.
            oDrawing.Figures.Add(circle1);
            oDrawing.Converted(circle1);
            if (FigureCreatedByConverting != null)
            {
                FigureCreatedByConverting(circle1, new EventArgs());
            }
            #endregion create
        }
    }
}
