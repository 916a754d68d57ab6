using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

using SharedElements;
using SharedElements.Tools;
using SharedElements.Converter;
using System.Reflection;
using System.Windows.Threading;
using TransferFormat.ContentType;

namespace SharedElements.Diagram
{
    /// <summary>
    /// Interaction logic for DiagramControl.xaml
    /// </summary>
    public partial class DiagramControl : UserControl
    {
        #region definitions

        /// <summary>
        /// Defines possible modi
        /// </summary>
        private enum DiagramTool
        {
            /// <summary>
            /// no diagram
            /// </summary>
            None,

            /// <summary>
            /// Arrow has no marker here; none of the shown members uses it, so any meaning given to
            /// it lives outside this file.
            /// </summary>
            Arrow,

            /// <summary>
            /// move the diagram
            /// </summary>
            Move,

            /// <summary>
            /// creat a new diagram with point or line
            /// </summary>
            New,

            /// <summary>
            /// indicates point mode
            /// </summary>
            Point,

            /// <summary>
            /// indicates line mode
            /// </summary>
            Line,

            /// <summary>
            /// indicates vertical bar mode
            /// </summary>
            VerticalBar,

            /// <summary>
            /// indicates horizontal bar mode
            /// </summary>
            HorizontalBar
        }



        /// <summary>
        /// specifies the order of the UI elements inside the diagram grid
        /// </summary>
        private enum ElementOrder
        {
            /// <summary>
            /// Per the enum summary, these members give the order of the UI elements inside the
            /// diagram grid; the shown code does not itself convert them to numbers.
            /// </summary>
            Grid,

            /// <summary>
            /// Keep DiagramLines directly after Grid in this ordering.
            /// </summary>
            DiagramLines,

            /// <summary>
            /// TextBoxes sit between the diagram lines and the axes in this ordering.
            /// </summary>
            TextBoxes,

            /// <summary>
            /// The axes of the diagram
            /// </summary>
            Axis,

            /// <summary>
            /// Data points come after the axes in this ordering.
            /// </summary>
            DataPoint,

            /// <summary>
            /// Axis markers come after the data points in this ordering.
            /// </summary>
            AxisMarker,

            /// <summary>
            /// Label is the last member; a new member added after it extends the ordering rather
            /// than inserting into it.
            /// </summary>
            Label
        }




        #endregion


        #region public



        

        #region TransferDiagram

        /// <summary>
        /// Identified the dependency Property for the transfer diagram
        /// </summary>
        public static readonly DependencyProperty TransferDiagramProperty =
        DependencyProperty.Register("TransferDiagram", typeof(IDiagramData), MethodBase.GetCurrentMethod().DeclaringType,
        new FrameworkPropertyMetadata(TransferDiagramChanged));
        #endregion

        #region IsLockable

        /// <summary>
        /// Identified the dependency Property for IsLockable
        /// </summary>
        public static readonly DependencyProperty IsLockableProperty =
        DependencyProperty.Register("IsLockable", typeof(bool), MethodBase.GetCurrentMethod().DeclaringType,
        new UIPropertyMetadata(true));
        #endregion

        #region CanMoveOrigin

        /// <summary>
        /// Identified the dependency Property can move origin
        /// </summary>
        public static readonly DependencyProperty CanMoveOriginProperty =
        DependencyProperty.Register("CanMoveOrigin", typeof(bool), MethodBase.GetCurrentMethod().DeclaringType,
        new UIPropertyMetadata(true));
        #endregion


        #region CanDiagramModePoint

        /// <summary>
        /// Identified the dependency Property for diagram mode Point
        /// </summary>
        public static readonly DependencyProperty CanDiagramModePointProperty =
        DependencyProperty.Register("CanDiagramModePoint", typeof(bool), MethodBase.GetCurrentMethod().DeclaringType,
        new UIPropertyMetadata(true));
        #endregion

        #region CanDiagramModeLine

        /// <summary>
        /// Identified the dependency Property for the diagram mode line
        /// </summary>
        public static readonly DependencyProperty CanDiagramModeLineProperty =
        DependencyProperty.Register("CanDiagramModeLine", typeof(bool), MethodBase.GetCurrentMethod().DeclaringType,
        new UIPropertyMetadata(true));
        #endregion

        #region CanDiagramModeVerticalBar

        /// <summary>
        /// Identified the dependency Property for the diagram mode vertical bar
        /// </summary>
        public static readonly DependencyProperty CanDiagramModeVerticalBarProperty =
        DependencyProperty.Register("CanDiagramModeVerticalBar", typeof(bool), MethodBase.GetCurrentMethod().DeclaringType,
        new UIPropertyMetadata(true));
        #endregion

        #region CanDiagramModeHorizontalBar

        /// <summary>
        /// Identified the dependency Property for the diagram mode horizontal bar
        /// </summary>
        public static readonly DependencyProperty CanDiagramModeHorizontalBarProperty =
        DependencyProperty.Register("CanDiagramModeHorizontalBar", typeof(bool), MethodBase.GetCurrentMethod().DeclaringType,
        new UIPropertyMetadata(true));
        #endregion


        #region DataPointsHitTestVisible

