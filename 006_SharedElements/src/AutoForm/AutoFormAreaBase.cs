/*
 * Builds a rectangular, resizable figure whose corners are kept in two dependency properties,
 * TopLeft and BottomRight. Both are two-way bound to a TransferAutoFormArea, so edits flow back to
 * that object. The constructor binds those points and the stroke settings, then adds a mouse-over
 * ring, a selection frame and eight drag thumbs to ShapeCanvas, all placed and sized by bindings
 * to the figure's own Width and Height. Each thumb drag runs three handlers: start registers the
 * move with the AutoFormContainer and sets its child-handled flag, delta resizes this figure and
 * the other selected ones through the container, and completion clears the flag and ends the move.
 * By default a change to either corner point calls UpdatePosition.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;
using SharedElements.Converter;
using TransferFormat.AutoForm;

namespace SharedElements.AutoForm {
    /// <summary>
    /// Abstract: concrete area figures derive from it and can override the corner-change hooks and
    /// UpdateSize to redraw their own shape.
    /// </summary>
    public abstract class AutoFormAreaBase : AutoFormFigure {
        #region Members

        /// <summary>
        /// Registered with a change callback and no explicit default, so the point starts at (0,0)
        /// until the binding made in InitComponents supplies the transfer object's value.
        /// </summary>
        public static readonly DependencyProperty TopLeftProperty =
            DependencyProperty.Register("TopLeft", typeof (Point), typeof (AutoFormAreaBase),
                                        new FrameworkPropertyMetadata(TopLeftChanged));

        /// <summary>
        /// Same scheme as TopLeft: starts at (0,0), and every change is routed through
        /// BottomRightChanged.
        /// </summary>
        public static readonly DependencyProperty BottomRightProperty =
            DependencyProperty.Register("BottomRight", typeof (Point), typeof (AutoFormAreaBase),
                                        new FrameworkPropertyMetadata(BottomRightChanged));

        /// <summary>
        /// RelativeTopLeft and RelativeBottomRight are plain stored points with default (0,0) and
        /// no change callback, so setting them does not trigger UpdatePosition the way TopLeft and
        /// BottomRight do.
        /// </summary>
        public static readonly DependencyProperty RelativeTopLeftProperty =
            DependencyProperty.Register("RelativeTopLeft", typeof (Point), typeof (AutoFormAreaBase),
                                        new UIPropertyMetadata(new Point()));

        public static readonly DependencyProperty RelativeBottomRightProperty =
            DependencyProperty.Register("RelativeBottomRight", typeof (Point), typeof (AutoFormAreaBase),
                                        new UIPropertyMetadata(new Point()));

        public const int MinAreaWidth = 10;
        public const int MinAreaHeight = 10;
        public const int InitWidth = 50;
        public const int InitHeight = 50;

        #endregion

        #region Constructor & Init

        /// <summary>
        /// The base constructor runs first, then the bindings and decorations are created, and only
        /// then UpdatePosition runs, so the first positioning already sees the bound TopLeft and
        /// BottomRight.
        /// </summary>
        public AutoFormAreaBase(AutoFormContainer oAutoFormContainer, TransferAutoFormArea oTransferObject)
            : base(oAutoFormContainer, oTransferObject) {
            InitComponents(oTransferObject);
            UpdatePosition();
        }

        /// <summary>
        /// Creates every binding and child visual between BeginInitForm and EndInitForm. The order
        /// of the ShapeCanvas children matters: the two decoration rectangles are inserted at
        /// indexes 0 and 1, so they sit beneath the figure's existing children. The thumbs are
        /// appended, so they draw on top and get the mouse first.
        /// </summary>
        private void InitComponents(TransferAutoFormArea oTransferObject) {
            BeginInitForm();

            // TwoWay with UpdateSourceTrigger.PropertyChanged means every assignment to TopLeft,
            // including those in the edge drag handlers, is written straight back to the transfer
            // object's TopLeft, and changes there flow back here.
            Binding oTopLeftBinding = new Binding("TopLeft");
            oTopLeftBinding.Source = oTransferObject;
            oTopLeftBinding.Mode = BindingMode.TwoWay;
            oTopLeftBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.SetBinding(TopLeftProperty, oTopLeftBinding);

            Binding oEndPointBinding = new Binding("BottomRight");
            oEndPointBinding.Source = oTransferObject;
            oEndPointBinding.Mode = BindingMode.TwoWay;
            oEndPointBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            this.SetBinding(BottomRightProperty, oEndPointBinding);

            // Stroke, thickness and dash pattern bindings set no mode, so each uses the target
            // property's default mode, unlike the two point bindings above, which are explicitly
            // two-way.
            Binding oStrokeBinding = new Binding("Stroke");
            oStrokeBinding.Source = oTransferObject;
            this.SetBinding(StrokeProperty, oStrokeBinding);

            Binding oStrokeThicknessBinding = new Binding("StrokeThickness");
            oStrokeThicknessBinding.Source = oTransferObject;
            this.SetBinding(StrokeThicknessProperty, oStrokeThicknessBinding);

            Binding oStrokeDashArrayBinding = new Binding("StrokeDashArray");
            oStrokeDashArrayBinding.Source = oTransferObject;
            this.SetBinding(StrokeDashArrayProperty, oStrokeDashArrayBinding);

            // Selection Decoration
            Binding oSelectionBinding = new Binding("IsSelected");
            // One binding object serves as the Visibility source for the selection frame and all
            // eight thumbs, so they appear and disappear together with IsSelected;
            // BooleanToVisibilityConverter shows them when the value is true.
            oSelectionBinding.Source = this;
            oSelectionBinding.Converter = new BooleanToVisibilityConverter();

            // The mouse-over binding drives only the outer ring's Visibility, following
            // IsMouseOverAutoForm.
            Binding oMouseOverBinding = new Binding("IsMouseOverAutoForm");
            oMouseOverBinding.Source = this;
            oMouseOverBinding.Converter = new BooleanToVisibilityConverter();

            // MouseOver decoration
            Rectangle oMouseOverRectagle = new Rectangle();
            // The ring has a stroke thickness of 6 and is placed at (-8,-8), so it lies outside
            // the figure's own area. Its width and height come from the figure's Width and Height
            // through DoubleValueSubstractConverter with parameter -16, which pairs with the
            // 8-unit offset on each side.
            oMouseOverRectagle.Opacity = MouseOverOpacity;
            oMouseOverRectagle.Stroke = MouseOverColor;
            oMouseOverRectagle.StrokeThickness = 6;
            // Index 0 puts the ring beneath every other canvas child, including the selection
            // frame inserted at index 1 next.
            this.ShapeCanvas.Children.Insert(0, oMouseOverRectagle);
            Canvas.SetLeft(oMouseOverRectagle, -8);
            Canvas.SetTop(oMouseOverRectagle, -8);
            Binding oMouseOverRectWidthBinding = new Binding("Width");
            oMouseOverRectWidthBinding.Source = this;
            oMouseOverRectWidthBinding.Converter = new DoubleValueSubstractConverter();
            oMouseOverRectWidthBinding.ConverterParameter = -16;
            oMouseOverRectagle.SetBinding(WidthProperty, oMouseOverRectWidthBinding);
            Binding oMouseOverRectHeightBinding = new Binding("Height");
            oMouseOverRectHeightBinding.Converter = new DoubleValueSubstractConverter();
            oMouseOverRectHeightBinding.ConverterParameter = -16;
            oMouseOverRectHeightBinding.Source = this;
            oMouseOverRectagle.SetBinding(HeightProperty, oMouseOverRectHeightBinding);
            oMouseOverRectagle.SetBinding(VisibilityProperty, oMouseOverBinding);

            // Selected decoration
            Rectangle oDecorationRectangle = new Rectangle();
            // A fill with alpha 2 out of 255 is practically invisible, but a non-null fill makes
            // WPF hit-test the whole interior of the rectangle, not just its stroke.
            oDecorationRectangle.Fill = new SolidColorBrush(Color.FromArgb(2, 0, 0, 0));
            oDecorationRectangle.StrokeThickness = 2.5;
            oDecorationRectangle.Opacity = SelectionOpacity;
            oDecorationRectangle.Stroke = SelectionColor;
            this.ShapeCanvas.Children.Insert(1, oDecorationRectangle);
            // The frame sits at (-4,-4) with converter parameter -8, half the ring's offsets, so
            // it lies between the figure's edge and the mouse-over ring.
            Canvas.SetLeft(oDecorationRectangle, -4);
            Canvas.SetTop(oDecorationRectangle, -4);
            // The ring's binding variables are reassigned to new Binding objects here; the ring
            // keeps the bindings it was already given.
            oMouseOverRectWidthBinding = new Binding("Width");
            oMouseOverRectWidthBinding.Source = this;
            oMouseOverRectWidthBinding.Converter = new DoubleValueSubstractConverter();
            oMouseOverRectWidthBinding.ConverterParameter = -8;
            oDecorationRectangle.SetBinding(WidthProperty, oMouseOverRectWidthBinding);
            oMouseOverRectHeightBinding = new Binding("Height");
            oMouseOverRectHeightBinding.Converter = new DoubleValueSubstractConverter();
            oMouseOverRectHeightBinding.ConverterParameter = -8;
            oMouseOverRectHeightBinding.Source = this;
            oDecorationRectangle.SetBinding(HeightProperty, oMouseOverRectHeightBinding);
            oDecorationRectangle.SetBinding(VisibilityProperty, oSelectionBinding);

            // Four shared placement bindings are used by the thumbs. The two Middle ones pass
            // Width or Height with parameter SelectionThumbSize/2 to
            // DoubleValueSubstractConverter, for thumbs on the right or bottom edge. The two
            // Center ones pass Width or Height to CenterBetweenConverter, for thumbs halfway along
            // an edge. The Vertical ones read Width and feed Canvas.Left; the Horizontal ones read
            // Height and feed Canvas.Top.
            Binding oVerticalMiddleBinding = new Binding("Width");
            oVerticalMiddleBinding.Source = this;
            oVerticalMiddleBinding.Converter = new DoubleValueSubstractConverter();
            oVerticalMiddleBinding.ConverterParameter = SelectionThumbSize/2;

            Binding oHorizontalMiddleBinding = new Binding("Height");
            oHorizontalMiddleBinding.Source = this;
            oHorizontalMiddleBinding.Converter = new DoubleValueSubstractConverter();
            oHorizontalMiddleBinding.ConverterParameter = SelectionThumbSize / 2;

            Binding oHorizontalCenterBinding = new Binding("Height");
            oHorizontalCenterBinding.Source = this;
            oHorizontalCenterBinding.Converter = new CenterBetweenConverter();
            oHorizontalCenterBinding.ConverterParameter = SelectionThumbSize;

            Binding oVerticalCenterBinding = new Binding("Width");
            oVerticalCenterBinding.Source = this;
            oVerticalCenterBinding.Converter = new CenterBetweenConverter();
            oVerticalCenterBinding.ConverterParameter = SelectionThumbSize;

            // The cursors are read from properties on this figure, giving each thumb the resize
            // cursor for its direction: NWSE for top-left and bottom-right, NESW for top-right and
            // bottom-left, NS for the top and bottom middles, and WE for the left and right
            // middles.
            Binding oVerticalSizeCursorBinding = new Binding("SizeNSCursor");
            oVerticalSizeCursorBinding.Source = this;
            Binding oHorizontalSizeCursorBinding = new Binding("SizeWECursor");
            oHorizontalSizeCursorBinding.Source = this;
            Binding oDiagonalSizeCursorDiagonalTLBinding = new Binding("SizeNWSECursor");
            oDiagonalSizeCursorDiagonalTLBinding.Source = this;
            Binding oDiagonalSizeCursorDiagonalBLBinding = new Binding("SizeNESWCursor");
            oDiagonalSizeCursorDiagonalBLBinding.Source = this;

            // TLSelectionThumb
            Thumb oTLThumb = new Thumb();
            // Each thumb wires DragStarted, DragDelta and DragCompleted to one handler trio for
            // its direction. The top-left thumb uses the NW trio and is centred on the figure's
            // origin by offsetting half its size on both axes; with a thumb size of 8, Left and
            // Top are both -4.
            oTLThumb.AddHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(m_oNW_DragCompleted));
            oTLThumb.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(m_oNW_DragDelta));
            oTLThumb.AddHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(m_oNW_DragStarted));
            oTLThumb.Background = SelectionColor;
            oTLThumb.Opacity = SelectionOpacity;
            oTLThumb.Width = SelectionThumbSize;
            oTLThumb.Height = SelectionThumbSize;
            ShapeCanvas.Children.Add(oTLThumb);
            Canvas.SetTop(oTLThumb, -SelectionThumbSize/2);
            Canvas.SetLeft(oTLThumb, -SelectionThumbSize/2);
            oTLThumb.SetBinding(VisibilityProperty, oSelectionBinding);
            oTLThumb.SetBinding(CursorProperty, oDiagonalSizeCursorDiagonalTLBinding);

            // TMSelectionThumb
            Thumb oTMThumb = new Thumb();
            // Top-middle thumb: a fixed Top half a thumb above the top edge, and a Left taken from
            // the Width center binding, so it stays centred as Width changes.
            oTMThumb.AddHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(m_oN_DragCompleted));
            oTMThumb.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(m_oN_DragDelta));
            oTMThumb.AddHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(m_oN_DragStarted));
            oTMThumb.Background = SelectionColor;
            oTMThumb.Opacity = SelectionOpacity;
            oTMThumb.Width = SelectionThumbSize;
            oTMThumb.Height = SelectionThumbSize;
            ShapeCanvas.Children.Add(oTMThumb);
            Canvas.SetTop(oTMThumb, -SelectionThumbSize/2);
            oTMThumb.SetBinding(Canvas.LeftProperty, oVerticalCenterBinding);
            oTMThumb.SetBinding(VisibilityProperty, oSelectionBinding);
            oTMThumb.SetBinding(CursorProperty, oVerticalSizeCursorBinding);

            // TRSelectionThumb
            Thumb oTRThumb = new Thumb();
            // Top-right thumb: its Left follows the Width-based right-edge binding, so it tracks
            // the right edge while its Top stays fixed.
            oTRThumb.AddHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(m_oNE_DragCompleted));
            oTRThumb.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(m_oNE_DragDelta));
            oTRThumb.AddHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(m_oNE_DragStarted));
            oTRThumb.Background = SelectionColor;
            oTRThumb.Opacity = SelectionOpacity;
            oTRThumb.Width = SelectionThumbSize;
            oTRThumb.Height = SelectionThumbSize;
            ShapeCanvas.Children.Add(oTRThumb);
            Canvas.SetTop(oTRThumb, -SelectionThumbSize/2);
            oTRThumb.SetBinding(Canvas.LeftProperty, oVerticalMiddleBinding);
            oTRThumb.SetBinding(VisibilityProperty, oSelectionBinding);
            oTRThumb.SetBinding(CursorProperty, oDiagonalSizeCursorDiagonalBLBinding);

            // MREndSelectionThumb
            Thumb oMREndThumb = new Thumb();
            // Middle-right thumb: Top from the Height center binding and Left from the right-edge
            // binding, so both coordinates follow the size.
            oMREndThumb.AddHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(m_oE_DragCompleted));
            oMREndThumb.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(m_oE_DragDelta));
            oMREndThumb.AddHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(m_oE_DragStarted));
            oMREndThumb.Background = SelectionColor;
            oMREndThumb.Opacity = SelectionOpacity;
            oMREndThumb.Width = SelectionThumbSize;
            oMREndThumb.Height = SelectionThumbSize;
            ShapeCanvas.Children.Add(oMREndThumb);
            oMREndThumb.SetBinding(Canvas.TopProperty, oHorizontalCenterBinding);
            oMREndThumb.SetBinding(Canvas.LeftProperty, oVerticalMiddleBinding);
            oMREndThumb.SetBinding(VisibilityProperty, oSelectionBinding);
            oMREndThumb.SetBinding(CursorProperty, oHorizontalSizeCursorBinding);

            // BREndSelectionThumb
            Thumb oBREndThumb = new Thumb();
            // Bottom-right thumb: both coordinates come from the two Middle bindings, keeping it
            // on the far corner as Width and Height change.
            oBREndThumb.AddHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(m_oSE_DragCompleted));
            oBREndThumb.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(m_oSE_DragDelta));
            oBREndThumb.AddHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(m_oSE_DragStarted));
            oBREndThumb.Background = SelectionColor;
            oBREndThumb.Opacity = SelectionOpacity;
            oBREndThumb.Width = SelectionThumbSize;
            oBREndThumb.Height = SelectionThumbSize;
            ShapeCanvas.Children.Add(oBREndThumb);
            oBREndThumb.SetBinding(Canvas.TopProperty, oHorizontalMiddleBinding);
            oBREndThumb.SetBinding(Canvas.LeftProperty, oVerticalMiddleBinding);
            oBREndThumb.SetBinding(VisibilityProperty, oSelectionBinding);
            oBREndThumb.SetBinding(CursorProperty, oDiagonalSizeCursorDiagonalTLBinding);

            // MBEndSelectionThumb
            Thumb oMBEndThumb = new Thumb();
            // Bottom-middle thumb: Top from the bottom-edge binding, Left from the Width center
            // binding.
            oMBEndThumb.AddHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(m_oS_DragCompleted));
            oMBEndThumb.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(m_oS_DragDelta));
            oMBEndThumb.AddHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(m_oS_DragStarted));
            oMBEndThumb.Background = SelectionColor;
            oMBEndThumb.Opacity = SelectionOpacity;
            oMBEndThumb.Width = SelectionThumbSize;
            oMBEndThumb.Height = SelectionThumbSize;
            ShapeCanvas.Children.Add(oMBEndThumb);
            oMBEndThumb.SetBinding(Canvas.TopProperty, oHorizontalMiddleBinding);
            oMBEndThumb.SetBinding(Canvas.LeftProperty, oVerticalCenterBinding);
            oMBEndThumb.SetBinding(VisibilityProperty, oSelectionBinding);
            oMBEndThumb.SetBinding(CursorProperty, oVerticalSizeCursorBinding);

            // BLEndSelectionThumb
            Thumb oBLEndThumb = new Thumb();
            // Bottom-left thumb: a fixed Left at minus half a thumb, with Top following the bottom
            // edge through the Height binding.
            oBLEndThumb.AddHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(m_oSW_DragCompleted));
            oBLEndThumb.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(m_oSW_DragDelta));
            oBLEndThumb.AddHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(m_oSW_DragStarted));
            oBLEndThumb.Background = SelectionColor;
            oBLEndThumb.Opacity = SelectionOpacity;
            oBLEndThumb.Width = SelectionThumbSize;
            oBLEndThumb.Height = SelectionThumbSize;
            ShapeCanvas.Children.Add(oBLEndThumb);
            oBLEndThumb.SetBinding(Canvas.TopProperty, oHorizontalMiddleBinding);
            Canvas.SetLeft(oBLEndThumb, -SelectionThumbSize/2);
            oBLEndThumb.SetBinding(VisibilityProperty, oSelectionBinding);
            oBLEndThumb.SetBinding(CursorProperty, oDiagonalSizeCursorDiagonalBLBinding);

            // MLSelectionThumb
            Thumb oMLThumb = new Thumb();
            // Middle-left thumb: a fixed Left, and Top from the Height center binding, so it stays
            // halfway down the left edge.
            oMLThumb.AddHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(m_oW_DragCompleted));
            oMLThumb.AddHandler(Thumb.DragDeltaEvent, new DragDeltaEventHandler(m_oW_DragDelta));
            oMLThumb.AddHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(m_oW_DragStarted));
            oMLThumb.Background = SelectionColor;
            oMLThumb.Opacity = SelectionOpacity;
            oMLThumb.Width = SelectionThumbSize;
            oMLThumb.Height = SelectionThumbSize;
            ShapeCanvas.Children.Add(oMLThumb);
            oMLThumb.SetBinding(Canvas.TopProperty, oHorizontalCenterBinding);
            Canvas.SetLeft(oMLThumb, -SelectionThumbSize/2);
            oMLThumb.SetBinding(VisibilityProperty, oSelectionBinding);
            oMLThumb.SetBinding(CursorProperty, oHorizontalSizeCursorBinding);

            // Closes the bracket opened by BeginInitForm at the start of this method.
            EndInitForm();
        }

        #endregion

        #region Properties

        //TopLeftPoint 
        /// <summary>
        /// TopLeft Point
        /// </summary>
        public Point TopLeft {
            get { return (Point) GetValue(TopLeftProperty); }
            set { SetValue(TopLeftProperty, value); }
        }

        /// <summary>
        /// Static callback required by the dependency property system; it forwards the new value to
        /// the virtual instance hook so subclasses can react to it.
        /// </summary>
        private static void TopLeftChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
            (sender as AutoFormAreaBase).OnTopLeftChanged((Point) e.NewValue);
        }

        /// <summary>
        /// The default reaction reruns UpdatePosition; an override that does not call the base
        /// skips that repositioning.
        /// </summary>
        protected virtual void OnTopLeftChanged(Point oTopLeft) {
            UpdatePosition();
        }

        //BottomRight 
        /// <summary>
        /// BottomRight Point
        /// </summary>
        public Point BottomRight {
            get { return (Point) GetValue(BottomRightProperty); }
            set { SetValue(BottomRightProperty, value); }
        }

        /// <summary>
        /// Mirrors TopLeftChanged for the bottom-right corner.
        /// </summary>
        private static void BottomRightChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e) {
            (sender as AutoFormAreaBase).OnBottomRightChanged((Point) e.NewValue);
        }

        /// <summary>
        /// Like OnTopLeftChanged, the default only reruns UpdatePosition, so both corners lead to
        /// the same repositioning.
        /// </summary>
        protected virtual void OnBottomRightChanged(Point oEndPoint) {
            UpdatePosition();
        }

        //RelativeTopLeft 
        public Point RelativeTopLeft {
            get { return (Point) GetValue(RelativeTopLeftProperty); }
            set { SetValue(RelativeTopLeftProperty, value); }
        }

        public Point RelativeBottomRight {
            get { return (Point) GetValue(RelativeBottomRightProperty); }
            set { SetValue(RelativeBottomRightProperty, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Returns without drawing while IsInitializing is true; otherwise it redraws through
        /// UpdateShape. The corner drag handlers call it only after EndInitForm.
        /// </summary>
        internal virtual void UpdateSize() {
            if (IsInitializing) {
                return;
            }

            UpdateShape();
        }

        #region Moving

        /// <summary>
        /// Moves by writing a whole new rectangle to the transfer object, keeping the current size.
        /// For example, TopLeft (10,20) with changes (5,-3) and a 50 by 50 size gives
        /// Rect(15,17,50,50).
        /// </summary>
        public override void MoveRelative(double dHorizontalChange, double dVerticalChange) {
            (TransferObject as TransferAutoFormArea).Rect =
                new System.Windows.Rect(TopLeft.X + dHorizontalChange, TopLeft.Y + dVerticalChange,
                                        Width, Height);
        }

        #region Sizing

        // NorthWest/Top/Left
        private void m_oNW_DragStarted(object sender, DragStartedEventArgs e) {
            // Registers this figure and the current mouse position with the container as the start
            // of a move, then sets AutoFormMovingIsHandledByChild. Every thumb's start handler
            // does these same two steps.
            this.AutoFormContainer.StartMove(this, this.AutoFormContainer.GetMousePosition());
            this.AutoFormContainer.AutoFormMovingIsHandledByChild = true;
        }

        private void m_oNW_DragDelta(object sender, DragDeltaEventArgs e) {
            // Resizing runs only while the container's Behavior is None; under any other behavior
            // the drag deltas are ignored.
            if (this.AutoFormContainer.Behavior == AutoFormBehavior.None) {
                double vertical = e.VerticalChange;
                double horizontal = e.HorizontalChange;
                // GetSnappedDeltaForPoint takes the dragged corner, here (X, Y), and updates the
                // deltas by ref; the vertical argument comes before the horizontal one.
                GetSnappedDeltaForPoint(X, Y, ref vertical, ref horizontal);
                // dHeight holds X, not a height, and dY holds Y; both are read before the
                // container resizes this figure.
                double dHeight = X;
                double dY = Y;
                // The container resizes this figure and returns an effective height change.
                // Afterwards, horizontal and vertical are recomputed from how far X and Y actually
                // moved. For example, X going from 100 to 96 gives horizontal -4 whatever the
                // snapped delta was, so the other selected figures and the event receive the
                // change that was applied.
                double dEffectiveHeightChange = this.AutoFormContainer.SizeNorthWest(this, horizontal, vertical);
                horizontal = X - dHeight;
                vertical = Y - dY;
                this.AutoFormContainer.SizeNorthWestAllSelected(
                    dEffectiveHeightChange, horizontal, vertical, this);
                this.AutoFormContainer.RaiseNorthWestSizeChangedEvent(
                    dEffectiveHeightChange, horizontal, vertical);

                // The new rectangle is written to the transfer object inside a
                // BeginInitForm/EndInitForm bracket, and UpdateSize runs once afterwards to redraw
                // the shape.
                BeginInitForm();
                (TransferObject as TransferAutoFormArea).Rect = new System.Windows.Rect(X, Y, Width, Height);
                EndInitForm();

                UpdateSize();
            }
        }

        /// <summary>
        /// Clears the child-handled flag before EndMove, the reverse of the start order; every
        /// completion handler does the same.
        /// </summary>
        private void m_oNW_DragCompleted(object sender, DragCompletedEventArgs e) {
            this.AutoFormContainer.AutoFormMovingIsHandledByChild = false;
            this.AutoFormContainer.EndMove();
        }

        // North/Top/Middle
        private void m_oN_DragStarted(object sender, DragStartedEventArgs e) {
            this.AutoFormContainer.StartMove(this, this.AutoFormContainer.GetMousePosition());
            this.AutoFormContainer.AutoFormMovingIsHandledByChild = true;
        }

        private void m_oN_DragDelta(object sender, DragDeltaEventArgs e) {
            // Top-edge drag: the snap point is the middle of the top edge, so X=100 and Width=60
            // give (130, Y). Unlike the corners, no size call for this figure alone is made, and
            // the snapped vertical delta is passed on unchanged as the height change; the
            // horizontal delta is dropped.
            if (this.AutoFormContainer.Behavior == AutoFormBehavior.None) {
                double vertical = e.VerticalChange;
                double horizontal = e.HorizontalChange;
                GetSnappedDeltaForPoint(X + Width/2, Y, ref vertical, ref horizontal);

                double dEffectiveHeightChange = vertical;

                this.AutoFormContainer.SizeNorthAllSelected(dEffectiveHeightChange);
                this.AutoFormContainer.RaiseNorthSizeChangedEvent(dEffectiveHeightChange);

                // Writing TopLeft and BottomRight from the current X, Y, Width and Height pushes
                // the result to the transfer object through the two-way bindings and triggers
                // UpdatePosition through the change callbacks.
                TopLeft = new Point(X, Y);
                BottomRight = new Point(X + Width, Y + Height);
            }
        }

        private void m_oN_DragCompleted(object sender, DragCompletedEventArgs e) {
            this.AutoFormContainer.AutoFormMovingIsHandledByChild = false;
            this.AutoFormContainer.EndMove();
        }

        // NorthEast/Top/Right
        private void m_oNE_DragStarted(object sender, DragStartedEventArgs e) {
            this.AutoFormContainer.StartMove(this, this.AutoFormContainer.GetMousePosition());
            this.AutoFormContainer.AutoFormMovingIsHandledByChild = true;
        }

        private void m_oNE_DragDelta(object sender, DragDeltaEventArgs e) {
            // Top-right corner: the snap point is (X + Width, Y). Width and Y are recorded because
            // this corner moves the right and top edges, so the applied changes are Width - dWidth
            // and Y - dY.
            if (this.AutoFormContainer.Behavior == AutoFormBehavior.None) {
                double vertical = e.VerticalChange;
                double horizontal = e.HorizontalChange;
                GetSnappedDeltaForPoint(X + Width, Y, ref vertical, ref horizontal);
                double dWidth = Width;
                double dY = Y;
                double dEffectiveHeightChange = this.AutoFormContainer.SizeNorthEast(this, horizontal, vertical);
                horizontal = Width - dWidth;
                vertical = Y - dY;
                this.AutoFormContainer.SizeNorthEastAllSelected(
                    dEffectiveHeightChange, horizontal, vertical, this);
                this.AutoFormContainer.RaiseNorthEastSizeChangedEvent(
                    dEffectiveHeightChange, horizontal, vertical);

                BeginInitForm();
                (TransferObject as TransferAutoFormArea).Rect = new System.Windows.Rect(X, Y, Width, Height);
                EndInitForm();

                UpdateSize();
            }
        }

        private void m_oNE_DragCompleted(object sender, DragCompletedEventArgs e) {
            this.AutoFormContainer.AutoFormMovingIsHandledByChild = false;
            this.AutoFormContainer.EndMove();
        }

        // East/Right/Middle
        private void m_oE_DragStarted(object sender, DragStartedEventArgs e) {
            this.AutoFormContainer.StartMove(this, this.AutoFormContainer.GetMousePosition());
            this.AutoFormContainer.AutoFormMovingIsHandledByChild = true;
        }

        /// <summary>
        /// Right-edge drag: snaps at (X + Width, Y + Height/2) and passes the snapped horizontal
        /// delta on as the width change; the vertical delta is dropped.
        /// </summary>
        private void m_oE_DragDelta(object sender, DragDeltaEventArgs e) {
            if (this.AutoFormContainer.Behavior == AutoFormBehavior.None) {
                double vertical = e.VerticalChange;
                double horizontal = e.HorizontalChange;

                GetSnappedDeltaForPoint(X + Width, Y + Height/2, ref vertical, ref horizontal);

                double dEffectiveWidthChange = horizontal;

                this.AutoFormContainer.SizeEastAllSelected(dEffectiveWidthChange);
                this.AutoFormContainer.RaiseEastSizeChangedEvent(dEffectiveWidthChange);

                // Same write-back as the top edge: the bound corner points carry the new geometry
                // to the transfer object.
                TopLeft = new Point(X, Y);
                BottomRight = new Point(X + Width, Y + Height);
            }
        }

        private void m_oE_DragCompleted(object sender, DragCompletedEventArgs e) {
            this.AutoFormContainer.AutoFormMovingIsHandledByChild = false;
            this.AutoFormContainer.EndMove();
        }

        // SouthEast/Bottom/Right
        private void m_oSE_DragStarted(object sender, DragStartedEventArgs e) {
            this.AutoFormContainer.StartMove(this, this.AutoFormContainer.GetMousePosition());
            this.AutoFormContainer.AutoFormMovingIsHandledByChild = true;
        }

        /// <summary>
        /// Bottom-right corner: snaps at (X + Width, Y + Height) and records Width and Height, so
        /// the changes passed on are the applied growth in size. For example, Width 50 to 62 gives
        /// horizontal 12.
        /// </summary>
        private void m_oSE_DragDelta(object sender, DragDeltaEventArgs e) {
            if (this.AutoFormContainer.Behavior == AutoFormBehavior.None) {
                double vertical = e.VerticalChange;
                double horizontal = e.HorizontalChange;
                GetSnappedDeltaForPoint(X + Width, Y + Height, ref vertical, ref horizontal);
                double dWidth = Width;
                double dHeight = Height;
                double dEffectiveHeightChange = this.AutoFormContainer.SizeSouthEast(this, horizontal, vertical);
                horizontal = Width - dWidth;
                vertical = Height - dHeight;
                this.AutoFormContainer.SizeSouthEastAllSelected(
                    dEffectiveHeightChange, horizontal, vertical, this);
                this.AutoFormContainer.RaiseSouthEastSizeChangedEvent(
                    dEffectiveHeightChange, horizontal, vertical);

                BeginInitForm();
                (TransferObject as TransferAutoFormArea).Rect = new System.Windows.Rect(X, Y, Width, Height);
                EndInitForm();

                UpdateSize();
            }
        }

        private void m_oSE_DragCompleted(object sender, DragCompletedEventArgs e) {
            this.AutoFormContainer.AutoFormMovingIsHandledByChild = false;
            this.AutoFormContainer.EndMove();
        }

        // South/Bottom/Middle
        private void m_oS_DragStarted(object sender, DragStartedEventArgs e) {
            this.AutoFormContainer.StartMove(this, this.AutoFormContainer.GetMousePosition());
            this.AutoFormContainer.AutoFormMovingIsHandledByChild = true;
        }

        /// <summary>
        /// Bottom-edge drag: snaps at (X + Width/2, Y + Height), and the snapped vertical delta
        /// becomes the height change for all selected figures and the event.
        /// </summary>
        private void m_oS_DragDelta(object sender, DragDeltaEventArgs e) {
            if (this.AutoFormContainer.Behavior == AutoFormBehavior.None) {
                double vertical = e.VerticalChange;
                double horizontal = e.HorizontalChange;

                GetSnappedDeltaForPoint(X + Width/2, Y + Height, ref vertical, ref horizontal);

                double dEffectiveHeightChange = vertical;

                this.AutoFormContainer.SizeSouthAllSelected(dEffectiveHeightChange);
                this.AutoFormContainer.RaiseSouthSizeChangedEvent(dEffectiveHeightChange);

                TopLeft = new Point(X, Y);
                BottomRight = new Point(X + Width, Y + Height);
            }
        }

        private void m_oS_DragCompleted(object sender, DragCompletedEventArgs e) {
            this.AutoFormContainer.AutoFormMovingIsHandledByChild = false;
            this.AutoFormContainer.EndMove();
        }

        // SouthWest/Bottom/Left
        private void m_oSW_DragStarted(object sender, DragStartedEventArgs e) {
            this.AutoFormContainer.StartMove(this, this.AutoFormContainer.GetMousePosition());
            this.AutoFormContainer.AutoFormMovingIsHandledByChild = true;
        }

        /// <summary>
        /// Bottom-left corner: dHeight holds X and dWidth holds Height before the container call,
        /// so horizontal becomes the change in X and vertical the change in Height. For example, X
        /// going from 40 to 35 and Height from 50 to 58 give -5 and 8.
        /// </summary>
        private void m_oSW_DragDelta(object sender, DragDeltaEventArgs e) {
            if (this.AutoFormContainer.Behavior == AutoFormBehavior.None) {
                double vertical = e.VerticalChange;
                double horizontal = e.HorizontalChange;
                GetSnappedDeltaForPoint(X, Y + Height, ref vertical, ref horizontal);
                double dHeight = X;
                double dWidth = Height;
                double dEffectiveHeightChange = this.AutoFormContainer.SizeSouthWest(this, horizontal, vertical);
                horizontal = X - dHeight;
                vertical = Height - dWidth;
                this.AutoFormContainer.SizeSouthWestAllSelected(
                    dEffectiveHeightChange, horizontal, vertical, this);
                this.AutoFormContainer.RaiseSouthWestSizeChangedEvent(
                    dEffectiveHeightChange, horizontal, vertical);

                // As with the other corners, the Rect write is bracketed and the redraw follows
                // once the rectangle is in place.
                BeginInitForm();
                (TransferObject as TransferAutoFormArea).Rect = new System.Windows.Rect(X, Y, Width, Height);
                EndInitForm();

                UpdateSize();
            }
        }

        private void m_oSW_DragCompleted(object sender, DragCompletedEventArgs e) {
            this.AutoFormContainer.AutoFormMovingIsHandledByChild = false;
            this.AutoFormContainer.EndMove();
        }

        // West/Left
        private void m_oW_DragStarted(object sender, DragStartedEventArgs e) {
            this.AutoFormContainer.StartMove(this, this.AutoFormContainer.GetMousePosition());
            this.AutoFormContainer.AutoFormMovingIsHandledByChild = true;
        }

        /// <summary>
        /// Left-edge drag: snaps at (X, Y + Height/2) and passes the snapped horizontal delta on as
        /// the width change, while the vertical delta is dropped.
        /// </summary>
        private void m_oW_DragDelta(object sender, DragDeltaEventArgs e) {
            if (this.AutoFormContainer.Behavior == AutoFormBehavior.None) {
                double vertical = e.VerticalChange;
                double horizontal = e.HorizontalChange;

                GetSnappedDeltaForPoint(X, Y + Height/2, ref vertical, ref horizontal);

                double dEffectiveWidthChange = horizontal;

                this.AutoFormContainer.SizeWestAllSelected(dEffectiveWidthChange);
                this.AutoFormContainer.RaiseWestSizeChangedEvent(dEffectiveWidthChange);

                // Writes the current geometry back through the bound corner points, which also
                // calls UpdatePosition.
                TopLeft = new Point(X, Y);
                BottomRight = new Point(X + Width, Y + Height);
            }
        }

        /// <summary>
        /// The last of the eight completion handlers; it releases the child-handled flag and ends
        /// the move begun in m_oW_DragStarted.
        /// </summary>
        private void m_oW_DragCompleted(object sender, DragCompletedEventArgs e) {
            this.AutoFormContainer.AutoFormMovingIsHandledByChild = false;
            this.AutoFormContainer.EndMove();
        }

        #endregion

        #endregion

        #endregion
    }
}
