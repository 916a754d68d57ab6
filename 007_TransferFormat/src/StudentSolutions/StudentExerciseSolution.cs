using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace TransferFormat.StudentSolutions
{
	/// <summary>
	/// Diese Klasse enthält alle relevanten Informationen für ein Lernprogramm Feedback.
	/// </summary>
	[XmlInclude(typeof(CrosswordStudentSolution))]
	[XmlInclude(typeof(ClozeStudentSolution))]
	[XmlInclude(typeof(StudentContentTypeExerciseSolution))]
	[XmlInclude(typeof(DictationStudentSolution))]
	[XmlInclude(typeof(MultiPageSolutionContainer))]
	[Serializable()]
	public class StudentExerciseSolution : INotifyPropertyChanged
	{
		/// <summary>
		/// Gibt an, wie die Evaluation abgelaufen is.
		/// </summary>
		public enum Status // Don't change the indexes
		{
			/// <summary>
			/// The evaluation state is not set.
			/// </summary>
			Undefined = -1,
			/// <summary>
			/// The evaluation was not started yet
			/// </summary>
			New = 0,
			/// <summary>
			/// The evaluation is completely filled out for evaluation
			/// </summary>
			Completed = 1,
			/// <summary>
			/// The result is already calculated and was written on disk
			/// </summary>
			Evaluated = 2,
			/// <summary>
			/// The evaluation was not changed anymore
			/// </summary>
			ReadOnly = 3
		}

		#region INotifyPropertyChanged Members

		/// <summary>
		/// OnPropertyChangedEventhandler
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		#endregion

		/// <summary>
		/// Der Wert der zuletzt berechnete Löseprozentsatz
		/// </summary>
		protected double? m_dEvaluationPercent = null;

		/// <summary>
		/// Der Evaluationstyp der zuletzt mit der Evaluate(..) - Methode gewählt wurde
		/// </summary>
		protected EvaluationType m_eEvaluationType;

		/// <summary>
		/// Gesamtanzahl der zu lösenden Übungswörter
		/// </summary>
		protected int? m_iTotalLessonWords = null;

		/// <summary>
		/// Anzahl der korrekt beantworteten Fragen
		/// </summary>
		protected int? m_iCorrectAnswers = null;

		/// <summary>
		/// Anzahl der falsch beantworteten Fragen
		/// </summary>
		protected int? m_iWrongAnswers = null;

		/// <summary>
		/// Anzahl der genutzten Hilfestellungen
		/// </summary>
		protected int? m_iHelpCount = null;

		/// <summary>
		/// Anzahl der nicht beantworteten Fragen
		/// </summary>
		protected int? m_iNotAnswered = null;

		/// <summary>
		/// Gibt an, ob die Beantwortung von einem anderen Menschen bewertet worden ist.
		/// 0 - alles korrigiert
		/// größer 0 - Anzahl der von Hand korrigierten Elemente
		/// null - Bewertung gibt es nicht / keine Information
		/// </summary>
		protected int? m_iExternalEvaluationCount = null;

		/// <summary>
		/// Der aktuelle Evaluationszustand
		/// </summary>
		protected Status m_eStatus = Status.Undefined;

		/// <summary>
		/// Bei den Versionen bis PB Version 3.05 wurde als Anzahl der Totalen Wörter nicht die Anzahl der zu Lernenden Wörter verwendet.
		/// Diese Information teilt den Schüler mit, ob an der Gesamtanzahl gerechnet wird, oder ob sie von einem Trainer erhöht wird.
		/// </summary>
		protected bool m_bIncrementTotalWordsOnAnalyze = true;

		/// <summary>
		/// Prozentwert, der bei der letzten Evaluate(..) - Ausführung berechnet wurde
		/// </summary>
		[XmlElement(Order = 1)]
		public double? EvaluationPercent
		{
			// The value stays null until Evaluate runs, so null means never evaluated rather than
			// a score of zero.
			get { return m_dEvaluationPercent; }
			set { m_dEvaluationPercent = value; }
		} // EvaluationPercent

		/// <summary>
		/// Evaluationstyp der mit der letzten Evaluate(..) - Ausführung bestimmt wurde
		/// </summary>
		[XmlElement(Order = 2)]
		public EvaluationType ExerciseEvaluationType
		{
			// Overwritten by every Evaluate call, so a value set here before evaluating does not
			// survive it.
			get { return m_eEvaluationType; }
			set { m_eEvaluationType = value; }
		} // ExerciseEvaluationType

		/// <summary>
		/// Gesamtanzahl der zu lösenden Übungswörter
		/// </summary>
		[XmlElement(Order = 3)]
		public int? TotalLessonWords
		{
			get { return m_iTotalLessonWords; }
			set { m_iTotalLessonWords = value; }
		} // TotalLessonWords

		/// <summary>
		/// Anzahl der korrekt beantworteten Fragen
		/// </summary>
		[XmlElement(Order = 4)]
		public int? CorrectAnswers
		{
			get { return m_iCorrectAnswers; }
			set { m_iCorrectAnswers = value; }
		} // CorrectAnswers

		/// <summary>
		/// Anzahl der falsch beantworteten Fragen
		/// </summary>
		[XmlElement(Order = 5)]
		public int? WrongAnswers
		{
			get { return m_iWrongAnswers; }
			set { m_iWrongAnswers = value; }
		} // WrongAnswers

		/// <summary>
		/// Anzahl der genutzen Hilfestellungen
		/// </summary>
		[XmlElement(Order = 6)]
		public int? HelpCount
		{
			get { return m_iHelpCount; }
			set { m_iHelpCount = value; }
		} // HelpCount

		/// <summary>
		/// Anzahl der nicht beantworteten Fragen
		/// </summary>
		[XmlElement(Order = 7)]
		public int? NotAnswered
		{
			get { return m_iNotAnswered; }
			set { m_iNotAnswered = value; }
		} // NotAnswered

		/// <summary>
		/// Gibt an, ob die Beantwortung von einem anderen Menschen bewertet worden ist.
		/// 0 - alles korrigiert
		/// größer 0 - Anzahl der von Hand korrigierten Elemente
		/// null - Bewertung gibt es nicht / keine Information
		/// </summary>
		[XmlElement(Order = 8)]
		public int? ExternalEvaluationCount
		{
			// Any value above zero makes Evaluate switch to External, whatever type the caller
			// passed in.
			get { return m_iExternalEvaluationCount; }
			set { m_iExternalEvaluationCount = value; }
		} // ExternalEvaluationCount

		/// <summary>
		/// Der aktuelle Evaluationszustand
		/// </summary>
		[XmlElement(Order = 9)]
		public Status ProcessingStatus
		{
			// Status is serialized as its numeric value, so renumbering the enum breaks files that
			// have already been written.
			get { return m_eStatus; }
			set { m_eStatus = value; }
		} // ProcessingStatus

		/// <summary>
		/// Bei den Versionen bis PB Version 3.05 wurde als Anzahl der Totalen Wörter nicht die Anzahl der zu Lernenden Wörter verwendet.
		/// Diese Information teilt den Schüler mit, ob an der Gesamtanzahl gerechnet wird, oder ob sie von einem Trainer erhöht wird.
		/// </summary>
		[XmlElement(Order = 10)]
		public bool IncrementTotalWordsOnAnalyze
		{
			// Defaults to true, so a document without this element reads back as true, not false.
			get { return m_bIncrementTotalWordsOnAnalyze; }
			set { m_bIncrementTotalWordsOnAnalyze = value; }
		} // IncrementTotalWordsOnAnalyze

		/// <summary>
		/// Gibt an, wo der Verweis auf die Übung steht.
		/// </summary>
		[XmlIgnore]
		public string ChainLinkName { get; set; }

		/// <summary>
		/// Property to hold the result page or the other results.
		/// </summary>
		[XmlIgnore]
		public object ExerciseResult { get; set; }

		/// <summary>
		/// Calls the event handler PropertyChanged
		/// </summary>
		/// <param name="strObjectName">Name of the changed object</param>
		protected void OnPropertyChanged(String strObjectName)
		{
			// Raising with no subscribers would throw NullReferenceException; this check avoids
			// that.
			if (PropertyChanged != null) // not null equivalent != null
			{
				PropertyChanged(this, new PropertyChangedEventArgs(strObjectName));
			}
		} // OnPropertyChanged(String)

		/// <summary>
		/// Ermittelt das Ergebnis der Studentenlösung in Prozent. Der Prozentsatz hat einen Wertebereich von 0 bis 100.
		/// Die Klasse unterstützt die automatische und die manuelle Bewertung.
		/// Für beide Typen werden jeweils unterschiedliche Werte bei der Evaluation berücksichtigt. Nach einem Evaluationslauf wird
		/// die Eigenschaft EvaluationType mit dem genutzten Wert befüllt. Die manuelle Bewertung wird gemacht, wenn die Eigenschaft
		/// ExternalEvaluationCount mit einem Wert größer 0 belegt ist. Ansonsten wird die automatische Bewertung genutzt. Gibt es
		/// gar keine Testdaten wird eine 0 geschrieben, um weiterhin anzuzeigen, dass ein Feedback vorgelegen hat, auch wenn
		/// das Lernprogramm ausgeschaltet wurde.
		/// </summary>
		public void Evaluate() // The modus will be set by the Evaluate method
		{
			Evaluate(EvaluationType.Automatic);
		} // Evaluate()

		/// <summary>
		/// Ermittelt das Ergebnis der Studentenlösung in Prozent. Der Prozentsatz hat einen Wertebereich von 0 bis 100.
		/// Die Klasse unterstützt die automatische und die manuelle Bewertung.
		/// Für beide Typen werden jeweils unterschiedliche Werte bei der Evaluation berücksichtigt. Nach einem Evaluationslauf wird
		/// die Eigenschaft EvaluationType mit dem genutzten Wert befüllt. Die manuelle Bewertung wird gemacht, wenn die Eigenschaft
		/// ExternalEvaluationCount mit einem Wert größer 0 belegt ist. Ansonsten wird die automatische Bewertung genutzt. Gibt es
		/// gar keine Testdaten wird eine 0 geschrieben, um weiterhin anzuzeigen, dass ein Feedback vorgelegen hat, auch wenn
		/// das Lernprogramm ausgeschaltet wurde.
		/// </summary>
		/// <param name="bCalcNotAnswered">true - berechnet die Eigenschaft NotAnswered ausgehend von den anderen Eigenschaften.<br>false - es findet keine Berehnung der Eigenschaft NotAnswered statt.</br></param>
		public void Evaluate(bool bCalcNotAnswered)
		{
			// The percent is worked out before NotAnswered is recalculated, so CalculatePercent
			// always sees the old NotAnswered value.
			Evaluate(EvaluationType.Automatic);
			if (bCalcNotAnswered)
			{
				// Calculate the not answered value depending on the other values
				this.m_iNotAnswered = TotalLessonWords - CorrectAnswers - WrongAnswers - HelpCount;
				// If any operand is null the subtraction gives null, which stays as it is. Only a
				// negative result is clamped to 0, for example 10 - 6 - 3 - 4 = -3 becomes 0.
				if (m_iNotAnswered < 0 && m_iNotAnswered != null)
				{
					m_iNotAnswered = 0;
				}
			}
		} // Evaluate(Boolean)

		/// <summary>
		/// Ermittelt das Ergebnis der Studentenlösung in Prozent. Der Prozentsatz hat einen Wertebereich von 0 bis 100.
		/// Die Klasse unterstützt die automatische und die manuelle Bewertung.
		/// Für beide Typen werden jeweils unterschiedliche Werte bei der Evaluation berücksichtigt. Nach einem Evaluationslauf wird
		/// die Eigenschaft EvaluationType mit dem genutzten Wert befüllt. Die manuelle Bewertung wird gemacht, wenn die Eigenschaft
		/// ExternalEvaluationCount mit einem Wert größer 0 belegt ist. Ansonsten wird die automatische Bewertung genutzt. Gibt es
		/// gar keine Testdaten wird eine 0 geschrieben, um weiterhin anzuzeigen, dass ein Feedback vorgelegen hat, auch wenn
		/// das Lernprogramm ausgeschaltet wurde.
		/// </summary>
		public void Evaluate(EvaluationType eEvaluationType)
		{
			// A null count compares as false, so without a count the caller's type is kept.
			if (ExternalEvaluationCount > 0)
			{
				eEvaluationType = EvaluationType.External;
			}
			// The type is stored before DoSetInnerValues runs, so overrides can read it from the
			// field as well as the argument.
			m_eEvaluationType = eEvaluationType;
			// Subclasses fill the counters here, and CalculatePercent reads them straight
			// afterwards, so these two calls must stay in this order.
			DoSetInnerValues(m_eEvaluationType);

			m_dEvaluationPercent = CalculatePercent();
		} // Evaluate(EvaluationType)

		/// <summary>
		/// Called to get the values for the selected evaluation type.
		/// </summary>
		/// <param name="eEvaluationType">Type for the evaluatio, one of: Automatic or External.</param>
		protected virtual void DoSetInnerValues(EvaluationType eEvaluationType)
		{
		} // DoSetInnerValues(EvaluationType)

		/// <summary>
		/// Calculates the Solvingpercent value depending on the protected member values. In testcases the called method should be overridden, to check, whether the
		/// calling method sets the right values before calling.
		/// </summary>
		/// <returns>The solving percent.</returns>
		protected virtual double CalculatePercent()
		{
			double dEvaluationPercent = 0;
			// A null or zero total skips the division, so there is no divide-by-zero and the
			// result is 0.
			if (m_iTotalLessonWords > 0)
			{
				if (m_iCorrectAnswers != null && m_iTotalLessonWords != null)
				{
					// Example: 7 correct out of 20 gives 7 * 100 / 20 = 35.0. The float cast keeps
					// the fraction, but more correct answers than the total gives a value above
					// 100.
					dEvaluationPercent = ((float)m_iCorrectAnswers.Value * 100) / (float)m_iTotalLessonWords.Value;
				}
				// Only the lower bound is enforced here, so a negative correct count gives 0.
				if (dEvaluationPercent < 0)
				{
					dEvaluationPercent = 0;
				}
			}
			return dEvaluationPercent;
		} // CalculatePercent()
	} // StudentExerciseSolution
} // TransferFormat.StudentSolutions
