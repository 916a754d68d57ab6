namespace TransferFormat
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// Class that holds summary information of an exercise
    /// </summary>
    [Serializable]
    public class SummaryInformation
    {
        /// <summary>
        /// The name of the exercise
        /// </summary>
        private string m_strExerciseName = string.Empty;

        /// <summary>
        /// The description of the exercise
        /// </summary>
        private string m_strDescription = string.Empty;

        /// <summary>
        /// Indication whether the exercise is tutor evaluated or not
        /// </summary>
        private bool m_bIsTutorEvaluated = false;

        /// <summary>
        /// The amount of exercises of the student exercise
        /// </summary>
        private int m_iNumberOfExercises = 0;

        /// <summary>
        /// Preview pictures of the exercise
        /// </summary>
        private string[] m_aPreviewPictures = null;

        /// <summary>
        /// Thumb nail pictures of the exercise
        /// </summary>
        private string[] m_aThumbnailPictures = null;

        /// <summary>
        /// the clsid of the exercise COM
        /// </summary>
        private string m_strExerciseCLSId = string.Empty;
        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryInformation"/> class.
        /// </summary>
        public SummaryInformation()
        {
            // Nothing to do here
        }

        /// <summary>
        /// Gets or sets the name of the series exercise.
        /// </summary>
        /// <value>The name of the series exercise.</value>
        [XmlElement(Order = 1)]
        public string ExerciseName
        {
            // Unlike the exercise classes, these properties raise no change notifications, so
            // bound views do not update when they are set.
            get
            {
                return m_strExerciseName;
            }

            set
            {
                m_strExerciseName = value;
            }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        [XmlElement(Order = 2)]
        public string Description
        {
            get
            {
                return m_strDescription;
            }

            set
            {
                m_strDescription = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is tutor evaluated.
        /// true if the evaluation will be done by tutor otherwise false
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is tutor evaluated; otherwise, <c>false</c>.
        /// </value>
        [XmlElement(Order = 3)]
        public bool IsTutorEvaluated
        {
            get
            {
                return m_bIsTutorEvaluated;
            }

            set
            {
                m_bIsTutorEvaluated = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of exercises.
        /// </summary>
        /// <value>The number of exercises.</value>
        [XmlElement(Order = 4)]
        public int NumberOfExercises
        {
            get
            {
                return m_iNumberOfExercises;
            }

            set
            {
                m_iNumberOfExercises = value;
            }
        }

        /// <summary>
        /// Gets or sets the preview pictures.
        /// the picture are shown when paused the exercise
        /// </summary>
        /// <value>The preview pictures.</value>
        [XmlElement(Order = 5)]
        public string[] PreviewPictures
        {
            // Null by default, and an unset array is left out of the XML instead of being written
            // as an empty element.
            get
            {
                return m_aPreviewPictures;
            }

            set
            {
                m_aPreviewPictures = value;
            }
        }

        /// <summary>
        /// Gets or sets the thumb nail pictures.
        /// This thumb nails are shown in the summary screent
        /// </summary>
        /// <value>The thumb nail pictures.</value>
        [XmlElement(Order = 6)]
        public string[] ThumbnailPictures
        {
            get
            {
                return m_aThumbnailPictures;
            }

            set
            {
                m_aThumbnailPictures = value;
            }
        }

        /// <summary>
        /// Gets or sets the clsid of the exercise
        /// </summary>
        [XmlElement(Order = 7)]
        public string CLSId
        {
            // Holds the class id as text; no format is checked on assignment.
            get
            {
                return m_strExerciseCLSId;
            }

            set
            {
                m_strExerciseCLSId = value;
            }
        }
    }
}
