using System;

namespace SharedElements.CharMap
{
    /// <summary>
    /// CharMapSymbolEventArgs
    /// </summary>
    public class CharMapSymbolEventArgs : EventArgs
    {
        /// <summary>
        /// the symbol
        /// </summary>
        private CharMapSymbol m_oSymbol;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="oSymbol"></param>
        public CharMapSymbolEventArgs(CharMapSymbol oSymbol)
        {
            // Stored as given, and null is not rejected.
            m_oSymbol = oSymbol;
        }

        /// <summary>
        /// gets selected entity
        /// </summary>
        public CharMapSymbol Symbol
        {
            get
            {
                return m_oSymbol;
            }
        }
    }
}
