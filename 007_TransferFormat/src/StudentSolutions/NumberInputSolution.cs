using System;
using System.Xml.Serialization;
namespace TransferFormat.StudentSolutions
{
	/// <summary>
	/// Stores the input values of an InputElement.
	/// </summary>
	[Serializable]
	public class NumberInputSolution : InputElementSolution
	{
		#region Fields (2)

        /// <summary>
        /// Stored as typed text without parsing, so any input, including an empty string, is kept
        /// as entered.
        /// </summary>
        private string m_strAnswerNumber;
        private string m_strAnswerUnit;
		#endregion Fields
		#region Constructors (2)

		/// <summary>
		/// Public constructor.
		/// </summary>
        public NumberInputSolution() : base() { }
        /// <summary>
        /// Konstruktor zum erstellen einer NumberInputSolution
        /// </summary>
        /// <param name="strInputElementID">Die ElementID des entsprechenden Inputelements</param>
        /// <param name="strAnswerNumber">Die Zahl, die eingegeben wurde</param>
        /// <param name="strAnswerUnit">Die Einheit, die eingegeben wurde</param>
        public NumberInputSolution(string strInputElementID, string strAnswerNumber, string strAnswerUnit)
			: base(strInputElementID)
		{
            // Both values are stored without validation; null is allowed.
            m_strAnswerNumber = strAnswerNumber;
            m_strAnswerUnit = strAnswerUnit;

            }
		#endregion Constructors

		#region Properties (4) 


        /// <summary>
        /// Das Feld <c>m_strAnswerNumber</c> implementiert das Attribut <see cref="AnswerNumber"/>.
        /// </summary>
        [XmlElement(Order = 1)]
        public string AnswerNumber
        {
            get
            {
                return this.m_strAnswerNumber;
            }
            set
            {
                this.m_strAnswerNumber = value;
            }
        }
        /// <summary>
        /// Das Feld <c>m_strAnswerUnit</c> implementiert das Attribut <see cref="AnswerUnit"/>.
        /// </summary>
        [XmlElement(Order = 2)]
        public string AnswerUnit
        {
            get
            {
                return this.m_strAnswerUnit;
            }
            set
            {
                this.m_strAnswerUnit = value;
            }
        }


		#endregion Properties
    }
}
