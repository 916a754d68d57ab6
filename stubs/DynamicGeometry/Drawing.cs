// Stand-in for the DynamicGeometry library (interactive geometry engine and renderer): the
// drawing with its figures and coordinate system. Figures join the dependents of their parents
// when they are added, and leave them when they are removed; hit tests work on the figures'
// physical (canvas) positions.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DynamicGeometry
{
    public class Drawing
    {
        /// <summary>
        /// Distance in physical units within which a figure counts as hit.
        /// </summary>
        private const double HIT_TOLERANCE = 5;

        public Drawing(Canvas oCanvas)
        {
            Canvas = oCanvas;
            CoordinateSystem = new CoordinateSystem();
            Figures = new FigureList();
            Figures.Added = OnFigureAdded;
            Figures.Removed = OnFigureRemoved;
        }

        public Canvas Canvas { get; private set; }

        public CoordinateSystem CoordinateSystem { get; private set; }

        public FigureList Figures { get; private set; }

        public void Add(IFigure oFigure)
        {
            Figures.Add(oFigure);
        }

        public void Remove(IFigure oFigure)
        {
            FigureBase oFigureBase = oFigure as FigureBase;
            if (oFigureBase != null)
            {
                oFigureBase.Delete();
            }
            Figures.Remove(oFigure);
        }

        /// <summary>
        /// A figure took the place of a converted one: it is shown for its current coordinates.
        /// </summary>
        public void Converted(IFigure oFigure)
        {
            FigureBase oFigureBase = oFigure as FigureBase;
            if (oFigureBase != null)
            {
                oFigureBase.UpdateVisual();
            }
        }

        public Circle CreateCircle(IEnumerable<IFigure> aDependencies)
        {
            return Factory.CreateCircle(this, aDependencies);
        }

        public FreePoint CreateFreePoint(Point ptLogical)
        {
            return Factory.CreateFreePoint(this, ptLogical);
        }

        public LineTwoPoints CreateLineTwoPoints(IEnumerable<IFigure> aDependencies)
        {
            return Factory.CreateLineTwoPoints(this, aDependencies);
        }

        public PointOnFigure CreatePointOnFigure(IFigure oFigure, Point ptLogical)
        {
            return Factory.CreatePointOnFigure(this, oFigure, ptLogical);
        }

        /// <summary>
        /// Finds the point at the physical position; true when it is a free point.
        /// </summary>
        public bool GetPossiblePointAtCoordinates(Point ptPhysical, out PointBase oPoint)
        {
            oPoint = Figures.OfType<PointBase>().LastOrDefault(
                p => CoordinateSystem.ToPhysical(p.Coordinates).Distance(ptPhysical) <= HIT_TOLERANCE);
            return oPoint is FreePoint;
        }

        /// <summary>
        /// Finds the line (or segment) that passes the physical position.
        /// </summary>
        public LineBase GetPossibleLinearFigureAtCoordinates(Point ptPhysical)
        {
            return Figures.OfType<LineBase>().LastOrDefault(l => DistanceToLine(l, ptPhysical) <= HIT_TOLERANCE);
        }

        /// <summary>
        /// Finds the polygon that contains the physical position.
        /// </summary>
        public PolygonBase GetPossiblePolygonAtCoordinates(Point ptPhysical)
        {
            return Figures.OfType<PolygonBase>().LastOrDefault(p => Contains(p, ptPhysical));
        }

        public void RemoveAllDependencyHighlights()
        {
            foreach (FigureBase oFigure in Figures.OfType<FigureBase>())
            {
                oFigure.DisplayPointCatcherState(false);
            }
        }

        private void OnFigureAdded(IFigure oFigure)
        {
            if (oFigure.Dependencies != null)
            {
                foreach (IFigure oDependency in oFigure.Dependencies)
                {
                    if (oDependency != null && oDependency.Dependents != null && !oDependency.Dependents.Contains(oFigure))
                    {
                        oDependency.Dependents.Add(oFigure);
                    }
                }
            }
            FigureBase oFigureBase = oFigure as FigureBase;
            if (oFigureBase != null)
            {
                oFigureBase.Drawing = this;
                if (oFigureBase.VisualShape != null && Canvas != null && !Canvas.Children.Contains(oFigureBase.VisualShape))
                {
                    Canvas.Children.Add(oFigureBase.VisualShape);
                }
                oFigureBase.UpdateVisual();
            }
        }

        private void OnFigureRemoved(IFigure oFigure)
        {
            FigureBase oFigureBase = oFigure as FigureBase;
            if (oFigureBase != null)
            {
                oFigureBase.Delete();
            }
        }

        private double DistanceToLine(LineBase oLine, Point ptPhysical)
        {
            Point ptP1 = CoordinateSystem.ToPhysical(oLine.Coordinates.P1);
            Point ptP2 = CoordinateSystem.ToPhysical(oLine.Coordinates.P2);
            Point ptDirection = ptP2.Minus(ptP1);
            double dLengthSquared = ptDirection.X * ptDirection.X + ptDirection.Y * ptDirection.Y;
            if (dLengthSquared == 0)
            {
                return ptP1.Distance(ptPhysical);
            }
            double dParameter = ((ptPhysical.X - ptP1.X) * ptDirection.X + (ptPhysical.Y - ptP1.Y) * ptDirection.Y) / dLengthSquared;
            if (oLine is Segment)
            {
                dParameter = System.Math.Max(0, System.Math.Min(1, dParameter));
            }
            else if (oLine is Ray)
            {
                dParameter = System.Math.Max(0, dParameter);
            }
            return ptP1.Plus(ptDirection.Scale(dParameter)).Distance(ptPhysical);
        }

        private bool Contains(PolygonBase oPolygon, Point ptPhysical)
        {
            List<Point> aVertices = oPolygon.Vertices.Select(CoordinateSystem.ToPhysical).ToList();
            bool bInside = false;
            for (int i = 0, j = aVertices.Count - 1; i < aVertices.Count; j = i++)
            {
                if ((aVertices[i].Y > ptPhysical.Y) != (aVertices[j].Y > ptPhysical.Y)
                    && ptPhysical.X < (aVertices[j].X - aVertices[i].X) * (ptPhysical.Y - aVertices[i].Y) / (aVertices[j].Y - aVertices[i].Y) + aVertices[i].X)
                {
                    bInside = !bInside;
                }
            }
            return bInside;
        }
    }

    /// <summary>
    /// Converts between logical (drawing) and physical (canvas) coordinates: one logical unit is
    /// UnitLength physical units, the logical origin lies at the physical point Origin, and the
    /// logical y axis points up.
    /// </summary>
    public class CoordinateSystem
    {
        public CoordinateSystem()
        {
            UnitLength = 20;
        }

        public double UnitLength { get; set; }

        public Point Origin { get; set; }

        public Point ToPhysical(Point ptLogical)
        {
            return new Point(Origin.X + ptLogical.X * UnitLength, Origin.Y - ptLogical.Y * UnitLength);
        }

        public Point ToLogical(Point ptPhysical)
        {
            return new Point((ptPhysical.X - Origin.X) / UnitLength, (Origin.Y - ptPhysical.Y) / UnitLength);
        }
    }
}
