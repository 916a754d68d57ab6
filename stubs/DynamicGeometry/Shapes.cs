// Stand-in for the DynamicGeometry library (interactive geometry engine and renderer): polygons,
// angle arcs and the labels that show measurements. Measured values are not computed.
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace DynamicGeometry
{
    public abstract class PolygonBase : FigureBase
    {
        public static readonly DependencyProperty FillColorProperty = DependencyProperty.Register(
            "FillColor", typeof(Brush), typeof(PolygonBase), new PropertyMetadata(null));

        /// <summary>
        /// Vertices in logical coordinates: the dependency points, or the first point of
        /// dependency lines.
        /// </summary>
        internal List<Point> Vertices
        {
            get
            {
                List<Point> aVertices = new List<Point>();
                if (Dependencies != null)
                {
                    foreach (IFigure oFigure in Dependencies)
                    {
                        if (oFigure is PointBase)
                        {
                            aVertices.Add(((PointBase)oFigure).Coordinates);
                        }
                        else if (oFigure is LineBase)
                        {
                            aVertices.Add(((LineBase)oFigure).Coordinates.P1);
                        }
                    }
                }
                return aVertices;
            }
        }

        public override Rect GetBoundingRect()
        {
            Rect oBounds = Rect.Empty;
            foreach (Point ptVertex in Vertices)
            {
                oBounds.Union(ToPhysical(ptVertex));
            }
            return oBounds;
        }
    }

    public class Polygon : PolygonBase
    {
    }

    /// <summary>
    /// Mark of the angle at the vertex (dependency 1) between dependencies 0 and 2.
    /// </summary>
    public class AngleArc : FigureBase
    {
        private const double RADIUS = 20;

        public static readonly DependencyProperty FillColorProperty = DependencyProperty.Register(
            "FillColor", typeof(Brush), typeof(AngleArc), new PropertyMetadata(null));

        public override Rect GetBoundingRect()
        {
            PointBase oVertex = DependencyAt<PointBase>(1);
            if (oVertex == null)
            {
                return Rect.Empty;
            }
            Point ptVertex = ToPhysical(oVertex.Coordinates);
            return new Rect(ptVertex.X - RADIUS, ptVertex.Y - RADIUS, 2 * RADIUS, 2 * RADIUS);
        }
    }

    /// <summary>
    /// A text shown beside the figures it belongs to.
    /// </summary>
    public abstract class LabelBase : FigureBase
    {
        /// <summary>
        /// Physical position of the label: at the first dependency point.
        /// </summary>
        protected virtual Point Position
        {
            get
            {
                PointBase oPoint = FirstDependency<PointBase>();
                return oPoint == null ? new Point() : ToPhysical(oPoint.Coordinates);
            }
        }

        public override Rect GetBoundingRect()
        {
            return new Rect(Position, new Size(0, 0));
        }
    }

    /// <summary>
    /// A label that shows a measured value, with its text style and its offset from the figures.
    /// </summary>
    public abstract class MeasurementBase : LabelBase
    {
        public static readonly DependencyProperty OffsetProperty = DependencyProperty.Register(
            "Offset", typeof(Point), typeof(MeasurementBase), new PropertyMetadata(new Point()));

        public static readonly DependencyProperty TextFontFamilyProperty = DependencyProperty.Register(
            "TextFontFamily", typeof(FontFamily), typeof(MeasurementBase), new PropertyMetadata(null));

        public static readonly DependencyProperty TextFontSizeProperty = DependencyProperty.Register(
            "TextFontSize", typeof(double), typeof(MeasurementBase), new PropertyMetadata(12.0));

        public static readonly DependencyProperty TextBoldProperty = DependencyProperty.Register(
            "TextBold", typeof(FontWeight), typeof(MeasurementBase), new PropertyMetadata(FontWeights.Normal));

        public static readonly DependencyProperty TextItalicProperty = DependencyProperty.Register(
            "TextItalic", typeof(FontStyle), typeof(MeasurementBase), new PropertyMetadata(FontStyles.Normal));

        public static readonly DependencyProperty TextUnderlineProperty = DependencyProperty.Register(
            "TextUnderline", typeof(TextDecorationCollection), typeof(MeasurementBase), new PropertyMetadata(null));

        public static readonly DependencyProperty TextColorProperty = DependencyProperty.Register(
            "TextColor", typeof(Brush), typeof(MeasurementBase), new PropertyMetadata(Brushes.Black));

        protected override Point Position
        {
            get
            {
                Point ptOffset = (Point)GetValue(OffsetProperty);
                return base.Position.Plus(ptOffset);
            }
        }
    }

    public class AngleMeasurement : MeasurementBase
    {
    }

    public class AreaMeasurement : MeasurementBase
    {
    }

    public class CoordinatesMeasurement : MeasurementBase
    {
    }

    public class DistanceMeasurement : MeasurementBase
    {
    }
}
