/*
 * An abstract figure drawn as a straight line between two points, which keeps those points in
 * two-way sync with a TransferAutoFormLine and lets the user edit them. InitComponents builds two
 * drag thumbs, a mouse-over line and a selection line on ShapeCanvas, all bound to
 * RelativeStartPoint and RelativeEndPoint, and binds StartPoint, EndPoint and the stroke settings
 * to the transfer object. A change to either point runs UpdatePosition through its change
 * callback. Dragging a thumb, calling MoveRelative or calling one of the Change*Point methods
 * moves the points. Every edit except MoveRelative is rejected if the line would get shorter than
 * MinLength.
 */
using System;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Effects;
using System.Windows.Ink;
using System.Windows.Data;
using SharedElements.Converter;
using TransferFormat.AutoForm;

namespace SharedElements.AutoForm
{
    /// <summary>
    /// Subclasses supply the actual line shape; this base owns the endpoint handles, the highlight
    /// lines and the endpoint editing rules.
    /// </summary>
    public abstract class AutoFormLineBase :
         AutoFormFigure
    {
        /// <summary>
        /// Smallest allowed distance between the endpoints, in the same units as StartPoint and
        /// EndPoint.
        /// </summary>
        public const int MinLength = 5;
        public const int InitLength = 50;

        /// <summary>
        /// Drag handles for the two ends. They are created once in InitComponents and get a new
        /// cursor in UpdateShape.
        /// </summary>
        private Thumb m_oStartPointThumb;
        private Thumb m_oEndPointThumb;

        /// <summary>
        /// GetCurrentMethod runs inside the static initializer, so DeclaringType is
        /// AutoFormLineBase and the property is registered on this class.
        /// </summary>
        public static readonly DependencyProperty StartPointProperty =
           DependencyProperty.Register(
           "StartPoint", typeof(Point),
           System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
           new FrameworkPropertyMetadata(
               new PropertyChangedCallback(StartPointChanged)));

        public static readonly DependencyProperty EndPointProperty =
            DependencyProperty.Register(
            "EndPoint", typeof(Point),
            System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
            new FrameworkPropertyMetadata(
                new PropertyChangedCallback(EndPointChanged)));

        /// <summary>
        /// The relative points have no change callback and default to (0,0). They only position the
        /// thumbs and the highlight lines through the bindings made in InitComponents.
        /// </summary>
        public static readonly DependencyProperty RelativeStartPointProperty =
        DependencyProperty.Register(
        "RelativeStartPoint", typeof(Point),
        System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
        new UIPropertyMetadata(new Point()));


        public static readonly DependencyProperty RelativeEndPointProperty =
        DependencyProperty.Register(
        "RelativeEndPoint", typeof(Point),
        System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
        new UIPropertyMetadata(new Point()));


        public AutoFormLineBase(AutoFormContainer oAutoFormContainer,
            TransferAutoFormLine oTransferObject) :
            base(oAutoFormContainer, oTransferObject)
        {
            // Setup needs the transfer object here because StartPoint, EndPoint and the stroke
            // properties are bound to it.
            InitComponents(oTransferObject);
        }

        public Point StartPoint
        {
            get
            {
                return (Point)GetValue(StartPointProperty);
            }
            set
            {
                SetValue(StartPointProperty, value);
            }
        }

        /// <summary>
        /// The callback is static, so it routes the new value to the instance's virtual hook where
        /// subclasses can extend it.
        /// </summary>
        private static void StartPointChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            ((sender as AutoFormLineBase)).OnStartPointChanged((Point)e.NewValue);
        }

        /// <summary>
        /// An override that skips the base call would stop UpdatePosition from running when the
        /// start point moves.
        /// </summary>
        protected virtual void OnStartPointChanged(Point oStartPoint)
        {
            UpdatePosition();
        }

        public Point EndPoint
        {
            get
            {
                return (Point)GetValue(EndPointProperty);
            }
            set
            {
                SetValue(EndPointProperty, value);
            }
        }

        private static void EndPointChanged(DependencyObject sender,
            DependencyPropertyChangedEventArgs e)
        {
            ((sender as AutoFormLineBase)).OnEndPointChanged((Point)e.NewValue);
        }

