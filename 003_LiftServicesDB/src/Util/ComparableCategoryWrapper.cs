using System;
using System.Collections.Generic;
using System.Linq;
using LiftServicesDB.EntityDataModel;

namespace LiftServicesDB.Util
{
    /// <summary>
    /// implement equals method for category class wrapper
    /// </summary>
    [Serializable]
    public class ComparableCategoryWrapper
    {
        /// <summary>
        /// Wraps a Category so that list or array operations relying on Equals, such as Contains or
        /// Except, compare by Id instead of by reference.
        /// </summary>
        private Category m_oCategory;
        public Category Category
        {
            get { return m_oCategory; }
        }

        public ComparableCategoryWrapper(Category oCat)
        {
            m_oCategory = oCat;
        }

        /// <summary>
        /// Two wrappers are equal only when both wrap a non-null category with the same Id. A
        /// wrapper around null never equals anything, not even itself.
        /// </summary>
        public override bool Equals(object obj)
        {
            ComparableCategoryWrapper oCom = obj as ComparableCategoryWrapper;
            if (oCom == null)
                return false;
            if (oCom.Category == null)
                return false;
            if (this.m_oCategory == null)
                return false;
            return this.m_oCategory.Id == oCom.Category.Id;
        }

        /// <summary>
        /// The hash is the wrapped category's Id, so hash-based sets and dictionaries match by Id
        /// as Equals does.
        /// </summary>
        public override int GetHashCode()
        {
            return (m_oCategory != null) ? m_oCategory.Id : 0;
        }

        /// <summary>
        /// helper to convert array to comparable array
        /// </summary>
        /// <param name="oData"></param>
        /// <returns></returns>
        public static ComparableCategoryWrapper[] Convert(LiftServicesDB.EntityDataModel.Category[] oData)
        {
            // Entries map one to one in order; null categories are wrapped as they are.
            ComparableCategoryWrapper[] oRes = new ComparableCategoryWrapper[oData.Length];
            for (int i = 0; i < oData.Length; i++)
            {
                oRes[i] = new ComparableCategoryWrapper(oData[i]);
            }
            return oRes;
        }

        /// <summary>
        /// helper to convert list to comparable list
        /// </summary>
        /// <param name="oData"></param>
        /// <returns></returns>
        public static List<ComparableCategoryWrapper> Convert(List<LiftServicesDB.EntityDataModel.Category> oData)
        {
            ComparableCategoryWrapper[] oRes = new ComparableCategoryWrapper[oData.Count];
            for (int i = 0; i < oData.Count; i++)
            {
                oRes[i] = new ComparableCategoryWrapper(oData.ElementAt(i));
            }
            List<ComparableCategoryWrapper> oList = new List<ComparableCategoryWrapper>();
            oList.AddRange(oRes);
            return oList;
        }

        public string Name
        {
            get { return (m_oCategory != null) ? m_oCategory.Name : string.Empty; }
            set
            {
                if (m_oCategory != null) 
                    m_oCategory.Name = value;
            }
        }
    }
}
