using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace TransferFormat.StudentSolutions.DynamicExercises
{
    /// <summary>
    /// memory solution
    /// </summary>
    [Serializable]
    public class StaticMemorySolution : StaticDynamicExerciseSolution
    {
        /// <summary>
        /// the numbers of all pairs that were found
        /// </summary>
        private List<int> m_oFoundPairs;

        #region Constructor
        /// <summary>
        /// The list starts empty so adding or checking pairs works before anything was loaded.
        /// </summary>
        public StaticMemorySolution()
            : base()
        {
            this.m_oFoundPairs = new List<int>();
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// Gets or sets the found pairs.
        /// </summary>
        /// <value>The found pairs.</value>
        [XmlElement(Order = 1)]
        public List<int> FoundPairs
        {
            get
            {
                return this.m_oFoundPairs;
            }
            set
            {
                // Compared by reference, so pairs added through AddPairToFoundList raise no
                // PropertyChanged; only assigning a new list does.
                if (this.m_oFoundPairs != value)
                {
                    this.m_oFoundPairs = value;
                    this.OnPropertyChanged("FoundPairs");
                }
            }
        }

        /// <summary>
        /// adds a pair to the founded list if it is not already added
        /// </summary>
        /// <param name="iPairNumber">the number of the pair</param>
        public void AddPairToFoundList(int iPairNumber)
        {
            // add only if it is not already added
            if (!this.m_oFoundPairs.Contains(iPairNumber))
            {
                // Keeps each pair number at most once, so the count of found pairs is the list
                // length.
                this.m_oFoundPairs.Add(iPairNumber);
            }
        }

        /// <summary>
        /// check if a pair was already found
        /// </summary>
        /// <param name="iPairNumber"></param>
        /// <returns></returns>
        public bool IsPairInFoundList(int iPairNumber)
        {
            return this.m_oFoundPairs.Contains(iPairNumber);
        }
        #endregion Properties
    }
}
