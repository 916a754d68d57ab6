#region

using System;
#endregion

namespace SharedElements.Events
{
	/// <summary>
	/// Crossword Key Event Args. Used for Crossword Key Events.
	/// </summary>
	public class CrosswordKeyEventArgs : EventArgs
	{
		private CrosswordKey m_eCrosswordKey; //!< Member Variable containing the key which function should be executed.

		/// <summary>
		/// Constructor which initializes CrosswordKeyEventArgs.
		/// </summary>
		/// <param name="oKey">The pressed key.</param>
		public CrosswordKeyEventArgs(CrosswordKey oKey)
		{
			m_eCrosswordKey = oKey;
		}

		/// <summary>
		/// Gets or sets the Key. The function which should be executed.
		/// </summary>
		/// <value>The key.</value>
		public CrosswordKey Key
		{
			get
			{
				return m_eCrosswordKey;
			}
			set
			{
				m_eCrosswordKey = value;
			}
		}

		/// <summary>
		/// Names the actions the key event asks for, not the physical keys.
		/// </summary>
		public enum CrosswordKey
		{
			Up,
			Down,
			Left,
			Right,
			Back,
			Tab,
			ShiftTab,
			Enter
		} ;
	}
}
