/*
 * Draws one data point as a vertical rectangle whose fill, position and size are all set through
 * bindings, so the bar follows changes to the row colour, its own physical coordinates and the
 * diagram origin. CreateFigureShape builds the rectangle and binds its fill to the data row's
 * colour. SetPositionBindings, which needs that shape to exist, centres the bar on PhysicalX, puts
 * its bottom at the origin's Y, sizes its height from the gap between PhysicalY and the origin's
 * Y, and sets a render transform computed from those same two values.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using TransferFormat.ContentType;
using SharedElements.Converter;
using System.Windows.Data;

namespace SharedElements.Diagram
{
    /// <summary>
    /// a vertical bar in a diagram
    /// </summary>
    public class DiagramVerticalBar : DiagramBarBase
    {
        public DiagramVerticalBar(DiagramControl oDiagram, DiagramDataRow oDataRow, DiagramDataPoint oDataPoint)
            : base(oDiagram, oDataRow, oDataPoint)
        {
        }

        #region Methods
        protected override Shape CreateFigureShape()
        {
            var shape = new Rectangle();
            shape.Width = BARSIZE;
            // A bar whose value sits at the origin still shows as a thin line instead of
            // vanishing.
            shape.MinHeight = 1.5;
            // Aligns edges to device pixels so thin bars are not blurred by antialiasing.
            shape.SnapsToDevicePixels = true;

            var binding = new Binding("DataRowColor");
            // The colour comes from the data row, not the point, so every bar of one row shares
            // it.
            binding.Source = this.DataRow;
            binding.Mode = BindingMode.OneWay;

            shape.SetBinding(Rectangle.FillProperty, binding);
            return shape;
        }
        #endregion

        #region Methods - Setters
        protected override void SetPositionBindings(DiagramDataPoint oDiagramDataPoint)
        {
            // Without a shape there is nothing to bind, so the base bindings are skipped as well.
            if (this.Shape != null)
            {
                base.SetPositionBindings(oDiagramDataPoint);

                #region X
                var binding1 = new Binding("PhysicalX");
                binding1.Source = this;
                binding1.Mode = BindingMode.OneWay;
                binding1.Converter = new CenterConverter();
                // Width is a double, so CenterConverter subtracts half of it: PhysicalX 100 with
                // width 10 gives Left 95.
                binding1.ConverterParameter = this.Shape.Width;

                this.Shape.SetBinding(Canvas.LeftProperty, binding1);
                #endregion

                #region Y all the others
                // use value of origin's Y as base y
                var binding2 = new Binding("Origin.Y");
                binding2.Source = this.Diagram.TransferDiagram;
                binding2.Mode = BindingMode.OneWay;

                // The bar's bottom edge is placed at the origin's Y.
                this.Shape.SetBinding(Canvas.BottomProperty, binding2);
                #endregion

                #region bar.Height = Physical(bar.LogicalY) - Physical(Origin.LogicalY)
                var bindingY = new Binding("PhysicalY");
                bindingY.Source = this;
                bindingY.Mode = BindingMode.OneWay;

                var multiBindingHeight = new MultiBinding();
                // PhysicalY comes first and the origin's Y second, matching the order of the
                // subtraction in the region title.
                multiBindingHeight.Bindings.Add(bindingY);
                // subtract the physical y of the origin
                multiBindingHeight.Bindings.Add(binding2);

                multiBindingHeight.Converter = new SubstractMultiConverter();
                multiBindingHeight.ConverterParameter = true;

                this.Shape.SetBinding(Rectangle.HeightProperty, multiBindingHeight);
                #endregion

                #region Transform negative bar
                var multiBindingNegativeBar = new MultiBinding();
                multiBindingNegativeBar.Bindings.Add(bindingY);
                multiBindingNegativeBar.Bindings.Add(binding2);

                // It takes the same inputs as the height, so the transform is recomputed whenever
                // the bar's Y or the origin's Y changes.
                multiBindingNegativeBar.Converter = new NegateRectangleHeightConverter();

                this.Shape.SetBinding(Rectangle.RenderTransformProperty, multiBindingNegativeBar);
                #endregion
            }
        }
        #endregion
    }
}
