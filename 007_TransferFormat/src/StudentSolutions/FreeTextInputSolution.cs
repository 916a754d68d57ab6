using System;
using System.Xml.Serialization;

namespace TransferFormat.StudentSolutions
{
	/// <summary>
	/// Enthält die Lösung für eine FreeTextInput
	/// </summary>
	[Serializable()]
	public class FreeTextInputSolution : InputElementSolution
	{
		private string m_strAnswer;

		/// <summary>
		/// Initializes a new instance of the <see cref="FreeTextInputSolution"/>.
		/// </summary>
		public FreeTextInputSolution()
		{

		} // FreeTextInputSolution()

		/// <summary>
		/// Initializes a new instance of the <see cref="FreeTextInputSolution"/>.
		/// </summary>
		/// <param name="strInputElementID">The ID of the element, that contains this solution.</param>
		/// <param name="strAnswer">The answer, which the student typed in.</param>
		public FreeTextInputSolution(string strInputElementID, string strAnswer) :
			base(strInputElementID)
		{
			// Answer raises no PropertyChanged, unlike the base class properties.
			m_strAnswer = strAnswer;
		} // FreeTextInputSolution(string, string)

		/// <summary>
		/// Answer, which the student typed in
		/// </summary>
		[XmlElement(Order = 1)]
		public string Answer
		{
			// Setting the answer raises no change event, so bound views are not refreshed by it.
			get { return m_strAnswer; }
			set { m_strAnswer = value; }
		} // Answer
	} // FreeTextInputSolution
} // TransferFormat.StudentSolutions
