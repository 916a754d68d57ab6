using System;
using System.Reflection;
using log4net;
using System.Threading;

using System.Timers;

namespace Talsara.Util
{
	/// <summary>
	/// Diese Klasse kap    selt die Bedienung eines nativen Timers. Der Unterschied jedoch ist, dass diese Klasse eine Aktion besitzt, die zu einem bestimmten
    /// Zeitpunkt am Tag ausgef hrt werden kann.
	/// </summary>
	public class TimeOfDayTimer : IDisposable
	{
		#region declarations

		#region log4net
		
        /// <summary>
        /// Die Instanz des Loggers.
        /// </summary>
        private static readonly ILog s_oLog = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion

        /// <summary>
        /// Hour, minute and second of the first run; combined with today's date in Start, so each
        /// must be in the range DateTime accepts (0-23, 0-59, 0-59) or Start throws.
        /// </summary>
        private int m_iHour;

        private int m_iMinute;

        private int m_iSecound;

        private System.Timers.Timer m_oTimer;

        /// <summary>
        /// Repeat period in hours, used after the first run; 24 makes the action run once a day.
        /// </summary>
        private int m_iInterval;

        private Action m_oElapsedAction;

        private bool m_bIsRunning;

        private bool disposed;

        /// <summary>
        /// Set only while Dispose(bool) runs.
        /// </summary>
        private bool m_bIsDisposing;

		#endregion declarations

		#region ctor
        /// <summary>
        /// Erstellt eine neue Instanz der Klasse <see cref="TimeOfDayTimer"/>.
        /// </summary>
        /// <param name="oElapsedAction">Die auszuf hrende Aktion.</param>
        public TimeOfDayTimer(Action oElapsedAction)
            : this(0, oElapsedAction)
        {
        }

        /// <summary>
        /// Erstellt eine neue Instanz der Klasse <see cref="TimeOfDayTimer"/>.
        /// </summary>
        /// <param name="iHour">Der Timer-Intervall (in Stunden).</param>
        /// <param name="oElapsedAction">Die auszuf hrende Aktion.</param>
        public TimeOfDayTimer(int iHour, Action oElapsedAction)
            : this(iHour, 0, oElapsedAction)
        {
        }

        /// <summary>
        /// Erstellt eine neue Instanz der Klasse <see cref="TimeOfDayTimer"/>.
        /// </summary>
        /// <param name="iHour">Der Timer-Intervall (in Stunden)..</param>
        /// <param name="iMinute">Der Timer-Intervall (in Minuten).</param>
        /// <param name="oElapsedAction">Die auszuf hrende Aktion.</param>
        public TimeOfDayTimer(int iHour, int iMinute, Action oElapsedAction)
            : this(iHour, iMinute, 0, oElapsedAction)
        {
        }

        /// <summary>
        /// Erstellt eine neue Instanz der Klasse <see cref="TimeOfDayTimer"/>.
        /// </summary>
        /// <param name="iHour">Der Timer-Intervall (in Stunden).</param>
        /// <param name="iMinute">Der Timer-Intervall (in Minuten).</param>
        /// <param name="iSecound">Der Timer-Intervall (in Sekunden).</param>
        /// <param name="oElapsedAction">Die auszuf hrende Aktion.</param>
        public TimeOfDayTimer(int iHour, int iMinute, int iSecound, Action oElapsedAction)
            : this(iHour, iMinute, iSecound, 24, oElapsedAction)
        {
        }

        /// <summary>
        /// Erstellt eine neue Instanz der Klasse <see cref="TimeOfDayTimer"/>.
        /// </summary>
        /// <param name="strTime">Der Timer-Intervall als String im Format hh:mm:ss.</param>
        /// <param name="oElapsedAction">Die auszuf hrende Aktion.</param>
        public TimeOfDayTimer(string strTime, Action oElapsedAction)
            : this(strTime, 24, oElapsedAction)
        {
        }

