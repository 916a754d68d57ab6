/*
 * Base for category-assignment exercise factories. Subclasses supply the category choices, the
 * vocable counts, the vocables of a category and the word of a vocable. The class builds on
 * GetVocableWord to pull every vocable with a matching word out of a list. Dispose has nothing of
 * its own and forwards to the base unless Disposed is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LiftTrainerContent.Data.Objects;
using LiftTrainerContent.Data;
using LiftServicesShared.Util;
using TransferFormat.StaticDynamicExercises.Objects;
using TransferFormat.LicenceExport;

namespace LiftTrainerDynamicExerciseExtension.Factory
{
    public abstract class Assign2CategoryFactory : ExerciseFactory
    {
        public abstract List<ICategory> GetCategorySelectionList(string strSeriesCode, List<int> oLessons, DynamicExerciseType oExerciseType);
        public abstract int GetCategoryVocablesCount(string strSeriesCode, List<int> oLessons, DynamicExerciseType oExerciseType, List<ICategory> oCategories, int iLimit);
        public abstract IList DoLoadVocables(string strSeriesCode, List<int> oLessons, ICategory oCategory);
        public abstract string GetVocableWord(object oVocable);

        /// <summary>
        /// Removes from oVocables, in place, each item whose word equals oCompare's word (current
        /// culture, ignoring case), including oCompare itself if listed, and returns them; a null
        /// or empty word removes nothing.
        /// </summary>
        public IList GetAllEqualsAndDelete(IList oVocables, Object oCompare)
        {
            List<Object> oFoundVocritems = new List<object>();

            string strWord = GetVocableWord(oCompare);
            if(!string.IsNullOrEmpty(strWord))
            {
                // Walking from the end keeps removals from shifting items not yet visited, so
                // matches come back in reverse order: [a, B, c, b] against b gives [b, B].
                for (int x = oVocables.Count - 1; x >= 0; x--)
                {
                    Object oCurrent = oVocables[x];
                    string strCurWord = GetVocableWord(oCurrent);
                    if (string.Equals(strCurWord, strWord, StringComparison.CurrentCultureIgnoreCase))
                    {
                        oFoundVocritems.Add(oCurrent);
                        oVocables.Remove(oCurrent);
                    } 
                }
            }

            return oFoundVocritems;
        }

        #region Destructor

        protected override void Dispose(bool disposing)
        {
            if (!Disposed)
            {
                if (disposing)
                {
                }

                // Base class must be called after(!) all unmanaged resources have been released.
                base.Dispose(disposing);
            }
        }
        #endregion
    }
}
