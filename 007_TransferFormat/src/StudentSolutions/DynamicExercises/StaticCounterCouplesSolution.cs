/*
 * Serializable solution class that adds no members to StaticDynamicExerciseSolution.
 */
using System;

namespace TransferFormat.StudentSolutions.DynamicExercises
{
    [Serializable]
    public class StaticCounterCouplesSolution : StaticDynamicExerciseSolution
    {
    }
}
