/*
 * Shows a modal message box with main text, collapsible details text, a caption, one to three
 * buttons and a system icon, and returns the MessageBoxResult that was chosen. The public Show
 * overloads fill in defaults and lead to Show(owner, text, details, caption, buttons, icon). That
 * method builds the window, picks where it opens, hides the current wait cursor, plays a sound and
 * runs ShowDialog. The fault overloads build the texts from fault objects and let ShowInternal
 * turn a numeric severity into an icon and caption. The constructor maps each button to a result,
 * the click handlers store that result, and Window_Closing fills it in when the window closes
 * another way.
 */
using System;
using Talsara.Services.Extensions;
using LiftServicesShared.ExceptionData;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.ServiceModel;
using System.Text;

using log4net;

namespace SharedElements
{
	/// <summary>
	/// Interaction logic for LiftDetailsMessageBox.xaml.
	/// </summary>
    public partial class LiftDetailsMessageBox : LiftWindow
	{
        /// <summary>
        /// Icons are converted from the system GDI icons once, when the type is initialized, and
        /// every instance shares them.
        /// </summary>
        private static readonly System.Windows.Media.Imaging.BitmapSource s_oErrorIcon = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Error.Handle, System.Windows.Int32Rect.Empty, null);

        private static readonly System.Windows.Media.Imaging.BitmapSource s_oInformationIcon = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Information.Handle, System.Windows.Int32Rect.Empty, null);

        private static readonly System.Windows.Media.Imaging.BitmapSource s_oQuestionIcon = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Question.Handle, System.Windows.Int32Rect.Empty, null);

        private static readonly System.Windows.Media.Imaging.BitmapSource s_oWarningIcon = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(System.Drawing.SystemIcons.Warning.Handle, System.Windows.Int32Rect.Empty, null);

        /// <summary>
        /// The constructor fills the per-button results. m_oDialogResult starts as
        /// MessageBoxResult.None, and Window_Closing uses that value to tell whether a button was
        /// clicked.
        /// </summary>
        private MessageBoxResult m_oResultButton1, m_oResultButton2, m_oResultButton3, m_oDialogResult;

        /// <summary>
        /// Freezing makes the shared bitmaps immutable, which WPF requires before a Freezable can
        /// be used on threads other than the one that created it.
        /// </summary>
        public static void Init()
        {


            s_oErrorIcon.Freeze();
            s_oInformationIcon.Freeze();
            s_oQuestionIcon.Freeze();
            s_oWarningIcon.Freeze();

        }

        /// <summary>
        /// In the Windows border style, the custom title, drag area, background and separator are
        /// collapsed, and the box uses standard window chrome with brushes looked up from
        /// resources. This path reads Application.Current.MainWindow.Icon, so it needs a main
        /// window to exist.
        /// </summary>
        private LiftDetailsMessageBox()
        {
            
            this.InitializeComponent();
            if (WindowBorderStyle == WindowBorderStyle.Windows)
            {
                this.Icon = Application.Current.MainWindow.Icon;
                this.m_laTitle.Visibility = Visibility.Collapsed;
                this.m_rcMovingRect.Visibility = Visibility.Collapsed;
                this.m_oLiftBackground.Visibility = Visibility.Collapsed;
                this.m_oSeparator.Visibility = Visibility.Collapsed;
                this.m_oDistanceRect.Margin = new Thickness(0);
                this.m_laText.FontSize = 12;
                // The text falls back to black when the resource is missing or is not a
                // SolidColorBrush.
                SolidColorBrush oForeground = this.TryFindResource("SettingTextForeground") as SolidColorBrush;
                if (oForeground != null)
                    this.m_laText.Foreground = oForeground;
                else
                    this.m_laText.Foreground = Brushes.Black;
                this.m_oBorder.BorderBrush = this.TryFindResource("SettingTextBoxBorder") as SolidColorBrush;
                // WPF refuses a WindowStyle other than None while AllowsTransparency is true, so
                // transparency is switched off before the style is changed.
                this.AllowsTransparency = false;
                this.WindowStyle = WindowStyle.SingleBorderWindow;
                this.m_oDistanceRect.Background = this.TryFindResource("GradientWindowBrush") as LinearGradientBrush;

            }
        }

        /// <summary>
        /// Sets the texts, then configures buttons and icon. Buttons that are not mapped keep
        /// MessageBoxResult.None as their result.
        /// </summary>
        private LiftDetailsMessageBox(string text, string strDetails, string caption, MessageBoxButton buttons,
            MessageBoxImage icon)
            : this()
        {



            this.Title = caption;
            this.m_laText.Text = text;
            this.m_laTitle.Text = caption;
            this.m_tbDetails.Text = strDetails;

            ImageSource oIcon = null;

            // In each case only one button is IsCancel and one is IsDefault, at most.
            // Window_Closing relies on these flags when it picks a fallback result.
            switch (buttons)
            {
                case MessageBoxButton.OK:
                    this.m_buButton1.Content = SharedElements.Properties.Resources.ButtonOK;
                    this.m_oResultButton1 = MessageBoxResult.OK;
                    this.m_buButton1.IsDefault = true;
                    this.m_buButton2.Visibility = Visibility.Collapsed;
                    this.m_buButton3.Visibility = Visibility.Collapsed;
                    break;

                case MessageBoxButton.OKCancel:
                    this.m_buButton1.Content = SharedElements.Properties.Resources.ButtonOK;
                    this.m_buButton1.IsDefault = true;
                    this.m_buButton2.Content = SharedElements.Properties.Resources.ButtonCancel;
                    this.m_buButton2.IsCancel = true;
                    this.m_oResultButton1 = MessageBoxResult.OK;
                    this.m_oResultButton2 = MessageBoxResult.Cancel;
                    this.m_buButton3.Visibility = Visibility.Collapsed;
                    break;

                case MessageBoxButton.YesNo:
                    this.m_buButton1.Content = SharedElements.Properties.Resources.ButtonYes;
                    this.m_buButton1.IsDefault = true;
                    this.m_buButton2.Content = SharedElements.Properties.Resources.ButtonNo;
                    this.m_buButton2.IsCancel = true;
                    this.m_oResultButton1 = MessageBoxResult.Yes;
                    this.m_oResultButton2 = MessageBoxResult.No;
                    this.m_buButton3.Visibility = Visibility.Collapsed;
                    break;

                // The No button has neither flag here, so it is never used as a fallback on close.
                case MessageBoxButton.YesNoCancel:
                    this.m_buButton1.Content = SharedElements.Properties.Resources.ButtonYes;
                    this.m_buButton1.IsDefault = true;
                    this.m_buButton2.Content = SharedElements.Properties.Resources.ButtonNo;
                    this.m_buButton3.Content = SharedElements.Properties.Resources.ButtonCancel;
                    this.m_buButton3.IsCancel = true;
                    this.m_oResultButton1 = MessageBoxResult.Yes;
                    this.m_oResultButton2 = MessageBoxResult.No;
                    this.m_oResultButton3 = MessageBoxResult.Cancel;
                    break;
            }

            // Asterisk and Information share one enum value, as do Error/Hand/Stop and
            // Warning/Exclamation, so these cases cover the standard images. None, or any other
            // value, leaves the icon null.
            switch (icon)
            {
                case MessageBoxImage.Asterisk:
                    oIcon = s_oInformationIcon;
                    break;

                case MessageBoxImage.Error:
                    oIcon = s_oErrorIcon;
                    break;

                case MessageBoxImage.None:
                    oIcon = null;
                    break;

                case MessageBoxImage.Question:
                    oIcon = s_oQuestionIcon;
                    break;

                case MessageBoxImage.Warning:
                    oIcon = s_oWarningIcon;
                    break;
            }
            this.m_rcImage.Fill = new ImageBrush(oIcon);

            this.CenterOwner();
        }

        /// <summary>
        /// Converts a GDI icon to a WPF bitmap in the same way as the static icon fields.
        /// </summary>
        private static System.Windows.Media.Imaging.BitmapSource loadBitmap(System.Drawing.Icon icon)
        {
            return System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(
              icon.Handle,
              System.Windows.Int32Rect.Empty,
              null);
        }

        /// <summary>
        /// Valid after ShowDialog returns. It stays None only if no button was clicked and
        /// Window_Closing found no cancel or default button.
        /// </summary>
        public MessageBoxResult MessageBoxResult { get { return this.m_oDialogResult; } }

        /// <summary>
        /// Overloads without an owner use the application's main window. Missing caption, buttons
        /// or icon default to empty, OK and None.
        /// </summary>
        public static MessageBoxResult Show(string text, string details)
        {
            return Show(Application.Current.MainWindow, text, details, String.Empty, MessageBoxButton.OK,
                MessageBoxImage.None);
        }

        public static MessageBoxResult Show(Window owner, string text, string details)
        {
            return Show(owner, text, details, String.Empty, MessageBoxButton.OK, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(string text, string details, string caption)
        {
            return Show(Application.Current.MainWindow, text, details, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(Window owner, string text, string details, string caption)
        {
            return Show(owner, text, details, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(string text, string details, string caption, MessageBoxButton buttons)
        {
            return Show(Application.Current.MainWindow, text, details, caption, buttons, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(Window owner, string text, string details, string caption, MessageBoxButton buttons)
        {
            return Show(owner, text, details, caption, buttons, MessageBoxImage.None);
        }

        /// <summary>
        /// With no WPF Application, this falls back to the standard MessageBox, which cannot show
        /// the details text.
        /// </summary>
        public static MessageBoxResult Show(string text, string details, string caption, MessageBoxButton buttons, MessageBoxImage icon)
        {
            if (Application.Current != null)
            {
                Window oWindow = Application.Current.GetTopWindow();
                return Show(oWindow, text, details, caption, buttons, icon);
            }
            else
                return MessageBox.Show(text, caption, buttons, icon);
        }

        /// <summary>
        /// Blocks until the user closes the box, then returns the result recorded by the button
        /// handlers or by Window_Closing.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string text, string details, string caption, MessageBoxButton buttons,
            MessageBoxImage icon)
        {
            
            LiftDetailsMessageBox oMessageBox = new LiftDetailsMessageBox(text, details, caption, buttons, icon);

            // WPF rejects an Owner that has not been shown yet, so the owner is only assigned once
            // it is loaded. A null or unloaded owner still affects where the box opens.
            if (owner != null && owner.IsLoaded)
                oMessageBox.Owner = owner;

            if (owner != null)
            {
                // A minimized owner would hide a box centered on it, so the box opens centered on
                // the screen and stays topmost.
                if (owner.WindowState == WindowState.Minimized)
                {
                    oMessageBox.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    oMessageBox.Topmost = true;
                }
                else
                    oMessageBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
                oMessageBox.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            // The wait cursor is hidden while the modal box waits for input, and shown again after
            // ShowDialog returns.
            if (WaitCursor.CurrentWaitCursor != null)
            {
                WaitCursor.CurrentWaitCursor.HideWaitCursor();
            }

            oMessageBox.Activate();

            PlaySound(icon);
            oMessageBox.ShowDialog();

            oMessageBox.Activate();

            // The result is read after the dialog has closed, once the click handler or
            // Window_Closing has set it.
            MessageBoxResult eResult = oMessageBox.MessageBoxResult;

            oMessageBox = null;

            if (WaitCursor.CurrentWaitCursor != null)
            {
                WaitCursor.CurrentWaitCursor.ShowWaitCursor();
            }

            return eResult;

        }

        /// <summary>
        /// Builds the details with one line per ErrorList entry. A one-element array becomes its
        /// own line, and a longer one becomes the first element, a colon, then the rest separated
        /// by spaces. For example, {"Order","12","14"} gives "Order: 12 14". Empty arrays add
        /// nothing. The display goes through ShowInternal, so the owning window comes from the
        /// application's top window and not from the owner argument.
        /// </summary>
        public static MessageBoxResult Show(Window owner, CommonDeleteFault oCommonDeleteFault)
        {
            
            MessageBoxButton eButtons = MessageBoxButton.OK;


            StringBuilder oBuilder = new StringBuilder();

            foreach (string[] oString in oCommonDeleteFault.ErrorList)
            {
                if (oString.Length == 1)
                    oBuilder.AppendLine(oString[0]);
                else if (oString.Length > 1)
                {
                    oBuilder.Append(oString[0]);
                    oBuilder.Append(":");

                    for (int i = 1; i < oString.Length; i++)
                    {
                        oBuilder.Append(" ");
                        oBuilder.Append(oString[i]);
                    }
                    oBuilder.AppendLine();
                }

            }


            return ShowInternal(oCommonDeleteFault.Msg, oBuilder.ToString(), eButtons, oCommonDeleteFault.Severity);
        }


        /// <summary>
        /// The fault message plus a line break becomes the main text, and AdditionalMessage becomes
        /// the details. The owner is chosen as in the CommonDeleteFault overload.
        /// </summary>
        public static MessageBoxResult Show(Window owner, ExpectedFault oFault)
        {
            
            MessageBoxButton eButtons = MessageBoxButton.OK;

            StringBuilder oBuilder = new StringBuilder();
            oBuilder.AppendLine(oFault.Msg);
                    

            return ShowInternal(oBuilder.ToString(), oFault.AdditionalMessage, eButtons, oFault.Severity);
        }


        public static MessageBoxResult Show(Window owner, FaultData oFault)
        {
           
            MessageBoxButton eButtons = MessageBoxButton.OK;

            StringBuilder oBuilder = new StringBuilder();
            oBuilder.AppendLine(oFault.Msg);
            

            return ShowInternal(oBuilder.ToString(), oFault.AdditionalMessage, eButtons, oFault.Severity);
        }

        /// <summary>
        /// Maps severity as follows: 0 gives Asterisk with "Hinweis!", 1 gives Error with
        /// "Fehler!", 2 gives Warning with "Fehler!". Any other value keeps the Error icon with an
        /// empty caption.
        /// </summary>
        private static MessageBoxResult ShowInternal(string strMsg, string strDetails, MessageBoxButton oButton, int iSeverity)
        {
            string strCaption = string.Empty;

            MessageBoxImage eIcon = MessageBoxImage.Error;

            switch (iSeverity)
            {
                case 0:
                    eIcon = MessageBoxImage.Asterisk;
                    strCaption = "Hinweis!";
                    break;
                case 1:
                    eIcon = MessageBoxImage.Error;
                    strCaption = "Fehler!";
                    break;
                case 2:
                    eIcon = MessageBoxImage.Warning;
                    strCaption = "Fehler!";
                    break;
            }

            return Show(strMsg, strDetails, strCaption, oButton, eIcon);
        }

        /// <summary>
        /// The custom title area serves as the drag handle, because the borderless style has no
        /// system title bar.
        /// </summary>
        private void m_rcMovingRect_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// Each button stores the result the constructor mapped to it, then closes the window.
        /// Window_Closing sees a value other than None and keeps it.
        /// </summary>
        private void m_buButton1_Click(object sender, RoutedEventArgs e)
        {
            this.m_oDialogResult = this.m_oResultButton1;
            this.Close();
        }

        private void m_buButton2_Click(object sender, RoutedEventArgs e)
        {
            this.m_oDialogResult = this.m_oResultButton2;
            this.Close();
        }

        private void m_buButton3_Click(object sender, RoutedEventArgs e)
        {
            this.m_oDialogResult = this.m_oResultButton3;
            this.Close();
        }

        /// <summary>
        /// Runs on every close. When no button set a result (for example the title-bar close or
        /// Alt+F4), the cancel button's result is used first and the default button's second. So
        /// YesNo closed this way returns No, and OK-only returns OK.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.m_oDialogResult == MessageBoxResult.None)
            {
                if (this.m_buButton1.IsCancel)
                    this.m_oDialogResult = this.m_oResultButton1;
                else if (this.m_buButton2.IsCancel)
                    this.m_oDialogResult = this.m_oResultButton2;
                else if (this.m_buButton3.IsCancel)
                    this.m_oDialogResult = this.m_oResultButton3;
                else if (this.m_buButton1.IsDefault)
                    this.m_oDialogResult = this.m_oResultButton1;
                else if (this.m_buButton2.IsDefault)
                    this.m_oDialogResult = this.m_oResultButton2;
                else if (this.m_buButton3.IsDefault)
                    this.m_oDialogResult = this.m_oResultButton3;
            }
        }

        /// <summary>
        /// Information also covers Asterisk, Error covers Hand and Stop, and Warning covers
        /// Exclamation, since they share enum values. None plays no sound.
        /// </summary>
        private static void PlaySound(MessageBoxImage icon)
        {
            switch (icon)
            {
                case MessageBoxImage.Information:
                    System.Media.SystemSounds.Asterisk.Play();
                    break;
                case MessageBoxImage.Error:
                    System.Media.SystemSounds.Hand.Play();
                    break;
                case MessageBoxImage.Question:
                    System.Media.SystemSounds.Question.Play();
                    break;
                case MessageBoxImage.Warning:
                    System.Media.SystemSounds.Exclamation.Play();
                    break;
            }
        }

        /// <summary>
        /// Toggles the details between Visible and Collapsed. A details box set to Hidden is left
        /// unchanged.
        /// </summary>
        private void m_buDetails_Click(object sender, RoutedEventArgs e)
        {
            if (this.m_tbDetails.Visibility == Visibility.Visible)
            {
                this.m_tbDetails.Visibility = Visibility.Collapsed;
            }
            else if (this.m_tbDetails.Visibility == Visibility.Collapsed)
            {
                this.m_tbDetails.Visibility = Visibility.Visible;                
            }
        }
    }
}
