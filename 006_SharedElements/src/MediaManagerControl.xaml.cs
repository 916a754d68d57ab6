namespace SharedElements
{
    using System;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for MediaManagerControl.xaml
    /// </summary>
    public partial class MediaManagerControl : UserControl
    {
        #region Property dependecies
        /// <summary>
        /// GetCurrentMethod().DeclaringType evaluates to MediaManagerControl here, because these
        /// initializers run in the static constructor of this class.
        /// </summary>
        public static readonly DependencyProperty IsPlayProperty = DependencyProperty.Register("IsPlay", typeof(bool), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(false));
        public static readonly DependencyProperty IsPreviousEnabledProperty = DependencyProperty.Register("IsPreviousEnabled", typeof(bool), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(false));
        public static readonly DependencyProperty IsNextEnabledProperty = DependencyProperty.Register("IsNextEnabled", typeof(bool), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(false));
        public static readonly DependencyProperty IsPlayPauseEnabledProperty = DependencyProperty.Register("IsPlayPauseEnabled", typeof(bool), System.Reflection.MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(false));

        /// <summary>
        /// Each button only raises its event; the control does not change IsPlay or any enabled
        /// flag by itself, so listeners must update them.
        /// </summary>
        public event EventHandler PreviousPressed;
        public event EventHandler NextPressed;
        public event EventHandler PlayPressed;
        public event EventHandler PausePressed;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaManagerControl"/> class.
        /// </summary>
        public MediaManagerControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsPlay.
        /// </summary>
        public bool IsPlay
        {
            get { return (bool)this.GetValue(IsPlayProperty); }
            set { this.SetValue(IsPlayProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsPreviousEnabled.
        /// </summary>
        public bool IsPreviousEnabled
        {
            get { return (bool)this.GetValue(MediaManagerControl.IsPreviousEnabledProperty); }
            set { this.SetValue(MediaManagerControl.IsPreviousEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsNextEnabled.
        /// </summary>
        public bool IsNextEnabled
        {
            get { return (bool)this.GetValue(MediaManagerControl.IsNextEnabledProperty); }
            set { this.SetValue(MediaManagerControl.IsNextEnabledProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsPlayPauseEnabled.
        /// </summary>
        public bool IsPlayPauseEnabled
        {
            get { return (bool)this.GetValue(MediaManagerControl.IsPlayPauseEnabledProperty); }
            set { this.SetValue(MediaManagerControl.IsPlayPauseEnabledProperty, value); }
        }

        /// <summary>
        /// Previous event
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">RoutedEventArgs e</param>
        private void m_buPrevious_Click(object sender, RoutedEventArgs e)
        {
            // Handlers are read from the field without a local copy, so add and remove them only
            // on the UI thread.
            if (this.PreviousPressed != null)
            {
                this.PreviousPressed(this, new EventArgs());
            }
        }

        /// <summary>
        /// Next event
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">RoutedEventArgs e</param>
        private void m_buNext_Click(object sender, RoutedEventArgs e)
        {
            if (this.NextPressed != null)
            {
                this.NextPressed(this, new EventArgs());
            }
        }

        /// <summary>
        /// Play event
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">RoutedEventArgs e</param>
        private void m_buPlay_Click(object sender, RoutedEventArgs e)
        {
            if (this.PlayPressed != null)
            {
                this.PlayPressed(this, new EventArgs());
            }
        }

        /// <summary>
        /// Pause event
        /// </summary>
        /// <param name="sender">object sender</param>
        /// <param name="e">RoutedEventArgs e</param>
        private void m_buPause_Click(object sender, RoutedEventArgs e)
        {
            if (this.PausePressed != null)
            {
                this.PausePressed(this, new EventArgs());
            }
        }
    }
}
