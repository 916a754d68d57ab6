/*
 * Abstract WPF figure that hosts a subclass-built Shape on its own Canvas and lets an
 * AutoFormContainer select and move it. The constructor asks the subclass for the shape, binds the
 * canvas's Canvas.Left, Canvas.Top, size, cursor and context menu to the figure's own properties,
 * hooks the mouse handlers and registers the figure with the container. Selection runs through
 * IsSelected: its change callback keeps the container's selection list in step, and Select,
 * Deselect and SelectWithoutDeselect also raise container notifications. Mouse-down starts a
 * container move and mouse-up ends it, while GetSnappedDeltaForMove reshapes drag deltas through
 * PointSnapMethod. BeginInitForm and EndInitForm bracket batched edits and finish with
 * UpdateShape.
 */
namespace SharedElements.AutoForm
{
    using System;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Shapes;
    using TransferFormat.AutoForm;
    using Cursors = System.Windows.Input.Cursors;

    /// <summary>
    /// Derived classes supply InitializeShape; UpdateShape, MoveRelative and UpdatePosition are
    /// virtual hooks whose base bodies do nothing useful, so all drawing and moving behaviour comes
    /// from overrides.
    /// </summary>
    public abstract class AutoFormFigure : FrameworkElement, IDisposable
    {
        #region Delegates

        /// <summary>
        /// Method callback definition used to snap a point
        /// </summary>
        /// <param name="pt"> Point to snap </param>
        /// <param name="iHorzDirection"> Horizontal direction of object movement </param>
        /// <param name="iVertDirection"> Vertical direction of object movement </param>
        public delegate Point SnapMethod( Point pt,
                                          int iHorzDirection,
                                          int iVertDirection );

        #endregion

        #region DependencyProperties

        /// <summary>
        /// Each registration names its owner with MethodInfo.GetCurrentMethod().DeclaringType.
        /// Static field initializers run inside the type initializer, so this resolves to
        /// AutoFormFigure itself, never to a derived class.
        /// </summary>
        public static readonly DependencyProperty TransferObjectProperty =
            DependencyProperty.Register( "TransferObject",
                                         typeof( TransferAutoForm ),
                                         MethodInfo.GetCurrentMethod().DeclaringType,
                                         new UIPropertyMetadata( null ) );

        /// <summary>
        /// Holds the shape returned by InitializeShape during construction; Dispose sets it back to
        /// null.
        /// </summary>
        public static readonly DependencyProperty ShapeProperty = DependencyProperty.Register( "Shape",
                                                                                               typeof( Shape ),
                                                                                               MethodInfo.
                                                                                                          GetCurrentMethod
                                                                                                          ().
                                                                                                          DeclaringType,
                                                                                               new UIPropertyMetadata
                                                                                                   ( null ) );

        /// <summary>
        /// The Black default does not last: the constructor binds Fill to the Fill property of the
        /// transfer object passed to it.
        /// </summary>
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register( "Fill",
                                                                                              typeof( Brush ),
                                                                                              MethodInfo.
                                                                                                         GetCurrentMethod
                                                                                                         ().DeclaringType,
                                                                                              new UIPropertyMetadata
                                                                                                  ( Brushes.Black ) );

        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register( "Stroke",
                                                                                                typeof( Brush ),
                                                                                                MethodInfo.
                                                                                                           GetCurrentMethod
                                                                                                           ().
                                                                                                           DeclaringType,
                                                                                                new UIPropertyMetadata
                                                                                                    ( Brushes.Black ) );

        /// <summary>
        /// Default thickness is 2.0 device-independent units; nothing in this class reads it, so it
        /// matters only where bindings or derived shapes use it.
        /// </summary>
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register(
            "StrokeThickness",
            typeof( double ),
            MethodInfo.GetCurrentMethod().DeclaringType,
            new UIPropertyMetadata( 2.0 ) );

        public static readonly DependencyProperty StrokeDashArrayProperty = DependencyProperty.Register(
            "StrokeDashArray",
            typeof( DoubleCollection ),
            MethodInfo.GetCurrentMethod().DeclaringType,
            new UIPropertyMetadata( null ) );

        /// <summary>
        /// True between BeginInitForm and EndInitForm; the base UpdateShape returns early while it
        /// is set.
        /// </summary>
        public static readonly DependencyProperty IsInitializingProperty = DependencyProperty.Register( "IsInitializing",
                                                                                                        typeof( bool ),
                                                                                                        MethodInfo.
                                                                                                                   GetCurrentMethod
                                                                                                                   ().
                                                                                                                   DeclaringType,
                                                                                                        new
                                                                                                            UIPropertyMetadata
                                                                                                            ( false ) );

