/*
 * Builds statistics over a Category tree. The constructor walks the tree once and wraps each
 * category in a StatisticCategory, stored both in a SortedList keyed by category Id and in a flat
 * list in visit order. AddExerciseResult files each result under a StatisticPeriodObject keyed by
 * period id, creating it on first use, and hands it the matching StatisticCategory.
 * CleanUpCategories then removes categories whose HasResults is false from both lists, which must
 * stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LiftServicesDB.EntityDataModel;
using System.Runtime.Serialization;

namespace LiftServicesDB.Statistic
{
    [DataContract()]
    public class StatisticObject
    {
        /// <summary>
        /// The two category collections must exist before FillCategoryList runs because it writes
        /// into them. oRoot must not be null, since its Id is read at once.
        /// </summary>
        public StatisticObject(string strName, Category oRoot)
        {
            m_strName = strName;
            m_oCategoryList = new SortedList<int, StatisticCategory>();
            m_oFlatCategoryList = new List<StatisticCategory>();
            FillCategoryList(oRoot);
            m_oPeriodList = new SortedList<int, StatisticPeriodObject>();
        }

        [DataMember()]
        public SortedList<int, StatisticCategory> CategoryList
        {
            get { return m_oCategoryList; }
            set { m_oCategoryList = value; }
        }

        [DataMember()]
        public SortedList<int, StatisticPeriodObject> PeriodList
        {
            get { return m_oPeriodList; }
            set { m_oPeriodList = value; }
        }

        [DataMember()]
        public List<StatisticCategory> FlatCategoryList
        {
            get { return m_oFlatCategoryList; }
            set { m_oFlatCategoryList = value; }
        }

        [DataMember()]
        public string Name
        {
            get { return m_strName; }
            set { m_strName = value; }
        }

        /// <summary>
        /// Visits depth-first, each parent before its children in OrderedChildren order. A category
        /// whose Id is already present is not added again, but its children are still visited.
        /// </summary>
        private void FillCategoryList(Category oCategory)
        {
            if (!m_oCategoryList.ContainsKey(oCategory.Id))
            {
                StatisticCategory oStatCategory = new StatisticCategory(oCategory);
                m_oCategoryList.Add(oCategory.Id, oStatCategory);
                this.m_oFlatCategoryList.Add(oStatCategory);
            }
            foreach (Category oChildCategory in oCategory.OrderedChildren)
            {
                FillCategoryList(oChildCategory);
            }
        }


        public void AddExerciseResult(LicencePacket oPacket, int iPeriodId, string strPeriodName, int iCategoryID, Exercise oExercise, DateTime dtCompletionDate, int iPointsPossible,
            int iPointsAchieved, double dExerciseResult, PeriodType oType, int? iDBId, params object[] oParams)
        {
            StatisticPeriodObject oPeriodObject;
            // Name, type, DB id, completion date and params come only from the first call for a
            // period id; later calls with the same id ignore them.
            if (!m_oPeriodList.TryGetValue(iPeriodId, out oPeriodObject))
            {
                oPeriodObject = new StatisticPeriodObject(strPeriodName, oType, iDBId);
                oPeriodObject.CompletionDate = dtCompletionDate;
                oPeriodObject.Params = oParams;
                m_oPeriodList.Add(iPeriodId, oPeriodObject);
            }
            
            StatisticCategory oStatCategory = GetCategory(iCategoryID);
            // A category id outside the tree leaves the result unrecorded, though the period
            // object may already have been created above.
            if (oStatCategory != null)
            {
                oPeriodObject.AddExerciseResult(this, oExercise, oPacket, oStatCategory, iPointsPossible, iPointsAchieved, dExerciseResult);
            }
        }

        internal StatisticCategory GetCategory(int iCategoryID)
        {
            StatisticCategory oStatCategory;
            if (m_oCategoryList.TryGetValue(iCategoryID, out oStatCategory))
            {
                return oStatCategory;
            }
            return null;
        }

        public void CleanUpCategories()
        {
            // ToArray takes a snapshot, so entries can be removed from the SortedList while
            // looping.
            foreach (StatisticCategory oCategory in m_oCategoryList.Values.ToArray())
            {
                if (!oCategory.HasResults)
                {
                    // Removing from both collections keeps CategoryList and FlatCategoryList
                    // holding the same categories.
                    m_oCategoryList.RemoveAt(m_oCategoryList.IndexOfValue(oCategory));
                    m_oFlatCategoryList.Remove(oCategory);
                }
            }
        }

        private SortedList<int, StatisticCategory> m_oCategoryList;
        private List<StatisticCategory> m_oFlatCategoryList;
        private SortedList<int, StatisticPeriodObject> m_oPeriodList;
        private string m_strName;
    }
}
