using System;
using System.Xml.Serialization;

namespace TransferFormat.StudentSolutions
{
    /// <summary>
    /// Ist Container für die Auswertungen mehrerer Übungen. Wird für die Auswertungsseite von Serien eingesetzt.
    /// </summary>
    [Serializable]
    public class StudentChainSolution
    {
        private StudentExerciseSolution[] m_aExerciseSolutions;
        private string m_strTutorComment;

        #region --- Konstruktoren ---
        /// <summary>
        /// Konstruktor nur für Schnittstellen.
        /// </summary>
        public StudentChainSolution() { }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="iExerciseCount">Anzahl der Übungen, für die Platz im Container zur Verfügung gestellt werden sollen.</param>
        public StudentChainSolution(int iExerciseCount)
        {
            // Zero or negative counts are rejected; the parameterless constructor leaves the array
            // null.
            if (iExerciseCount > 0)
                m_aExerciseSolutions = new StudentExerciseSolution[iExerciseCount];
            else throw new ArgumentException("iExerciseCount muss Größer als 0 sein!");
        }
        #endregion --- Konstruktoren ---

        #region --- Öffentliche Eigenschaften ---
        /// <summary>
        /// Die einzelnen Auswertungen der Übungen.
        /// </summary>
        [XmlArray(Order = 1)]
        public StudentExerciseSolution[] ExerciseSolutions
        {
            get
            {
                return m_aExerciseSolutions;
            }
            set
            {
                m_aExerciseSolutions = value;
            }
        }

        /// <summary>
        /// Gibt die Quote der Übungen an.
        /// </summary>
        [XmlIgnore]
        public double ExerciseChainPercent
        {
            // Averages only exercises with a percentage; for example 80, null and 60 give 70.
            // Empty or all-null yields 0. A null slot in the array throws.
            get
            {
                double dblPercent = 0.0;
                int iCounter = 0;
                if (ExerciseSolutions != null && m_aExerciseSolutions.Length > 0)
                {
                    for (int i = 0; i < ExerciseSolutions.Length; i++)
                    {
                        if (ExerciseSolutions[i].EvaluationPercent != null)
                        {
                            dblPercent += ExerciseSolutions[i].EvaluationPercent.Value;
                            iCounter++;
                        }
                    }
                    if (iCounter > 0)
                        dblPercent = dblPercent / iCounter;
                    else dblPercent = 0.0;
                }
                return dblPercent;
            }
        }

        /// <summary>
        /// Gibt die Quote nahe an der vorhergehenden Ganzzahl an.
        /// </summary>
        public double ExerciseChainPercentFloor
        {
            get
            {
                // For example 69.9 becomes 69.
                return Math.Floor(this.ExerciseChainPercent);
            }
        }
        
        /// <summary>
        /// Gibt die Anzahl der Fehler der Übungen in der Serie an.
        /// </summary>
        [XmlIgnore]
        public double ExerciseChainMistakes
        {
            // Sum of wrong answers; exercises with null are skipped. Returned as double though
            // counted as int.
            get
            {
                int iCounter = 0;
                if (ExerciseSolutions != null && m_aExerciseSolutions.Length > 0)
                {
                    for (int i = 0; i < ExerciseSolutions.Length; i++)
                    {
                        if (ExerciseSolutions[i].WrongAnswers!=null)
                            iCounter += ExerciseSolutions[i].WrongAnswers.Value;
                    }
                }
                return iCounter;
            }
        }

        /// <summary>
        /// Gibt die Anzahl der Hilfstellungen an, die der Schüler in den Übungen innerhalb der Serie benötigt hat.
        /// </summary>
        [XmlIgnore]
        public double ExerciseChainHelps
        {
            // Sum of help counts, skipping null values.
            get
            {
                int iCounter = 0;
                if (ExerciseSolutions != null && m_aExerciseSolutions.Length > 0)
                {
                    for (int i = 0; i < ExerciseSolutions.Length; i++)
                    {
                        if (ExerciseSolutions[i].HelpCount!=null)
                            iCounter += ExerciseSolutions[i].HelpCount.Value;
                    }
                }
                return iCounter;
            }
        }

        /// <summary>
        /// Gibt die Anzahl der unbeantworteten Fragen in den Übungen innerhalb der Serie an.
        /// </summary>
        [XmlIgnore]
        public double ExerciseChainNotAnswered
        {
            // Sum of unanswered items, skipping null values.
            get
            {
                int iCounter = 0;
                if (ExerciseSolutions != null && m_aExerciseSolutions.Length > 0)
                {
                    for (int i = 0; i < ExerciseSolutions.Length; i++)
                    {
                        if (ExerciseSolutions[i].NotAnswered != null)
                            iCounter += ExerciseSolutions[i].NotAnswered.Value;
                    }
                }
                return iCounter;
            }
        }

        /// <summary>
        /// Gibt an, ob eine Beurteilung der Schülerübung durch den Lehrer notwendig ist.
        /// </summary>
        [XmlIgnore]
        public Boolean MustBeExternalEvaluated
        {
            get
            {
                if (ExerciseSolutions != null && m_aExerciseSolutions.Length > 0)
                {
                    foreach (StudentExerciseSolution selem in ExerciseSolutions)
                    {
                        // True as soon as one exercise needs external evaluation; a null slot
                        // throws.
                        if (selem.ExerciseEvaluationType == EvaluationType.External)
                            return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Kommentar des Lehrers für die Übungsserie.
        /// </summary>
        [XmlIgnore]
        public string TutorComment
        {
            // Not serialized, so the comment is lost when the series is saved as XML.
            get { return m_strTutorComment; }
            set
            {
                if (m_strTutorComment != value)
                {
                    m_strTutorComment = value;
                }
            }
        }
        #endregion --- Öffentliche Eigenschaften ---

        #region --- Methoden ---
        /// <summary>
        /// Methode zur Auswertung einer Übung durch den Schüler.
        /// </summary>
        /// <param name="oSolution">Bewertung der Übung</param>
        /// <param name="iExercisePos">Index der Übung im Container.</param>
        public void EvaluateExercise(StudentExerciseSolution oSolution, int iExercisePos)
        {
            // Position must lie within the size fixed at construction; throws on a null array.
            if (iExercisePos >= 0 && iExercisePos < (this.m_aExerciseSolutions.Length))
            {
                m_aExerciseSolutions[iExercisePos] = oSolution;
            }
            else
            {
                throw new ArgumentException("Es soll eine Bewertung an Position " + iExercisePos + " eingefügt werden. Gültige Position sind 0 - " + (this.m_aExerciseSolutions.Length - 1));
            }
        }
        #endregion --- Methoden ---
    }
}
