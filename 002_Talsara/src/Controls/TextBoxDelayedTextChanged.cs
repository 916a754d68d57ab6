using System;
using System.Reflection;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Talsara.Services.Tools;

namespace Talsara.Controls
{
    /// <summary>
    /// The text box with delayed text changed.
    /// </summary>
    public class TextBoxDelayedTextChanged : TextBox, IDisposable
    {

        #region Fields

        /// <summary>
        /// Der Status für's Disposing.
        /// </summary>
        private bool m_bIsDisposed;

        public static readonly RoutedEvent DelayedTextChangedEvent =
            EventManager.RegisterRoutedEvent(
                "DelayedTextChanged",
                RoutingStrategy.Bubble,
                typeof(RoutedEventHandler),
                typeof(TextBoxDelayedTextChanged));
        /// <summary>
        /// Flag ob außerhalb des Samlers der Eiegnschaftechanged benutzt wird.
        /// </summary>
        private static bool s_bIsDelayedTextChangeEnabled = true;

        /// <summary>
        /// Flag ob das delayedTextChangedEvent ausgelöst werden soll.
        /// </summary>
        private bool m_bDelayedTextChangedTimerRuns = false;
        /// <summary>
        /// GetCurrentMethod runs inside the static initializer, so its declaring type is this
        /// class.
        /// </summary>
        public static readonly DependencyProperty IgnoreTextChangeProperty =
            DependencyProperty.Register(
                "IgnoreTextChange",
                typeof(bool),
                MethodBase.GetCurrentMethod().DeclaringType,
                new UIPropertyMetadata(false));

        /// <summary>
        /// Der Timer für das Auslösen des DelayedTextChanged
        /// </summary>
        private Timer m_oDelayedTextChangedTimer = new Timer(1000);
        #endregion

        #region Events

