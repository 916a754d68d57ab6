using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace TransferFormat.StudentSolutions
{
	/// <summary>
	/// Speichert die Lösung eines Wortes im Kreuzworträtsel
	/// </summary>
	[Serializable]
	public class CrosswordWordSolution : InputElementSolution
	{
		#region member variables
		/// <summary>
		/// Letters the student has typed; char.MinValue marks an empty cell.
		/// </summary>
		private Char[] m_aAnswer;
		#endregion

		/// <summary>
		/// Standard Kontruktor
		/// </summary>
		public CrosswordWordSolution()
			: base()
		{ }

		#region properties
		/// <summary>
		/// Antwort des Benutzers
		/// </summary>
		[XmlElement(Order = 1)]
		public Char[] Answer
		{
			get { return m_aAnswer; }
			set
			{
				// Compared by reference, so changing letters inside the same array raises no
				// notification.
				if (m_aAnswer != value)
				{
					m_aAnswer = value;
					OnPropertyChanged("Answer");
				}
			}
		}

		/// <summary>
		/// erstellt einen String aus der momentanen Antwort des Schülers,
		/// wobei leere Buchstaben durch '_' dargestellt werden.
		/// </summary>
		[XmlIgnore]
		public string AnswerString
		{
			// Requires Answer to be set. Each empty cell appears as '_', for example { 'A', '\0',
			// 'T' } gives "A_T".
			get
			{
				StringBuilder oBuilder = new StringBuilder();
				foreach (char cBuchstaben in m_aAnswer)
				{
					if (cBuchstaben == char.MinValue)
					{
						oBuilder.Append("_");
					}
					else
					{
						oBuilder.Append(cBuchstaben);
					}
				}
				return oBuilder.ToString();
			}
		}
		#endregion
	}
}
