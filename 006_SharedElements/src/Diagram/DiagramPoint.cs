/*
 * Draws one data point of a diagram as a 12 by 12 ellipse. Its fill is bound one-way to the
 * DataRowColor of the data row it belongs to. Its canvas position comes from this figure's
 * PhysicalX and PhysicalY, passed through CenterConverter with the shape's own width or height as
 * the parameter. Hovering the mouse shows a black drop shadow. Pressing and releasing the left
 * mouse button report the start and end of a move to the base class. Dispose detaches those mouse
 * handlers.
 */
using System;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using SharedElements.Converter;

using TransferFormat.ContentType;

namespace SharedElements.Diagram
{
    public class DiagramPoint : DiagramFigureBase
    {
        public DiagramPoint(  DiagramControl oDiagram, DiagramDataRow oDataRow, DiagramDataPoint oDataPoint):
            base(oDiagram, oDataRow, oDataPoint)
        {
        }

        protected override void OnIsMouseOverChanged(bool bIsMouseOver)
        {
            if(bIsMouseOver)
            {
                // A shadow depth of 0 with blur 10 gives an even black glow around the whole
                // ellipse instead of an offset shadow.
                System.Windows.Media.Effects.DropShadowEffect oShadow = new System.Windows.Media.Effects.DropShadowEffect();
                oShadow.BlurRadius = 10;
                oShadow.ShadowDepth = 0;
                oShadow.Color = System.Windows.Media.Colors.Black;

                this.Shape.Effect = oShadow;
            }
            else
            {
               this.Shape.Effect = null; 
            }
        }

        protected override Shape CreateFigureShape()
        {
            Ellipse oEllipse = new Ellipse();
            oEllipse.Width = 12;
            oEllipse.Height = 12;

            //Hintergrund bestimmen
            Binding oBackgroundBinding = new Binding("DataRowColor");
            oBackgroundBinding.Source = this.DataRow;
            oBackgroundBinding.Mode = BindingMode.OneWay;
            oEllipse.SetBinding(Ellipse.FillProperty, oBackgroundBinding);

            // The ellipse's left-button events are forwarded to the base move-start and move-end
            // notifications, which makes the point draggable.
            oEllipse.MouseLeftButtonDown += new MouseButtonEventHandler(oEllipse_MouseLeftButtonDown);
            oEllipse.MouseLeftButtonUp += new MouseButtonEventHandler(oEllipse_MouseLeftButtonUp);
            return oEllipse;
        }

        protected override void SetPositionBindings(DiagramDataPoint oDiagramDataPoint)
        {
            // Without a shape there is nothing to position, so the base bindings are skipped as
            // well.
            if ( this.Shape != null )
            {
                base.SetPositionBindings(oDiagramDataPoint);

                Binding oBindingBasicX = new Binding("PhysicalX");
                oBindingBasicX.Source = this;
                oBindingBasicX.Mode = BindingMode.OneWay;
                oBindingBasicX.Converter = new CenterConverter();
                // The width is read once here, so the parameter stays at 12 even if the shape is
                // resized later.
                oBindingBasicX.ConverterParameter = this.Shape.Width;
                this.Shape.SetBinding(Canvas.LeftProperty, oBindingBasicX);

                Binding oBindingBasePointBasicY = new Binding("PhysicalY");
                oBindingBasePointBasicY.Source = this;
                oBindingBasePointBasicY.Mode = BindingMode.OneWay;
                oBindingBasePointBasicY.Converter = new CenterConverter();
                oBindingBasePointBasicY.ConverterParameter = this.Shape.Height;
                // The Y value is bound to Canvas.Bottom, not Top, so larger PhysicalY values place
                // the point higher on the canvas.
                this.Shape.SetBinding(Canvas.BottomProperty, oBindingBasePointBasicY);
            }
        }

        void oEllipse_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            base.OnFigureMoveStarted();
        }

        void oEllipse_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            base.OnFigureMoveEnded();
        }

        protected override void Dispose(bool disposing)
        {
            if (this.Shape != null)
            {
                // Unsubscribing with a new delegate instance still works because delegates compare
                // equal when their target and method match.
                this.Shape.MouseLeftButtonDown -= new MouseButtonEventHandler(oEllipse_MouseLeftButtonDown);
                this.Shape.MouseLeftButtonUp -= new MouseButtonEventHandler(oEllipse_MouseLeftButtonUp);
            }
            base.Dispose(disposing);
        }
    }
}
