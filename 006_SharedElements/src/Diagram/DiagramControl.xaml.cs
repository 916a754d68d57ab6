/*
 * Code-behind for a WPF diagram editor control. It wraps its routed events and dependency
 * properties in CLR members, and it binds a diagram model: assigning TransferDiagram subscribes to
 * the model's PropertyChanged, selects the mode button of the first data row, calculates the grid
 * and creates the data point figures. It also runs two toolbar groups of toggle buttons, tools
 * (cursor, move, new) and diagram modes (point, line, vertical bar, horizontal bar).
 * m_oCheckedTool and m_oCheckedDiagramMode remember the checked button of each group. The Checked
 * handlers swap that remembered button, and the Unchecked handlers re-check a fallback when a
 * group would be left empty, unless UncheckAllButtons has set bAllowUncheckAllButtons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using Talsara.Controls;
using TransferFormat.ContentType;
using Path = System.Windows.Shapes.Path;

namespace SharedElements.Diagram
{
    /// <summary>
    /// Interaction logic for DiagramControl.xaml
    /// </summary>
    public partial class DiagramControl : UserControl, IDisposable
    {
        private bool m_bMouseActionCanceled = true;

        // The resulting list's content is always sorted by the row's value (e.g. the X-position!).
        private SortedList<int, Line> m_oVerticalRasterLines = new SortedList<int, Line>();

        // Ditto
        private SortedList<int, Line> m_oHorizontalRasterLines = new SortedList<int, Line>();

        // The resulting list's content is always sorted by the row's value (e.g. the X-position!).
        private SortedList<int, Line> m_oYAxisMarker = new SortedList<int, Line>();

        // Ditto
        private SortedList<int, Line> m_oXAxisMarker = new SortedList<int, Line>();

        // The resulting list's content is always sorted by the row's value (e.g. the X-position!).
        private SortedList<int, TextBlock> m_oYAxisContinuousAxisLabel = new SortedList<int, TextBlock>();

        // Ditto
        private SortedList<int, TextBlock> m_oXAxisContinuousAxisLabel = new SortedList<int, TextBlock>();

        // The resulting list's content is always sorted by the row's value (e.g. the X-position!).
        private SortedList<int, TextBoxDelayedTextChanged> m_oXAxisAuthorAxisLabel = new SortedList<int, TextBoxDelayedTextChanged>();

        // Ditto
        private SortedList<int, TextBoxDelayedTextChanged> m_oYAxisAuthorAxisLabel = new SortedList<int, TextBoxDelayedTextChanged>();

        /// <summary>
        /// Data point figures held by the control, kept in insertion order in a plain list.
        /// </summary>
        private List<DiagramFigureBase> m_oDataPointFigures = new List<DiagramFigureBase>();

        /// <summary>
        /// Keyed by data row, so each row of a line diagram owns its own list of connecting Line
        /// shapes.
        /// </summary>
        private Dictionary<DiagramDataRow, List<Line>> m_oLinesInLineDiagram = new Dictionary<DiagramDataRow, List<Line>>();

        private bool m_bDoSwapHandling = true;

        #region RoutedEvents
        /// <summary>
        /// Each event below pairs the CLR add/remove accessors with AddHandler/RemoveHandler on the
        /// matching routed event identifier, so handlers can be attached both in code and by
        /// routing from XAML.
        /// </summary>
        public event RoutedEventHandler GridMovingStarted
        {
            add { AddHandler(GridMovingStartedEvent, value); }
            remove { RemoveHandler(GridMovingStartedEvent, value); }
        }

        /// <summary>
        /// The args carry only the routed event and no source, so RaiseEvent fills in this control
        /// as the source.
        /// </summary>
        private void RaiseGridMovingStartedEvent()
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(GridMovingStartedEvent);
            RaiseEvent(oEventArgs);
        }

        public event RoutedEventHandler GridMovingEnded
        {
            add { AddHandler(GridMovingEndedEvent, value); }
            remove { RemoveHandler(GridMovingEndedEvent, value); }
        }

        private void RaiseGridMovingEndedEvent()
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(GridMovingEndedEvent);
            RaiseEvent(oEventArgs);
        }

        public event RoutedEventHandler DiagramModeChanged
        {
            add { AddHandler(DiagramModeChangedEvent, value); }
            remove { RemoveHandler(DiagramModeChangedEvent, value); }
        }

        private void RaiseDiagramModeChangedEvent()
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(DiagramModeChangedEvent);
            RaiseEvent(oEventArgs);
        }

        public event RoutedEventHandler BeforeDiagramModeChanged
        {
            add { AddHandler(BeforeDiagramModeChangedEvent, value); }
            remove { RemoveHandler(BeforeDiagramModeChangedEvent, value); }
        }

        private void RaiseBeforeDiagramModeChangedEvent()
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(BeforeDiagramModeChangedEvent);
            RaiseEvent(oEventArgs);
        }

        public event RoutedEventHandler DataPointCreated
        {
            add { AddHandler(DataPointCreatedEvent, value); }
            remove { RemoveHandler(DataPointCreatedEvent, value); }
        }

        /// <summary>
        /// The data point is passed as the event source, so handlers read the DiagramDataPoint from
        /// e.Source, not the control. The other data point events below follow the same pattern.
        /// </summary>
        private void RaiseDataPointCreatedEvent(DiagramDataPoint oDataPoint)
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(DataPointCreatedEvent, oDataPoint);
            RaiseEvent(oEventArgs);
        }

        public event RoutedEventHandler DataPointDeleted
        {
            add { AddHandler(DataPointDeletedEvent, value); }
            remove { RemoveHandler(DataPointDeletedEvent, value); }
        }

        private void RaiseDataPointDeletedEvent(DiagramDataPoint oDataPoint)
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(DataPointDeletedEvent, oDataPoint);
            RaiseEvent(oEventArgs);
        }

        public event RoutedEventHandler DataPointMovingStarts
        {
            add { AddHandler(DataPointMovingStartsEvent, value); }
            remove { RemoveHandler(DataPointMovingStartsEvent, value); }
        }

        private void RaiseDataPointMovingStartsEvent(DiagramDataPoint oDataPoint)
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(DataPointMovingStartsEvent, oDataPoint);
            RaiseEvent(oEventArgs);
        }

        public event RoutedEventHandler DataPointMovingEnds
        {
            add { AddHandler(DataPointMovingEndsEvent, value); }
            remove { RemoveHandler(DataPointMovingEndsEvent, value); }
        }

        private void RaiseDataPointMovingEndsEvent(DiagramDataPoint oDataPoint)
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(DataPointMovingEndsEvent, oDataPoint);
            RaiseEvent(oEventArgs);
        }

        public event RoutedEventHandler UserChangedText
        {
            add { AddHandler(UserChangedTextEvent, value); }
            remove { RemoveHandler(UserChangedTextEvent, value); }
        }

        private void RaiseUserChangedTextEvent()
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(UserChangedTextEvent);
            RaiseEvent(oEventArgs);
        }

        public event RoutedEventHandler LockStateChanged
        {
            add { AddHandler(LockStateChangedEvent, value); }
            remove { RemoveHandler(LockStateChangedEvent, value); }
        }

        private void RaiseLockStateChangedEvent()
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(LockStateChangedEvent);
            RaiseEvent(oEventArgs);
        }

        public event RoutedEventHandler TextChangedXAxisDataPoint
        {
            add { AddHandler(TextChangedXAxisDataPointEvent, value); }
            remove { RemoveHandler(TextChangedXAxisDataPointEvent, value); }
        }

        /// <summary>
        /// The affected data point travels as the event source, as with the DataPoint events.
        /// </summary>
        private void RaiseTextChangedXAxisDataPointEvent(DiagramDataPoint oDP)
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(TextChangedXAxisDataPointEvent, oDP);
            RaiseEvent(oEventArgs);
        }

        public event RoutedEventHandler TextChangedYAxisDataPoint
        {
            add { AddHandler(TextChangedYAxisDataPointEvent, value); }
            remove { RemoveHandler(TextChangedYAxisDataPointEvent, value); }
        }

        private void RaiseTextChangedYAxisDataPointEvent(DiagramDataPoint oDP)
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(TextChangedYAxisDataPointEvent, oDP);
            RaiseEvent(oEventArgs);
        }

        public event RoutedEventHandler TextChangedXAxisStepSize
        {
            add { AddHandler(TextChangedXAxisStepSizeEvent, value); }
            remove { RemoveHandler(TextChangedXAxisStepSizeEvent, value); }
        }

        private void RaiseTextChangedXAxisStepSizeEvent()
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(TextChangedXAxisStepSizeEvent);
            RaiseEvent(oEventArgs);
        }

        public event RoutedEventHandler TextChangedYAxisStepSize
        {
            add { AddHandler(TextChangedYAxisStepSizeEvent, value); }
            remove { RemoveHandler(TextChangedYAxisStepSizeEvent, value); }
        }

        private void RaiseTextChangedYAxisStepSizeEvent()
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(TextChangedYAxisStepSizeEvent);
            RaiseEvent(oEventArgs);
        }

        public event RoutedEventHandler TextChangedXAxisLabel
        {
            add { AddHandler(TextChangedXAxisLabelEvent, value); }
            remove { RemoveHandler(TextChangedXAxisLabelEvent, value); }
        }

        private void RaiseTextChangedXAxisLabelEvent()
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(TextChangedXAxisLabelEvent);
            RaiseEvent(oEventArgs);
        }

        public event RoutedEventHandler TextChangedYAxisLabel
        {
            add { AddHandler(TextChangedYAxisLabelEvent, value); }
            remove { RemoveHandler(TextChangedYAxisLabelEvent, value); }
        }

        private void RaiseTextChangedYAxisLabelEvent()
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(TextChangedYAxisLabelEvent);
            RaiseEvent(oEventArgs);
        }

        public event RoutedEventHandler DiagramSwapped
        {
            add { AddHandler(DiagramSwappedEvent, value); }
            remove { RemoveHandler(DiagramSwappedEvent, value); }
        }

        private void RaiseDiagramSwappedEvent()
        {
            RoutedEventArgs oEventArgs = new RoutedEventArgs(DiagramSwappedEvent);
            RaiseEvent(oEventArgs);
        }
        #endregion

        #region dependency properties

        /// <summary>
        /// Changes to this property reach OnTransferDiagramChanged through the static
        /// TransferDiagramChanged callback.
        /// </summary>
        public IDiagramData TransferDiagram
        {
            get { return (IDiagramData)GetValue(TransferDiagramProperty); }
            set { SetValue(TransferDiagramProperty, value); }
        }

        /// <summary>
        /// The static property callback forwards to the instance. Both values are cast with "as",
        /// so a value that is not an IDiagramData arrives as null.
        /// </summary>
        private static void TransferDiagramChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var oUC = sender as DiagramControl;

            oUC.OnTransferDiagramChanged(e.NewValue as IDiagramData, e.OldValue as IDiagramData);
        }

        /// <summary>
        /// Rebinds the control from the old model to the new one. The old model is detached first
        /// so that its later PropertyChanged notifications no longer reach this control. A null new
        /// value only detaches and leaves the current grid and figures as they are.
        /// </summary>
        void OnTransferDiagramChanged(IDiagramData oNewValue, IDiagramData oOldValue)
        {
            if (oOldValue != null)
                oOldValue.PropertyChanged -= TransferDiagram_PropertyChanged;
            if (oNewValue != null)
            {
                oNewValue.PropertyChanged += TransferDiagram_PropertyChanged;
                // Reads DataRows[0], so a new model needs at least one data row. The property
                // already returns the new value inside the change callback. The grid is calculated
                // before the figures are created.
                CheckDiagramModeButton(TransferDiagram.DataRows[0].DiagramMode);
                CalculateGrid();
                CreateDataPointFigures(oNewValue);

                // A diagram that is not editable makes the drawing surface ignore all mouse input.
                m_oDiagram.IsHitTestVisible = oNewValue.IsEditable;
            }
        }

        public bool IsLockable
        {
            get { return (bool)GetValue(IsLockableProperty); }
            set { SetValue(IsLockableProperty, value); }
        }

        public bool CanMoveOrigin
        {
            get { return (bool)GetValue(CanMoveOriginProperty); }
            set { SetValue(CanMoveOriginProperty, value); }
        }

        public bool CanDiagramModePoint
        {
            get { return (bool)GetValue(CanDiagramModePointProperty); }
            set { SetValue(CanDiagramModePointProperty, value); }
        }

        public bool CanDiagramModeLine
        {
            get { return (bool)GetValue(CanDiagramModeLineProperty); }
            set { SetValue(CanDiagramModeLineProperty, value); }
        }

        public bool CanDiagramModeVerticalBar
        {
            get { return (bool)GetValue(CanDiagramModeVerticalBarProperty); }
            set { SetValue(CanDiagramModeVerticalBarProperty, value); }
        }

        public bool CanDiagramModeHorizontalBar
        {
            get { return (bool)GetValue(CanDiagramModeHorizontalBarProperty); }
            set { SetValue(CanDiagramModeHorizontalBarProperty, value); }
        }
        #endregion

        private const double GRIDSIZE = 20;                 // Abstand zwischen 2 Linien (beide Achserichtungen)
        private const double GRIDLINETHICKNESS = 0.50;      // Linien-Strichstärke
        private const double AXISTHICKNESS = 3.0;           // Strichstärke der beiden Achsen
        private const double ARROWSIZE = 6.0;               // Pfeilgröße (Achsenspitze)
        private const double MARKERSIZE = 12.0;

        #region Private Properties

        /// <summary>
        /// The getter has a side effect: if the remembered tool button was unchecked, it is checked
        /// again before being mapped to a DiagramTool. With no remembered button the result is
        /// DiagramTool.None.
        /// </summary>
        private DiagramTool SelectedTool
        {
            get
            {
                if (this.m_oCheckedTool != null)
                {
                    if (this.m_oCheckedTool.IsChecked == false || !this.m_oCheckedTool.IsChecked.HasValue)
                        this.m_oCheckedTool.IsChecked = true;
                }

                return this.GetEnumTypeForButton(this.m_oCheckedTool);
            }
        }

        /// <summary>
        /// Works like SelectedTool but for the mode group, and returns the DiagramTool value of the
        /// mode button (Point, Line, VerticalBar or HorizontalBar).
        /// </summary>
        private DiagramTool SelectedDiagramButton
        {
            get
            {
                if (this.m_oCheckedDiagramMode != null)
                {
                    if (this.m_oCheckedDiagramMode.IsChecked == false || !this.m_oCheckedDiagramMode.IsChecked.HasValue)
                        this.m_oCheckedDiagramMode.IsChecked = true;
                }

                return this.GetEnumTypeForButton(this.m_oCheckedDiagramMode);
            }
        }

        public DiagramMode SelectedDiagramMode
        {
            get
            {
                if (this.m_oCheckedDiagramMode != null)
                {
                    // Again the remembered mode button is re-checked. If none is remembered, the
                    // result is DiagramMode.None.
                    if (this.m_oCheckedDiagramMode.IsChecked == false || !this.m_oCheckedDiagramMode.IsChecked.HasValue)
                        this.m_oCheckedDiagramMode.IsChecked = true;
                }

                return this.GetDiagramModeForButton(this.m_oCheckedDiagramMode);
            }
        }
        #endregion

        #region dependency properties

        public bool DataPointsHitTestVisible
        {
            get { return (bool)GetValue(DataPointsHitTestVisibleProperty); }
            set { SetValue(DataPointsHitTestVisibleProperty, value); }
        }

        #endregion

        /// <summary>
        /// Set by UncheckAllButtons. While it is true, HandleToolButtonUnchecked and
        /// HandleDiagramModeButtonUnchecked skip their fallback, so both groups may stay empty.
        /// </summary>
        private bool bAllowUncheckAllButtons = false;

        /// <summary>
        /// The button each group last reported as checked. HandleToolButtonChecked and
        /// HandleDiagramModeButtonChecked use it to uncheck the previous button when another one
        /// becomes checked.
        /// </summary>
        private ToggleButton m_oCheckedTool;
        private ToggleButton m_oCheckedDiagramMode;

        private Point m_ptLastMousePosition;

        private Path m_oArrowXAxis;
        private Path m_oArrowYAxis;

        private TextBoxDelayedTextChanged m_oXAxisLabel;
        private TextBoxDelayedTextChanged m_oYAxisLabel;

        private NumericTextBox m_oXAxisStepSize;
        private NumericTextBox m_oYAxisStepSize;

        private static IValueConverter s_oFontNameConverter = new FontFriendlyNameConvertor();
        private DiagramFigureBase m_oSelectedDiagramFigure;
        private DiagramFigureBase m_oMovingDiagramFigure;
        private bool m_bIsFigureMoveEventRaised;
        private double m_dOldContinuousStepSizeX = double.NaN;
        private double m_dOldContinuousStepSizeY = double.NaN;
        private double m_dOldMarkerStepSizeX = double.NaN;
        private double m_dOldMarkerStepSizeY = double.NaN;
        private bool m_bIsAxisSwapping;
        
        private TextBox m_oNewFocusTextBox;
        #region Public Methods

        /// <summary>
        /// InitializeComponent must run first because CheckTool works on the XAML-created buttons.
        /// New becomes the starting tool.
        /// </summary>
        public DiagramControl()
        {
            this.InitializeComponent();
            this.CheckTool(DiagramTool.New);
        }

        /// <summary>
        /// Removes the checked status from all Checkbuttons. Needed before
        /// leaving edit mode, since otherwise one button is always checked.
        /// </summary>
        public void UncheckAllButtons()
        {
            // The flag is set before any button is unchecked, so the Unchecked handling raised by
            // the next lines finds it true and checks no fallback button. Both remembered buttons
            // must be set when this is called, because they are dereferenced without a null check
            // and cleared afterwards.
            bAllowUncheckAllButtons = true;
            m_oCheckedTool.IsChecked = false;
            m_oCheckedTool = null;
            m_oCheckedDiagramMode.IsChecked = false;
            m_oCheckedDiagramMode = null;
        }
        #endregion

        #region Event Handler

        /// <summary>
        /// Calculates the grid if the controls has not been loaded
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            // Until the control has loaded, the grid is recalculated on every render pass. After
            // Loaded, OnRender only draws.
            if (!this.IsLoaded)
                this.CalculateGrid();

            base.OnRender(drawingContext);
        }
        #endregion

        #region Button/Check Handling

        /// <summary>
        /// Forces a fresh Checked event for the cursor button. If it is already checked, it is
        /// unchecked with its Unchecked handler detached, so no fallback to New runs, and then
        /// checked again.
        /// </summary>
        public void CheckArrowTool()
        {
            if (m_buCursor.IsChecked == true)
            {
                m_buCursor.Unchecked -= m_buCursor_Unchecked;
                m_buCursor.IsChecked = false;
                m_buCursor.Unchecked += m_buCursor_Unchecked;
            }
            m_buCursor.IsChecked = true;
        }

        /// <summary>
        /// Same uncheck-and-recheck pattern as CheckArrowTool, for any tool. DiagramTool.None has
        /// no button and does nothing.
        /// </summary>
        private void CheckTool(DiagramTool eTool)
        {
            ToggleButton oButton = GetButtonForEnumType(eTool);
            if (oButton != null)
            {
                // The Unchecked handler is detached only while the button is turned off and is
                // reattached before the recheck, so later user unchecks are still handled.
                if (oButton.IsChecked == true)
                {
                    RoutedEventHandler oUnchecked = GetUncheckEventForEnumType(eTool);
                    oButton.Unchecked -= oUnchecked;
                    oButton.IsChecked = false;
                    oButton.Unchecked += oUnchecked;
                }
                oButton.IsChecked = true;
            }
        }

        private void CheckDiagramModeButton(DiagramMode eMode)
        {
            ToggleButton oButton = GetButtonForEnumType(eMode);
            if (oButton != null)
            {
                if (oButton.IsChecked == true)
                {
                    // This forces a fresh Checked event for the mode button without triggering the
                    // fallback to Point mode. DiagramMode.None has no button and is ignored.
                    RoutedEventHandler oUnchecked = GetUncheckEventForEnumType(eMode);
                    oButton.Unchecked -= oUnchecked;
                    oButton.IsChecked = false;
                    oButton.Unchecked += oUnchecked;
                }
                oButton.IsChecked = true;
            }
        }

        /// <summary>
        /// Checking the already-remembered button again changes nothing. Otherwise the old button
        /// is unchecked before the new one is remembered. The new button is already checked at that
        /// point, so a count of checked tool buttons sees at least one and does not force New.
        /// </summary>
        private void HandleToolButtonChecked(ToggleButton oToolButton)
        {
            if (!ReferenceEquals(oToolButton, m_oCheckedTool))
            {
                if (m_oCheckedTool != null)
                    m_oCheckedTool.IsChecked = false;
                m_oCheckedTool = oToolButton;

                // Only the Move tool turns data point hit testing off. For example, choosing Move
                // gives false, and choosing Arrow or New gives true.
                this.DataPointsHitTestVisible = !ReferenceEquals(m_oCheckedTool, m_buMove);

                //Update DataPoint Figure's enabled state
                foreach (UIElement oFigure in m_oDiagram.Children)
                {
                    TextBoxBase oTextBox = oFigure as TextBoxBase;
                    if (oTextBox != null)
                    { 
                        oTextBox.IsHitTestVisible = this.DataPointsHitTestVisible; 
                    }
                }
            }
        }

        /// <summary>
        /// Works like HandleToolButtonChecked for the mode group. OnDiagramModeChanged runs only on
        /// a real change, and only after the new button has been remembered.
        /// </summary>
        private void HandleDiagramModeButtonChecked(ToggleButton oToolButton)
        {
            if (!ReferenceEquals(oToolButton, this.m_oCheckedDiagramMode))
            {
                if (this.m_oCheckedDiagramMode != null)
                    this.m_oCheckedDiagramMode.IsChecked = false;
                this.m_oCheckedDiagramMode = oToolButton;
                this.OnDiagramModeChanged();
            }
        }

        /// <summary>
        /// Keeps one tool always selected. For example, if a user clicks the checked New button to
        /// turn it off, the count is 0 and CheckTool(DiagramTool.New) checks it again. When the
        /// switch comes from another button being checked, that button is counted and nothing
        /// happens.
        /// </summary>
        private void HandleToolButtonUnchecked()
        {
            if (!bAllowUncheckAllButtons)
            {
                //Allow for unchecked state, if another buttons is checked
                int iCheckedCount = 0;
                if (m_buCursor.IsChecked == true) iCheckedCount++;
                if (m_buMove.IsChecked == true) iCheckedCount++;
                if (m_buNew.IsChecked == true) iCheckedCount++;

                if (iCheckedCount == 0)
                    CheckTool(DiagramTool.New);
            }
        }

        /// <summary>
        /// The mode group counterpart. All four mode buttons are counted, and Point is the fallback
        /// when none of them is checked.
        /// </summary>
        private void HandleDiagramModeButtonUnchecked()
        {
            if (!bAllowUncheckAllButtons)
            {
                //Allow for unchecked state, if another buttons is checked
                int iCheckedCount = 0;
                if (m_buPoint.IsChecked == true) iCheckedCount++;
                if (m_buLine.IsChecked == true) iCheckedCount++;
                if (m_buVerticalBar.IsChecked == true) iCheckedCount++;
                if (m_buHorizontalBar.IsChecked == true) iCheckedCount++;

                if (iCheckedCount == 0)
                    CheckDiagramModeButton(DiagramMode.Point);
            }
        }

        /// <summary>
        /// Maps both tool and mode buttons onto DiagramTool by reference. Null or any other button
        /// yields DiagramTool.None.
        /// </summary>
        private DiagramTool GetEnumTypeForButton(ToggleButton oImageButton)
        {
            if (ReferenceEquals(oImageButton, m_buCursor))
                return DiagramTool.Arrow;

            if (ReferenceEquals(oImageButton, m_buMove))
                return DiagramTool.Move;

            if (ReferenceEquals(oImageButton, m_buNew))
                return DiagramTool.New;

            if (ReferenceEquals(oImageButton, m_buPoint))
                return DiagramTool.Point;

            if (ReferenceEquals(oImageButton, m_buLine))
                return DiagramTool.Line;

            if (ReferenceEquals(oImageButton, m_buVerticalBar))
                return DiagramTool.VerticalBar;

            if (ReferenceEquals(oImageButton, m_buHorizontalBar))
                return DiagramTool.HorizontalBar;

            return DiagramTool.None;
        }

        /// <summary>
        /// Overload for the mode group. DiagramMode.None and any unlisted mode yield null, which
        /// callers treat as "no button".
        /// </summary>
        private ToggleButton GetButtonForEnumType(DiagramMode eDiagramMode)
        {
            if (eDiagramMode == DiagramMode.Point)
                return m_buPoint;

            if (eDiagramMode == DiagramMode.Line)
                return m_buLine;

            if (eDiagramMode == DiagramMode.VerticalBar)
                return m_buVerticalBar;

            if (eDiagramMode == DiagramMode.HorizontalBar)
                return m_buHorizontalBar;

            return null;
        }

        /// <summary>
        /// Overload for DiagramTool. It covers the mode buttons too, because DiagramTool also holds
        /// Point, Line, VerticalBar and HorizontalBar.
        /// </summary>
        private ToggleButton GetButtonForEnumType(DiagramTool eTool)
        {
            if (eTool == DiagramTool.Arrow)
                return m_buCursor;

            if (eTool == DiagramTool.Move)
                return m_buMove;

            if (eTool == DiagramTool.New)
                return m_buNew;

            if (eTool == DiagramTool.Point)
                return m_buPoint;

            if (eTool == DiagramTool.Line)
                return m_buLine;

            if (eTool == DiagramTool.VerticalBar)
                return m_buVerticalBar;

            if (eTool == DiagramTool.HorizontalBar)
                return m_buHorizontalBar;

            return null;
        }

        /// <summary>
        /// Only the four mode buttons count. Tool buttons and null yield DiagramMode.None.
        /// </summary>
        private DiagramMode GetDiagramModeForButton(ToggleButton oImageButton)
        {
            if (ReferenceEquals(oImageButton, m_buPoint))
                return DiagramMode.Point;

            if (ReferenceEquals(oImageButton, m_buLine))
                return DiagramMode.Line;

            if (ReferenceEquals(oImageButton, m_buVerticalBar))
                return DiagramMode.VerticalBar;

            if (ReferenceEquals(oImageButton, m_buHorizontalBar))
                return DiagramMode.HorizontalBar;

            return DiagramMode.None;
        }

        /// <summary>
        /// Loads the toolbar image for a mode from a pack URI into this assembly's resources. Each
        /// call creates a new converter and a new image. DiagramMode.None and unlisted modes yield
        /// null.
        /// </summary>
        private ImageSource GetImageSourceForDiagramMode(DiagramMode eDiagramMode)
        {
            if (eDiagramMode == DiagramMode.Point)
                return new ImageSourceConverter().ConvertFromString("pack://application:,,,/SharedElements;component/res/images/DiagramNewPoint.png") as ImageSource;

            if (eDiagramMode == DiagramMode.Line)
                return new ImageSourceConverter().ConvertFromString("pack://application:,,,/SharedElements;component/res/images/DiagramNewLine.png") as ImageSource;

            if (eDiagramMode == DiagramMode.VerticalBar)
                return new ImageSourceConverter().ConvertFromString("pack://application:,,,/SharedElements;component/res/images/DiagramNewVerticalBar.png") as ImageSource;

            if (eDiagramMode == DiagramMode.HorizontalBar)
                return new ImageSourceConverter().ConvertFromString("pack://application:,,,/SharedElements;component/res/images/DiagramNewHorizontalBar.png") as ImageSource;
            
            return null;
        }

        /// <summary>
        /// Returns a new delegate for the button's Unchecked handler. Delegates with the same
        /// target and method compare equal, so the -= in CheckDiagramModeButton removes the handler
        /// that was attached earlier.
        /// </summary>
        private RoutedEventHandler GetUncheckEventForEnumType(DiagramMode eDiagramMode)
        {
            if (eDiagramMode == DiagramMode.Point)
                return m_buPoint_Unchecked;

            if (eDiagramMode == DiagramMode.Line)
                return m_buLine_Unchecked;

            if (eDiagramMode == DiagramMode.VerticalBar)
                return m_buVerticalBar_Unchecked;

            if (eDiagramMode == DiagramMode.HorizontalBar)
                return m_buHorizontalBar_Unchecked;

            return null;
        }

        /// <summary>
        /// Tool counterpart of the mode overload. It returns null for DiagramTool.None, which never
        /// reaches it from CheckTool because that button lookup is null too.
        /// </summary>
        private RoutedEventHandler GetUncheckEventForEnumType(DiagramTool eTool)
        {
            if (eTool == DiagramTool.Arrow)
                return this.m_buCursor_Unchecked;

            if (eTool == DiagramTool.Move)
                return this.m_buMove_Unchecked;

            if (eTool == DiagramTool.New)
                return this.m_buNew_Unchecked;

            if (eTool == DiagramTool.Point)
                return this.m_buPoint_Unchecked;

            if (eTool == DiagramTool.Line)
                return this.m_buLine_Unchecked;

            if (eTool == DiagramTool.VerticalBar)
                return this.m_buVerticalBar_Unchecked;

            if (eTool == DiagramTool.HorizontalBar)
                return this.m_buHorizontalBar_Unchecked;

            return null;
        }
        #endregion
    }
}
