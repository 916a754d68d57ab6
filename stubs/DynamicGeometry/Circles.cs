// Stand-in for the DynamicGeometry library (interactive geometry engine and renderer): circles
// and arcs, computed from their dependency points when read.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DynamicGeometry
{
    public abstract class CircleBase : FigureBase
    {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            "Color", typeof(Brush), typeof(CircleBase), new PropertyMetadata(Brushes.Black));

        public static readonly DependencyProperty FillColorProperty = DependencyProperty.Register(
            "FillColor", typeof(Brush), typeof(CircleBase), new PropertyMetadata(Brushes.Transparent));

        public static readonly DependencyProperty LineWidthProperty = DependencyProperty.Register(
            "LineWidth", typeof(double), typeof(CircleBase), new PropertyMetadata(1.0));

        public static readonly DependencyProperty StrokeDashArrayProperty = DependencyProperty.Register(
            "StrokeDashArray", typeof(DoubleCollection), typeof(CircleBase), new PropertyMetadata(null));

        private readonly Ellipse m_oShape = new Ellipse { Stroke = Brushes.Black };

        public Brush Color
        {
            get { return (Brush)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        public Brush FillColor
        {
            get { return (Brush)GetValue(FillColorProperty); }
            set { SetValue(FillColorProperty, value); }
        }

        public Shape Shape
        {
            get { return m_oShape; }
        }

        public abstract Point Center { get; }

        public abstract double Radius { get; }

        /// <summary>
        /// The point on the circle at the parameter (0..1 runs once around from the x direction).
        /// </summary>
        public Point GetPointFromParameter(double dParameter)
        {
            double dAngle = dParameter * 2 * System.Math.PI;
            return new Point(Center.X + Radius * System.Math.Cos(dAngle), Center.Y + Radius * System.Math.Sin(dAngle));
        }

        public override Rect GetBoundingRect()
        {
            return new Rect(ToPhysical(new Point(Center.X - Radius, Center.Y + Radius)), ToPhysical(new Point(Center.X + Radius, Center.Y - Radius)));
        }

        internal override Shape VisualShape
        {
            get { return m_oShape; }
        }

        internal override void UpdateVisual()
        {
            base.UpdateVisual();
            Rect oBounds = GetBoundingRect();
            m_oShape.Width = oBounds.Width;
            m_oShape.Height = oBounds.Height;
            Canvas.SetLeft(m_oShape, oBounds.Left);
            Canvas.SetTop(m_oShape, oBounds.Top);
        }

        internal Point PointCoordinates(int iIndex)
        {
            PointBase oPoint = DependencyAt<PointBase>(iIndex);
            return oPoint == null ? new Point() : oPoint.Coordinates;
        }
    }

    /// <summary>
    /// Circle by its centre (dependency 0) and a point on it (dependency 1).
    /// </summary>
    public class Circle : CircleBase
    {
        public override Point Center
        {
            get { return PointCoordinates(0); }
        }

        public override double Radius
        {
            get { return PointCoordinates(0).Distance(PointCoordinates(1)); }
        }
    }

    /// <summary>
    /// Circle whose radius is the distance of dependencies 0 and 1, around the centre dependency 2.
    /// </summary>
    public class CircleByRadius : CircleBase
    {
        public override Point Center
        {
            get { return PointCoordinates(2); }
        }

        public override double Radius
        {
            get { return PointCoordinates(0).Distance(PointCoordinates(1)); }
        }
    }

    /// <summary>
    /// Arc around the centre (dependency 0) from the start point (1) to the end point (2).
    /// </summary>
    public class Arc : CircleBase
    {
        public override Point Center
        {
            get { return PointCoordinates(0); }
        }

        public Point StartPoint
        {
            get { return PointCoordinates(1); }
        }

        public Point EndPoint
        {
            get { return PointCoordinates(2); }
        }

        public override double Radius
        {
            get { return Center.Distance(StartPoint); }
        }

        public PointBase GetCenterPoint()
        {
            return DependencyAt<PointBase>(0);
        }

        public PointBase GetStartPoint()
        {
            return DependencyAt<PointBase>(1);
        }

        public PointBase GetEndPoint()
        {
            return DependencyAt<PointBase>(2);
        }
    }
}