        /// <summary>
        /// Erstellt eine neue Instanz der Klasse <see cref="TimeOfDayTimer"/>.
        /// </summary>
        /// <param name="strTime">Die Uhrzeit als String im Format hh:mm:ss.</param>
        /// <param name="iInterval">Der Aufruf-Intervall (in Stunden).</param>
        /// <param name="oElapsedAction">Die auszuf hrende Aktion.</param>
        public TimeOfDayTimer(string strTime, int iInterval, Action oElapsedAction)
        {
            // Only the time part of the parsed value is kept; any date in the string is ignored.
            DateTime oTimer;

            // TryParse uses the current culture, so which strings are accepted depends on the
            // machine settings.
            if (DateTime.TryParse(strTime, out oTimer))
            {
                m_iHour = oTimer.Hour;
                m_iMinute = oTimer.Minute;
                m_iSecound = oTimer.Second;
                m_iInterval = iInterval;
                m_oElapsedAction = oElapsedAction;
                m_oTimer = new System.Timers.Timer();
                m_oTimer.Elapsed += new ElapsedEventHandler(m_oTimer_Elapsed);
            }
            else
            {
                throw new ArgumentException(string.Format("Der Parameter 'strTime' ist ungültig '{0}'. Bitte ein String im Format hh:mm:ss angeben.", strTime));
            }
        }

        /// <summary>
        /// Erstellt eine neue Instanz der Klasse <see cref="TimeOfDayTimer"/>.
        /// </summary>
        /// <param name="iHour">Der Timer-Intervall (in Stunden).</param>
        /// <param name="iMinute">Der Timer-Intervall (in Minuten).</param>
        /// <param name="iSecound">Der Timer-Intervall (in Sekunden).</param>
        /// <param name="iInterval">Der Aufruf-Intervall (in Stunden).</param>
        /// <param name="oElapsedAction">Die auszuf hrende Aktion.</param>
        public TimeOfDayTimer(int iHour, int iMinute, int iSecound, int iInterval, Action oElapsedAction)
        {
            m_iHour = iHour;
            m_iMinute = iMinute;
            m_iSecound = iSecound;
            m_iInterval = iInterval;
            m_oElapsedAction = oElapsedAction;
            m_oTimer = new System.Timers.Timer();
            m_oTimer.Elapsed += new ElapsedEventHandler(m_oTimer_Elapsed);
        }

        #endregion ctor

        /// <summary>
        /// Startet den Timer.
        /// </summary>
        /// <param name="bFireDirectly">Soll die angemeldete Aktion zus tzlich sofort gestartet werden.</param>
        public void Start(bool bFireDirectly)
        {
            // A second Start while running would reschedule from now, so it is ignored and only
            // logged.
            if (m_bIsRunning)
            {
                s_oLog.Info("Der Timer soll gestartet werden, obwohl dieser bereits läuft.");
                return;
            }

            if (m_oTimer != null)
            {
                DateTime oCurrentDateTime = DateTime.Now;
                // The target time on today's date; if it is already past, the next day is used
                // below.
                DateTime oScheduledDateTime = new DateTime(oCurrentDateTime.Year, oCurrentDateTime.Month, oCurrentDateTime.Day, m_iHour, m_iMinute, m_iSecound);

                TimeSpan oTimerInterval;
                if (oScheduledDateTime > oCurrentDateTime)
                {
                    oTimerInterval = oScheduledDateTime.Subtract(oCurrentDateTime);
                }
                else
                {
                    // Example: now 22:00, target 06:00, so the first run comes in 8 hours.
                    oTimerInterval = oScheduledDateTime.AddDays(1).Subtract(oCurrentDateTime);
                }

                m_oTimer.Interval = oTimerInterval.TotalMilliseconds;
                // The first run is a one-shot; the Elapsed handler detects AutoReset false and
                // switches to the repeat period.
                m_oTimer.AutoReset = false;
                m_bIsRunning = true;
                m_oTimer.Start();

                // Reads m_oElapsedAction.Method, so this line throws when the action is null.
                Console.WriteLine(string.Format("Zeit bis zum Aufruf der Methode '{0}': {1} Minuten", m_oElapsedAction.Method.Name, oTimerInterval.TotalMinutes));
                s_oLog.Info(string.Format("Zeit bis zum Aufruf der Methode '{0}': {1} Minuten", m_oElapsedAction.Method.Name, oTimerInterval.TotalMinutes));
            }

            if (bFireDirectly && m_oElapsedAction != null)
            {
                // The action runs on its own thread, so a long action never delays the timer and
                // runs may overlap.
                Thread oBackgroundThread = new Thread(m_oElapsedAction.Invoke);
                oBackgroundThread.Start();
            }
        }

