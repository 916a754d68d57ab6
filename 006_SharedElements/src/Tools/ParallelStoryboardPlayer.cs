using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Media.Animation;
using System.Windows;

namespace SharedElements.Tools
{
    /// <summary>
    /// This helper class is for queuing parallel storyboard playbacks
    /// </summary>
    public class ParallelStoryboardPlayer
    {
        /// <summary>
        /// the list to be played from a given selector
        /// </summary>
        private Queue<List<SerialStoryboardPlayElement>> m_oStoryboardList;
        /// <summary>
        /// Collects storyboards until MakeNewParallelList moves them into the queue as one group.
        /// </summary>
        private List<SerialStoryboardPlayElement> m_oCurrentNewList;
        /// <summary>
        /// for storing controls of playing storyboards
        /// </summary>
        private Dictionary<string, Storyboard> m_oStartedStoryboards;
        private static ParallelStoryboardPlayer s_oInstance;
        private bool m_bPlayerRuns;
        /// <summary>
        /// Counts storyboards of the running group that have not completed; the next group starts
        /// when it reaches zero.
        /// </summary>
        private int m_iPlayingStoryboards;
        /// <summary>
        /// the group that is running now
        /// </summary>
        private List<SerialStoryboardPlayElement> m_oPlayingList;

        /// <summary>
        /// raised when all storyboards of the current parallel list have completed
        /// </summary>
        private event EventHandler PlaybackEnds;


        /// <summary>
        /// the contrucor is private - singleton
        /// </summary>
        private ParallelStoryboardPlayer()
        {
            m_oStoryboardList = new Queue<List<SerialStoryboardPlayElement>>();
            m_oStartedStoryboards = new Dictionary<string, Storyboard>();
            m_oCurrentNewList = new List<SerialStoryboardPlayElement>();
        }

        /// <summary>
        /// gets a singleton instance of the storyboard player
        /// </summary>
        public static ParallelStoryboardPlayer Instance
        {
            get
            {
                if (s_oInstance == null)
                    s_oInstance = new ParallelStoryboardPlayer();
                return s_oInstance;
            }
        }

        /// <summary>
        /// cancels the current playback
        /// </summary>
        public void CancelCurrentPlayback()
        {
            if (m_bPlayerRuns && m_oPlayingList != null)
            {
                // Stops the storyboards of the group that Playback dequeued that are still running;
                // finished ones keep their end state.
                foreach (SerialStoryboardPlayElement element in m_oPlayingList)
                {
                    element.Storyboard.Completed -= Storyboard_Completed;
                    if (m_oStartedStoryboards.ContainsKey(element.ID))
                        element.Storyboard.Stop(element.Element);
                }
            }
            m_oPlayingList = null;
            m_bPlayerRuns = false;

            // Forgets the running storyboards so later Completed events find no entry and leave
            // the count untouched.
            m_oStartedStoryboards.Clear();
            m_iPlayingStoryboards = 0;
        }

        /// <summary>
        /// cancels the playback
        /// </summary>
        public void CancelPlayback()
        {
            CancelCurrentPlayback();
            m_oStoryboardList.Clear();
        }

        /// <summary>
        /// adds a storyboard to be played in the future
        /// </summary>
        /// <param name="oWPFControl"></param>
        /// <param name="strStoryboard"></param>
        public void AddStoryboard(FrameworkElement oWPFControl, string strStoryboard)
        {
            m_oCurrentNewList.Add(new SerialStoryboardPlayElement(oWPFControl, strStoryboard, null));
        }

        /// <summary>
        /// makes a list of storyboards parallel
        /// </summary>
        public void MakeNewParallelList()
        {
            if (m_oCurrentNewList.Count > 0)
            {
                // An empty list is never queued, so every queued group holds at least one
                // storyboard.
                m_oStoryboardList.Enqueue(m_oCurrentNewList);
                m_oCurrentNewList = new List<SerialStoryboardPlayElement>();
            }
        }

        /// <summary>
        /// starts the playback
        /// </summary>
        public void StartPlayback()
        {
            // Storyboards added since the last group call form the final group before play starts.
            MakeNewParallelList();
            if (!m_bPlayerRuns)
                Playback();
        }

        /// <summary>
        /// plays one node of the list - if it exsits
        /// </summary>
        private void Playback()
        {
            if (m_oStoryboardList.Count > 0)
            {
                List<SerialStoryboardPlayElement> list = m_oStoryboardList.Dequeue();
                if (list.Count > 0)
                {
                    m_bPlayerRuns = true;
                    m_oPlayingList = list;
                    foreach (SerialStoryboardPlayElement element in list)
                    {
                        // Keyed by element ID; Add throws if two running storyboards share an ID.
                        m_oStartedStoryboards.Add(element.ID, element.Storyboard);
                        element.Storyboard.Completed += new EventHandler(Storyboard_Completed);
                        // Each storyboard begins on its own element; all of a group start
                        // together.
                        element.Storyboard.Begin(element.Element, true);
                        m_iPlayingStoryboards++;
                    }
                }
            }
        }

        /// <summary>
        /// Remove the storyboard once completed, and if no storyboards remain playing, start the next node if it exists
        /// </summary>
        /// <param name="sender">The triggering storyboard</param>
        /// <param name="e"></param>
        void Storyboard_Completed(object sender, EventArgs e)
        {
            // Completed is raised by the clock, so the storyboard is taken from the clock's
            // timeline; its Name must match the ID used as the key.
            Storyboard storyboard = ((sender as ClockGroup).Timeline as Storyboard);
            Storyboard sb;
            if (storyboard != null)
            {
                if (m_oStartedStoryboards.TryGetValue(storyboard.Name, out sb))
                {
                    m_oStartedStoryboards.Remove(storyboard.Name);
                    sb.Completed -= Storyboard_Completed;
                    m_iPlayingStoryboards--;
                }
            }

            // Reaching zero only once every storyboard in the group is done keeps groups strictly
            // one after another.
            if (m_iPlayingStoryboards == 0)
            {
                m_bPlayerRuns = false;

                if (PlaybackEnds != null)
                    PlaybackEnds(this, new EventArgs());

                // Continues with the next group, so one StartPlayback plays the whole queue.
                if (m_oStoryboardList.Count > 0)
                    Playback();
            }

        }

        /// <summary>
        /// checks if the player is running
        /// </summary>
        public bool PlayerRuns
        {
            get
            {
                return m_bPlayerRuns;
            }
        }
    }
}
