/*
 * Serializable settings of one dynamic exercise in a series: its type, parameter type, question
 * direction and an optional home area. The properties raise PropertyChanged through the base class
 * only when a value really changes. The constructors write the fields directly, so they raise
 * nothing.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace TransferFormat.LicenceExport
{
    [Serializable]
    public class SeriesDynamicExercise : PropertyChangedObject
    {
        /// <summary>
        /// After the parameterless constructor these fields keep their default values;
        /// XmlSerializer needs that constructor to read instances back.
        /// </summary>
        private DynamicExerciseType m_oType;
        private DynamicExerciseParamType m_oParamType;
        private QuestionDirection m_oQuestionDirection;
        private SeriesHomeArea m_oHomeArea;

        /// <summary>
        /// Erzeugt eine neue Instanz der Klasse SeriesDynamicExercise
        /// </summary>
        public SeriesDynamicExercise()
        { }

        /// <summary>
        /// Creates a new instance of class SeriesDynamicExercise
        /// </summary>
        public SeriesDynamicExercise(DynamicExerciseType oType, QuestionDirection oQuestionDirection, DynamicExerciseParamType oParamType)
        {
            this.m_oType = oType;
            this.m_oQuestionDirection = oQuestionDirection;
            this.m_oParamType = oParamType;
        }

        /// <summary>
        /// Same as the three-argument constructor with the home area also set; without this
        /// overload HomeArea stays null.
        /// </summary>
        public SeriesDynamicExercise(DynamicExerciseType oType, QuestionDirection oQuestionDirection, DynamicExerciseParamType oParamType, SeriesHomeArea oHomeArea)
            : this(oType, oQuestionDirection, oParamType)
        {
            this.m_oHomeArea = oHomeArea;
        }

        /// <summary>
        /// Gets or sets DynamicExerciseType ExerciseType
        /// </summary>
        [XmlElement(Order = 1)]
        public DynamicExerciseType ExerciseType
        {
            // The Order values 1 to 4 fix the element order that XmlSerializer writes and expects.
            get { return this.m_oType; }
            set
            {
                if (this.m_oType != value)
                {
                    this.m_oType = value;
                    this.OnPropertyChanged("ExerciseType");
                }
            }
        }

        /// <summary>
        /// Gets or sets DynamicExerciseParamType ParamType
        /// </summary>
        [XmlElement(Order = 2)]
        public DynamicExerciseParamType ParamType
        {
            get { return this.m_oParamType; }
            set
            {
                if (this.m_oParamType != value)
                {
                    this.m_oParamType = value;
                    this.OnPropertyChanged("ParamType");
                }
            }
        }

        /// <summary>
        /// Gets or sets QuestionDirection QuestionDirection
        /// </summary>
        [XmlElement(Order = 3)]
        public QuestionDirection QuestionDirection
        {
            get { return this.m_oQuestionDirection; }
            set
            {
                if (this.m_oQuestionDirection != value)
                {
                    this.m_oQuestionDirection = value;
                    this.OnPropertyChanged("QuestionDirection");
                }
            }
        }

        /// <summary>
        /// Gets or sets SeriesHomeArea HomeArea
        /// </summary>
        [XmlElement(Order = 4)]
        public SeriesHomeArea HomeArea
        {
            get { return this.m_oHomeArea; }
            set
            {
                // Compared by reference, so assigning a different instance with equal content
                // still raises HomeArea.
                if (!ReferenceEquals(this.m_oHomeArea, value))
                {
                    this.m_oHomeArea = value;
                    this.OnPropertyChanged("HomeArea");
                }
            }
        }
    }
}
