/*
 * Holds one character with a description and, optionally, the font to show it in; values are set
 * only through the constructors and are read-only afterwards, and Font stays null when the
 * two-argument constructor is used.
 */
using System;
using System.Windows.Media;

namespace SharedElements.CharMap {
	public class CharMapSymbol {
		private FontFamily m_oFontFamily;
		private char m_oChar;
		private string m_strDescription;

		public CharMapSymbol(char oChar, string strDescription) {
			this.m_oChar = oChar;
			this.m_strDescription = strDescription;
		}

		public CharMapSymbol(FontFamily oFont, char oChar, string strDescription)
			: this(oChar, strDescription) {
			this.m_oFontFamily = oFont;
		}

		public FontFamily Font {
			get {
				return this.m_oFontFamily;
			}
		}

		public char Char {
			get {
				return this.m_oChar;
			}
		}

		public string Description {
			get {
				return this.m_strDescription;
			}
		}
	}
}
