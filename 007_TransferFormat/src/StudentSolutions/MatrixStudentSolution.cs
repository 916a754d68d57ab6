/*
 * Serializable solution class that adds no members to StudentContentTypeExerciseSolution.
 */
using System;

namespace TransferFormat.StudentSolutions
{
    [Serializable]
    public class MatrixStudentSolution : StudentContentTypeExerciseSolution
    {
    }
}
