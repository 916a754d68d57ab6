/*
 * Shows a wait cursor and blocks mouse input to the main window while an instance lives, for use
 * in a using block. A static field records the first live instance, and only that instance changes
 * the cursor. Instances created while it lives do nothing, either on creation or on Dispose.
 * Disposing the owning instance restores the cursor it saved and clears the field, so the next
 * instance takes over.
 */
using System;
using System.Windows;
using System.Windows.Input;


namespace SharedElements
{
    public class WaitCursor : IDisposable
    {
        public enum CursorType
        {
            None,
            Default,
            Server
        }

        /// <summary>
        /// Holds the instance that set the cursor, and is null when no wait cursor is showing.
        /// </summary>
        private static WaitCursor s_oCurrentWaitCursor;

        CursorType m_eType = CursorType.Default;
        private Cursor m_oLastOverrideCursor;


        /// <summary>
        /// Creating singleton object
        /// </summary>
        public WaitCursor()
        {
            Initialize();
        }

        public WaitCursor(CursorType eCursorType)
        {
            m_eType = eCursorType;
            Initialize();
        }

        private void Initialize()
        {
            // Nested instances skip this step, so only the outermost one restores the cursor when
            // it is disposed.
            if (s_oCurrentWaitCursor == null)
            {
                ShowWaitCursor();
                s_oCurrentWaitCursor = this;
            }
        }

        /// <summary>
        /// changes wait cursor and disable all controls
        /// </summary>
        public void ShowWaitCursor()
        {
            
            // Saved so HideWaitCursor can restore whatever override was active before, including
            // null.
            m_oLastOverrideCursor = Mouse.OverrideCursor;

            // Server uses the AppStarting cursor. None, Default and any other value use the plain
            // Wait cursor.
            switch (m_eType)
            {
                case CursorType.None:
                    Mouse.OverrideCursor = Cursors.Wait;
                    break;
                case CursorType.Default:
                    Mouse.OverrideCursor = Cursors.Wait;
                    break;
                case CursorType.Server:
                    Mouse.OverrideCursor = Cursors.AppStarting;
                    break;
                default:
                    Mouse.OverrideCursor = Cursors.Wait;
                    break;
            }

            // The main window is only touched from its own thread; from other threads only the
            // cursor changes. Before the main window is set, only the cursor changes.
            if (Application.Current != null && Application.Current.CheckAccess())
            {
                if (Application.Current.MainWindow != null && Application.Current.MainWindow.CheckAccess())
                {
                    // Turning off hit testing blocks mouse interaction with the whole window
                    // without changing how it looks.
                    Application.Current.MainWindow.IsHitTestVisible = false;
                }
            }
        }

        /// <summary>
        /// revert mouse curser and enable all controls
        /// </summary>
        public void HideWaitCursor()
        {


            Mouse.OverrideCursor = m_oLastOverrideCursor;

            if (Application.Current != null && Application.Current.CheckAccess())
            {
                if (Application.Current.MainWindow != null && Application.Current.MainWindow.CheckAccess())
                {
                    Application.Current.MainWindow.IsHitTestVisible = true;
                }
            }

        }

        public static WaitCursor CurrentWaitCursor
        {
            get
            {
                return s_oCurrentWaitCursor;
            }
        }

        #region IDisposable Members

        /// <summary>
        /// hides wait cursor if its alive
        /// </summary>
        public void Dispose()
        {
            // Equals is not overridden here, so this is a reference check, and only the owning
            // instance hides the cursor.
            if (s_oCurrentWaitCursor != null && s_oCurrentWaitCursor.Equals(this))
            {
                HideWaitCursor();
                s_oCurrentWaitCursor = null;
            }
        }

        #endregion
    }
}
