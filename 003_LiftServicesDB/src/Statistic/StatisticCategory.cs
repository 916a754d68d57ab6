namespace LiftServicesDB.Statistic
{
    using System;
    using System.Runtime.Serialization;
    using LiftServicesDB.EntityDataModel;

    [DataContract]
    public class  StatisticCategory
    {
        #region Members

        private Category m_oCategory;
        private bool m_bHasResults;

        #endregion

        #region Ctors

        /// <summary>
        /// Initializes a new instance of the <see cref="StatisticCategory"/> class.
        /// </summary>
        public StatisticCategory()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="StatisticCategory"/> class.
        /// </summary>
        /// <param name="oCat">The category.</param>
        public StatisticCategory(Category oCat)
        {
            this.m_oCategory = oCat;
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the category.
        /// </summary>
        /// <value>The category.</value>        
        [DataMember]
        public Category Category
        {
            get { return this.m_oCategory; }
            set { this.m_oCategory = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether results exist.
        /// </summary>
        /// <value><c>true</c> if results exist; otherwise, <c>false</c>.</value>
        [DataMember]
        public bool HasResults
        {
            get { return this.m_bHasResults; }
            set { this.m_bHasResults = value; }
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public Int32 Id { get { return this.m_oCategory.Id; } }

        #endregion
    }
}
