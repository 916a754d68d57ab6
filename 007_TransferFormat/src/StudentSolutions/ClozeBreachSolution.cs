/*
 * Records one cloze gap: the chosen entries in the solution and student lists as indices, their
 * texts, and the alternative solutions. Plain properties with no change notification.
 */
using System;

namespace TransferFormat.StudentSolutions
{
    [Serializable]
    public class ClozeBreachSolution : InputElementSolution
    {
        public ClozeBreachSolution() : base() { }



        /// <summary>
        /// gibt die von der Liste "BreachSolution" bzw. "BreachStudent" an, welcher Eintrag hier gespeichert wurde
        /// </summary>
        [System.Xml.Serialization.XmlElement(Order = 1)]
        public int SolutionIndex
        {
            get { return m_iSolutionIndex; }
            set
            {
                if (m_iSolutionIndex != value)
                {
                    m_iSolutionIndex = value;
                }
            }
        }
        [System.Xml.Serialization.XmlElement(Order = 2)]
        public int StudentIndex
        {
            get { return m_iStudentIndex; }
            set
            {
                if (m_iStudentIndex != value)
                {
                    m_iStudentIndex = value;
                }
            }
        }
        [System.Xml.Serialization.XmlElement(Order = 3)]
        public String SolutionText
        {
            get { return m_strSolutionText; }
            set
            {
                if (m_strSolutionText != value)
                {
                    m_strSolutionText = value;
                }
            }
        }
        [System.Xml.Serialization.XmlElement(Order = 4)]
        public String StudentText
        {
            get { return m_strStudentText; }
            set
            {
                if (m_strStudentText != value)
                {
                    m_strStudentText = value;
                }
            }
        }
        /// <summary>
        /// The array is stored and returned by reference, not copied.
        /// </summary>
        [System.Xml.Serialization.XmlArray(Order = 5)]
        public String[] AlternativSolutions
        {
            get { return m_aAlternativSolutions; }
            set
            {
                if (m_aAlternativSolutions != value)
                {
                    m_aAlternativSolutions = value;
                }
            }
        }
                private String m_strSolutionText;
                private String m_strStudentText;
                private String[] m_aAlternativSolutions;
/// <summary>
/// -1 marks that no entry from the list has been chosen yet; the same holds for the student index.
/// </summary>
private int m_iSolutionIndex = -1;
        private int m_iStudentIndex = -1;
    }
}