        /// <summary>
        /// X and Y are bound to Canvas.Left and Canvas.Top of ShapeCanvas, so they position the
        /// figure only while that canvas sits inside a parent Canvas. GetSnappedDeltaForMove reads
        /// them as the figure's left and top edges.
        /// </summary>
        public static readonly DependencyProperty XProperty = DependencyProperty.Register( "X",
                                                                                           typeof( double ),
                                                                                           MethodInfo.
                                                                                                      GetCurrentMethod().
                                                                                                      DeclaringType,
                                                                                           new UIPropertyMetadata(
                                                                                               0.0 ) );

        public static readonly DependencyProperty YProperty = DependencyProperty.Register( "Y",
                                                                                           typeof( double ),
                                                                                           MethodInfo.
                                                                                                      GetCurrentMethod().
                                                                                                      DeclaringType,
                                                                                           new UIPropertyMetadata(
                                                                                               0.0 ) );

        /// <summary>
        /// This is the only registration here with a change callback. WPF invokes it only when the
        /// effective value changes, so setting true on an already selected figure does not add it
        /// to the container's selection list a second time.
        /// </summary>
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register( "IsSelected",
                                                                                                    typeof( bool ),
                                                                                                    MethodInfo.
                                                                                                               GetCurrentMethod
                                                                                                               ().
                                                                                                               DeclaringType,
                                                                                                    new
                                                                                                        FrameworkPropertyMetadata
                                                                                                        (
                                                                                                        new
                                                                                                            PropertyChangedCallback
                                                                                                            (
                                                                                                            IsSelectedChanged
                                                                                                            ) ) );

        public static readonly DependencyProperty IsMouseOverAutoFormProperty =
            DependencyProperty.Register( "IsMouseOverAutoForm",
                                         typeof( bool ),
                                         MethodInfo.GetCurrentMethod().DeclaringType,
                                         new UIPropertyMetadata( false ) );

        /// <summary>
        /// The four resize cursors default to the standard system cursors. Nothing in this class
        /// applies them; they are exposed for bindings and derived classes.
        /// </summary>
        public static readonly DependencyProperty SizeNSCursorProperty = DependencyProperty.Register( "SizeNSCursor",
                                                                                                      typeof( Cursor ),
                                                                                                      MethodInfo.
                                                                                                                 GetCurrentMethod
                                                                                                                 ().
                                                                                                                 DeclaringType,
                                                                                                      new
                                                                                                          UIPropertyMetadata
                                                                                                          (
                                                                                                          Cursors.SizeNS
                                                                                                          ) );

        public static readonly DependencyProperty SizeWECursorProperty = DependencyProperty.Register( "SizeWECursor",
                                                                                                      typeof( Cursor ),
                                                                                                      MethodInfo.
                                                                                                                 GetCurrentMethod
                                                                                                                 ().
                                                                                                                 DeclaringType,
                                                                                                      new
                                                                                                          UIPropertyMetadata
                                                                                                          (
                                                                                                          Cursors.SizeWE
                                                                                                          ) );

        public static readonly DependencyProperty SizeNWSECursorProperty = DependencyProperty.Register( "SizeNWSECursor",
                                                                                                       typeof( Cursor ),
                                                                                                       MethodInfo.
                                                                                                                  GetCurrentMethod
                                                                                                                  ().
                                                                                                                  DeclaringType,
                                                                                                       new
                                                                                                           UIPropertyMetadata
                                                                                                           (
                                                                                                           Cursors.
                                                                                                               SizeNWSE
                                                                                                           ) );

        public static readonly DependencyProperty SizeNESWCursorProperty = DependencyProperty.Register( "SizeNESWCursor",
                                                                                                       typeof( Cursor ),
                                                                                                       MethodInfo.
                                                                                                                  GetCurrentMethod
                                                                                                                  ().
                                                                                                                  DeclaringType,
                                                                                                       new
                                                                                                           UIPropertyMetadata
                                                                                                           (
                                                                                                           Cursors.
                                                                                                               SizeNESW
                                                                                                           ) );

        /// <summary>
        /// Snapping takes effect only when this is true and PointSnapMethod is also set; either one
        /// alone leaves drag deltas unchanged.
        /// </summary>
        public static readonly DependencyProperty IsSnapToGridEnabledProperty = DependencyProperty.Register(
            "IsSnapToGridEnabled",
            typeof( bool ),
            MethodInfo.GetCurrentMethod().DeclaringType,
            new UIPropertyMetadata( false ) );