        /// <summary>
        /// An override that skips the base call would stop UpdatePosition from running when the end
        /// point moves.
        /// </summary>
        protected virtual void OnEndPointChanged(Point oEndPoint)
        {
            UpdatePosition();
        }


        public Point RelativeStartPoint
        {
            get
            {
                return (Point)GetValue(RelativeStartPointProperty);
            }
            set
            {
                SetValue(RelativeStartPointProperty, value);
            }
        }

        public Point RelativeEndPoint
        {
            get
            {
                return (Point)GetValue(RelativeEndPointProperty);
            }
            set
            {
                SetValue(RelativeEndPointProperty, value);
            }
        }

        /// <summary>
        /// Euclidean distance between the two endpoints. For example, (0,0) and (3,4) give 5.
        /// </summary>
        public double Length
        {
            get
            {
                return Math.Abs(new Vector(StartPoint.X - EndPoint.X,
                    StartPoint.Y - EndPoint.Y).Length);
            }
        }

        private void InitComponents(TransferAutoFormLine oTransferObject)
        {
            // All bindings below are created between BeginInitForm and EndInitForm, so any new
            // binding added to the setup belongs inside this bracket.
            BeginInitForm();

            // One Binding object feeds several targets: both thumbs and the selection line are
            // visible exactly when IsSelected is true.
            Binding oBinding = new Binding("IsSelected");
            oBinding.Source = this;
            oBinding.Converter =
               new BooleanToVisibilityConverter();

            // Drives only the mouse-over line's visibility.
            Binding oBindingMouseOver = new Binding("IsMouseOverAutoForm");
            oBindingMouseOver.Source = this;
            oBindingMouseOver.Converter =
               new BooleanToVisibilityConverter();

            m_oStartPointThumb = new Thumb();
            m_oStartPointThumb.AddHandler(Thumb.DragCompletedEvent,
                new DragCompletedEventHandler(m_oStartPointThumb_DragCompleted));
            m_oStartPointThumb.AddHandler(Thumb.DragDeltaEvent,
                new DragDeltaEventHandler(m_oStartPointThumb_DragDelta));
            m_oStartPointThumb.AddHandler(Thumb.DragStartedEvent,
                new DragStartedEventHandler(m_oStartPointThumb_DragStarted));

            m_oStartPointThumb.Background = SelectionColor;
            m_oStartPointThumb.Opacity = SelectionOpacity;
            // Width and Height must be set before the converter parameters below read them. A
            // Thumb's Width is NaN until it is set.
            m_oStartPointThumb.Width = SelectionThumbSize;
            m_oStartPointThumb.Height = SelectionThumbSize;

            // Thumbs are appended to ShapeCanvas. Later inserts at index 0 and 1 put the highlight
            // lines before them, so the thumbs are drawn on top.
            ShapeCanvas.Children.Add(m_oStartPointThumb);

            // The thumb's left edge follows RelativeStartPoint.X through CenterConverter, which
            // receives the thumb width as its parameter.
            Binding oBindingLeft = new Binding("RelativeStartPoint.X");
            oBindingLeft.Source = this;
            oBindingLeft.Converter = new CenterConverter();
            oBindingLeft.ConverterParameter = m_oStartPointThumb.Width;
            m_oStartPointThumb.SetBinding(Canvas.LeftProperty,
                oBindingLeft);

            Binding oBindingTop = new Binding("RelativeStartPoint.Y");
            oBindingTop.Source = this;
            oBindingTop.Converter = new CenterConverter();
            oBindingTop.ConverterParameter = m_oStartPointThumb.Height;
            m_oStartPointThumb.SetBinding(Canvas.TopProperty,
                oBindingTop);



            // The same IsSelected binding that controls the selection line.
            m_oStartPointThumb.SetBinding(Thumb.VisibilityProperty,
                oBinding);


            // End Point

            m_oEndPointThumb = new Thumb();
            m_oEndPointThumb.AddHandler(Thumb.DragCompletedEvent,
                new DragCompletedEventHandler(m_oEndPointThumb_DragCompleted));
            m_oEndPointThumb.AddHandler(Thumb.DragDeltaEvent,
                new DragDeltaEventHandler(m_oEndPointThumb_DragDelta));
            m_oEndPointThumb.AddHandler(Thumb.DragStartedEvent,
                new DragStartedEventHandler(m_oEndPointThumb_DragStarted));

            m_oEndPointThumb.Background = SelectionColor;
            m_oEndPointThumb.Opacity = SelectionOpacity;
            m_oEndPointThumb.Width = SelectionThumbSize;
            m_oEndPointThumb.Height = SelectionThumbSize;

            ShapeCanvas.Children.Add(m_oEndPointThumb);

            oBindingLeft = new Binding("RelativeEndPoint.X");
            oBindingLeft.Source = this;
            oBindingLeft.Converter = new CenterConverter();
            oBindingLeft.ConverterParameter = m_oEndPointThumb.Width;
            m_oEndPointThumb.SetBinding(Canvas.LeftProperty,
                oBindingLeft);

            oBindingTop = new Binding("RelativeEndPoint.Y");
            oBindingTop.Source = this;
            oBindingTop.Converter = new CenterConverter();
            oBindingTop.ConverterParameter = m_oEndPointThumb.Height;
            m_oEndPointThumb.SetBinding(Canvas.TopProperty,
                oBindingTop);

            m_oEndPointThumb.SetBinding(Thumb.VisibilityProperty,
                oBinding);


            // Both highlight lines share these four coordinate bindings, so they always lie along
            // the relative endpoints.
            Binding oBindingXStartTop = new Binding("RelativeStartPoint.X");
            oBindingXStartTop.Source = this;

            Binding oBindingYStartTop = new Binding("RelativeStartPoint.Y");
            oBindingYStartTop.Source = this;

            Binding oBindingXEnd = new Binding("RelativeEndPoint.X");
            oBindingXEnd.Source = this;

            Binding oBindingYEnd = new Binding("RelativeEndPoint.Y");
            oBindingYEnd.Source = this;

            //Mouseover

            Line oMouseOverLine = new Line();
            oMouseOverLine.Opacity = MouseOverOpacity;
            oMouseOverLine.Stroke = MouseOverColor;
            // Index 0 makes this the bottom child of ShapeCanvas, underneath the selection line
            // and the thumbs.
            ShapeCanvas.Children.Insert(0, oMouseOverLine);

            oMouseOverLine.SetBinding(Line.X1Property, oBindingXStartTop);
            oMouseOverLine.SetBinding(Line.Y1Property, oBindingYStartTop);
            oMouseOverLine.SetBinding(Line.X2Property, oBindingXEnd);
            oMouseOverLine.SetBinding(Line.Y2Property,
                        oBindingYEnd);
            Binding oBindingMouseOverStrokeThickness =
                new Binding("StrokeThickness");
            oBindingMouseOverStrokeThickness.Source = this;
            oBindingMouseOverStrokeThickness.Converter =
                new DoubleValueSubstractConverter();
            // The mouse-over and selection lines take their thickness from the figure's
            // StrokeThickness through the same converter, with parameters -7 and -3 respectively.
            oBindingMouseOverStrokeThickness.ConverterParameter = -7;
            oMouseOverLine.SetBinding(Line.StrokeThicknessProperty,
                oBindingMouseOverStrokeThickness);

            oMouseOverLine.SetBinding(Line.VisibilityProperty,
                oBindingMouseOver);

            //Selection

            Line oSelectionLine = new Line();
            oSelectionLine.Opacity = SelectionOpacity;
            oSelectionLine.Stroke = SelectionColor;
            // Index 1 puts the selection line above the mouse-over line and below every other
            // child.
            ShapeCanvas.Children.Insert(1, oSelectionLine);

            oSelectionLine.SetBinding(Line.X1Property, oBindingXStartTop);
            oSelectionLine.SetBinding(Line.Y1Property, oBindingYStartTop);
            oSelectionLine.SetBinding(Line.X2Property, oBindingXEnd);
            oSelectionLine.SetBinding(Line.Y2Property,
                        oBindingYEnd);
            Binding oBindingStrokeThickness =
                new Binding("StrokeThickness");
            oBindingStrokeThickness.Source = this;
            oBindingStrokeThickness.Converter =
                new DoubleValueSubstractConverter();
            oBindingStrokeThickness.ConverterParameter = -3;
            oSelectionLine.SetBinding(Line.StrokeThicknessProperty,
                oBindingStrokeThickness);

            oSelectionLine.SetBinding(Line.VisibilityProperty,
                oBinding);

            // TwoWay with the PropertyChanged trigger: each assignment to StartPoint, for example
            // from a drag, is written to the transfer object at once. Changes on the transfer
            // object come back here if it raises change notifications.
            Binding oStartPointBinding = new Binding("StartPoint");
            oStartPointBinding.Source = oTransferObject;
            oStartPointBinding.Mode = BindingMode.TwoWay;
            oStartPointBinding.UpdateSourceTrigger =
                UpdateSourceTrigger.PropertyChanged;
            this.SetBinding(AutoFormLineBase.StartPointProperty,
                oStartPointBinding);


            Binding oEndPointBinding = new Binding("EndPoint");
            oEndPointBinding.Source = oTransferObject;
            oEndPointBinding.Mode = BindingMode.TwoWay;
            oEndPointBinding.UpdateSourceTrigger =
                UpdateSourceTrigger.PropertyChanged;
            this.SetBinding(AutoFormLineBase.EndPointProperty,
                oEndPointBinding);

            // One Stroke binding is applied to both Stroke and Fill, so the figure's fill always
            // matches its stroke.
            Binding oStrokeBinding = new Binding("Stroke");
            oStrokeBinding.Source = oTransferObject;
            this.SetBinding(AutoFormFigure.StrokeProperty,
                oStrokeBinding);

            this.SetBinding(AutoFormFigure.FillProperty,
                oStrokeBinding);


            Binding oStrokeThicknessBinding = new Binding("StrokeThickness");
            oStrokeThicknessBinding.Source = oTransferObject;
            this.SetBinding(AutoFormFigure.StrokeThicknessProperty,
                oStrokeThicknessBinding);

            Binding oStrokeDashArray = new Binding("StrokeDashArray");
            oStrokeDashArray.Source = oTransferObject;
            this.SetBinding(AutoFormFigure.StrokeDashArrayProperty,
                oStrokeDashArray);


            EndInitForm();
        }


