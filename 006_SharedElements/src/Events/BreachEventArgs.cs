using System;
using TransferFormat.Cloze;

namespace SharedElements.Events
{
    /// <summary>
    /// Klasse zum Erzeugen und Bereitstellen von Events von Breach-Objekten.
    /// </summary>
    public class BreachEventArgs : EventArgs
    {
        private Breach m_oBreach;

        /// <summary>
        /// Konstruktor fuer BreachEventArgs
        /// </summary>
        /// <param name="oBreach">Breach-Objekt</param>
        public BreachEventArgs(Breach oBreach)
        {
            // The breach is stored as given, and null is accepted.
            m_oBreach = oBreach;
        }

        /// <summary>
        /// Breach-Objekt
        /// </summary>
        public Breach Breach
        {
            get
            {
                return m_oBreach;
            }
        }
    }
}
