// Stand-in for the WPFMediaKit library (DirectShow media player for WPF), written from the calls
// that 006 SharedElements makes (MediaTimelineControl, MediaPlayerElement, SoundServices).
// Nothing is decoded: position and state follow the calls.
using System;
using System.IO;
using System.Windows;
using WPFMediaKit.DirectShow.MediaPlayers;

namespace WPFMediaKit.DirectShow.Controls
{
    /// <summary>
    /// Media element playing a file given by its Uri.
    /// </summary>
    public class MediaUriElement : FrameworkElement
    {
        private readonly MediaSeekingPlayer m_oPlayer = new MediaSeekingPlayer();
        private Uri m_oSource;

        public event RoutedEventHandler MediaOpened;

        public event RoutedEventHandler MediaEnded;

        public event EventHandler<MediaFailedEventArgs> MediaFailed;

        public MediaUriElement()
        {
            LoadedBehavior = MediaState.Play;
        }

        /// <summary>
        /// The player that seeks; its position is the element's MediaPosition.
        /// </summary>
        protected MediaSeekingPlayer MediaSeekingPlayer
        {
            get { return m_oPlayer; }
        }

        /// <summary>
        /// The media file. Setting it opens the file later on the dispatcher, as the player
        /// does: a missing local file fails, any other opens with an unknown (zero) duration and
        /// starts when LoadedBehavior is Play.
        /// </summary>
        public Uri Source
        {
            get { return m_oSource; }
            set
            {
                m_oSource = value;
                IsPlaying = false;
                m_oPlayer.MediaPosition = 0;
                if (value == null || IsInitializing)
                {
                    return;
                }
                Dispatcher.BeginInvoke(new Action(Open));
            }
        }

        public MediaState LoadedBehavior { get; set; }

        public bool Loop { get; set; }

        public bool IsPlaying { get; private set; }

        /// <summary>
        /// Duration in ticks of 100 ns; nothing is decoded, so it stays 0.
        /// </summary>
        public long MediaDuration { get; private set; }

        /// <summary>
        /// Position in ticks of 100 ns.
        /// </summary>
        public long MediaPosition
        {
            get { return m_oPlayer.MediaPosition; }
            set { m_oPlayer.MediaPosition = value; }
        }

        private bool IsInitializing { get; set; }

        public override void BeginInit()
        {
            base.BeginInit();
            IsInitializing = true;
        }

        public override void EndInit()
        {
            base.EndInit();
            IsInitializing = false;
            if (m_oSource != null)
            {
                Dispatcher.BeginInvoke(new Action(Open));
            }
        }

        /// <summary>
        /// Nothing is decoded, so media that does not loop ends right after it starts.
        /// </summary>
        public void Play()
        {
            IsPlaying = m_oSource != null;
            if (IsPlaying && !Loop)
            {
                Dispatcher.BeginInvoke(new Action(End));
            }
        }

        public void Pause()
        {
            IsPlaying = false;
        }

        public void Stop()
        {
            IsPlaying = false;
            m_oPlayer.MediaPosition = 0;
        }

        public void Close()
        {
            IsPlaying = false;
            m_oPlayer.MediaPosition = 0;
            MediaDuration = 0;
        }

        private void End()
        {
            if (IsPlaying && !Loop)
            {
                IsPlaying = false;
                if (MediaEnded != null)
                {
                    MediaEnded(this, new RoutedEventArgs());
                }
            }
        }

        private void Open()
        {
            if (m_oSource == null)
            {
                return;
            }
            if (m_oSource.IsFile && !File.Exists(m_oSource.LocalPath))
            {
                if (MediaFailed != null)
                {
                    MediaFailed(this, new MediaFailedEventArgs(new FileNotFoundException(m_oSource.LocalPath)));
                }
                return;
            }
            MediaDuration = 0;
            if (MediaOpened != null)
            {
                MediaOpened(this, new RoutedEventArgs());
            }
            if (LoadedBehavior == MediaState.Play)
            {
                Play();
            }
        }
    }
}
