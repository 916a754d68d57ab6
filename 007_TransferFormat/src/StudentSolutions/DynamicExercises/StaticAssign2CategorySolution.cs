/*
 * A serializable solution type that adds no members or behavior to StaticDynamicExerciseSolution.
 */
using System;
using System.Windows;

using TransferFormat.ContentType;
namespace TransferFormat.StudentSolutions.DynamicExercises
{
	/// <summary>
	/// Description of StaticAssign2CategorySolution.
	/// </summary>
	[System.Serializable()]
	public class StaticAssign2CategorySolution : StaticDynamicExerciseSolution
	{
		public StaticAssign2CategorySolution()
		{}
	}
}
