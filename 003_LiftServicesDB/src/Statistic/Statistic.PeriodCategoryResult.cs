/*
 * Accumulates a score for one category over a period as a data-contract object. It keeps running
 * averages of exercise results in easy, moderate, hard and tutor-created groups, plus sums of
 * possible and achieved points. Each AddExerciseResult call picks at most one group, folds the new
 * result into that group's mean, recomputes the overall Result from all groups and adds the
 * points. The constructor that takes a Category copies only its id and leaf flag, so the object
 * keeps no reference to the entity. Counts and means are DataMember properties, so a serialized
 * instance carries what is needed to keep adding results.
 */
using System.Runtime.Serialization;
using LiftServicesDB.EntityDataModel;
using LiftServicesDB.Util;
using System.Data.Objects.DataClasses;
using LiftServicesDB.Profile;
using System.Xml.Serialization;

namespace LiftServicesDB.Statistic
{
    using System.ComponentModel;
    using LiftServicesDB.IncludeProfiles;

    /// <summary>
    /// Ergebniswert einer Kategorie in einem bestimmten Zeitraum.
    /// </summary>
    [DataContract()]
    public class PeriodCategoryResult
    {
        #region class level declarations
        private int m_iCategoryID;
        private bool m_bCategoryIsLeaf;
        private double m_dResult;
        private int m_iEasyExerciseCount;
        private int m_iModerateExerciseCount;
        private int m_iHardExerciseCount;
        private int m_iTutorExerciseCount;
        private double m_dEasyExerciseResult;
        private double m_dModerateExerciseResult;
        private double m_dHardExerciseResult;
        private double m_dTutorExerciseResult;
        private int m_iPointsPossible;
        private int m_iPointsAchieved;
        #endregion

        #region constructors
        public PeriodCategoryResult()
        {
        }

        /// <summary>
        /// oCategory must not be null, because Id and IsLeaf are read at once.
        /// </summary>
        public PeriodCategoryResult(Category oCategory)
        {
            m_iCategoryID = oCategory.Id;
            m_bCategoryIsLeaf = oCategory.IsLeaf;
        }
        #endregion

        #region Properties
        [DataMember()]
        public int CategoryID
        {
            get { return m_iCategoryID; }
            set { m_iCategoryID = value; }
        }

        [DataMember()]
        public bool CategoryIsLeaf
        {
            get { return m_bCategoryIsLeaf; }
            set { m_bCategoryIsLeaf = value; }
        }

        [DataMember()]
        public double Result
        {
            get { return m_dResult; }
            set { m_dResult = value; }
        }

        [DataMember()]
        public int EasyExerciseCount
        {
            get { return m_iEasyExerciseCount; }
            set { m_iEasyExerciseCount = value; }
        }

        [DataMember()]
        public int ModerateExerciseCount
        {
            get { return m_iModerateExerciseCount; }
            set { m_iModerateExerciseCount = value; }
        }

        [DataMember()]
        public int HardExerciseCount
        {
            get { return m_iHardExerciseCount; }
            set { m_iHardExerciseCount = value; }
        }

        [DataMember()]
        public int TutorExerciseCount
        {
            get { return m_iTutorExerciseCount; }
            set { m_iTutorExerciseCount = value; }
        }

        [DataMember()]
        public double EasyExerciseResult
        {
            get { return m_dEasyExerciseResult; }
            set { m_dEasyExerciseResult = value; }
        }

        [DataMember()]
        public double ModerateExerciseResult
        {
            get { return m_dModerateExerciseResult; }
            set { m_dModerateExerciseResult = value; }
        }

        [DataMember()]
        public double HardExerciseResult
        {
            get { return m_dHardExerciseResult; }
            set { m_dHardExerciseResult = value; }
        }

        [DataMember()]
        public double TutorExerciseResult
        {
            get { return m_dTutorExerciseResult; }
            set { m_dTutorExerciseResult = value; }
        }

        [DataMember()]
        public int PointsPossible
        {
            get { return m_iPointsPossible; }
            set { m_iPointsPossible = value; }
        }

        [DataMember()]
        public int PointsAchieved
        {
            get { return m_iPointsAchieved; }
            set { m_iPointsAchieved = value; }
        }
        #endregion

        #region methods
        /// <summary>
        /// Fügt das Ergebnis eines weiteren Übungszeitblockes hinzu.
        /// </summary>
        public void AddExerciseResult(Exercise oExercise, LicencePacket oPacket, int iPointsPossible,
            int iPointsAchieved, double dExerciseResult)
        {
            // Exercises with a CreatedByTutorId go to the tutor group whatever their severity rows
            // say, and oPacket is not used for them.
            if (oExercise.CreatedByTutorId != null)
            {
                // This is a running mean: the old mean times the old count plus the new value,
                // divided by the new count. For example, two tutor results averaging 60 followed
                // by 90 give (2*60+90)/3 = 70.
                double dResult = m_iTutorExerciseCount * m_dTutorExerciseResult + dExerciseResult;
                m_iTutorExerciseCount++;
                m_dTutorExerciseResult = dResult / m_iTutorExerciseCount;
            }
            else
            {
                // Otherwise, the first severity row whose LicencePacketId equals oPacket.Id
                // decides the group, and the loop stops there. If no row matches, or the matching
                // severity is none of the three values, the result is counted in no group. oPacket
                // must be non-null on this path.
                foreach (ExerciseSeverity oES in oExercise.ExerciseSeverityCollection)
                {
                    if (oES.LicencePacketId == oPacket.Id)
                    {
                        // The stored severity is an int compared with the Serverity enum values
                        // cast to int; .Value requires the matching row to have a severity.
                        if (oES.Severity.Value == (int)Serverity.Easy)
                        {
                            double dResult = m_iEasyExerciseCount * m_dEasyExerciseResult + dExerciseResult;
                            m_iEasyExerciseCount++;
                            m_dEasyExerciseResult = dResult / m_iEasyExerciseCount;
                        }
                        else if (oES.Severity.Value == (int)Serverity.Moderate)
                        {
                            double dResult = m_iModerateExerciseCount * m_dModerateExerciseResult + dExerciseResult;
                            m_iModerateExerciseCount++;
                            m_dModerateExerciseResult = dResult / m_iModerateExerciseCount;
                        }
                        else if (oES.Severity.Value == (int)Serverity.Hard)
                        {
                            double dResult = m_iHardExerciseCount * m_dHardExerciseResult + dExerciseResult;
                            m_iHardExerciseCount++;
                            m_dHardExerciseResult = dResult / m_iHardExerciseCount;
                        }
                        break;
                    }
                }
            }

            // For example, 2 easy results averaging 80 and 1 hard result of 50 give a total count
            // of 3 and a Result of (2*80 + 1*50)/3 = 70.
            int iTotalExerciseCount = m_iEasyExerciseCount + m_iModerateExerciseCount + m_iHardExerciseCount + m_iTutorExerciseCount;
            // The total is the mean of the group means weighted by their counts, so a result that
            // was placed in no group leaves it as it was.
            if (iTotalExerciseCount > 0)
                this.Result = (m_iEasyExerciseCount * m_dEasyExerciseResult + m_iModerateExerciseCount * m_dModerateExerciseResult
                    + m_iHardExerciseCount * m_dHardExerciseResult + m_iTutorExerciseCount * m_dTutorExerciseResult) / iTotalExerciseCount;
            // Points are added on every call, including calls whose result fell into no group, so
            // PointsPossible and PointsAchieved can cover exercises that Result does not.
            this.PointsPossible += iPointsPossible;
            this.PointsAchieved += iPointsAchieved;
        }
        #endregion
    }
}
