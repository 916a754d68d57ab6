/*
 * Turns a circle-like figure in a drawing of dependent figures into two arcs, and answers two
 * questions about figures: whether a student may change a figure given the figures linked to it,
 * and whether a figure was added by a given transaction. DoSplitCircle picks a converter by
 * runtime type. Each converter makes new free points, unhooks and deletes the old circle, builds
 * two arcs on shared points, hands the circle's dependents to the arcs, patches the caller's
 * selection list, and only then adds the arcs to the drawing. The conversion events fire in a
 * fixed order: the deletion event before the arcs exist, and the creation event after both arcs
 * are in the drawing.
 */
using System;
using System.Windows;
using DynamicGeometry;
using GuiLabs.Utils.Actions;
using System.Collections.Generic;
using System.Windows.Media;
using TransferFormat.GeometryObjects;
using TransferFormat;
using System.Linq;
using System.Windows.Shapes;
using DataGrid = System.Windows.Controls.DataGrid;
using TransferFormat.ContentType;
using TransferFormat.Tools;
using Line = DynamicGeometry.Line;
using Drawing = DynamicGeometry.Drawing;
using Math = DynamicGeometry.Math;

namespace SharedElements.Tools
{
    public sealed partial class GeometryHelper
    {
        /// <summary>
        /// Walks the figure graph in both directions from oFigure and returns false as soon as any
        /// figure reached along the walk forbids student changes. oIgnoreFigures holds the figure
        /// that made each recursive call, so the callee does not walk straight back to its caller.
        /// </summary>
        private static bool IsChangeable(FigureBase oFigure, FigureBase oInitialChangingFigure, List<IFigure> oIgnoreFigures)
        {
            // A null list is replaced only inside this call; the caller's variable stays null, and
            // the new list is passed down to every recursive call from here.
            if (oIgnoreFigures == null)
            {
                oIgnoreFigures = new List<IFigure>();
            }

            if (oFigure != null)
            {
                TransferFigureBase figureData = oFigure.Data as TransferFigureBase;

                if (figureData != null)
                {
                    // When the walk moves from the point being changed to another point, that
                    // other point is accepted without checking its flag or its own links, which
                    // stops the walk at point boundaries.
                    if (oFigure != oInitialChangingFigure &&
                        oFigure is PointBase && oInitialChangingFigure is PointBase)
                    {
                        return true;
                    }

                    if (!figureData.StudentCanChangeAuthorFigure)
                    {
                        return false;
                    }

                    // Measurements pass once their own flag allows change, so neither their
                    // dependents nor their dependencies are examined.
                    if (oFigure is MeasurementBase)
                    {
                        return true;
                    }

                    if (oFigure.Dependents != null)
                    {
                        foreach (IFigure abstractDependentFigure in oFigure.Dependents)
                        {
                            if (oIgnoreFigures.Contains(abstractDependentFigure))
                            {
                                continue;
                            }
                            FigureBase dependentFigure = abstractDependentFigure as FigureBase;

                            if (dependentFigure != null)
                            {
                                TransferFigureBase dependentFigureVM = dependentFigure.Data as TransferFigureBase;

                                if (dependentFigureVM != null)
                                {
                                    // A dependent counts as carrying constrained points when one
                                    // of its own dependents is a point on it, an intersection
                                    // point or a reflected point. Such a dependent must itself
                                    // pass the whole recursive check, not just its flag.
                                    bool isParticle = false;
                                    if (dependentFigure.Dependents != null)
                                    {
                                        foreach (IFigure depDependentFigure in dependentFigure.Dependents)
                                        {
                                            if (depDependentFigure is PointOnFigure || depDependentFigure is IntersectionPoint || depDependentFigure is ReflectedPoint)
                                            {
                                                isParticle = true;
                                                break;
                                            }
                                        }
                                    }
                                    if (isParticle)
                                    {
                                        // oFigure is added just for the recursive call and removed
                                        // after it succeeds, so the callee skips oFigure among its
                                        // own links.
                                        oIgnoreFigures.Add(oFigure);
                                        if (!IsChangeable(dependentFigure, oInitialChangingFigure, oIgnoreFigures))
                                        {
                                            return false;
                                        }
                                        oIgnoreFigures.Remove(oFigure);
                                    }
                                    else
                                    {
                                        // A dependent with no constrained points on it is checked
                                        // only by its own flag, with no deeper walk.
                                        if (!dependentFigureVM.StudentCanChangeAuthorFigure)
                                        {
                                            return false;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Every figure this one is built from must also pass the recursive check, with
                    // oFigure marked as ignored during each call.
                    if (oFigure.Dependencies != null)
                    {
                        foreach (IFigure abstractFigure in oFigure.Dependencies)
                        {
                            if (oIgnoreFigures.Contains(abstractFigure))
                            {
                                continue;
                            }
                            FigureBase figure = abstractFigure as FigureBase;

                            if (figure != null)
                            {
                                oIgnoreFigures.Add(oFigure);
                                if (!IsChangeable(figure, oInitialChangingFigure, oIgnoreFigures))
                                {
                                    return false;
                                }
                                oIgnoreFigures.Remove(oFigure);
                            }
                        }
                    }
                }

                // Reached when every check passed, and also when the figure has no
                // TransferFigureBase data. Only a null figure returns false without a check.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the transaction's accumulated actions include an AddFigureAction whose
        /// figure equals oFigure. Other action types are skipped, and an empty transaction gives
        /// false.
        /// </summary>
        public static bool FigureCreatedInTransaction(IFigure oFigure, Transaction oTransaction)
        {
            foreach (IAction action in oTransaction.AccumulatingAction)
            {
                AddFigureAction addFigureAction = action as AddFigureAction;

                if (addFigureAction != null && addFigureAction.Figure.Equals(oFigure))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the first converter whose type test matches. The caller's selection may be replaced
        /// with a new list that holds the new figures in place of the old one.
        /// </summary>
        public static void DoSplitCircle(Drawing oDrawing, CircleBase oCircleBase, ref IEnumerable<IFigure> oSelectedFigures)
        {
            if (oCircleBase is Arc)
            {
                SplitOneArcInTwoArcs(oCircleBase as Arc, oDrawing, ref oSelectedFigures);
            }
            else if (oCircleBase is CircleByRadius)
            {
                ConvertCircleByRadiusToArcs(oCircleBase as CircleByRadius, oDrawing, ref oSelectedFigures);
            }
            else
            {
                // Any other CircleBase reaches here through an as-cast, so the converter gets null
                // unless the figure really is a Circle.
                ConvertCircleToArcs(oCircleBase as Circle, oDrawing, ref oSelectedFigures);
            }
        }

        /// <summary>
        /// Converts a circle defined by a center point and a point on it into two arcs that share
        /// the center and the old radius point. The old points are kept, one new free point is
        /// added, and the circle's dependents are moved to the arcs.
        /// </summary>
        public static void ConvertCircleToArcs(Circle oCircle, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
        {
            // The dependents list is captured before the circle's Dependents property is set to
            // null further down.
            IFigureList dependents = oCircle.Dependents;
            // The circle's dependencies are read by position: index 0 is taken as the center and
            // index 1 as the point on the circle.
            PointBase oldCenterPoint = oCircle.Dependencies.ElementAt(0) as PointBase;
            PointBase oldRadiusPoint = oCircle.Dependencies.ElementAt(1) as PointBase;
            // Both colors are copied as plain values now because the circle is deleted before the
            // arcs get their brushes. The casts expect solid brushes.
            Color color = (oCircle.Color as SolidColorBrush).Color;
            Color fillColor = (oCircle.FillColor as SolidColorBrush).Color;

            // The new free point is what Math.GetSymmetricPoint returns for the radius point with
            // the center as the second argument. It is added to the drawing before the circle is
            // removed.
            Point newPointCoordinates = Math.GetSymmetricPoint(oldRadiusPoint.Coordinates, oldCenterPoint.Coordinates);
            FreePoint newFreePoint = Factory.CreateFreePoint(oDrawing, newPointCoordinates);
            SetPointBindings(newFreePoint);
            SetGeneralFigureBindings(newFreePoint);
            oDrawing.Add(newFreePoint);

            if (oCircle.Dependencies != null)
            {
                // Each point the circle was built on drops the circle from its dependents, so
                // nothing in the drawing still points back to it.
                foreach (IFigure abstractDependentFigure in oCircle.Dependencies)
                {
                    if (abstractDependentFigure.Dependents != null)
                    {
                        abstractDependentFigure.Dependents.Remove(oCircle);
                    }
                }
            }

            // The selection is copied only when it contains the circle; otherwise oSelectedFigures
            // is left exactly as the caller passed it.
            List<IFigure> figuresOfVisitor = null;
            if (oSelectedFigures != null)
            {
                if (oSelectedFigures.Contains(oCircle))
                {
                    figuresOfVisitor = new List<IFigure>(oSelectedFigures);
                }
            }
            // Links are cleared before Delete and before removal, and the old dependents survive
            // only in the local captured above.
            oCircle.Dependents = null;
            oCircle.Dependencies = null;
            oCircle.Delete();
            oDrawing.Figures.Remove(oCircle);

            // FigureDeletedByConverting is raised after the circle has left the drawing and before the arcs exist.
            if (FigureDeletedByConverting != null)
            {
                FigureDeletedByConverting(oCircle, new EventArgs());
            }

            // Both arcs use the same three points with the two end points swapped: center, radius
            // point, new point for the first arc, and center, new point, radius point for the
            // second.
            FigureList pointList = new FigureList();
            pointList.Add(oldCenterPoint);
            pointList.Add(oldRadiusPoint);
            pointList.Add(newFreePoint);

            FigureList secondPointList = new FigureList();
            secondPointList.Add(oldCenterPoint);
            secondPointList.Add(newFreePoint);
            secondPointList.Add(oldRadiusPoint);

            Arc firstArc = Factory.CreateCircleArc(oDrawing, pointList);
            Arc secondArc = Factory.CreateCircleArc(oDrawing, secondPointList);
            // GetArcDependents picks which of the circle's old dependents each arc takes over.
            firstArc.Dependents = GetArcDependents(firstArc, dependents);
            secondArc.Dependents = GetArcDependents(secondArc, dependents);

            if (figuresOfVisitor != null)
            {
                int vIndex;
                vIndex = figuresOfVisitor.IndexOf(oCircle);
                if (vIndex >= 0)
                {
                    // Each Insert at the same index pushes earlier inserts right. For [A, circle,
                    // B] with vIndex 1 this gives [A, secondArc, firstArc, newFreePoint, B] once
                    // the circle is removed. When the circle is last, the three figures are
                    // appended in creation order instead.
                    if (vIndex < figuresOfVisitor.Count - 1)
                    {
                        figuresOfVisitor.Insert(vIndex, newFreePoint);
                        figuresOfVisitor.Insert(vIndex, firstArc);
                        figuresOfVisitor.Insert(vIndex, secondArc);
                    }
                    else
                    {
                        figuresOfVisitor.Add(newFreePoint);
                        figuresOfVisitor.Add(firstArc);
                        figuresOfVisitor.Add(secondArc);
                    }
                    figuresOfVisitor.Remove(oCircle);
                }
                oSelectedFigures = figuresOfVisitor;
            }
            
            // Each dependent of the first arc gets a new dependency list in which the arc takes
            // the circle's old slot. Example: [P, circle, Q] becomes [P, Q] with indexToChange 1,
            // then [P, firstArc, Q].
            if (firstArc.Dependents != null)
            {
                foreach (IFigure abstractDependentFigure in firstArc.Dependents)
                {
                    if (abstractDependentFigure.Dependencies != null)
                    {
                        int indexToChange = -1;
                        List<IFigure> newDependencies = new List<IFigure>();
                        int i = 0;
                        foreach (IFigure abstractDepDependentFigure in abstractDependentFigure.Dependencies)
                        {
                            if (!abstractDepDependentFigure.Equals(oCircle))
                            {
                                newDependencies.Add(abstractDepDependentFigure);
                            }
                            else
                            {
                                indexToChange = i;
                            }
                            i++;
                        }

                        // When the circle was last, as in [P, circle], the filtered list [P] has
                        // Count 1, which is not above index 1, so the arc is appended to give [P,
                        // firstArc]. If the circle appears twice, only its last position is kept
                        // and one arc is inserted.
                        if (indexToChange != -1)
                        {
                            if (newDependencies.Count <= indexToChange)
                            {
                                newDependencies.Add(firstArc);
                            }
                            else
                            {
                                newDependencies.Insert(indexToChange, firstArc);
                            }
                        }
                        // The list is replaced even when the circle was not found, in which case
                        // it just holds the same figures in a new list.
                        abstractDependentFigure.Dependencies = newDependencies;
                    }
                }
            }

            // Same rewiring for the second arc. A dependent already given to the first arc no
            // longer lists the circle, so this pass leaves it unchanged.
            if (secondArc.Dependents != null)
            {
                foreach (IFigure abstractDependentFigure in secondArc.Dependents)
                {
                    if (abstractDependentFigure.Dependencies != null)
                    {
                        int indexToChange = -1;
                        List<IFigure> newDependencies = new List<IFigure>();
                        int i = 0;
                        foreach (IFigure abstractDepDependentFigure in abstractDependentFigure.Dependencies)
                        {
                            if (!abstractDepDependentFigure.Equals(oCircle))
                            {
                                newDependencies.Add(abstractDepDependentFigure);
                            }
                            else
                            {
                                indexToChange = i;
                            }
                            i++;
                        }

                        if (indexToChange != -1)
                        {
                            if (newDependencies.Count <= indexToChange)
                            {
                                newDependencies.Add(secondArc);
                            }
                            else
                            {
                                newDependencies.Insert(indexToChange, secondArc);
                            }
                        }
                        abstractDependentFigure.Dependencies = newDependencies;
                    }
                }
            }

            // Each arc gets its own new brushes built from the saved colors, and the general
            // bindings are set after the circle bindings.
            SetCircleBindings(firstArc, new SolidColorBrush(color), new SolidColorBrush(fillColor));
            SetCircleBindings(secondArc, new SolidColorBrush(color), new SolidColorBrush(fillColor));
            SetGeneralFigureBindings(firstArc);
            SetGeneralFigureBindings(secondArc);

            (firstArc.Data as TransferFigureBase).Exercise = (oCircle.Data as TransferFigureBase).Exercise;
            (secondArc.Data as TransferFigureBase).Exercise = (oCircle.Data as TransferFigureBase).Exercise;

            // The arcs enter the drawing only once their bindings and exercise link are set;
            // Converted and FigureCreatedByConverting then run once for each arc, in the same order.
            oDrawing.Figures.Add(firstArc);
            oDrawing.Figures.Add(secondArc);
            oDrawing.Converted(firstArc);
            oDrawing.Converted(secondArc);
            if (FigureCreatedByConverting != null) FigureCreatedByConverting(firstArc, new EventArgs());
            if (FigureCreatedByConverting != null) FigureCreatedByConverting(secondArc, new EventArgs());
        }

        /// <summary>
        /// Converts a circle given by a center and a numeric radius into two arcs. Two new free
        /// points are created on opposite sides of the center, and only the old center point is
        /// reused.
        /// </summary>
        public static void ConvertCircleByRadiusToArcs(CircleByRadius oCircleByRadius, Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
        {
            IFigureList dependents = oCircleByRadius.Dependents;
            // For this figure type the center is taken from dependency index 2.
            PointBase oldCenterPoint = oCircleByRadius.Dependencies.ElementAt(2) as PointBase;
            double radius = oCircleByRadius.Radius;
            Color color = (oCircleByRadius.Color as SolidColorBrush).Color;
            Color fillColor = (oCircleByRadius.FillColor as SolidColorBrush).Color;

            // The first new point comes from Math.PointInDirection with the center, direction (0,
            // 1) and the circle's radius. The second is the GetSymmetricPoint result for that
            // first point about the center.
            Point newPointCoordinates = Math.PointInDirection(oldCenterPoint.Coordinates, new Point(0, 1), radius);
            Point secondNewPointCoordinates = Math.GetSymmetricPoint(newPointCoordinates, oldCenterPoint.Coordinates);
            FreePoint newFreePoint = Factory.CreateFreePoint(oDrawing, newPointCoordinates);
            SetPointBindings(newFreePoint);
            SetGeneralFigureBindings(newFreePoint);
            oDrawing.Add(newFreePoint);

            FreePoint secondNewFreePoint = Factory.CreateFreePoint(oDrawing, secondNewPointCoordinates);
            SetPointBindings(secondNewFreePoint);
            SetGeneralFigureBindings(secondNewFreePoint);
            oDrawing.Add(secondNewFreePoint);

            // Every dependency of the circle, not only the center, drops the circle from its
            // dependents.
            if (oCircleByRadius.Dependencies != null)
            {
                foreach (IFigure abstractDependentFigure in oCircleByRadius.Dependencies)
                {
                    if (abstractDependentFigure.Dependents != null)
                    {
                        abstractDependentFigure.Dependents.Remove(oCircleByRadius);
                    }
                }
            }

            List<IFigure> figuresOfVisitor = null;
            if (oSelectedFigures != null)
            {
                if (oSelectedFigures.Contains(oCircleByRadius))
                {
                    figuresOfVisitor = new List<IFigure>(oSelectedFigures);
                }
            }
            // The circle's links are cleared, it is deleted and removed, and only then is the
            // deletion event raised, all before any arc exists.
            oCircleByRadius.Dependents = null;
            oCircleByRadius.Dependencies = null;
            oCircleByRadius.Delete();
            oDrawing.Figures.Remove(oCircleByRadius);
            if (FigureDeletedByConverting != null)
            {
                FigureDeletedByConverting(oCircleByRadius, new EventArgs());
            }
            
            // As in the other converter, both arcs share the center and swap the two new points as
            // start and end.
            FigureList pointList = new FigureList();
            pointList.Add(oldCenterPoint);
            pointList.Add(newFreePoint);
            pointList.Add(secondNewFreePoint);

            FigureList secondPointList = new FigureList();
            secondPointList.Add(oldCenterPoint);
            secondPointList.Add(secondNewFreePoint);
            secondPointList.Add(newFreePoint);

            Arc firstArc = Factory.CreateCircleArc(oDrawing, pointList);
            Arc secondArc = Factory.CreateCircleArc(oDrawing, secondPointList);
            firstArc.Dependents = GetArcDependents(firstArc, dependents);
            secondArc.Dependents = GetArcDependents(secondArc, dependents);

            if (figuresOfVisitor != null)
            {
                // With four Inserts at one index the final order is secondArc, firstArc,
                // secondNewFreePoint, newFreePoint in the circle's old place. When the circle was
                // last, the four figures are appended in creation order instead.
                int vIndex = figuresOfVisitor.IndexOf(oCircleByRadius);
                if (vIndex >= 0)
                {
                    if (vIndex < figuresOfVisitor.Count - 1)
                    {
                        figuresOfVisitor.Insert(vIndex, newFreePoint);
                        figuresOfVisitor.Insert(vIndex, secondNewFreePoint);
                        figuresOfVisitor.Insert(vIndex, firstArc);
                        figuresOfVisitor.Insert(vIndex, secondArc);
                    }
                    else
                    {
                        figuresOfVisitor.Add(newFreePoint);
                        figuresOfVisitor.Add(secondNewFreePoint);
                        figuresOfVisitor.Add(firstArc);
                        figuresOfVisitor.Add(secondArc);
                    }
                    figuresOfVisitor.Remove(oCircleByRadius);
                }
                oSelectedFigures = figuresOfVisitor;
            }

            // The dependency rewiring is the same as for Circle: the arc replaces the circle at
            // its old position, or is appended when the circle was last.
            if (firstArc.Dependents != null)
            {
                foreach (IFigure abstractDependentFigure in firstArc.Dependents)
                {
                    if (abstractDependentFigure.Dependencies != null)
                    {
                        int indexToChange = -1;
                        List<IFigure> newDependencies = new List<IFigure>();
                        int i = 0;
                        foreach (IFigure abstractDepDependentFigure in abstractDependentFigure.Dependencies)
                        {
                            if (!abstractDepDependentFigure.Equals(oCircleByRadius))
                            {
                                newDependencies.Add(abstractDepDependentFigure);
                            }
                            else
                            {
                                indexToChange = i;
                            }
                            i++;
                        }

                        if (indexToChange != -1)
                        {
                            if (newDependencies.Count <= indexToChange)
                            {
                                newDependencies.Add(firstArc);
                            }
                            else
                            {
                                newDependencies.Insert(indexToChange, firstArc);
                            }
                        }
                        abstractDependentFigure.Dependencies = newDependencies;
                    }
                }
            }

            if (secondArc.Dependents != null)
            {
                foreach (IFigure abstractDependentFigure in secondArc.Dependents)
                {
                    if (abstractDependentFigure.Dependencies != null)
                    {
                        int indexToChange = -1;
                        List<IFigure> newDependencies = new List<IFigure>();
                        int i = 0;
                        foreach (IFigure abstractDepDependentFigure in abstractDependentFigure.Dependencies)
                        {
                            if (!abstractDepDependentFigure.Equals(oCircleByRadius))
                            {
                                newDependencies.Add(abstractDepDependentFigure);
                            }
                            else
                            {
                                indexToChange = i;
                            }
                            i++;
                        }

                        if (indexToChange != -1)
                        {
                            if (newDependencies.Count <= indexToChange)
                            {
                                newDependencies.Add(secondArc);
                            }
                            else
                            {
                                newDependencies.Insert(indexToChange, secondArc);
                            }
                        }
                        abstractDependentFigure.Dependencies = newDependencies;
                    }
                }
            }

            // The same colors go to both arcs as separate new SolidColorBrush objects, so changing
            // one arc's brush does not affect the other.
            SetCircleBindings(firstArc, new SolidColorBrush(color), new SolidColorBrush(fillColor));
            SetCircleBindings(secondArc, new SolidColorBrush(color), new SolidColorBrush(fillColor));
            SetGeneralFigureBindings(firstArc);
            SetGeneralFigureBindings(secondArc);

            (firstArc.Data as TransferFigureBase).Exercise = (oCircleByRadius.Data as TransferFigureBase).Exercise;
            (secondArc.Data as TransferFigureBase).Exercise = (oCircleByRadius.Data as TransferFigureBase).Exercise;

            // Both arcs are added before either Converted call, and both Converted calls run
            // before either creation event.
            oDrawing.Figures.Add(firstArc);
            oDrawing.Figures.Add(secondArc);
            oDrawing.Converted(firstArc);
            oDrawing.Converted(secondArc);
            if (FigureCreatedByConverting != null) FigureCreatedByConverting(firstArc, new EventArgs());
            if (FigureCreatedByConverting != null) FigureCreatedByConverting(secondArc, new EventArgs());
        }
    }
}
