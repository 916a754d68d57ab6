using System;
using System.ComponentModel;
using System.Xml.Serialization;
using TransferFormat.ContentType;

namespace TransferFormat.StudentSolutions
{
	/// <summary>
	/// Describes an object, that could be solved by a student
	/// </summary>
	[XmlInclude(typeof(ClozeBreachSolution))]
	[XmlInclude(typeof(NumberInputSolution))]
	[XmlInclude(typeof(DropTargetSolution))]
	[XmlInclude(typeof(DropTargetElementSolution))]
	[XmlInclude(typeof(FreeTextInputSolution))]
	[XmlInclude(typeof(CheckBoxSolution))]
	[XmlInclude(typeof(DiagramSolution))]
	[XmlInclude(typeof(TextInputSolution))]
	[XmlInclude(typeof(CrosswordWordSolution))]
	[Serializable()]
	public abstract class InputElementSolution : INotifyPropertyChanged
	{
		/// <summary>
		/// The for Notifying about changes property events.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		private	string m_strInputElementID;
		private AnswerState m_eAnswerState;
		private string m_strMistakes;
		private string m_strEvaluaterComment;
		private string m_strInformation;

		/// <summary>
		/// A needed default constructor for an xml serialization constructor
		/// </summary>
		public InputElementSolution()
		{

		} // InputElementSolution()

		/// <summary>
		/// Default constructor
		/// Initializes a new instance of the <see cref="InputElementSolution"/> class by setting the ID of the inputelement.
		/// </summary>
		/// <param name="strInputElementID">The id of the inputelement this solution belongs to.</param>
		public InputElementSolution(string strInputElementID)
		{
			m_strInputElementID = strInputElementID;
		}// InputElementSolution(string)

		/// <summary>
		/// ID of the inputelement.
		/// </summary>
		[XmlElement(Order = 1)]
		public string InputElementID
		{
			get { return m_strInputElementID; }
			set { m_strInputElementID = value; }
		}   // InputElementID

		/// <summary>
		/// State of the solution. The way of evaluation.
		/// </summary>
		[XmlElement(Order = 2)]
		public TransferFormat.ContentType.AnswerState AnswerState
		{
			get
			{
				return m_eAnswerState;
			}
			set
			{
				// Setting the same value again neither refreshes the presenter nor raises the
				// event.
				if (m_eAnswerState != value)
				{
					m_eAnswerState = value;
					if (SolutionUI != null)
					{
						// Drag elements skip the visual refresh, but listeners are still notified.
						if (!SolutionUI.IsDragElement)
						{
							SolutionUI.DisplayAnswerState();
						}
					}
					OnPropertyChanged("AnswerState");
				}
			}
		}

		/// <summary>
		/// Every kind of mistake the student did for the answer. Informs the student about his mistakes.
		/// </summary>
		[XmlElement(Order = 3)]
		public string Mistakes
		{
			get { return m_strMistakes; }
			set 
			{
				if (m_strMistakes != value)
				{
					m_strMistakes = value;
					OnPropertyChanged("Mistakes");
				}
			}
		}

		/// <summary>
		/// An informing comment, which the evaluater could add.
		/// </summary>
		[XmlElement(Order = 4)]
		public string EvaluaterComment
		{
			get { return m_strEvaluaterComment; }
			set 
			{
				if (m_strEvaluaterComment != value)
				{
					m_strEvaluaterComment = value;
					OnPropertyChanged("EvaluaterComment");
				}
			}
		}

		/// <summary>
		/// An informing comment, which the student could add. 
		/// </summary>
		[XmlElement(Order = 5)]
		public string Information
		{
			get { return m_strInformation; }
			set 
			{
				if (m_strInformation != value)
				{
					m_strInformation = value;
					OnPropertyChanged("Information");
				}
			}
		}

		/// <summary>
		/// The presenter of the solutionelement.
		/// </summary>
		[XmlIgnore]
		public ISolutionPresenter SolutionUI { get; set; }

		/// <summary>
		/// sets the default values. 
		/// </summary>
		/// <param name="oElement">The inputelement, which will be solved.</param>
		public virtual void InitDefaultValues(ExerciseElement oElement)
		{

		} // InitDefaultValues(ExerciseElement)

		/// <summary>
		/// Calls the event handler PropertyChanged
		/// </summary>
		/// <param name="strObjectName">Name of the changed object</param>
		protected void OnPropertyChanged(string strObjectName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
			}
		} // OnPropertyChanged(String)
	} // InputElementSolution
} // TransferFormat.StudentSolutions
