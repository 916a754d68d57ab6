/*
 * A WPF user control that wraps a WPFMediaKit player and adds play/pause buttons, a position
 * slider and current/total time text. Setting MediaUri, directly or through OpenMediaFile, stops
 * and unhooks any previous player, builds a new MediaPlayerElement, wires its failed, opened,
 * ended and position events, and resets the display. MediaOpened then sizes the slider from the
 * duration and enables the controls. Position events update the slider and time text on the UI
 * thread. Play, Pause and Stop keep the buttons, IsPlaying and the MediaPlaying/MediaStopping
 * events in step.
 */
namespace SharedElements
{
    using System;
    using WPFMediaKit.DirectShow.Controls;
    using System.Windows;
    using System.Windows.Controls;
    using log4net;
    using System.Reflection;
    using System.Windows.Input;
    using WPFMediaKit.DirectShow.MediaPlayers;
    using MediaState = WPFMediaKit.DirectShow.MediaPlayers.MediaState;

    public partial class MediaTimelineControl : UserControl, IDisposable
    {
        /// <summary>
        /// The logger for this class.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// 媒体播放状态改变
        /// </summary>
        public event EventHandler MediaPlaying;

        /// <summary>
        /// 媒体停止状态
        /// </summary>
        public event EventHandler MediaStopping;

        /// <summary>
        /// 鼠标左键物理拖动
        /// </summary>
        public event MouseButtonEventHandler PossibleDragStart;

        /// <summary>
        /// Identifies the Media dependency property.
        /// </summary>
        public static readonly DependencyProperty MediaProperty =
            DependencyProperty.Register(
            "Media",
            typeof(MediaUriElement),
                MethodBase.GetCurrentMethod().DeclaringType, new UIPropertyMetadata(null));

        /// <summary>
        /// Identifies the IsLoop dependency property.
        /// </summary>
        public static readonly DependencyProperty IsLoopProperty =
            DependencyProperty.Register(
            "IsLoop",
            typeof(System.Boolean),
                MethodBase.GetCurrentMethod().DeclaringType, new FrameworkPropertyMetadata(false, new PropertyChangedCallback(IsLoopChanged)));

        /// <summary>
        /// Identifies the IsPlaying dependency property.
        /// </summary>
        public static readonly DependencyProperty IsPlayingProperty =
            DependencyProperty.Register(
            "IsPlaying",
            typeof(System.Boolean),
            MethodBase.GetCurrentMethod().DeclaringType,
            new UIPropertyMetadata(false));

        /// <summary>
        /// Identifies the MediaUri dependency property.
        /// </summary>
        public static readonly DependencyProperty MediaUriProperty =
            DependencyProperty.Register(
            "MediaUri",
            typeof(Uri),
            MethodBase.GetCurrentMethod().DeclaringType,
            new FrameworkPropertyMetadata(new PropertyChangedCallback(MediaUriChanged)));

        /// <summary>
        /// Initializes a new instance of the MediaTimelineControl class.
        /// </summary>
        public MediaTimelineControl()
        {
            // Creates the named parts from the XAML, such as m_oPlayPosition, m_buPlay, m_buPause
            // and the time text blocks, which every handler below uses.
            this.InitializeComponent();
        }

