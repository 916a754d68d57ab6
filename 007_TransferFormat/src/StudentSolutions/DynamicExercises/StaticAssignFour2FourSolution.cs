using System;

namespace TransferFormat.StudentSolutions.DynamicExercises
{
    /// <summary>
    /// Student solution for the static assign four to four exercise
    /// </summary>
    [Serializable]
    public class StaticAssignFour2FourSolution : StaticDynamicExerciseSolution
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public StaticAssignFour2FourSolution()
        {
        }
    }
}
