/*
 * Declares what a four-to-four assignment exercise factory must supply: the category selection
 * list, the vocable count for one category, the vocables of a category, a vocable's word and every
 * translation word of a vocable. The class adds no logic of its own, and its Dispose only forwards
 * to the base unless Disposed is already set.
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
    public abstract class AssignFour2FourFactory : ExerciseFactory
    {
        public abstract List<ICategory> GetCategorySelectionList(string strSeriesCode, List<int> oLessons, DynamicExerciseType oExerciseType);
        public abstract int GetCategoryVocablesCount(string strSeriesCode, List<int> oLessons, DynamicExerciseType oExerciseType, ICategory oCategory, int iLimit);
        public abstract IList DoLoadVocables(string strSeriesCode, List<int> oLessons, ICategory oCategory);
        public abstract string GetVocableWord(object oVocable);
        public abstract List<String> GetAllTranslationWords(object oVocable);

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