        /// <summary>
        /// Shifts both endpoints by the same delta, so the length is unchanged and no MinLength
        /// check is needed. For example, start (10,10) and end (60,10) moved by (5,-2) become
        /// (15,8) and (65,8).
        /// </summary>
        public override void MoveRelative(double dHorizontalChange,
                double dVerticalChange)
        {
            // Both assignments below fire change callbacks; the Begin/EndInitForm bracket groups
            // them as one move.
            BeginInitForm();
            this.StartPoint =
                new Point(StartPoint.X + dHorizontalChange,
                StartPoint.Y + dVerticalChange);

            this.EndPoint =
                   new Point(EndPoint.X + dHorizontalChange,
                EndPoint.Y + dVerticalChange);


            EndInitForm();
        }

        /// <summary>
        /// Does nothing while IsInitializing is true. Otherwise it runs the base update and then
        /// gives both thumbs a diagonal resize cursor that matches the line's slope.
        /// </summary>
        public override void UpdateShape()
        {
            if (!IsInitializing)
            {
                base.UpdateShape();

                Cursor oCursor;

                var oVector = new Vector(EndPoint.X - StartPoint.X,
                    EndPoint.Y - StartPoint.Y);

                // Plain double division. With dx of 0, a nonzero dy gives ±Infinity and coincident
                // points give NaN.
                var dM = oVector.Y / oVector.X;

                // Screen y grows downward, so a negative slope runs toward the upper right. Start
                // (0,50) to end (50,0) gives -1, which picks NESW. NaN and +Infinity are not below
                // 0, so they pick NWSE, and -Infinity picks NESW.
                if (dM < 0)
                {
                    oCursor = this.SizeNESWCursor;
                }
                else
                {
                    oCursor = this.SizeNWSECursor;
                }
                m_oStartPointThumb.Cursor = oCursor;
                m_oEndPointThumb.Cursor = oCursor;
            }
        }



