/*
 * Window base class with one static WindowBorderStyle shared by all subclasses; BelleLioWaitDialog
 * reads it in its constructor to choose its look.
 */
using System.Windows;

namespace SharedElements
{
    public class LiftWindow : Window
    {
        /// <summary>
        /// Static, so one setting applies to every window that reads it when it is built.
        /// </summary>
        private static WindowBorderStyle m_eWindowBorderStyle;

        public static WindowBorderStyle WindowBorderStyle
        {
            get { return LiftWindow.m_eWindowBorderStyle; }
            set { LiftWindow.m_eWindowBorderStyle = value; }
        }
        static LiftWindow()
        {
        }
        public LiftWindow()
        {
            
        }
    }
}
