using System;
using System.Collections.ObjectModel;
using System.Xml.Serialization;

namespace TransferFormat.ExerciseIndex
{

    /// <summary>
    /// Containt alle Exercises der angegebenen Area
    /// </summary>
    [Serializable]
    public class AreaExercises
    {
        #region Autoimplemented Properties
        private int m_iArea;

        /// <summary>
        /// Gets or sets the area.
        /// </summary>
        /// <value>
        /// The area.
        /// </value>
        [XmlElement(Order = 1)]
        public int Area
        {
            get
            {
                return m_iArea;
            }
            set
            {
                m_iArea = value;
            }
        }

        private Collection<ExerciseHeader> m_oExercises;

        /// <summary>
        /// Gets or sets the <see cref="ExerciseHeader"/>.
        /// </summary>
        /// <value>
        /// The <see cref="ExerciseHeader"/>.
        /// </value>
        [XmlElement(Order = 2)]
        public Collection<ExerciseHeader> Exercises
        {
            get { return m_oExercises; }
            set { m_oExercises = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="T:AreaExercises" /> class.
        /// </summary>
        public AreaExercises()
        {
            // The list always exists after construction, so AddExercise can rely on it.
            m_oExercises = new Collection<ExerciseHeader>();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:AreaExercises" /> class.
        /// </summary>
        /// <param name="iArea">The i area.</param>
        public AreaExercises(int iArea) : this()
        {
            m_iArea = iArea;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Adds the exercise.
        /// </summary>
        /// <param name="oExercise">The o exercise.</param>
        /// <returns>Ist die Übung bisher nicht enthalten, wird sie hinzugefügt und true zurückgegeben. Ist die Übung mit der Guid schon enthalten, wird false gesetzt.</returns>
        public bool AddExercise(ExerciseHeader oExercise)
        {
            // Duplicates are found with ExerciseHeader's Equals; with reference equality only the
            // same instance counts as contained.
            if (!m_oExercises.Contains(oExercise))
            {
                m_oExercises.Add(oExercise);
                return true;
            }
            return false;
        }
        #endregion
    }
}
