/*
 * Bundles a target element with its own clone of a named storyboard resource, an optional sound
 * name and a unique ID. Each instance takes the next number from a static counter, so IDs run
 * "Storyboard1", "Storyboard2" and so on, and the clone is named with that ID.
 */
using System.Runtime.InteropServices;
using System.Windows.Media.Animation;
using System.Windows;
namespace SharedElements.Tools {
    public class SerialStoryboardPlayElement {
        public SerialStoryboardPlayElement(FrameworkElement oWPFControl, string strStoryboard, [Optional]string strSound) {
            m_oFrameworkElement = oWPFControl;
            m_strStoryboard = strStoryboard;
            m_strSound = strSound;
            if (oWPFControl != null) {
                // The key must resolve to a Storyboard reachable from this element. Cloning gives
                // each instance its own copy, so renaming it leaves the shared resource unchanged.
                // The ID field initializer has already run at this point.
                m_oStoryboard = oWPFControl.TryFindResource(strStoryboard) as Storyboard;
                m_oStoryboard = m_oStoryboard.Clone();
                m_oStoryboard.Name = m_strID;
            }
            
        }

        public FrameworkElement Element {
            get { return m_oFrameworkElement; }
            set { m_oFrameworkElement = value; }
        }

        public string Storyboardname {
            get { return m_strStoryboard; }
            set { m_strStoryboard = value; }
        }

        public Storyboard Storyboard {
            get { return m_oStoryboard; }
            set { m_oStoryboard = value; }
        }

        public string ID {
            get { return m_strID; }
        }

        public string Sound {
            get { return m_strSound; }
        }

        static SerialStoryboardPlayElement() {
        }

        static int s_iIDGenerator;
        string m_strID = "Storyboard" + ++s_iIDGenerator;
        FrameworkElement m_oFrameworkElement;
        Storyboard m_oStoryboard;
        string m_strStoryboard;
        string m_strSound;
    }
}