        /// <summary>
        /// This class calls the delegate with direction arguments of -1, 0 or 1:
        /// GetSnappedDeltaForPoint passes 0 for both, and GetSnappedDeltaForMove passes the sign of
        /// the drag on the snapped axis and 0 on the other. Only the snapped axis's coordinate is
        /// read back from the result.
        /// </summary>
        public static readonly DependencyProperty PointSnapMethodProperty = DependencyProperty.Register(
            "PointSnapMethod",
            typeof( SnapMethod ),
            MethodInfo.GetCurrentMethod().DeclaringType,
            new UIPropertyMetadata( null ) );

        public event EventHandler StartMoving;
        public event EventHandler EndMoving;
        /// <summary>
        /// A single brush instance backs both SelectionColor and MouseOverColor, so changing its
        /// Color changes both.
        /// </summary>
        private SolidColorBrush m_oSelectionColor = new SolidColorBrush( Color.FromArgb( 255, 0x15, 0x42, 0x8b ) );
        /// <summary>
        /// Called from the base constructor. An override therefore runs before the derived class's
        /// constructor body and cannot rely on fields that body sets. It must return a non-null
        /// Shape with no other visual parent, because the constructor adds it to the canvas's
        /// Children.
        /// </summary>
        protected abstract Shape InitializeShape();

        #endregion

        #region Constructors

        /// <summary>
        /// oAutoFormContainer may be null; the figure is then not registered. It must receive a
        /// container through AddToContainer or InsertInContainer before selection, context-menu or
        /// mouse handling, all of which use the container without a null check. The steps run in
        /// this order: shape, canvas, bindings, handlers, child, registration, then the hit-test
        /// and Fill bindings. The container therefore sees the figure before those last two
        /// bindings exist.
        /// </summary>
        public AutoFormFigure( AutoFormContainer oAutoFormContainer,
                               TransferAutoForm oTransferObject )
        {
            m_oAutoFormContainer = oAutoFormContainer;
            TransferObject = oTransferObject;
            Shape = InitializeShape();
            m_oShapeCanvas = new Canvas();
            // The shape inherits this DataContext as the canvas's child, so bindings inside it
            // that name no Source resolve against the figure.
            m_oShapeCanvas.DataContext = this;
            // With a null background the canvas takes no mouse hits in its empty areas, so clicks
            // register only where the shape actually draws.
            m_oShapeCanvas.Background = null;
            // Needed so the Focus() call in the context-menu handler can move keyboard focus to
            // the canvas.
            m_oShapeCanvas.Focusable = true;

            //bind the left property of the canvas to the X property
            var oLeftBind = new Binding( "X" );
            oLeftBind.Source = this;
            m_oShapeCanvas.SetBinding( Canvas.LeftProperty, oLeftBind );

            //bind the top property of the canvas to the Y property
            var oTopBind = new Binding( "Y" );
            oTopBind.Source = this;
            m_oShapeCanvas.SetBinding( Canvas.TopProperty, oTopBind );

            //bind the width and height of the canvas to the matching properties
            var oWidthBind = new Binding( "Width" );
            oWidthBind.Source = this;
            // Width and Height of a FrameworkElement default to NaN, so the canvas has no explicit
            // size until the figure's own size is set.
            m_oShapeCanvas.SetBinding( WidthProperty, oWidthBind );

            var oHeightBind = new Binding( "Height" );
            oHeightBind.Source = this;
            m_oShapeCanvas.SetBinding( HeightProperty, oHeightBind );

            //bind the cursor too
            var oCursorBind = new Binding( "Cursor" );
            oCursorBind.Source = this;
            // Through these two bindings, a Cursor or ContextMenu set on the figure takes effect
            // on the canvas, which is the element that receives the mouse.
            m_oShapeCanvas.SetBinding( CursorProperty, oCursorBind );

            //bind the ContextMenu too
            var oContextMenuBind = new Binding( "ContextMenu" );
            oContextMenuBind.Source = this;
            m_oShapeCanvas.SetBinding( ContextMenuProperty, oContextMenuBind );

            //Add the mouse movement tracking related events
            m_oShapeCanvas.MouseLeftButtonDown += m_oShapeCanvas_MouseLeftButtonDown;
            // Button-up ends the container move that button-down started; enter and leave keep
            // IsMouseOverAutoForm current.
            m_oShapeCanvas.MouseLeftButtonUp += m_oShapeCanvas_MouseLeftButtonUp;
            m_oShapeCanvas.MouseEnter += m_oShapeCanvas_MouseEnter;
            m_oShapeCanvas.MouseLeave += m_oShapeCanvas_MouseLeave;

            m_oShapeCanvas.Children.Add( Shape );

            //Add this to the container
            if( m_oAutoFormContainer != null )
            {
                // A figure constructed with a container is therefore already listed in it by the
                // time the constructor returns.
                m_oAutoFormContainer.AddAutoForm( this );
            }

            //bind the hitvisibleproperty of the shape to the shape property of
            //the figure
            var oHitTest = new Binding( "IsHitTestVisible" );
            oHitTest.Source = this;
            oHitTest.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            // The shape's hit-testing follows the figure's own IsHitTestVisible, so switching it
            // off on the figure stops the shape from taking mouse input.
            Shape.SetBinding( IsHitTestVisibleProperty, oHitTest );

            //bind the fill color of the figure to the backgruond color of the form
            var oBackColorBind = new Binding( "Fill" );
            // The binding source is the constructor argument, not the TransferObject property.
            // Assigning a different TransferObject later leaves Fill bound to the original object.
            oBackColorBind.Source = oTransferObject;
            SetBinding( FillProperty, oBackColorBind );
            m_oShapeCanvas.ContextMenuOpening += m_oShapeCanvas_ContextMenuOpening;
        }

