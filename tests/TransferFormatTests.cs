/*
 * Tests the transfer-format types that the programs exchange. HomeLicencePacket and
 * SeriesExercises are sent through an XmlSerializer round trip, and the start-action and module
 * files are written to disk and read back, including unreadable files. Student solutions are
 * scored and combined into chain percentages. Title, description, unit and word-class lookups must
 * give fixed German texts. Each test gets its own temporary folder, which is created in the
 * constructor and deleted with its contents in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using TransferFormat;
using TransferFormat.ExerciseIndex;
using TransferFormat.LanguageDB.Objects;
using TransferFormat.LicenceExport;
using TransferFormat.Modules;
using TransferFormat.StudentSolutions;
using TransferFormat.Tools;
using Xunit;

namespace Lift.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each test and calls Dispose afterwards, so every test starts
    /// with an empty folder.
    /// </summary>
    public class TransferFormatTests : IDisposable
    {
        private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "tf_" + Guid.NewGuid().ToString("N"));

        public TransferFormatTests() { Directory.CreateDirectory(m_strDir); }

        public void Dispose() { Directory.Delete(m_strDir, true); }

        /// <summary>
        /// Serializes to a string and reads it back with the same serializer, so only what
        /// XmlSerializer writes and reads survives; anything kept outside serialized members would
        /// be lost.
        /// </summary>
        private static T RoundTrip<T>(T oObject)
        {
            XmlSerializer oSerializer = new XmlSerializer(typeof(T));
            using (StringWriter oWriter = new StringWriter())
            {
                oSerializer.Serialize(oWriter, oObject);
                using (StringReader oReader = new StringReader(oWriter.ToString()))
                {
                    return (T)oSerializer.Deserialize(oReader);
                }
            }
        }

        [Fact]
        public void HomeLicencePacketRoundTripsThroughXml()
        {
            // The final true is expected back as IsMedalRelevant after the round trip.
            SeriesHomeArea oArea = new SeriesHomeArea(7, "Training", "Area", "area.png", 1, true);
            SeriesSubChapterElement oSub = new SeriesSubChapterElement(3, "Lektion 3", 1) { Lessonnumber = 3 };
            // The checksum holds non-printing characters, and the later assertion expects the
            // exact same string back after XML writing and reading.
            oSub.AddSeriesExercise(new StaticExercise(11, "Cloze", "desc", @"ex\cloze.lep", 1, oArea) { ExerciseFileChecksum = "\u001f\u00a0" });
            // The dynamic exercise is built from the sub chapter it is then attached to, so its
            // AdditionalText comes from that sub chapter's lesson number 3.
            oSub.DynamicSeriesExercise = new List<DynamicSeriesExercise> {
                DynamicSeriesExercise.CreateDynamicSeriesExercise(DynamicExerciseType.OneFromFour, DynamicExerciseParamType.None,
                    QuestionDirection.NativeLanguage2ForeignLanguage, "1 aus 4", "Latein", new List<SeriesSubChapterElement> { oSub }, "app") };
            SeriesChapterElement oChapter = new SeriesChapterElement(2, "Kapitel", "chapter.png", 1);
            oChapter.AddSubChapter(oSub);
            MainSeriesElement oSeries = new MainSeriesElement(1, "Latein", "LAT", "logo.png", "bg.png", 90, 70, 50, new List<SeriesHomeArea> { oArea }, new List<SeriesChapterElement> { oChapter });
            HomeLicencePacket oPacket = new HomeLicencePacket(oSeries, new List<HomeOrderNumber>(), new DateTime(2020, 5, 1), null)
            {
                OrderNumber = "BN-1", LicPacketName = "Paket", AdditionalTitel = "Plus", Version = 4,
                DynamicExercises = new List<SeriesDynamicExercise> { new SeriesDynamicExercise(DynamicExerciseType.Memory, QuestionDirection.None, DynamicExerciseParamType.None, oArea) }
            };

            HomeLicencePacket oRead = RoundTrip(oPacket);

            // For the matching order number, the display name joins LicPacketName and
            // AdditionalTitel with a figure dash between spaces.
            Assert.Equal("Paket \u2012 Plus", oRead.GetCompleteOrderNumberDisplayName("BN-1"));
            Assert.Equal(4, oRead.Version);
            Assert.Equal(new DateTime(2020, 5, 1), oRead.ExportTime);
            Assert.Equal(DynamicExerciseType.Memory, oRead.DynamicExercises.Single().ExerciseType);
            Assert.Equal("LAT", oRead.Series.SeriesCode);
            Assert.True(oRead.Series.HomeAreas.Single().IsMedalRelevant);
            SeriesSubChapterElement oReadSub = oRead.Series.Chapter.Single().SubChapter.Single();
            Assert.Equal(3, oReadSub.Lessonnumber);
            // The element comes back as StaticExercise, so the serialized form keeps the derived
            // type.
            StaticExercise oStatic = Assert.IsType<StaticExercise>(oReadSub.SeriesExercises.Single());
            Assert.Equal(@"ex\cloze.lep", oStatic.RelativeExerciseURL);
            Assert.Equal("\u001f\u00a0", oStatic.ExerciseFileChecksum);
            Assert.Equal("Training", oStatic.HomeArea.Name);
            DynamicSeriesExercise oDynamic = oReadSub.DynamicSeriesExercise.Single();
            Assert.Equal(DynamicExerciseType.OneFromFour, oDynamic.ExerciseType);
            Assert.Equal(QuestionDirection.NativeLanguage2ForeignLanguage, oDynamic.QuestionDirection);
            Assert.Equal("Latein", oDynamic.Language);
            Assert.Equal("Lektion 3", oDynamic.AdditionalText);
            // One static and one dynamic exercise add up to 2.
            Assert.Equal(2, oReadSub.ExercisesCount);
        }

        // The start file that 004's TrainerStartService writes, read back by the trainer
        [Fact]
        public void TrainerStartActionSavesAndLoads()
        {
            string strFile = Path.Combine(m_strDir, "start.tsa");
            // The parameters are a string, a string and a bool, and each must come back with its
            // own type.
            TrainerStartAction oAction = new TrainerStartAction(TrainerStartAction.Action.StartAssemblyByAssemblyfullname, @"C:\base", "LAT", true);
            Assert.True(oAction.Save(strFile));

            TrainerStartAction oRead = TrainerStartAction.Load(strFile);
            Assert.Equal(TrainerStartAction.Action.StartAssemblyByAssemblyfullname, oRead.StartAction);
            Assert.Equal(new object[] { @"C:\base", "LAT", true }, oRead.Params);

            // Plain text is not a valid start file, and Load returns null for it and for a missing
            // file instead of throwing.
            File.WriteAllText(strFile, "no gzip");
            Assert.Null(TrainerStartAction.Load(strFile));
            Assert.Null(TrainerStartAction.Load(Path.Combine(m_strDir, "missing.tsa")));
        }

        // The editor's start file carries an exercise GUID map
        [Fact]
        public void EditorStartActionSavesAndLoadsWithExercise2Guid()
        {
            string strFile = Path.Combine(m_strDir, "start.esa");
            Exercise2Guid oMap = new Exercise2Guid(@"C:\ex\a.lep", "{1}", "Serie/1/a", "id1", "Aufgabe A");
            // a longer file from before is overwritten, not written over at its start
            File.WriteAllBytes(strFile, new byte[65536]);
            // Save must shorten the old 65536-byte file; writing over only its start would leave
            // the length unchanged.
            Assert.True(new EditorStartAction(EditorStartAction.Action.ChangeExerciseSkinInEditor, "skin", oMap).Save(strFile));
            Assert.True(new FileInfo(strFile).Length < 65536);

            EditorStartAction oRead = EditorStartAction.Load(strFile);
            Assert.Equal(EditorStartAction.Action.ChangeExerciseSkinInEditor, oRead.StartAction);
            Assert.Equal("skin", oRead.Params[0]);
            // The Exercise2Guid parameter must come back as that type with all five fields in
            // place.
            Exercise2Guid oReadMap = Assert.IsType<Exercise2Guid>(oRead.Params[1]);
            Assert.Equal(new[] { @"C:\ex\a.lep", "{1}", "Serie/1/a", "id1", "Aufgabe A" },
                new[] { oReadMap.LocalExercisePath, oReadMap.Guid, oReadMap.LogicalExercisePath, oReadMap.Identifier, oReadMap.Name });

            // Five bytes are no complete start file, so Load must give null here too.
            File.WriteAllBytes(strFile, new byte[] { 0x1f, 0x8b, 0, 1, 2 });
            Assert.Null(EditorStartAction.Load(strFile));
        }

        [Fact]
        public void ModulesContainerKeepsOneModulePerIdAndDropsMissingDirs()
        {
            // The sub folder does not exist yet, so Save has to create it.
            string strFile = Path.Combine(m_strDir, "sub", "Modules.xml");
            string strGone = Path.Combine(m_strDir, "gone");
            ModulesContainer oContainer = new ModulesContainer();
            oContainer.AddOrUpdate(new ExtensionModul("A", "Alt", ".lat", m_strDir));
            // The same id "A" replaces the earlier module, leaving only the one named "Latein".
            oContainer.AddOrUpdate(new ExtensionModul("A", "Latein", ".lat", m_strDir));
            // This module points to a folder that is never created, so loading drops it.
            oContainer.AddOrUpdate(new ExtensionModul("B", "Weg", ".x", strGone));
            Assert.True(oContainer.Save(strFile));

            ModulesContainer oRead = ModulesContainer.Load(strFile);
            Assert.Equal("Latein", oRead.Modules.Single().Name);
            // A second load of the same file still gives one module.
            Assert.Single(ModulesContainer.Load(strFile).Modules);
        }

        [Fact]
        public void ChainPercentAveragesEvaluatedExercises()
        {
            // The chain has three slots, indexed 0 to 2.
            StudentChainSolution oChain = new StudentChainSolution(3);
            oChain.EvaluateExercise(Solution(20, 7, 3), 0);
            oChain.EvaluateExercise(Solution(10, 10, 0), 1);
            // An empty solution counts as not evaluated and is left out of the average.
            oChain.EvaluateExercise(new StudentExerciseSolution(), 2);

            // The expected 67.5 is the mean of 35 (7 of 20 correct) and 100 (10 of 10 correct);
            // the floor value is 67, and only the first exercise has mistakes.
            Assert.Equal(67.5, oChain.ExerciseChainPercent, 6);
            Assert.Equal(67, oChain.ExerciseChainPercentFloor);
            Assert.Equal(3, oChain.ExerciseChainMistakes);
            Assert.False(oChain.MustBeExternalEvaluated);

            StudentExerciseSolution oExternal = Solution(10, 5, 0);
            oExternal.ExternalEvaluationCount = 1;
            oExternal.Evaluate();
            // Evaluating slot 2 again replaces the empty solution with one that needs external
            // evaluation, which marks the whole chain.
            oChain.EvaluateExercise(oExternal, 2);
            Assert.True(oChain.MustBeExternalEvaluated);
            // Index 3 lies outside a three-slot chain.
            Assert.Throws<ArgumentException>(() => oChain.EvaluateExercise(oExternal, 3));

            // a multi-page solution with a page that needs a tutor is External on its first Evaluate
            MultiPageSolutionContainer oPages = new MultiPageSolutionContainer(typeof(StudentContentTypeExerciseSolution));
            oPages.GetPageSolution(0).ExternalEvaluationCount = 1;
            oPages.Evaluate();
            Assert.Equal(EvaluationType.External, oPages.PageResults.Single().ExerciseEvaluationType);
            StudentChainSolution oPagesChain = new StudentChainSolution(1);
            oPagesChain.EvaluateExercise(oPages, 0);
            Assert.True(oPagesChain.MustBeExternalEvaluated);

            // asking for the third page first fills the pages before it, and asking again gives the same one
            MultiPageSolutionContainer oSkip = new MultiPageSolutionContainer(typeof(StudentContentTypeExerciseSolution));
            // Asking for page index 2 first creates pages 0 and 1 as well.
            StudentContentTypeExerciseSolution oThird = oSkip.GetPageSolution(2);
            Assert.Equal(3, oSkip.PageResults.Count);
            Assert.Same(oThird, oSkip.GetPageSolution(2));

            // a cloze answer moved to another gap leaves its old gap, so no gap index is stored twice
            ClozeStudentSolution oCloze = new ClozeStudentSolution();
            ClozeBreachSolution oAnswer = oCloze.GetClozeBreachSolution(0);
            oCloze.SetIndexForAnswer(oAnswer, 1);
            // Moving the same answer from gap 1 to gap 2 leaves only key 2.
            oCloze.SetIndexForAnswer(oAnswer, 2);
            Assert.Equal(new[] { 2 }, oCloze.Answers.Keys);

            // crossword answers keep their word numbers through the array that XML writes and reads
            CrosswordStudentSolution oCrossword = new CrosswordStudentSolution();
            oCrossword.Answers.Add(3, new CrosswordWordSolution { InputElementID = "3" });
            oCrossword.Answers.Add(7, new CrosswordWordSolution { InputElementID = "7" });
            // Setting the array property to its own value rebuilds the dictionary, which is how
            // XML reading fills it; keys 3 and 7 must survive.
            oCrossword.AnswersForSerialize = oCrossword.AnswersForSerialize;
            Assert.Equal(new[] { 3, 7 }, oCrossword.Answers.Keys);
        }

        /// <summary>
        /// Builds and evaluates a solution, so that its result is set before it is added to a
        /// chain.
        /// </summary>
        private static StudentExerciseSolution Solution(int iTotal, int iCorrect, int iWrong)
        {
            StudentExerciseSolution oSolution = new StudentExerciseSolution { TotalLessonWords = iTotal, CorrectAnswers = iCorrect, WrongAnswers = iWrong };
            oSolution.Evaluate();
            return oSolution;
        }

        [Fact]
        public void DynamicSeriesExerciseTitlesCarryLessonNumbers()
        {
            List<SeriesSubChapterElement> oChapters = new List<SeriesSubChapterElement> {
                new SeriesSubChapterElement { Lessonnumber = 3 }, new SeriesSubChapterElement { Lessonnumber = 5 } };
            // Two sub chapters give the plural "Lektionen" with their lesson numbers joined by ",
            // ", and the thumbnail path is built from the application folder and the exercise type
            // name.
            DynamicSeriesExercise oExercise = DynamicSeriesExercise.CreateDynamicSeriesExercise(DynamicExerciseType.LearningVocables,
                DynamicExerciseParamType.None, QuestionDirection.ForeignLanguage2NativeLanguage, "Vokabeln", "Latein", oChapters, @"C:\app");

            Assert.Equal("Vokabeln", oExercise.Name);
            Assert.Equal("Lektionen 3, 5", oExercise.AdditionalText);
            Assert.Equal(new[] { 3, 5 }, oExercise.ChapterLessonnumbers);
            Assert.Equal(@"C:\app\res\images\DynamicPreview\LearningVocablesThumb.png", oExercise.ThumbnailURLs.Single());
            Assert.False(oExercise.IsMedalExercise);
            // ForeignLanguage2NativeLanguage puts the language before "Muttersprache" in the
            // bracket.
            Assert.Equal("Vokabeln lernen (Latein - Muttersprache)",
                DynamicSeriesExercise.GetMainTitle(DynamicExerciseType.LearningVocables, DynamicExerciseParamType.None, QuestionDirection.ForeignLanguage2NativeLanguage, "Latein", false));

            // This constructor takes one lesson number, so the text is the singular "Lektion 4",
            // and the Verb parameter adds "(Verben)" to the name.
            DynamicSeriesExercise oLesson = new DynamicSeriesExercise(DynamicExerciseType.LearningGrammerFormo, DynamicExerciseParamType.Verb, QuestionDirection.None, 4, "Latein");
            Assert.Equal("Grammatik formo Aufgabe (Verben)", oLesson.Name);
            Assert.Equal("Lektion 4", oLesson.AdditionalText);
        }

        [Fact]
        public void EveryDynamicExerciseTypeHasATitle()
        {
            // Every type except Undefinied needs a non-empty title; Undefinied must throw
            // NotSupportedException.
            foreach (DynamicExerciseType eType in Enum.GetValues(typeof(DynamicExerciseType)).Cast<DynamicExerciseType>().Where(e => e != DynamicExerciseType.Undefinied))
            {
                Assert.False(string.IsNullOrEmpty(DynamicSeriesExercise.GetMainTitle(eType, DynamicExerciseParamType.None, QuestionDirection.None, "Latein", true)), eType.ToString());
            }
            Assert.Throws<NotSupportedException>(() => DynamicSeriesExercise.GetMainTitle(DynamicExerciseType.Undefinied, DynamicExerciseParamType.None, QuestionDirection.None, "Latein", true));
        }

        [Fact]
        public void EveryStudentToolHasItsDescription()
        {
            Assert.Equal("Mittelpunkt einzeichnen", StudentToolUtilities.GetStudentToolDescription(StudentTool.MidPoint));
            Assert.Equal("Punktspiegelung einzeichnen", StudentToolUtilities.GetStudentToolDescription(StudentTool.SymPoint));
            Assert.Equal("Kreis über Radius einzeichnen", StudentToolUtilities.GetStudentToolDescription(StudentTool.CircleByRadius));
            // None is the only tool without a description and gives an empty string.
            Assert.Equal(string.Empty, StudentToolUtilities.GetStudentToolDescription(StudentTool.None));
            foreach (StudentTool eTool in Enum.GetValues(typeof(StudentTool)).Cast<StudentTool>().Where(e => e != StudentTool.None))
            {
                Assert.False(string.IsNullOrEmpty(StudentToolUtilities.GetStudentToolDescription(eTool)), eTool.ToString());
            }
        }

        [Fact]
        public void MathUnitsListTheOtherUnitsOfTheFamily()
        {
            // For "km", the list holds the other length units from smallest to largest, without
            // "km" itself.
            Assert.Equal(new[] { "mm", "cm", "dm", "m" }, MathUnitProvider.GetMathUnits("km").Select(o => o.UnitString));
            Assert.Equal(new[] { "ml", "hl" }, MathUnitProvider.GetMathUnits("l").Select(o => o.UnitString));
            // Lookup is case-sensitive, so "CM" matches no family.
            Assert.Empty(MathUnitProvider.GetMathUnits("CM"));
            Assert.Equal(10000, MathUnitProvider.GetMathUnit("cm²").ConversionFactor);
            // An unknown unit gives null, not an exception.
            Assert.Null(MathUnitProvider.GetMathUnit("inch"));
        }

        /// <summary>
        /// The cases cover exact equality, NaN equal to NaN (unlike ==), a rounding error within
        /// 1e-9, and a difference of 0.1 outside 0.05.
        /// </summary>
        [Theory]
        [InlineData(1.5, 1.5, 0.0, true)]
        [InlineData(double.NaN, double.NaN, 0.0, true)]
        [InlineData(0.30000000000000004, 0.3, 1e-9, true)]
        [InlineData(1.0, 1.1, 0.05, false)]
        public void ComplexEqualsComparesWithTolerance(double dA, double dB, double dEpsilon, bool bExpected)
        {
            // An epsilon of zero selects the overload without a tolerance.
            Assert.Equal(bExpected, dEpsilon == 0.0 ? dA.ComplexEquals(dB) : dA.ComplexEquals(dB, dEpsilon));
        }

        [Fact]
        public void ExerciseIndexRoundTrip()
        {
            SeriesExercises oIndex = new SeriesExercises("Latein", "LAT");
            Assert.True(oIndex.AddExercise(1, 2, new ExerciseHeader { LessonNumber = 1, Area = 2, ExerciseName = "B", FileName = "b.lep" }));
            Assert.True(oIndex.AddExercise(1, 2, new ExerciseHeader { LessonNumber = 1, Area = 2, ExerciseName = "A", FileName = "a.lep" }));
            // A second "A" in the same lesson and area is refused, even with another file name.
            Assert.False(oIndex.AddExercise(1, 2, new ExerciseHeader { LessonNumber = 1, Area = 2, ExerciseName = "A", FileName = "other.lep" }));
            oIndex.AddExercise(2, 3, new ExerciseHeader { LessonNumber = 2, Area = 3, ExerciseName = "C" });
            SeriesExercises oReadIndex = RoundTrip(oIndex);
            Assert.Equal(2, oReadIndex.GetAreaExerciseCount(1, 2));
            // Exercises keep their order of adding, not name order.
            Assert.Equal(new[] { "b.lep", "a.lep" }, oReadIndex.GetExercises(1, 2).Select(o => o.FileName));
            Assert.Equal(3, oReadIndex.GetExercises().Count);
            Assert.Empty(oReadIndex.GetExercises(9, 2));
        }

        // A resource counts as in the exercise's temp folder only when its folder is that one
        [Fact]
        public void TempFolderCheckComparesWholeFolders()
        {
            // Two sibling folders are different folders.
            Assert.False(HelperClass.CompareDirectoryPath(Path.Combine(m_strDir, "111"), Path.Combine(m_strDir, "222")));
            // A trailing separator and differences of letter case do not stop a match.
            Assert.True(HelperClass.CompareDirectoryPath(Path.Combine(m_strDir, "Temp") + Path.DirectorySeparatorChar, Path.Combine(m_strDir, "temp")));
            // A path is not inside a folder just because that folder is its root; only the whole
            // folder counts.
            Assert.False(HelperClass.CompareDirectoryPath(Path.Combine(m_strDir, "111"), Path.GetPathRoot(m_strDir)));
        }

        /// <summary>
        /// WordClass values are strings; some classes have an empty short name.
        /// </summary>
        [Theory]
        [InlineData(WordClass.ADJECTIVE, "Adj.", false)]
        [InlineData(WordClass.GERUNDIVE, "Gerundiv", true)]
        [InlineData(WordClass.NUMERALIA, "", false)]
        [InlineData(WordClass.PARTICIPLE_SHORT, "", true)]
        public void WordClassesGiveShortNamesAndInfiniteness(string strClass, string strShort, bool bInfinite)
        {
            Assert.Equal(strShort, WordClass.shortName(strClass));
            Assert.Equal(bInfinite, WordClass.isInfiniteWordClass(strClass));
        }
    }
}
