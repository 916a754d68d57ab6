/*
 * Replaces one circle arc in a drawing with two arcs that share its center, joined at a new free
 * point on the circle. The old arc's dependents are captured first, then the arc is unlinked from
 * its parents, deleted and removed from the drawing. GetArcDependents assigns each old point
 * dependent to whichever new arc covers its angle. Dependents that move then have the old arc in
 * their Dependencies list replaced in place by the new arc. If the caller's selection held the old
 * arc, the ref parameter receives a new list that contains the new figures instead. Deletion and
 * creation events are raised for subscribers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DynamicGeometry;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;
using System.Collections;
using TransferFormat.GeometryObjects;

namespace SharedElements.Tools
{
    public sealed partial class GeometryHelper
    {
        public enum GeometryDependencyType
        { 
            None,
            Point,
            Line,
            LineOrCircle,
            LinePointOrCircle,
            LineOrPoint,
            PointOrPolygon,
            LinePointCircleOrPolygon
        };      
      

        /// <summary>
        /// Public, static and writable, so a change here applies to every caller in the process.
        /// </summary>
        public static int PasteOffsetX = 30;
        public static int PasteOffsetY = 30;

        public static void SplitOneArcInTwoArcs(Arc oArc, DynamicGeometry.Drawing oDrawing, ref IEnumerable<IFigure> oSelectedFigures)
        {
            // Captured now because the arc's Dependents is set to null further down; this list is
            // later split between the two new arcs.
            IFigureList oCache = oArc.Dependents;
            PointBase oCenterPoint = oArc.GetCenterPoint();
            PointBase oStartPoint = oArc.GetStartPoint();
            PointBase oEndPoint = oArc.GetEndPoint();
            double dRadius = oArc.Radius;
            // Both brushes must be SolidColorBrush instances; any other brush makes the cast yield
            // null and reading Color throws.
            Color oBrushColor = (oArc.Color as SolidColorBrush).Color;
            Color oFillColor = (oArc.FillColor as SolidColorBrush).Color;
            // The new point lies on the circle, perpendicular to the chord from end to start.
            // Example: center (0,0), radius 1, start (1,0), end (0,1): chord (1,-1) is rotated to
            // (-1,-1), scaled to length 1, giving (-0.707,-0.707).
            Point oRadPoint = oArc.StartPoint.Minus(oArc.EndPoint);
            oRadPoint = new Point(oRadPoint.Y, -oRadPoint.X);
            oRadPoint = oCenterPoint.Coordinates.Plus(oRadPoint.Scale(dRadius / oRadPoint.Length()));
            FreePoint oMiddlePoint = Factory.CreateFreePoint(oDrawing, oRadPoint);
            // Bindings are set before the point is added to the drawing, as is done for the new
            // arcs further down.
            SetPointBindings(oMiddlePoint);
            SetGeneralFigureBindings(oMiddlePoint);
            oDrawing.Add(oMiddlePoint);

            // unbind former dependencies
            if (oArc.Dependencies != null)
            {
                // Unlinks the arc from each parent's Dependents so that no parent still refers to
                // the deleted figure.
                foreach (IFigure oFigure in oArc.Dependencies)
                {
                    if (oFigure.Dependents != null)
                    {
                        oFigure.Dependents.Remove(oArc);
                    }
                }
            }

            List<IFigure> oSelectedList = null;

            // A copy is made only when the selection contains the arc; otherwise the ref argument
            // is left as it was.
            if (oSelectedFigures != null && oSelectedFigures.Contains(oArc))
            {
                oSelectedList = new List<IFigure>(oSelectedFigures);
            }

            oArc.Dependents = null;
            oArc.Dependencies = null;
            oArc.Delete();
            oDrawing.Figures.Remove(oArc);

            if (FigureDeletedByConverting != null)
            {
                FigureDeletedByConverting(oArc, new EventArgs());
            }

            // create new circle arcs
            IFigureList oArc1Cache = new FigureList();
            oArc1Cache.Add(oCenterPoint);
            oArc1Cache.Add(oStartPoint);
            oArc1Cache.Add(oMiddlePoint);
            IFigureList oArc2Cache = new FigureList();
            oArc2Cache.Add(oCenterPoint);
            oArc2Cache.Add(oMiddlePoint);
            oArc2Cache.Add(oEndPoint);

            // The first arc runs from the old start point to the new point and the second from the
            // new point to the old end point, both around the old center.
            Arc oArc1 = Factory.CreateCircleArc(oDrawing, oArc1Cache);
            Arc oArc2 = Factory.CreateCircleArc(oDrawing, oArc2Cache);

            // Each new arc receives only the old point dependents that lie within its own angle;
            // other dependents of the old arc are not carried over.
            oArc1.Dependents = GetArcDependents(oArc1, oCache);
            oArc2.Dependents = GetArcDependents(oArc2, oCache);

            if (oSelectedList != null)
            {
                // Given [A, arc, B], the three inserts at index 1 give [A, arc2, arc1, middle,
                // arc, B], and after the removal [A, arc2, arc1, middle, B]. If the arc is last,
                // the figures are appended in the order middle, arc1, arc2 instead.
                int iIndex = oSelectedList.IndexOf(oArc);
                if (iIndex >= 0)
                {
                    if (iIndex < oSelectedList.Count - 1)
                    {
                        oSelectedList.Insert(iIndex, oMiddlePoint);
                        oSelectedList.Insert(iIndex, oArc1);
                        oSelectedList.Insert(iIndex, oArc2);
                    }
                    else
                    {
                        oSelectedList.Add(oMiddlePoint);
                        oSelectedList.Add(oArc1);
                        oSelectedList.Add(oArc2);
                    }
                    oSelectedList.Remove(oArc);
                }
                oSelectedFigures = oSelectedList;
            }

            // bind other objects on new circle parts
            if (oArc1.Dependents != null)
            {
                foreach (IFigure oFigure in oArc1.Dependents)
                {
                    if (oFigure.Dependencies != null)
                    {
                        // Rebuilds the dependent's Dependencies with arc1 in the old arc's slot.
                        // Example: [P, arc, Q] records index 1, leaves [P, Q], and inserting gives
                        // [P, arc1, Q]; for [P, arc] the count 1 is not above index 1, so arc1 is
                        // appended. If the old arc is absent, the list is only copied.
                        int iInsertAt = -1;

                        var oOtherDependencies = new List<IFigure>();
                        int j = 0;
                        foreach (IFigure oOtherDependency in oFigure.Dependencies)
                        {
                            if (!oOtherDependency.Equals(oArc))
                            {
                                oOtherDependencies.Add(oOtherDependency);
                            }
                            else
                            {
                                iInsertAt = j;
                            }
                            j++;
                        }

                        if (iInsertAt != -1)
                        {
                            if (oOtherDependencies.Count <= iInsertAt)
                            {
                                oOtherDependencies.Add(oArc1);
                            }
                            else
                            {
                                oOtherDependencies.Insert(iInsertAt, oArc1);
                            }
                        }
                        oFigure.Dependencies = oOtherDependencies;
                    }
                }
            }

            if (oArc2.Dependents != null)
            {
                foreach (IFigure oFigure in oArc2.Dependents)
                {
                    if (oFigure.Dependencies != null)
                    {
                        int iInsertAt = -1;

                        var oOtherDependencies = new List<IFigure>();
                        int j = 0;
                        foreach (IFigure oOtherDependency in oFigure.Dependencies)
                        {
                            if (!oOtherDependency.Equals(oArc))
                            {
                                oOtherDependencies.Add(oOtherDependency);
                            }
                            else
                            {
                                iInsertAt = j;
                            }
                            j++;
                        }

                        if (iInsertAt != -1)
                        {
                            if (oOtherDependencies.Count <= iInsertAt)
                            {
                                oOtherDependencies.Add(oArc2);
                            }
                            else
                            {
                                oOtherDependencies.Insert(iInsertAt, oArc2);
                            }
                        }
                        oFigure.Dependencies = oOtherDependencies;
                    }
                }
            }

            // Each arc gets its own new brushes built from the saved colors, so the two arcs share
            // no brush objects.
            SetCircleBindings(oArc1, new SolidColorBrush(oBrushColor), new SolidColorBrush(oFillColor));
            SetCircleBindings(oArc2, new SolidColorBrush(oBrushColor), new SolidColorBrush(oFillColor));
            SetGeneralFigureBindings(oArc1);
            SetGeneralFigureBindings(oArc2);

            (oArc1.Data as TransferFigureBase).Exercise = (oArc.Data as TransferFigureBase).Exercise;
            (oArc2.Data as TransferFigureBase).Exercise = (oArc.Data as TransferFigureBase).Exercise;

            // Figures are added to the drawing and marked as converted before the creation events
            // fire, so handlers see them already in place.
            oDrawing.Figures.Add(oArc1);
            oDrawing.Figures.Add(oArc2);
            oDrawing.Converted(oArc1);
            oDrawing.Converted(oArc2);

            // One creation event per new arc, arc1 first, and each is raised only if there are
            // subscribers.
            if (FigureCreatedByConverting != null)
            {
                FigureCreatedByConverting(oArc1, new EventArgs());
            }

            if (FigureCreatedByConverting != null)
            {
                FigureCreatedByConverting(oArc2, new EventArgs());
            }
        }

        /// <summary>
        /// Only PointBase figures can qualify; every other dependent is dropped.
        /// </summary>
        private static IFigureList GetArcDependents(Arc oArc, IEnumerable<IFigure> oDependents)
        {
            IFigureList oResultsDependents = new FigureList();

            // dAngleMax is the arc's own oriented angle from start to end about the center. A
            // point is kept only if its angle from the start is strictly smaller, so a point
            // exactly at the end angle belongs to neither arc.
            double dAngleMax = DynamicGeometry.Math.OAngle(oArc.StartPoint, oArc.Center, oArc.EndPoint);
            foreach (IFigure oDependent in oDependents)
            {
                PointBase oPointDepencency = oDependent as PointBase;
                if (oPointDepencency != null)
                {
                    double dAngle = DynamicGeometry.Math.OAngle(oArc.StartPoint, oArc.Center, oPointDepencency.Coordinates);
                    if (dAngle < dAngleMax)
                    {
                        oResultsDependents.Add(oDependent);
                    }
                }
            }

            return oResultsDependents;
        }        
    }
}