        /// <summary>
        /// Moves whichever endpoint is leftmost horizontally by dOffset and writes both points to
        /// the transfer object. TransferObject must be a TransferAutoFormLine; otherwise the
        /// as-cast yields null and the next access throws.
        /// </summary>
        internal void ChangeLeftPoint(double dOffset)
        {
            TransferAutoFormLine oFormFigure =
                    TransferObject as TransferAutoFormLine;

            Point oStartPoint = oFormFigure.StartPoint;
            Point oEndPoint = oFormFigure.EndPoint;
            // If the two x values are within 0.001 of each other, neither end counts as the left
            // one and no point moves.
            if (Math.Abs(StartPoint.X - this.EndPoint.X) >= 0.001)
            {
                // Start (10,0) with end (60,0) and offset 20 moves the start to (30,0).
                if (StartPoint.X < this.EndPoint.X)
                {
                    oStartPoint = new Point(oFormFigure.StartPoint.X + dOffset,
                        oFormFigure.StartPoint.Y);
                }
                else
                {
                    oEndPoint = new Point(oFormFigure.EndPoint.X + dOffset,
                        oFormFigure.EndPoint.Y);
                }
            }
            Vector oVector = new Vector(oStartPoint.X - oEndPoint.X,
                oStartPoint.Y - oEndPoint.Y);
            // The result is kept only if the length is still at least MinLength. In the example,
            // offset 47 would give start (57,0) and length 3, so nothing is written.
            if (oVector.Length >= MinLength)
            {
                oFormFigure.StartPoint = oStartPoint;
                oFormFigure.EndPoint = oEndPoint;
            }
        }