        /// <summary>
        /// Occurs when the text has been changed and the delay interval has passed.
        /// </summary>
        public event RoutedEventHandler DelayedTextChanged
        {
            add
            {
                AddHandler(DelayedTextChangedEvent, value);
            }
            remove
            {
                RemoveHandler(DelayedTextChangedEvent, value);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Raises the delayed text changed event.
        /// </summary>
        private void RaiseDelayedTextChangedEvent()
        {
            if (Dispatcher.CheckAccess())
            {
                RoutedEventArgs oArgs = new RoutedEventArgs(DelayedTextChangedEvent);
                RaiseEvent(oArgs);
            }
            else
            {
                // Invoke blocks the timer thread until the UI thread has raised the event.
                Dispatcher.Invoke(new RaiseDelayedTextChangedEventDelegate(RaiseDelayedTextChangedEvent));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextBoxDelayedTextChanged"/> class.
        /// </summary>
        public TextBoxDelayedTextChanged()
            : base()
        {
            m_oDelayedTextChangedTimer.Elapsed +=
                new ElapsedEventHandler(oDelayedTextChangedTimer_Elapsed);

            // Fires once per pause; every text change restarts it, so typing for 3 seconds raises
            // a single event 1 second after the last key.
            m_oDelayedTextChangedTimer.AutoReset = false;
        }
        #endregion

        #region Other


        /// <summary>
        /// Destruktor für TextBoxDelayedTextChanged
        /// </summary>
        ~TextBoxDelayedTextChanged()
        {
            // Löst bei Aufruf von Dispose alle externen Ressourcen auf
            Dispose();
        }

        /// <summary>
        /// Called when the text changes. Restarts the delay timer unless the change is to be ignored.
        /// </summary>
        /// <param name="e">Event arguments</param>
        /// 
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            // Changes made before loading or while IgnoreTextChange is set do not start the timer.
            if (IsLoaded && !IgnoreTextChange)
            {
                // A single change that adds exactly one character is a typed keystroke and may
                // have quotation marks replaced.
                if (e.Changes.Count == 1)
                {
                    System.Collections.Generic.IEnumerator<TextChange> oEnum =
                        e.Changes.GetEnumerator();
                    oEnum.MoveNext();
                    if (oEnum.Current != null && oEnum.Current.AddedLength == 1)
                    {
                        // Prevents the replacement's own text change from re-entering this logic
                        // and restarting the timer.
                        IgnoreTextChange = true;
                        FlowDocumentServices.CheckQuotationReplace(this);
                        IgnoreTextChange = false;
                    }
                }
                //Wenn der Timer wieder gestartet wird, setze ihn zurück
                m_oDelayedTextChangedTimer.Stop();
                m_bDelayedTextChangedTimerRuns = false;
                // The static switch affects every instance in the application at once.
                if (IsDelayedTextChangeEnabled)
                {
                    m_oDelayedTextChangedTimer.Start();
                    m_bDelayedTextChangedTimerRuns = true;
                }
            }
            else if (m_oDelayedTextChangedTimer != null && IgnoreTextChange)
            {
                m_oDelayedTextChangedTimer.Stop();
                m_bDelayedTextChangedTimerRuns = false;
            }
            base.OnTextChanged(e);
        }

        /// <summary>
        /// Called before the keyboard focus is lost.
        /// </summary>
        /// <param name="e">Event arguments</param>
        /// 
        protected override void OnPreviewLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {

            // if the DelayedTextChange has not yet been raised because the delay interval
            // hasn't been reached yet, raise the event manually instead of waiting for 
            // the timeout
            if (IsLoaded && !IgnoreTextChange && m_bDelayedTextChangedTimerRuns)
            {
                StopDelayedTextChangedTimer();
                RaiseDelayedTextChangedEvent();
            }

            base.OnPreviewLostKeyboardFocus(e);
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets/sets the global setting of the control whether to use the DelayedTextChange feature or not.
        /// </summary>
        public static bool IsDelayedTextChangeEnabled
        {
            get { return s_bIsDelayedTextChangeEnabled; }
            set { s_bIsDelayedTextChangeEnabled = value; }
        }

        /// <summary>
        /// Gets or sets whether the <see cref="TextChanged"/> event will be suppressed once to prevent 
        /// the view model from being called twice due to explicitly updating the binding source.
        /// </summary>
        /// 
        public bool IgnoreTextChange
        {
            get { return (bool)GetValue(IgnoreTextChangeProperty); }
            set { SetValue(IgnoreTextChangeProperty, value); }
        }
        #endregion

        /// <summary>
        /// Setzt Text ohne Umbruch, Eventsauslösung
        /// </summary>
        /// <param name="strText">Der Text</param>
        public void SetTextSilent(string strText)
        {
            // Only suppresses the timer; TextChanged is still raised by the base class.
            IgnoreTextChange = true;
            this.Text = strText;
            IgnoreTextChange = false;
        }

        /// <summary>
        /// Stopt den Timer für den Zeitverzögerten Texteingabe.
        /// </summary>
        public void StopDelayedTextChangedTimer()
        {
            if (m_oDelayedTextChangedTimer != null)
            {
                m_oDelayedTextChangedTimer.Stop();
                m_bDelayedTextChangedTimerRuns = false;
            }
        }

        /// <summary>
        /// Gibt an, ob der Text geändert wurde
        /// </summary>
        public bool IsTextChanged
        {
            get { return m_bDelayedTextChangedTimerRuns; }
        }

        void oDelayedTextChangedTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Cleared before raising so a handler reading IsTextChanged sees no pending edit.
            m_bDelayedTextChangedTimerRuns = false;
            RaiseDelayedTextChangedEvent();
        }

        /// <summary>
        /// Implementierung der Interfacemethode Dispose
        /// </summary>
        public void Dispose()
        {
            //Wenn noch nicht disposed, führt Dispose aus
            if (!m_bIsDisposed)
            {
                // The flag is set only after disposal, so an exception inside Dispose(bool) leaves
                // it unset.
                Dispose(true);
                //  Verhindert das der Garbagecollector den Destruktor später erneut aufruft
                GC.SuppressFinalize(this);
                m_bIsDisposed = true;
            }
        }

        /// <summary>
        /// Gibt die ausführenden Komponenten frei
        /// </summary>
        /// <param name="disposing">Gibt an, ob idpsosed wird</param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_oDelayedTextChangedTimer != null)
                {
                    m_oDelayedTextChangedTimer.Stop();
                    m_bDelayedTextChangedTimerRuns = false;
                    m_oDelayedTextChangedTimer.Elapsed -= new ElapsedEventHandler(oDelayedTextChangedTimer_Elapsed);
                    // After this the field is null; OnTextChanged would then throw when the text
                    // changes while loaded.
                    m_oDelayedTextChangedTimer = null;
                }
            }
        }
        // private delegate for using with the dispatcher in a thread
        private delegate void RaiseDelayedTextChangedEventDelegate();
    }
}
