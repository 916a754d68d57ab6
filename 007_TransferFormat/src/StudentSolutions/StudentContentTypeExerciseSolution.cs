using System;
using System.Xml.Serialization;
using TransferFormat.ContentType;
using TransferFormat.StudentSolutions;
using TransferFormat.Exceptions;
using System.Runtime.Serialization;

namespace TransferFormat.StudentSolutions
{
	/// <summary>
	/// Hier kann kann jeder beliebige Übungstyp (WriteIn, DragText, Quiz, usw.) der in Exercise verwendeten InputElement-Typen gespeichert werden.
	/// Ermittelt das Ergebnis der Studentenlösung in Prozent. Der Prozentsatz hat einen Wertebereich von 0 bis 100.
	/// Die Klasse unterstützt die automatische und die manuelle Bewertung.
	/// Für beide Typen werden jeweils unterschiedliche Werte bei der Evaluation berücksichtigt. Nach einem Evaluationslauf wird
	/// die Eigenschaft EvaluationType mit dem genutzten Wert befüllt. Die manuelle Bewertung wird gemacht, wenn die Eigenschaft
	/// ExternalEvaluationCount mit einem Wert größer 0 belegt ist. Ansonsten wird die automatische Bewertung genutzt. Gibt es
	/// gar keine Testdaten wird eine 0 geschrieben, um weiterhin anzuzeigen, dass ein Feedback vorgelegen hat, auch wenn
	/// das Lernprogramm ausgeschaltet wurde.
	/// </summary>
	[XmlInclude(typeof(CrosswordStudentSolution))]
	[XmlInclude(typeof(ClozeStudentSolution))]
	[XmlInclude(typeof(StudentContentTypeExerciseSolution))]
	[XmlInclude(typeof(DictationStudentSolution))]
	[Serializable()]
	[KnownType(typeof(StudentContentTypeExerciseSolution))]
	[KnownType(typeof(CrosswordStudentSolution))]
	[KnownType(typeof(ClozeStudentSolution))]
	[KnownType(typeof(DictationStudentSolution))]
	[XmlInclude(typeof(MultiPageSolutionContainer))]
	public class StudentContentTypeExerciseSolution : StudentExerciseSolution
	{
		// Do not delete the empty constructor.
		// It's the default constructor for the serializer.

		/// <summary>
		/// Default serializer constructor
		/// Initializes a new instance of the <see cref="StudentContentTypeExerciseSolution"/>.
		/// </summary>
		public StudentContentTypeExerciseSolution()
		{
		} // StudentContentTypeExerciseSolution()
	} // StudentContentTypeExerciseSolution
} // TransferFormat.StudentSolutions
