using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using TransferFormat.ContentType;

namespace TransferFormat.StudentSolutions
{
    /// <summary>
    /// Eine Auswertung einer Übung mit ContentTypen..
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(DynamicTimeExerciseStudentSolution))]
    [XmlInclude(typeof(StudentSolutions.DynamicExercises.StaticDynamicExerciseSolution))]
    [XmlInclude(typeof(FreehandStudentSolution))]
    [XmlInclude(typeof(MatrixStudentSolution))]
    public class StudentContentTypeExerciseSolution : StudentExerciseSolution
    {
        private List<InputElementSolution> m_oInputElementSolution;
        private List<DropTargetElementSolution> m_oNotAssignedDropElements = new List<DropTargetElementSolution>();

        #region --- Konstruktoren ---
        /// <summary>
        /// Konstruktor nur für Schnittstellen.
        /// </summary>
        public StudentContentTypeExerciseSolution()
        {
        }
        #endregion --- Konstruktoren ---

        #region --- Öffentliche Eigenschaften ---
        /// <summary>
        /// Gibt die Reihenfolge der Bildentstehung an.
        /// </summary>
        [XmlArray(Order = 1)]
        public List<InputElementSolution> InputElementSolution
        {
            get
            {
                return m_oInputElementSolution;
            }
            set
            {
                m_oInputElementSolution = value;
            }
        }

        /// <summary>
        /// Enthält die Drop-Elemente, die keine zuordenbare Drag-Item besitzen. Wird verwendet, um 
        /// die Drop-Items an der richtigen Stelle in der UserControl zu lassen.
        /// </summary>
        [XmlElement(Order = 2)]
        public List<DropTargetElementSolution> NotAssignedDropElements
        {
            get
            {
                return m_oNotAssignedDropElements;
            }
            set
            {
                m_oNotAssignedDropElements = value;
            }
        }

        /// <summary>
        /// Gibt zurück, ob keine weiteren AnswerStates vorhanden sind, die analysiert werden müssen oder nicht.
        /// </summary>
        [XmlIgnore]
        public Boolean IsCompleteAnalyzed
        {
            get
            {
                // Throws when InputElementSolution is null; an empty list counts as complete.
                foreach (InputElementSolution element in this.InputElementSolution)
                {
                    if (element.AnswerState == AnswerState.None)
                        return false;
                }
                return true;
            }
        }

        #endregion --- Öffentliche Eigenschaften ---
    }
}
