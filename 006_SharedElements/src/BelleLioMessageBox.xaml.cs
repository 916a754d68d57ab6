/*
 * Provides a WPF dialog used in place of the system MessageBox. Every static Show overload ends in
 * the five-argument owner overload. That overload builds an instance, places it relative to the
 * owner, hides the current wait cursor, plays a system sound and shows the dialog modally. It then
 * reads the stored result and shows the wait cursor again. Inside the instance, the constructor
 * assigns each visible button its MessageBoxResult; the click handlers and Window_Closing copy one
 * of those results into m_oDialogResult. The fault overloads format a message and use ShowInternal
 * to turn an integer severity into an icon and caption.
 */
namespace SharedElements
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Media;
    using System.Text;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    using SharedElements.Properties;

    using Talsara.Services.Extensions;

    using LiftServicesShared.ExceptionData;

    /// <summary>
    /// Eigene MessageBox
    /// </summary>
    public partial class BelleLioMessageBox : LiftWindow, IComponentConnector
    {
        /// <summary>
        /// These bitmaps are converted once from the system icons and shared by every instance.
        /// Init freezes them, which makes them read-only and usable from any thread.
        /// </summary>
        private static readonly BitmapSource s_oErrorIcon = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Error.Handle, Int32Rect.Empty, null);
        private static readonly BitmapSource s_oInformationIcon = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Information.Handle, Int32Rect.Empty, null);
        private static readonly BitmapSource s_oQuestionIcon = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Question.Handle, Int32Rect.Empty, null);
        private static readonly BitmapSource s_oWarningIcon = Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Warning.Handle, Int32Rect.Empty, null);

        /// <summary>
        /// Holds the result each of the three buttons reports, set by the constructor for the
        /// chosen button set. A button that is not used keeps the default value,
        /// MessageBoxResult.None.
        /// </summary>
        private MessageBoxResult m_oResultButton1;
        private MessageBoxResult m_oResultButton2;
        private MessageBoxResult m_oResultButton3;

        /// <summary>
        /// The result handed back by Show after the dialog closes. It stays None until a button
        /// click or Window_Closing sets it.
        /// </summary>
        private MessageBoxResult m_oDialogResult;

        /// <summary>
        /// Call this once before dialogs can be shown on other threads; freezing cannot be undone.
        /// </summary>
        public static void Init()
        {
            s_oErrorIcon.Freeze();
            s_oInformationIcon.Freeze();
            s_oQuestionIcon.Freeze();
            s_oWarningIcon.Freeze();
        }

        /// <summary>
        /// Loads the XAML controls. When the global border style is Windows, it also hides the
        /// custom title, move area, background and separator and switches to standard window
        /// chrome.
        /// </summary>
        private BelleLioMessageBox()
        {
            // Fest stehender Code, der alle Controls initialisiert
            InitializeComponent();

            if (LiftWindow.WindowBorderStyle == WindowBorderStyle.Windows)
            {
                // Standardicon verwenden
                this.Icon = Application.Current.MainWindow.Icon;

                // Grafisches Aussehen an Windows anpassen
                this.m_laTitle.Visibility = Visibility.Collapsed;
                this.m_rcMovingRect.Visibility = Visibility.Collapsed;
                this.m_oLiftBackground.Visibility = Visibility.Collapsed;
                this.m_oSeparator.Visibility = Visibility.Collapsed;

                this.m_oDistanceRect.Margin = new Thickness(0);
                this.m_oDistanceRect.ColumnDefinitions[1].Width = new GridLength(1, GridUnitType.Star);

                // In Windows style, a fixed font size and the setting text colour are used; the
                // colour falls back to black when the resource is not found.
                this.m_laText.FontSize = 12;
                var oBrush = this.TryFindResource("SettingTextForeground") as SolidColorBrush;
                if (oBrush != null)
                {
                    this.m_laText.Foreground = oBrush;
                }
                else
                {
                    this.m_laText.Foreground = System.Windows.Media.Brushes.Black;
                }

                this.m_oBorder.BorderBrush = this.TryFindResource("SettingTextBoxBorder") as SolidColorBrush;

                // AllowsTransparency must be false before WindowStyle is set to anything other
                // than None, or WPF throws; that is why this assignment comes first.
                this.AllowsTransparency = false;
                this.WindowStyle = WindowStyle.SingleBorderWindow;
                this.m_oDistanceRect.Background = this.TryFindResource("GradientWindowBrush") as LinearGradientBrush;
            }

            // Design der Buttons anpassen
            var oStyle = this.TryFindResource("MainControlButton") as Style;
            // The button style is applied in both border styles, and only if the resource exists.
            if (oStyle != null)
            {
                this.m_buButton1.Style = this.m_buButton2.Style = this.m_buButton3.Style = oStyle;
            }
        }

        /// <summary>
        /// Fills caption and text, then configures the buttons. Button 1 is always the default
        /// (Enter) button; the last visible button that means cancel or no is the IsCancel (Escape)
        /// button.
        /// </summary>
        private BelleLioMessageBox(string text, string caption, MessageBoxButton buttons, MessageBoxImage icon)
            : this()
        {
            this.Title = caption;
            this.m_laText.Text = text;
            this.m_laTitle.Text = caption;

            // Texte vergeben
            switch (buttons)
            {
                // OK: only button 1 is visible, so Window_Closing falls back to its IsDefault flag
                // and reports OK.
                case MessageBoxButton.OK:
                    this.m_buButton1.Content = Properties.Resources.ButtonOK;
                    this.m_oResultButton1 = MessageBoxResult.OK;
                    this.m_buButton1.IsDefault = true;

                    this.m_buButton2.Visibility = Visibility.Collapsed;
                    this.m_buButton3.Visibility = Visibility.Collapsed;
                    break;

                // OKCancel: button 2 is the cancel button, so Escape reports Cancel.
                case MessageBoxButton.OKCancel:
                    this.m_buButton1.Content = Properties.Resources.ButtonOK;
                    this.m_buButton1.IsDefault = true;

                    this.m_buButton2.Content = Properties.Resources.ButtonCancel;
                    this.m_buButton2.IsCancel = true;

                    this.m_oResultButton1 = MessageBoxResult.OK;
                    this.m_oResultButton2 = MessageBoxResult.Cancel;

                    this.m_buButton3.Visibility = Visibility.Collapsed;
                    break;

                // YesNo: No doubles as the cancel button, so Escape reports No.
                case MessageBoxButton.YesNo:
                    this.m_buButton1.Content = Properties.Resources.ButtonYes;
                    this.m_buButton1.IsDefault = true;

                    this.m_buButton2.Content = Properties.Resources.ButtonNo;
                    this.m_buButton2.IsCancel = true;

                    this.m_oResultButton1 = MessageBoxResult.Yes;
                    this.m_oResultButton2 = MessageBoxResult.No;

                    this.m_buButton3.Visibility = Visibility.Collapsed;
                    break;

                // YesNoCancel: all three buttons are visible. No is neither default nor cancel,
                // and Cancel takes the IsCancel flag.
                case MessageBoxButton.YesNoCancel:
                    this.m_buButton1.Content = Properties.Resources.ButtonYes;
                    this.m_buButton1.IsDefault = true;

                    this.m_buButton2.Content = Properties.Resources.ButtonNo;

                    this.m_buButton3.Content = Properties.Resources.ButtonCancel;
                    this.m_buButton3.IsCancel = true;

                    this.m_oResultButton1 = MessageBoxResult.Yes;
                    this.m_oResultButton2 = MessageBoxResult.No;
                    this.m_oResultButton3 = MessageBoxResult.Cancel;
                    break;
            }

            // Icon laden
            BitmapSource oImage = null;
            // The alias members of MessageBoxImage share values with the four named here, so Stop
            // and Hand match Error, Asterisk matches Information and Exclamation matches Warning.
            // None leaves the image null.
            switch (icon)
            {
                case MessageBoxImage.Error:
                    oImage = s_oErrorIcon;
                    break;
                case MessageBoxImage.Information:
                    oImage = s_oInformationIcon;
                    break;
                case MessageBoxImage.None:
                    oImage = null;
                    break;
                case MessageBoxImage.Question:
                    oImage = s_oQuestionIcon;
                    break;
                case MessageBoxImage.Warning:
                    oImage = s_oWarningIcon;
                    break;
            }

            // With a null image, the brush draws nothing and the icon area stays empty.
            this.m_rcImage.Fill = new ImageBrush(oImage);

            this.CenterOwner();
        }

        /// <summary>
        /// Converts any system icon the same way as the static icon fields.
        /// </summary>
        private static BitmapSource loadBitmap(Icon icon)
        {
            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, null);
        }

        /// <summary>
        /// Read by Show after ShowDialog returns.
        /// </summary>
        public MessageBoxResult MessageBoxResult
        {
            get
            {
                return this.m_oDialogResult;
            }
        }

        #region static methods

        /// <summary>
        /// Overloads without an owner use the application's top window; the ones without a caption
        /// pass an empty caption. All of them use MessageBoxImage.None.
        /// </summary>
        public static MessageBoxResult Show(string text)
        {
            return Show(Application.Current.GetTopWindow(), text, string.Empty, MessageBoxButton.OK, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(Window owner, string text)
        {
            return Show(owner, text, string.Empty, MessageBoxButton.OK, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(string text, string caption)
        {
            return Show(Application.Current.GetTopWindow(), text, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(Window owner, string text, string caption)
        {
            return Show(owner, text, caption, MessageBoxButton.OK, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(string text, string caption, MessageBoxButton buttons)
        {
            return Show(Application.Current.GetTopWindow(), text, caption, buttons, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton buttons)
        {
            return Show(owner, text, caption, buttons, MessageBoxImage.None);
        }

        /// <summary>
        /// Checks Application.Current first, so it can also be called when no WPF application
        /// exists; the dialog is then centered on the screen.
        /// </summary>
        public static MessageBoxResult Show(string text, string caption, MessageBoxButton buttons, MessageBoxImage icon)
        {
            if (Application.Current != null)
            {
                return Show(Application.Current.GetTopWindow(), text, caption, buttons, icon);
            }

            return Show(null, text, caption, buttons, icon);
        }

        public static MessageBoxResult Show(Window owner, string text, string caption, MessageBoxButton buttons, MessageBoxImage icon)
        {
            BelleLioMessageBox oMessageBox = new BelleLioMessageBox(text, caption, buttons, icon);

            // Owner is only assigned to a window that is already loaded, because WPF rejects an
            // owner that has not been shown yet.
            if (owner != null && owner.IsLoaded)
            {
                oMessageBox.Owner = owner;
            }

            if (owner != null)
            {
                // When the owner is minimized, centering on it would put the box behind it. The
                // box is centered on the screen and kept topmost instead.
                if (owner.WindowState == WindowState.Minimized)
                {
                    // dann wird die Messagebox sonst dahinter positioniert
                    oMessageBox.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    oMessageBox.Topmost = true;
                }
                else
                {
                    oMessageBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                }
            }
            else
            {
                oMessageBox.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            // Warte auf Complete PreLoaded ausblenden
            if (WaitCursor.CurrentWaitCursor != null)
            {
                WaitCursor.CurrentWaitCursor.HideWaitCursor();
            }

            oMessageBox.Activate(); // explizit Fokus holen

            PlaySound(icon);

            // Blocks until one of the close paths has set m_oDialogResult.
            oMessageBox.ShowDialog();

            // Activated again after closing so the z-order of the windows stays correct.
            oMessageBox.Activate(); // explizit Fokus holen (sonst tritt bei Schließen ein Z-Order Fehler auf

            MessageBoxResult result = oMessageBox.MessageBoxResult;

            oMessageBox = null;

            // Warte auf Complete PreLoaded einblenden
            if (WaitCursor.CurrentWaitCursor != null)
            {
                WaitCursor.CurrentWaitCursor.ShowWaitCursor();
            }

            return result;
        }

        /// <summary>
        /// Builds the text as the fault message, a blank line, then one line per ErrorList entry. A
        /// one-element entry is written as is, and empty entries are skipped. A longer entry joins
        /// its first element with a colon and the rest with spaces; for example {"Table","A","B"}
        /// becomes "Table: A B". The owner argument is not passed on.
        /// </summary>
        public static MessageBoxResult Show(Window owner, CommonDeleteFault oCommonDeleteFault)
        {
            MessageBoxButton eButton = MessageBoxButton.OK;
            StringBuilder oSB = new StringBuilder();
            oSB.AppendLine(oCommonDeleteFault.Msg);
            oSB.AppendLine();
            foreach (var aktError in oCommonDeleteFault.ErrorList)
            {
                if (aktError.Length == 1)
                {
                    oSB.AppendLine(aktError[0]);
                }
                else if (aktError.Length > 1)
                {
                    oSB.Append(aktError[0]);
                    oSB.Append(":");
                    for (int i = 1; i < aktError.Length; i++)
                    {
                        oSB.Append(" ");
                        oSB.Append(aktError[i]);
                    }

                    oSB.AppendLine();
                }
            }

            return ShowInternal(oSB.ToString(), eButton, oCommonDeleteFault.Severity);
        }

        /// <summary>
        /// Shows only the fault message, with an OK button; the severity picks the icon.
        /// </summary>
        public static MessageBoxResult Show(Window owner, ExpectedFault oFault)
        {
            MessageBoxButton eButton = MessageBoxButton.OK;
            StringBuilder oSB = new StringBuilder();
            oSB.AppendLine(oFault.Msg);

            return ShowInternal(oSB.ToString(), eButton, oFault.Severity);
        }

        /// <summary>
        /// Appends the additional message after a blank line, but only when it is not null or
        /// empty.
        /// </summary>
        public static MessageBoxResult Show(Window owner, FaultData oFault)
        {
            MessageBoxButton eButton = MessageBoxButton.OK;
            StringBuilder oSB = new StringBuilder();
            oSB.AppendLine(oFault.Msg);

            if (!string.IsNullOrEmpty(oFault.AdditionalMessage))
            {
                oSB.AppendLine();
                oSB.AppendLine(oFault.AdditionalMessage);
            }

            return ShowInternal(oSB.ToString(), eButton, oFault.Severity);
        }

        /// <summary>
        /// Maps the severity to an icon and caption: 0 gives Information with "Hinweis!", 1 gives
        /// Error with "Fehler!", and 2 gives Warning with "Fehler!". Any other value, such as 5,
        /// keeps the Error icon with an empty caption.
        /// </summary>
        private static MessageBoxResult ShowInternal(string strMsg, MessageBoxButton oButton, int iSeverity)
        {
            string strTitle = string.Empty;
            MessageBoxImage eImage = MessageBoxImage.Error;
            switch (iSeverity)
            {
                case 0:
                    eImage = MessageBoxImage.Information;
                    strTitle = "Hinweis!";
                    break;
                case 1:
                    eImage = MessageBoxImage.Error;
                    strTitle = "Fehler!";
                    break;
                case 2:
                    eImage = MessageBoxImage.Warning;
                    strTitle = "Fehler!";
                    break;
            }

            // Uses the four-argument overload, so the owner is the application's top window, or
            // none if there is no application.
            return Show(strMsg, strTitle, oButton, eImage);
        }
        #endregion static methods

        #region message event handlers
        /// <summary>
        /// Lets the user drag the window by the custom title area.
        /// </summary>
        private void m_rcMovingRect_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        /// <summary>
        /// Each button click stores the result assigned to that button and closes the window, which
        /// then runs Window_Closing with a result already set.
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
        /// Runs on every close, and acts only when no button was clicked, for example when the
        /// window is closed from its title bar. A cancel button is preferred over a default button.
        /// So YesNo reports No, YesNoCancel reports Cancel, and OK, which has no cancel button,
        /// reports OK through IsDefault.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (this.m_oDialogResult == MessageBoxResult.None)
            {
                if (this.m_buButton1.IsCancel)
                {
                    this.m_oDialogResult = this.m_oResultButton1;
                    return;
                }

                if (this.m_buButton2.IsCancel)
                {
                    this.m_oDialogResult = this.m_oResultButton2;
                    return;
                }

                if (this.m_buButton3.IsCancel)
                {
                    this.m_oDialogResult = this.m_oResultButton3;
                    return;
                }

                if (this.m_buButton1.IsDefault)
                {
                    this.m_oDialogResult = this.m_oResultButton1;
                    return;
                }

                if (this.m_buButton2.IsDefault)
                {
                    this.m_oDialogResult = this.m_oResultButton2;
                    return;
                }

                if (this.m_buButton3.IsDefault)
                {
                    this.m_oDialogResult = this.m_oResultButton3;
                    return;
                }
            }
        }
        #endregion message event handlers

        /// <summary>
        /// Sound bei Anzeige der Message
        /// </summary>
        /// <param name="icon">
        /// Icon der Message
        /// </param>
        private static void PlaySound(MessageBoxImage icon)
        {
            // No sound is played for None.
            switch (icon)
            {
                case MessageBoxImage.Information:
                    SystemSounds.Asterisk.Play();
                    break;
                case MessageBoxImage.Error:
                    SystemSounds.Hand.Play();
                    break;
                case MessageBoxImage.Question:
                    SystemSounds.Question.Play();
                    break;
                case MessageBoxImage.Warning:
                    SystemSounds.Exclamation.Play();
                    break;
            }
        }
    }
}
