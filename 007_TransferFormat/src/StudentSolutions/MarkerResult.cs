using System;
using System.Windows.Documents;

using TransferFormat.ContentType;

namespace TransferFormat.StudentSolutions
{
    /// <summary>
    /// Gibt zu einem Bereich im Text an, wie die Korrektur des Schüler-Markierungen war.
    /// </summary>
    public class MarkerResult : InputElementSolution, IDisposable
    {
        /// <summary>
        /// Holds a WPF TextRange, which ties this result to a live document; it is not serialized
        /// here.
        /// </summary>
        private TextRange m_oRange;
        #region --- Dispose ---
        private Boolean disposed = false;

        /// <summary>
        /// Gibt an, ob bereits ein Aufruf auf die Dispose Methodestattgefunden hat.
        /// </summary>
        protected Boolean Disposed
        {
            get
            {
                return this.disposed;
            }
        }

        /// <summary>
        /// gibt alle Ressourcen frei
        /// </summary>
        public void Dispose()
        {
            // SuppressFinalize after disposing avoids the finalizer running a second, redundant
            // pass.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Gibt alle Ressourcen frei
        /// </summary>
        /// <param name="disposing">Gibt an, ob ein Dispose oder Finalize Aufruf Dispose auslöste.</param>
        protected virtual void Dispose(Boolean disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Releasing the reference lets the document be collected; Range returns null
                    // afterwards.
                    m_oRange = null;
                }
                
                this.disposed = true;
            }
        }

        ~MarkerResult()
        {
            // Finalizer path passes false so no managed references are touched.
            this.Dispose(false);
        }


        #endregion --- Dispose ---


        #region --- Konstruktoren ---
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="oStart">Start des Bereichs, für den das Ergebnis berechnet wurde</param>
        /// <param name="oEnd">Ende des Bereichs, für den das Ergebnis berechnet wurde</param>
        /// <param name="oState">AnswerState des Bereichs</param>
        public MarkerResult(TextPointer oStart, TextPointer oEnd, AnswerState oState)
            : this(new TextRange(oStart, oEnd), oState)
        { }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="oRange">Bereich, für den das Ergebnis berechnet wurde</param>
        /// <param name="oState">AnswerState des Bereichs</param>
        public MarkerResult(TextRange oRange, AnswerState oState)
        {
            // The range is stored as passed; null is not rejected.
            m_oRange = oRange;
            this.AnswerState = oState;
        }
        #endregion --- Konstruktoren ---


        #region --- Public Properties ---
        /// <summary>
        /// Gibt den Textrange zurück, zu dem das MarkerResult gehört.
        /// </summary>
        public TextRange Range
        {
            get
            {
                return m_oRange;
            }
        }
        #endregion --- Public Properties ---
    }
}