        /// <summary>
        /// Identified the dependency Property for the hit test visibility of the data points
        /// </summary>
        public static readonly DependencyProperty DataPointsHitTestVisibleProperty =
        DependencyProperty.Register("DataPointsHitTestVisible", typeof(bool), MethodBase.GetCurrentMethod().DeclaringType,
        new UIPropertyMetadata(true));
        #endregion

        #region Routed Events

        #region GridMovingStartedEvent
        /// <summary>
        /// EventHandler GridMovingStartedEvent
        /// </summary>
        public static readonly RoutedEvent GridMovingStartedEvent = EventManager.RegisterRoutedEvent(
            "GridMovingStarted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #region GridMovingEndedEvent
        /// <summary>
        /// EventHandler GridMovingEndedEvent
        /// </summary>
        public static readonly RoutedEvent GridMovingEndedEvent = EventManager.RegisterRoutedEvent(
            "GridMovingEnded", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #region DiagramModeChangedEvent
        /// <summary>
        /// EventHandler DiagramModeChangedEvent
        /// </summary>
        public static readonly RoutedEvent DiagramModeChangedEvent = EventManager.RegisterRoutedEvent(
            "DiagramModeChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #region BeforeDiagramModeChangedEvent
        /// <summary>
        /// EventHandler BeforeDiagramModeChangedEvent
        /// </summary>
        public static readonly RoutedEvent BeforeDiagramModeChangedEvent = EventManager.RegisterRoutedEvent(
            "BeforeDiagramModeChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #region DataPointCreatedEvent
        /// <summary>
        /// EventHandler DataPointCreatedEvent
        /// </summary>
        public static readonly RoutedEvent DataPointCreatedEvent = EventManager.RegisterRoutedEvent(
            "DataPointCreated", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #region DataPointDeletedEvent
        /// <summary>
        /// EventHandler DataPointDeletedEvent
        /// </summary>
        public static readonly RoutedEvent DataPointDeletedEvent = EventManager.RegisterRoutedEvent(
            "DataPointDeleted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #region DataPointMovingStartsEvent
        /// <summary>
        /// EventHandler DataPointMovingStartsEvent
        /// </summary>
        public static readonly RoutedEvent DataPointMovingStartsEvent = EventManager.RegisterRoutedEvent(
            "DataPointMovingStarts", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #region DataPointMovingEndsEvent
        /// <summary>
        /// EventHandler DataPointMovingEndsEvent
        /// </summary>
        public static readonly RoutedEvent DataPointMovingEndsEvent = EventManager.RegisterRoutedEvent(
            "DataPointMovingEnds", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #region UserChangedTextEvent
        /// <summary>
        /// EventHandler UserChangedTextEvent
        /// </summary>
        public static readonly RoutedEvent UserChangedTextEvent = EventManager.RegisterRoutedEvent(
            "UserChangedText", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #region LockStateChangedEvent
        /// <summary>
        /// EventHandler LockStateChangedEvent
        /// </summary>
        public static readonly RoutedEvent LockStateChangedEvent = EventManager.RegisterRoutedEvent(
            "LockStateChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #region TextChangedXAxisDataPointEvent
        /// <summary>
        /// EventHandler TextChangedXAxisDataPointEvent
        /// </summary>
        public static readonly RoutedEvent TextChangedXAxisDataPointEvent = EventManager.RegisterRoutedEvent(
            "TextChangedXAxisDataPoint", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #region TextChangedYAxisDataPointEvent
        /// <summary>
        /// EventHandler TextChangedYAxisDataPointEvent
        /// </summary>
        public static readonly RoutedEvent TextChangedYAxisDataPointEvent = EventManager.RegisterRoutedEvent(
            "TextChangedYAxisDataPoint", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #region TextChangedXAxisStepSizeEvent
        /// <summary>
        /// EventHandler TextChangedXAxisStepSizeEvent
        /// </summary>
        public static readonly RoutedEvent TextChangedXAxisStepSizeEvent = EventManager.RegisterRoutedEvent(
            "TextChangedXAxisStepSize", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #region TextChangedYAxisStepSizeEvent
        /// <summary>
        /// EventHandler TextChangedYAxisStepSizeEvent
        /// </summary>
        public static readonly RoutedEvent TextChangedYAxisStepSizeEvent = EventManager.RegisterRoutedEvent(
            "TextChangedYAxisStepSize", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #region TextChangedXAxisLabelEvent
        /// <summary>
        /// EventHandler TextChangedXAxisLabelEvent
        /// </summary>
        public static readonly RoutedEvent TextChangedXAxisLabelEvent = EventManager.RegisterRoutedEvent(
            "TextChangedXAxisLabel", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #region TextChangedYAxisLabelEvent
        /// <summary>
        /// EventHandler TextChangedYAxisLabelEvent
        /// </summary>
        public static readonly RoutedEvent TextChangedYAxisLabelEvent = EventManager.RegisterRoutedEvent(
            "TextChangedYAxisLabel", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #region DiagramSwappedEvent
        /// <summary>
        /// EventHandler DiagramSwappedEvent
        /// </summary>
        public static readonly RoutedEvent DiagramSwappedEvent = EventManager.RegisterRoutedEvent(
            "DiagramSwapped", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(DiagramControl));
        #endregion
        #endregion

        #endregion
    }
}