        /// <summary>
        /// A right-click that opens the menu first selects the figure under the same Ctrl/Shift
        /// rules as a left click, then gives the focusable canvas keyboard focus.
        /// </summary>
        private void m_oShapeCanvas_ContextMenuOpening( object sender,
                                                        ContextMenuEventArgs e )
        {
            SelectRegardMultiSelect();
            m_oShapeCanvas.Focus();
        }

        #endregion

        #region Properties

        public TransferAutoForm TransferObject
        {
            get
            {
                return ( TransferAutoForm ) GetValue( TransferObjectProperty );
            }
            set
            {
                SetValue( TransferObjectProperty, value );
            }
        }

        public Shape Shape
        {
            get
            {
                return ( Shape ) GetValue( ShapeProperty );
            }
            set
            {
                SetValue( ShapeProperty, value );
            }
        }

        public Brush Fill
        {
            get
            {
                return ( Brush ) GetValue( FillProperty );
            }
            set
            {
                SetValue( FillProperty, value );
            }
        }

        public Brush Stroke
        {
            get
            {
                return ( Brush ) GetValue( StrokeProperty );
            }
            set
            {
                SetValue( StrokeProperty, value );
            }
        }

        public double StrokeThickness
        {
            get
            {
                return ( double ) GetValue( StrokeThicknessProperty );
            }
            set
            {
                SetValue( StrokeThicknessProperty, value );
            }
        }

        public DoubleCollection StrokeDashArray
        {
            get
            {
                return ( DoubleCollection ) GetValue( StrokeDashArrayProperty );
            }
            set
            {
                SetValue( StrokeDashArrayProperty, value );
            }
        }

        public bool IsInitializing
        {
            get
            {
                return ( bool ) GetValue( IsInitializingProperty );
            }
            set
            {
                SetValue( IsInitializingProperty, value );
            }
        }

        public double X
        {
            get
            {
                return ( double ) GetValue( XProperty );
            }
            set
            {
                SetValue( XProperty, value );
            }
        }

        public double Y
        {
            get
            {
                return ( double ) GetValue( YProperty );
            }
            set
            {
                SetValue( YProperty, value );
            }
        }

        public bool IsSelected
        {
            get
            {
                return ( bool ) GetValue( IsSelectedProperty );
            }
            set
            {
                SetValue( IsSelectedProperty, value );
            }
        }

        private static void IsSelectedChanged( DependencyObject sender,
                                               DependencyPropertyChangedEventArgs e )
        {
            ( sender as AutoFormFigure ).OnIsSelectedChanged( ( bool ) e.NewValue );
        }

        /// <summary>
        /// Keeps the container's selection list in step with IsSelected, so any path that sets the
        /// property, bindings included, updates the list. Select and Deselect raise their container
        /// notifications on top of this. Without a container the flag still changes, but nothing is
        /// tracked.
        /// </summary>
        private void OnIsSelectedChanged( bool bNewValue )
        {
            if( m_oAutoFormContainer != null )
            {
                if( bNewValue )
                {
                    m_oAutoFormContainer.AddFormToSelectionList( this );
                }
                else
                {
                    m_oAutoFormContainer.RemoveFormFromSelectionList( this );
                }
            }
        }

        /// <summary>
        /// Set true by the canvas's MouseEnter and false by its MouseLeave; bindings or derived
        /// classes can pair it with MouseOverColor and MouseOverOpacity.
        /// </summary>
        public bool IsMouseOverAutoForm
        {
            get
            {
                return ( bool ) GetValue( IsMouseOverAutoFormProperty );
            }
            set
            {
                SetValue( IsMouseOverAutoFormProperty, value );
            }
        }

        public Cursor SizeNSCursor
        {
            get
            {
                return ( Cursor ) GetValue( SizeNSCursorProperty );
            }
            set
            {
                SetValue( SizeNSCursorProperty, value );
            }
        }

