/*
 * Non-abstract base for the exercise factories that FactoryHandlerBase.GetFactory returns,
 * carrying only the dispose pattern. Dispose runs Dispose(true) and suppresses finalization, the
 * finalizer runs Dispose(false), and in both cases only the disposed flag changes.
 */
using System;

namespace LiftTrainerContent.Data
{
    public class ExerciseFactoryBase : IDisposable
    {
        bool m_bDisposed;

        #region IDisposable Members
        protected bool Disposed
        {
            get { return m_bDisposed; }
            set { m_bDisposed = value; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!this.m_bDisposed)
            {
                Disposed = true;
            }
        }

        ~ExerciseFactoryBase()
        {
            Dispose(false);
        }
        #endregion
    }
}
