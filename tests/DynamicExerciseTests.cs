/*
 * Tests each exercise generator of the dynamic exercise extension by subclassing its abstract
 * factory with overrides that read a small in-memory vocabulary or a hand-built flection tree
 * instead of a content source. Voc and s_aVocs serve the vocabulary exercises. FlVocable, FlPage,
 * FlFolder and FlElement, assembled by Flections, serve the grammar and inflection exercises.
 * Generators that choose at random are run repeatedly and checked against rules every outcome must
 * keep. The grammar generators are called in a loop until they return null, after which the tests
 * check the set of pages and what is left in the lists they consume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LiftTrainerDynamicExerciseExtension.Factory;
using LiftTrainerDynamicExerciseExtension.Interfaces;
using TransferFormat;
using TransferFormat.DynamicExercises;
using TransferFormat.LicenceExport;
using TransferFormat.StaticDynamicExercises.Objects;
using Xunit;

namespace Lift.Tests
{
    /// <summary>
    /// Each generator of 005 over a small in-memory vocabulary source, as a package subclasses them.
    /// </summary>
    public class DynamicExerciseTests
    {
        #region in-memory vocabulary
        /// <summary>
        /// One vocable: its lesson, word, word class and translations in order.
        /// </summary>
        private class Voc
        {
            public Voc(int iLesson, string strWord, string strClass, params string[] aTr) { Lesson = iLesson; Word = strWord; Class = strClass; Tr = aTr; }
            public int Lesson; public string Word; public string Class; public string[] Tr;
        }

        /// <summary>
        /// Lesson 1 holds four nouns and the verb amare, and lessons 2 and 3 add one noun and one
        /// verb each, giving six nouns and three verbs in all. "Herr" of dominus and "herr" of erus
        /// differ only in case, which the distractor checks rely on.
        /// </summary>
        private static readonly List<Voc> s_aVocs = new List<Voc>
        {
            new Voc(1, "dominus", "Subst", "Herr"), new Voc(1, "erus", "Subst", "herr", "Besitzer"),
            new Voc(1, "amicus", "Subst", "Freund"), new Voc(1, "servus", "Subst", "Sklave", "Diener"),
            new Voc(2, "porta", "Subst", "Tor", "Tür"), new Voc(3, "equus", "Subst", "Pferd"),
            new Voc(1, "amare", "Verb", "lieben"), new Voc(2, "videre", "Verb", "sehen"), new Voc(3, "esse", "Verb", "sein")
        };

        private class OneFromFour : OneFromFourFactory
        {
            /// <summary>
            /// Counting and the first load overload select by lesson, while the word-class overload
            /// takes every lesson; the series code is ignored throughout.
            /// </summary>
            public override int GetVocablesCount(List<int> oLessons, string strSeriesCode) { return s_aVocs.Count(v => oLessons.Contains(v.Lesson)); }
            public override IList DoLoadVocables(List<int> oLessons, string strSeriesCode) { return s_aVocs.Where(v => oLessons.Contains(v.Lesson)).ToList(); }
            public override IList DoLoadVocables(string strSeriesCode, string strWordClass) { return s_aVocs.Where(v => v.Class == strWordClass).ToList(); }
            public override string GetWordClassName(object oVocable) { return ((Voc)oVocable).Class; }
            public override string GetVocableWord(object oVocable) { return ((Voc)oVocable).Word; }
            public override List<string> GetAllTranslationWords(object oVocable) { return ((Voc)oVocable).Tr.ToList(); }
            /// <summary>
            /// The wave number carries the word, so a test can tell that a page took its sound from
            /// the correct vocable.
            /// </summary>
            public override string GetVocableWaveNumber(object oVocable) { return "wav" + ((Voc)oVocable).Word; }
        }

        private class Vocables : LearningVocablesFactory
        {
            /// <summary>
            /// The count and load members give 0 or null; the page test builds its page from one
            /// given vocable.
            /// </summary>
            public override int GetVocablesCount(List<int> oLessons, string strSeriesCode) { return 0; }
            public override int GetTranslationsCount(object oVocable) { return ((Voc)oVocable).Tr.Length; }
            public override string GetVocableWord(object oVocable) { return ((Voc)oVocable).Word; }
            /// <summary>
            /// The "!" suffix lets the test tell this string apart from the plain translation of
            /// the same index.
            /// </summary>
            public override string GetVocableTranslationsString(object oVocable, int i) { return ((Voc)oVocable).Tr[i] + "!"; }
            public override string[] GetVocableTranslations(object oVocable, int i) { return new[] { ((Voc)oVocable).Tr[i] }; }
            public override string GetVocableFormenCaveString(object oVocable) { return "-i m."; }
            /// <summary>
            /// Each example names its translation index, so the test sees that every synonym got
            /// the example of its own index.
            /// </summary>
            public override List<string> GetTranslationJunkturs(object oVocable, int i) { return new List<string> { "ex " + i }; }
            public override List<string> GetVocableForeignWords(object oVocable) { return new List<string> { ((Voc)oVocable).Word }; }
            public override IList DoLoadVocables(List<int> aLessons, string strSeriesCode) { return null; }
            public override string GetVocableWaveNumber(object oVocable) { return "wav"; }
            public override List<string> GetAllExistingTranslations(object oVocable, int i) { return ((Voc)oVocable).Tr.ToList(); }
            public override List<List<string>> GetAllVocableTranslations(object oVocable) { return null; }
            public override string GetVocableAllTranslationsString(object oVocable, int i) { return null; }
        }

        private class FlVocable : IFlectionVocable
        {
            public string Form { get { return ""; } }
            public string Vocable { get; set; }
            public string Forms;
            public List<IFlectionPage> Pages = new List<IFlectionPage>();
            /// <summary>
            /// Returns the stored forms text. The tests expect a page's Infinitiv to join the
            /// vocable with this text: "amo" and "amare, amavi," give "amo, amare, amavi".
            /// </summary>
            public string GetFormString() { return Forms; }
            /// <summary>
            /// The flag is ignored and every page is returned.
            /// </summary>
            public List<IFlectionPage> GetPages(bool bShowNotLearnForms) { return Pages; }
            public List<IFlectionFolder> GetAllFoldersToShow(string strElementValue) { return null; }
        }

        private class FlPage : IFlectionPage
        {
            public IFlectionVocable Vocable { get; set; }
            public List<IFlectionFolder> Folders { get; } = new List<IFlectionFolder>();
            /// <summary>
            /// Every element of column 0 of each folder, in folder order.
            /// </summary>
            public List<IFlectionElement> GrammarList { get { return Folders.SelectMany(f => f.GetColumn(0)).ToList(); } }
            /// <summary>
            /// Matches the written value exactly and case-sensitively, so "amavi" finds both the
            /// Perfekt element and the Lexikon element.
            /// </summary>
            public List<IFlectionElement> GetSameWrittenElements(string strKey) { return GrammarList.Where(e => e.FlectionValue == strKey).ToList(); }
        }

        private class FlFolder : IFlectionFolder
        {
            public List<IFlectionElement> Elements = new List<IFlectionElement>();
            public int Columns { get { return 1; } }
            public IFlectionPage Page { get; set; }
            public string FolderName { get; set; }
            /// <summary>
            /// The column index is ignored; with a single column, every element is in it.
            /// </summary>
            public List<IFlectionElement> GetColumn(int iColumn) { return Elements; }
            public string GetHeadLine() { return FolderName; }
            public double GetWeighting(int iHighestLesson) { return 1; }
        }

        private class FlElement : IFlectionElement
        {
            /// <summary>
            /// The owning folder; Page and Folder are read through it, so F must be set before
            /// either is used.
            /// </summary>
            public FlFolder F;
            public IFlectionPage Page { get { return F.Page; } }
            public IFlectionFolder Folder { get { return F; } }
            public string FlectionName { get; set; }
            public string FlectionValue { get; set; }
            public int FormId { get { return 0; } }
            public bool IsShowValue { get { return true; } }
            public bool IsExisting { get { return true; } }
            public bool IsLearnFlection { get { return true; } }
            public IEnumerable FormValuesAsEnumerable { get { return null; } }
        }

        /// <summary>
        /// "amo" with folders Praesens (amo, amas), Perfekt (amavi, amaverunt), Lexikon (amavi, spelled
        /// like Perfekt 1. Sg.), and "sum" with a page that holds nothing to ask.
        /// </summary>
        private static List<IFlectionVocable> Flections()
        {
            // The page is added to the vocable and each folder points back to the page, so an
            // element reaches its vocable through F, Page and Vocable.
            FlVocable oAmo = new FlVocable { Vocable = "amo", Forms = "amare, amavi," };
            FlPage oPage = new FlPage { Vocable = oAmo };
            oAmo.Pages.Add(oPage);
            // Each array is a folder name followed by pairs of flection name and written value,
            // read in steps of two from index 1; the Lexikon array, of length 3, gives a single
            // element.
            string[][] aFolders = { new[] { "Praesens", "1. Sg.", "amo", "2. Sg.", "amas" }, new[] { "Perfekt", "1. Sg. Perf.", "amavi", "3. Pl. Perf.", "amaverunt" }, new[] { "Lexikon", "Lexikonform", "amavi" } };
            foreach (string[] aFolder in aFolders)
            {
                FlFolder oFolder = new FlFolder { Page = oPage, FolderName = aFolder[0] };
                for (int i = 1; i < aFolder.Length; i += 2) oFolder.Elements.Add(new FlElement { F = oFolder, FlectionName = aFolder[i], FlectionValue = aFolder[i + 1] });
                oPage.Folders.Add(oFolder);
            }
            // A page with no folders gives this vocable nothing to ask; it comes first in the
            // list, so a generator must get past it.
            FlVocable oSum = new FlVocable { Vocable = "sum", Forms = "" };
            oSum.Pages.Add(new FlPage { Vocable = oSum });
            return new List<IFlectionVocable> { oSum, oAmo };
        }

        private class Grammar : LearningGrammarFactory
        {
            public override int GetFormsCount(List<int> oLessons, string strSeriesCode, DynamicExerciseParamType oWordclass, bool bUseOnlyLessonWords, int iLimit) { return 0; }
            public override List<IFlectionVocable> DoLoadFlectionVocables(List<int> oLessons, string strSeriesCode, DynamicExerciseParamType oWordclass, bool bUseOnlyLessonWords) { return null; }
            public override List<IntellegoWordclass> GetCategories(string strSeriesCode, List<int> oLessons, DynamicExerciseParamType oWordclass, ReadOnlyCollection<int> oSelectedLessons, ref List<string> oMultiSelectList) { return null; }
            /// <summary>
            /// Attributes are ignored: the solutions are the flection names in the order the
            /// elements arrive, which for "amavi" puts Perfekt before Lexikon.
            /// </summary>
            public override List<string> MergeSolutionsByAttributes(List<IFlectionElement> oVocables, List<string> oAttributes) { return oVocables.Select(e => e.FlectionName).ToList(); }
            public override List<IFlectionElement> GetSameWrittenElements(object oPage, string strValue) { return ((IFlectionPage)oPage).GetSameWrittenElements(strValue); }
            public override List<FlectionFolderMatrix> GetFoldersAsMatrix(IFlectionVocable oVocable, IFlectionElement oFlection) { return new List<FlectionFolderMatrix>(); }
            public override FlectionFolderMatrix GetFoldersAsMatrix(IFlectionFolder oFolder, IFlectionElement oFlection) { return null; }
        }

        private class Inflect : InflectTimeFactory
        {
            public override int GetFormsCount(List<int> oLessons, string strSeriesCode, DynamicExerciseParamType oWordclass, int iLimit) { return 0; }
            public override List<IFlectionVocable> DoLoadFlectionVocables(List<int> oLessons, string strSeriesCode, DynamicExerciseParamType oWordclass) { return null; }
            /// <summary>
            /// The matrix is named after its folder, so the test can check that each page's matrix
            /// belongs to its own folder.
            /// </summary>
            public override FlectionFolderMatrix GetFoldersAsMatrix(IFlectionFolder oFolder, IFlectionVocable oVocable) { return new FlectionFolderMatrix { MatrixName = oFolder.FolderName }; }
        }

        private class Coin : IWeightable
        {
            public string Code; public string Form;
            public double GetWeighting(int iHighestLesson) { return 1; }
        }

        private class Flipping : FlippingTheCoinFactory
        {
            public override int GetFormsCount(List<int> oLessons, string strSeriesCode, DynamicExerciseParamType oWordclass, int iLimit) { return 0; }
            public override IList DoLoadVocables(List<int> oLessons, string strSeriesCode, DynamicExerciseParamType oWordclass) { return null; }
            /// <summary>
            /// A vocable here is a list of Coin, and each coin is one flection.
            /// </summary>
            public override List<IWeightable> GetFlections4Vocable(object oVocable) { return ((List<Coin>)oVocable).Cast<IWeightable>().ToList(); }
            public override string GetFlectionFormcode(object oFlection) { return ((Coin)oFlection).Code; }
            public override string GetFlectionString(object oFlection) { return ((Coin)oFlection).Form; }
            public override string GetVocableWord(object oVocable) { return null; }
        }

        private class Couples : CounterCouplesFactory
        {
            public override List<string> GetSelectionList(string strSeriesCode, List<int> oLessons, DynamicExerciseType oExerciseType) { return null; }
            public override int GetFromsCount4Params(string strSeriesCode, List<int> oLessons, DynamicExerciseType oExerciseType, List<string> oParams, int iLimit) { return 0; }
            public override List<object>[] DoLoadVocables(string strSeriesCode, List<int> oLessons, DynamicExerciseType oExerciseType, string strParam1, string strParam2) { return null; }
            /// <summary>
            /// Only "rosae" counts as ambivalent; it is the form both counter-couple sets in the
            /// tests share.
            /// </summary>
            public override bool IsFlectionAmbivalent(object oFlection, bool bLessonDepending) { return (string)oFlection == "rosae"; }
            /// <summary>
            /// A vocable is the list of its own forms.
            /// </summary>
            public override List<object> GetFlectionForms(object oVocable) { return (List<object>)oVocable; }
            public override string GetFlectionWord(object oFlection) { return (string)oFlection; }
        }

        private class Category : Assign2CategoryFactory
        {
            public override List<LiftTrainerContent.Data.Objects.ICategory> GetCategorySelectionList(string strSeriesCode, List<int> oLessons, DynamicExerciseType oExerciseType) { return null; }
            public override int GetCategoryVocablesCount(string strSeriesCode, List<int> oLessons, DynamicExerciseType oExerciseType, List<LiftTrainerContent.Data.Objects.ICategory> oCategories, int iLimit) { return 0; }
            public override IList DoLoadVocables(string strSeriesCode, List<int> oLessons, LiftTrainerContent.Data.Objects.ICategory oCategory) { return null; }
            public override string GetVocableWord(object oVocable) { return ((Voc)oVocable).Word; }
        }
        #endregion

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void OneFromFourTakesThreeDistractorsOfTheSameWordClass(bool bForeignQuestion)
        {
            OneFromFour oFactory = new OneFromFour();
            List<int> aLessons = new List<int> { 1 };
            // Lesson 1 gives dominus, erus, amicus, servus and amare, while aNouns below takes
            // nouns from every lesson.
            IList oChosen = oFactory.DoLoadVocables(aLessons, "LAT");
            List<Voc> aNouns = s_aVocs.Where(v => v.Class == "Subst").ToList();
            // Choices are random, so each noun of lesson 1 is tried twenty times and every outcome
            // must keep the rules below.
            for (int iRun = 0; iRun < 20; iRun++)
            {
                foreach (Voc oCorrect in oChosen.Cast<Voc>().Where(v => v.Class == "Subst"))
                {
                    Dictionary<string, List<object>> oLists = oFactory.CreateWrongAnswersList(oChosen, aLessons, "LAT");
                    OneFromFourExercisePage oPage = bForeignQuestion
                        ? oFactory.GenerateExercisePageWithForeignLangaugeQuestion(oLists, oCorrect, "LAT")
                        : oFactory.GenerateExercisePageWithNativeLangaugeQuestion(oLists, oCorrect, "LAT");
                    string[] aWrong = { oPage.WrongAnswer1, oPage.WrongAnswer2, oPage.WrongAnswer3 };
                    // Three different wrong answers are required; for any noun there are five
                    // other nouns to draw from.
                    Assert.Equal(3, aWrong.Distinct().Count());
                    Assert.Equal("wav" + oCorrect.Word, oPage.WaveNumberResource);
                    if (bForeignQuestion)
                    {
                        Assert.Equal(oCorrect.Word, oPage.Question);
                        Assert.Contains(oPage.CorrectAnswer, oCorrect.Tr);
                        // Each distractor must be a translation of some other noun.
                        Assert.All(aWrong, w => Assert.Contains(aNouns, v => v != oCorrect && v.Tr.Contains(w)));
                        // no distractor equals a right translation up to case ("Herr" and "herr")
                        Assert.All(aWrong, w => Assert.DoesNotContain(w, oCorrect.Tr, StringComparer.CurrentCultureIgnoreCase));
                    }
                    else
                    {
                        // Example: asking "Herr" for dominus rules out erus, whose "herr" matches
                        // ignoring case, which still leaves amicus, servus, porta and equus for
                        // three distractors.
                        Assert.Contains(oPage.Question, oCorrect.Tr);
                        Assert.Equal(oCorrect.Word, oPage.CorrectAnswer);
                        // a vocable with the asked translation (ignoring case) is no distractor
                        Assert.All(aWrong, w => Assert.Contains(aNouns, v => v.Word == w && !v.Tr.Contains(oPage.Question, StringComparer.CurrentCultureIgnoreCase)));
                    }
                }
            }
            // Only two other verbs qualify: the third wrong answer stays empty and the page is done.
            Voc oVerb = s_aVocs.First(v => v.Word == "amare");
            // The same list-building call as for the nouns, now for the verb amare.
            Dictionary<string, List<object>> oVerbLists = oFactory.CreateWrongAnswersList(oChosen, aLessons, "LAT");
            OneFromFourExercisePage oVerbPage = null;
            // Running the generator as a task with a five-second wait turns a generator that keeps
            // searching for a third distractor into a test failure instead of a hang; oVerbPage is
            // read only after Wait has returned true.
            Assert.True(System.Threading.Tasks.Task.Run(() => oVerbPage = bForeignQuestion
                ? oFactory.GenerateExercisePageWithForeignLangaugeQuestion(oVerbLists, oVerb, "LAT")
                : oFactory.GenerateExercisePageWithNativeLangaugeQuestion(oVerbLists, oVerb, "LAT")).Wait(5000));
            Assert.NotNull(oVerbPage.WrongAnswer2);
            Assert.Null(oVerbPage.WrongAnswer3);
        }

        [Fact]
        public void LearningVocablesPageHoldsEveryTranslation()
        {
            // s_aVocs[3] is servus, with translations Sklave and Diener; one synonym is expected
            // per translation index, in order.
            LearningVocablesExercisePage oPage = new Vocables().GenerateExercisePage(s_aVocs[3]);
            Assert.Equal("servus", oPage.Vocable);
            Assert.Equal("-i m.", oPage.FormsCave);
            Assert.Equal(new[] { "servus" }, oPage.ForeignWords);
            Assert.Equal(new[] { "Sklave", "Diener" }, oPage.Synonyms.Select(s => s.ExerciseTranslations.Single()));
            Assert.Equal(new[] { "Sklave!", "Diener!" }, oPage.Synonyms.Select(s => s.TranslationsString));
            Assert.Equal(new[] { "ex 0", "ex 1" }, oPage.Synonyms.Select(s => s.Exemplum.Single()));
        }

        [Fact]
        public void GrammarFormoAsksEachWrittenFormOnce()
        {
            Grammar oFactory = new Grammar();
            List<IFlectionVocable> aUnused = Flections();
            Dictionary<IFlectionVocable, List<IFlectionElement>> oUsed = new Dictionary<IFlectionVocable, List<IFlectionElement>>();
            List<LearningGrammarFormoExercisePage> aPages = new List<LearningGrammarFormoExercisePage>();
            LearningGrammarFormoExercisePage oPage;
            while ((oPage = oFactory.GenerateFormoExercisePage(aUnused, oUsed)) != null) aPages.Add(oPage);

            // "amavi" occurs in both Perfekt and Lexikon but is asked once, so five elements give
            // four pages; ordinal sorting makes the comparison independent of culture and of the
            // generator's order.
            Assert.Equal(new[] { "amas", "amaverunt", "amavi", "amo" }, aPages.Select(p => p.Solution).OrderBy(s => s, StringComparer.Ordinal));
            Assert.All(aPages, p => Assert.Equal("amo, amare, amavi", p.Infinitiv));
            // The question is the flection name and the solution is the written form.
            Assert.Contains(aPages, p => p.Solution == "amo" && p.Question == "1. Sg.");
            // Both lists end empty: the page-less "sum" and the used-up "amo" leave no unused or
            // used entries.
            Assert.Empty(aUnused);
            Assert.Empty(oUsed);
        }

        [Fact]
        public void GrammarIntellegoGivesTheNamesOfAllSameWrittenForms()
        {
            Grammar oFactory = new Grammar();
            List<IFlectionVocable> aUnused = Flections();
            Dictionary<IFlectionVocable, List<IFlectionElement>> oUsed = new Dictionary<IFlectionVocable, List<IFlectionElement>>();
            List<LearningGrammarIntellegoExercisePage> aPages = new List<LearningGrammarIntellegoExercisePage>();
            LearningGrammarIntellegoExercisePage oPage;
            while ((oPage = oFactory.GenerateIntellegoExercisePage(aUnused, oUsed, new List<string> { "Person" })) != null) aPages.Add(oPage);

            // Four written forms give four pages. Each question is a written form, and its
            // solutions are all flection names spelled that way, found through
            // GetSameWrittenElements and named by MergeSolutionsByAttributes above.
            Assert.Equal(4, aPages.Count);
            Assert.Equal(new[] { "1. Sg. Perf.", "Lexikonform" }, aPages.Single(p => p.Question == "amavi").Solutions);
            Assert.Equal(new[] { "2. Sg." }, aPages.Single(p => p.Question == "amas").Solutions);
            Assert.All(aPages, p => Assert.Equal("amo, amare, amavi", p.Infinitiv));
        }

        [Fact]
        public void InflectTimeShowsEachFolderOnce()
        {
            Inflect oFactory = new Inflect();
            List<IFlectionVocable> aUnused = Flections();
            Dictionary<IFlectionVocable, List<IFlectionFolder>> oUsed = new Dictionary<IFlectionVocable, List<IFlectionFolder>>();
            List<InflectTimeExercisePage> aPages = new List<InflectTimeExercisePage>();
            InflectTimeExercisePage oPage;
            while ((oPage = oFactory.GenerateExercisePage(aUnused, oUsed, 3)) != null) aPages.Add(oPage);

            // Three folders give one page each, and each page's work instruction is its folder
            // name.
            Assert.Equal(new[] { "Lexikon", "Perfekt", "Praesens" }, aPages.Select(p => p.WorkInstruction).OrderBy(s => s));
            Assert.All(aPages, p => Assert.Equal(p.WorkInstruction, p.Matrix.MatrixName));
            Assert.All(aPages, p => Assert.Equal("amo", p.Question));
            Assert.All(aPages, p => Assert.Equal("amo, amare, amavi", p.Infinitiv));
        }

        [Theory]
        [InlineData(1, false)]
        [InlineData(4, true)]
        public void FlippingTheCoinAsksOneFormAndAnswersAnother(int iFlections, bool bAgain)
        {
            // Codes F1 to Fn go with forms form1 to formn, so replacing "F" with "form" in a code
            // gives that coin's form.
            List<Coin> aCoins = Enumerable.Range(1, iFlections).Select(i => new Coin { Code = "F" + i, Form = "form" + i }).ToList();
            bool bCanUseVocableAgain;
            FlippingTheCoinExercisePage oPage = new Flipping().GenerateExercisePage(aCoins, 3, out bCanUseVocableAgain);

            // One flection cannot give a question and a different answer, so the page is null and
            // the vocable cannot be used again; with four flections it can.
            Assert.Equal(bAgain, bCanUseVocableAgain);
            if (iFlections < 2)
            {
                Assert.Null(oPage);
                return;
            }
            // Question and answer are codes of different coins, and each form must belong to its
            // own code: for example, F3 goes with form3.
            Assert.NotEqual(oPage.QuestionText, oPage.AnswerText);
            Assert.Equal(oPage.QuestionText.Replace("F", "form"), oPage.QuestionForm);
            Assert.Equal(oPage.AnswerText.Replace("F", "form"), oPage.AnswerForm);
        }

        [Theory]
        [InlineData(10)]
        [InlineData(3)]
        public void CounterCouplesSortFormsIntoTheirSetOrBoth(int iMaxForms)
        {
            // Each set is a list of vocables, and each vocable is a list of its forms; "rosae" is
            // in both sets, so there are five distinct forms.
            List<object>[] aSets = { new List<object> { new List<object> { "rosa", "rosam", "rosae" } }, new List<object> { new List<object> { "rosae", "rosas", "rosis" } } };
            List<string> aA, aB, aBoth;
            new Couples().OrderAnswers2CounterCouples(aSets, iMaxForms, out aA, out aB, out aBoth);

            // The total is capped by iMaxForms: 3 forms when the cap is 3, and all 5 when it is
            // 10, with "rosae" counted once.
            Assert.Equal(Math.Min(iMaxForms, 5), aA.Count + aB.Count + aBoth.Count);
            Assert.All(aA, w => Assert.Contains(w, new[] { "rosa", "rosam" }));
            Assert.All(aB, w => Assert.Contains(w, new[] { "rosas", "rosis" }));
            Assert.All(aBoth, w => Assert.Equal("rosae", w));
            // With room for every form, each of the five appears exactly once across the three
            // lists.
            if (iMaxForms == 10) Assert.Equal(new[] { "rosa", "rosae", "rosam", "rosas", "rosis" }, aA.Concat(aB).Concat(aBoth).OrderBy(s => s));
        }

        [Fact]
        public void CounterCouplesSkipAVocableWithoutFormsWhenOneSetIsLeft()
        {
            // Set A holds an empty vocable before one with "rosa", and set B is empty, so only A
            // has any forms.
            List<object>[] aSets = { new List<object> { new List<object>(), new List<object> { "rosa" } }, new List<object>() };
            List<string> aA, aB, aBoth;
            new Couples().OrderAnswers2CounterCouples(aSets, 10, out aA, out aB, out aBoth);

            // The empty vocable is passed over and "rosa" still lands in A.
            Assert.Equal(new[] { "rosa" }, aA);
        }

        [Fact]
        public void AssignToCategoryTakesOutEveryVocableOfTheSameWord()
        {
            Voc oVita = new Voc(1, "vita", "Subst", "Leben");
            IList oVocables = new List<Voc> { new Voc(1, "Vita", "Subst"), oVita, new Voc(1, "mors", "Subst"), new Voc(2, "VITA", "Subst") };
            Category oFactory = new Category();

            // "Vita", "vita" and "VITA" match ignoring case and across lessons, and the given
            // vocable itself is one of the three taken out.
            Assert.Equal(3, oFactory.GetAllEqualsAndDelete(oVocables, oVita).Count);
            Assert.Equal(new[] { "mors" }, oVocables.Cast<Voc>().Select(v => v.Word));
            // A word that none of the remaining vocables has gives an empty list.
            Assert.Empty(oFactory.GetAllEqualsAndDelete(oVocables, new Voc(1, "", "Subst")));
        }
    }
}
