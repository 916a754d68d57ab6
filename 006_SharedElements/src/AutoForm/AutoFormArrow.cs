/*
 * Draws a straight line with an optional arrowhead at each end. The constructor binds both head
 * types to the transfer object, and a change to either one triggers UpdateShape. InitializeShape
 * builds a Path whose single open figure holds one line segment, and binds the Path's stroke and
 * fill to this element. UpdatePosition turns the absolute StartPoint and EndPoint into a bounding
 * box plus relative points, moves the line figure to them, and then rebuilds the geometry.
 * UpdatePosition needs the line figure and segment that InitializeShape creates, so
 * InitializeShape must have run first.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

using TransferFormat.AutoForm;

namespace SharedElements.AutoForm
{
    /// <summary>
    /// Represents a line with an arrow-head at one or both ends
    /// </summary>
    public class AutoFormArrow : AutoFormLineBase
    {
        /// <summary>
        /// Created in InitializeShape and kept so that UpdatePosition can move the line in place;
        /// the same figure is put into every geometry that UpdateShape builds.
        /// </summary>
        private LineSegment m_oLineSegment;
        private PathFigure m_oLineFigure;

        /// <summary>
        /// Creates a new instance of an AutoFormArrow
        /// </summary>
        /// <param name="oAutoFormContainer">A reference to the canvas this object belongs to</param>
        /// <param name="oTransferObject">A reference to an AutoFormArrow object</param>
        public AutoFormArrow(AutoFormContainer oAutoFormContainer, TransferAutoFormArrow oTransferObject)
            : base(oAutoFormContainer, oTransferObject)
        {
            // The custom properties are registered without two-way metadata, so these bindings
            // default to OneWay: values flow from the transfer object into the arrow, not back.
            var oBindingStartingArrow = new Binding("StartHeadType");
            oBindingStartingArrow.Source = oTransferObject;
            this.SetBinding(StartHeadTypeProperty, oBindingStartingArrow);

            var oBindingEndingArrow = new Binding("EndHeadType");
            oBindingEndingArrow.Source = oTransferObject;
            this.SetBinding(EndHeadTypeProperty, oBindingEndingArrow);
        }

        #region Public Properties
        public ArrowHeadType StartHeadType
        {
            get { return (ArrowHeadType)GetValue(StartHeadTypeProperty); }
            set { SetValue(StartHeadTypeProperty, value); }
        }

        /// <summary>
        /// In a static field initializer the current method is the static constructor, so the owner
        /// type resolves to AutoFormArrow. The default is None, which draws no head at that end.
        /// </summary>
        public static readonly DependencyProperty StartHeadTypeProperty =
            DependencyProperty.Register("StartHeadType", typeof(ArrowHeadType), MethodInfo.GetCurrentMethod().DeclaringType, new FrameworkPropertyMetadata(ArrowHeadType.None, StartHeadTypeChanged));

        /// <summary>
        /// This callback is registered only on this type's property, so the sender is an
        /// AutoFormArrow.
        /// </summary>
        private static void StartHeadTypeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as AutoFormArrow).UpdateShape();
        }

        public ArrowHeadType EndHeadType
        {
            get { return (ArrowHeadType)GetValue(EndHeadTypeProperty); }
            set { SetValue(EndHeadTypeProperty, value); }
        }

        public static readonly DependencyProperty EndHeadTypeProperty =
            DependencyProperty.Register("EndHeadType", typeof(ArrowHeadType), MethodInfo.GetCurrentMethod().DeclaringType, new FrameworkPropertyMetadata(ArrowHeadType.None, EndHeadTypeChanged));

        private static void EndHeadTypeChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as AutoFormArrow).UpdateShape();
        }
        #endregion

        /// <summary>
        /// Creates the segment before the figure and the figure before the Path, so the fields
        /// exist for later position updates; the returned shape is always a Path, which UpdateShape
        /// relies on when it casts.
        /// </summary>
        protected override Shape InitializeShape()
        {
            m_oLineSegment = new LineSegment();
            m_oLineFigure = new PathFigure()
            {
                IsClosed = false,
                IsFilled = true,
                Segments = new PathSegmentCollection()
				{
					m_oLineSegment
				}
            };

            var oShape = new Path()
            {
                Data = new PathGeometry()
                {
                    Figures = new PathFigureCollection()
					{
						m_oLineFigure
					}
                }
            };

            var oBindingStrokeDashArray = new Binding("StrokeDashArray");
            oBindingStrokeDashArray.Source = this;
            oShape.SetBinding(Shape.StrokeDashArrayProperty, oBindingStrokeDashArray);

            var oBindingFill = new Binding("Fill");
            oBindingFill.Source = this;
            oShape.SetBinding(Shape.FillProperty, oBindingFill);

            var oBindingStroke = new Binding("Stroke");
            oBindingStroke.Source = this;
            oShape.SetBinding(Shape.StrokeProperty, oBindingStroke);

            var oBindingStrokeThickness = new Binding("StrokeThickness");
            oBindingStrokeThickness.Source = this;
            oShape.SetBinding(Shape.StrokeThicknessProperty, oBindingStrokeThickness);
            return oShape;
        }

        public override void UpdateShape()
        {
            // Skipped while the element is initializing, so property callbacks fired during setup
            // do not rebuild the geometry.
            if (!this.IsInitializing)
            {
                base.UpdateShape();

                AutoFormArrowHead oStartArrowHead = null;
                AutoFormArrowHead oEndArrowHead = null;

                // Each head receives its own end first and the opposite end second, so one head
                // class serves both ends. Default heads use 6 and 10, Filled heads use 8 and 10,
                // and any other value leaves the head null, which adds no figure.
                switch (this.StartHeadType)
                {
                    case ArrowHeadType.Default:
                        oStartArrowHead = new AutoFormDefaultArrowHead(this.RelativeStartPoint, this.RelativeEndPoint, 6d, 10d);
                        break;
                    case ArrowHeadType.Filled:
                        oStartArrowHead = new AutoFormFilledArrowHead(this.RelativeStartPoint, this.RelativeEndPoint, 8d, 10d);
                        break;
                }

                switch (this.EndHeadType)
                {
                    case ArrowHeadType.Default:
                        oEndArrowHead = new AutoFormDefaultArrowHead(this.RelativeEndPoint, this.RelativeStartPoint, 6d, 10d);
                        break;
                    case ArrowHeadType.Filled:
                        oEndArrowHead = new AutoFormFilledArrowHead(this.RelativeEndPoint, this.RelativeStartPoint, 8d, 10d);
                        break;
                }

                // A new collection and a new geometry are built on each call; the head figures
                // come first and the reused line figure is added last.
                var oPathFigureCollection = new PathFigureCollection();
                if (oStartArrowHead != null)
                    oPathFigureCollection.Add(oStartArrowHead.PathFigure);
                if (oEndArrowHead != null)
                    oPathFigureCollection.Add(oEndArrowHead.PathFigure);
                oPathFigureCollection.Add(m_oLineFigure);

                (this.Shape as Path).Data = new PathGeometry() { Figures = oPathFigureCollection };
            }
        }

        internal override void UpdatePosition()
        {
            // Example: Start (50,10) and End (20,40) give X=20, Y=10 and a size of 30 by 30, so
            // the relative start is (30,0) and the relative end is (0,30).
            X = StartPoint.X < EndPoint.X ? StartPoint.X : EndPoint.X;
            Y = StartPoint.Y < EndPoint.Y ? StartPoint.Y : EndPoint.Y;
            Width = Math.Abs(StartPoint.X - EndPoint.X);
            Height = Math.Abs(StartPoint.Y - EndPoint.Y);

            RelativeStartPoint = new Point(StartPoint.X - X, StartPoint.Y - Y);
            RelativeEndPoint = new Point(EndPoint.X - X, EndPoint.Y - Y);

            m_oLineFigure.StartPoint = RelativeStartPoint;

            m_oLineSegment.Point = RelativeEndPoint;

            // Rebuilds the heads, because they depend on the new relative points.
            UpdateShape();
        }
    }
}
