/*
 * Records what a student changed on a geometry exercise in four lists: figures and elements the
 * student added, original figures deleted, and figure movements. All four start empty and are
 * written to XML as arrays in the given order. The add and remove methods keep the lists
 * consistent: removing a figure undoes the addition when the student added it, and otherwise
 * records a deletion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TransferFormat.GeometryObjects;
using TransferFormat.ContentType;
using System.Xml.Serialization;

namespace TransferFormat.StudentSolutions
{
    [Serializable]
    public class GeometryStudentSolution : FreehandStudentSolution
    {
        private List<TransferFigureBase> m_oNewStudentFigures;
        private List<ExerciseElement> m_oNewStudentElements;
        private List<TransferFigureBase> m_oDeletedFigures;
        private List<FigureMovement> m_oFigureMovements;

        public GeometryStudentSolution()
            : base()
        {
            m_oNewStudentFigures = new List<TransferFigureBase>();
            m_oNewStudentElements = new List<ExerciseElement>();
            m_oDeletedFigures = new List<TransferFigureBase>();
            m_oFigureMovements = new List<FigureMovement>();
        }

        [XmlArray(Order = 1)]
        public List<TransferFigureBase> NewStudentFigures
        {
            get
            {
                return m_oNewStudentFigures;
            }
            set
            {
                m_oNewStudentFigures = value;
            }
        }

        [XmlArray(Order = 2)]
        public List<ExerciseElement> NewStudentElements
        {
            get
            {
                return m_oNewStudentElements;
            }
            set
            {
                m_oNewStudentElements = value;
            }
        }

        [XmlArray(Order = 3)]
        public List<TransferFigureBase> DeletedFigures
        {
            get
            {
                return m_oDeletedFigures;
            }
            set
            {
                m_oDeletedFigures = value;
            }
        }

        [XmlArray(Order = 4)]
        public List<FigureMovement> FigureMovements
        {
            get
            {
                return m_oFigureMovements;
            }
            set
            {
                m_oFigureMovements = value;
            }
        }

        public void RemoveFigure(TransferFigureBase oFigure)
        {
            // A figure the student added is taken out of the added list and leaves no deletion
            // record, since it was never part of the exercise.
            if (m_oNewStudentFigures.Contains(oFigure))
            {
                m_oNewStudentFigures.Remove(oFigure);
            }
            else
            {
                // Other figures are recorded as deleted only once. The movement stored under the
                // figure's name is dropped so a deleted figure keeps no pending move; only the
                // first matching movement is removed.
                if (!m_oDeletedFigures.Contains(oFigure))
                {
                    m_oDeletedFigures.Add(oFigure);

                    FigureMovement oExisting;
                    if (TryGetFigureMovement(oFigure.Name, out oExisting))
                    {
                        m_oFigureMovements.Remove(oExisting);
                    }
                }
            }
        }

        public bool TryGetFigureMovement(String strFigureName, out FigureMovement oExisting)
        {
            // Linear search that matches Figurename exactly and case-sensitively. The first match
            // wins, so when several movements share a name, later ones are never returned.
            foreach (FigureMovement  oMovement in m_oFigureMovements)
            {
                if (oMovement.Figurename.Equals(strFigureName))
                {
                    oExisting = oMovement;
                    return true;
                }
            }

            oExisting = null;
            return false;
        }

        public void AddFigure(TransferFigureBase oFigure)
        {
            // There is no duplicate check; the same figure can be added twice, and RemoveFigure
            // then removes one entry.
            m_oNewStudentFigures.Add(oFigure);
        }

        public void RemoveElement(ExerciseElement oElement)
        {
            // Elements not in the added list are ignored. Unlike figures, no deletion is recorded
            // for them.
            if (m_oNewStudentElements.Contains(oElement))
            {
                m_oNewStudentElements.Remove(oElement);
            }
        }

        public void AddElement(ExerciseElement oElement)
        {
            m_oNewStudentElements.Add(oElement);
        }

        public bool IsStudentFigure(TransferFigureBase oFigure)
        {
            return m_oNewStudentFigures.Contains(oFigure);
        }

        public void AddFigureMovement(FigureMovement oMovement)
        {
            // Appends without replacing an earlier movement of the same figure.
            m_oFigureMovements.Add(oMovement);
        }

    }
}
