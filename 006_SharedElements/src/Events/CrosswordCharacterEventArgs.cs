using System;

namespace SharedElements.Events
{
    /// <class>CrosswordCharacterEventArgs</class>
    /// <summary>
    /// A character event description.
    /// </summary>
    public class CrosswordCharacterEventArgs : EventArgs
	{
        /// <value>The Key value.</value>
		private string m_strKey;

        /// <returns>An initiated object.</returns>
        /// <summary>
        /// Instantiates an object.
        /// </summary>
        /// <param name="strKey">The Key value.</param>
		public CrosswordCharacterEventArgs(string strKey)
		{
			this.m_strKey = strKey;
		}

        /// <value>The Key value.</value>
        public string Key
		{
			get 
            { 
                return this.m_strKey; 
            }
			set 
            { 
                this.m_strKey = value; 
            }
		}
	}
}
