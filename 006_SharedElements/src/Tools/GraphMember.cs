/*
 * Holds one correct translation and the answer offsets where it occurs, letting the translation
 * check find where a match ends, flag it as in use on the current path and drop offsets that lead
 * nowhere.
 */
using System;
using System.Collections.Generic;

namespace SharedElements.Tools
{
    class GraphMember
    {
        private List<int> m_oPositionList = new List<int>();
        private string m_strSolutionString;
        private bool m_bIsUsed;

        public GraphMember(string strSolutionString)
        {
            m_strSolutionString = strSolutionString;
        }

        public void addPosition(int iPosition)
        {
            m_oPositionList.Add(iPosition);
        }

        // removes postion and returns true if m_oPositionList is empty
        public bool removePosition(int iPosition)
        {
            m_oPositionList.Remove(iPosition);
            return m_oPositionList.Count == 0;
        }

        /// <summary>
        /// Start 4 with "ABC" gives 7, the index of the following comma or the answer end; a start
        /// that was never recorded gives -1.
        /// </summary>
        public int getEndPosition(int iPosition)
        {
            if (m_oPositionList.Contains(iPosition))
            {
                return iPosition + m_strSolutionString.Length;
            }
            else
            {
                return -1;
            }
        }

        public bool isMultiUsable
        {
            get { return m_oPositionList.Count > 1; }
        }

        /// <summary>
        /// Set while a search path uses this member and cleared again when that path fails.
        /// </summary>
        public bool isUsed
        {
            get { return m_bIsUsed; }
            set { m_bIsUsed = value; }
        }

        public string SolutionString
        {
            get { return m_strSolutionString; }
        }
    }
}