        /// <summary>
        /// The current player, null until a non-null MediaUri is set; it is replaced each time
        /// MediaUri changes, and only players created in OnMediaUriChanged get this control's
        /// handlers attached.
        /// </summary>
        public MediaUriElement Media
        {
            get
            {
                return (MediaUriElement)GetValue(MediaProperty);
            }
            set
            {
                SetValue(MediaProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets whether the media file is looped.
        /// </summary>
        public bool IsLoop
        {
            get
            {
                return (bool)GetValue(IsLoopProperty);
            }
            set
            {
                SetValue(IsLoopProperty, value);
            }
        }

        private static void IsLoopChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as MediaTimelineControl).OnIsLoopChanged((bool)e.NewValue);
        }
        /// <summary>
        /// Calls the player directly rather than Play(), so the buttons, IsPlaying and MediaPlaying
        /// are left as they were; a player that is not playing is started whether looping was
        /// turned on or off.
        /// </summary>
        private void OnIsLoopChanged(bool bIsLoop)
        {
            if (this.Media != null)
            {
                this.Media.Loop = bIsLoop;
                if (!this.Media.IsPlaying)
                {
                    Media.Play();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the media file is playing.
        /// </summary>
        public bool IsPlaying
        {
            get
            {
                return (bool)GetValue(IsPlayingProperty);
            }
            set
            {
                SetValue(IsPlayingProperty, value);
            }
        }

        public Uri MediaUri
        {
            get
            {
                return (Uri)GetValue(MediaUriProperty);
            }
            set
            {
                SetValue(MediaUriProperty, value);
            }
        }
        private static void MediaUriChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as MediaTimelineControl).OnMediaUriChanged(e.NewValue as Uri, e.OldValue as Uri);
        }

        /// <summary>
        /// 媒体路径改变
        /// </summary>
        private void OnMediaUriChanged(Uri oNewUri, Uri oOldUri)
        {
            // A null URI is ignored, so the existing player stays attached and keeps its state.
            if (oNewUri != null)
            {
                // Stopping first raises MediaStopping and resets the buttons for the old media,
                // but only if it was playing.
                Stop();
                if (!object.ReferenceEquals(Media, null))
                {
                    // Unhooking before Close keeps late events from the old player from reaching
                    // this control after it has been replaced.
                    this.Media.MediaFailed -= new System.EventHandler<MediaFailedEventArgs>(this.Media_MediaFailed);
                    this.Media.MediaOpened -= new System.Windows.RoutedEventHandler(this.Media_MediaOpened);
                    this.Media.MediaEnded -= new System.Windows.RoutedEventHandler(this.Media_MediaEnded);
                    (Media as MediaPlayerElement).MediaPositionChanged -= new EventHandler(this.Media_MediaPositionChanged);
                    this.Media.Close();
                    this.Media = null;
                }

                Media = new MediaPlayerElement();
                // BeginInit and EndInit group the setup so that the source, load behaviour and
                // handlers are all set before the element finishes initializing.
                Media.BeginInit();
                Media.Source = oNewUri;
                // Looping media starts as soon as it loads; otherwise it loads paused and waits
                // for Play.
                Media.LoadedBehavior = IsLoop ? MediaState.Play : MediaState.Pause;
                Media.MediaFailed += new EventHandler<MediaFailedEventArgs>(this.Media_MediaFailed);
                Media.MediaOpened += new RoutedEventHandler(this.Media_MediaOpened);
                Media.MediaEnded += new RoutedEventHandler(this.Media_MediaEnded);
                (Media as MediaPlayerElement).MediaPositionChanged += new EventHandler(this.Media_MediaPositionChanged);

                // The player itself always loops. When IsLoop is false, UpdateCurrentTime and
                // Media_MediaEnded stop and rewind it at the end.
                Media.Loop = true;
                Media.EndInit();
                // IsPlaying mirrors the load behaviour chosen above, so MediaPlaying is raised
                // here only for media that starts looping at once.
                IsPlaying = IsLoop;
                if (IsPlaying && this.MediaPlaying != null)
                {
                    this.MediaPlaying(this, new System.EventArgs());
                }
                // Placeholder range and text until Media_MediaOpened supplies the real duration.
                this.m_oPlayPosition.Maximum = 10;
                this.m_tbMediaTotalTime.Text = "--:--";
                this.m_tbMediaCurrentTime.Text = "--:--";

            }
        }

        /// <summary>
        /// The player can raise this away from the UI thread; UpdateCurrentTime marshals itself
        /// back to the dispatcher.
        /// </summary>
        private void Media_MediaPositionChanged(object sender, EventArgs e)
        {
            UpdateCurrentTime();
        }

        private void oMediaUriElement_MediaEnded(object sender, RoutedEventArgs e)
        {

        }

        /// <summary>
        /// Logs the failure and disables the slider and both buttons; Media_MediaOpened enables
        /// them again after a later successful open.
        /// </summary>
        private void Media_MediaFailed(object sender, MediaFailedEventArgs e)
        {
            log.Error("MediaFailed!", e.Exception);
            this.m_oPlayPosition.IsEnabled = false;
            this.m_buPlay.IsEnabled = false;
            this.m_buPause.IsEnabled = false;

        }

        /// <summary>
        /// Stop acts only while the player reports playing, and then pauses and rewinds it to zero.
        /// </summary>
        private void Media_MediaEnded(object sender, RoutedEventArgs e)
        {
            Stop();
        }

        private void Media_MediaOpened(object sender, RoutedEventArgs e)
        {
            // MediaDuration is in 100 ns ticks. For example, 754,567,890 ticks is 75.456789 s; the
            // slider maximum becomes floor(7545.6789)/100 = 75.45, and the text shows 1:15. Only
            // the Minutes and Seconds components are formatted, so hours are not shown.
            TimeSpan oTimeSpan = new TimeSpan(Media.MediaDuration);
            this.m_oPlayPosition.Maximum = Math.Floor(oTimeSpan.TotalSeconds * 100) / 100;
            this.m_tbMediaTotalTime.Text = string.Format("{0:d}:{1:d2}", oTimeSpan.Minutes, oTimeSpan.Seconds);
            this.m_oPlayPosition.IsEnabled = true;
            this.m_buPlay.IsEnabled = true;
            this.m_buPause.IsEnabled = true;

        }


        /// <summary>
        /// 控制播放当前时间
        /// </summary>
        private void m_oPlayPosition_ValueChanged(object sender, RoutedEventArgs e)
        {
            // Seeking happens only when the player is not playing, so the Value updates that
            // UpdateCurrentTime makes during playback don't become seeks. Seconds times 10,000,000
            // gives ticks: a value of 12.5 gives 125,000,000.
            if (!object.ReferenceEquals(Media, null) && !Media.IsPlaying)
            {
                TimeSpan timeSpan = new TimeSpan((long)(this.m_oPlayPosition.Value * 10000000));
                this.Media.MediaPosition = timeSpan.Ticks;
            }

        }

        /// <summary>
        /// Pressing on the slider during playback pauses it, so that dragging produces seeks
        /// through ValueChanged; the flag records that this control did the pausing.
        /// </summary>
        private void m_oPlayPosition_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!object.ReferenceEquals(Media, null) && this.Media.IsPlaying)
            {
                m_bIsMouseLeftButtonDownPaused = true;
                Pause();
            }
        }

