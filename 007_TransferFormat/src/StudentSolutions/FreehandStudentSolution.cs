/*
 * XmlInclude lets XmlSerializer write and read a GeometryStudentSolution wherever this type is
 * declared.
 */
using System;
using System.Xml.Serialization;

namespace TransferFormat.StudentSolutions
{
    [Serializable]
    [XmlInclude(typeof(GeometryStudentSolution))]
    public class FreehandStudentSolution : StudentContentTypeExerciseSolution
    {
        public FreehandStudentSolution() : base() { }
    }
}
