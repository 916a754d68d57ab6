using System;
using System.Diagnostics;


namespace SharedElements
{
    /// <summary>
    /// The standard MediaElement doesn't call the MediaOpened event when new videos are loaded. The errors can be seen in the Trace with TraceInformation log votes.
    /// but don't cause immediate errors. So to control the progress bar we need a wrapper for the MediaPlayer, so that the call of the Positon-Setter is passed through.
    /// </summary>
    internal class MediaPlayerElement : WPFMediaKit.DirectShow.Controls.MediaUriElement
    {
        /// <summary>
        /// Eventhandler for the changes of the player position.
        /// </summary>
        public event EventHandler MediaPositionChanged;

        /// <summary>
        /// Constructor init the event to the player.
        /// </summary>
        public MediaPlayerElement()
        {
            // The wrapper forwards the inner player's position event, so the progress bar can
            // follow seeks and playback.
            MediaSeekingPlayer.MediaPositionChanged += MediaSeekingPlayer_MediaPositionChanged;
        }

        /// <summary>
        /// passes the event to the wrapper. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MediaSeekingPlayer_MediaPositionChanged(object sender, EventArgs e)
        {
            // The null check avoids a NullReferenceException when no one has subscribed.
            if (MediaPositionChanged != null)
            {
                // The original sender is forwarded, so handlers receive the inner player, not this
                // element.
                MediaPositionChanged(sender, e);
            }
        }
    }
}
