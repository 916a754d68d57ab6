using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Talsara.Controls
{
    /// <summary>
    /// Dieser WaitDialog überwacht die Abarbeitung eines bestimmten <see cref="DispatcherOperation"/> solange noch eine <see cref="DispatcherOperation"/>
    /// betreibt, wird der Dialog eingeblendet. Er blendet sich dann aus, wenn die Existenz alle <see cref="DispatcherOperation">DispatcherOperations</see>
    /// endet.
    /// <para>Parameter wie z.B. die Eigenschaften Titel und MainText des Diealogs, können vor dem ersten Aufruf der Methode <see cref="DispatcherWaitDialog.Instance">Instance</see> gesetzt werden</para>
    /// </summary>
    public partial class DispatcherWaitDialog : Window, INotifyPropertyChanged, IDisposable
    {
        #region PropertyChangedEventHandler
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region Fields
        /// <summary>
        /// Standard: "Es werden notwendige Aktualisierungen durchgeführt.\r\nBitte warten..."
        /// </summary>
        private static string s_strMainText = "Es werden notwendige Aktualisierungen durchgeführt.\r\nBitte warten...";

        /// <summary>
        /// Standard: App-Icon
        /// </summary>
        private static ImageSource s_oIcon = null;

        /// <summary>
        /// Standard: "Bitte warten..."
        /// </summary>
        private static string s_strTitle = "Bitte warten...";

        /// <summary>
        /// Standard: Weiss
        /// </summary>
        private static Brush s_oWindowBackground = Brushes.White;

        /// <summary>
        /// Standard: null (Normaler Filloutbutton)
        /// </summary>
        private static Style s_oButtonStyle = null;

        /// <summary>
        /// Standard: 3
        /// </summary>
        private static int s_iActionToDisplay = 3;

        /// <summary>
        /// Standard: true
        /// </summary>
        private static bool m_IsActionCountVisible = true;
        #endregion Fields
        #region Initialisation
        private DispatcherWaitDialog()
        {
            // The icon is loaded once and kept in the static field for all later instances.
            if (s_oIcon == null)
            {
                if (TryFindResource("pack://application:,,,App.ico") != null)
                {
                    s_oIcon = new ImageSourceConverter().ConvertFromString("pack://application:,,,App.ico") as ImageSource;
                }
            }
            InitializeComponent();
            m_oCurrentActionIDList = new List<DispatcherOperation>();
            m_oEndedActionIDList = new List<DispatcherOperation>();

            Title = s_strTitle;
            m_tbMainText.Text = s_strMainText;
            Icon = s_oIcon;
            this.Background = s_oWindowBackground;
            m_buCancel.Style = s_oButtonStyle;
        }

        /// <summary>
        /// Instanz zur Arbeit mit diesem Dialog.
        /// </summary>
        public static DispatcherWaitDialog Instance
        {
            // Not thread-safe; it is meant to be used on the UI thread only.
            get
            {
                if (s_oInstance == null)
                {
                    s_oInstance = new DispatcherWaitDialog();
                }
                return s_oInstance;
            }
        }
        #region Attribute
        public static string MainText
        {
            get
            {
                return s_strMainText;
            }
            set
            {
                s_strMainText = value;
                if (s_oInstance != null)
                {
                    s_oInstance.m_tbMainText.Text = value;
                }
            }
        }

        public static ImageSource WindowIcon
        {
            get { return s_oIcon; }
            set
            {
                s_oIcon = value;
                if (s_oInstance != null)
                {
                    s_oInstance.Icon = value;
                }
            }
        }

        public static string WindowTitle
        {
            get { return s_strTitle; }
            set
            {
                s_strTitle = value;
                if (s_oInstance != null)
                {
                    s_oInstance.Title = value;
                }
            }
        }

        public static Brush WindowBackground
        {
            get { return s_oWindowBackground; }
            set
            {
                s_oWindowBackground = value;
                if (s_oInstance != null)
                {
                    s_oInstance.Background = value;
                }
            }
        }

        public static Style ButtonStyle
        {
            get { return s_oButtonStyle; }
            set
            {
                s_oButtonStyle = value;
                if (s_oInstance != null)
                {
                    s_oInstance.m_buCancel.Style = value;
                }
            }
        }

        /// <summary>
        /// Diese Eigenschaft erm"glicht festzulegen wann der Dialog aufpoppen darf falls laufende <see cref="DispatcherOperation">DispatcherOperations</see>  existieren. 
        /// </summary>
        public static int ActionToDisplay
        {
            get { return s_iActionToDisplay; }
            set { s_iActionToDisplay = value; }
        }
        #endregion Attribute
        #region Calculated Properties
        /// <summary>
        /// Berechnet den Status des Fortschritts der <see cref="DispatcherOperation">DispatcherOperations</see> in Prozent
        /// </summary>
        public int Percent
        {
            get
            {
                if (m_oCurrentActionIDList == null || m_oEndedActionIDList == null)
                    return 0;
                int iAllActionCounts = m_oCurrentActionIDList.Count + m_oEndedActionIDList.Count;
                if (iAllActionCounts == 0)
                    return 0;

                // Integer division rounds down: 2 ended of 3 total gives 66.
                return (int)(((m_oEndedActionIDList.Count) * 100) / iAllActionCounts);
            }
        }

        /// <summary>
        /// Berechnet den Prozess-Status für alle Aktionen in Textform
        /// </summary>
        public string Status
        {
            get
            {
                if (m_oCurrentActionIDList == null || m_oEndedActionIDList == null)
                    return null;

                int iAllActionCounts = m_oCurrentActionIDList.Count + m_oEndedActionIDList.Count;
                // Shows the action currently running, so 2 ended of 5 reads "Aktion 3 von 5".
                return string.Format("Aktion {0} von {1}", m_oEndedActionIDList.Count + 1, iAllActionCounts);
            }
        }
        #endregion Calculated Properties
        #region Static Properties
        /// <summary>
        /// Wenn der Wert für diese Eigenschaft auf true steht, wird die Anzeige, wie viele Aktionen von insgesamt wievielen noch laufen und wie der Prozessstatus aktuell ist ausgeblendet.
        /// </summary>
        public static bool IsActionCountVisible
        {
            get { return m_IsActionCountVisible; }
            set { m_IsActionCountVisible = value; }
        }
        #endregion Static Properties
        #endregion Initialisation
        #region ManageActions
        /// <summary>
        /// Registriert einen <see cref="DispatcherOperation"/>. Solange noch mindestens einer <see cref="DispatcherOperation"/> in Ausführung ist,
        /// wird der Dialog eingeblendet. Der Dialog ermittelt den Status in Prozent und zeigt wie viele Aktionen in Ausführung sind.
        /// </summary>
        /// <param name="oDispatcherOperation">Der zu registrierende <see cref="DispatcherOperation"/></param>
        public static void BeginAction(DispatcherOperation oDispatcherOperation)
        {
            // A dialog that has begun closing is thrown away, and Instance below creates a fresh
            // one.
            if (Instance.m_bIsClosing)
            {
                Instance.ClearActionList();
            }
            // Registration happens before subscribing, so an operation that finishes in between is
            // never moved to the ended list.
            Instance.m_oCurrentActionIDList.Add(oDispatcherOperation);
            Instance.OnPropertyChanged("Percent");
            Instance.OnPropertyChanged("Status");

            oDispatcherOperation.Aborted += new EventHandler(oDispatcherOperation_Aborted);
            oDispatcherOperation.Completed += new EventHandler(oDispatcherOperation_Completed);

            // The dialog only appears once at least ActionToDisplay operations are running
            // together; fewer are tracked silently.
            if (Instance.m_oCurrentActionIDList.Count >= s_iActionToDisplay)
            {
                // Show is queued on the dispatcher, so the window appears only after the current
                // dispatcher work finishes.
                DispatcherWaitDialog oDialog = Instance;
                oDialog.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Skipped when all tracked operations already ended and this dialog was dropped.
                    if (s_oInstance != oDialog)
                        return;
                    oDialog.Owner = System.Windows.Application.Current.MainWindow;
                    oDialog.Show();
                    // Input to the main window stays blocked until window_Closed restores it.
                    System.Windows.Application.Current.MainWindow.IsHitTestVisible = false;
                }));
            }
        }

        /// <summary>
        /// Wird aufgerufen, wenn ein registrierter <see cref="DispatcherOperation"/> vollständig abgearbeitet wurde
        /// Diese Events muss wieder aus dem Eventhandler entfernt werden. Der Eventhandler wird anschließend von der Action-Verwaltung entfernt.
        /// </summary>
        /// <param name="sender">Quelle der Message</param>
        /// <param name="e">EventArgs</param>
        private static void oDispatcherOperation_Completed(object sender, EventArgs e)
        {
            DispatcherOperation oDispatcherOperation = sender as DispatcherOperation;
            // Both handlers are removed so neither a late abort nor a completion calls EndAction a
            // second time.
            oDispatcherOperation.Aborted -= oDispatcherOperation_Aborted;
            oDispatcherOperation.Completed -= oDispatcherOperation_Completed;
            EndAction(oDispatcherOperation);
        }

        /// <summary>
        /// Wird aufgerufen, wenn ein registrierter <see cref="DispatcherOperation"/> abgebrochen wurde
        /// Diese Events muss wieder aus dem Eventhandler entfernt werden. Der Eventhandler wird anschließend von der Action-Verwaltung entfernt.
        /// </summary>
        /// <param name="sender">Quelle der Message</param>
        /// <param name="e">EventArgs</param>
        private static void oDispatcherOperation_Aborted(object sender, EventArgs e)
        {
            DispatcherOperation oDispatcherOperation = sender as DispatcherOperation;
            oDispatcherOperation.Aborted -= oDispatcherOperation_Aborted;
            oDispatcherOperation.Completed -= oDispatcherOperation_Completed;
            EndAction(oDispatcherOperation);
        }
        /// <summary>
        /// Beendet eine Action. Ist das Ende alle Actions erreicht, wird der Dialog ausgeblendet.
        /// </summary>
        /// <param name="oDispatcherOperation">Die zu beendende <see cref="DispatcherOperation"/>.</param>
        private static void EndAction(DispatcherOperation oDispatcherOperation)
        {
            // Ended operations stay in the list only to compute progress; the whole state is reset
            // once the last one ends.
            Instance.m_oCurrentActionIDList.Remove(oDispatcherOperation);
            Instance.m_oEndedActionIDList.Add(oDispatcherOperation);
            // When all have finished the instance is closed and dropped, so the next BeginAction
            // starts at 0 percent.
            if (Instance.m_oCurrentActionIDList.Count == 0)
            {
                Instance.ClearActionList();
            }
            else
            {
                Instance.OnPropertyChanged("Percent");
                Instance.OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Diese private Eigenschaft übernimmt die Verwaltung der <see cref="DispatcherOperation">DispatcherOperations</see>.
        /// </summary>
        private List<DispatcherOperation> m_oCurrentActionIDList;
        private List<DispatcherOperation> m_oEndedActionIDList;

        /// <summary>
        /// Setzt den Fortschrittsdialog auf einen definierten Anfangszustand zurück.
        /// </summary>
        private void ClearActionList()
        {
            m_oCurrentActionIDList.Clear();
            m_oEndedActionIDList.Clear();
            // When Closing triggered the reset, calling Close again is skipped.
            if (!m_bIsClosing)
            {
                Close();
            }
            Dispose();
            // Clears the singleton so Instance builds a new window next time, since a closed WPF
            // window cannot be shown again.
            s_oInstance = null;
        }

        /// <summary>
        /// Bricht alle noch laufenden <see cref="DispatcherOperation">DispatcherOperations</see> ab.
        /// </summary>
        private void Abort()
        {
            if (m_oCurrentActionIDList.Count > 0)
            {
                // A copy is walked because abort handlers remove entries from the list during the
                // loop.
                foreach (DispatcherOperation oAction in m_oCurrentActionIDList.ToArray())
                {
                    oAction.Abort();
                }
            }
        }
        /// <summary>
        /// Bricht den Fortschrittsdialog ab. Ist dieser Dialog als Container definiert, werden alle arbeitenden <see cref="DispatcherOperation">DispatcherOperations</see> beendet.
        /// </summary>
        /// <param name="sender">Quell Object</param>
        /// <param name="e">EventArgs</param>
        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Abort();
        }
        #endregion Manage Dispatcher
        #region OnPropertyChanged
        /// <summary>
        /// Benachrichtigt über ein Veränderung der definierten Eigenschaft, damit über das <see cref="INotifyPropertyChanged"/>-Interface
        /// die Models benachrichtigt werden können
        /// </summary>
        /// <param name="strObjectName">Zu benachrichtigende Properytname</param>
        protected void OnPropertyChanged(string strObjectName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
        }
        #endregion
        #region WindowProperties
        /// <summary>
        /// Wenn die <see cref="DispatcherWaitDialog"/> geschlossen wird, wird nicht nur der Dialog selbst beendet,
        /// sondern auch die gesamten Aktionen in den Abbruchzustand versetzt.
        /// </summary>
        /// <param name="sender">Quell Object</param>
        /// <param name="e">EventArgs</param>
        private void window_Closing(object sender, CancelEventArgs e)
        {
            // Set before Abort so the resulting EndAction calls do not call Close again.
            m_bIsClosing = true;
            Abort();
        }

        /// <summary>
        /// Der Parent-Dialog wird bedient
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void window_Closed(object sender, EventArgs e)
        {
            // Runs for every close path, so the main window always becomes clickable again.
            System.Windows.Application.Current.MainWindow.IsHitTestVisible = true;
        }

        #endregion
        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected bool Disposed
        {
            get
            {
                return disposed;
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    m_bIsDisposing = true;
                    // Only bindings are released; the window itself is left to Close.
                    BindingOperations.ClearAllBindings(this);
                    m_bIsDisposing = false;
                }
                this.disposed = true;
            }
        }

        ~DispatcherWaitDialog()
        {
            Dispose(false);
        }

        private bool m_bIsClosing;
        private bool disposed;
        private bool m_bIsDisposing;
        private static DispatcherWaitDialog s_oInstance;
        #endregion
    }
}
