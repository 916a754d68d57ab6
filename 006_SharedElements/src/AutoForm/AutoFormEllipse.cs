/*
 * Draws an ellipse area as a WPF Path whose EllipseGeometry fills the box spanned by the TopLeft
 * and BottomRight corners. UpdatePosition turns those corners into an X/Y origin and a positive
 * Width and Height, then calls UpdateSize. UpdateSize derives the radii and the center in the
 * element's own coordinates. InitializeShape and UpdateShape read those derived fields to build
 * the geometry, so UpdateSize must have run first or the ellipse has zero size. Fill, stroke and
 * dash settings reach the shape through bindings to this object instead of being copied.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using TransferFormat.AutoForm;
using System;
using System.Windows.Data;


namespace SharedElements.AutoForm
{
    public class AutoFormEllipse : AutoFormAreaBase
    {
        /// <summary>
        /// Center in coordinates relative to the element's own top-left, which UpdateSize fixes at
        /// 0/0. It is only written by UpdateSize.
        /// </summary>
        private Point m_oCenter;

        /// <summary>
        /// Half of Width and half of Height, set together with the center by UpdateSize.
        /// </summary>
        private double m_dRadiusX;

        private double m_dRadiusY;

        public AutoFormEllipse(AutoFormContainer oAutoFormContainer, TransferAutoFormEllipse oTransferObject)
            : base(oAutoFormContainer, oTransferObject)
        {
        }
        #region public-methods

        /// <summary>
        /// The geometry uses whatever center and radii UpdateSize last stored. Before the first
        /// UpdateSize they are still their defaults of zero.
        /// </summary>
        protected override Shape InitializeShape()
        {
            Shape oShape = new Path()
            {
                Data = new EllipseGeometry()
                {
                    Center = m_oCenter,
                    RadiusX = m_dRadiusX,
                    RadiusY = m_dRadiusY
                }
            };

            // Each binding uses this object as Source, so later changes to its Fill, Stroke,
            // StrokeThickness or StrokeDashArray update the Path without rebuilding it.
            Binding oBinding = new Binding("StrokeDashArray");
            oBinding.Source = this;
            oShape.SetBinding(Shape.StrokeDashArrayProperty, oBinding);

            oBinding = new Binding("Fill");
            oBinding.Source = this;
            oShape.SetBinding(Shape.FillProperty, oBinding);

            oBinding = new Binding("Stroke");
            oBinding.Source = this;
            oShape.SetBinding(Shape.StrokeProperty, oBinding);

            oBinding = new Binding("StrokeThickness");
            oBinding.Source = this;
            oShape.SetBinding(Shape.StrokeThicknessProperty, oBinding);

            return oShape;
        }

        internal override void UpdatePosition()
        {
            // Taking the smaller coordinate allows the corners to be given in either order. For
            // example, TopLeft (50,10) and BottomRight (20,40) give X=20, Y=10, Width=30,
            // Height=30.
            X = TopLeft.X < BottomRight.X ? TopLeft.X : BottomRight.X;
            Y = TopLeft.Y < BottomRight.Y ? TopLeft.Y : BottomRight.Y;

            Width = Math.Abs(TopLeft.X - BottomRight.X);
            Height = Math.Abs(TopLeft.Y - BottomRight.Y);

            // UpdateSize must follow so that the radii and center match the new Width and Height.
            UpdateSize();
        }

        internal override void UpdateSize()
        {
            // relativer Punkt ist immer 0/0
            RelativeTopLeft = new Point(0, 0);
            // relativer Punkt ist immer so gross wie die Ellipse selber
            RelativeBottomRight = new Point(Width, Height);

            // For example, Width 30 and Height 20 give radii 15 and 10 and a center of (15,10).
            m_dRadiusX = Width / 2;
            m_dRadiusY = Height / 2;

            m_oCenter = new Point(RelativeTopLeft.X + m_dRadiusX, RelativeTopLeft.Y + m_dRadiusY);

            // The base call comes last so that it already sees the new relative corners and radii.
            base.UpdateSize();
        }

        public override void UpdateShape()
        {
            // While initializing, no geometry is rebuilt. The cast to Path relies on
            // InitializeShape having created a Path.
            if (!IsInitializing)
            {
                base.UpdateShape();

                (Shape as Path).Data = new EllipseGeometry()
                {
                    Center = m_oCenter,
                    RadiusX = m_dRadiusX,
                    RadiusY = m_dRadiusY
                };
            }

        }
        #endregion
    }
}
