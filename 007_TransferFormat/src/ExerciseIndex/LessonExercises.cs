using System;
using System.Xml.Serialization;
using System.Collections.ObjectModel;

namespace TransferFormat.ExerciseIndex
{
    /// <summary>
    /// verwaltet eine Lektion
    /// </summary>
    [Serializable]
    public class LessonExercises
    {
        /// <summary>
        /// Standardkonstruktor
        /// </summary>
        public LessonExercises()
        {
            // The collection is created up front so that AddExercise and the Get methods never
            // meet a null list. A deserialized null value would still break them.
            m_oAreaExercises = new Collection<AreaExercises>();
        }

        /// <summary>
        /// Konstruktor in welchem schon eine Lektionsnummer übergeben wird
        /// </summary>
        /// <param name="iLesson">int-Wert der Lekionsnummer</param>
        public LessonExercises(int iLesson) : this()
        {
            m_iLesson = iLesson;
        }

        /// <summary>
        /// int-Wert der Lektion
        /// </summary>
        private int m_iLesson;

        /// <value>
        /// int-Wert der Lektion
        /// </value>
        [XmlElement(Order = 1)]
        public int Lesson
        {
            set
            {
                m_iLesson = value;
            }
            get
            {
                return m_iLesson;
            }
        }

        /// <summary>
        /// Liste von Übeungsbereichen welche für diese Lektion existieren
        /// </summary>
        private Collection<AreaExercises> m_oAreaExercises;

        /// <value>
        /// Liste von Übeungsbereichen welche für diese Lektion existieren
        /// </value>
        [XmlElement(Order = 2)]
        public Collection<AreaExercises> AreaExercises
        {
            set { m_oAreaExercises = value; }
            get { return m_oAreaExercises; }
        }

        /// <summary>
        /// Diese Funktion fügt einer Übungskategorie eine Übung hinzu
        /// </summary>
        /// <param name="iArea">int-Wert für die Übungskategorie</param>
        /// <param name="oExercise">TransferHeader-Wert der Übung</param>
        /// <returns>bool-Wert ob Übung hinzugefügt wurde</returns>
        public bool AddExercise(int iArea, ExerciseHeader oExercise)
        {
            // suche Area Eintrag
            foreach (AreaExercises oArea in m_oAreaExercises)
            {
                // The first area with a matching number takes the exercise, and its result,
                // possibly false, is returned.
                if (oArea.Area == iArea)
                    // ăbergabe an AreaExercise
                    return oArea.AddExercise(oExercise);
            }

            // neuer Bereich
            AreaExercises oNewArea = new AreaExercises(iArea);
            oNewArea.AddExercise(oExercise);
            m_oAreaExercises.Add(oNewArea);

            return true;
        }

        /// <summary>
        /// Diese Funktion bietet eine Liste zurück, für alle Übungen anhand einer Übungskategorie
        /// </summary>
        /// <param name="iArea">int-Wert der Übungskategorie</param>
        /// <returns>die Liste mit dne Übungen anhand einer Übungskategorie</returns>
        public Collection<ExerciseHeader> GetExercises(int iArea)
        {
            foreach (AreaExercises oArea in m_oAreaExercises)
            {
                if (oArea.Area == iArea)
                    return oArea.Exercises;
            }

            // For an unknown area a new empty collection is returned, not null, and adding to it
            // does not affect the index.
            return new Collection<ExerciseHeader>();
        }

        /// <summary>
        /// diese Funktion bietet alle Übungen zurück
        /// </summary>
        /// <returns>die Liste aller Übungen</returns>
        public Collection<ExerciseHeader> GetExercises()
        {
            // Exercises are flattened in area order and then in insertion order within each area.
            Collection<ExerciseHeader> oExercises = new Collection<ExerciseHeader>();

            foreach (AreaExercises oArea in m_oAreaExercises)
            {
                foreach (ExerciseHeader oHeader in oArea.Exercises)
                {
                    oExercises.Add(oHeader);
                }
            }

            return oExercises;
        }

        /// <summary>
        /// Diese Funktion bietet die Anzahl an Übungen des angegebenen Bereiches
        /// </summary>
        /// <param name="iArea">int-Wert der gesuchten area</param>
        /// <returns>die Anzahl an Übungen des angegebenen Bereiches</returns>
        public int GetAreaExerciseCount(int iArea)
        {
            foreach (AreaExercises oAreas in m_oAreaExercises)
            {
                if (oAreas.Area == iArea)
                {
                    return oAreas.Exercises.Count;
                }
            }

            return 0;
        }
    }
}
