// Stand-in for the WPFMediaKit library (DirectShow media player for WPF), written from the calls
// that 006 SharedElements makes (MediaTimelineControl, MediaPlayerElement, SoundServices).
// Nothing is decoded: position and state follow the calls.
using System;

namespace WPFMediaKit.DirectShow.MediaPlayers
{
    /// <summary>
    /// State a media element takes when its source is loaded.
    /// </summary>
    public enum MediaState
    {
        Play,
        Pause
    }

    /// <summary>
    /// Carries the error of a media that could not be opened or played.
    /// </summary>
    public class MediaFailedEventArgs : EventArgs
    {
        public MediaFailedEventArgs(Exception oException)
        {
            Exception = oException;
        }

        public Exception Exception { get; private set; }
    }

    /// <summary>
    /// The seeking player behind a media element; tells when its position changes.
    /// </summary>
    public class MediaSeekingPlayer
    {
        private long m_lMediaPosition;

        public event EventHandler MediaPositionChanged;

        internal long MediaPosition
        {
            get { return m_lMediaPosition; }
            set
            {
                m_lMediaPosition = value;
                if (MediaPositionChanged != null)
                {
                    MediaPositionChanged(this, EventArgs.Empty);
                }
            }
        }
    }
}
