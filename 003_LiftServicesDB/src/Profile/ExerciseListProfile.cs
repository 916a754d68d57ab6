namespace LiftServicesDB.Profile
{
    using System;

    /// <summary>
    /// Adds search filters for licence packet, series and author name on top of ExerciseProfile.
    /// Each filter is null until it is set.
    /// </summary>
    [Serializable]
    public class ExerciseListProfile : ExerciseProfile
    {
        #region Members

        private string m_strSearchLicencePacketName;
        private string m_strSearchSeriesName;
        private string m_strSearchAuthorName;

        #endregion

        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="ExerciseListProfile"/> class.
        /// </summary>
        public ExerciseListProfile() : base()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExerciseListProfile"/> class.
        /// </summary>
        /// <param name="iId">The id.</param>
        public ExerciseListProfile(int iId) : base(iId)
        { }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the licence packet name to search for.
        /// </summary>
        /// <value>The licence packet name to search for.</value>
        public string SearchLicencePacketName
        {
            get { return this.m_strSearchLicencePacketName; }
            set { this.m_strSearchLicencePacketName = value; }
        }

        /// <summary>
        /// Gets or sets the series name to search for.
        /// </summary>
        /// <value>The series name to search for.</value>
        public string SearchSeriesName
        {
            get { return this.m_strSearchSeriesName; }
            set { this.m_strSearchSeriesName = value; }
        }

        /// <summary>
        /// The author name to search for. It is null unless set, as with the other search filters.
        /// </summary>
        public string SearchAuthorName
        {
            get { return this.m_strSearchAuthorName; }
            set { this.m_strSearchAuthorName = value; }
        }
        #endregion
    }
}