        public Cursor SizeWECursor
        {
            get
            {
                return ( Cursor ) GetValue( SizeWECursorProperty );
            }
            set
            {
                SetValue( SizeWECursorProperty, value );
            }
        }

        public Cursor SizeNWSECursor
        {
            get
            {
                return ( Cursor ) GetValue( SizeNWSECursorProperty );
            }
            set
            {
                SetValue( SizeNWSECursorProperty, value );
            }
        }

        public Cursor SizeNESWCursor
        {
            get
            {
                return ( Cursor ) GetValue( SizeNESWCursorProperty );
            }
            set
            {
                SetValue( SizeNESWCursorProperty, value );
            }
        }

        public bool IsSnapToGridEnabled
        {
            get
            {
                return ( bool ) GetValue( IsSnapToGridEnabledProperty );
            }
            set
            {
                SetValue( IsSnapToGridEnabledProperty, value );
            }
        }

        public SnapMethod PointSnapMethod
        {
            get
            {
                return ( SnapMethod ) GetValue( PointSnapMethodProperty );
            }
            set
            {
                SetValue( PointSnapMethodProperty, value );
            }
        }

        /// <summary>
        /// This is the element to place in the visual tree. The figure itself is not the canvas's
        /// child; only its Shape is. Returns null after Dispose.
        /// </summary>
        public Canvas ShapeCanvas
        {
            get
            {
                return m_oShapeCanvas;
            }
        }

        protected SolidColorBrush SelectionColor
        {
            get
            {
                return m_oSelectionColor;
            }
        }

        #endregion

        #region protected

        /// <summary>
        /// Fixed styling constants for derived classes; none of them is read within this class.
        /// </summary>
        protected double SelectionThumbSize
        {
            get
            {
                return 10.0;
            }
        }

        protected double SelectionOpacity
        {
            get
            {
                return 0.7;
            }
        }

        protected double MouseOverOpacity
        {
            get
            {
                return 0.2;
            }
        }

        protected SolidColorBrush MouseOverColor
        {
            get
            {
                return m_oSelectionColor;
            }
        }

