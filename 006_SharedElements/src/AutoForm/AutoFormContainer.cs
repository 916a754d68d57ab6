/*
 * Manages a set of AutoFormFigure shapes drawn on a WPF Canvas. Adding or inserting a form places
 * its ShapeCanvas on the canvas with a layer z-index and binds the container's cursor, context
 * menu and snapping properties onto it, while a separate list holds the selected forms. The mouse
 * handlers attached in the constructor work in two modes chosen by Behavior. With None, a drag
 * bracketed by StartMove and EndMove moves every selected form by incremental, optionally snapped
 * deltas inside one SnapshotManager transaction; otherwise a left press creates a line, arrow,
 * rectangle or ellipse, mouse moves stretch it, and the release gives it a minimum size and raises
 * AutoFormCreated. The Size…AllSelected methods resize the selection from one handle, the corner
 * variants pairing with single-form helpers that keep the aspect ratio and return the scale
 * factor, and the routed Size…Changed, Moving and ResizeEnds events report such changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Diagnostics;
using System.Reflection;
using System.ServiceModel.Channels;
using System.Windows.Input;
using System.Windows.Data;
using Binding = System.Windows.Data.Binding;

using TransferFormat;
using TransferFormat.ContentType;
using TransferFormat.AutoForm;
using System.Collections.ObjectModel;
using Talsara.Services.Extensions;
using SharedElements.Tools;
using SharedElements.Events;

namespace SharedElements.AutoForm
{
    /// <summary>
    /// Deriving from FrameworkElement lets the container own dependency properties, serve as a
    /// binding source for its forms and raise routed events with RaiseEvent, while the shapes
    /// themselves live in the canvas passed to the constructor.
    /// </summary>
    public class AutoFormContainer : FrameworkElement, IDisposable
    {
        #region Attribute

        /// <summary>
        /// Shared logger for the class, written to when an unknown transfer type or behavior
        /// reaches a create path and when StartMove is called with no registered forms.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // ################################################################
        // ++++++++++++++++++ EVENT HANDLER DELEGATES ++++++++++++++++++++
        // Following variables are EVENT HANDLERS and DELEGATES, that are thrown by specific actions on contrls or forms
        // in here so that the parent-wpf-control can use the method directly in code
        // ################################################################

        /// <summary>Selection of an AutoForm was changed. </summary>
        public event EventHandler SelectionChanged;
        /// <summary>Selection of an AutoForm was expanded. </summary>
        public event EventHandler SelectionExpanded;
        /// <summary>New AutoForm created. </summary>
        public event EventHandler AutoFormCreated;
        /// <summary>AutoForm was deleted. </summary>
        public event EventHandler AutoFormDeleted;

        /// <summary>
        /// Each of the eight Size…Changed events bubbles and carries an
        /// AutoFormSizeChangedEventArgs built by the matching Raise…SizeChangedEvent method: corner
        /// events carry the ratio and both deltas, edge events only the delta of their own axis and
        /// null for the rest. In these static initializers
        /// MethodBase.GetCurrentMethod().DeclaringType resolves to AutoFormContainer, which becomes
        /// the owner type.
        /// </summary>
        public static readonly RoutedEvent SizeNorthWestChangedEvent = EventManager.RegisterRoutedEvent("SizeNorthWestChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler<AutoFormSizeChangedEventArgs>), MethodBase.GetCurrentMethod().DeclaringType);
        public event RoutedEventHandler<AutoFormSizeChangedEventArgs> SizeNorthWestChanged
        {
            add { AddHandler(SizeNorthWestChangedEvent, value); }
            remove { RemoveHandler(SizeNorthWestChangedEvent, value); }
        }

        public static readonly RoutedEvent SizeNorthChangedEvent = EventManager.RegisterRoutedEvent("SizeNorthChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler<AutoFormSizeChangedEventArgs>), MethodBase.GetCurrentMethod().DeclaringType);
        public event RoutedEventHandler<AutoFormSizeChangedEventArgs> SizeNorthChanged
        {
            add { AddHandler(SizeNorthChangedEvent, value); }
            remove { RemoveHandler(SizeNorthChangedEvent, value); }
        }

        public static readonly RoutedEvent SizeNorthEastChangedEvent = EventManager.RegisterRoutedEvent("SizeNorthEastChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler<AutoFormSizeChangedEventArgs>), MethodBase.GetCurrentMethod().DeclaringType);
        public event RoutedEventHandler<AutoFormSizeChangedEventArgs> SizeNorthEastChanged
        {
            add { AddHandler(SizeNorthEastChangedEvent, value); }
            remove { RemoveHandler(SizeNorthEastChangedEvent, value); }
        }

        public static readonly RoutedEvent SizeEastChangedEvent = EventManager.RegisterRoutedEvent("SizeEastChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler<AutoFormSizeChangedEventArgs>), MethodBase.GetCurrentMethod().DeclaringType);
        public event RoutedEventHandler<AutoFormSizeChangedEventArgs> SizeEastChanged
        {
            add { AddHandler(SizeEastChangedEvent, value); }
            remove { RemoveHandler(SizeEastChangedEvent, value); }
        }

        public static readonly RoutedEvent SizeSouthEastChangedEvent = EventManager.RegisterRoutedEvent("SizeSouthEastChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler<AutoFormSizeChangedEventArgs>), MethodBase.GetCurrentMethod().DeclaringType);
        public event RoutedEventHandler<AutoFormSizeChangedEventArgs> SizeSouthEastChanged
        {
            add { AddHandler(SizeSouthEastChangedEvent, value); }
            remove { RemoveHandler(SizeSouthEastChangedEvent, value); }
        }

        public static readonly RoutedEvent SizeSouthChangedEvent = EventManager.RegisterRoutedEvent("SizeSouthChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler<AutoFormSizeChangedEventArgs>), MethodBase.GetCurrentMethod().DeclaringType);
        public event RoutedEventHandler<AutoFormSizeChangedEventArgs> SizeSouthChanged
        {
            add { AddHandler(SizeSouthChangedEvent, value); }
            remove { RemoveHandler(SizeSouthChangedEvent, value); }
        }

        public static readonly RoutedEvent SizeSouthWestChangedEvent = EventManager.RegisterRoutedEvent("SizeSouthWestChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler<AutoFormSizeChangedEventArgs>), MethodBase.GetCurrentMethod().DeclaringType);
        public event RoutedEventHandler<AutoFormSizeChangedEventArgs> SizeSouthWestChanged
        {
            add { AddHandler(SizeSouthWestChangedEvent, value); }
            remove { RemoveHandler(SizeSouthWestChangedEvent, value); }
        }

        public static readonly RoutedEvent SizeWestChangedEvent = EventManager.RegisterRoutedEvent("SizeWestChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler<AutoFormSizeChangedEventArgs>), MethodBase.GetCurrentMethod().DeclaringType);
        public event RoutedEventHandler<AutoFormSizeChangedEventArgs> SizeWestChanged
        {
            add { AddHandler(SizeWestChangedEvent, value); }
            remove { RemoveHandler(SizeWestChangedEvent, value); }
        }

        /// <summary>
        /// Raised without payload by RaiseResizeEndsEvent, which EndMove calls at the end of every
        /// drag, whether or not a snapshot transaction was open.
        /// </summary>
        public static readonly RoutedEvent ResizeEndsEvent = EventManager.RegisterRoutedEvent("ResizeEnds", RoutingStrategy.Bubble, typeof(RoutedEventHandler), MethodBase.GetCurrentMethod().DeclaringType);
        public event RoutedEventHandler ResizeEnds
        {
            add { AddHandler(ResizeEndsEvent, value); }
            remove { RemoveHandler(ResizeEndsEvent, value); }
        }

        /// <summary>
        /// Raised from the mouse-move handler after each step of a drag, with a null ratio and the
        /// horizontal and vertical deltas actually applied to the selection, which are zero on an
        /// axis whose snapped step was held back.
        /// </summary>
        public static readonly RoutedEvent MovingEvent = EventManager.RegisterRoutedEvent("Moving", RoutingStrategy.Bubble, typeof(RoutedEventHandler<AutoFormSizeChangedEventArgs>), MethodBase.GetCurrentMethod().DeclaringType);
        public event RoutedEventHandler<AutoFormSizeChangedEventArgs> Moving
        {
            add { AddHandler(MovingEvent, value);}
            remove { RemoveHandler(MovingEvent, value);}
        }

        // ################################################################
        // +++++++++++++++ AUTOFORM CONTAINER DEPENDENCY PROPERTIES +++++++
        // Following variables are DEPENDENCY PROPERTIES, that can be overwritten via xaml
        // ################################################################
        /// <summary>Default Foreground </summary>
        public static readonly DependencyProperty DefaultLineColorProperty =
            DependencyProperty.Register("DefaultLineColor", typeof(Brush), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(Brushes.Black));
        /// <summary>Default Background. Surrounds the shape. </summary>
        public static readonly DependencyProperty DefaultAreaFillColorProperty =
            DependencyProperty.Register("DefaultAreaFillColor", typeof(Brush), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(null));

        /// <summary>
        /// Cursor defaults for the four resize directions. AddAutoForm and InsertAutoForm bind each
        /// form's matching property to these, so changing one here changes it on every added form
        /// at once.
        /// </summary>
        public static readonly DependencyProperty SizeNSCursorProperty =
            DependencyProperty.Register("SizeNSCursor", typeof(Cursor), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(Cursors.SizeNS));
        public static readonly DependencyProperty SizeWECursorProperty =
            DependencyProperty.Register("SizeWECursor", typeof(Cursor), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(Cursors.SizeWE));
        public static readonly DependencyProperty SizeNWSECursorProperty =
            DependencyProperty.Register("SizeNWSECursor", typeof(Cursor), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(Cursors.SizeNWSE));
        public static readonly DependencyProperty SizeNESWCursorProperty =
            DependencyProperty.Register("SizeNESWCursor", typeof(Cursor), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(Cursors.SizeNESW));

        /// <summary>
        /// Off by default. When on, drags go through the moving figure's snapped delta and the
        /// points of newly drawn shapes go through PointSnapMethod, if that delegate is set.
        /// </summary>
        public static readonly DependencyProperty IsSnapToGridEnabledProperty =
            DependencyProperty.Register("IsSnapToGridEnabled", typeof(bool), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(false));
        // signiert, ob PointSnapper verwendet wird
        public static readonly DependencyProperty PointSnapMethodProperty =
           DependencyProperty.Register("PointSnapMethod", typeof(AutoFormFigure.SnapMethod), MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(null));

        /// <summary>
        /// Last mouse position of a drag in canvas coordinates, with NaN meaning no drag is in
        /// progress. StartMove sets it, each mouse move replaces it so that deltas stay
        /// incremental, and EndMove resets it to NaN.
        /// </summary>
        private Point m_ptStartMove = new Point(Double.NaN, Double.NaN);
        /// <summary>
        /// Optional second element whose mouse events are used instead of the canvas's own; set
        /// only by the two-argument constructor and detached in Dispose.
        /// </summary>
        private UIElement m_oAdditionalMouseControl;
        /// <summary>
        /// Canvas that receives every added form's ShapeCanvas and in whose coordinate space all
        /// mouse positions, hit tests and form bounds are measured.
        /// </summary>
        private Canvas m_oDrawingCanvas;
        /// <summary>If TRUE, the movement of the autoforms is controlled manually additionally to the regular way by the UserControl</summary>
        public bool m_bAutoFormMovingIsHandledByChild = false;
        /// <summary>A List of all Forms, that are currently selected. This is the point of mouse-access for the controller-UserControl</summary>
        private ObservableCollection<AutoFormFigure> m_oSelectedForms = new ObservableCollection<AutoFormFigure>();
        /// <summary>A List of all form, that this container controls.</summary>
        private ObservableCollection<AutoFormFigure> m_oForms = new ObservableCollection<AutoFormFigure>();
        /// <summary>Defines, which AutoForms will be drawn with mouse-left-button. DEFAULT = None</summary>
        private AutoFormBehavior m_oBehavior;
        /// <summary>
        /// Shape being drawn between a left press and its release when Behavior is not None, null
        /// at any other time. Stop removes it, while the release hands it to AutoFormCreated and
        /// clears the field.
        /// </summary>
        private AutoFormFigure m_oCreatingAutoForm;
        /// <summary>this form currently mouseMove is performed</summary>
        private AutoFormFigure m_oMovingFigure = null;
        /// <summary> um das 50er snappen zu vollziehen </summary>
        private double m_dMouseVerticalChange;
        /// <summary>
        /// Together with m_dMouseVerticalChange, holds the raw mouse distance accumulated per axis
        /// while snapping is on that has not yet been paid out as a snapped step; StartMove zeroes
        /// both.
        /// </summary>
        private double m_dMouseHorizontalChange;

        // +++++++++++++++++++++ WAS UNDO / TRANSACTION +++++++++++++

        // true, wenn auf einer ausgewählen AF StartMove aufgerufen wurde
        private bool m_bWasMovingStarted=false;
        #endregion

        #region Constructor

        /// <summary>
        /// With this constructor the canvas's own mouse events drive both moving and drawing.
        /// </summary>
        public AutoFormContainer(Canvas oDrawingCanvas)
        {
            m_oDrawingCanvas = oDrawingCanvas;
            m_oDrawingCanvas.MouseMove += new MouseEventHandler(m_oDrawingCanvas_MouseMove);
            m_oDrawingCanvas.MouseLeftButtonDown += new MouseButtonEventHandler(m_oDrawingCanvas_MouseLeftButtonDown);
            m_oDrawingCanvas.MouseLeftButtonUp += new MouseButtonEventHandler(m_oDrawingCanvas_MouseLeftButtonUp);            
        }

        /// <summary>
        /// Here mouse events come only from oAdditionalMouseControl; the canvas is kept for
        /// coordinates, children and hit testing, but no handlers are attached to it. A null
        /// oAdditionalMouseControl throws on the first subscription.
        /// </summary>
        public AutoFormContainer(Canvas oDrawingCanvas, UIElement oAdditionalMouseControl)
        {
            m_oDrawingCanvas = oDrawingCanvas;
            m_oAdditionalMouseControl = oAdditionalMouseControl;
            m_oAdditionalMouseControl.MouseMove += new MouseEventHandler(m_oDrawingCanvas_MouseMove);
            m_oAdditionalMouseControl.MouseLeftButtonDown += new MouseButtonEventHandler(m_oDrawingCanvas_MouseLeftButtonDown);
            m_oAdditionalMouseControl.MouseLeftButtonUp += new MouseButtonEventHandler(m_oDrawingCanvas_MouseLeftButtonUp);
        }

        #endregion

        #region Properties
        /// <summary>
        /// Contains an enumeration over all selected Forms in this container.
        /// </summary>
        public ReadOnlyCollection<AutoFormFigure> AllSelectedItems
        {
            get
            {
                // ReadOnlyCollection wraps the live selection list rather than copying it, so the
                // view reflects later changes, and enumerating it while the selection changes
                // throws.
                return new ReadOnlyCollection<AutoFormFigure>(m_oSelectedForms);
            }
        }

        public int SelectionCount
        {
            get
            {
                return m_oSelectedForms.Count;
            }
        }

        /// <summary>
        /// Contains an enumeration over all forms in this container.
        /// </summary>
        public ReadOnlyCollection<AutoFormFigure> AutoForms
        {
            // The same kind of live read-only view, here over m_oForms; a new wrapper object is
            // created on each access.
            get { return new ReadOnlyCollection<AutoFormFigure>(m_oForms); }
        }



        /// <summary>
        /// When true, the mouse-move handler leaves the selected forms in place even during a
        /// started drag; drawing new shapes is not affected.
        /// </summary>
        public bool AutoFormMovingIsHandledByChild
        {
            get { return m_bAutoFormMovingIsHandledByChild; }
            set { m_bAutoFormMovingIsHandledByChild = value; }
        }

        /// <summary>Defines, which AutoForms will be drawn with mouse-left-button. DEFAULT = none </summary>
        public AutoFormBehavior Behavior
        {
            get { return m_oBehavior; }
            set { m_oBehavior = value; }
        }

        /// <summary>Default Foreground </summary>
        public Brush DefaultLineColor
        {
            get { return (Brush)GetValue(DefaultLineColorProperty); }
            set { SetValue(DefaultLineColorProperty, value); }
        }
        /// <summary>Default Background. Surrounds the shape. </summary>
        public Brush DefaultAreaFillColor
        {
            get { return (Brush)GetValue(DefaultAreaFillColorProperty); }
            set { SetValue(DefaultAreaFillColorProperty, value); }
        }

        public Cursor SizeNSCursor
        {
            get { return (Cursor)GetValue(SizeNSCursorProperty); }
            set { SetValue(SizeNSCursorProperty, value); }
        }

        public Cursor SizeWECursor
        {
            get { return (Cursor)GetValue(SizeWECursorProperty); }
            set { SetValue(SizeWECursorProperty, value); }
        }

        public Cursor SizeNWSECursor
        {
            get { return (Cursor)GetValue(SizeNWSECursorProperty); }
            set { SetValue(SizeNWSECursorProperty, value); }
        }

        public Cursor SizeNESWCursor
        {
            get { return (Cursor)GetValue(SizeNESWCursorProperty); }
            set { SetValue(SizeNESWCursorProperty, value); }
        }

        public bool IsSnapToGridEnabled
        {
            get { return (bool)GetValue(IsSnapToGridEnabledProperty); }
            set { SetValue(IsSnapToGridEnabledProperty, value); }
        }

        public AutoFormFigure.SnapMethod PointSnapMethod
        {
            get { return (AutoFormFigure.SnapMethod)GetValue(PointSnapMethodProperty); }
            set { SetValue(PointSnapMethodProperty, value); }
        }

        /// <summary>
        /// Being static, this base z-index is shared by every container in the process: forms
        /// behind the geometry layer get this value and all others this value plus 7.
        /// </summary>
        public static int TrainerFirstZOrder { get; set; }

        #endregion

        #region Public Methods
        /// <summary>
        /// Adds an autoform to this container. AutoForms, that are not added to this container can not be selected
        /// with the above mouse-implementation.
        /// The given AutoForm already has it's canvas, this form just disposes it.
        /// </summary>
        /// <param name="oAutoForm"></param>
        public void AddAutoForm(AutoFormFigure oAutoForm)
        {
            // The form is listed before its canvas is shown, and its ShapeCanvas is appended after
            // all existing children of the drawing canvas.
            m_oForms.Add(oAutoForm);
            m_oDrawingCanvas.Children.Add(oAutoForm.ShapeCanvas);
            // +++++++++ Nun Zeichenrangordnung festlegen ++++++++++++
            if (oAutoForm.TransferObject.IsBehindGeometryLayer)
            {
                // The z-index decides stacking between the two layers; among children with equal
                // z-index WPF draws in collection order, so a later-added front form lies on top
                // of earlier ones.
                Panel.SetZIndex(oAutoForm.ShapeCanvas, TrainerFirstZOrder);
            }
            else
            {
                Panel.SetZIndex(oAutoForm.ShapeCanvas, 7 + TrainerFirstZOrder);
            }

            // ++++++++++++++++ Nun noch alle Wichtigen Properties vom Container an die Shapes binden ++++++++++++++
            Binding oBinding = new Binding("SizeNSCursor");
            // With this container as Source, each binding makes the form follow any later change
            // of the container property with the same name; InsertAutoForm sets up the same seven
            // bindings.
            oBinding.Source = this;
            oAutoForm.SetBinding(AutoFormFigure.SizeNSCursorProperty, oBinding);

            oBinding = new Binding("SizeWECursor");
            oBinding.Source = this;
            oAutoForm.SetBinding(AutoFormFigure.SizeWECursorProperty, oBinding);

            oBinding = new Binding("SizeNWSECursor");
            oBinding.Source = this;
            oAutoForm.SetBinding(AutoFormFigure.SizeNWSECursorProperty, oBinding);

            oBinding = new Binding("SizeNESWCursor");
            oBinding.Source = this;
            oAutoForm.SetBinding(AutoFormFigure.SizeNESWCursorProperty, oBinding);

            // ContextMenu is the container's inherited FrameworkElement property, so every added
            // form shows the container's menu.
            oBinding = new Binding("ContextMenu");
            oBinding.Source = this;
            oAutoForm.SetBinding(AutoFormFigure.ContextMenuProperty, oBinding);

            oBinding = new Binding("IsSnapToGridEnabled");
            oBinding.Source = this;
            oAutoForm.SetBinding(AutoFormFigure.IsSnapToGridEnabledProperty, oBinding);

            oBinding = new Binding("PointSnapMethod");
            oBinding.Source = this;
            oAutoForm.SetBinding(AutoFormFigure.PointSnapMethodProperty, oBinding);
        }

        /// <summary>
        /// Adds an autoform to this container at the given index. 
        /// </summary>
        /// <param name="oAutoForm"></param>
        public void InsertAutoForm(int iIndex, AutoFormFigure oAutoForm)
        {
            // The form is appended to m_oForms whatever iIndex is; the index only governs where
            // its ShapeCanvas goes among the canvas's children.
            m_oForms.Add(oAutoForm);
            // wert wird die Wert der Canvases +- der Züsätzlichen Zeichenflächen-Fächen vor dem ersten Autoforms-Canvas sein
            int iIndexInCanvas = 0;
            // dieser WErt geht einfach up, je mehr Autoform gefunden wird
            int iAssumedIndex = 0;
            // Counts front-layer children (z-index TrainerFirstZOrder + 7) and stops at the child
            // that would be the (iIndex+1)-th of them. Example with TrainerFirstZOrder 0, child
            // z-indices [0, 7, 7, 7] and iIndex 1: the first child leaves the count at 0 and the
            // position at 1, the second gives count 1 and position 2, and the third gives count 2
            // > 1 and breaks, so the canvas goes in at position 2, ahead of the second front form.
            foreach (UIElement oTempCanvas in m_oDrawingCanvas.Children)
            {
                //ist die Richtige Zeichenrangordnung gefunden :
                if (Panel.GetZIndex(oTempCanvas) == 7 + AutoFormContainer.TrainerFirstZOrder)
                {
                    iAssumedIndex++;
                }
                if (iAssumedIndex > iIndex)
                {
                    break;
                }
                iIndexInCanvas++;
            }
            // sind nicht mehr Elemente vorhanden als es der aktuell in den DrawingCanvas geschoben wird einfügen
            if (m_oDrawingCanvas.Children.Count < iIndexInCanvas)
            {
                m_oDrawingCanvas.Children.Add(oAutoForm.ShapeCanvas);
            }
            else
            {
                // When the loop ends without a break, the position equals the child count, and
                // Insert at that position appends.
                m_oDrawingCanvas.Children.Insert(iIndexInCanvas, oAutoForm.ShapeCanvas);
            }

            // ++++++++++++ nun Zeichenrangordnung hinzufügen ++++++++++++++
            if (oAutoForm.TransferObject.IsBehindGeometryLayer)
            {
                // The z-index is set after insertion, so a form behind the geometry layer still
                // draws under the front forms even when its canvas is inserted among them.
                Panel.SetZIndex(oAutoForm.ShapeCanvas, TrainerFirstZOrder);
            }
            else
            {
                Panel.SetZIndex(oAutoForm.ShapeCanvas, 7 + TrainerFirstZOrder);
            }

            // ++++++++++++++++ Nun noch alle Wichtigen Properties vom Container an die Shapes binden ++++++++++++++
            Binding oBinding = new Binding("SizeNSCursor");
            oBinding.Source = this;
            oAutoForm.SetBinding(AutoFormFigure.SizeNSCursorProperty, oBinding);

            oBinding = new Binding("SizeWECursor");
            oBinding.Source = this;
            oAutoForm.SetBinding(AutoFormFigure.SizeWECursorProperty, oBinding);

            oBinding = new Binding("SizeNWSECursor");
            oBinding.Source = this;
            oAutoForm.SetBinding(AutoFormFigure.SizeNWSECursorProperty, oBinding);

            oBinding = new Binding("SizeNESWCursor");
            oBinding.Source = this;
            oAutoForm.SetBinding(AutoFormFigure.SizeNESWCursorProperty, oBinding);

            oBinding = new Binding("ContextMenu");
            oBinding.Source = this;
            oAutoForm.SetBinding(AutoFormFigure.ContextMenuProperty, oBinding);

            oBinding = new Binding("IsSnapToGridEnabled");
            oBinding.Source = this;
            oAutoForm.SetBinding(AutoFormFigure.IsSnapToGridEnabledProperty, oBinding);

            oBinding = new Binding("PointSnapMethod");
            oBinding.Source = this;
            oAutoForm.SetBinding(AutoFormFigure.PointSnapMethodProperty, oBinding);
        }

        /// <summary>
        /// Retrieves an AutoForm this container manages according its Transfer-Object.
        /// </summary>
        /// <param name="oTransferAutoForm">the Transferobject of this form</param>
        /// <returns>The foind AutoFormFigure, null if not found</returns>
        public AutoFormFigure GetAutoForm(TransferAutoForm oTransferAutoForm)
        {
            // Linear search that compares each TransferObject with the given one using ==; the
            // first match wins, and null is returned when none matches.
            foreach (AutoFormFigure oForm in m_oForms)
            {
                if (oForm.TransferObject == oTransferAutoForm)
                    return oForm;
            }
            return null;
        }

        /// <summary>
        /// Removes an AutoForm from this container.
        /// </summary>
        /// <param name="oAutoForm"></param>
        public void RemoveAutoForm(AutoFormFigure oAutoForm)
        {
            // The canvas and both lists are cleaned up before AutoFormDeleted fires, so handlers
            // already see the form gone from AutoForms and from the selection.
            m_oDrawingCanvas.Children.Remove(oAutoForm.ShapeCanvas);
            m_oForms.Remove(oAutoForm);
            RemoveFormFromSelectionList(oAutoForm);

            // No check is made that the form was managed here, so the event fires for any form
            // passed in; the sender is the removed form, not the container.
            if (AutoFormDeleted != null)
                AutoFormDeleted(oAutoForm, new EventArgs());
        }

        /// <summary>
        /// Sizing the selected AutoForms in a direction.
        /// </summary>
        /// <param name="dRatio">ratio of zoom</param>
        /// <param name="dHorizontalChange"></param>
        /// <param name="dVerticalChange"></param>
        public void SizeNorthWestAllSelected(double dRatio, double dHorizontalChange, double dVerticalChange)
        {
            // Passing null for oNoResize means no selected form is skipped.
            SizeNorthWestAllSelected(dRatio, dHorizontalChange, dVerticalChange, null);
        }
        /// <summary>
        /// Resizes a single area form from its top-left handle while keeping its width-to-height
        /// ratio and anchoring the bottom-right corner. It returns the factor by which the size
        /// changed, the kind of value the dRatio overloads of the AllSelected methods multiply by.
        /// A null form changes nothing and yields 1.
        /// </summary>
        internal double SizeNorthWest(AutoFormAreaBase oAreaForm, double dHorizontalChange, double dVerticalChange)
        {
            double dResultRatio = 1.0;
            if (oAreaForm != null)
            {
                // A ratio of 1 is the fallback when width or height is zero.
                double dRatio = 1;
                double fWidth = oAreaForm.Width;
                double fHeight = oAreaForm.Height;
                double fY = oAreaForm.Y;
                double fX = oAreaForm.X;

                if (oAreaForm.Width != 0 && oAreaForm.Height != 0)
                    dRatio = oAreaForm.Width / oAreaForm.Height;

                // Chooses which drag component sets the new size. Example: Width 100, Height 50
                // (ratio 2) and both changes +10: 110 > 2 × 60 = 120 is false, so height leads,
                // giving height 40, width 80 and a returned ratio of 0.8.
                if (oAreaForm.Width + dHorizontalChange > dRatio * (oAreaForm.Height + dVerticalChange))
                {
                    fWidth = oAreaForm.Width - dHorizontalChange;
                    fHeight = fWidth / dRatio;

                    // The returned factor is the new size over the old size along the leading
                    // axis; the other axis scales by the same factor because the ratio is kept.
                    dResultRatio = fWidth / oAreaForm.Width;
                }
                else
                {
                    fHeight = oAreaForm.Height - dVerticalChange;
                    fWidth = fHeight * dRatio;

                    dResultRatio = fHeight / oAreaForm.Height;
                }

                // Keeps the bottom-right corner fixed: in the example above Y grows by 10 and X by
                // 20, so X + Width stays 100 and Y + Height stays 50 past the old origin.
                fY = oAreaForm.Y + oAreaForm.Height - fHeight;
                fX = oAreaForm.X + oAreaForm.Width - fWidth;

                // If the new size falls below either minimum, the form is left unchanged, but the
                // computed ratio is still returned.
                if (fWidth >= AutoFormAreaBase.MinAreaWidth && fHeight >= AutoFormAreaBase.MinAreaHeight)
                {
                    oAreaForm.X = fX;
                    oAreaForm.Width = fWidth;
                    oAreaForm.Y = fY;
                    oAreaForm.Height = fHeight;
                }
            }
            return dResultRatio;
        }

        /// <summary>
        /// Applies a scale factor to every selected form except oNoResize, which is matched by
        /// reference. Area forms scale around their bottom-right corner; line forms ignore the
        /// factor and shift their left and top points by the raw deltas.
        /// </summary>
        internal void SizeNorthWestAllSelected(double dRatio, double dHorizontalChange, double dVerticalChange, AutoFormFigure oNoResize)
        {
            foreach (AutoFormFigure oSelectedForm in AllSelectedItems)
            {
                if (object.ReferenceEquals(oSelectedForm, oNoResize))
                    continue;

                AutoFormAreaBase oAreaForm = oSelectedForm as AutoFormAreaBase;
                AutoFormLineBase oLineForm = oSelectedForm as AutoFormLineBase;

                if (oAreaForm != null)
                {
                    // Example with dRatio 0.8 on a 100 × 50 form at (0, 0): the result is 80 × 40
                    // at (20, 10), with the bottom-right corner still at (100, 50).
                    double fWidth = oAreaForm.Width * dRatio;
                    double fHeight = oAreaForm.Height * dRatio;
                    double fY = oAreaForm.Y + oAreaForm.Height - fHeight;
                    double fX = oAreaForm.X + oAreaForm.Width - fWidth;

                    if (fWidth >= AutoFormAreaBase.MinAreaWidth && fHeight >= AutoFormAreaBase.MinAreaHeight)
                    {
                        oAreaForm.X = fX;
                        oAreaForm.Width = fWidth;
                        oAreaForm.Y = fY;
                        oAreaForm.Height = fHeight;
                        // INCONSISTENCΥ : ab hier ist die Methode von oben
                        oAreaForm.BeginInitForm();

                        (oAreaForm.TransferObject as TransferAutoFormArea).Rect= new Rect(oAreaForm.X , oAreaForm.Y , oAreaForm.Width , oAreaForm.Height );

                        // The transfer object's Rect is set to the same bounds between
                        // BeginInitForm and EndInitForm, followed by UpdateSize; the single-edge
                        // methods below update TopLeft and BottomRight instead of the Rect.
                        oAreaForm.EndInitForm();
                        // eigentlich müsste hier die snappedBounds erst update werden wenn eine
                        // bewegungsmethode zu ende ist, damit wird sicher gegangen, dass
                        // alle zahlen richtig eingeschlagen werden, können aber auch schon 
                        // während der Bewegung eingesnnapt werden, statt nur den freien Raum
                        // zu zeichnen, wird der eingesnnapte Freiraum gezeichnet
                        oAreaForm.UpdateSize();
                    }
                }
                else if (oLineForm != null)
                {
                    // The raw deltas go to the two endpoints on the dragged side, regardless of
                    // dRatio.
                    oLineForm.ChangeLeftPoint(dHorizontalChange);
                    oLineForm.ChangeTopPoint(dVerticalChange);
                }
            }
        }

        /// <summary>
        /// Single-edge resize without aspect ratio and without a skipped form: it moves the top
        /// edge by dVerticalChange and keeps the bottom edge. Example: Y 20, Height 50 and a change
        /// of +10 give Y 30 and Height 40, with the bottom still at 70.
        /// </summary>
        public void SizeNorthAllSelected(double dVerticalChange)
        {
            foreach (AutoFormFigure oSelectedForm in AllSelectedItems)
            {
                AutoFormAreaBase oAreaForm = oSelectedForm as AutoFormAreaBase;
                AutoFormLineBase oLineForm = oSelectedForm as AutoFormLineBase;

                if (oAreaForm != null)
                {
                    // Height is read through the AutoFormFigure reference, which is the same
                    // object as oAreaForm; a change that would bring the height under
                    // MinAreaHeight leaves the form as it is.
                    double fHeight = oSelectedForm.Height - dVerticalChange;
                    if (fHeight >= AutoFormAreaBase.MinAreaHeight)
                    {
                        oAreaForm.Y = oAreaForm.Y + dVerticalChange;
                        oAreaForm.Height = Math.Abs(fHeight);
                        // INCONSISTENCΥ : ab hier ist die Methode von oben
                        oAreaForm.UpdateSize();

                        // After UpdateSize, TopLeft and BottomRight are rewritten from X, Y, Width
                        // and Height so that the corner points agree with the new bounds.
                        oAreaForm.TopLeft = new Point(oAreaForm.X, oAreaForm.Y);
                        oAreaForm.BottomRight = new Point(oAreaForm.X + oAreaForm.Width, oAreaForm.Y + oAreaForm.Height);
                    }
                }
                else if (oLineForm != null)
                {
                    oLineForm.ChangeTopPoint(dVerticalChange);   
                }
            }
        }

        public void SizeNorthEastAllSelected(double dRatio, double dHorizontalChange, double dVerticalChange)
        {
            SizeNorthEastAllSelected(dRatio, dHorizontalChange, dVerticalChange, null);
        }
        /// <summary>
        /// Top-right handle counterpart of SizeNorthWest: the bottom-left corner stays fixed, so X
        /// is never written and only Y, Width and Height change.
        /// </summary>
        internal double SizeNorthEast(AutoFormAreaBase oAreaForm, double dHorizontalChange, double dVerticalChange)
        {
            double dResultRatio = 1;

            if (oAreaForm != null)
            {
                double dRatio = 1;
                double fWidth = oAreaForm.Width;
                double fHeight = oAreaForm.Height;
                double fY = oAreaForm.Y;

                if (oAreaForm.Width != 0 && oAreaForm.Height != 0)
                    dRatio = oAreaForm.Width / oAreaForm.Height;

                // Example: 100 × 50 (ratio 2), horizontal +10 and vertical −10: 110 < 2 × 60 = 120
                // holds, so width leads, giving 110 × 55 and a returned ratio of 1.1, and Y moves
                // up by 5 to keep the bottom edge.
                if (oAreaForm.Width + dHorizontalChange < dRatio * (oAreaForm.Height - dVerticalChange))
                {
                    // Breite wird bestimmend sein.
                    fWidth = oAreaForm.Width + dHorizontalChange;
                    fHeight = fWidth / dRatio;

                    dResultRatio = fWidth / oAreaForm.Width;
                }
                else
                {
                    // Höhe wird bestimmend sein.
                    fHeight = oAreaForm.Height - dVerticalChange;
                    fWidth = fHeight * dRatio;

                    dResultRatio = fHeight / oAreaForm.Height;
                }

                fY = oAreaForm.Y + oAreaForm.Height - fHeight;

                if (fWidth >= AutoFormAreaBase.MinAreaWidth && fHeight >= AutoFormAreaBase.MinAreaHeight)
                {
                    oAreaForm.Height = fHeight;
                    oAreaForm.Width = fWidth;
                    oAreaForm.Y = fY;
                }
            }

            return dResultRatio;
        }

        /// <summary>
        /// Scales every selected form except oNoResize by dRatio around the bottom-left corner: X
        /// stays, and Y is moved so that the bottom edge keeps its position.
        /// </summary>
        internal void SizeNorthEastAllSelected(double dRatio, double dHorizontalChange, double dVerticalChange, AutoFormFigure oNoResize)
        {
            foreach (AutoFormFigure oSelectedForm in AllSelectedItems)
            {
                if (object.ReferenceEquals(oSelectedForm, oNoResize))
                    continue;

                AutoFormAreaBase oAreaForm = oSelectedForm as AutoFormAreaBase;
                AutoFormLineBase oLineForm = oSelectedForm as AutoFormLineBase;

                if (oAreaForm != null)
                {
                    double fWidth = oAreaForm.Width * dRatio;
                    double fHeight = oAreaForm.Height * dRatio;
                    double fY = oAreaForm.Y + oAreaForm.Height - fHeight;

                    if (fWidth >= AutoFormAreaBase.MinAreaWidth && fHeight >= AutoFormAreaBase.MinAreaHeight)
                    {
                        oAreaForm.Width = fWidth;
                        oAreaForm.Y = fY;
                        oAreaForm.Height = fHeight;

                        // ab hier INCONSISTENCΥ : das ist die änderung von größe auf der autoform
                        oAreaForm.BeginInitForm();

                        (oAreaForm.TransferObject as TransferAutoFormArea).Rect= new Rect(oAreaForm.X , oAreaForm.Y , oAreaForm.Width , oAreaForm.Height );

                        oAreaForm.EndInitForm();
                        oAreaForm.UpdateSize();
                    }
                }
                else if (oLineForm != null)
                {
                    // Line forms shift their right and top endpoints by the raw deltas.
                    oLineForm.ChangeRightPoint(dHorizontalChange);
                    oLineForm.ChangeTopPoint(dVerticalChange);
                }
            }
        }

        /// <summary>
        /// Moves the right edge by dHorizontalChange while X and the left edge stay; a width that
        /// would fall below MinAreaWidth leaves the form unchanged.
        /// </summary>
        public void SizeEastAllSelected(double dHorizontalChange)
        {
            foreach (AutoFormFigure oSelectedForm in AllSelectedItems)
            {
                AutoFormAreaBase oAreaForm = oSelectedForm as AutoFormAreaBase;
                AutoFormLineBase oLineForm = oSelectedForm as AutoFormLineBase;

                if (oAreaForm != null)
                {
                    double fWidth = oSelectedForm.Width + dHorizontalChange;
                    if (fWidth >= AutoFormAreaBase.MinAreaWidth)
                    {
                        oAreaForm.Width = Math.Abs(fWidth);
                        oAreaForm.UpdateSize();

                        oAreaForm.TopLeft = new Point(oAreaForm.X, oAreaForm.Y);
                        oAreaForm.BottomRight = new Point(oAreaForm.X + oAreaForm.Width, oAreaForm.Y + oAreaForm.Height);
                    }
                }
                else if (oLineForm != null)
                {
                    oLineForm.ChangeRightPoint(dHorizontalChange);   
                }
            }
        }

        public void SizeSouthEastAllSelected(double dRatio, double dHorizontalChange, double dVerticalChange)
        {
            SizeSouthEastAllSelected(dRatio, dHorizontalChange, dVerticalChange, null);
        }

        /// <summary>
        /// Bottom-right handle counterpart: X and Y stay fixed, so only Width and Height are
        /// written. Example: 100 × 50 with both changes +10: 110 &lt; 2 × 60 = 120, so width leads,
        /// giving 110 × 55 and ratio 1.1.
        /// </summary>
        internal double SizeSouthEast(AutoFormAreaBase oAreaForm, double dHorizontalChange, double dVerticalChange)
        {
            
            double dResultRatio = 1;
            if (oAreaForm != null)
            {
                double dRatio = 1;

                if (oAreaForm.Width != 0 && oAreaForm.Height != 0)
                    dRatio = oAreaForm.Width / oAreaForm.Height;

                double fWidth, fHeight;
                if (oAreaForm.Width + dHorizontalChange < dRatio * (oAreaForm.Height + dVerticalChange))
                {
                    fWidth = oAreaForm.Width + dHorizontalChange;
                    fHeight = fWidth / dRatio;

                    dResultRatio = fWidth / oAreaForm.Width;
                }
                else
                {
                    fHeight = oAreaForm.Height + dVerticalChange;
                    fWidth = fHeight * dRatio;

                    dResultRatio = fHeight / oAreaForm.Height;
                }

                if (fWidth >= AutoFormAreaBase.MinAreaWidth && fHeight >= AutoFormAreaBase.MinAreaHeight)
                {
                    oAreaForm.Width = fWidth;
                    oAreaForm.Height = fHeight;
                }
            }

            return dResultRatio;
        }

        /// <summary>
        /// Scales around the top-left corner, so only Width and Height change; line forms shift
        /// their right and bottom points by the raw deltas.
        /// </summary>
        internal void SizeSouthEastAllSelected(double dRatio, double dHorizontalChange, double dVerticalChange, AutoFormFigure oNoResize)
        {
            foreach (AutoFormFigure oSelectedForm in AllSelectedItems)
            {
                if (object.ReferenceEquals(oSelectedForm, oNoResize))
                    continue;

                AutoFormAreaBase oAreaForm = oSelectedForm as AutoFormAreaBase;
                AutoFormLineBase oLineForm = oSelectedForm as AutoFormLineBase;

                if (oAreaForm != null)
                {
                    double fWidth = oAreaForm.Width * dRatio;
                    double fHeight = oAreaForm.Height * dRatio;

                    if (fWidth >= AutoFormAreaBase.MinAreaWidth && fHeight >= AutoFormAreaBase.MinAreaHeight)
                    {
                        oAreaForm.Width = fWidth;
                        oAreaForm.Height = fHeight;
                        // ab hier eine absolute INKONSISTENZ
                        // hier wird eine *-Control so gebunden, dass es nicht im form, also in der Form zu schnellen veränderung des xaml-dialoges führt, die underlying properties der form
                        // werden also outofsync gesetzt, achtung bitte endInit und UpdateSize hinzufügen , anschließend TransferObjektGrüße updaten auch noch
                        oAreaForm.BeginInitForm();
                        (oAreaForm.TransferObject as TransferAutoFormArea).Rect = new Rect(oAreaForm.X, oAreaForm.Y, oAreaForm.Width, oAreaForm.Height);
                        oAreaForm.EndInitForm();

                        oAreaForm.UpdateSize();
                    }
                }
                else if (oLineForm != null)
                {
                    oLineForm.ChangeRightPoint(dHorizontalChange);
                    oLineForm.ChangeButtomPoint(dVerticalChange);
                }
            }
        }

        /// <summary>
        /// Moves the bottom edge by dVerticalChange with Y fixed; the form is left alone if the
        /// height would drop below MinAreaHeight.
        /// </summary>
        public void SizeSouthAllSelected(double dVerticalChange)
        {
            foreach (AutoFormFigure oSelectedForm in AllSelectedItems)
            {
                AutoFormAreaBase oAreaForm = oSelectedForm as AutoFormAreaBase;
                AutoFormLineBase oLineForm = oSelectedForm as AutoFormLineBase;

                if (oAreaForm != null)
                {
                    double fHeight = oSelectedForm.Height + dVerticalChange;
                    if (fHeight >= AutoFormAreaBase.MinAreaHeight)
                    {
                        oAreaForm.Height = Math.Abs(fHeight);
                        oAreaForm.UpdateSize();

                        oAreaForm.TopLeft = new Point(oAreaForm.X, oAreaForm.Y);
                        oAreaForm.BottomRight = new Point(oAreaForm.X + oAreaForm.Width, oAreaForm.Y + oAreaForm.Height);
                    }
                }
                else if (oLineForm != null)
                {
                    oLineForm.ChangeButtomPoint(dVerticalChange);
                }
            }
        }

        public void SizeSouthWestAllSelected(double dRatio, double dHorizontalChange, double dVerticalChange)
        {
            SizeSouthWestAllSelected(dRatio, dHorizontalChange, dVerticalChange, null);
        }

        /// <summary>
        /// Bottom-left handle counterpart: the top-right corner is kept, so X shifts and Y stays.
        /// Example: 100 × 50, horizontal −10 and vertical +10: 90 &gt; 2 × 40 = 80, so width leads:
        /// 100 − (−10) = 110 wide and 55 high, with X moving left by 10 and a ratio of 1.1.
        /// </summary>
        internal double SizeSouthWest(AutoFormAreaBase oAreaForm, double dHorizontalChange, double dVerticalChange)
        {
            double dResultRatio = 1;

            if (oAreaForm != null)
            {
                double dRatio = 1;
                double fWidth = oAreaForm.Width;
                double fHeight = oAreaForm.Height;
                double fX = oAreaForm.X;

                if (oAreaForm.Width != 0 && oAreaForm.Height != 0)
                    dRatio = oAreaForm.Width / oAreaForm.Height;

                if (oAreaForm.Width + dHorizontalChange > dRatio * (oAreaForm.Height - dVerticalChange))
                {
                    fWidth = oAreaForm.Width - dHorizontalChange;
                    fHeight = fWidth / dRatio;

                    dResultRatio = fWidth / oAreaForm.Width;
                }
                else
                {
                    fHeight = oAreaForm.Height + dVerticalChange;
                    fWidth = fHeight * dRatio;

                    dResultRatio = fHeight / oAreaForm.Height;
                }

                fX = oAreaForm.X + oAreaForm.Width - fWidth;

                if (fWidth >= AutoFormAreaBase.MinAreaWidth && fHeight >= AutoFormAreaBase.MinAreaHeight)
                {
                    oAreaForm.X = fX;
                    oAreaForm.Width = fWidth;
                    oAreaForm.Height = fHeight;
                }
            }

            return dResultRatio;
        }

        /// <summary>
        /// Scales around the top-right corner: X shifts by the width gained or lost and Y stays;
        /// line forms get the raw deltas on their left and bottom points.
        /// </summary>
        internal void SizeSouthWestAllSelected(double dRatio, double dHorizontalChange, double dVerticalChange, AutoFormFigure oNoResize)
        {
            foreach (AutoFormFigure oSelectedForm in AllSelectedItems)
            {
                if (object.ReferenceEquals(oSelectedForm, oNoResize))
                    continue;

                AutoFormAreaBase oAreaForm = oSelectedForm as AutoFormAreaBase;
                AutoFormLineBase oLineForm = oSelectedForm as AutoFormLineBase;

                if (oAreaForm != null)
                {
                    double fWidth = oAreaForm.Width * dRatio;
                    double fHeight = oAreaForm.Height * dRatio;
                    double fX = oAreaForm.X + oAreaForm.Width - fWidth;

                    if (fWidth >= AutoFormAreaBase.MinAreaWidth && fHeight >= AutoFormAreaBase.MinAreaHeight)
                    {
                        oAreaForm.X = fX;
                        oAreaForm.Width = fWidth;
                        oAreaForm.Height = fHeight;

                        // ab hier INCONSISTENCΥ : Größe auch im TransferObjekt nachziehen
                        oAreaForm.BeginInitForm();

                        (oAreaForm.TransferObject as TransferAutoFormArea).Rect= new Rect(oAreaForm.X , oAreaForm.Y , oAreaForm.Width , oAreaForm.Height );

                        oAreaForm.EndInitForm();
                        oAreaForm.UpdateSize();
                    }
                }
                else if (oLineForm != null)
                {
                    oLineForm.ChangeLeftPoint(dHorizontalChange);
                    oLineForm.ChangeButtomPoint(dVerticalChange);
                }
            }
        }

        /// <summary>
        /// Moves the left edge by dHorizontalChange and shifts X by the same amount so the right
        /// edge stays. Example: X 10, Width 100 and a change of +20 give X 30, Width 80.
        /// </summary>
        public void SizeWestAllSelected(double dHorizontalChange)
        {
            foreach (AutoFormFigure oSelectedForm in AllSelectedItems)
            {
                AutoFormAreaBase oAreaForm = oSelectedForm as AutoFormAreaBase;
                AutoFormLineBase oLineForm = oSelectedForm as AutoFormLineBase;

                if (oAreaForm != null)
                {
                    double fWidth = oSelectedForm.Width - dHorizontalChange;
                    if (fWidth >= AutoFormAreaBase.MinAreaWidth)
                    {
                        oAreaForm.X = oAreaForm.X + dHorizontalChange;
                        oAreaForm.Width = Math.Abs(fWidth);
                        oAreaForm.UpdateSize();

                        oAreaForm.TopLeft = new Point(oAreaForm.X, oAreaForm.Y);
                        oAreaForm.BottomRight = new Point(oAreaForm.X + oAreaForm.Width, oAreaForm.Y + oAreaForm.Height);
                    }
                }
                else if (oLineForm != null)
                {
                    oLineForm.ChangeLeftPoint(dHorizontalChange);
                }
            }
        }
        
        /// <summary>
        /// Only builds and raises the routed event; no form is resized here.
        /// </summary>
        public void RaiseNorthWestSizeChangedEvent(double dRatio, double dHorizontal, double dVertical)
        {
            AutoFormSizeChangedEventArgs args = new AutoFormSizeChangedEventArgs(SizeNorthWestChangedEvent, dRatio, dHorizontal, dVertical);
            RaiseEvent(args);
        }

        public void RaiseNorthSizeChangedEvent(double dVertical)
        {
            // Edge events pass null for the ratio and for the axis they do not use.
            AutoFormSizeChangedEventArgs args = new AutoFormSizeChangedEventArgs(SizeNorthChangedEvent, null, null, dVertical);
            RaiseEvent(args);
        }

        public void RaiseNorthEastSizeChangedEvent(double dRatio, double dHorizontal, double dVertical)
        {
            AutoFormSizeChangedEventArgs args = new AutoFormSizeChangedEventArgs(SizeNorthEastChangedEvent, dRatio, dHorizontal, dVertical);
            RaiseEvent(args);
        }

        public void RaiseEastSizeChangedEvent(double dHorizontal)
        {
            AutoFormSizeChangedEventArgs args = new AutoFormSizeChangedEventArgs(SizeEastChangedEvent, null, dHorizontal, null);
            RaiseEvent(args);
        }

        public void RaiseSouthEastSizeChangedEvent(double dRatio, double dHorizontal, double dVertical)
        {
            AutoFormSizeChangedEventArgs args = new AutoFormSizeChangedEventArgs(SizeSouthEastChangedEvent, dRatio, dHorizontal, dVertical);
            RaiseEvent(args);
        }

        public void RaiseSouthSizeChangedEvent(double dVertical)
        {
            AutoFormSizeChangedEventArgs args = new AutoFormSizeChangedEventArgs(SizeSouthChangedEvent, null, null, dVertical);
            RaiseEvent(args);
        }

        public void RaiseSouthWestSizeChangedEvent(double dRatio, double dHorizontal, double dVertical)
        {
            AutoFormSizeChangedEventArgs args = new AutoFormSizeChangedEventArgs(SizeSouthWestChangedEvent, dRatio, dHorizontal, dVertical);
            RaiseEvent(args);
        }

        public void RaiseWestSizeChangedEvent(double dHorizontal)
        {
            AutoFormSizeChangedEventArgs args = new AutoFormSizeChangedEventArgs(SizeWestChangedEvent, null, dHorizontal, null);
            RaiseEvent(args);
        }
        
        public void RaiseResizeEndsEvent()
        {
            RoutedEventArgs args = new RoutedEventArgs(ResizeEndsEvent);
            RaiseEvent(args);
        }

        /// <summary>
        /// Deselects all Forms in the Selection.
        /// </summary>
        public void DeselectAll()
        {
            // Walks from the last index down, which keeps the remaining indices valid if Deselect
            // removes the form from m_oSelectedForms during the loop.
            for (int i = m_oSelectedForms.Count - 1; i >= 0; i--)
            {
                m_oSelectedForms[i].Deselect();
            }
        }

        /// <summary>
        /// Returns TRUE, if a given AutoForm is currently selected.
        /// </summary>
        /// <param name="oAutoFormFigure"></param>
        /// <returns></returns>
        public bool IsSelect(AutoFormFigure oAutoFormFigure)
        {
            // Membership test on the selection list only; a form that is managed but not selected
            // yields false.
            return m_oSelectedForms.Contains(oAutoFormFigure);
        }

        #region Dragging Functionality

        internal Point GetPosition(MouseButtonEventArgs e)
        {
            // Both position helpers measure in the drawing canvas's coordinates, the same space
            // used for form bounds and the drag start point.
            return e.GetPosition(m_oDrawingCanvas);
        }

        /// <summary>
        /// Retrieves the current position of the mouse
        /// </summary>
        /// <returns></returns>
        internal Point GetMousePosition()
        {
            return Mouse.GetPosition(m_oDrawingCanvas);
        }

        /// <summary>
        /// Starts the mouse movement. 
        /// </summary>
        /// <param name="oForm">the form, that triggered the move, the method starts at its x und y</param>
        /// <param name="point"></param>
        internal void StartMove(AutoFormFigure oForm, Point point)
        {
            // das soll nicht geschenehn, wenn AutoForm zeichnen eingesschalten ist, da auf die NIchtAutoform auch
            // StartMove aufgerufen wird
            if (m_oBehavior == AutoFormBehavior.None)
            {
                // das muss nur am Anfang der Transaction geschehen
                if (m_oForms.Count > 0)
                {
                    // The flag stops repeated StartMove calls within one drag from opening nested
                    // transactions: only the first opens one, tied to the exercise of the first
                    // registered form, and EndMove closes it.
                    if (!m_bWasMovingStarted)
                    {
                        m_bWasMovingStarted = true;

                       SnapshotManager.Instance.StartTransaction(m_oForms[0].TransferObject.Exercise, "AutoFormContainerStartMove");


                    }
                }
                else
                {
                    log.Error("Es wurde StartMove aufgerufen, obwohl diesem AutoFormContainer keinerlei Autoformen zugewiesen sind!!!");
                    // StartMove with no forms registered stops at the debugger when one is attached,
                    // but the drag state below is still set up.
                    if (Debugger.IsAttached)
                        Debugger.Break();
                }
                // Reset on every start, even when a transaction is already open: the snap
                // accumulators begin at zero and the first mouse-move delta is measured from the
                // given point. When Behavior is not None, StartMove changes nothing at all.
                m_dMouseVerticalChange = 0;
                m_dMouseHorizontalChange = 0;
                m_oMovingFigure = oForm;
                m_ptStartMove = point;
            }
        }

        /// <summary>
        /// Ends a drag. It clears the moving figure and the start point so that mouse moves stop
        /// shifting forms and always raises ResizeEnds; if StartMove opened a transaction and forms
        /// remain, it also ends that transaction under the same name and takes a snapshot of the
        /// exercise.
        /// </summary>
        internal void EndMove()
        {
            m_oMovingFigure = null;
            m_ptStartMove = new Point(Double.NaN, Double.NaN);

            RaiseResizeEndsEvent();

            // OK DAS ENDE der ANIMATION
            if (m_oForms.Count > 0)
            {
                if (m_bWasMovingStarted)
                {
                    m_bWasMovingStarted = false;

                    TransferFormat.Exercise oExercise= m_oForms[0].TransferObject.Exercise;

                    // Uses the same exercise lookup and the same name string as StartMove, and
                    // takes the snapshot only after the transaction has ended.
                    SnapshotManager.Instance.EndTransaction(oExercise, "AutoFormContainerStartMove");
                    SnapshotManager.Instance.DoSnapshot(oExercise);
                }
            }
       
        }

        #endregion


        /// <summary>
        /// Lets forms notify container subscribers; the sender passed on is the form, not the
        /// container.
        /// </summary>
        internal void RaiseSelectionExpanded(AutoFormFigure oSelectedForm)
        {
            if (SelectionExpanded != null)
                SelectionExpanded(oSelectedForm, new EventArgs());
        }

        internal void RaiseSelectionChanged(AutoFormFigure oSelectedForm)
        {
            if (SelectionChanged != null)
                SelectionChanged(oSelectedForm, new EventArgs());
        }

        /// <summary>
        /// Adds a form to the selection list, if not already added.
        /// </summary>
        /// <param name="oAutoFormFigure"></param>
        internal void AddFormToSelectionList(AutoFormFigure oAutoFormFigure)
        {
            // The Contains guard keeps each form in the selection at most once.
            if (!m_oSelectedForms.Contains(oAutoFormFigure))
                m_oSelectedForms.Add(oAutoFormFigure);
        }

        /// <summary>
        /// Removes a form from the selection list
        /// </summary>
        /// <param name="oAutoFormFigure"></param>
        internal void RemoveFormFromSelectionList(AutoFormFigure oAutoFormFigure)
        {
            // Removing a form that is not selected does nothing.
            if (m_oSelectedForms.Contains(oAutoFormFigure))
                m_oSelectedForms.Remove(oAutoFormFigure);
        }

        public void ClearSelectionList()
        {
            // Empties the list directly without calling Deselect on the forms, unlike DeselectAll.
            m_oSelectedForms.Clear();
        }

        /// <summary>
        /// Returns only forms lying completely inside oRect, with touching edges allowed. Example:
        /// a rect at 0,0 of size 100 × 100 takes a form at X 90 with width 10 (right edge 100) but
        /// not one with width 20 (right edge 110).
        /// </summary>
        public ReadOnlyCollection<object> GetFormsInRect(Rect oRect)
        {
            Collection<Object> oFigures = new Collection<Object>();
            foreach (AutoFormFigure oForm in m_oForms)
            {
                if (oForm.X >= oRect.X && oForm.Y >= oRect.Y && (oForm.X + oForm.Width) <= oRect.Right && (oForm.Y + oForm.Height) <= oRect.Bottom)
                    oFigures.Add(oForm);
            }
            return new ReadOnlyCollection<object>(oFigures);
        }
        #endregion

        #region dieses Methoden verwenden, also CreateAutoFormxxxx ..

        /// <summary>
        /// CreateAutoForm, which is NOT added to this container.
        /// </summary>
        /// <param name="oAutoForm"></param>
        /// <returns>the created form </returns>
        public static AutoFormFigure CreateAutoFormWithoutDisplay(TransferAutoForm oAutoForm)
        {
            // Builds a figure of the class matching the transfer type, passing null as its
            // container; an unknown subtype is logged and null is returned, as it is for a null
            // input.
            AutoFormFigure oForm = null;

            if (oAutoForm != null)
            {
                if (oAutoForm is TransferAutoFormArrow)
                    oForm = new AutoFormArrow(null, oAutoForm as TransferAutoFormArrow);
                else if (oAutoForm is TransferAutoFormRectangle)
                    oForm = new AutoFormRectangle(null, oAutoForm as TransferAutoFormRectangle);
                else if (oAutoForm is TransferAutoFormEllipse)
                    oForm = new AutoFormEllipse(null, oAutoForm as TransferAutoFormEllipse);
                else
                    log.Error("Fehler beim Erstellen der AutoForm:" + oAutoForm.GetType());
            }

            // UpdateShape runs only when a figure was actually made.
            if (oForm != null)
                oForm.UpdateShape();

            return oForm;
        }
        /// <summary>
        /// Creates an autoform out of a Transfer-Autoform. the passed AutoForm is then managed by this container.
        /// </summary>
        /// <param name="oAutoForm"></param>
        /// <returns>the created form </returns>
        public AutoFormFigure CreateAutoForm(TransferAutoForm oAutoForm)
        {
            //transferAutoform wird gesetzt In autoformfigure
            AutoFormFigure oForm = null;

            if (oAutoForm != null)
            {
                // Same dispatch as CreateAutoFormWithoutDisplay but with this container as owner;
                // the form is not put into m_oForms or onto the canvas here, which AddAutoForm or
                // InsertAutoForm do.
                if (oAutoForm is TransferAutoFormArrow)
                    oForm = new AutoFormArrow(this, oAutoForm as TransferAutoFormArrow);
                else if (oAutoForm is TransferAutoFormRectangle)
                    oForm = new AutoFormRectangle(this, oAutoForm as TransferAutoFormRectangle);
                else if (oAutoForm is TransferAutoFormEllipse)
                    oForm = new AutoFormEllipse(this, oAutoForm as TransferAutoFormEllipse);
                else
                    log.Error("Fehler beim Erstellen der AutoForm:" + oAutoForm.GetType());
            }

            if (oForm != null)
                oForm.UpdateShape();

            return oForm;
        }

        /// <summary>
        /// Creates a Transferobjcet from this form
        /// </summary>
        /// <param name="oTransferAutoFormLine"></param>
        /// <param name="ptStart"></param>
        public AutoFormFigure CreateAutoFormLine(TransferAutoFormArrow oTransferAutoFormLine, Point ptStart)
        {
            // Line drawing also uses AutoFormArrow. Start and end are set to the same point,
            // giving a zero-length shape that the mouse-move handler then stretches; unlike
            // CreateAutoForm, no UpdateShape call is made.
            AutoFormArrow oForm = new AutoFormArrow(this, oTransferAutoFormLine);
            oForm.BeginInitForm();
            oForm.StartPoint = ptStart;
            oForm.EndPoint = ptStart;
            oForm.EndInitForm();
            return oForm;
        }

        /// <summary>
        /// Creates the right Type of Transferobjcet when CReating a new Autoform by creating a Transferobjcet from the Arrow
        /// </summary>
        /// <param name="oTransferAutoFormArrow"></param>
        /// <param name="ptStart"></param>
        public AutoFormFigure CreateAutoFormArrow(TransferAutoFormArrow oTransferAutoFormArrow, Point ptStart)
        {
            // Same steps as CreateAutoFormLine; what separates an arrow is the EndHeadType the
            // caller sets on the transfer object.
            AutoFormArrow oForm = new AutoFormArrow(this, oTransferAutoFormArrow);
            oForm.BeginInitForm();
            oForm.StartPoint = ptStart;
            oForm.EndPoint = ptStart;
            oForm.EndInitForm();
            return oForm;
        }

        /// <summary>
        /// Creates the right Type of Transferobjcet when CReating a new Autoform by creating a Transferobjcet from the Rect
        /// </summary>
        /// <param name="oTransferAutoFormRect"></param>
        /// <param name="ptStart"></param>
        public AutoFormFigure CreateAutoFormRect(TransferAutoFormRectangle oTransferAutoFormRect, Point ptStart)
        {
            // Rectangles and ellipses start as a zero-size box, with TopLeft and BottomRight both
            // at the press point.
            AutoFormRectangle oForm = new AutoFormRectangle(this, oTransferAutoFormRect);
            oForm.BeginInitForm();
            oForm.TopLeft = ptStart;
            oForm.BottomRight = ptStart;
            oForm.EndInitForm();
            return oForm;
        }

        /// <summary>
        /// Creates the right Type of Transferobjcet when CReating a new Autoform by creating a Transferobjcet from the Ellipse
        /// </summary>
        /// <param name="oTransferAutoFormEllipse"></param>
        /// <param name="ptStart"></param>
        public AutoFormFigure CreateAutoFormEllipse(TransferAutoFormEllipse oTransferAutoFormEllipse, Point ptStart)
        {
            AutoFormEllipse oForm = new AutoFormEllipse(this, oTransferAutoFormEllipse);
            oForm.BeginInitForm();
            oForm.TopLeft = ptStart;
            oForm.BottomRight = ptStart;
            oForm.EndInitForm();
            return oForm;
        }
        #endregion

        /// <summary>
        /// Stops and deletes an active autoform drawning action. Must be called by the parent UserControl!!
        /// </summary>
        public void Stop()
        {
            // Cancels a shape being drawn. It is removed like any other form, so AutoFormDeleted
            // fires for it, and the creation state is cleared; with no shape in progress nothing
            // happens.
            if (m_oCreatingAutoForm != null)
            {
                RemoveAutoForm(m_oCreatingAutoForm);
                m_oCreatingAutoForm = null;
            }
        }

        /// <summary>
        /// Hit-tests the canvas at the current mouse position and matches the Canvas obtained from
        /// the hit visual via ParentServices.GetParent against each form's ShapeCanvas. Returns
        /// null when nothing is hit or when the hit belongs to no managed form.
        /// </summary>
        public AutoFormFigure GetAutoFormUnderMouse()
        {
            Point p = Mouse.GetPosition(m_oDrawingCanvas);
            HitTestResult result = VisualTreeHelper.HitTest(m_oDrawingCanvas, p);
            if (result == null)
                return null;

            DependencyObject parent = result.VisualHit;
            parent = ParentServices.GetParent(parent, typeof(Canvas));

            foreach (AutoFormFigure form in AutoForms)
            {
                if (form.ShapeCanvas.Equals(parent))
                    return form;
            }

            return null;
        }

        #region privates methods

        /// <summary>
        /// Handles two modes. With Behavior None it moves the selection while the left button is
        /// down, a drag has been started (m_ptStartMove is not NaN), at least one form is selected
        /// and moving is not left to a child. Otherwise, while a shape is being drawn, it moves
        /// that shape's end point or bottom-right corner to the mouse.
        /// </summary>
        private void m_oDrawingCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_oBehavior == AutoFormBehavior.None)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    if (!m_bAutoFormMovingIsHandledByChild 
                        && m_oSelectedForms.Count > 0 
                        && !Double.IsNaN(m_ptStartMove.X))
                    {
                        Point point = e.GetPosition(m_oDrawingCanvas);
                        // Deltas are measured from the previous mouse position, not from the drag
                        // start, because m_ptStartMove is replaced after every move.
                        double dWidthChange = point.X - m_ptStartMove.X;
                        double dHeightChange = point.Y - m_ptStartMove.Y;

                        if (m_oMovingFigure != null)
                        {
                            if (IsSnapToGridEnabled)
                            {
                                // The raw movement is added to the per-axis accumulators before
                                // GetSnappedDeltaForMove may replace the deltas with snapped
                                // values.
                                m_dMouseVerticalChange += dHeightChange;
                                m_dMouseHorizontalChange += dWidthChange;

                                m_oMovingFigure.GetSnappedDeltaForMove(ref dHeightChange, ref dWidthChange);

                                // If the accumulated distance exceeds the snapped step, the step
                                // is applied and its size is taken off the accumulator, keeping
                                // the sign; otherwise the axis does not move this time and the
                                // accumulator keeps growing. Example: an accumulated 30 with a
                                // snapped step of 25 moves by 25 and leaves 5, while a snapped
                                // step of 40 moves nothing and keeps 30.
                                if (Math.Abs(m_dMouseVerticalChange) > Math.Abs(dHeightChange))
                                {
                                    m_dMouseVerticalChange = (Math.Abs(m_dMouseVerticalChange) - Math.Abs(dHeightChange)) * Math.Sign(m_dMouseVerticalChange);
                                }
                                else
                                {
                                    dHeightChange = 0;
                                }

                                if (Math.Abs(m_dMouseHorizontalChange) > Math.Abs(dWidthChange))
                                {
                                    m_dMouseHorizontalChange = (Math.Abs(m_dMouseHorizontalChange) - Math.Abs(dWidthChange)) * Math.Sign(m_dMouseHorizontalChange);
                                }
                                else
                                {
                                    dWidthChange = 0;
                                }
                            }

                            // Every selected form moves by the same delta, not only the figure
                            // that started the drag.
                            foreach (AutoFormFigure oForm in m_oSelectedForms)
                            {
                                oForm.MoveRelative(dWidthChange, dHeightChange);
                                oForm.UpdatePosition();
                            }

                            // Moving is raised only when a moving figure is set, whereas
                            // m_ptStartMove below is updated either way.
                            this.RaiseEvent(new AutoFormSizeChangedEventArgs(AutoFormContainer.MovingEvent, null, dWidthChange, dHeightChange));
                        }

                        m_ptStartMove = point;
                    }
                }

                return;
            }
            else if (m_oCreatingAutoForm != null)
            {
                Point oMousePoint = e.GetPosition(m_oDrawingCanvas);

                // In drawing mode the point is snapped only when snapping is on and a snap
                // delegate is set; the delegate is called with 0 for its two remaining arguments.
                if (IsSnapToGridEnabled && PointSnapMethod != null)
                {
                    oMousePoint = PointSnapMethod(oMousePoint, 0, 0);
                }

                // Line and Arrow move EndPoint, while Rect and Ellipse move BottomRight; a drag up
                // or to the left passes a BottomRight above or left of TopLeft on unchanged.
                switch (m_oBehavior)
                {
                    case AutoFormBehavior.Line:
                        (m_oCreatingAutoForm as AutoFormLineBase).EndPoint = oMousePoint;
                        break;
                    case AutoFormBehavior.Arrow:
                        (m_oCreatingAutoForm as AutoFormLineBase).EndPoint = oMousePoint;
                        break;
                    case AutoFormBehavior.Rect:
                        (m_oCreatingAutoForm as AutoFormAreaBase).BottomRight = oMousePoint;
                        break;
                    case AutoFormBehavior.Ellipse:
                        (m_oCreatingAutoForm as AutoFormAreaBase).BottomRight = oMousePoint;
                        break;
                    default:
                        log.Error("Fehler beim Erstellen der AutoForm:" + m_oBehavior);
                        break;
                }

                return;
            }
        }

        /// <summary>
        /// Finishes a shape being drawn: it enforces a minimum size, turns hit testing back on,
        /// hands the shape to AutoFormCreated and marks the event handled. In every mode, releasing
        /// the button also clears m_oMovingFigure.
        /// </summary>
        private void m_oDrawingCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (m_oBehavior != AutoFormBehavior.None)
            {
                if (m_oCreatingAutoForm != null)
                {
                    AutoFormLineBase oLineBase = m_oCreatingAutoForm as AutoFormLineBase;
                    AutoFormAreaBase oAreaBase = m_oCreatingAutoForm as AutoFormAreaBase;

                    if (oLineBase != null)
                    {
                        // A line shorter than InitLength becomes a horizontal line of that length
                        // to the right of its start point, so a plain click still leaves a visible
                        // line.
                        if (oLineBase.Length < AutoFormLineBase.InitLength)
                            oLineBase.EndPoint = new Point(oLineBase.StartPoint.X + AutoFormLineBase.InitLength, oLineBase.StartPoint.Y);
                    }
                    else if (oAreaBase != null)
                    {
                        // Each axis is corrected on its own: a box that is too narrow keeps its
                        // drawn bottom edge and only gets its right edge set to TopLeft.X +
                        // InitWidth, and the same holds for height with InitHeight.
                        double dWidth = oAreaBase.BottomRight.X;
                        double dHeight = oAreaBase.BottomRight.Y;

                        if (oAreaBase.Width < AutoFormAreaBase.MinAreaWidth)
                            dWidth = oAreaBase.TopLeft.X + AutoFormAreaBase.InitWidth;

                        if (oAreaBase.Height < AutoFormAreaBase.MinAreaHeight)
                            dHeight = oAreaBase.TopLeft.Y + AutoFormAreaBase.InitHeight;

                        oAreaBase.BottomRight = new Point(dWidth, dHeight);
                    }

                    // Hit testing was switched off when the press created the shape; turning it
                    // back on makes the finished shape reachable by mouse input and by hit tests
                    // such as GetAutoFormUnderMouse.
                    if (m_oCreatingAutoForm.ShapeCanvas != null)
                        m_oCreatingAutoForm.ShapeCanvas.IsHitTestVisible = true;

                    // The field is cleared before AutoFormCreated fires, so a handler that calls
                    // Stop does not remove the new shape.
                    AutoFormFigure oAutoFormFigure = m_oCreatingAutoForm;
                    m_oCreatingAutoForm = null;

                    if (AutoFormCreated != null)
                        AutoFormCreated(oAutoFormFigure, new EventArgs());

                    e.Handled = true;
                }
            }
            // Clearing the moving figure on any left release stops later moves from shifting
            // forms, even before EndMove resets m_ptStartMove.
            m_oMovingFigure = null;
        }

        /// <summary>
        /// In drawing mode a press starts a new shape, unless one is already in progress, in which
        /// case the press is ignored. With Behavior None nothing is done here, and moving starts
        /// through StartMove instead.
        /// </summary>
        private void m_oDrawingCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (m_oBehavior != AutoFormBehavior.None)
            {
                if (m_oCreatingAutoForm == null)
                {
                    Point oCreateStartPoint = e.GetPosition(m_oDrawingCanvas);

                    // The start point goes through the same optional snapping as mouse moves.
                    if (IsSnapToGridEnabled && PointSnapMethod != null)
                    {
                        oCreateStartPoint = PointSnapMethod(oCreateStartPoint, 0, 0);
                    }

                    m_oCreatingAutoForm = null;
                    // The default line brush is read as a SolidColorBrush for its colour, and a
                    // non-solid or null default fill falls back to Transparent.
                    Color lineColor = (DefaultLineColor as SolidColorBrush).Color;
                    SolidColorBrush oFillBrush = DefaultAreaFillColor as SolidColorBrush;
                    Color fillColor = oFillBrush != null ? oFillBrush.Color : Colors.Transparent;
                    // Alpha is forced to 0, so the fill of a new rectangle or ellipse is fully
                    // transparent whatever DefaultAreaFillColor holds; line and arrow fills use
                    // the line colour instead.
                    fillColor.A = 0;
                    switch (m_oBehavior)
                    {
                        // Each case builds a fresh transfer object with the solid dash pattern {1,
                        // 0} and passes it, with the start point, to the matching Create… method;
                        // Line and Arrow differ only in the arrow head set for Arrow.
                        case AutoFormBehavior.Line:
                            TransferAutoFormArrow oLineTAutoForm = new TransferAutoFormArrow();
                            oLineTAutoForm.Fill    = new SolidColorBrush(lineColor);
                            oLineTAutoForm.Stroke = new SolidColorBrush(lineColor);
                            oLineTAutoForm.StrokeDashArray = new DoubleCollection(new double[] { 1, 0 });
                            m_oCreatingAutoForm = CreateAutoFormLine(oLineTAutoForm, oCreateStartPoint);
                            break;
                        case AutoFormBehavior.Arrow:
                            TransferAutoFormArrow oArrowTAutoForm = new TransferAutoFormArrow();
                            oArrowTAutoForm.Fill = new SolidColorBrush(lineColor);
                            oArrowTAutoForm.Stroke = new SolidColorBrush(lineColor);
                            oArrowTAutoForm.StrokeDashArray = new DoubleCollection(new double[] { 1, 0 });
                            oArrowTAutoForm.EndHeadType = ArrowHeadType.Default;
                            m_oCreatingAutoForm = CreateAutoFormArrow(oArrowTAutoForm, oCreateStartPoint);
                            break;
                        case AutoFormBehavior.Rect:
                            TransferAutoFormRectangle oRectTAutoFOrm = new TransferAutoFormRectangle();
                            oRectTAutoFOrm.Fill = new SolidColorBrush(fillColor);
                            oRectTAutoFOrm.Stroke = new SolidColorBrush(lineColor);
                            oRectTAutoFOrm.StrokeDashArray = new DoubleCollection(new double[] { 1, 0 });
                            m_oCreatingAutoForm = CreateAutoFormRect(oRectTAutoFOrm, oCreateStartPoint);
                            break;
                        case AutoFormBehavior.Ellipse:
                            TransferAutoFormEllipse oEllipseTAutoFOrm = new TransferAutoFormEllipse();
                            oEllipseTAutoFOrm.Fill = new SolidColorBrush(fillColor);
                            oEllipseTAutoFOrm.Stroke = new SolidColorBrush(lineColor);
                            oEllipseTAutoFOrm.StrokeDashArray = new DoubleCollection(new double[] { 1, 0 });
                            m_oCreatingAutoForm = CreateAutoFormEllipse(oEllipseTAutoFOrm, oCreateStartPoint);
                            break;
                        default:
                            log.Error("Fehler beim Erstellen der AutoForm:" + m_oBehavior);
                            break;
                    }

                    m_oCreatingAutoForm.UpdatePosition();

                    // The shape under construction stays out of hit testing until the release
                    // turns it back on.
                    if (m_oCreatingAutoForm.ShapeCanvas != null)
                        m_oCreatingAutoForm.ShapeCanvas.IsHitTestVisible = false;
                }

                return;
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// The cleanup work is done in Dispose(bool), and finalization of this object is
        /// suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // methode dispose , eventhandler wegnehmen,  Dispose (bool disposing)
        protected virtual void Dispose(bool disposing)
        {
            // Only explicit disposal detaches handlers; with disposing false nothing happens.
            // Removing with a newly built delegate works because delegates compare equal by target
            // and method, and removing a handler from the canvas that the two-argument constructor
            // never subscribed to has no effect.
            if (disposing)
            {
                if (m_oAdditionalMouseControl != null)
                {
                    m_oAdditionalMouseControl.MouseMove -= new MouseEventHandler(m_oDrawingCanvas_MouseMove);
                    m_oAdditionalMouseControl.MouseLeftButtonDown -= new MouseButtonEventHandler(m_oDrawingCanvas_MouseLeftButtonDown);
                    m_oAdditionalMouseControl.MouseLeftButtonUp -= new MouseButtonEventHandler(m_oDrawingCanvas_MouseLeftButtonUp);
                    m_oAdditionalMouseControl = null;
                }

                if (m_oDrawingCanvas != null)
                {
                    m_oDrawingCanvas.MouseMove -= new MouseEventHandler(m_oDrawingCanvas_MouseMove);
                    m_oDrawingCanvas.MouseLeftButtonDown -= new MouseButtonEventHandler(m_oDrawingCanvas_MouseLeftButtonDown);
                    m_oDrawingCanvas.MouseLeftButtonUp -= new MouseButtonEventHandler(m_oDrawingCanvas_MouseLeftButtonUp);
                    // With the canvas reference nulled, methods that touch the canvas afterwards
                    // hit a null reference.
                    m_oDrawingCanvas = null;
                }
            }
        }
        #endregion
    }
}
