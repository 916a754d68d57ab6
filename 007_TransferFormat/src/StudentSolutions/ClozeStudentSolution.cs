using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

namespace TransferFormat.StudentSolutions
{
    /// <summary>
    /// Enthält die Lösung eines Schülers für eine Lückentext-Aufgabe
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(ClozeMarkStudentSolution))]
    public class ClozeStudentSolution : StudentExerciseSolution
    {
        /// <summary>
        /// Keyed by the student's slot index; a slot holds at most one answer.
        /// </summary>
        private SortedList<int, ClozeBreachSolution> m_oBreachSolutions;
        private List<ClozeBreachSolution> m_oNotAssignedDropElements;

        #region --- Konstruktoren ---
        /// <summary>
        /// Konstruktor
        /// </summary>
        public ClozeStudentSolution()
        {
            m_oBreachSolutions = new SortedList<int, ClozeBreachSolution>();
            m_oNotAssignedDropElements = new List<ClozeBreachSolution>();
        }
        #endregion --- Konstruktoren ---

        #region --- Properties ---

        /// <summary>
        /// Enthält die Lösung eines Schülers für eine Lückentext-Aufgabe
        /// </summary>
        [XmlIgnore()]
        public System.Collections.Generic.SortedList<int, ClozeBreachSolution> Answers
        {
            get
            {
                return m_oBreachSolutions;
            }
            set
            {
                if (!Object.ReferenceEquals(m_oBreachSolutions, value))
                {
                    m_oBreachSolutions = value;
                }
            }
        }

        /// <summary>
        /// Eine Lösungsantwort eines Schülers für eine Lückentext-Aufgabe
        /// </summary>
        [XmlArray(Order = 1)]
        public ClozeBreachSolution[] AnswersForSerialize
        {
            get
            {
                // Emits the values in key order; the keys are rebuilt from StudentIndex on load.
                return m_oBreachSolutions.Values.ToArray();
            }
            set
            {
                // Duplicate StudentIndex values in the XML make Add throw during deserialization.
                m_oBreachSolutions = new SortedList<int, ClozeBreachSolution>();
                if (null != value)
                {
                    foreach (ClozeBreachSolution s in value)
                    {
                        m_oBreachSolutions.Add(s.StudentIndex, s);
                    } 
                }
            }
        }

        /// <summary>
        /// Enthält die Drop-Items, welchen keine Drop-Lücke zugewiesen werden konnten
        /// </summary>
        [XmlElement(Order = 2)]
        public List<ClozeBreachSolution> NotAssignedDropElements
        {
            get
            {
                return m_oNotAssignedDropElements;
            }
            set
            {
                if (!Object.ReferenceEquals(m_oNotAssignedDropElements, value))
                {
                    m_oNotAssignedDropElements = value;
                }
            }
        }
        #endregion --- Properties ---

        #region --- Methoden ---
        /// <summary>
        /// Setzt den Text der Drag-Items
        /// </summary>
        /// <param name="iIndex">der Index der Drag-Item in der Liste m_oBreachSolutions</param>
        /// <param name="strText">Der Text, der im Drag-Item angezeigt wird</param>
        public void SetStudentTextForBreachOnIndex(int iIndex, string strText)
        {
            ClozeBreachSolution oSolution = this.GetClozeBreachSolution(iIndex);
            if (null != oSolution)
            {
                oSolution.StudentText = strText;
            }
        }

        /// <summary>
        /// Setzt den Index, welcher das Drop-Element zu einem Anwort-Item in der Liste m_oBreachSolutions zuordnet
        /// </summary>
        /// <param name="oAnswer">Das Drop-Item, welches einen Index bekommen soll</param>
        /// <param name="iIndex">Der Index des Drop-Items</param>
        public void SetIndexForAnswer(ClozeBreachSolution oAnswer, int iIndex)
        {
            // An index of -1 means removing oAnswer from its slot; any other index places it
            // there.
            if (iIndex != -1)
            {
                // Any item already in the target slot is evicted to the unassigned list first, so
                // Add cannot hit a duplicate key.
                ClozeBreachSolution oOldSolution = this.GetClozeBreachStudent(iIndex);
                if (null != oOldSolution)
                {
                    oOldSolution.StudentIndex = -1;
                    m_oBreachSolutions.Remove(iIndex);
                    m_oNotAssignedDropElements.Add(oOldSolution);
                }
                // With null oAnswer the call only empties the slot.
                if (null != oAnswer)
                {
                    if (Object.ReferenceEquals(this.GetClozeBreachStudent(oAnswer.StudentIndex), oAnswer))
                    {
                        m_oBreachSolutions.Remove(oAnswer.StudentIndex);
                    }
                    oAnswer.StudentIndex = iIndex;
                    // The answer may come from another slot; that slot key is removed above.
                    m_oNotAssignedDropElements.Remove(oAnswer);
                    m_oBreachSolutions.Add(iIndex, oAnswer);
                }
            }
            else
            {
                // oAnswer must not be null on this path.
                ClozeBreachSolution oOldSolution = this.GetClozeBreachStudent(oAnswer.StudentIndex);
                if (null != oOldSolution)
                {
                    int iOldIndex = oOldSolution.StudentIndex;
                    oOldSolution.StudentIndex = -1;
                    m_oBreachSolutions.Remove(iOldIndex);
                    m_oNotAssignedDropElements.Add(oOldSolution);
                }
            }
        }

        /// <summary>
        /// Gibt den Drag-Item mit einem bestimmten Lösungsindex zurück
        /// </summary>
        /// <param name="iSolutionIndex">der Lösungsindex des Drag-Items, welches zurück gegen wird</param>
        /// <returns>Das gesuchte Item. Wenn kein Drag-Item gefunden wurde, wird ein neues angelegt und zurück gegeben.</returns>
        public ClozeBreachSolution GetClozeBreachSolution(int iSolutionIndex)
        {
            // Negative indices are rejected; an unknown index creates a new unassigned item rather
            // than returning null.
            if (iSolutionIndex <= -1)
            {
                throw new ArgumentException("Der Wert für iIndex ist ungültig. Der Wert muss >= 0 sein");
            }

            foreach (ClozeBreachSolution s in m_oNotAssignedDropElements)
            {
                if (s.SolutionIndex == iSolutionIndex)
                    return s;
            }

            foreach (ClozeBreachSolution s in m_oBreachSolutions.Values)
            {
                if (s.SolutionIndex == iSolutionIndex)
                    return s;
            }

            ClozeBreachSolution oSolution = new ClozeBreachSolution();
            oSolution.SolutionIndex = iSolutionIndex;
            m_oNotAssignedDropElements.Add(oSolution);

            return oSolution;
        }

        /// <summary>
        /// Gibt den Drop-Item von m_oBreachSolutions an einem bestimmten Index zurück
        /// </summary>
        /// <param name="iIndex">der Index des Drop-Items, welches zurück gegen wird</param>
        /// <returns>Das gesuchte Item. Wenn kein Drop-Item gefunden wurde, wird null zurück gegeben.</returns>
        public ClozeBreachSolution GetClozeBreachStudent(int iIndex)
        {
            ClozeBreachSolution oSolution;
            // Returns null when the slot is empty.
            m_oBreachSolutions.TryGetValue(iIndex, out oSolution);
            return oSolution;
        }

        #endregion --- Methoden ---
    }
}
