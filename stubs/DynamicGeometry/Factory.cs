// Stand-in for the DynamicGeometry library (interactive geometry engine and renderer): creates
// figures on their dependencies. A created figure joins its parents' dependents when it is
// added to the drawing.
using System.Collections.Generic;
using System.Windows;

namespace DynamicGeometry
{
    public static class Factory
    {
        public static FreePoint CreateFreePoint(Drawing oDrawing, Point ptLogical)
        {
            FreePoint oPoint = Create<FreePoint>(oDrawing, null);
            oPoint.Coordinates = ptLogical;
            return oPoint;
        }

        public static MidPoint CreateMidPoint(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<MidPoint>(oDrawing, aDependencies);
        }

        public static SymmPoint CreateSymmPoint(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<SymmPoint>(oDrawing, aDependencies);
        }

        public static ReflectedPoint CreateReflectedPoint(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<ReflectedPoint>(oDrawing, aDependencies);
        }

        public static IntersectionPoint CreateIntersectionPoint(Drawing oDrawing, IFigure oFirst, IFigure oSecond, Point ptLogical)
        {
            IntersectionPoint oPoint = Create<IntersectionPoint>(oDrawing, new FigureList { oFirst, oSecond });
            oPoint.Coordinates = ptLogical;
            return oPoint;
        }

        public static PointOnFigure CreatePointOnFigure(Drawing oDrawing, IFigure oFigure, Point ptLogical)
        {
            PointOnFigure oPoint = Create<PointOnFigure>(oDrawing, new FigureList { oFigure });
            oPoint.Coordinates = ptLogical;
            return oPoint;
        }

        public static Segment CreateSegment(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<Segment>(oDrawing, aDependencies);
        }

        public static Ray CreateRay(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<Ray>(oDrawing, aDependencies);
        }

        public static LineTwoPoints CreateLineTwoPoints(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<LineTwoPoints>(oDrawing, aDependencies);
        }

        public static PerpendicularLine CreatePerpendicularLine(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<PerpendicularLine>(oDrawing, aDependencies);
        }

        public static ParallelLine CreateParallelLine(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<ParallelLine>(oDrawing, aDependencies);
        }

        public static Circle CreateCircle(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<Circle>(oDrawing, aDependencies);
        }

        public static CircleByRadius CreateCircleByRadius(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<CircleByRadius>(oDrawing, aDependencies);
        }

        public static Arc CreateCircleArc(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<Arc>(oDrawing, aDependencies);
        }

        public static Polygon CreatePolygon(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<Polygon>(oDrawing, aDependencies);
        }

        public static AngleArc CreateAngleArc(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<AngleArc>(oDrawing, aDependencies);
        }

        public static AngleMeasurement CreateAngleMeasurement(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<AngleMeasurement>(oDrawing, aDependencies);
        }

        public static AreaMeasurement CreateAreaMeasurement(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<AreaMeasurement>(oDrawing, aDependencies);
        }

        public static CoordinatesMeasurement CreateCoordinatesMeasurement(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<CoordinatesMeasurement>(oDrawing, aDependencies);
        }

        public static DistanceMeasurement CreateDistanceMeasurement(Drawing oDrawing, IEnumerable<IFigure> aDependencies)
        {
            return Create<DistanceMeasurement>(oDrawing, aDependencies);
        }

        private static T Create<T>(Drawing oDrawing, IEnumerable<IFigure> aDependencies) where T : FigureBase, new()
        {
            T oFigure = new T();
            oFigure.Drawing = oDrawing;
            oFigure.Dependencies = aDependencies == null ? new FigureList() : new FigureList(aDependencies);
            return oFigure;
        }
    }
}
