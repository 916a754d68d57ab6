/*
 * Builds the answer lists of a counter-couples exercise from two pools of vocables.
 * OrderAnswers2CounterCouples keeps drawing a random inflected form from pool A or pool B.
 * AddVocable2List files each form under A, under B, or under a shared list when the subclass calls
 * the form ambivalent. SelectRandom does the drawing: it consumes the pools it is given and
 * records used words so they are not drawn again. Subclasses supply the selection list, the
 * counts, the two pools, the forms of a vocable and the word of a form.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TransferFormat.LicenceExport;
using LiftServicesShared.Util;
using SharedElements.Tools;
using TransferFormat.StaticDynamicExercises.Objects;

namespace LiftTrainerDynamicExerciseExtension.Factory
{
    public abstract class CounterCouplesFactory : ExerciseFactory
    {
        public abstract List<string> GetSelectionList(string strSeriesCode, List<int> oLessons, DynamicExerciseType oExerciseType);
        public abstract int GetFromsCount4Params(string strSeriesCode, List<int> oLessons, DynamicExerciseType oExerciseType, List<string> oParams, int iLimit);
        public abstract List<object>[] DoLoadVocables(string strSeriesCode, List<int> oLessons, DynamicExerciseType oExerciseType, string strParam1, string strParam2);
        public abstract Boolean IsFlectionAmbivalent(object oFlection, bool bLessonDepending);
        public abstract List<object> GetFlectionForms(object oVocable);
        public abstract string GetFlectionWord(object oFlection);

        /// <summary>
        /// oAllAnswers needs at least two entries, with pool A at 0 and pool B at 1, and both pools
        /// are emptied as vocables run out of forms. The loop stops once the three lists together
        /// hold iMaxForms words, or when both pools are null or empty. A draw that yields nothing,
        /// or an ambivalent word already shared, adds nothing and the loop tries again.
        /// </summary>
        public void OrderAnswers2CounterCouples(List<object>[] oAllAnswers, int iMaxForms, out List<string> oAnswersA, out List<string> oAnswersB, out List<string> oAnswersBoth)
        {
            List<string> oUsedWords = new List<String>();

            oAnswersA = new List<string>();
            oAnswersB = new List<string>();
            oAnswersBoth = new List<string>();

            do
            {
                if (oAllAnswers[0] != null && oAllAnswers[0].Count > 0 &&
                    oAllAnswers[1] != null && oAllAnswers[1].Count > 0)
                {
                    // With both pools filled, the pool is picked at random, with 0 meaning A. Once
                    // one pool is empty, only the other is used.
                    int iSetSelection = Randomizer.Instance.Next(2);
                    Object oFlection = SelectRandom(oAllAnswers[iSetSelection], oUsedWords);
                    if (oFlection != null)
                    {
                        if (iSetSelection == 0) AddVocable2List(oFlection, oAnswersA, oAnswersBoth);
                        else AddVocable2List(oFlection, oAnswersB, oAnswersBoth);
                    }
                }
                else if (oAllAnswers[0] != null && oAllAnswers[0].Count > 0)
                {
                    Object oFlection = SelectRandom(oAllAnswers[0], oUsedWords);
                    if (oFlection != null) AddVocable2List(oFlection, oAnswersA, oAnswersBoth);
                }
                else if (oAllAnswers[1] != null && oAllAnswers[1].Count > 0)
                {
                    Object oFlection = SelectRandom(oAllAnswers[1], oUsedWords);
                    if (oFlection != null) AddVocable2List(oFlection, oAnswersB, oAnswersBoth);
                }
                else break;
            } while ((oAnswersA.Count + oAnswersB.Count + oAnswersBoth.Count) < iMaxForms);
        }

        private void AddVocable2List(Object oVocable, List<String> oList, List<String> oAnswersBoth)
        {
            // Forms ambivalent for the lesson go to the shared list once per word. Other forms are
            // appended to their own side without a duplicate check.
            if (IsFlectionAmbivalent(oVocable, true))
            {
                String strWord = GetFlectionWord(oVocable);
                if (!oAnswersBoth.Contains(strWord))
                {
                    oAnswersBoth.Add(strWord);
                }
            }
            else
            {
                oList.Add(GetFlectionWord(oVocable));
            }
        }

        /// <summary>
        /// Picks a random vocable, then draws its forms at random until one whose word is unused
        /// turns up or the form list runs out. The last form drawn is returned and its word
        /// recorded.
        /// </summary>
        private object SelectRandom(IList oAllAnswers, List<String> oUsedWords)
        {
            object oVocable = null;
            if (oAllAnswers.Count > 0)
            {
                int iVocable = Randomizer.Instance.Next(oAllAnswers.Count);
                oVocable = oAllAnswers[iVocable];
                List<Object> oFlections = GetFlectionForms(oVocable);
                if (oFlections.Count > 0)
                {
                    Object oFlection;
                    do
                    {
                        int iSelection = Randomizer.Instance.Next(oFlections.Count);
                        oFlection = oFlections[iSelection];
                        oFlections.RemoveAt(iSelection);
                    } while (oUsedWords.Contains(GetFlectionWord(oFlection)) && oFlections.Count > 0);

                    // The vocable leaves the pool only when this draw emptied the form list it
                    // got.
                    if (oFlections.Count == 0) oAllAnswers.RemoveAt(iVocable);

                    if (oFlection != null)
                    {
                        oUsedWords.Add(GetFlectionWord(oFlection));
                    }

                    return oFlection;
                }
                else
                {
                    // A vocable without forms is removed and null comes back, so the caller's loop
                    // moves on.
                    oAllAnswers.Remove(oVocable);
                }
            }
            return null;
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