        protected AutoFormContainer AutoFormContainer
        {
            get
            {
                return m_oAutoFormContainer;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Empty virtual hook that is not called within this class; overrides define what it does.
        /// </summary>
        internal virtual void UpdatePosition( )
        {
        }

        /// <summary>
        /// Brackets a batch of property changes: call BeginInitForm, set X, Y, Width and so on,
        /// then call EndInitForm to get a single UpdateShape at the end. The base UpdateShape only
        /// checks the flag. An override must test IsInitializing itself to skip its work, because
        /// returning from the base call does not end the override.
        /// </summary>
        public void BeginInitForm( )
        {
            IsInitializing = true;
        }

        /// <summary>
        /// The flag is cleared before OnEndInit runs; in the opposite order, the UpdateShape that
        /// OnEndInit triggers would still see IsInitializing as true.
        /// </summary>
        public void EndInitForm( )
        {
            IsInitializing = false;
            OnEndInit();
        }

        /// <summary>
        /// Derived classes can override this to do more at the end of initialization; without a
        /// call to base, the final UpdateShape is skipped.
        /// </summary>
        protected virtual void OnEndInit( )
        {
            this.UpdateShape();
        }

        /// <summary>
        /// Snaps the point that (dX, dY) would reach after the proposed changes and rewrites the
        /// changes so that the point lands exactly on the snap. For example, with dX = 10 and
        /// dHorizontalChange = 7 the target is 17; if the snap returns 20, dHorizontalChange
        /// becomes 10. The ref parameters come in vertical, horizontal order, the reverse of
        /// Point's X, Y. When snapping is off, both are left untouched and false is returned.
        /// </summary>
        protected bool GetSnappedDeltaForPoint( double dX,
                                                double dY,
                                                ref double dVerticalChange,
                                                ref double dHorizontalChange )
        {
            if( IsSnapToGridEnabled &&
                PointSnapMethod != null )
            {
                //We have to be sure to snap to the right values
                double shpTop = dY + dVerticalChange;
                double shpLeft = dX + dHorizontalChange;

                Point shpSnapPoint = PointSnapMethod( new Point( shpLeft,
                                                                 shpTop ),
                                                      0,
                                                      0 );

                //Find the horizontal and vertical movements corresponding to the snap
                dVerticalChange = shpSnapPoint.Y - dY;
                dHorizontalChange = shpSnapPoint.X - dX;

                return true;
            }
            return false;
        }

        /// <summary>
        /// Adjusts a proposed whole-figure drag so that the top or bottom edge (vertical drag) or
        /// the left or right edge (horizontal drag) lands on a snap position. Both edges on the
        /// moving axis are snapped, and one of the two resulting offsets is chosen. Offsets are
        /// measured from the current X or Y, not from the dragged position.
        /// </summary>
        internal bool GetSnappedDeltaForMove( ref double dVerticalChange,
                                              ref double dHorizontalChange )
        {
            if( IsSnapToGridEnabled &&
                PointSnapMethod != null )
            {
                //We have to be sure to snap to the right values
                //So, calculate all borders
                double left = X + dHorizontalChange;
                double top = Y + dVerticalChange;
                // Right and bottom use Width and Height, which are NaN until set, so they must
                // hold real values for the trailing-edge snaps to mean anything.
                double right = X + Width + dHorizontalChange;
                double bottom = Y + Height + dVerticalChange;

                double topSnap,
                       bottomSnap,
                       vertChange,
                       horChange;
                double leftSnap;
                // Only the dominant axis moves. When |dVerticalChange| >= |dHorizontalChange|
                // (ties go vertical), the vertical branch runs and the horizontal change is
                // zeroed, otherwise the reverse. For example, a horizontal change of -3 with a
                // vertical change of 8 takes the vertical branch and returns a horizontal change
                // of 0.
                double rightSnap;

                //If the vertical change is larger than the horizontal change, we want to move vertically regardless
                //If the horizontal change is larger, we want to move horizontally regardless
                if( Math.Abs( dVerticalChange ) >= Math.Abs( dHorizontalChange ) )
                {
                    //Find the corresponding snap point for each border
                    //The horizontal value (first parameter of the point structure)
                    //is ignored in this case (top sticks to top and bottom to bottom)
                    if( dVerticalChange < 0 )
                    {
                        // Upward drag: both edges are snapped with vertical direction -1 so the
                        // snap function knows the direction of movement. X is passed as 0 because
                        // only .Y is read.
                        topSnap = PointSnapMethod( new Point( 0,
                                                              top ),
                                                   0,
                                                   -1 ).Y;
                        bottomSnap = PointSnapMethod( new Point( 0,
                                                                 bottom ),
                                                      0,
                                                      -1 ).Y;

                        //Find the horizontal and vertical movements corresponding to the snap
                        vertChange = topSnap - Y;
                        // In this branch vertChange is the offset that puts the top edge on its
                        // snap, and horChange is the offset that puts the bottom edge on its snap.
                        horChange = bottomSnap - ( Y + Height );

                        //Now, check if there is a potential problem
                        //Quadrant check wouldn't work here
                        if( vertChange < 0 &&
                            vertChange > horChange )
                        {
                            // Taken when the top offset is negative and nearer zero than the
                            // bottom one. The next branches take the bottom offset when it is
                            // greater or equal, and any non-negative top offset gives 0. For
                            // example, with Y = 100, Height = 50 and a drag of -7: if the snap
                            // returns 90 for the top (93) and 142 for the bottom (143), the
                            // offsets are -10 and -8, and -8 is chosen.
                            dVerticalChange = vertChange;
                        }
                        else if( vertChange < 0 &&
                                 vertChange < horChange )
                        {
                            dVerticalChange = horChange;
                        }
                        else if( vertChange < 0 &&
                                 vertChange == horChange )
                        {
                            dVerticalChange = horChange;
                        }
                        else
                        {
                            // A top offset of zero or more cancels the vertical move entirely,
                            // even though the drag was upward.
                            dVerticalChange = 0;
                        }
                    }
                    else
                    {
                        //Find the corresponding snap point for each border
                        //The horizontal value (first parameter of the point structure)
                        //is ignored in this case (top sticks to top and bottom to bottom)
                        topSnap = PointSnapMethod( new Point( 0,
                                                              top ),
                                                   0,
                                                   1 ).Y;
                        // Downward drag: same edge snapping, with vertical direction 1.
                        bottomSnap = PointSnapMethod( new Point( 0,
                                                                 bottom ),
                                                      0,
                                                      1 ).Y;

                        //Find the horizontal and vertical movements corresponding to the snap
                        vertChange = topSnap - Y;
                        horChange = bottomSnap - ( Y + Height );

                        //Now, check if there is a potential problem
                        //Quadrant check wouldn't work here
                        if( horChange >= 0 &&
                            vertChange < horChange )
                        {
                            // Taken when the bottom offset is non-negative and larger than the top
                            // one. The bottom offset wins when the top one is non-negative and
                            // larger or equal; everything else gives 0. For example, with Y = 100,
                            // Height = 50 and a drag of +7: if the snap returns 110 for the top
                            // (107) and 158 for the bottom (157), the offsets are 10 and 8, and 8
                            // is chosen.
                            dVerticalChange = vertChange;
                        }
                        else if( vertChange >= 0 &&
                                 vertChange > horChange )
                        {
                            dVerticalChange = horChange;
                        }
                        else if( vertChange >= 0 &&
                                 vertChange == horChange )
                        {
                            dVerticalChange = horChange;
                        }
                        else
                        {
                            dVerticalChange = 0;
                        }
                    }

                    // The vertical branch is finished; any horizontal movement is discarded for
                    // this call.
                    dHorizontalChange = 0;
                }
                else
                {
                    // Mirror of the vertical logic for the left and right edges: here horChange
                    // holds the left-edge offset from X and vertChange the right-edge offset from
                    // X + Width, and the Y passed to the snap is 0.
                    if( dHorizontalChange < 0 )
                    {
                        //Find the corresponding snap point for each border
                        //The vertical value (second parameter of the point structure)
                        //is ignored in this case (left sticks to left and right to right)
                        leftSnap = PointSnapMethod( new Point( left,
                                                               0 ),
                                                    -1,
                                                    0 ).X;
                        rightSnap = PointSnapMethod( new Point( right,
                                                                0 ),
                                                     -1,
                                                     0 ).X;

                        //Find the horizontal and vertical movements corresponding to the snap
                        horChange = leftSnap - X;
                        vertChange = rightSnap - ( X + Width );

                        //Now, check if there is a potential problem
                        //Quadrant check won't work
                        if( horChange < 0 &&
                            horChange > vertChange )
                        {
                            // Leftward drag: when the left offset is negative, the larger (nearer
                            // zero) of the two offsets is taken, with ties going to the left one;
                            // otherwise 0. For example, with X = 40, Width = 30 and a drag of -6:
                            // if the snap returns 30 for the left (34) and 62 for the right (64),
                            // the offsets are -10 and -8, and -8 is chosen.
                            dHorizontalChange = horChange;
                        }
                        else if( horChange < 0 &&
                                 horChange < vertChange )
                        {
                            dHorizontalChange = vertChange;
                        }
                        else if( horChange < 0 &&
                                 horChange == vertChange )
                        {
                            dHorizontalChange = horChange;
                        }
                        else
                        {
                            dHorizontalChange = 0;
                        }
                    }
                    else
                    {
                        //Find the corresponding snap point for each border
                        //The vertical value (second parameter of the point structure)
                        //is ignored in this case (left sticks to left and right to right)
                        leftSnap = PointSnapMethod( new Point( left,
                                                               0 ),
                                                    1,
                                                    0 ).X;
                        rightSnap = PointSnapMethod( new Point( right,
                                                                0 ),
                                                     1,
                                                     0 ).X;

                        //Find the horizontal and vertical movements corresponding to the snap
                        horChange = leftSnap - X;
                        vertChange = rightSnap - ( X + Width );

                        //Now, check if there is a potential problem
                        //Quadrant check won't work
                        if( vertChange >= 0 &&
                            horChange < vertChange )
                        {
                            // Rightward drag: when both offsets are non-negative the smaller is
                            // taken, with ties going to the left-edge offset. Two negative offsets
                            // give 0.
                            dHorizontalChange = horChange;
                        }
                        else if( horChange >= 0 &&
                                 horChange > vertChange )
                        {
                            dHorizontalChange = vertChange;
                        }
                        else if( horChange >= 0 &&
                                 horChange == vertChange )
                        {
                            dHorizontalChange = horChange;
                        }
                        else
                        {
                            dHorizontalChange = 0;
                        }
                    }

                    // The horizontal branch is finished; any vertical movement is discarded.
                    dVerticalChange = 0;
                }

                // Returns true whenever snapping is active, even if both changes ended up as 0.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds this figure to the current selection without clearing the others, and signals an
        /// expansion rather than a replacement.
        /// </summary>
        public void SelectWithoutDeselect( )
        {
            IsSelected = true;
            m_oAutoFormContainer.RaiseSelectionExpanded( this );
        }

        /// <summary>
        /// Keyboard.Modifiers is compared for exact equality. Ctrl alone or Shift alone toggles
        /// this figure within the selection; no modifier, or a combination such as Ctrl+Shift,
        /// takes the plain path. On the plain path, a click on a figure that is already selected
        /// leaves the whole multi-selection in place; otherwise the selection is replaced by this
        /// figure alone.
        /// </summary>
        public void SelectRegardMultiSelect( )
        {
            if( Keyboard.Modifiers != ModifierKeys.Control &&
                Keyboard.Modifiers != ModifierKeys.Shift )
            {
                if( !m_oAutoFormContainer.IsSelect( this ) )
                {
                    Select( );
                }
            }
            else
            {
                if( m_oAutoFormContainer.IsSelect( this ) )
                {
                    Deselect( );
                }
                else
                {
                    SelectWithoutDeselect();
                }
            }
        }

        /// <summary>
        /// The LINQ Reverse() buffers the selected items before yielding them, so each Deselect
        /// removing a figure from the container's list through OnIsSelectedChanged does not disturb
        /// the loop. If this figure was already selected, it is deselected in the loop and selected
        /// again, so SelectionChanged is raised for it twice.
        /// </summary>
        public void Select( )
        {
            foreach( AutoFormFigure oFigure in m_oAutoFormContainer.AllSelectedItems.Reverse() )
            {
                oFigure.Deselect();
            }
            IsSelected = true;
            m_oAutoFormContainer.RaiseSelectionChanged( this );
        }

        /// <summary>
        /// RaiseSelectionChanged fires even if the figure was not selected; removal from the
        /// selection list happens only on an actual change, through the property callback.
        /// </summary>
        public void Deselect( )
        {
            IsSelected = false;
            m_oAutoFormContainer.RaiseSelectionChanged( this );
        }

        /// <summary>
        /// The base body does nothing. The arguments here are horizontal then vertical, the reverse
        /// of the ref order in the snap helpers.
        /// </summary>
        public virtual void MoveRelative( double dHorizontalChange,
                                          double dVerticalChange )
        {
        }

        /// <summary>
        /// The base body only checks IsInitializing and returns either way; overrides supply the
        /// real shape update.
        /// </summary>
        public virtual void UpdateShape( )
        {
            if( IsInitializing )
            {
                return;
            }
        }

        /// <summary>
        /// Only the new container is told about the figure; the container reference held before is
        /// simply overwritten.
        /// </summary>
        public void AddToContainer( AutoFormContainer oAutoFormContainer )
        {
            m_oAutoFormContainer = oAutoFormContainer;
            m_oAutoFormContainer.AddAutoForm( this );
        }

        /// <summary>
        /// Same as AddToContainer, except that the container places the figure at iIndex;
        /// InsertAutoForm decides what the index means.
        /// </summary>
        public void InsertInContainer( AutoFormContainer oAutoFormContainer,
                                       int iIndex )
        {
            m_oAutoFormContainer = oAutoFormContainer;
            m_oAutoFormContainer.InsertAutoForm( iIndex,
                                                 this );
        }

        #endregion

        /// <summary>
        /// StartMove is called before the selection changes, using the position the container
        /// computes from the event. Marking the event handled stops it from bubbling to ancestor
        /// elements.
        /// </summary>
        private void m_oShapeCanvas_MouseLeftButtonDown( object sender,
                                                         MouseButtonEventArgs e )
        {
            m_oAutoFormContainer.StartMove( this, m_oAutoFormContainer.GetPosition( e ) );
            SelectRegardMultiSelect();
            e.Handled = true;
        }

        /// <summary>
        /// Unlike button-down, this event is not marked handled, so it keeps bubbling after
        /// EndMove.
        /// </summary>
        private void m_oShapeCanvas_MouseLeftButtonUp( object sender,
                                                       MouseButtonEventArgs e )
        {
            m_oAutoFormContainer.EndMove();
        }

        private void m_oShapeCanvas_MouseLeave( object sender,
                                                MouseEventArgs e )
        {
            IsMouseOverAutoForm = false;
        }

        private void m_oShapeCanvas_MouseEnter( object sender,
                                                MouseEventArgs e )
        {
            IsMouseOverAutoForm = true;
        }

        #region fields

        /// <summary>
        /// Null for a figure built without a container until AddToContainer or InsertInContainer
        /// sets it, and null again after Dispose.
        /// </summary>
        private AutoFormContainer m_oAutoFormContainer;
        private Canvas m_oShapeCanvas;

        #endregion

        #region members

        #region IDisposable Members

        /// <summary>
        /// Public entry to the dispose pattern; derived classes extend cleanup by overriding
        /// Dispose(bool). A second call just clears the same references again.
        /// </summary>
        public void Dispose( )
        {
            Dispose( true );
            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// Only references are dropped. Afterwards ShapeCanvas returns null, and any method that
        /// reaches the container throws NullReferenceException. The Fill binding made in the
        /// constructor still points at the original transfer object.
        /// </summary>
        protected virtual void Dispose( bool disposing )
        {
            if( disposing )
            {
                m_oAutoFormContainer = null;
                m_oShapeCanvas = null;
                TransferObject = null;
                Shape = null;
            }
        }

        #endregion

        #endregion
    }
}