        /// <summary>
        /// Same rule as ChangeLeftPoint, applied vertically: the endpoint with the smaller Y, the
        /// upper one on screen, moves by dOffset.
        /// </summary>
        internal void ChangeTopPoint(double dOffset)
        {
            TransferAutoFormLine oFormFigure =
                    TransferObject as TransferAutoFormLine;

            Point oStartPoint = oFormFigure.StartPoint;
            Point oEndPoint = oFormFigure.EndPoint;
            // A nearly horizontal line has no top end, so no point moves.
            if (Math.Abs(StartPoint.Y - this.EndPoint.Y) >= 0.001)
            {
                if (StartPoint.Y < this.EndPoint.Y)
                {
                    oStartPoint = new Point(oFormFigure.StartPoint.X,
                        oFormFigure.StartPoint.Y + dOffset);
                }
                else
                {
                    oEndPoint = new Point(oFormFigure.EndPoint.X,
                        oFormFigure.EndPoint.Y + dOffset);
                }
            }
            Vector oVector = new Vector(oStartPoint.X - oEndPoint.X,
                oStartPoint.Y - oEndPoint.Y);
            if (oVector.Length >= MinLength)
            {
                oFormFigure.StartPoint = oStartPoint;
                oFormFigure.EndPoint = oEndPoint;
            }
        }

        /// <summary>
        /// Mirror of ChangeLeftPoint: the endpoint with the larger X moves horizontally by dOffset,
        /// under the same MinLength check.
        /// </summary>
        internal void ChangeRightPoint(double dOffset)
        {
            TransferAutoFormLine oFormFigure =
                    TransferObject as TransferAutoFormLine;

            Point oStartPoint = oFormFigure.StartPoint;
            Point oEndPoint = oFormFigure.EndPoint;
            // A nearly vertical line has no right end, so no point moves.
            if (Math.Abs(StartPoint.X - this.EndPoint.X) >= 0.001)
            {
                if (StartPoint.X > this.EndPoint.X)
                {
                    oStartPoint = new Point(oFormFigure.StartPoint.X + dOffset,
                        oFormFigure.StartPoint.Y);
                }
                else
                {
                    oEndPoint = new Point(oFormFigure.EndPoint.X + dOffset,
                        oFormFigure.EndPoint.Y);
                }
            }
            Vector oVector = new Vector(oStartPoint.X - oEndPoint.X,
                oStartPoint.Y - oEndPoint.Y);
            if (oVector.Length >= MinLength)
            {
                oFormFigure.StartPoint = oStartPoint;
                oFormFigure.EndPoint = oEndPoint;
            }
        }


