/*
 * Stores the student's answers of a one-from-four exercise as an array of AnswerType values.
 */
using System;
using System.Xml.Serialization;

namespace TransferFormat.StudentSolutions.DynamicExercises
{
	/// <summary>
	/// Summary description for OneFromFourSolution.
	/// </summary>
	[Serializable]
	public class StaticOneFromFourSolution : DynamicTimeExerciseStudentSolution
	{
		public enum AnswerType
		{
			Undefined,
			None,
			CorrectAnswer,
			WrongAnswer1,
			WrongAnswer2,
			WrongAnswer3
		}
		
		private AnswerType[] m_aStudentAnswers;
		
		public StaticOneFromFourSolution()
		{
		}
		
		#region Props

		[XmlElement(Order=1)]
		public AnswerType[] StudentAnswers
		{
			get{return m_aStudentAnswers;}
			set{ 
			// The event fires only when a different array is assigned. Changing elements in place
			// raises nothing.
			if (m_aStudentAnswers!=value){
			m_aStudentAnswers=value;OnPropertyChanged("StudentAnswers");}}
		}

		#endregion
	}
}
