namespace TransferFormat.Tools
{
    /// <summary>
    /// Provides a class for evaluating if changes has to be applied based on the last StandardFormat
    /// </summary>
    public class ApplyStandardFormatChanges
    {
        /// <summary>
        /// name of the ChainLink
        /// </summary>
        private string m_strChainLinkName;

        /// <summary>
        /// Id of the Chain
        /// </summary>
        private string m_strChainID;

        /// <summary>
        /// Name of the Chain
        /// </summary>
        private string m_strChainName;

        /// <summary>
        /// Number of changes on IntroductionFormat
        /// </summary>
        private int m_iChangesOnIntroduction;

        /// <summary>
        /// Number of changes on the ExerciseFormat
        /// </summary>
        private int m_iChangesOnExercise;

        /// <summary>
        /// Number of changes on the ExerciseFeedbackFormat
        /// </summary>
        private int m_iChangesOnFeedback;

        /// <summary>
        /// Initializes a new instance of the ApplyStandardFormatChanges class
        /// </summary>
        public ApplyStandardFormatChanges()
        {
            
        }

        /// <summary>
        /// Gets or sets Id of the Chain
        /// </summary>
        public string ChainID
        {
            get { return this.m_strChainID; }
            set { this.m_strChainID = value; }
        }

        /// <summary>
        /// Gets or sets Name of the Chain
        /// </summary>
        public string ChainName
        {
            get { return this.m_strChainName; }
            set { this.m_strChainName = value; }
        }

        /// <summary>
        /// Gets or sets Name of the ChainLink
        /// </summary>
        public string ChainLinkName
        {
            get { return this.m_strChainLinkName; }
            set { this.m_strChainLinkName = value; }
        }

        /// <summary>
        /// Gets or sets Number of changes on the IntroductionFormat
        /// </summary>
        public int ChangesOnIntroduction
        {
            get { return this.m_iChangesOnIntroduction; }
            set { this.m_iChangesOnIntroduction = value; }
        }

        /// <summary>
        /// Gets or sets Number of changes on the ExerciseFormat
        /// </summary>
        public int ChangesOnExercise
        {
            get { return this.m_iChangesOnExercise; }
            set { this.m_iChangesOnExercise = value; }
        }
                
        /// <summary>
        /// Gets or sets Number of changes on the ExerciseFeedbackFormat
        /// </summary>
        public int ChangesOnFeedback
        {
            get { return this.m_iChangesOnFeedback; }
            set { this.m_iChangesOnFeedback = value; }
        }
    }
}
