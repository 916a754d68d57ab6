/*
 * Draws a horizontal bar as a rectangle whose left edge is bound to the diagram origin's X. Its
 * width and render transform are computed from the point's PhysicalX together with that origin, it
 * is filled with the data row's colour, and the inherited coral dot marks the point. All geometry
 * is set up as bindings, so the bar follows changes of both the point and the origin without
 * further code.
 */
using System;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Controls;
using SharedElements.Converter;
using System.Windows.Data;
using TransferFormat.ContentType;
using SharedElements.Diagram;
using System.Windows.Media.Effects;

namespace SharedElements.Diagram {
    public class DiagramHorizontalBar : DiagramBarBase {        
        #region Construction and Destruction
        public DiagramHorizontalBar(DiagramControl oDiagram, DiagramDataRow oDataRow, DiagramDataPoint oDataPoint) 
            : base (oDiagram, oDataRow, oDataPoint) {
        }
        #endregion

        #region Methods
        /// <summary>
        /// DataRow is already set when the base constructor calls this, so the fill binding has its
        /// source. MinWidth keeps the bar at least 2 units wide even when the computed width is
        /// smaller.
        /// </summary>
        protected override Shape CreateFigureShape() {
            Rectangle oFigure = new Rectangle() {                
                Height = BARSIZE,
                MinWidth = 2,
                SnapsToDevicePixels = true
            };
            Binding oDataRowColorBinding = new Binding("DataRowColor");
            oDataRowColorBinding.Source = DataRow;
            oDataRowColorBinding.Mode = BindingMode.OneWay;
            oFigure.SetBinding(Rectangle.FillProperty, oDataRowColorBinding);            
            return oFigure;
        }

        protected override void SetPositionBindings(DiagramDataPoint oDiagramDataPoint) {
            // The base constructor first calls this from the DataPoint property callback, while
            // Shape is still null. That call is skipped entirely, including the base bindings, and
            // the later call, made once the shape exists, does all the work.
            if (Shape != null) {
                base.SetPositionBindings(oDiagramDataPoint);
                Binding oY = new Binding("PhysicalY");
                oY.Source = this;
                oY.Mode = BindingMode.OneWay;
                oY.Converter = new CenterConverter();
                // The bar's height is passed as the converter parameter, the same way the dot
                // passes its own size.
                oY.ConverterParameter = Shape.Height;
                Shape.SetBinding(Canvas.BottomProperty, oY);
                // One Origin.X binding serves Canvas.Left and both multi-bindings, in which it
                // always comes second, after PhysicalX.
                Binding oX_Origin = new Binding("Origin.X");
                oX_Origin.Source = Diagram.TransferDiagram;
                oX_Origin.Mode = BindingMode.OneWay;
                Shape.SetBinding(Canvas.LeftProperty, oX_Origin);
                Binding oX_Physical = new Binding("PhysicalX");
                oX_Physical.Source = this;
                oX_Physical.Mode = BindingMode.OneWay;
                MultiBinding oWidthBinding = new MultiBinding();
                oWidthBinding.Bindings.Add(oX_Physical);
                oWidthBinding.Bindings.Add(oX_Origin);                                
                oWidthBinding.Converter = new SubstractMultiConverter();                                
                oWidthBinding.ConverterParameter = true;
                Shape.SetBinding(Shape.WidthProperty, oWidthBinding);
                MultiBinding oTransformXBinding = new MultiBinding();
                oTransformXBinding.Bindings.Add(oX_Physical);
                oTransformXBinding.Bindings.Add(oX_Origin);                                
                oTransformXBinding.Converter = new NegateRectangleWidthConverter();
                Shape.SetBinding(Shape.RenderTransformProperty, oTransformXBinding);
            }
        }
        #endregion
    }
}
