/*
 * Ties one data point of a data row to an on-screen WPF Shape that a subclass supplies. The
 * constructor stores the diagram, row and point, asks CreateFigureShape for the shape, and
 * attaches a one-item context menu plus mouse and keyboard handlers. It binds PhysicalX and
 * PhysicalY two-way to the point's X and Y through converters that carry the diagram's origin.
 * IsSelected is set by clicks and cleared when focus is lost, and selection changes, move start,
 * move end and delete requests are signalled through bubbling routed events. A change of the
 * diagram's Origin re-applies the position bindings, and Dispose undoes the subscriptions and
 * clears both positions.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Controls;
using System.ComponentModel;
using SharedElements.Converter;
using System.Windows.Data;

namespace SharedElements.Diagram {
    public class DiagramFigureBase : FrameworkElement, IDisposable {
        #region Events
        /// <summary>
        /// The event bubbles from this element up through its ancestors, so one handler higher in
        /// the tree can receive it for many figures.
        /// </summary>
        public static readonly RoutedEvent SelectionChangedEvent =
            EventManager.RegisterRoutedEvent("SelectionChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramFigureBase));

        public event RoutedEventHandler SelectionChanged {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        private void RaiseSelectionChangedEvent() {
            RoutedEventArgs oNewEventArgs = new RoutedEventArgs(SelectionChangedEvent);
            RaiseEvent(oNewEventArgs);
        }

        /// <summary>
        /// Only subclasses raise this, through OnFigureMoveStarted; the base class's own mouse
        /// handlers never start a move.
        /// </summary>
        public static readonly RoutedEvent FigureMovingStartsEvent =
            EventManager.RegisterRoutedEvent("FigureMovingStarts", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramFigureBase));

        public event RoutedEventHandler FigureMovingStarts {
            add { AddHandler(FigureMovingStartsEvent, value); }
            remove { RemoveHandler(FigureMovingStartsEvent, value); }
        }

        private void RaiseFigureMovingStartsEvent() {
            RoutedEventArgs oNewEventArgs = new RoutedEventArgs(FigureMovingStartsEvent);
            RaiseEvent(oNewEventArgs);
        }

        public static readonly RoutedEvent FigureMovingEndsEvent =
            EventManager.RegisterRoutedEvent("FigureMovingEnds", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramFigureBase));

        public event RoutedEventHandler FigureMovingEnds {
            add { AddHandler(FigureMovingEndsEvent, value); }
            remove { RemoveHandler(FigureMovingEndsEvent, value); }
        }

        private void RaiseFigureMovingEndsEvent() {
            RoutedEventArgs oNewEventArgs = new RoutedEventArgs(FigureMovingEndsEvent);
            RaiseEvent(oNewEventArgs);
        }        

        /// <summary>
        /// Raised by the context menu's delete item and by the Delete key while the figure is
        /// selected. This class only requests deletion and leaves removal to whoever handles the
        /// event.
        /// </summary>
        public static readonly RoutedEvent RequireDeleteEvent =
            EventManager.RegisterRoutedEvent("RequireDelete", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramFigureBase));

        public event RoutedEventHandler RequireDelete {
            add { AddHandler(RequireDeleteEvent, value); }
            remove { RemoveHandler(RequireDeleteEvent, value); }
        }

        private void RaiseRequireDeleteEvent() {
            RoutedEventArgs oNewEventArgs = new RoutedEventArgs(RequireDeleteEvent);
            RaiseEvent(oNewEventArgs);
        }        

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Order matters here. Setting DataPoint fires OnDataPointChanged, which already calls
        /// SetPositionBindings and reads Diagram.TransferDiagram.Origin, so Diagram must be set
        /// first. Shape is still null at that moment, so overrides that need the shape must wait
        /// for the second call at the end of construction.
        /// </summary>
        public DiagramFigureBase(DiagramControl oDiagram, TransferFormat.ContentType.DiagramDataRow oDataRow, TransferFormat.ContentType.DiagramDataPoint oDataPoint) {
            Diagram = oDiagram;
            DataRow = oDataRow;
            DataPoint = oDataPoint;

            // This virtual call runs during construction, before subclass constructors have run,
            // so overrides may use only the values set above.
            Shape = CreateFigureShape();
            ContextMenu oMenu = new ContextMenu();
            // Both resources are looked up on the application's main window, so a main window must
            // exist and define "ToolbarColor" and "LiftMenuItemStyle"; FindResource throws if a
            // key is missing.
            oMenu.Background = Application.Current.MainWindow.FindResource("ToolbarColor") as Brush;
            MenuItem oDelete = new MenuItem();
            oDelete.Style = Application.Current.MainWindow.FindResource("LiftMenuItemStyle") as Style;
            oDelete.Header = "Datenpunkt löschen";
            oDelete.Click += new RoutedEventHandler(Delete_Click);
            oMenu.Items.Add(oDelete);
            Shape.ContextMenu = oMenu;
            Shape.MouseRightButtonDown += new MouseButtonEventHandler(Shape_MouseRightButtonDown);
            Shape.MouseLeftButtonDown += new MouseButtonEventHandler(Shape_MouseLeftButtonDown);
            Shape.IsMouseDirectlyOverChanged += new DependencyPropertyChangedEventHandler(Shape_IsMouseDirectlyOverChanged);
            // This second binding pass runs with Shape available. When DataPoint was non-null, it
            // replaces the bindings made from the property callback.
            SetPositionBindings(DataPoint);
            // Shape must be focusable for Shape.Focus to succeed on selection. Focus is what lets
            // KeyDown reach Shape_KeyDown and lets LostFocus clear the selection.
            Shape.Focusable = true;
            Shape.KeyDown += new KeyEventHandler(Shape_KeyDown);
            Shape.LostFocus += new RoutedEventHandler(Shape_LostFocus);
        }
                              
        #endregion

        #region Properties
        public TransferFormat.ContentType.DiagramDataPoint DataPoint {
            get { return (TransferFormat.ContentType.DiagramDataPoint)GetValue(DataPointProperty); }
            set { SetValue(DataPointProperty, value); }
        }

        public static readonly DependencyProperty DataPointProperty =
            DependencyProperty.Register("DataPoint", typeof(TransferFormat.ContentType.DiagramDataPoint), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, new FrameworkPropertyMetadata(new PropertyChangedCallback(DataPointChanged)));

        static void DataPointChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
            (sender as DiagramFigureBase).OnDataPointChanged(e.NewValue as TransferFormat.ContentType.DiagramDataPoint, e.OldValue as TransferFormat.ContentType.DiagramDataPoint);
        }

        /// <summary>
        /// Moves the PropertyChanged subscription from the old point to the new one and rebinds the
        /// positions. Setting DataPoint to null only unsubscribes and leaves the earlier bindings
        /// in place.
        /// </summary>
        private void OnDataPointChanged(TransferFormat.ContentType.DiagramDataPoint oNewValue, TransferFormat.ContentType.DiagramDataPoint oOldValue) {
            if (oOldValue != null) {
                oOldValue.PropertyChanged -= new PropertyChangedEventHandler(DataPoint_PropertyChanged);
            }
            if (oNewValue != null) {
                oNewValue.PropertyChanged += new PropertyChangedEventHandler(DataPoint_PropertyChanged);
                SetPositionBindings(oNewValue);
            }
        }

        public TransferFormat.ContentType.DiagramDataRow DataRow {
            get { return (TransferFormat.ContentType.DiagramDataRow)GetValue(DataRowProperty); }
            set { SetValue(DataRowProperty, value); }
        }

        public static readonly DependencyProperty DataRowProperty =
            DependencyProperty.Register("DataRow", typeof(TransferFormat.ContentType.DiagramDataRow), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(null));

        public Shape Shape {
            get { return (Shape)GetValue(ShapeProperty); }
            set { SetValue(ShapeProperty, value); }
        }

        public static readonly DependencyProperty ShapeProperty =
            DependencyProperty.Register("Shape", typeof(Shape), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(null));
                     
        /// <summary>
        /// X of the point in canvas coordinates, kept in step with DataPoint.X by the two-way
        /// binding from SetPositionBindings; subclasses bind their layout to it.
        /// </summary>
        public double PhysicalX {
            get { return (double)GetValue(PhysicalXProperty); }
            set { SetValue(PhysicalXProperty, value); }
        }

        public static readonly DependencyProperty PhysicalXProperty =
            DependencyProperty.Register("PhysicalX", typeof(double), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(0.0));

        /// <summary>
        /// Same for Y; the subclasses here feed it into Canvas.Bottom, not Canvas.Top.
        /// </summary>
        public double PhysicalY {
            get { return (double)GetValue(PhysicalYProperty); }
            set { SetValue(PhysicalYProperty, value); }
        }

        public static readonly DependencyProperty PhysicalYProperty =
            DependencyProperty.Register("PhysicalY", typeof(double), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(0.0));

        public DiagramControl Diagram {
            get { return (DiagramControl)GetValue(DiagramProperty); }
            set { SetValue(DiagramProperty, value); }
        }

        public static readonly DependencyProperty DiagramProperty =
            DependencyProperty.Register("Diagram", typeof(DiagramControl), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, new FrameworkPropertyMetadata(new PropertyChangedCallback(DiagramChanged)));

        static void DiagramChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
            (sender as DiagramFigureBase).OnDiagramChanged(e.NewValue as DiagramControl, e.OldValue as DiagramControl);
        }

        /// <summary>
        /// Keeps exactly one subscription, on the current diagram's TransferDiagram; any old or new
        /// diagram passed in must have a non-null TransferDiagram.
        /// </summary>
        private void OnDiagramChanged(DiagramControl oNewValue, DiagramControl oOldValue) {
            if (oOldValue != null) {
                oOldValue.TransferDiagram.PropertyChanged -= new PropertyChangedEventHandler(TransferDiagram_PropertyChanged);
            }
            if (oNewValue != null) {
                oNewValue.TransferDiagram.PropertyChanged += new PropertyChangedEventHandler(TransferDiagram_PropertyChanged);
            }
        }

        /// <summary>
        /// The converters hold the origin they were built with, so the new origin is pushed into
        /// them and both bindings are set again. Setting a binding anew makes WPF run the
        /// conversion with the new origin; changing the converter alone would not trigger that.
        /// </summary>
        private void TransferDiagram_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName.Equals("Origin")) {
                (m_oPhysicalXBinding.Converter as DiagramLogicalXToPhysicalXConverter).Origin = Diagram.TransferDiagram.Origin;
                (m_oPhysicalYBinding.Converter as DiagramLogicalYToPhysicalYConverter).Origin = Diagram.TransferDiagram.Origin;
                SetBinding(DiagramFigureBase.PhysicalXProperty, m_oPhysicalXBinding);
                SetBinding(DiagramFigureBase.PhysicalYProperty, m_oPhysicalYBinding);
            }
        }

        public bool IsSelected {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, new FrameworkPropertyMetadata(false, IsSelectedChanged));

        static void IsSelectedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
            (sender as DiagramFigureBase).OnIsSelectedChanged((bool)e.NewValue, (bool)e.OldValue);
        }
        /// <summary>
        /// Selecting draws a 3-unit coral outline and moves keyboard focus to Shape, while
        /// deselecting sets the thickness to 0 and keeps the stroke brush. The callback runs only
        /// when the value actually differs, so SelectionChanged is raised once per real change.
        /// </summary>
        private void OnIsSelectedChanged(bool bNewValue, bool bOldValue) {
            if (bNewValue) {
                Shape.Stroke = Brushes.Coral;
                Shape.StrokeThickness = 3;
                Shape.Focus();
            }
            else {
                Shape.StrokeThickness = 0;
            }
            RaiseSelectionChangedEvent();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Each subclass must override this. The constructor calls it, so creating a
        /// DiagramFigureBase directly throws NotSupportedException.
        /// </summary>
        protected virtual Shape CreateFigureShape() {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds new two-way bindings from the point's X and Y to PhysicalX and PhysicalY, each
        /// with its own converter set to the current origin. With
        /// UpdateSourceTrigger.PropertyChanged, every change of PhysicalX or PhysicalY is written
        /// straight back to the point through the converter's back conversion. The bindings are
        /// kept in fields so that origin changes can update their converters.
        /// </summary>
        protected virtual void SetPositionBindings(TransferFormat.ContentType.DiagramDataPoint oDiagramDataPoint) {
            m_oPhysicalXBinding = new Binding("X");
            m_oPhysicalXBinding.Source = oDiagramDataPoint;
            m_oPhysicalXBinding.Mode = BindingMode.TwoWay;
            m_oPhysicalXBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            m_oPhysicalXBinding.Converter = new DiagramLogicalXToPhysicalXConverter() { Origin = Diagram.TransferDiagram.Origin };
            SetBinding(DiagramFigureBase.PhysicalXProperty, m_oPhysicalXBinding);
            m_oPhysicalYBinding = new Binding("Y");
            m_oPhysicalYBinding.Source = oDiagramDataPoint;
            m_oPhysicalYBinding.Mode = BindingMode.TwoWay;
            m_oPhysicalYBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            m_oPhysicalYBinding.Converter = new DiagramLogicalYToPhysicalYConverter() { Origin = Diagram.TransferDiagram.Origin };
            SetBinding(DiagramFigureBase.PhysicalYProperty, m_oPhysicalYBinding);
        }

        /// <summary>
        /// Hook for hover feedback, called with the new state from Shape's
        /// IsMouseDirectlyOverChanged; the base version does nothing.
        /// </summary>
        protected virtual void OnIsMouseOverChanged(bool bIsMouseOver) {
            
        }

        protected void OnFigureMoveStarted() {
            RaiseFigureMovingStartsEvent();
        }

        protected void OnFigureMoveEnded() {
            RaiseFigureMovingEndsEvent();
        }

        private void Delete_Click(object sender, RoutedEventArgs e) {
            RaiseRequireDeleteEvent();
        }

        private Binding m_oPhysicalXBinding;
        private Binding m_oPhysicalYBinding;

        #region EventHandler
        private void Shape_LostFocus(object sender, RoutedEventArgs e) {
            IsSelected = false;
        }

        /// <summary>
        /// The Delete key requests deletion only while this figure is selected, and marking it
        /// handled stops it from bubbling further.
        /// </summary>
        private void Shape_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Delete && IsSelected) {
                RaiseRequireDeleteEvent();
                e.Handled = true;
            }
        }

        private void DataPoint_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            
        }

        private void Shape_IsMouseDirectlyOverChanged(object sender, DependencyPropertyChangedEventArgs e) {
            OnIsMouseOverChanged((Boolean)e.NewValue);
        }

        private void Shape_MouseRightButtonDown(object sender, MouseButtonEventArgs e) {
            IsSelected = true;
        }

        /// <summary>
        /// Marking the press handled stops it from bubbling on to ancestor elements; right presses
        /// are not marked.
        /// </summary>
        private void Shape_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
            IsSelected = true;
            e.Handled = true;
        }
        #endregion
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Public entry point of the dispose pattern; subclasses extend Dispose(bool) and call the
        /// base version.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// All work happens on the disposing path. The context menu is detached only when it has an
        /// item, and its first item is taken to be the delete entry the constructor added. Clearing
        /// PhysicalX and PhysicalY removes the two-way bindings, so the data point is no longer
        /// written through this figure.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                if (DataPoint != null) {
                    DataPoint.PropertyChanged -= new PropertyChangedEventHandler(DataPoint_PropertyChanged);
                }
                if (Diagram != null) {
                    Diagram.TransferDiagram.PropertyChanged -= new PropertyChangedEventHandler(TransferDiagram_PropertyChanged);
                }
                if (Shape != null) {
                    if (Shape.ContextMenu != null) {
                        if (Shape.ContextMenu.Items.Count > 0) {
                            (Shape.ContextMenu.Items[0] as MenuItem).Click -= new RoutedEventHandler(Delete_Click);
                            Shape.ContextMenu = null;
                        }
                    }
                    Shape.IsMouseDirectlyOverChanged -= new DependencyPropertyChangedEventHandler(Shape_IsMouseDirectlyOverChanged);
                    Shape.MouseLeftButtonDown -= new MouseButtonEventHandler(Shape_MouseLeftButtonDown);
                    Shape.MouseRightButtonDown -= new MouseButtonEventHandler(Shape_MouseRightButtonDown);
                    Shape.KeyDown -= new KeyEventHandler(Shape_KeyDown);
                    Shape.LostFocus -= new RoutedEventHandler(Shape_LostFocus);                
                }
                ClearValue(DiagramFigureBase.PhysicalXProperty);
                ClearValue(DiagramFigureBase.PhysicalYProperty);
            }
        }

        #endregion
    }
}
