// Stand-in for the DynamicGeometry library (interactive geometry engine and renderer): lines.
// Each line computes its two defining points from its parents when read.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DynamicGeometry
{
    /// <summary>
    /// Two points that define a line, in logical coordinates.
    /// </summary>
    public struct PointPair
    {
        public PointPair(Point ptP1, Point ptP2)
        {
            P1 = ptP1;
            P2 = ptP2;
        }

        public Point P1;

        public Point P2;
    }

    /// <summary>
    /// A straight figure given by two points.
    /// </summary>
    public abstract class LineBase : FigureBase
    {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            "Color", typeof(Brush), typeof(LineBase), new PropertyMetadata(Brushes.Black));

        public static readonly DependencyProperty LineWidthProperty = DependencyProperty.Register(
            "LineWidth", typeof(double), typeof(LineBase), new PropertyMetadata(1.0));

        public static readonly DependencyProperty StrokeDashArrayProperty = DependencyProperty.Register(
            "StrokeDashArray", typeof(DoubleCollection), typeof(LineBase), new PropertyMetadata(null));

        private readonly System.Windows.Shapes.Line m_oShape = new System.Windows.Shapes.Line { Stroke = Brushes.Black };

        public Brush Color
        {
            get { return (Brush)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        /// <summary>
        /// The line's shape; X1/Y1 and X2/Y2 are the physical positions of its two points.
        /// </summary>
        public System.Windows.Shapes.Line Shape
        {
            get { return m_oShape; }
        }

        public FrameworkElement ScreenElement { get; set; }

        public Viewbox ParentViewbox { get; set; }

        public abstract PointPair Coordinates { get; }

        /// <summary>
        /// Coordinates of the dependency point at the index, or else of the line's point there.
        /// </summary>
        public Point Point(int iIndex)
        {
            PointBase oPoint = DependencyAt<PointBase>(iIndex);
            if (oPoint != null)
            {
                return oPoint.Coordinates;
            }
            return iIndex == 0 ? Coordinates.P1 : Coordinates.P2;
        }

        internal override Shape VisualShape
        {
            get { return m_oShape; }
        }

        internal override void UpdateVisual()
        {
            base.UpdateVisual();
            Point ptP1 = ToPhysical(Coordinates.P1);
            Point ptP2 = ToPhysical(Coordinates.P2);
            m_oShape.X1 = ptP1.X;
            m_oShape.Y1 = ptP1.Y;
            m_oShape.X2 = ptP2.X;
            m_oShape.Y2 = ptP2.Y;
        }
    }

    /// <summary>
    /// An infinite line.
    /// </summary>
    public abstract class Line : LineBase
    {
    }

    /// <summary>
    /// A line through its two dependency points.
    /// </summary>
    public class LineTwoPoints : Line
    {
        public override PointPair Coordinates
        {
            get
            {
                PointBase oFirst = DependencyAt<PointBase>(0);
                PointBase oSecond = DependencyAt<PointBase>(1);
                if (oFirst == null || oSecond == null)
                {
                    return new PointPair();
                }
                return new PointPair(oFirst.Coordinates, oSecond.Coordinates);
            }
        }
    }

    public class Segment : LineTwoPoints
    {
    }

    public class Ray : LineTwoPoints
    {
    }

    /// <summary>
    /// The line through a point parallel to a line.
    /// </summary>
    public class ParallelLine : Line
    {
        public override PointPair Coordinates
        {
            get
            {
                PointBase oPoint = FirstDependency<PointBase>();
                LineBase oLine = FirstDependency<LineBase>();
                if (oPoint == null || oLine == null)
                {
                    return new PointPair();
                }
                Point ptDirection = oLine.Coordinates.P2.Minus(oLine.Coordinates.P1);
                return new PointPair(oPoint.Coordinates, oPoint.Coordinates.Plus(ptDirection));
            }
        }
    }

    /// <summary>
    /// The line through a point perpendicular to a line.
    /// </summary>
    public class PerpendicularLine : Line
    {
        public override PointPair Coordinates
        {
            get
            {
                PointBase oPoint = FirstDependency<PointBase>();
                LineBase oLine = FirstDependency<LineBase>();
                if (oPoint == null || oLine == null)
                {
                    return new PointPair();
                }
                Point ptDirection = oLine.Coordinates.P2.Minus(oLine.Coordinates.P1);
                return new PointPair(oPoint.Coordinates, oPoint.Coordinates.Plus(new Point(-ptDirection.Y, ptDirection.X)));
            }
        }
    }
}
