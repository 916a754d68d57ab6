/*
 * Declares what a memory exercise factory must supply: the vocables for some lessons of a series,
 * the word of a vocable, its relevant translations, and a number that may be null. It adds no
 * logic beyond a Dispose that forwards to the base.
 */
using System.Collections;
using System.Collections.Generic;
using LiftServicesShared.Util;
using TransferFormat.StaticDynamicExercises.Objects;

namespace LiftTrainerDynamicExerciseExtension.Factory
{
    public abstract class MemoryFactory : ExerciseFactory
    {

        public abstract IList DoLoadVocables(List<int> aLessons, string strSeriesCode);

        public abstract string GetVocableWord(object oVocable);

        public abstract List<string> GetRelevantVocableTranslations(object oVocable);

        public abstract int? GetVocableNumber(object oVocable);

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
