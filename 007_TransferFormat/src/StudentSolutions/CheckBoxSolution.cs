using System;
using System.Xml.Serialization;

namespace TransferFormat.StudentSolutions
{
	/// <summary>
	/// Solution for a <see cref="ContentType.CheckBox"/> inputelement.
	/// </summary>
	[Serializable()]
	public class CheckBoxSolution : InputElementSolution
	{
		private bool m_bAnswer;

		/// <summary>
		/// Initializes a new instance of the <see cref="CheckBoxSolution"/> class.
		/// </summary>
		public CheckBoxSolution()
		{

		} // CheckBoxSolution()

		/// <summary>
		/// Initializes a new instance of the <see cref="CheckBoxSolution"/> class.
		/// </summary>
		/// <param name="strInputElementID">The ID of the inputelement this solution belongs to.</param>
		/// <param name="bAnswer">The answer of the student.</param>
		public CheckBoxSolution(string strInputElementID, bool bAnswer) :
			base(strInputElementID)
		{
			// Defaults to false when built with the parameterless constructor, so an unchecked box
			// and a missing answer look the same.
			m_bAnswer = bAnswer;
		} // CheckBoxSolution(string, bool)

		/// <summary>
		/// da Checkbox Beantwortet
		/// </summary>
		[XmlElement(Order = 1)]
		public bool Answer
		{
			get { return m_bAnswer; }
			set { m_bAnswer = value; }
		} // Answer
	} // CheckBoxSolution
} // StudentSolutions
