/*
 * Builds one-from-four pages: a question, the correct answer and up to three wrong answers taken
 * from vocables of the same word class. CreateWrongAnswersList groups the given vocables by word
 * class, adding vocables from neighbouring lessons when fewer than three chapters are chosen.
 * Either page generator takes that dictionary, tops up the correct vocable's word class list to 16
 * from the series, and draws distractors from it. The foreign-question page offers translations as
 * answers; the native-question page offers foreign words.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LiftTrainerContent.Data;
using LiftServicesShared.Util;
using SharedElements.Tools;
using TransferFormat.StaticDynamicExercises.Objects;
using TransferFormat.LicenceExport;

namespace LiftTrainerDynamicExerciseExtension.Factory
{
    public abstract class OneFromFourFactory : ExerciseFactory
    {
        /// <summary>
        /// Used by both generators to compare translation words ignoring case under the current
        /// culture.
        /// </summary>
        private static StringIgnoreCaseComparer s_oStringComparer = new StringIgnoreCaseComparer();

        public abstract int GetVocablesCount(List<int> oLessons, string strSeriesCode);
        public abstract IList DoLoadVocables(List<int> oLessons, string strSeriesCode);
        public abstract IList DoLoadVocables(string strSeriesCode, string strWordClass);
        public abstract string GetWordClassName(object oVocable);
        public abstract string GetVocableWord(object oVocable);
        public abstract List<String> GetAllTranslationWords(object oVocable);
        public abstract string GetVocableWaveNumber(object oVocable);

        #region EXERCISE PAGES
        /// <summary>
        /// The dictionary maps word class names to vocable lists without duplicates. A null
        /// oVocables is skipped, and the extra lessons' vocables are merged in with the same
        /// duplicate check.
        /// </summary>
        public Dictionary<string, List<Object>> CreateWrongAnswersList(IList oVocables, List<int> oChapters, string strSeriesCode)
        {
            Dictionary<string, List<Object>> oWordclassVocableLists = new Dictionary<string, List<Object>>();

            //Process User selected Vocables
            if (oVocables != null) DoCategorize(oWordclassVocableLists, oVocables);

            //Process other vocables
            List<int> oExtLesson = GetExtLesson(oChapters);
            if (oExtLesson.Count > 0)
            {
                IList oExtVocables = DoLoadVocables(oExtLesson, strSeriesCode);
                DoCategorize(oWordclassVocableLists, oExtVocables, false);
            }

            return oWordclassVocableLists;
        }

        /// <summary>
        /// The question is the vocable's word and the correct answer a random translation of it.
        /// Each of the three slots then looks for a translation of another vocable that clashes
        /// with neither.
        /// </summary>
        public OneFromFourExercisePage GenerateExercisePageWithForeignLangaugeQuestion(Dictionary<string, List<Object>> oWordclassVocableLists, Object oCorrectVocable, string strSeriesCode)
        {
            OneFromFourExercisePage oPage = new OneFromFourExercisePage();
            oPage.Question = GetVocableWord(oCorrectVocable);

            List<String> aTranslations = GetAllTranslationWords(oCorrectVocable);
            oPage.CorrectAnswer = aTranslations[Randomizer.Instance.Next(aTranslations.Count)];

            bool bSuccessfull = false;
            List<string> oVocableTranslations = null;
            List<string> oPossibleSolutions = new List<string>();

            List<Object> oVocablesAlreadyUsed = new List<object>();
            oVocablesAlreadyUsed.Add(oCorrectVocable);
            List<string> oAnswersAlreadyUsed = new List<string>();
            oAnswersAlreadyUsed.Add(oPage.CorrectAnswer);

            // The correct vocable's word class must be a dictionary key, as it is after
            // CreateWrongAnswersList; otherwise this is null. The list returned is the
            // dictionary's own, topped up.
            IList oWordClassCategory = GetCategoryList(oWordclassVocableLists, oCorrectVocable, strSeriesCode);

            for (int i = 0; i < 3; i++)
            {
                oWordClassCategory = CollectionServices.RandomizeIList(oWordClassCategory);

                Object oVocable = null;
                oVocableTranslations = null;
                oPossibleSolutions.Clear();

                // The loop rotates head to tail and ends once a vocable gives a usable
                // translation. If no vocable in the category qualifies, it stops after one full rotation.
                int iAttempts = 0;
                do
                {
                    bSuccessfull = true;

                    // Moving the head to the tail shows each try a different vocable, with at most
                    // as many tries as entries.
                    oVocable = oWordClassCategory[0];
                    oWordClassCategory.RemoveAt(0);
                    oWordClassCategory.Add(oVocable);

                    if (oVocablesAlreadyUsed.Contains(oVocable))
                    {
                        bSuccessfull = false;
                    }

                    if (bSuccessfull)
                    {
                        //Get Translation(s) of the Vocable
                        oVocableTranslations = GetAllTranslationWords(oVocable);

                        //Get Possible Answers
                        foreach (string strWord in oVocableTranslations)
                        {
                            // Ignores case, as the native-question variant does.
                            if (!aTranslations.Contains(strWord, s_oStringComparer) && !oAnswersAlreadyUsed.Contains(strWord, s_oStringComparer))
                                oPossibleSolutions.Add(strWord);
                        }

                        // Only translations absent, ignoring case, from the correct vocable's
                        // translations and from earlier answers survive. If the correct
                        // translations are house and home, a vocable translated Home and residence
                        // offers only residence.
                        if (oPossibleSolutions.Count == 0) bSuccessfull = false;
                    }
                } while (!bSuccessfull && ++iAttempts < oWordClassCategory.Count);

                // If no vocable qualified, this slot stays unset.
                if (oPossibleSolutions.Count > 0)
                {
                    string strSelectedSolution =  oPossibleSolutions[Randomizer.Instance.Next(oPossibleSolutions.Count)];

                    switch(i)
                    {
                        case (0):
                            oPage.WrongAnswer1 = strSelectedSolution;
                            break;
                        case (1):
                            oPage.WrongAnswer2 = strSelectedSolution;
                            break;
                        case (2):
                            oPage.WrongAnswer3 = strSelectedSolution;
                            break;
                    }
                    oAnswersAlreadyUsed.Add(strSelectedSolution);
                }

                // The last vocable tried is marked used even when it gave nothing, so later slots
                // skip it.
                oVocablesAlreadyUsed.Add(oVocable);
            }

            oPage.WaveNumberResource = GetVocableWaveNumber(oCorrectVocable);

            return oPage;
        }

        /// <summary>
        /// Reverses the foreign page: a random translation is asked, the foreign word is correct,
        /// and the foreign words of other vocables are wrong.
        /// </summary>
        public OneFromFourExercisePage GenerateExercisePageWithNativeLangaugeQuestion(Dictionary<string, List<Object>> oWordclassVocableLists, Object oCorrectVocable, string strSeriesCode)
        {
            OneFromFourExercisePage oPage = new OneFromFourExercisePage();

            List<String> aTranslations = GetAllTranslationWords(oCorrectVocable);
            oPage.Question = aTranslations[Randomizer.Instance.Next(aTranslations.Count)];

            oPage.CorrectAnswer = GetVocableWord(oCorrectVocable);
            oPage.WaveNumberResource = GetVocableWaveNumber(oCorrectVocable);

            bool bSuccessfull = false;

            List<Object> oUsedVocables = new List<object>();
            oUsedVocables.Add(oCorrectVocable);

            IList oWordClassCategory = GetCategoryList(oWordclassVocableLists, oCorrectVocable, strSeriesCode);

            // A vocable qualifies when it is unused, lacks the asked translation and is spelt
            // unlike the correct word.
            Func<Object, bool> oQualifies = v => !oUsedVocables.Contains(v)
                && !GetAllTranslationWords(v).Contains(oPage.Question, s_oStringComparer)
                && !GetVocableWord(v).Equals(oPage.CorrectAnswer);

            for (int i = 0; i < 3; i++)
            {
                Object oVocable = null;
                string strForeignWord = null;

                // Picks at random with replacement. If fewer than three other vocables qualify,
                // the remaining wrong answers stay empty.
                if (!oWordClassCategory.Cast<Object>().Any(oQualifies)) break;
                // The Any check proves a qualifying vocable exists, so this draw with replacement
                // ends, though rejected vocables may be drawn repeatedly first.
                do
                {
                    oVocable = oWordClassCategory[Randomizer.Instance.Next(oWordClassCategory.Count)];
                    strForeignWord = GetVocableWord(oVocable);
                    bSuccessfull = oQualifies(oVocable);
                } while (!bSuccessfull);

                switch (i)
                {
                    case (0):
                        oPage.WrongAnswer1 = strForeignWord;
                        break;
                    case (1):
                        oPage.WrongAnswer2 = strForeignWord;
                        break;
                    case (2):
                        oPage.WrongAnswer3 = strForeignWord;
                        break;
                }

                oUsedVocables.Add(oVocable);
            }

            return oPage;
        }
        #endregion

        /// <summary>
        /// Returns extra lessons so that the chosen lessons and the extras make three; with three
        /// or more chosen it returns none. It walks down from the highest chosen lesson minus 1 to
        /// lesson 1, skipping chosen ones, then jumps above the highest and walks upward. [5] gives
        /// [4, 3], [1, 2] gives [3], and [1] gives [2, 3]. Max throws on an empty list.
        /// </summary>
        private List<int> GetExtLesson(List<int> oChapterNumbers)
        {
            List<int> oExtLessonNumber = new List<int>();
            if (oChapterNumbers.Count < 3)
            {
                List<int> oLessonNumbers = oChapterNumbers;
                int iMax = oLessonNumbers.Max();

                int iCursor = iMax - 1;
                int iFound = oLessonNumbers.Count;

                do
                {
                    if (iCursor > 0 && iCursor < iMax)
                    {
                        if (!oExtLessonNumber.Contains(iCursor) && !oLessonNumbers.Contains(iCursor))
                        {
                            oExtLessonNumber.Add(iCursor);
                            iFound++;
                        }

                        iCursor--;
                    }
                    else
                    {
                        if (iCursor == 0) iCursor = iMax + 1;
                        else
                        {
                            if (!oExtLessonNumber.Contains(iCursor) && !oLessonNumbers.Contains(iCursor))
                            {
                                oExtLessonNumber.Add(iCursor);
                                iFound++;
                            }

                            iCursor++;
                        }
                    }
                } while (iFound < 3);
            }

            return oExtLessonNumber;
        }

        private void DoCategorize(Dictionary<string, List<Object>> oWordclassVocableLists, IList oVocables)
        {
            DoCategorize(oWordclassVocableLists, oVocables, true);
        }

        /// <summary>
        /// Creates a word class list on first sight and appends each vocable once, using Contains
        /// to detect duplicates.
        /// </summary>
        private void DoCategorize(Dictionary<string, List<Object>> oWordclassVocableLists, IList oVocables, bool bCreate)
        {
            foreach (Object oVocable in oVocables)
            {
                string strWordClassPk = GetWordClassName(oVocable);
                List<Object> oResultList;

                if (!oWordclassVocableLists.TryGetValue(strWordClassPk, out oResultList))
                {
                    oResultList = new List<Object>();
                    oWordclassVocableLists.Add(strWordClassPk, oResultList);
                }

                if (!oResultList.Contains(oVocable))
                {
                    oResultList.Add(oVocable);
                }
            }
        }

        private IList GetCategoryList(Dictionary<string, List<Object>> oWordclassVocableLists, Object oVocable, string strSeriesCode)
        {
            string strWordClassPk = GetWordClassName(oVocable);
            List<Object> oResultList;
            if (oWordclassVocableLists.TryGetValue(strWordClassPk, out oResultList))
            {
                return DoFillUp(oResultList, strWordClassPk, strSeriesCode);
            }
            return null;
        }

        /// <summary>
        /// Below 16 entries, loads the word class from the series, shuffles it and appends new
        /// vocables until there are 16 or the load runs out. For example, 10 entries plus 20
        /// loaded, 3 of them duplicates, end at 16. The dictionary's list itself grows.
        /// </summary>
        private IList DoFillUp(IList oListToFill, string strWordClass, string strSeriesCode)
        {
            if (oListToFill.Count >= 16) return oListToFill;
            IList oLoadedVocables = DoLoadVocables(strSeriesCode, strWordClass);
            oLoadedVocables = CollectionServices.RandomizeIList(oLoadedVocables);

            while (oListToFill.Count < 16 && oLoadedVocables.Count > 0)
            {
                Object oVocable = oLoadedVocables[0];
                oLoadedVocables.RemoveAt(0);
                if(!oListToFill.Contains(oVocable)) oListToFill.Add(oVocable);
            }

            return oListToFill;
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

    /// <summary>
    /// Equality and hash both follow current-culture ignore-case rules, so strings that compare
    /// equal also hash alike.
    /// </summary>
    public class StringIgnoreCaseComparer : IEqualityComparer<string>
    {
        public bool Equals(string x, string y)
        {
            return string.Equals(x, y, StringComparison.CurrentCultureIgnoreCase);
        }

        public int GetHashCode(string obj)
        {
            return StringComparer.CurrentCultureIgnoreCase.GetHashCode(obj);
        }
    }
}
