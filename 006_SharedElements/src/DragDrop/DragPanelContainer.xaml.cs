/*
 * Wraps one draggable element in a panel that can hide, restore and reorder it within a drag
 * source list, and highlights drop targets while that element is dragged. The element's DragMoving
 * event drives a hit test through the enclosing IDragOverHandler. A static field, shared by all
 * containers, remembers the single target currently blinking. ShowOrInsertChildren moves this
 * container to the list position under the mouse before restoring its element with ShowChildren.
 * Dispose releases the element, unhooks the event and stops any blinking.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Talsara.Services.Extensions;

using LiftServicesShared.Data;

using log4net;

using SharedElements.Exercise.Cloze;

using TransferFormat.Cloze;
using TransferFormat.ContentType;


namespace SharedElements.DragDrop {
    /// <summary>
    /// Container for IDraggingInputItem object like PossibleDragAnswerItem or BreachDropElement
    /// </summary>
    public partial class DragPanelContainer : UserControl, IDisposable, INotifyPropertyChanged {

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The hosted element; kept even after HideChildren removes it from m_oContent so
        /// ShowChildren can put it back.
        /// </summary>
        private IDragableElement m_oDroptargetInputElement;
        protected void OnPropertyChanged(string strObjectName) {
            if(this.PropertyChanged != null) {
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
            }
        }

        /// <summary>
        /// Static so that a single drop target blinks across every container; the drag handler
        /// deactivates the previous target before activating another.
        /// </summary>
        private static IDropTarget s_oCurrentBlinkingDropTarget;

        #region Construction and Destruction
        public event PropertyChangedEventHandler PropertyChanged;
        public DragPanelContainer() {
            this.InitializeComponent();
        }

        /// <summary>
        /// Hosts a caller-supplied element and subscribes to its DragMoving so dragging it updates
        /// drop target highlighting.
        /// </summary>
        public DragPanelContainer(IDragableElement oDroptargetInputElement)
            : this() {

            m_oDroptargetInputElement = oDroptargetInputElement;
            m_oContent.Children.Add(oDroptargetInputElement as UIElement);
            this.OnPropertyChanged("IsEmpty");

            oDroptargetInputElement.DragMoving += new EventHandler(oDroptargetInputElement_DragMoving);
        }

        /// <summary>
        /// Builds a BreachDropElementControl for the given breach and passes this container to it,
        /// so the control knows its host.
        /// </summary>
        public DragPanelContainer(IDragOverHandler oDragOverHandler, IDragExercise oIDragExercise, Breach oBreach, Size oDropElementSize)
            : this() {

            BreachDropElementControl oDroptargetInputElement = new BreachDropElementControl(oDragOverHandler,
                                                                                    oIDragExercise,
                                                                                    this,
                                                                                    oBreach,
                                                                                    oDropElementSize);

            oDroptargetInputElement.DragMoving += new EventHandler(oDroptargetInputElement_DragMoving);

            m_oDroptargetInputElement = oDroptargetInputElement;
            m_oContent.Children.Add(oDroptargetInputElement);

            this.OnPropertyChanged("IsEmpty");
        }

        #endregion Construction and Destruction

        #region Properties


        public IDragableElement DroptargetInputElement {
            get {
                return m_oDroptargetInputElement;
            }
        }

        /// <summary>
        /// Returns true when m_oContent holds at least one child, that is while the element is
        /// shown; PropertyChanged announces it after each add or remove.
        /// </summary>
        public bool IsEmpty {
            get {
                return m_oContent != null && m_oContent.Children.Count > 0;
            }
        }

        #endregion Properties

        #region child handling

        /// <summary>
        /// Restores the element only when the panel is empty, so repeated calls do not add it
        /// twice.
        /// </summary>
        public void ShowChildren() {
            if(m_oContent.Children.Count == 0 && m_oDroptargetInputElement != null) {
                // NaN clears any fixed size so the element sizes to its content again.
                m_oDroptargetInputElement.Width = double.NaN;
                m_oDroptargetInputElement.Height = double.NaN;
                m_oContent.Children.Add(m_oDroptargetInputElement as UIElement);
                this.OnPropertyChanged("IsEmpty");
            }
        }

        public void ShowOrInsertChildren() {

            // Reordering happens only inside an enclosing IDragElementSource that has an items
            // control; otherwise the element is just shown again.
            IDragElementSource oDragElementSource = this.GetParent(typeof(IDragElementSource)) as IDragElementSource;
            if(oDragElementSource != null) {
                ItemsControl oItemHost = oDragElementSource.DragSourceItemsControl;
                if(oItemHost != null) {
                    // Position des Mouspointers
                    Point oMousePosition = Mouse.GetPosition(oItemHost);
                    // Drock Point
                    DependencyObject oDeepestdependancyObject = oItemHost.InputHitTest(oMousePosition) as DependencyObject;
                    // gibt es ein solches Element?
                    if(oDeepestdependancyObject != null) {
                        // gibt es einen übergeordneten Container
                        DragPanelContainer oDragPanelContainer = oDeepestdependancyObject.GetParent(typeof(DragPanelContainer)) as DragPanelContainer;
                        // Both indexes come from the same items control, so the move takes this
                        // container from its own slot to the slot of the container under the
                        // pointer.
                        int iTargetIndex = oItemHost.Items.IndexOf(oDragPanelContainer);
                        int iSourceIndex = oItemHost.Items.IndexOf(this);

                        // replace the element at this index position.
                        oDragElementSource.Move(iSourceIndex, iTargetIndex);

                    }
                    else { // no container within element
                        // gibt es ein ScrollViewer
                        ScrollViewer oSscrollViewer = oItemHost.GetParent(typeof(ScrollViewer)) as ScrollViewer;
                        // The pointer is over no item but may be over the surrounding scroll area;
                        // a hit there appends this container after the last item.
                        Point oHitPoint = Mouse.GetPosition(oSscrollViewer);
                        oDeepestdependancyObject = oSscrollViewer.InputHitTest(oHitPoint) as DependencyObject;
                        if(oDeepestdependancyObject != null) {
                            int iSourceIndex = oItemHost.Items.IndexOf(this);
                            // append
                            oDragElementSource.Move(iSourceIndex, oItemHost.Items.Count);
                        }
                    }
                }
            }

            // Runs after any reordering so the element reappears in the container's new position.
            this.ShowChildren();
        }

        /// <summary>
        /// Removes only the first child, which is the hosted element; m_oDroptargetInputElement
        /// keeps the reference for ShowChildren.
        /// </summary>
        public void HideChildren() {
            if(m_oContent.Children.Count >= 1) {
                m_oContent.Children.RemoveAt(0);
                this.OnPropertyChanged("IsEmpty");
            }
        }

        #endregion

        #region eventhandling
        private void m_oContent_SizeChanged(object sender, SizeChangedEventArgs e) {
        }

        /// Zeigt den AnswerState -- wird direkt an den darin gegebenen DroptargetInputElement weitergereicht
        public void ShowAnswerState(AnswerState eAnswerState) {
            if(m_oDroptargetInputElement != null) {
                m_oDroptargetInputElement.ShowAnswerState(eAnswerState);
            }
        }

        // wird ausgelöst von droptargetInputElement
        private void oDroptargetInputElement_DragMoving(object sender, EventArgs e) {
            // While dragging, the nearest IDragOverHandler ancestor of the element finds the
            // target under the pointer; once dragging ends, any blinking target is switched off.
            if(m_oDroptargetInputElement.IsInDragMode == true) {
                DependencyObject oParentableDependancyObject = DroptargetInputElement as DependencyObject;
                if(oParentableDependancyObject != null) {
                    IDragOverHandler oDragOverHandler = oParentableDependancyObject.GetParent(typeof(IDragOverHandler)) as IDragOverHandler;
                    if(oDragOverHandler != null) {
                        IDropTarget oIDropTarget = oDragOverHandler.DoHitTestOnDropTargets();
                        // Stop the old target when the pointer has left it or no target is hit at
                        // all.
                        if(s_oCurrentBlinkingDropTarget != null && !object.ReferenceEquals(s_oCurrentBlinkingDropTarget, oIDropTarget)) {
                            s_oCurrentBlinkingDropTarget.DeactivateDropBoxMouseOverBlinking();
                            s_oCurrentBlinkingDropTarget = null;
                        }
                        // Start blinking only on a newly entered target, so repeated DragMoving
                        // events over the same target do not reactivate it.
                        if(oIDropTarget != null && !object.ReferenceEquals(s_oCurrentBlinkingDropTarget, oIDropTarget)) {
                            s_oCurrentBlinkingDropTarget = oIDropTarget;
                            oIDropTarget.ActivateDropBoxMouseOverBlinking();
                        }
                    }
                }
            }
            else {
                if(s_oCurrentBlinkingDropTarget != null) {
                    s_oCurrentBlinkingDropTarget.DeactivateDropBoxMouseOverBlinking();
                    s_oCurrentBlinkingDropTarget = null;
                }
            }
        }

        #endregion eventhandling
        #region Destruction

        public void Dispose() {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing) {
            if(disposing == true) {
                // Cleanup, dispose managed resources
                if(m_oDroptargetInputElement != null) {
                    (m_oDroptargetInputElement as IDisposable)?.Dispose();

                    // Unhooking DragMoving keeps the element from calling back into this container
                    // after disposal.
                    if(m_oDroptargetInputElement != null) {
                        m_oDroptargetInputElement.DragMoving -= oDroptargetInputElement_DragMoving;
                        m_oDroptargetInputElement = null;
                    }

                    // Clears the shared blinking target even if another container set it, since
                    // the field is static.
                    if(s_oCurrentBlinkingDropTarget != null) {
                        s_oCurrentBlinkingDropTarget.DeactivateDropBoxMouseOverBlinking();
                        s_oCurrentBlinkingDropTarget = null;
                    }
                }
            }
        }

        #endregion Destruction
    }
}
