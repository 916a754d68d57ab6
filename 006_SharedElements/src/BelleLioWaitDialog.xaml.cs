/*
 * Runs a delegate on a background thread while a modal wait window blocks the calling UI thread,
 * then returns the delegate's result or rethrows its exception. RunProcessWithDialog creates the
 * single static instance. Its constructor wraps the target, delegate and parameters in a
 * BelleLioWaitClass and starts StartCalculation through BeginInvoke. When that finishes,
 * ThreadCompleted marshals CloseDialog onto the dialog's dispatcher, which sets the flag that lets
 * Window_Closing allow the close, so ShowDialog returns. While m_oInstance is set, it blocks a
 * second dialog, and the static DisplayStatus, DisplayPercent, IsUserCancel and AllowUserCancel
 * act on it from any thread.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Threading;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using log4net;
using SharedElements.Tools;

namespace SharedElements
{
    /// <summary>
    /// Interaktionslogik für BelleLioWaitDialog.xaml
    /// </summary>
    public partial class BelleLioWaitDialog : LiftWindow
    {
        #region interior variables
        // log4net
        static readonly ILog log = LogManager.GetLogger(typeof(BelleLioWaitDialog));

        /// <summary>
        /// Wraps the parameterless StartCalculation so it can be started asynchronously with
        /// BeginInvoke.
        /// </summary>
        private delegate void NoArgDelegate();
        private NoArgDelegate m_oThread;
        private BelleLioWaitClass m_oCalculation;
        /// <summary>
        /// Stays false until CloseDialog runs; while false, Window_Closing cancels every close
        /// request, so the window can't be closed before the work ends.
        /// </summary>
        private bool m_bCanCloseDlg = false;
        /// <summary>
        /// Set by Window_Closing when a close is requested while AllowUserCancel is on; read
        /// through the static IsUserCancel.
        /// </summary>
        private bool m_bIsUserCancel = false;
        private bool m_bAllowUserCancel = false;
        /// <summary>
        /// Chosen per dialog in the constructor: true gives an indeterminate bar, false a bar
        /// driven by Percent.
        /// </summary>
        private bool m_bShowInfinitProgressBar = true;

        #endregion

        #region DependencyProperty
        /// <summary>
        /// The owner type is resolved by reflection during static initialisation, which yields this
        /// class; the default status is the empty string.
        /// </summary>
        public static readonly DependencyProperty StatusProperty = DependencyProperty.Register(
                    "Status",
                    typeof(String),
                    System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
                    new UIPropertyMetadata(String.Empty));
        #endregion

        private delegate void CloseDialogDelegate();
        /// <summary>
        /// The dialog currently shown; it is non-null from creation until RunProcessWithDialog has
        /// read the result or exception, and the static members do nothing or return false while it
        /// is null.
        /// </summary>
        private static BelleLioWaitDialog m_oInstance = null;

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="BelleLioWaitDialog"/> Klasse.
        /// </summary>
        /// <param name="oTarget">The o target.</param>
        /// <param name="oDelegate">The o delegate.</param>
        /// <param name="oParameter">The o parameter.</param>
        private BelleLioWaitDialog(bool bShowInfinitProgress, object oTarget, Delegate oDelegate, object[] oParameter)
        {
            // Must run first, because every named element used below is created by it.
            InitializeComponent();

            // The Windows style drops the transparent, borderless look and becomes a plain
            // bordered window with the main window's icon.
            if (WindowBorderStyle == WindowBorderStyle.Windows)
            {
                this.Icon = Application.Current.MainWindow.Icon;
                this.m_oImageGrid.Visibility = Visibility.Collapsed;
                this.m_oLiftBackground.Visibility = Visibility.Collapsed;
                this.m_oDistanceRect.Margin = new Thickness(0);
                this.m_oMainGrid.Margin = new Thickness(0);
                m_laStatusText.FontSize = 12;
                this.AllowsTransparency = false;
                this.WindowStyle = WindowStyle.SingleBorderWindow;
                this.m_oDistanceRect.Background = TryFindResource("GradientWindowBrush") as LinearGradientBrush;

            }

            // The caller passes the inverse of its bShowFinitProgress flag here, so a caller
            // asking for finite progress gets a determinate bar that DisplayPercent can fill.
            m_bShowInfinitProgressBar = bShowInfinitProgress;
            if (m_bShowInfinitProgressBar)
            {
                m_pbProgress.IsIndeterminate = true;
            }
            else
            {
                m_pbProgress.IsIndeterminate = false;
            }

            m_oCalculation = new BelleLioWaitClass(oTarget, oDelegate, oParameter);

            AsyncCallback dlg1 = new AsyncCallback(ThreadCompleted);

            // The work starts here, before ShowDialog is called; if it finishes early,
            // ThreadCompleted's Invoke waits until the dialog's message loop processes it.
            m_oThread = new NoArgDelegate(m_oCalculation.StartCalculation);

            // Runs StartCalculation on a thread-pool thread and calls ThreadCompleted on that
            // thread when it returns.
            m_oThread.BeginInvoke(dlg1, null);
        }

        /// <summary>
        /// Threads the completed.
        /// </summary>
        /// <param name="result">The result.</param>
        public void ThreadCompleted(IAsyncResult result)
        {
            // Runs on the worker thread, so closing is marshalled to the window's thread at Send,
            // the highest priority; the worker blocks until CloseDialog has run.
            this.Dispatcher.Invoke(DispatcherPriority.Send,
                new CloseDialogDelegate(this.CloseDialog));
        }

        /// <summary>
        /// Kills this instance.
        /// </summary>
        public void CloseDialog()
        {
            // The flag must be set before Close, otherwise Window_Closing would cancel this close
            // as well.
            m_bCanCloseDlg = true;
            Close();
        }

        #region Handling functions
        /// <summary>
        /// Runs the calculation with wait dialog.
        /// </summary>
        /// <param name="oTarget">The o target.</param>
        /// <param name="oDelegate">The o delegate.</param>
        /// <param name="oParameter">The o parameter.</param>
        /// <returns></returns>
        public static object RunProcessWithDialog(object oTarget, Delegate oDelegate, bool bShowFinitProgress, params object[] oParameter)
        {
            // Same as the other overload with an empty initial status text.
            return RunProcessWithDialog(oTarget, oDelegate, String.Empty, bShowFinitProgress, oParameter);
        }

        /// <summary>
        /// Runs the calculation with wait dialog.
        /// </summary>
        /// <param name="oTarget">The o target.</param>
        /// <param name="oDelegate">The o delegate.</param>
        /// <param name="oParameter">The o parameter.</param>
        /// <returns></returns>
        public static object RunProcessWithDialog(object oTarget, Delegate oDelegate, string strInitStatusText, bool bShowFinitProgress, params object[] oParameter)
        {

            // A WPF window needs an STA thread; any other thread takes the branch below without a
            // dialog.
            if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
            {

                object oResult = null;

                // Only one dialog may run at a time, so a call made while one is open (for
                // example, from code running inside its message loop) is logged and rejected; the
                // message includes the running calculation's ToString.
                if (m_oInstance != null)
                {
                    log.Error("Der ProzessDialog wird bereits angezeigt. " +
                        "Es ist nicht zulässig während dieser Zeit einen weiteren Dialog zu" +
                        " öffnen bzw. eine weitere Methode mittels ProcessStateDialog auszuführen." +
                        System.Environment.NewLine + m_oInstance.m_oCalculation.ToString());

                    throw new InvalidOperationException(
                        "Der ProzessDialog wird bereits angezeigt. " +
                        "Es ist nicht zulässig während dieser Zeit einen weiteren Dialog zu" +
                        " öffnen bzw. eine weitere Methode mittels ProcessStateDialog auszuführen." +
                        System.Environment.NewLine + m_oInstance.m_oCalculation.ToString());
                }

                // Example: bShowFinitProgress true is passed as false, giving a determinate bar;
                // false gives the indeterminate one.
                m_oInstance = new BelleLioWaitDialog(!bShowFinitProgress, oTarget, oDelegate, oParameter);

                m_oInstance.Status = strInitStatusText;

                // WPF makes the first window created the MainWindow, so this can be the dialog
                // itself, and a window can't own itself; without a visible owner, the dialog gets
                // a taskbar entry instead.
                if (Application.Current.MainWindow != m_oInstance && Application.Current.MainWindow.IsVisible)
                    m_oInstance.Owner = Application.Current.MainWindow;
                else
                    m_oInstance.ShowInTaskbar = true;

                // Blocks here while still pumping messages, so status and percent updates
                // marshalled from the worker are shown, until CloseDialog closes the window.
                m_oInstance.ShowDialog();

                if (m_oInstance.Exception != null)
                {
                    Exception oException = m_oInstance.Exception;
                    string sInnerStackTrace = m_oInstance.InnerStacktrace;
                    // Cleared before throwing so that the next call isn't rejected by the
                    // single-dialog check.
                    m_oInstance = null;

                    // If the exception type has a (string, Exception) constructor, an exception of
                    // the same type is thrown with the original as inner exception; for example,
                    // an InvalidOperationException "x" becomes a new InvalidOperationException
                    // with the message "x", a line "InnerStackTrace:" and the worker's stack
                    // trace. Otherwise the original is thrown.
                    System.Reflection.ConstructorInfo ci = oException.GetType().GetConstructor(new Type[] { typeof(string), typeof(Exception) });

                    if (ci != null)
                    {
                        string errMsg = string.Format("{0}\r\nInnerStackTrace:\r\n{1}",
                            oException.Message, sInnerStackTrace);

                        throw ci.Invoke(new object[] { errMsg, oException }) as Exception;
                    }
                    else
                        throw oException;
                }
                else
                {
                    // Read before the instance is cleared, since the value lives in the dialog's
                    // calculation object.
                    oResult = m_oInstance.ReturnValue;
                    m_oInstance = null;

                    return oResult;
                }


            }
            else
            {
                // Off an STA thread, no dialog is shown; the delegate runs synchronously with the
                // parameters on the main window's dispatcher, and its return value is passed back.
                return Application.Current.MainWindow.Dispatcher.Invoke(oDelegate,oParameter);
            }
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets a value indicating whether the execution was aborted by the user.
        /// </summary>
        /// <value><c>true</c> if this instance was aborted by the user; otherwise, <c>false</c>.</value>
        public static bool IsUserCancel
        {
            // False when no dialog is shown.
            get
            {
                if (m_oInstance != null)
                    return m_oInstance.m_bIsUserCancel;
                return false;
            }
        }
        /// <summary>
        /// Gets a value indicating whether the execution can be aborted by the user.
        /// </summary>
        /// <value><c>true</c> if this instance can be aborted by the user; otherwise, <c>false</c>.</value>
        public static bool AllowUserCancel
        {
            get
            {
                if (m_oInstance != null)
                    return m_oInstance.m_bAllowUserCancel;
                return false;
            }
            // Ignored when no dialog is shown, so it only has an effect while the work is running.
            set
            {
                if (m_oInstance != null)
                    m_oInstance.m_bAllowUserCancel = value;
            }
        }

        public static bool IsDisplaying
        {
            get
            {
                return m_oInstance != null;
            }
        }
        #endregion

        #region displaying functions
        private delegate void DisplayCurrentStateDelegate(string strStatus);
        /// <summary>
        /// May be called from the worker: off the dialog's thread, it re-invokes itself through the
        /// dispatcher, where CheckAccess then succeeds, and the caller waits until the text is set.
        /// With no dialog shown, it does nothing.
        /// </summary>
        public static void DisplayStatus(string strStatus)
        {
            if (m_oInstance != null)
            {
                if (m_oInstance.Dispatcher.CheckAccess())
                {
                    m_oInstance.Status = strStatus;
                }
                else
                {
                    m_oInstance.Dispatcher.Invoke(DispatcherPriority.Normal, new DisplayCurrentStateDelegate(BelleLioWaitDialog.DisplayStatus), strStatus);
                }
            }
        }
        /// <summary>
        /// Displays the current percent.
        /// </summary>
        /// <param name="iPercent">The i percent.</param>
        private delegate void DisplayCurrentPercentDelegate(int iPercent);

        /// <summary>
        /// Works like DisplayStatus; the value only shows when the bar was created as determinate.
        /// </summary>
        public static void DisplayPercent(int iPercent)
        {
            if (m_oInstance != null)
            {
                if (m_oInstance.Dispatcher.CheckAccess())
                {
                    m_oInstance.Percent = iPercent;
                }
                else
                {
                    m_oInstance.Dispatcher.Invoke(DispatcherPriority.Normal, new DisplayCurrentPercentDelegate(BelleLioWaitDialog.DisplayPercent), iPercent);
                }
            }
        }
        #endregion

        #region public Attributes
        public string Status
        {
            get { return (string)GetValue(StatusProperty); }
            set { SetValue(StatusProperty, value); }
        }
        public void SetPercent(int value)
        {
            Percent = value;
        }
        
        public int Percent
        {
            // The bar stores a double, so the getter truncates it to int.
            get { return (int)m_pbProgress.Value; }
            set
            {
                // Clamps to the range 0..100 with a warning; for example, 150 becomes 100 and -5
                // becomes 0.
                if (value < 0)
                {
                    log.Warn("Die angegebene Prozentzahl ist kleiner als 0. Sie wird auf 0 gesetzt.");
                    m_pbProgress.Value = 0;
                }
                else if (value > 100)
                {
                    log.Warn("Die angegebene Prozentzahl ist größer als 100. Sie wird auf 100 gesetzt.");
                    m_pbProgress.Value = 100;
                }
                else
                    m_pbProgress.Value = value;
            }
        }
        #endregion

        /// <summary>
        /// Gets the return value.
        /// </summary>
        /// <value>The return value.</value>
        public object ReturnValue
        {
            // These three values come from the calculation object and are meaningful once
            // ShowDialog has returned.
            get
            {
                return m_oCalculation.ReturnValue;
            }
        }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        /// <value>The exception.</value>
        public Exception Exception
        {
            get
            {
                return m_oCalculation.Exception;
            }
        }

        /// <summary>
        /// Gets the inner stacktrace.
        /// </summary>
        /// <value>The inner stacktrace.</value>
        public string InnerStacktrace
        {
            get
            {
                return m_oCalculation.InnerStacktrace;
            }
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Lets the user drag the window by the grid, which matters when it has no standard
            // title bar.
            DragMove();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (m_bAllowUserCancel)
                m_bIsUserCancel = true;

            // Any close request, such as the close button or Alt+F4, is cancelled until
            // CloseDialog has set the flag; it only records a cancel request when AllowUserCancel
            // is on.
            e.Cancel = ! m_bCanCloseDlg;
        }
    }
}
