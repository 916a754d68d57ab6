using System;
using System.Reflection;
using System.Windows;
using log4net;


namespace SharedElements
{
    /// <summary>
    /// Führt eine Methode über eine Delegate aus und merkt sich den Rückgabewert
    /// sowie eine ggf. geworfene Exception.
    /// </summary>
    public class BelleLioWaitClass
    {
        /// <summary>
        /// Das Objekt, auf dem die Methode aufgerufen wird.
        /// </summary>
        private object m_oTarget;

        /// <summary>
        /// Die zu startende Methode. Wenn es sich dabei um eine Funktion handelt
        /// ist unter ReturnValue der Rückgabewert zu finden. Dieser muss bis zum 
        /// Start der Berechnung immer NULL sein.
        /// </summary>
        private Delegate m_oDelegate;

        /// <summary>
        /// Die Parameter der zu startenden Methode.
        /// </summary>
        private object[] m_oParameter;

        /// <summary>
        /// Die Rückgabewert der aufgerufenen Methode.
        /// </summary>
        private object m_oReturnValue;

        /// <summary>
        /// Exeption des aufgerufenen Objektes
        /// </summary>
        private Exception m_oException;

        /// <summary>
        /// Enthält die Innerstacktrace einer InnerException.
        /// </summary>
        private string m_strInnerStacktrace;

        /// <summary>
        /// Konstruktor. Bereitet die Übergabe eines Methodenaufrufes mit eventuellen Parametern vor.
        /// </summary>
        /// <param name="oTarget">Referenz auf die Klasse in der die Methode definiert ist. Bei "static"-Methoden muss der Wert NULL übergeben werden.</param>
        /// <param name="oDelegate">Der Methodenaufruf.</param>
        /// <param name="oParameter">Die Parameter. Muss dazu passen.</param>
        public BelleLioWaitClass(object oTarget, Delegate oDelegate, params object[] oParameter)
        {
            // With no target, StartCalculation invokes the method on the delegate's own target
            // instead, which is null for static methods.
            m_oTarget = oTarget;
            m_oDelegate = oDelegate;
            m_oParameter = oParameter;
        }

        /// <summary>
        /// Startet die Methode und speichert die Exceptions in 'm_oException'.
        /// Das Ergebnis befindet sich in der Variablen 'm_oReturnValue'.
        /// </summary>
        public void StartCalculation()
        {
            try
            {
                // An explicit target takes precedence over the target bound into the delegate, so
                // the same delegate can be run against a different instance.
                if(m_oTarget != null)
                    m_oReturnValue = m_oDelegate.Method.Invoke(m_oTarget, m_oParameter);
                else
                    m_oReturnValue = m_oDelegate.Method.Invoke(m_oDelegate.Target, m_oParameter);
            }
            catch(System.Reflection.TargetException oTargetException)
            {
                m_oException = oTargetException;
            }
            catch(System.Reflection.TargetInvocationException oException) //Der aufgerufene Funktion hat sich "unsauber" terminiert -> Exception geworfen
            {
                // Reflection wraps an exception thrown by the called method in a
                // TargetInvocationException. The stack trace is read from the innermost
                // non-wrapper exception, while m_oException keeps only the first inner level.
                Exception oExcActual = GetInnerException(oException);
                m_strInnerStacktrace = oExcActual.StackTrace;
                m_oException = oException.InnerException;
            }
            catch(System.ArgumentException oArgException) //Es wurde der falsche Parametertyp angegeben
            {
                // Invoke raises ArgumentException when the count or types in m_oParameter do not
                // match the method signature.
                log.Error("Es wurde ein falscher Parametertyp angegeben.", oArgException);
                m_oException = oArgException;
            }
        }

        /// <summary>
        /// Der Wert den die aufgerufene Methode ggf. zurückliefert.
        /// </summary>
        public Object ReturnValue
        {
            get { return m_oReturnValue; }
        }

        /// <summary>
        /// Die Exception die ggf. beim Aufruf der Methode geworfen wurde.
        /// </summary>
        public Exception Exception
        {
            get { return m_oException; }
        }

        /// <summary>
        /// Die Stacktrace der InnerException.
        /// </summary>
        public string InnerStacktrace
        {
            get { return m_strInnerStacktrace; }
        }

        /// <summary>
        /// Das Exception-Objekt das innerhalb der aufgerufenen Methode entstanden ist.
        /// </summary>
        /// <param name="oException">die umgebende Exception</param>
        private Exception GetInnerException(TargetInvocationException oException)
        {
            // Recurses through nested TargetInvocationExceptions, for example when the invoked
            // method itself invoked something via reflection. It returns the first inner exception
            // of another type, or null if there is none.
            Exception oInnerException = oException.InnerException;
            
            if (oInnerException is TargetInvocationException)
            {
                oInnerException = GetInnerException((TargetInvocationException)oInnerException);
            }

            return oInnerException;
        }

        /// <summary>
        /// Gibt einen String für den Fehlerreport zurück.
        /// </summary>
        public override string ToString()
        {
            if (m_oTarget != null && m_oDelegate != null)
                return m_oTarget.ToString() + " - " + m_oDelegate.ToString();

            return m_oDelegate.ToString();
        }

        /// <summary>
        /// The logger is named after the declaring type, found through reflection so the name needs
        /// no literal.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