        /// <summary>
        /// Playback resumes on release only if the press paused it; media that was already paused
        /// stays paused.
        /// </summary>
        private void m_oPlayPosition_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (m_bIsMouseLeftButtonDownPaused)
            {
                m_bIsMouseLeftButtonDownPaused = false;
                Play();
            }
        }

        /// <summary>
        /// IsLoop is set before MediaUri so that the new player's load behaviour uses the new loop
        /// choice. If oMediaUri is null, the existing Media is returned unchanged.
        /// </summary>
        public MediaUriElement OpenMediaFile(Uri oMediaUri, bool bLoop)
        {
            IsLoop = bLoop;
            MediaUri = oMediaUri;
            return Media;
        }

        /// <summary>
        /// Does nothing when there is no player. MediaPlaying is raised before the player is
        /// actually started.
        /// </summary>
        public void Play()
        {
            if (!object.ReferenceEquals(Media, null))
            {
                m_buPlay.Visibility = System.Windows.Visibility.Collapsed;
                m_buPause.Visibility = System.Windows.Visibility.Visible;
                IsPlaying = true;
                if (this.MediaPlaying != null)
                {
                    this.MediaPlaying(this, new System.EventArgs());
                }
                this.Media.Play();
            }
        }

        public void Stop()
        {
            // A paused player is not rewound by Stop, because the whole block depends on
            // Media.IsPlaying.
            if (!object.ReferenceEquals(Media, null)
                && Media.IsPlaying)
            {
                m_buPlay.Visibility = System.Windows.Visibility.Visible;
                m_buPause.Visibility = System.Windows.Visibility.Collapsed;
                IsPlaying = false;
                Media.Pause();//Stop在程序退出时互斥
                // Rewinding after the pause leaves the player at the start, which is how Stop
                // differs from Pause.
                Media.MediaPosition = 0;
                if (this.MediaStopping != null)
                {
                    this.MediaStopping(this, new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Unlike Stop, this runs even when the player is already paused, so MediaStopping can be
        /// raised again and the position is kept.
        /// </summary>
        public void Pause()
        {
            if (!object.ReferenceEquals(Media, null))
            {
                m_buPlay.Visibility = System.Windows.Visibility.Visible;
                m_buPause.Visibility = System.Windows.Visibility.Collapsed;
                IsPlaying = false;
                Media.Pause();
                if (this.MediaStopping != null)
                {
                    this.MediaStopping(this, new System.EventArgs());
                }
            }
        }

        private void UpdateCurrentTime()
        {
            // Calls from other threads are re-queued asynchronously on the dispatcher, and then
            // take the first branch there.
            if (this.Dispatcher.CheckAccess())
            {
                if (!object.ReferenceEquals(Media, null))
                {
                    TimeSpan timeSpan = new TimeSpan(Media.MediaPosition);
                    // This is how non-looping media ends: once the position reaches the duration,
                    // Stop rewinds it. The position is then read again so that the display shows
                    // the rewound time, 0:00.
                    if (!IsLoop && timeSpan.Ticks >= Media.MediaDuration)
                    {
                        Stop();
                        timeSpan = new TimeSpan(Media.MediaPosition);
                    }
                    // Negative positions are skipped, and the slider and text keep their last
                    // values.
                    if (timeSpan.TotalSeconds >= 0)
                    {
                        // Setting Value raises m_oPlayPosition_ValueChanged, which seeks only
                        // while the player is not playing.
                        this.m_oPlayPosition.Value = timeSpan.TotalSeconds;
                        this.m_tbMediaCurrentTime.Text = string.Format("{0:d}:{1:d2}", timeSpan.Minutes, timeSpan.Seconds);
                    }
                }
            }
            else
            {
                this.Dispatcher.BeginInvoke(new Action(UpdateCurrentTime));
            }

        }

        private void m_buPause_Click(object sender, RoutedEventArgs e)
        {
            Pause();
        }

        private void m_buPlay_Click(object sender, RoutedEventArgs e)
        {
            Play();
        }

        /// <summary>
        /// Disposes the underlying resources used by the MediaTimelineControl control.
        /// </summary>
        public void Dispose()
        {
            // Releases the player here, and finalization is suppressed since there is nothing left
            // for a finalizer to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes underlying resources.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Does the same teardown as a URI change and also clears Source. A second call finds
            // Media null and does nothing.
            if (disposing && Media != null)
            {
                this.Media.MediaFailed -= new System.EventHandler<MediaFailedEventArgs>(this.Media_MediaFailed);
                Stop();

                this.Media.MediaOpened -= new System.Windows.RoutedEventHandler(this.Media_MediaOpened);
                this.Media.MediaEnded -= new System.Windows.RoutedEventHandler(this.Media_MediaEnded);
                (Media as MediaPlayerElement).MediaPositionChanged -= new EventHandler(this.Media_MediaPositionChanged);
                Media.Close();

                Media.Source = null;
                Media = null;
            }
        }


        /// <summary>
        /// Elements are hidden as the width shrinks, in steps of 53, +25 and +30. For example, a
        /// width of 90 falls between 78 and 108, so the slider and current time are shown and the
        /// total time is hidden; below 53, the slider and both times are hidden.
        /// </summary>
        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.ActualWidth < 53)
            {
                this.m_oPlayPosition.Visibility = System.Windows.Visibility.Collapsed;
                this.m_tbMediaTotalTime.Visibility = System.Windows.Visibility.Collapsed;
                this.m_tbMediaCurrentTime.Visibility = System.Windows.Visibility.Collapsed;
            }
            else if (this.ActualWidth < 53 + 25)
            {
                this.m_oPlayPosition.Visibility = System.Windows.Visibility.Collapsed;
                this.m_tbMediaTotalTime.Visibility = System.Windows.Visibility.Collapsed;
                this.m_tbMediaCurrentTime.Visibility = System.Windows.Visibility.Visible;
            }
            else if (this.ActualWidth < 53 + 25 + 30)
            {
                this.m_tbMediaTotalTime.Visibility = System.Windows.Visibility.Collapsed;
                this.m_tbMediaCurrentTime.Visibility = System.Windows.Visibility.Visible;
                this.m_oPlayPosition.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.m_oPlayPosition.Visibility = System.Windows.Visibility.Visible;
                this.m_tbMediaTotalTime.Visibility = System.Windows.Visibility.Visible;
                this.m_tbMediaCurrentTime.Visibility = System.Windows.Visibility.Visible;
            }
        }


        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// Set when a slider press paused playback, and cleared when the release resumes it.
        /// </summary>
        private bool m_bIsMouseLeftButtonDownPaused = false;
        private bool m_bMediaPlayerErrorShowed = false;

        /// <summary>
        /// Forwards the original mouse arguments to PossibleDragStart subscribers, so they can
        /// start a drag from this control.
        /// </summary>
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.PossibleDragStart != null)
            {
                this.PossibleDragStart(this, e);
            }
        }


    }
}
