/*
 * Adds a small coral ellipse to a figure's base behaviour to mark the data point. The ellipse
 * shows only while the pointer is over the figure or over the ellipse itself. It is created once,
 * after the base constructor has built Shape and its context menu. It is placed on the canvas on
 * the first hover, and bindings on PhysicalX and PhysicalY position it. Pressing the left button
 * on the dot selects the figure and raises FigureMovingStarts, releasing it raises
 * FigureMovingEnds, and Dispose detaches these handlers before the base cleanup runs.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Controls;
using SharedElements.Converter;
using System.Windows.Data;
using TransferFormat.ContentType;
using System.Windows.Media.Effects;

namespace SharedElements.Diagram {
    public class DiagramBarBase : DiagramFigureBase {
        #region Fields
        /// <summary>
        /// Edge length shared by the ellipse and by subclasses, for example the horizontal bar's
        /// height.
        /// </summary>
        protected const int BARSIZE = 12;
        #endregion

        #region Construction and Destruction
        public DiagramBarBase(DiagramControl oDiagram, DiagramDataRow oDataRow, DiagramDataPoint oDataPoint)
            : base(oDiagram, oDataRow, oDataPoint) {
            // Runs after the base constructor, so Shape and its context menu already exist and can
            // be shared with the ellipse.
            CreateDataPointFigure();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Called for hover changes on both Shape and the ellipse, so the dot stays visible while
        /// either of them reports the pointer over it.
        /// </summary>
        protected override void OnIsMouseOverChanged(bool bIsMouseOver) {
            if (bIsMouseOver || DataPointFigure.IsMouseOver) {
                // An ellipse without a parent has not been placed yet. It is added once to the
                // same Canvas as Shape, so Shape must already sit in a Canvas, and later hovers
                // only toggle its visibility.
                if (VisualTreeHelper.GetParent(DataPointFigure) == null) {                    
                    DependencyObject oCanvas = VisualTreeHelper.GetParent(Shape);
                    (oCanvas as Canvas).Children.Add(DataPointFigure);
                    // Copying Shape's z-index keeps the dot on the same layer as its figure.
                    Panel.SetZIndex(DataPointFigure, Panel.GetZIndex(Shape));
                    // These one-way bindings pass this figure's PhysicalX and PhysicalY through
                    // CenterConverter, with the ellipse's size as parameter. Canvas.Left and
                    // Canvas.Bottom then follow the point whenever it moves.
                    Binding oX = new Binding("PhysicalX");
                    oX.Source = this;
                    oX.Mode = BindingMode.OneWay;
                    oX.Converter = new CenterConverter();
                    oX.ConverterParameter = DataPointFigure.Width;
                    DataPointFigure.SetBinding(Canvas.LeftProperty, oX);
                    Binding oY = new Binding("PhysicalY");
                    oY.Source = this;
                    oY.Mode = BindingMode.OneWay;
                    oY.Converter = new CenterConverter();
                    oY.ConverterParameter = DataPointFigure.Height; 
                    DataPointFigure.SetBinding(Canvas.BottomProperty, oY);                
                }
                DataPointFigure.Visibility = Visibility.Visible;
            }
            else {
                DataPointFigure.Visibility = Visibility.Hidden;
            }
            // The shadow appears only while the pointer is over the dot itself, not over the bar.
            if (DataPointFigure.IsMouseOver) {
                DropShadowEffect oEffect = new DropShadowEffect();
                oEffect.BlurRadius = 10;
                oEffect.ShadowDepth = 0;
                oEffect.Color = Colors.Black;
                DataPointFigure.Effect = oEffect;
            }
            else
                DataPointFigure.Effect = null;
        }
        #endregion

        #region Properties
        public Shape DataPointFigure {
            get { return (Shape)GetValue(DataPointFigureProperty); }
            set { SetValue(DataPointFigureProperty, value); }
        }

        /// <summary>
        /// The owner type is taken by reflection from the declaring class, which is DiagramBarBase
        /// here.
        /// </summary>
        public static readonly DependencyProperty DataPointFigureProperty =
            DependencyProperty.Register("DataPointFigure", typeof(Shape), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(null));

        private void CreateDataPointFigure() {
            // Starts hidden, BARSIZE square; from then on only OnIsMouseOverChanged changes its
            // visibility.
            DataPointFigure = new Ellipse() {
                Width = BARSIZE,
                Height = BARSIZE,
                Fill = Brushes.Coral,
                Visibility = Visibility.Hidden
            };
            DataPointFigure.IsMouseDirectlyOverChanged += new DependencyPropertyChangedEventHandler(DataPointFigure_IsMouseDirectlyOverChanged);
            DataPointFigure.MouseRightButtonDown += new MouseButtonEventHandler(DataPointFigure_MouseRightButtonDown);
            DataPointFigure.MouseLeftButtonDown += new MouseButtonEventHandler(DataPointFigure_MouseLeftButtonDown);
            DataPointFigure.MouseLeftButtonUp += new MouseButtonEventHandler(DataPointFigure_MouseLeftButtonUp);
            // Shares Shape's ContextMenu instance, so right-clicking the dot offers the delete
            // item wired up in the base class.
            DataPointFigure.ContextMenu = Shape.ContextMenu;
        }

        #region EventHandler
        private void DataPointFigure_IsMouseDirectlyOverChanged(object sender, DependencyPropertyChangedEventArgs e) {
            OnIsMouseOverChanged((Boolean)e.NewValue);
        }

        private void DataPointFigure_MouseRightButtonDown(object sender, MouseButtonEventArgs e) {
            IsSelected = true;
        }

        /// <summary>
        /// A left press on the dot both selects the figure and starts a move; the matching release
        /// in the next handler ends it.
        /// </summary>
        private void DataPointFigure_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            IsSelected = true;
            OnFigureMoveStarted();
        }

        private void DataPointFigure_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
            OnFigureMoveEnded();
        }
        #endregion
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Handlers are removed with new delegate instances, which still match the subscribed ones
        /// because delegate equality compares target and method.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (DataPointFigure != null) {
                DataPointFigure.IsMouseDirectlyOverChanged -= new DependencyPropertyChangedEventHandler(DataPointFigure_IsMouseDirectlyOverChanged);
                DataPointFigure.MouseRightButtonDown -= new MouseButtonEventHandler(DataPointFigure_MouseRightButtonDown);
                DataPointFigure.MouseLeftButtonDown -= new MouseButtonEventHandler(DataPointFigure_MouseLeftButtonDown);
                DataPointFigure.MouseLeftButtonUp -= new MouseButtonEventHandler(DataPointFigure_MouseLeftButtonUp);
                DataPointFigure.ContextMenu = null; 
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
