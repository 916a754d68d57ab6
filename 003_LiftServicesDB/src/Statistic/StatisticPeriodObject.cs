/*
 * Gathers exercise results for one statistic period into per-category results keyed by category
 * id. AddExerciseResult credits a category and then, by recursion, each parent whose level is at
 * least 1, so ancestors hold sums of their descendants. The aggregate properties add up only leaf
 * categories, which counts each exercise once. The data-contract members carry the period's name,
 * type, completion date, database id and parameters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LiftServicesDB.EntityDataModel;

namespace LiftServicesDB.Statistic
{
    [DataContract]
    public class StatisticPeriodObject
    {
        /// <summary>
        /// Category id to accumulated result; the key is the StatisticCategory Id, so each category
        /// appears once.
        /// </summary>
        private SortedList<int, PeriodCategoryResult> m_oCategoryResults;
        private String m_strName;
        private DateTime m_dtCompletionDate;
        private PeriodType m_ePeriodType;
        private int? m_iPeriodDBId;
        private object[] m_oParams;

        public StatisticPeriodObject()
        {
            // Both constructors create the list, so the aggregates and AddExerciseResult never
            // find it null unless CategoryResults is later set to null.
            m_oCategoryResults = new SortedList<int, PeriodCategoryResult>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so the category list exists before the fields
        /// are set.
        /// </summary>
        public StatisticPeriodObject(String strName, PeriodType eType, int? iDbId) : this()
        {
            m_strName = strName;
            m_ePeriodType = eType;
            m_iPeriodDBId = iDbId;
        }

        [DataMember]
        public SortedList<int, PeriodCategoryResult> CategoryResults
        {
            get { return m_oCategoryResults; }
            set { m_oCategoryResults = value; }
        }

        [DataMember]
        public String Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        [DataMember]
        public DateTime CompletionDate
        {
            get { return m_dtCompletionDate; }
            set { m_dtCompletionDate = value; }
        }

        [DataMember]
        public PeriodType PeriodType
        {
            get { return m_ePeriodType; }
            set { m_ePeriodType = value; }
        }

        [DataMember]
        public int? PeriodDBId
        {
            get { return m_iPeriodDBId; }
            set { m_iPeriodDBId = value; }
        }

        [DataMember]
        public object[] Params
        {
            get { return m_oParams; }
            set { m_oParams = value; }
        }

        public double PeriodResult
        {
            get
            {
                // The plain mean of the leaf results, with each leaf weighing the same. For
                // example, leaves of 80 and 60 under a parent holding 70 give (80 + 60) / 2 = 70.
                double dRes = 0.0;
                int iCnt = 0;
                // Parent categories are skipped because their results repeat what their leaves
                // already hold.
                foreach (var oRes in m_oCategoryResults.Values)
                {
                    if (oRes.CategoryIsLeaf)
                    {
                        dRes += oRes.Result;
                        iCnt++;
                    }
                }
                // With no leaf results this is 0.0 / 0, which gives NaN instead of throwing.
                return dRes / iCnt;
            }
        }

        public int PointsPossible
        {
            get
            {
                // Leaf-only sum, for the same double-counting reason as PeriodResult.
                int iRes = 0;
                foreach (var oRes in m_oCategoryResults.Values)
                {
                    if (oRes.CategoryIsLeaf)
                    {
                        iRes += oRes.PointsPossible;
                    }
                }
                return iRes;
            }
        }

        public int PointsAchieved
        {
            get
            {
                int iRes = 0;
                foreach (var oRes in m_oCategoryResults.Values)
                {
                    if (oRes.CategoryIsLeaf)
                    {
                        iRes += oRes.PointsAchieved;
                    }
                }
                return iRes;
            }
        }


        public void AddExerciseResult(StatisticObject oStatistic, Exercise oExercise, LicencePacket oPacket, StatisticCategory oCategory, int iPointsPossible, int iPointsAchieved, double dExerciseResult)
        {
            PeriodCategoryResult oResult;
            // The first result for a category creates its entry; later results add to the same
            // entry.
            if (!m_oCategoryResults.TryGetValue(oCategory.Id, out oResult))
            {
                oResult = new PeriodCategoryResult(oCategory.Category);
                m_oCategoryResults.Add(oCategory.Id, oResult);
            }
            oResult.AddExerciseResult(oExercise, oPacket, iPointsPossible, iPointsAchieved, dExerciseResult);
            // Marks the statistic's own category object as having data.
            oCategory.HasResults = true;

            // The recursion climbs the parent chain and stops at a category with no parent or a
            // parent below level 1, so that parent gets no result.
            if (oCategory.Category.Parent != null && oCategory.Category.Parent.Level >= 1)
            {
                // The same points and result go to the parent looked up by its id, so each
                // ancestor sums its whole subtree.
                AddExerciseResult(oStatistic, oExercise, oPacket, oStatistic.GetCategory(oCategory.Category.Parent.Id), iPointsPossible, iPointsAchieved, dExerciseResult);
            }
        }

    }
}
