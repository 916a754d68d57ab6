/*
 * Abstract base for dictionary lookups: subclasses implement Search, which takes a search string
 * and a series code and returns matching entries, while the base supplies the usual dispose
 * pattern.
 */
using System;
using System.Collections.Generic;
using LiftTrainerContent.Data.Objects;

namespace LiftTrainerContent.Data
{
    public abstract class DictionaryFactoryBase : IDisposable
    {
        bool m_bDisposed;
        public abstract List<DictionarySearchResult> Search(string strSearch, string strSeriesCode);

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

        /// <summary>
        /// Only sets the disposed flag, and only the first time; subclasses can read Disposed to
        /// see whether cleanup already ran.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.m_bDisposed)
            {
                m_bDisposed = true;
            }
        }

        ~DictionaryFactoryBase()
        {
            Dispose(false);
        }
        #endregion
    }
}
