using System;
using System.Windows;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace SharedElements.Tools
{
    /// <summary>
    /// Serial player to play a queue of Storyboards
    /// each after each other immediatiately.
    /// An event is fired after the playback queue is emptied.
    /// </summary>
    public class SerialStoryboardPlayer
    {
        // Events
        #region events
        private event EventHandler PlaybackEnds;
        #endregion
        // Fields
        #region fields
        private Queue<SerialStoryboardPlayElement> m_oElementQueue;
        private SerialStoryboardPlayElement m_oCurrentStoryboard;
        private static SerialStoryboardPlayer s_oInstance;
        private bool m_bPlayerRuns;
        private bool m_bWaiting4Sound;
        private bool m_bWaiting4Storyboard;
        #endregion

        #region constructor
        private SerialStoryboardPlayer()
        {
            m_oElementQueue = new Queue<SerialStoryboardPlayElement>();
        }
        #endregion
        // Properties
        #region public static Instance
        public static SerialStoryboardPlayer Instance
        {
            get
            {
                // The instance is created on first access and then reused for all callers.
                if (s_oInstance == null)
                {
                    s_oInstance = new SerialStoryboardPlayer();
                }
                return s_oInstance;
            }
        }
        #endregion
        // Methods
        #region public CancelPlayback()
        /// <summary>
        /// empties the playback queue and fires the playback ends event,
        /// doesnot stop current playback
        /// </summary>
        public void CancelPlayback()
        {
            m_oElementQueue.Clear();
            if (m_oCurrentStoryboard != null && m_oCurrentStoryboard.Storyboard != null)
            {
                m_oCurrentStoryboard.Storyboard.Completed -= Storyboard_Completed;
            }
            // Resetting the running flag here lets the next AddStoryboard start playback at once.
            OnQueueEmpty();
        }
        #endregion
        #region public QuitPlayback()
        /// <summary>
        /// stops watching the current playback 
        /// and starts all queued storyboards at once, emptying
        /// the playback queue without firing the playback ends event
        /// </summary>
        public void QuitPlayback()
        {
            if (m_oCurrentStoryboard != null)
            {
                // Detaching keeps the running storyboard's completion from dequeuing further
                // elements or firing the playback ends event after quitting.
                m_oCurrentStoryboard.Storyboard.Completed -= Storyboard_Completed;
            }
            while (m_oElementQueue.Count > 0)
            {
                SerialStoryboardPlayElement oElement = m_oElementQueue.Dequeue();
                if (oElement.Storyboard != null)
                {
                    m_bPlayerRuns = true;
                    // These storyboards are started on their target elements, as in PlayNext,
                    // but no sound is played for them.
                    oElement.Storyboard.Begin(oElement.Element);
                }
            }
            m_bPlayerRuns = false;
        }
        #endregion
        #region public AddStoryboard(FrameworkElement oWPFControl, string strStoryboard, string strSound)
        /// <summary>
        /// adds a new stryboard to the playback queue
        /// immediately starts playing the queue
        /// if it previously was empty
        /// </summary>
        /// <param name="oWPFControl"></param>
        /// <param name="strStoryboard"></param>
        /// <param name="strSound"></param>
        public void AddStoryboard(
            FrameworkElement oWPFControl,
            string strStoryboard,
            [Optional] string strSound)
        {
            m_oElementQueue.Enqueue(
                new SerialStoryboardPlayElement(oWPFControl, strStoryboard, strSound)
                );
            // While a storyboard is running, new elements only wait in the queue and are picked up
            // by Storyboard_Completed, so only the first add to an idle player starts playback.
            if (!m_bPlayerRuns)
            {
                // start the playback immediately if queue was empty
                StartPlayback();
            }
        }
        #endregion
        // Support Methods
        #region private StartPlayback()
        private void StartPlayback()
        {
            if (m_oElementQueue.Count > 0)
            {
                PlayNext();
            }
        }
        #endregion
        #region private PlayNext()
        private bool PlayNext()
        {
            SerialStoryboardPlayElement oElement = m_oElementQueue.Dequeue();
            // Null storyboards and storyboards without children are dequeued and dropped; false
            // tells the caller to try the next element.
            if (oElement.Storyboard != null && oElement.Storyboard.Children.Count > 0)
            {
                this.m_bPlayerRuns = true;
                m_oCurrentStoryboard = oElement;
                // The handler is attached before Begin so the completion is not missed, and
                // Storyboard_Completed detaches it again so that a storyboard queued again does
                // not advance the queue twice.
                m_oCurrentStoryboard.Storyboard.Completed += Storyboard_Completed;
                m_bWaiting4Storyboard = true;
                m_oCurrentStoryboard.Storyboard.Begin(oElement.Element);
                if (!String.IsNullOrEmpty(m_oCurrentStoryboard.Sound))
                {
                    SoundServices.Instance.PlayWaveFile(
                        m_oCurrentStoryboard.Sound,
                        false);
                }
                // Keyboard focus follows the element being animated.
                oElement.Element.Focus();
                return true;
            }
            return false;
        }
        #endregion
        #region private Storyboard_Completed
        private void Storyboard_Completed(object sender, EventArgs e)
        {
            if (m_oCurrentStoryboard != null && m_oCurrentStoryboard.Storyboard != null)
            {
                m_oCurrentStoryboard.Storyboard.Completed -= Storyboard_Completed;
            }
            this.m_bWaiting4Storyboard = false;
            // The queue only advances when no sound is awaited; otherwise the storyboard's
            // completion alone does not start the next element.
            if (!m_bWaiting4Sound)
            {
                // Elements that PlayNext rejects are skipped here; after the first one that
                // starts, the method returns, and that storyboard's Completed continues the chain.
                while (m_oElementQueue.Count > 0)
                {
                    // avoid playing empty storyboards
                    if (PlayNext())
                    {
                        // not empty => stop watching the player queue  
                        // continue watching the player queue recursively
                        // when a non empty storyboard has finished
                        return;
                    }
                }
                OnQueueEmpty();
            }
        }
        #endregion
        #region private OnQueueEmpty()
        private void OnQueueEmpty()
        {
            m_bPlayerRuns = false;
            // Clearing the current element means QuitPlayback has no finished storyboard left to
            // detach from.
            m_oCurrentStoryboard = null;
            if (this.PlaybackEnds != null)
            {
                PlaybackEnds(this, new EventArgs());
            }
        }
        #endregion
    }
}
