/*
 * Shows a modal error box with the system error icon, an OK button and a button that opens a
 * ReportIssueDialog, and returns the MessageBoxResult the user chose. Every Show overload ends in
 * the four-argument one, which keeps the open box in a static field. While that field is set,
 * further calls return OK at once and show nothing. The window closes only through the OK button,
 * because the Closing handler cancels each close until that button sets the flag. Init freezes the
 * shared icon so it can be used across threads.
 */
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Talsara.Services.Extensions;
using Talsara.Services;

namespace SharedElements
{
    public partial class BelleLioErrorExportMessageBox : LiftWindow
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Holds the box that Show is currently displaying, or null. It guards against a second box
        /// opening at the same time, and Show clears it after the dialog returns.
        /// </summary>
        private static BelleLioErrorExportMessageBox s_oMB;
        /// <summary>
        /// Only the OK handler sets this. Window_Closing cancels any close while it is false, so
        /// closes that come from the system border are refused.
        /// </summary>
        private bool m_bCanClose;
        /// <summary>
        /// Keeps its default value, MessageBoxResult.None, until the OK handler sets it to OK.
        /// </summary>
        private MessageBoxResult m_oDialogResult;
        private string m_strLogFilename;
        /// <summary>
        /// Created once from the system error icon handle when the class is first used. Init
        /// freezes it, and every box paints it through an ImageBrush.
        /// </summary>
        private static readonly BitmapSource s_oErrorIcon = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Error.Handle, System.Windows.Int32Rect.Empty, null);
        
        /// <remarks>
        /// Must be called when the UI thread has a dispatcher.
        /// </remarks>
        public static void Init() 
        {
            
            // Freezes the loaded image so that it may be shared across threads.
            BelleLioErrorExportMessageBox.s_oErrorIcon.Freeze(); 
        }

        private BelleLioErrorExportMessageBox()
        {
            this.InitializeComponent();

            // In Windows border style the custom title bar, drag area and separator are hidden and
            // the window gets a normal system border instead.
            if (LiftWindow.WindowBorderStyle == WindowBorderStyle.Windows)
            {
                // Application.Current.MainWindow must be set here, because its icon is copied to
                // this box.
                this.Icon = Application.Current.MainWindow.Icon;
                this.m_laTitle.Visibility = System.Windows.Visibility.Collapsed;
                this.m_rcMovingRect.Visibility = System.Windows.Visibility.Collapsed;
                this.m_oLiftBackground.Visibility = System.Windows.Visibility.Collapsed;
                this.m_oSeparator.Visibility = System.Windows.Visibility.Collapsed;
                this.m_oDistanceRect.Margin = new Thickness(0.0);
                this.m_oDistanceRect.ColumnDefinitions[1].Width = new GridLength(1.0, GridUnitType.Star);
                this.m_laText.FontSize = 12.0;
                var laBrush = TryFindResource("SettingTextForeground") as SolidColorBrush;
                // Falls back to black text when the theme resource is missing, so the message
                // stays readable on the restyled background.
                if(laBrush != null)
                {
                    this.m_laText.Foreground = laBrush;
                }
                else
                {
                    this.m_laText.Foreground = System.Windows.Media.Brushes.Black;
                }
                this.m_oBorder.BorderBrush = TryFindResource("SettingTextBoxBorder") as SolidColorBrush;
                // Transparency is switched off before the border style changes, because WPF
                // rejects a system border style while AllowsTransparency is true.
                this.AllowsTransparency = false;
                this.WindowStyle = WindowStyle.SingleBorderWindow;
                this.m_oDistanceRect.Background = TryFindResource("GradientWindowBrush") as LinearGradientBrush;
            }
        }

        /// <summary>
        /// The caption goes to both the window title, which the system border shows, and the custom
        /// title label, which the custom style shows.
        /// </summary>
        private BelleLioErrorExportMessageBox(string strLogFilename, string text, string caption)
            : this()
        {
            this.m_strLogFilename = strLogFilename;
            this.Title = caption;
            this.m_laText.Text = text;
            this.m_laTitle.Text = caption;
            this.m_rcImage.Fill = new ImageBrush(BelleLioErrorExportMessageBox.s_oErrorIcon);

            this.CenterOwner();
        }

        public MessageBoxResult MessageBoxResult
        {
            get
            {
                return this.m_oDialogResult;
            }
        }

        /// <summary>
        /// Uses the application's top window as owner and an empty caption.
        /// </summary>
        public static MessageBoxResult Show(string text, string strLogFilename)
        {
            return BelleLioErrorExportMessageBox.Show(Application.Current.GetTopWindow(), text, "", strLogFilename);
        }

        public static MessageBoxResult Show(Window owner, string text, string strLogFilename)
        {
            return BelleLioErrorExportMessageBox.Show(owner, text, "", strLogFilename);
        }

        /// <param name="caption">The title text.</param>
        public static MessageBoxResult Show(string text, 
                                            string caption, 
                                            string strLogFilename)
        {
            return BelleLioErrorExportMessageBox.Show(Application.Current.GetTopWindow(), text, caption, strLogFilename);
        }

        /// <param name="caption">The title text.</param>
        public static MessageBoxResult Show(Window owner,
                                            string text,
                                            string caption,
                                            string strLogFilename)
        {
            // Re-entrancy guard: a call made while a box is open returns OK without showing its
            // own text. Such a call can come from code that runs inside the first dialog's message
            // loop.
            if (s_oMB != null)
            {
                return MessageBoxResult.OK;
            }

            s_oMB = new BelleLioErrorExportMessageBox(strLogFilename, text, caption);

            // The owner is only assigned once it is loaded, because WPF throws when the owner
            // window has never been shown.
            if(owner != null && owner.IsLoaded)
            {
                s_oMB.Owner = owner;
            }

            if (owner != null)
            {
                // A minimized owner gives no area to centre on. The box therefore goes to the
                // screen centre and is made topmost so it stays visible.
                if (owner.WindowState == WindowState.Minimized)
                {
                    s_oMB.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    s_oMB.Topmost = true;
                }
                else
                {
                    s_oMB.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                }
            }
            else
            {
                s_oMB.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            // The wait cursor is hidden while the dialog waits for the user, then shown again
            // after the dialog returns.
            if (WaitCursor.CurrentWaitCursor != null)
            {
                WaitCursor.CurrentWaitCursor.HideWaitCursor();
            }

            s_oMB.Activate();
                
            PlaySound(MessageBoxImage.Hand);
            s_oMB.ShowDialog();
            s_oMB.Activate();

            if (WaitCursor.CurrentWaitCursor != null)
            {
                WaitCursor.CurrentWaitCursor.ShowWaitCursor();
            }

            // The result is read before the static field is cleared. Clearing the field lets the
            // next Show open a new box.
            var oRet = s_oMB.MessageBoxResult;
            s_oMB = null;
        
            return oRet;
        }

        private void m_rcMovingRect_MouseLeftButtonDown(object sender, 
                                                        System.Windows.Input.MouseButtonEventArgs e)
        {
            // The custom title rectangle serves as the drag area, since the custom style has no
            // system title bar.
            this.DragMove();
        }

        private void m_buOK_Click(object sender, RoutedEventArgs e)
        {
            this.m_oDialogResult = MessageBoxResult.OK;
            // The flag must be set before Close, or Window_Closing would cancel this close as
            // well.
            this.m_bCanClose = true;
            this.Close();
        }

        /// <Summary>
        /// Handles the button click event.
        /// </Summary>
        private void m_buReportIssue_Click(object sender, RoutedEventArgs e)
        {
            // The report dialog is modal and owned by this box, so the box stays open underneath
            // and is usable again when the dialog returns.
            var rprDialog = new ReportIssueDialog() { Owner = this };

            rprDialog.ShowDialog();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            e.Cancel = !m_bCanClose;  
        }

        /// <summary>
        /// Only the four listed icon values play a sound, and any other value stays silent. Show
        /// always passes Hand.
        /// </summary>
        private static void PlaySound(MessageBoxImage icon)
        {
            switch (icon)
            {
                case MessageBoxImage.Hand:
                    System.Media.SystemSounds.Hand.Play();
                    break;
                case MessageBoxImage.Question:
                    System.Media.SystemSounds.Question.Play();
                    break;
                case MessageBoxImage.Exclamation:
                    System.Media.SystemSounds.Exclamation.Play();
                    break;
                case MessageBoxImage.Asterisk:
                    System.Media.SystemSounds.Asterisk.Play();
                    break;
            }
        }
    }
}