        /// <summary>
        /// Mirror of ChangeTopPoint: the endpoint with the larger Y, the lower one on screen, moves
        /// vertically by dOffset.
        /// </summary>
        internal void ChangeButtomPoint(double dOffset)
        {
            TransferAutoFormLine oFormFigure =
                    TransferObject as TransferAutoFormLine;

            Point oStartPoint = oFormFigure.StartPoint;
            Point oEndPoint = oFormFigure.EndPoint;
            // A nearly horizontal line has no bottom end, so no point moves.
            if (Math.Abs(StartPoint.Y - this.EndPoint.Y) >= 0.001)
            {
                if (StartPoint.Y > this.EndPoint.Y)
                {
                    oStartPoint = new Point(oFormFigure.StartPoint.X,
                        oFormFigure.StartPoint.Y + dOffset);
                }
                else
                {
                    oEndPoint = new Point(oFormFigure.EndPoint.X,
                        oFormFigure.EndPoint.Y + dOffset);
                }
            }
            Vector oVector = new Vector(oStartPoint.X - oEndPoint.X,
                oStartPoint.Y - oEndPoint.Y);
            if (oVector.Length >= MinLength)
            {
                oFormFigure.StartPoint = oStartPoint;
                oFormFigure.EndPoint = oEndPoint;
            }
        }

        /// <summary>
        /// Opens a move on the container at the current mouse position. The flag tells the
        /// container that this child handles the movement itself until DragCompleted clears it.
        /// </summary>
        void m_oStartPointThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            AutoFormContainer.StartMove(this,
             AutoFormContainer.GetMousePosition());
            AutoFormContainer.AutoFormMovingIsHandledByChild = true;
        }

        /// <summary>
        /// Moves the start point by the drag delta after snapping, but only while the container's
        /// Behavior is None.
        /// </summary>
        void m_oStartPointThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (AutoFormContainer.Behavior ==
                AutoFormBehavior.None)
            {
                // dChangeX holds the vertical change and dChangeY the horizontal one. The point
                // below adds dChangeY to X and dChangeX to Y, so a horizontal drag still moves X.
                double dChangeX = e.VerticalChange;
                double dChangeY = e.HorizontalChange;

                this.GetSnappedDeltaForPoint(StartPoint.X, StartPoint.Y,
                    ref dChangeX, ref dChangeY);

                Point oPoint = new Point(StartPoint.X + dChangeY,
                   StartPoint.Y + dChangeX);

                Vector oVector = new Vector(oPoint.X - EndPoint.X,
          oPoint.Y - EndPoint.Y);
                // Strictly greater than MinLength, unlike the Change*Point methods. With the end
                // at (0,0) and the start at (10,0), a drag of -6 would give length 4 and is
                // ignored.
                if (oVector.Length > MinLength)
                {
                    // Through the TwoWay binding this also updates the transfer object, and the
                    // change callback runs UpdatePosition.
                    StartPoint = oPoint;
                }
            }
        }

        void m_oStartPointThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // The flag is cleared before EndMove, so the container finishes the move with child
            // handling already off.
            AutoFormContainer.AutoFormMovingIsHandledByChild = false;
            AutoFormContainer.EndMove();
        }

        void m_oEndPointThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            AutoFormContainer.StartMove(this,
              AutoFormContainer.GetMousePosition());
            AutoFormContainer.AutoFormMovingIsHandledByChild = true;
        }

        /// <summary>
        /// Same flow as the start thumb's drag, applied to EndPoint, with the length measured from
        /// StartPoint.
        /// </summary>
        void m_oEndPointThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (AutoFormContainer.Behavior ==
                AutoFormBehavior.None)
            {
                double dChangeX = e.VerticalChange;
                double dChangeY = e.HorizontalChange;

                this.GetSnappedDeltaForPoint(EndPoint.X, EndPoint.Y,
                    ref dChangeX, ref dChangeY);

                Point oPoint = new Point(EndPoint.X + dChangeY,
                   EndPoint.Y + dChangeX);

                Vector oVector = new Vector(StartPoint.X - oPoint.X,
          StartPoint.Y - oPoint.Y);
                // Drags that would leave the line MinLength or shorter are dropped, and the end
                // point stays where it was.
                if (oVector.Length > MinLength)
                {
                    EndPoint = oPoint;
                }
            }
        }

        /// <summary>
        /// Ends the move that DragStarted opened, in the same order as the start thumb.
        /// </summary>
        void m_oEndPointThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            AutoFormContainer.AutoFormMovingIsHandledByChild = false;
            AutoFormContainer.EndMove();
        }
    }
}
