/*
 * Builds a flipping-the-coin page for one vocable. Two different inflected forms are drawn with
 * lesson weighting: one is shown as the question and the other is asked as the answer, each with
 * its form code and form text. Subclasses supply the counting, the loading, the forms of a vocable
 * and the code, text and word of a form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TransferFormat;
using TransferFormat.LicenceExport;
using TransferFormat.StaticDynamicExercises.Objects;
using LiftServicesShared.Util;

namespace LiftTrainerDynamicExerciseExtension.Factory
{
    public abstract class FlippingTheCoinFactory : ExerciseFactory
    {
        public abstract int GetFormsCount(List<int> oLessons, string strSeriesCode, DynamicExerciseParamType oWordclass, int iLimit);
        public abstract IList DoLoadVocables(List<int> oLessons, string strSeriesCode, DynamicExerciseParamType oWordclass);
        public abstract List<IWeightable> GetFlections4Vocable(object oVocable);
        public abstract string GetFlectionFormcode(object oFlection);
        public abstract string GetFlectionString(object oFlection);
        public abstract string GetVocableWord(object oVocable);

        public FlippingTheCoinExercisePage GenerateExercisePage(object oVocable, int iMaxLesson, out bool bCanUseVocableAgain)
        {
            // Draws from a new list built from the forms, so removals stay local. A vocable with
            // fewer than two forms gives null and false.
            List<IWeightable> oPossFlections = new List<IWeightable>(GetFlections4Vocable(oVocable));
            if (oPossFlections.Count < 2)
            {
                bCanUseVocableAgain = false;
                return null;
            }

            IWeightable oQuestionFlection = RandomServices.Instance.GetWeightedElement(oPossFlections, iMaxLesson);
            // Removing the question form before the second draw makes the answer a different
            // element.
            oPossFlections.Remove(oQuestionFlection);
            IWeightable oResponseFlection = RandomServices.Instance.GetWeightedElement(oPossFlections, iMaxLesson);
            oPossFlections.Remove(oResponseFlection);

            // True when at least two forms remain after both draws. Five forms leave three, which
            // gives true; three forms leave one, which gives false.
            bCanUseVocableAgain = oPossFlections.Count >= 2;

            FlippingTheCoinExercisePage oPage = new FlippingTheCoinExercisePage();
            oPage.QuestionText = GetFlectionFormcode(oQuestionFlection);
            oPage.QuestionForm = GetFlectionString(oQuestionFlection);
            oPage.AnswerText = GetFlectionFormcode(oResponseFlection);
            oPage.AnswerForm = GetFlectionString(oResponseFlection);

            return oPage;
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

        #endregion Destructor
    }
}
