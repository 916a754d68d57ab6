using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using SharedElements.DragDrop;
using SharedElements.Tools;
using System.Reflection;
using TransferFormat.ContentType;
using TransferFormat.Cloze;
using Talsara.Services.Extensions;
using TransferFormat.StudentSolutions;
using System.ComponentModel;
using System.CodeDom.Compiler;
using System.ServiceModel.Dispatcher;
using System.Security.Permissions;
using System.Security;
using System.ServiceModel;

namespace SharedElements.Exercise.Cloze
{
    /// <summary>
    /// Interaction logic for BreachDropElement.xaml
    /// </summary>
    public partial class BreachDropElementControl : UserControl, IDragableElement, ISolutionPresenter, IDisposable
    {
        #region Datamembers

        public event EventHandler DragMoving;

        /// <summary>
        /// Merkt sich, ob das aktuelle Steuerelement gerade von einem Drag and Drop verschoben wird.
        /// </summary>
        private bool m_bIsDragStartet;

        /// <summary>
        /// IDragExercise Objekt auf das sich der Drop bezieht.
        /// </summary>
        private IDragExercise m_oIDragExercise;

        /// <summary>
        /// Beschreibt die Breite des Drop-Elementes
        /// </summary>
        private double m_dDropelementWidth = 200;

        /// <summary>
        /// Beschreibt die Höhe des Drop-Elementes
        /// </summary>
        private double m_dDropelementHeigth = 150;

        /// <summary>
        /// Zeigt das gezogene Element an und blendet es wieder aus.
        /// </summary>
        private IDragOverHandler m_oIDragOverHandler;

        /// <summary>
        /// Merkt sich, ob das aktuelle Steuerelement am Dragpanel vorbeigewandert ist.
        /// </summary>
        private bool m_bBackToDragpanel;

        /// <summary>
        /// Der DragPanelContainer, in dem der Inhalt dieses Objekts angezeigt wird.
        /// </summary>
        private DragPanelContainer m_oDragPanelContainer;

        /// <summary>
        /// Startpunkt, der benötigt wird damit ein DragAndDrop ausgelöst wird.
        /// </summary>
        private Point m_ptDragStartPosition = new Point(double.NaN, double.NaN);

        /// <summary>
        /// Die aktuelle Skalierung der Anzeige
        /// </summary>
        private double m_dScale = 1;

        private BreachTextBox m_oBreachTextBox;

        private Breach m_oBreach;

        #endregion

        #region Properties 

        public IDragExercise DragExercise
        {
            get { return m_oIDragExercise; }
        }

        /// <summary>
        /// Status ob es sich dieses gerade bewegt oder nicht.
        /// </summary>
        public bool IsInDragMode
        {
            get { return m_bIsDragStartet; }
        }

        /// <summary>
        /// Gibt die Breite des DropElelmentes zurück.
        /// </summary>
        public double DropelementWidth
        {
            get { return m_dDropelementWidth; }
        }

        /// <summary>
        /// Gibt die Höhe des DropElements zurück.
        /// </summary>
        public double DropelementHeigth
        {
            get { return m_dDropelementHeigth; }
        }

