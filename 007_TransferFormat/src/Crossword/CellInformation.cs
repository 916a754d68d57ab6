/*
 * Holds one crossword cell as a character with its row and column, all serialized to XML and
 * starting as null, 0 and 0. Copy duplicates the three fields into a new instance, and print
 * preparation can blank the character.
 */
using System;
using System.Xml.Serialization;

namespace TransferFormat.Crossword
{
    [Serializable]
    public class CellInformation
    {
        int m_iRow = 0, m_iColumn = 0;
        string m_strCharacter = null;

        [XmlElement(Order = 1)]
        public string Character
        {
            get { return m_strCharacter; }
            set
            {
                m_strCharacter = value;
            }
        }
        [XmlElement(Order=2)]
        public int Column
        {
            get { return m_iColumn; }
            set { 
                m_iColumn = value;
            }
        }
        [XmlElement(Order=3)]
        public int Row
        {
            get { return m_iRow; }
            set { 
                m_iRow = value;
            }
        }

        public CellInformation Copy()
        {
            var oCellInformation = new CellInformation();
            DoCopy(oCellInformation);
            return oCellInformation;
        }
        protected void DoCopy(CellInformation oCopy)
        {
            oCopy.m_iRow = m_iRow;
            oCopy.m_iColumn = m_iColumn;
            oCopy.m_strCharacter = m_strCharacter;
        }

        public void ModifyForPrint(bool bHideSolution, bool bHideBackground, bool bFontcolorBlack)
        {
            // When the solution is hidden, any non-empty character becomes a single space, while a
            // null or empty character stays as it is. The background and font color flags are not
            // used here.
            if (bHideSolution && !string.IsNullOrEmpty(m_strCharacter))
            {
                m_strCharacter = " ";
            }
        }
    }
}
