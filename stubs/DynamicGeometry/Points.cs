// Stand-in for the DynamicGeometry library (interactive geometry engine and renderer): points.
// Dependent points compute their coordinates from their parents when read.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace DynamicGeometry
{
    /// <summary>
    /// A point; its coordinates are logical (drawing) coordinates.
    /// </summary>
    public abstract class PointBase : FigureBase
    {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            "Color", typeof(Brush), typeof(PointBase), new PropertyMetadata(Brushes.Black));

        public static readonly DependencyProperty CoordinatesProperty = DependencyProperty.Register(
            "Coordinates", typeof(Point), typeof(PointBase), new PropertyMetadata(new Point(), OnCoordinatesChanged));

        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(
            "Label", typeof(string), typeof(PointBase), new PropertyMetadata(null));

        private readonly Ellipse m_oShape = new Ellipse { Width = 6, Height = 6, Stroke = Brushes.Black, Fill = Brushes.White };

        /// <summary>
        /// The point's coordinates; a dependent point computes them from its parents.
        /// </summary>
        public Point Coordinates
        {
            get { return ComputeCoordinates(); }
            set { SetValue(CoordinatesProperty, value); }
        }

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        /// <summary>
        /// Control that shows the label instead of the default one, or null.
        /// </summary>
        public FrameworkElement LabelDisplayControl { get; set; }

        public Shape Shape
        {
            get { return m_oShape; }
        }

        internal override Shape VisualShape
        {
            get { return m_oShape; }
        }

        protected Point StoredCoordinates
        {
            get { return (Point)GetValue(CoordinatesProperty); }
        }

        protected virtual Point ComputeCoordinates()
        {
            return StoredCoordinates;
        }

        internal override void UpdateVisual()
        {
            base.UpdateVisual();
            Point ptPhysical = ToPhysical(Coordinates);
            Canvas.SetLeft(m_oShape, ptPhysical.X - m_oShape.Width / 2);
            Canvas.SetTop(m_oShape, ptPhysical.Y - m_oShape.Height / 2);
        }

        private static void OnCoordinatesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PointBase)d).UpdateVisual();
        }
    }

    /// <summary>
    /// A point that is placed freely.
    /// </summary>
    public class FreePoint : PointBase
    {
    }

    /// <summary>
    /// The midpoint of two points (or of a line's two defining points).
    /// </summary>
    public class MidPoint : PointBase
    {
        protected override Point ComputeCoordinates()
        {
            PointBase oFirst = DependencyAt<PointBase>(0);
            PointBase oSecond = DependencyAt<PointBase>(1);
            if (oFirst != null && oSecond != null)
            {
                return oFirst.Coordinates.Plus(oSecond.Coordinates).Scale(0.5);
            }
            LineBase oLine = FirstDependency<LineBase>();
            if (oLine != null)
            {
                return oLine.Coordinates.P1.Plus(oLine.Coordinates.P2).Scale(0.5);
            }
            return StoredCoordinates;
        }
    }

    /// <summary>
    /// The point symmetric to the first dependency about the second (the centre).
    /// </summary>
    public class SymmPoint : PointBase
    {
        protected override Point ComputeCoordinates()
        {
            PointBase oPoint = DependencyAt<PointBase>(0);
            PointBase oCenter = DependencyAt<PointBase>(1);
            if (oPoint != null && oCenter != null)
            {
                return Math.GetSymmetricPoint(oPoint.Coordinates, oCenter.Coordinates);
            }
            return StoredCoordinates;
        }
    }

    /// <summary>
    /// A point reflected on a line.
    /// </summary>
    public class ReflectedPoint : PointBase
    {
        protected override Point ComputeCoordinates()
        {
            PointBase oPoint = FirstDependency<PointBase>();
            LineBase oLine = FirstDependency<LineBase>();
            if (oPoint != null && oLine != null)
            {
                Point ptFoot = Math.ProjectOnLine(oPoint.Coordinates, oLine.Coordinates);
                return Math.GetSymmetricPoint(oPoint.Coordinates, ptFoot);
            }
            return StoredCoordinates;
        }
    }

    /// <summary>
    /// The intersection of two figures; computed for two lines, otherwise kept as placed.
    /// </summary>
    public class IntersectionPoint : PointBase
    {
        protected override Point ComputeCoordinates()
        {
            LineBase oFirst = DependencyAt<LineBase>(0);
            LineBase oSecond = DependencyAt<LineBase>(1);
            if (oFirst != null && oSecond != null)
            {
                Point? ptIntersection = Math.IntersectLines(oFirst.Coordinates, oSecond.Coordinates);
                if (ptIntersection.HasValue)
                {
                    return ptIntersection.Value;
                }
            }
            return StoredCoordinates;
        }
    }

    /// <summary>
    /// A point bound to a line or circle: its placed coordinates are projected onto the figure.
    /// </summary>
    public class PointOnFigure : PointBase
    {
        public PointOnFigure()
        {
            HandleCoordinatesChanged = true;
        }

        /// <summary>
        /// While false, coordinates are read as placed, without projecting them onto the figure.
        /// </summary>
        public bool HandleCoordinatesChanged { get; set; }

        public void MoveTo(Point ptLogical)
        {
            Coordinates = ptLogical;
        }

        /// <summary>
        /// Moves are not accumulated by this stand-in, so there is no offset to reset.
        /// </summary>
        public void ResetLastMoveOffset()
        {
        }

        protected override Point ComputeCoordinates()
        {
            if (!HandleCoordinatesChanged)
            {
                return StoredCoordinates;
            }
            LineBase oLine = DependencyAt<LineBase>(0);
            if (oLine != null)
            {
                return Math.ProjectOnLine(StoredCoordinates, oLine.Coordinates);
            }
            CircleBase oCircle = DependencyAt<CircleBase>(0);
            if (oCircle != null)
            {
                Point ptDirection = StoredCoordinates.Minus(oCircle.Center);
                if (ptDirection.Length() > 0)
                {
                    return Math.PointInDirection(oCircle.Center, ptDirection, oCircle.Radius);
                }
            }
            return StoredCoordinates;
        }
    }
}