        /// <summary>
        /// Der Name der Klasse die mittels IDropable als 
        /// Drop Element übergeben wird.
        /// </summary>
        public string Text
        {
            get
            {
                if (m_oBreach != null)
                {
                    return m_oBreach.StandardSolution;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Hintergrundfarbe des Drop Elements.
        /// Wird beim 'Drop' auf einem DropCanvas gesetzt.
        /// </summary>
        public Brush DropElementColorBrush
        {
            get { return (SolidColorBrush)GetValue(DropElementColorBrushProperty); }
            set { SetValue(DropElementColorBrushProperty, value); }
        }
        public static readonly DependencyProperty DropElementColorBrushProperty = DependencyProperty.Register(
          "DropElementColorBrush",
          typeof(SolidColorBrush),
          MethodBase.GetCurrentMethod().DeclaringType,
          new UIPropertyMetadata(null /* PropertyChangedCallback */)
          );


        /// <summary>
        /// Gibt an, ob es sich um ein Drag Elemente handelt.
        /// </summary>
        public bool IsDragElement
        {
            get { return true; }
        }

        /// <summary>
        /// Alle Informationen der richtigen Lückensolution.
        /// </summary>
        public ClozeBreachSolution BreachSolution
        {
            get { return (ClozeBreachSolution)GetValue(BreachSolutionProperty); }
            set { SetValue(BreachSolutionProperty, value); }
        }
        public static readonly DependencyProperty BreachSolutionProperty = DependencyProperty.Register(
        "BreachSolution",
        typeof(ClozeBreachSolution),
        MethodBase.GetCurrentMethod().DeclaringType,
        new FrameworkPropertyMetadata(BreachSolutionChanged)
        );
        private static void BreachSolutionChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as BreachDropElementControl).OnBreachSolutionChanged(e.NewValue as ClozeBreachSolution, e.OldValue as ClozeBreachSolution);
        }

        private void OnBreachSolutionChanged(ClozeBreachSolution oNewSolution, ClozeBreachSolution oOldSolution)
        {
            if (oOldSolution != null)
            {
                oOldSolution.PropertyChanged -= new PropertyChangedEventHandler(BreachSolution_PropertyChanged);
            }

            if (oNewSolution != null)
            {
                oNewSolution.PropertyChanged += new PropertyChangedEventHandler(BreachSolution_PropertyChanged);
            }
        }

        #endregion

        #region Eventhandling

        /// <summary>
        /// Konstruktor
        /// Legt die Eigenschaften der User Control Element Fenster fest.
        /// </summary>		
        public BreachDropElementControl(
            IDragOverHandler oDragOverHandler,
            IDragExercise oIDragExercise,
            DragPanelContainer oDragPanelContainer,
            Breach oBreach,
            Size oDropElementSize)
        {
            m_oBreach = oBreach;

            m_oIDragOverHandler = oDragOverHandler;
            m_oIDragExercise = oIDragExercise;
            m_oDragPanelContainer = oDragPanelContainer;

            // The tile is made 10 units wider than the requested size, while the height is taken
            // unchanged. For example, 120x30 becomes 130x30.
            m_dDropelementWidth = oDropElementSize.Width + 10;
            m_dDropelementHeigth = oDropElementSize.Height;

            InitializeComponent();

            // übernimmt die Schriftart der Lücke
            m_oDisplayText.FontSize = 20;
            m_oDisplayText.FontFamily = oBreach.FontFamily;
            m_oDisplayText.FontStretch = oBreach.FontStretch;
            m_oDisplayText.FontStyle = oBreach.FontStyle;
            m_oDisplayText.FontWeight = oBreach.FontWeight;
            m_oDisplayText.TextDecorations = oBreach.TextDecorations;
            m_oDisplayText.Foreground = Brushes.Black;
            m_oDisplayText.Text = oBreach.StandardSolution;
            m_oDisplayText.LineHeight = double.NaN;
        }

        /// <summary>
        /// Event fürs Drag and Drop 
        /// </summary>
        public HitTestResultBehavior MyHitTestResult(HitTestResult result)
        {
            // Only the first BreachTextBox under the pointer counts. Stop is returned even when
            // that box refuses the drag, so m_bBackToDragpanel stays true and the tile returns to
            // the panel.
            if (result.VisualHit.IsChildOf(typeof(BreachTextBox)))
            {
                BreachTextBox oBreachTextBox = result.VisualHit.GetParent(typeof(BreachTextBox)) as BreachTextBox;
                if (!object.ReferenceEquals(oBreachTextBox, null))
                {
                    if (oBreachTextBox.IsDragAllowed)
                    {
                        // Das Drag Element kann bei der Geschwindigkeit nicht schnell genug berechnet werden (z.B. bei 4 Sek Rotation), deswegen muss es hier ausgeblendet werden.
                        m_oIDragOverHandler.RemoveDragObject();

                        SendToDroptarget(oBreachTextBox);
                        m_bBackToDragpanel = false;
                    }

                    return HitTestResultBehavior.Stop;
                }
            }

            return HitTestResultBehavior.Continue;
        }

        /// <summary>
        /// Sendet das Drop Element an ein Drop Target.
        /// Kopiert ggf. die Informationen des Drop Targets.
        /// </summary>
        /// <param name="oBreachTextBox">Drop Objekt</param>
        public void SendToDroptarget(BreachTextBox oBreachTextBox)
        {
            // Die Standardelemente (bewegliche) werden im DragPanel ausgeblendet, da jedes Lückenlement über alle dazugehörigen Drag-Elemente bereitstellt.
            m_oDragPanelContainer.HideChildren();

            // Dropping onto the box the tile already sits in does nothing, so the same answer is
            // not added twice.
            if (oBreachTextBox != null && m_oBreachTextBox != oBreachTextBox)
            {
                m_oBreachTextBox = oBreachTextBox;
                oBreachTextBox.AddAnswer(this);
                m_oBackground.Opacity = 0.5;
            }
        }

        /// <summary>
        /// Wird benötigt, wenn ein Element in ein anderes Drag Element reingezogen wurde.
        /// <para>Bsp.: Es wurde 'A' in Element 'B' gezogen, dann wird 'A' danach in 'B' wieder zurückgezogen. Dann wird diese Funktion aufgerufen.</para>
        /// </summary>
        public void BackToDragpanel()
        {
            if (!object.ReferenceEquals(m_oBreachTextBox, null))
            {
                m_oBreachTextBox.RemoveAnswer(this);
                m_oBackground.Opacity = 1;
                m_oBreachTextBox = null;
            }
            m_oIDragOverHandler.RemoveDragObject();
            m_oDragPanelContainer.ShowChildren();
        }

        /// <summary>
        /// Startet das Drag and Drop 
        /// </summary>
        private void StartDrag()
        {
            Point ptMouse;
            bool bSendToDroptarget;
            // A tile taken out of a gap measures the grab offset relative to itself. A tile taken
            // from the panel measures it relative to the panel container.
            if (!object.ReferenceEquals(m_oBreachTextBox, null))
            {
                ptMouse = Mouse.GetPosition(this);
                m_oBreachTextBox.RemoveAnswer(this);
                m_oBackground.Opacity = 1;
                m_oBreachTextBox = null;
                bSendToDroptarget = false;
            }
            else
            {
                ptMouse = Mouse.GetPosition(m_oDragPanelContainer);
                bSendToDroptarget = true;
            }

            // Die Standardelemente (bewegliche) werden im DragPanel ausgeblendet, da jedes Lückenlement über alle dazugehörigen Drag-Elemente bereitstellt.
            m_oDragPanelContainer.HideChildren();

            m_oIDragOverHandler.DisplayDragObject(this);

            if (bSendToDroptarget)
            {
                // Im Normalfalle setzt der Drop Container den Wert. Da der CurrentDragObject aber noch nicht im Droptarget ist, kann das nicht von der Drop Seite erledigt werden.
                Height = m_oDragPanelContainer.Height;
                Width = m_oDragPanelContainer.Width;
            }

            // Subtracting the grab offset places the tile so the point that was grabbed stays
            // under the cursor.
            Point ptDroptarget = Mouse.GetPosition(Parent as Canvas);
            ptDroptarget.Offset(-ptMouse.X, -ptMouse.Y);

            Canvas.SetLeft(this, ptDroptarget.X);
            Canvas.SetTop(this, ptDroptarget.Y);
            m_bIsDragStartet = true;
        }

        /// <summary>
        /// Ändert das Aussehen des Elements entsprechend der Antwort.
        /// </summary>
        public void ShowAnswerState(AnswerState eAnswerState)
        {
            // The drag handle is visible only for a false answer, so only wrong tiles can be
            // dragged again.
            if (eAnswerState == AnswerState.Wrong)
            {
                m_oDragbar.Visibility = Visibility.Visible;
            }
            else
            {
                m_oDragbar.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Versteckt den Inhalt, so dass dazu passend das Drag Objekt nicht angezeigt wird.
        /// Lässt sich nicht ziehen.
        /// </summary>
        public void SetReadOnly()
        {
            m_oDragbar.Visibility = Visibility.Collapsed;
            m_oDragbar.IsHitTestVisible = false;
        }

        #endregion

        private void BreachSolution_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("AnswerState"))
            {
                // When the solution is reset to Unanswered, the tile first leaves its current box.
                // It is then sent to the box the solution refers to, or only hidden from the panel
                // if that is not a BreachTextBox.
                if (BreachSolution.AnswerState == TransferFormat.ContentType.AnswerState.NotAnswered)
                {
                    // Wird benötigt, wenn ein Element in ein anderes Drag Element reingezogen wurde.
                    // Bsp.: Es wurde 'A' in Element 'B' gezogen, dann wird 'A' danach in 'B' wieder zurückgezogen. Dann wird auch diese Unterung ausgeführt. Also A zu B bewegt und dann von B nach A zurückbewegt.
                    BackToDragpanel();
                    SendToDroptarget(BreachSolution.SolutionUI as BreachTextBox);
                }
            }
        }

        public void HideAnswerState()
        {
            WPFServices.PlayStoryboard(this, "OnNoAnswerState");
        }

        public void DisplayAnswerState()
        {
            SetReadOnly();
            WPFServices.PlayStoryboard(this, "OnWrongAnswer");
        }

        private void m_oDragbar_DragStarted(object sender, DragStartedEventArgs e)
        {
            // Recording a start point arms the 5-unit threshold in DragDelta, and no real drag
            // begins until it is passed.
            m_bIsDragStartet = false;
            m_ptDragStartPosition = Mouse.GetPosition(m_oIDragExercise as UserControl);
        }

        private void m_oDragbar_DragDelta(object sender, DragDeltaEventArgs e)
        {
            // A NaN start point means the threshold was already passed or the button was released,
            // so the deltas move the tile instead.
            if (!double.IsNaN(m_ptDragStartPosition.X) &&
                 !double.IsNaN(m_ptDragStartPosition.Y)
                )
            {
                Point ptDrag = Mouse.GetPosition(m_oIDragExercise as UserControl);
                Point ptDistance = m_ptDragStartPosition;
                ptDistance.Offset(-ptDrag.X, -ptDrag.Y);
                // Movement beyond 5 units on either axis starts the drag. For example, a move of 3
                // horizontally and 6 vertically starts it.
                if (Math.Abs(ptDistance.X) > 5 ||
                     Math.Abs(ptDistance.Y) > 5)
                {
                    StartDrag();
                    // Clearing the start point makes later deltas take the move branch, so
                    // StartDrag runs only once per gesture.
                    m_ptDragStartPosition = new Point(double.NaN, double.NaN);
                }
            }
            else
            {
                double dLeft = Canvas.GetLeft(this);
                double dTop = Canvas.GetTop(this);

                // A tile that has never been placed on the canvas has a NaN Left, so it is treated
                // as starting at 0,0.
                if (double.IsNaN(dLeft))
                {
                    dLeft = 0;
                    dTop = 0;
                }

                // The thumb reports changes in screen units, and dividing by m_dScale converts
                // them to canvas units. That scale is never changed from 1 here.
                Canvas.SetTop(this, dTop + e.VerticalChange / m_dScale);
                Canvas.SetLeft(this, dLeft + e.HorizontalChange / m_dScale);

                if (DragMoving != null)
                    DragMoving(this, new EventArgs());
                e.Handled = true;
            }
        }

        private void m_oDragbar_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (m_bIsDragStartet == true)
            {
                // Zuerst die Position der Maus ermitteln
                Point ptPoint = Mouse.GetPosition(m_oIDragExercise as UserControl);

                // FrameworkElement unter dem Mauszeiger finden
                m_oIDragOverHandler.RemoveDragObject();
                // The flag is assumed true, and MyHitTestResult clears it only when the tile is
                // accepted by a droppable BreachTextBox.
                m_bBackToDragpanel = true;

                VisualTreeHelper.HitTest(
                  m_oIDragExercise as UserControl,
                  null,
                  new HitTestResultCallback(MyHitTestResult),
                  new PointHitTestParameters(ptPoint));

                // Wurde kein Droptarget getroffen, geht das Element zurück ins Dragpanel
                if (m_bBackToDragpanel)
                {
                    m_oIDragOverHandler.RemoveDragObject();
                    m_oDragPanelContainer.ShowOrInsertChildren();
                }

                m_bIsDragStartet = false;

                if (DragMoving != null)
                    DragMoving(this, new EventArgs());
            }
        }

        private void m_oDragbar_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the button before the threshold is reached disarms the drag, so a plain
            // click never starts one.
            m_ptDragStartPosition = new Point(double.NaN, double.NaN);
        }

        protected bool Disposed
        {
            get { return disposed; }
        }

        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                m_bIsDisposing = true;

                if (disposing)
                {
                    // Setting BreachSolution to null runs OnBreachSolutionChanged, which
                    // unsubscribes from the old solution's PropertyChanged.
                    BreachSolution = null;
                    m_oIDragExercise = null;
                }

                // this prevents Dispose() from being called twice
                m_bIsDisposing = false;
                // Once marked disposed, later Dispose calls and the finalizer do nothing.
                disposed = true;
            }
        }

        ~BreachDropElementControl()
        {
            Dispose(false);
        }

        bool disposed = false;
        bool m_bIsDisposing = false;
        #endregion
    }
}
