using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.ServiceModel;
using System.ServiceModel.Channels;
using LiftServicesShared;
using LiftServicesShared.ExceptionData;
using LiftServicesShared.Data;
using SharedElements.Tools;
using System.Reflection;
using log4net;
using System.Windows.Threading;
using SharedElements.Properties;
using System.Windows.Interop;

namespace SharedElements
{
    /// <summary>
    /// Dialog for reporting a customer problem to the support service.
    /// </summary>
    public partial class ReportIssueDialog : Window
    {
        #region CustomerProblemReport

        /// <summary>
        /// Identifies the <see cref="CustomerProblemReport"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty CustomerProblemReportProperty =
             DependencyProperty.Register("CustomerProblemReport",
                typeof(CustomerProblemReport),
                System.Reflection.MethodBase.GetCurrentMethod().DeclaringType,
                new UIPropertyMetadata(null));

        
        /// <summary>
        /// Gets or sets the customer problem report property.  This is a dependency property.
        /// </summary>
        public CustomerProblemReport CustomerProblemReport
        {
            // The bindings for Name, Email and ProblemDescription in the XAML resolve through this
            // property by ElementName.
            get { return (CustomerProblemReport)GetValue(CustomerProblemReportProperty); }
            // Replacing the report object updates the bound text boxes, because this is a
            // dependency property.
            set { SetValue(CustomerProblemReportProperty, value); }
        }

        #endregion CustomerProblemReport

        #region ReportIssueDialog

        /// <summary>
        /// Initializes a new instance of ReportIssueDialog
        /// </summary>
        public ReportIssueDialog()
        {
            // The report is built before InitializeComponent, so the ElementName bindings find a
            // filled object when they first resolve. The three String.Empty arguments start the
            // fields that the user fills in.
            CustomerProblemReport = new CustomerProblemReport(
                        SystemInformations.Instance.ApplicationName,
                        SystemInformations.Instance.ApplicationVersion,
                        SystemInformations.Instance.ApplicationRevision,
                        SystemInformations.Instance.ExtensionName,
                        SystemInformations.Instance.ExtensionVersion,
                        SystemInformations.Instance.ExtensionRevision,
                        SystemInformations.Instance.ExtensionDBVersion,
                        String.Empty,
                        String.Empty,
                        String.Empty,
                        SystemInformations.Instance.OS,
                        SystemInformations.Instance.SP,
                        SystemInformations.Instance.SystemType,
                        SystemInformations.Instance.RenderingLevel,
                        SystemInformations.Instance.CPU,
                        SystemInformations.Instance.Memory,
                        SystemInformations.Instance.DirectXVersion,
                        SystemInformations.Instance.GetLatestLogLines());
            // The controls are created here; m_tbIssueDescription is not accessible before this
            // call.
            InitializeComponent();

            // Setting the window icon.
            try
            {
                // Any failure while loading the icon is swallowed, so a missing image never keeps
                // the dialog from opening.
                ImageSourceConverter c = new ImageSourceConverter();
                ImageSource icon = c.ConvertFromString("pack://application:,,,/res/images/AppIcon.png") as ImageSource;
                // A null result leaves the default window icon in place.
                if (icon != null) Icon = icon;
            }
            catch { }
            
            // Starts the focus for the input field with a delay - otherwise this
            // does not always work.
            this.Dispatcher.BeginInvoke((System.Action)delegate()
            {
                // This runs on the dispatcher after the constructor returns, when the window can
                // take focus.
                this.m_tbIssueDescription.Focus();
            });

        }
        #endregion ReportIssueDialog

        #region m_buSend_Click

        /// <summary>
        /// Logger named after the declaring type, found at run time.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Handles the Click event of the m_buSend Button control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void m_buSend_Click(object sender, RoutedEventArgs e)
        {
            // An empty description stops the send with a warning, and the dialog stays open for
            // input. A null description would throw here instead.
            if (CustomerProblemReport.ProblemDescription.Length <= 0)
            {
                // The warning has no explicit owner, unlike the error boxes below.
                BelleLioMessageBox.Show(Properties.Resources.TextNeedProblemDescription,
                                    Properties.Resources.CaptionError,
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Warning);
                return;
            }

            // Any failure keeps the dialog open with its input, so the user can try again.
            try
            {
                // Change cursor to server wait to indicate a server call.
                using (new WaitCursor(WaitCursor.CursorType.Server))
                {
                    // A synchronous service call; the UI thread blocks until the call returns or
                    // fails.
                    SharedServices.Instance.SupportReportService.ReportCustomerProblem(CustomerProblemReport);
                }
            }
            catch (FaultException<FaultData> ex)
            {
                // Faults from the service carry structured detail, which is shown to the user in
                // place of a generic text.
                log.Error("Supportfall konnte nicht übertragen werden!", ex);
                
                // The details box is used only when the fault carries an additional message.
                if (ex.Detail.AdditionalMessage != null)
                {
                  LiftDetailsMessageBox.Show(Application.Current.MainWindow, ex.Detail);
                }
                else
                {
                  // Without an additional message, the plain box shows the fault detail.
                  BelleLioMessageBox.Show(Application.Current.MainWindow, ex.Detail);
                }

                // The dialog stays open after a fault.
                return;
            }
            catch (Exception ex)
            {
                // Every other error, such as a timeout or a communication failure, ends up here
                // with a fixed message.
                log.Error("Supportfall konnte nicht übertragen werden!", ex);
                BelleLioMessageBox.Show(Application.Current.MainWindow,
                                "Der Supportfall konnte nicht übertragen werden!",
                                "Fehler!",
                                MessageBoxButton.OK,
                                MessageBoxImage.Error);
                
                return;
            }

            // Falls back to the main window when the dialog was shown without an owner.
            Window owner = this.Owner ?? Application.Current.MainWindow; // The dialog will be destroyed in the next line, so we have to save the information about the owner first.
            // The dialog closes before the success box appears, so the box does not sit above a
            // dialog that is already gone.
            Close();
            // The success text is formatted with the application name, which fills the first
            // placeholder of the resource string.
            BelleLioMessageBox.Show(owner,
                string.Format(Properties.Resources.TextSendIssueSucceeded, SystemInformations.Instance.ApplicationName),
                Properties.Resources.CaptionTransferSucceeded,
                MessageBoxButton.OK,
                MessageBoxImage.Information);
        }

        #endregion m_buSend_Click
}
}
