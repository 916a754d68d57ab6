/*
 * Student answers for a crossword, held as word answers keyed by word number plus a separate
 * answer for the resolution word. The keyed list is not written to XML directly; it is written as
 * an array and rebuilt from that array on load. The two Get methods return the stored answer, or
 * create, store and return an empty one sized to the solution word's text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Collections;
using TransferFormat.Crossword;

namespace TransferFormat.StudentSolutions
{
    [Serializable]
    public class CrosswordStudentSolution : StudentExerciseSolution
    {
        /// <summary>
        /// The list is sorted by word number, so the serialized array comes out in ascending word
        /// order.
        /// </summary>
        SortedList<int, CrosswordWordSolution> m_oWords;
        CrosswordWordSolution m_oResolutionAnswer;

        public CrosswordStudentSolution()
        {
            m_oWords = new SortedList<int, CrosswordWordSolution>();
        }

        [XmlIgnore]
        public SortedList<int, CrosswordWordSolution> Answers
        {
            get { return m_oWords; }
            set
            {
                // Replacing the list raises no change notification, unlike ResolutionAnswer.
                if (!object.ReferenceEquals(m_oWords, value))
                {
                    m_oWords = value;
                }
            }
        }

        [XmlArray(Order = 1)]
        public CrosswordWordSolution[] AnswersForSerialize
        {
            // Only the values are written; each keeps its word number in InputElementID.
            get { return m_oWords.Values.ToArray(); }
            set { 
                m_oWords = new SortedList<int,CrosswordWordSolution>();
                if(value != null){
                    // The keys come back from InputElementID; answers stored without it are
                    // numbered from 1 in array order.
                    int iCounter = 1;
                    foreach (var oItem in value)
                    {
                        int iWordNumber;
                        // Example: IDs "3", "x" and "7" give the keys 3, 2 and 7, because "x"
                        // falls back to the counter value. A repeated key makes Add throw.
                        m_oWords.Add(int.TryParse(oItem.InputElementID, out iWordNumber) ? iWordNumber : iCounter, oItem);
                        iCounter++;
                    }
                }
            }
        }
        [XmlElement(Order=2)]
        public CrosswordWordSolution ResolutionAnswer
        {
            get { return m_oResolutionAnswer; }
            set { 
                if(!object.ReferenceEquals(m_oResolutionAnswer,value)){
                    m_oResolutionAnswer = value;
                    OnPropertyChanged("ResolutionAnswer");
                }
            }
        }

        public CrosswordWordSolution GetWordSolution(int iWordNumber, CrosswordWord oSolutionWord)
        {
            CrosswordWordSolution oSolution;
            // A missing word gets a new answer whose ID is the word number and whose character
            // array has one empty slot per letter of the solution text, for example length 5 for a
            // five-letter word. The answer is stored, so later calls return the same object.
            if (!m_oWords.TryGetValue(iWordNumber, out oSolution))
            {
                oSolution = new CrosswordWordSolution();
                oSolution.InputElementID = iWordNumber.ToString();
                oSolution.Answer = new char[oSolutionWord.Text.Length];
                m_oWords.Add(iWordNumber, oSolution);
            }
            return oSolution;
        }

        public CrosswordWordSolution GetResolutionWordSolution(CrosswordWord oSolutionWord)
        {
            // The resolution answer is created once through the field, so no change notification
            // is raised. It is given no InputElementID.
            if (m_oResolutionAnswer == null)
            {
                m_oResolutionAnswer = new CrosswordWordSolution();
                m_oResolutionAnswer.Answer = new char[oSolutionWord.Text.Length];
            }
            return m_oResolutionAnswer;
        }

    }
}
