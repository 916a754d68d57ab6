using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using TransferFormat.ContentType;

namespace TransferFormat.StudentSolutions
{
	/// <summary>
	/// Gibt einen Antwortmöglichkeit, die im Übungsslementen vorhanden war.
	/// Contained by DragBox, DropTargetQuestion
	/// </summary>
	[Serializable()]
	public class DropTargetSolution : InputElementSolution
	{
		private List<DropTargetElementSolution> m_oAnswers;

		/// <summary>
		/// Initializes a new instance of the <see cref="DropTargetSolution"/> class.
		/// </summary>
		public DropTargetSolution()
		{
			// Only the parameterless constructor creates an empty list; the other one stores
			// whatever list it is given, including null.
			m_oAnswers = new List<DropTargetElementSolution>();
		} // DropTargetSolution()

		/// <summary>
		/// Initializes a new instance of the <see cref="DropTargetSolution"/> class with its arguments.
		/// </summary>
		/// <param name="strInputElementID">the id of the inputElement, which this solution contains.</param>
		/// <param name="oAnswers">The listing of the answers, which were found in the DropBox in the exercise.</param>
		public DropTargetSolution(string strInputElementID, List<DropTargetElementSolution> oAnswers) :
			base(strInputElementID)
		{
			// The caller's list is stored as is, so later changes through either reference show up
			// in both.
			m_oAnswers = oAnswers;
		} // DropTargetSolution(string, List<DropTargetElementSolution>)

		/// <summary>
		/// Liste mit Kopien der Objekte, die im Übungselement in der DropBox als Löwung vorhanden waren
		/// </summary>
		[XmlElement(Order = 1)]
		public List<DropTargetElementSolution> Answers
		{
			get { return m_oAnswers; }
			set { m_oAnswers = value; }
		} // Answers

		/// <summary>
		/// Removes the specified answer from the list.
		/// </summary>
		/// <param name="oSolutionObject">The answer, which should be removed.</param>
		public void RemoveAnswer(DropTargetElementSolution oSolutionObject)
		{
			if (Answers != null)
			{
				// Iterating over a copy means removing an item does not break the enumeration.
				foreach (DropTargetElementSolution oAnswer in Answers.ToArray())
				{
					// Matching is by InputElementID, not by reference, and only the first match is
					// removed.
					if (oAnswer.InputElementID == oSolutionObject.InputElementID)
					{
						Answers.Remove(oAnswer);
						break;
					}
				} // foreach
			} // if
		} // RemoveAnswer(DropTargetElementSolution)

		/// <summary>
		/// Adds the specified answer to the list.
		/// </summary>
		/// <param name="oSolutionObject">The answer, which should be added.</param>
		public void AddAnswer(DropTargetElementSolution oSolutionObject)
		{
			if (Answers == null)
			{
				Answers = new List<DropTargetElementSolution>();
			}
			// An answer is skipped if an entry with the same ID is already there, so IDs stay
			// unique within the list.
			if (!ContainsAnswer(oSolutionObject.InputElementID))
			{
				Answers.Add(oSolutionObject);
			}
		} // AddAnswer(DropTargetElementSolution)

		/// <summary>
		/// Indicates whether the answer with the specified <see cref="InputElementSolution.InputElementID">ID</see> exists in the list.
		/// </summary>
		/// <param name="strElementID">The ID of the searched dropelement.</param>
		/// <returns>true, if the answer exists. Otherwise - false.</returns>
		public bool ContainsAnswer(string strElementID)
		{
			// Unlike AddAnswer, this does not handle a null list and will throw if Answers is
			// null.
			foreach (DropTargetElementSolution oElement in Answers)
			{
				if (oElement.InputElementID == strElementID)
				{
					return true;
				}
			} // foreach
			return false;
		} // ContainsAnswer(string)

		/// <summary>
		/// Tries to get a <see cref="DropTargetElementSolution"/>, that refers to the <see cref="DisplayElement"/> with the specified "Name".
		/// </summary>
		/// <param name="oDisplayElement">The inputelement, that tries to find its solution.</param>
		/// <param name="oElementSolution">If the element had a solution, this contains the <see cref="DropTargetElementSolution"/>.</param>
		/// <returns>true - if the solution was found.<br>false - otherwise.</br></returns>
		public bool TryGetSolutionObject(DisplayElement oDisplayElement, out DropTargetElementSolution oElementSolution)
		{
			// Matches InputElementID against the display element's Name and returns the first hit.
			foreach (DropTargetElementSolution oAnswer in Answers)
			{
				if (oAnswer.InputElementID == oDisplayElement.Name)
				{
					oElementSolution = oAnswer;
					return true;
				}
			} // foreach
			oElementSolution = null;
			return false;
		} // TryGetSolutionObject(DisplayElement, out DropTargetElementSolution)
	} // DropTargetSolution
} // TransferFormat.StudentSolutions