        /// <summary>
        /// Stoppt den Timer.
        /// </summary>
        public void Stop()
        {
            if (m_oTimer != null)
            {
                m_oTimer.Stop();
            }

            Console.WriteLine("Der TimeOfDay-Timer wurde beendet.");
            s_oLog.Info("Der TimeOfDay-Timer wurde beendet.");

            // Cleared after stopping so that Restart can start again.
            m_bIsRunning = false;
        }

        /// <summary>
        /// Startet den Timer neu.
        /// </summary>
        /// <param name="bFireDirectly">Soll die angemeldete Aktion zus tzlich sofort gestartet werden.</param>
        public void Restart(bool bFireDirectly)
        {
            Stop();
            Start(bFireDirectly);
        }

        #region event member

        /// <summary>
        /// Behandelt das Ereignis, damit auch Aktionen ausgef hrt werden k nnen.
        /// </summary>
        /// <param name="sender">Das Sender-Objekt.</param>
        /// <param name="e">Das Event-Argument.</param>
        private void m_oTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // AutoReset false marks the first, time-of-day run; later runs keep the fixed period.
            if (!m_oTimer.AutoReset)
            {
                m_oTimer.Stop();
                // Hours to milliseconds: 24 * 60 * 60 * 1000 = 86,400,000. The product is int, so
                // iInterval above 596 overflows.
                m_oTimer.Interval = m_iInterval * 60 * 60 * 1000; // Stunde x Minuten x Sekunden x in Millisekunden
                m_oTimer.AutoReset = true;
                m_oTimer.Start();
            }

            Console.WriteLine(string.Format("Zeit bis zum Aufruf der Methode: {0} Minuten", m_oTimer.Interval / 1000d / 60d));
            s_oLog.Info(string.Format("Zeit bis zum Aufruf der Methode: {0} Minuten", m_oTimer.Interval / 1000d / 60d));

            if (m_oElapsedAction != null)
            {
                Thread oBackgroundThread = new Thread(m_oElapsedAction.Invoke);
                oBackgroundThread.Start();
            }
        }

        #endregion event member

        #region IDisposable member

        /// <summary>
        /// Gets whether the object has already been disposed.
        /// </summary>
        protected bool Disposed
        {
            get { return disposed; }
        }

        /// <summary>
        /// Disposes the object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the type object.
        /// </summary>
        /// <param name="disposing">True to indicate explicit disposing. False is used for implicit disposing, which means clean-up is performed inside the destructor of the object.</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                // Set only for the duration of the clean-up and reset afterwards.
                m_bIsDisposing = true;
                // The timer and action are managed objects, so they are released only on explicit
                // disposing, not from the finalizer.
                if (disposing)
                {
                    if (m_oTimer != null)
                    {
                        // Unsubscribing first keeps a pending tick from calling back into a
                        // disposed instance.
                        m_oTimer.Elapsed -= new ElapsedEventHandler(m_oTimer_Elapsed);
                        m_oTimer.Stop();
                        m_oTimer = null;
                    }

                    m_oElapsedAction = null;
                }

                m_bIsDisposing = false;
                disposed = true;
            }
        }

        /// <summary>
        /// The destructor.
        /// </summary>
        ~TimeOfDayTimer()
		{
			Dispose(false);
        }

        #endregion IDisposable member
    }
}
