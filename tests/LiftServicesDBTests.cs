/*
 * Exercises the LiftServicesDB entity model and statistics entirely on objects built in memory,
 * with no database behind them. Private builders create categories, series structures, sort keys,
 * exercises and learning-plan items and wire their navigation properties by hand. Each test then
 * drives one area and asserts the exact results: Entity SQL ORDER BY text built from sort keys,
 * tree conversion to TreeData, per-period learning statistics, activation sums, status rules on
 * loaded rows and licence lookup for documents. The tests share no state, so xUnit may run them in
 * any order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using LiftServicesDB.EntityDataModel;
using LiftServicesDB.Statistic;
using LiftServicesDB.Statistic.Activation;
using LiftServicesDB.Util;
using System.Xml.Serialization;
using Xunit;

namespace Lift.Tests
{
    /// <summary>
    /// xUnit test class; every Fact and Theory builds its own objects, so no fixture or cleanup is
    /// needed.
    /// </summary>
    public class LiftServicesDBTests
    {
        /// <summary>
        /// Builds a category with fixed audit values and attaches it to oParent; the tree tests
        /// rely on setting Parent alone to make the new category appear among its parent's
        /// children.
        /// </summary>
        private static Category NewCategory(int iId, string strName, int iLevel, Category oParent, bool bLeaf = false, int? iOrder = null)
        {
            Category oCat = Category.CreateCategory(iId, strName, iLevel, bLeaf, DateTime.Now, "u", DateTime.Now, "u");
            oCat.OrderNumber = iOrder;
            oCat.Parent = oParent;
            return oCat;
        }

        /// <summary>
        /// Series-structure counterpart of NewCategory, with no leaf flag or order number; leaves
        /// are recognised from the tree shape.
        /// </summary>
        private static SeriesStructure NewSeries(int iId, string strTitle, int iLevel, SeriesStructure oParent)
        {
            SeriesStructure oSeries = SeriesStructure.CreateSeriesStructure(iId, iLevel, strTitle, DateTime.Now, "u", DateTime.Now, "u");
            oSeries.Parent = oParent;
            return oSeries;
        }

        /// <summary>
        /// Shorthand for a single sort key as a search profile would supply it.
        /// </summary>
        private static OrderParameter Order(string strName, ListSortDirection eDir)
        {
            return new OrderParameter { Name = strName, Direction = eDir };
        }

        // A search profile's sort keys become the Entity SQL ORDER BY text; paging wraps the page.
        [Fact]
        public void OrderListToEntitySqlAndPaging()
        {
            // CategoryPath expands into four name columns, and StatusToEnum into Corrupted then
            // Status, both taking the DESC suffix; ascending keys get no suffix, so the expected
            // spacing must match character for character.
            OrderList oList = new OrderList { Order("CategoryPath", ListSortDirection.Ascending), Order("StatusToEnum", ListSortDirection.Descending), Order("Name", ListSortDirection.Ascending) };
            Assert.Equal("it.CategoryLevel1.Name , it.CategoryLevel2.Name , it.CategoryLevel3.Name , it.Category.Name ,it.Corrupted DESC, it.Status DESC,it.Name ",
                oList.ToOrderString(typeof(Exercise)));

            // Skip 20 is above zero, so HasPrecedingElements is expected to be true; a null query
            // yields an empty Result rather than throwing.
            PagingParameters oPaging = new PagingParameters { Skip = 20, Limit = 10 };
            RetrieveExercise2SeriesStructurePagingResults oPage = new RetrieveExercise2SeriesStructurePagingResults(null, oPaging);
            Assert.True(oPaging.HasPrecedingElements);
            Assert.Empty(oPage.Result);
            Assert.Same(oPaging, oPage.PagingParameters);
        }

        [Theory]
        [InlineData(typeof(ExerciseSeverity), "ExerciseAuthor", "it.Exercise.CreatedByAuthor.FirstName DESC, it.Exercise.CreatedByAuthor.LastName DESC")]
        [InlineData(typeof(Exercise2SeriesStructure), "ExerciseId", "it.Exercise.Id DESC")]
        [InlineData(typeof(Exercise), "CurrentLicencePacketSeverity", "(ANYELEMENT(it.ExerciseSeverityCollection)).Severity DESC")]
        [InlineData(typeof(Licence), "ConsumerNumber", "LENGTH(it.ConsumerInfo.Number) DESC, it.ConsumerInfo.Number DESC")]
        [InlineData(typeof(Licence), "Owner.Email", "it.Owner.Email DESC")]
        [InlineData(typeof(Course), "UnknownKey", "it.UnknownKey DESC")]
        public void SortKeysMapPerType(Type oType, string strName, string strExpected)
        {
            // Each row maps one key for one entity type: ConsumerNumber sorts by length first so
            // that numeric strings order by value, and a key with no mapping passes through
            // unchanged as it.Name.
            Assert.Equal(strExpected, new OrderList { Order(strName, ListSortDirection.Descending) }.ToOrderString(oType));
        }

        [Theory]
        [InlineData(typeof(ExerciseSeverity), "it.ExerciseId ")]
        [InlineData(typeof(Exercise2SeriesStructure), "it.Exercise.Id ")]
        [InlineData(typeof(Licence), "it.Id ")]
        public void EmptyOrderListFallsBackToKeySort(Type oType, string strExpected)
        {
            // ToOrderString is called on a null list as well, which works only because it is an
            // extension method; both empty and null fall back to the type's key column.
            Assert.Equal(strExpected, new OrderList().ToOrderString(oType));
            Assert.Equal(strExpected, ((OrderList)null).ToOrderString(oType));
        }

        [Fact]
        public void SortKeyCarryingEntitySqlIsRefused()
        {
            // A key holding anything beyond a property name must throw ArgumentException instead
            // of reaching the query text.
            Assert.Throws<ArgumentException>(() => new OrderList { Order("Name; DELETE", ListSortDirection.Ascending) }.ToOrderString(typeof(Exercise)));
        }

        // Path and number sorts, category sets, course title and resets on objects made in memory.
        [Fact]
        public void SortKeysTitlesAndResets()
        {
            // A path key on a series-structure link expands to the parent title followed by the
            // node's own title.
            Assert.Equal("it.SeriesStructure.Parent.Title , it.SeriesStructure.Title ",
                new OrderList { Order("SeriesStructurePath", ListSortDirection.Ascending) }.ToOrderString(typeof(Exercise2SeriesStructure)));
            // StringNumber orders by numeric value, with null first: "9" comes before "10", unlike
            // a plain string sort.
            Assert.Equal(new[] { null, "9", "10" }, new[] { "10", null, "9" }.Select(s => new StringNumber(s)).OrderBy(n => n).Select(n => n.Value));

            Category[] aCategories = { NewCategory(1, "A", 1, null), NewCategory(2, "B", 1, null) };
            // The wrapper compares categories by their data rather than by reference, so the
            // separately built "A" removes its twin and only "B" is left.
            Assert.Single(ComparableCategoryWrapper.Convert(aCategories).Except(ComparableCategoryWrapper.Convert(new[] { NewCategory(1, "A", 1, null) })));

            Course oCourse = new Course { LicencePacket = new LicencePacket { Name = "Mathe 5" } };
            // With a packet name set and nothing else, OrdernumberTitle is expected to give that
            // name.
            Assert.Equal("Mathe 5", oCourse.OrdernumberTitle);

            Document oDocument = new Document { Corrupted = false, FileIdentifier = Guid.Empty, OriFileExtension = ".pdf", StoreUri = "d/1.pdf" };
            // InitDownloadUrls returns the document, which allows the reset to be chained; after
            // the reset both URLs must be null.
            oDocument.InitDownloadUrls("m/", "u/").ResetDownloadUrls();
            Assert.Null(oDocument.ManagerDownloadUrlAsString);
            Assert.Null(oDocument.UserDownloadUrlAsString);

            UserExtension oUser = new UserExtension { IsSupport = true, IsAccountCreator = true, IsAdmin = true };
            // Clears all three role flags at once.
            oUser.ResetRoleFlags();
            Assert.False(oUser.IsSupport || oUser.IsAccountCreator || oUser.IsAdmin);
        }

        // A category tree of three levels becomes a TreeData tree; the series-structure tree likewise.
        [Fact]
        public void CategoryAndSeriesStructureTreesToTreeData()
        {
            Category oRoot = NewCategory(1, "Mathe", 1, null);
            Category oAlgebra = NewCategory(2, "Algebra", 2, oRoot, false, 2);
            // Geometrie gets order 1 and Algebra order 2, so the children may come back in that
            // order; the next assertions sort names so they do not depend on it.
            NewCategory(3, "Geometrie", 2, oRoot, false, 1);
            NewCategory(4, "Gleichungen", 3, oAlgebra, true);
            CategoryTreeDataConverter oConv = CategoryTreeDataConverter.GetInstance(oRoot);

            TreeData oTree = oConv.TreeDataRoot;
            Assert.Equal("Mathe", oTree.Name);
            // Only the two level-2 nodes are direct children; Gleichungen sits one level below
            // Algebra.
            Assert.Equal(new[] { "Algebra", "Geometrie" }, oTree.Children.Select(c => c.Name).OrderBy(s => s).ToArray());
            TreeData oLeaf = oConv.GetByID(4);
            Assert.Equal(2, oLeaf.ParentId);
            Assert.True(oLeaf.IsLeaf);
            Assert.Equal(3, oLeaf.Level);
            // The root path runs from below the root down to the node itself: Algebra (2), then
            // Gleichungen (4).
            Assert.Equal(new[] { 2, 4 }, oLeaf.GetRootPath(oTree).Select(t => t.Id.Value).ToArray());
            // Converting TreeData back returns the very category instance it was built from, not a
            // copy.
            Assert.Same(oAlgebra, oConv.Convert(oConv.GetByID(2)));
            // A round trip through XmlSerializer must keep the child names and their order.
            XmlSerializer oSerializer = new XmlSerializer(typeof(TreeData));
            StringWriter oWriter = new StringWriter();
            oSerializer.Serialize(oWriter, oTree);
            TreeData oRead = (TreeData)oSerializer.Deserialize(new StringReader(oWriter.ToString()));
            Assert.Equal(oTree.Children.Select(c => c.Name), oRead.Children.Select(c => c.Name));

            SeriesStructure oSeries = NewSeries(10, "Reihe", 1, null);
            SeriesStructure oChapter = NewSeries(11, "Kapitel", 2, oSeries);
            NewSeries(12, "Lektion", 3, oChapter);
            SeriesStructureTreeDataConverter oSeriesConv = SeriesStructureTreeDataConverter.GetInstance(oSeries);
            Assert.Equal("Lektion", oSeriesConv.TreeDataRoot.Children.Single().Children.Single().Name);
            Assert.True(oSeriesConv.GetByID(12).IsLeaf);
            // GetLevel walks up from Lektion to its level-1 ancestor, which must be the original
            // root instance.
            Assert.Same(oSeries, oSeriesConv.GetLevel(oSeriesConv.Convert(oSeriesConv.GetByID(12)), 1));
        }

        [Fact]
        public void RefreshSwapsBranchAndCountsFollow()
        {
            Category oRoot = NewCategory(1, "Mathe", 1, null);
            Category oAlgebra = NewCategory(2, "Algebra", 2, oRoot);
            CategoryTreeDataConverter oConv = CategoryTreeDataConverter.GetInstance(oRoot);
            // A second SetContentCounts for the same id replaces the earlier counts instead of
            // merging them: ExerciseCount becomes 7 and DocumentCount returns to null.
            oConv.SetContentCounts(new[] { new CategoryContentCounts(2) { ExerciseCount = 5, DocumentCount = 1 } });
            oConv.SetContentCounts(new[] { new CategoryContentCounts(2) { ExerciseCount = 7 } });
            Assert.Equal(7, oConv.GetByID(2).ExerciseCount);
            Assert.Null(oConv.GetByID(2).DocumentCount);

            // The branch is changed after conversion; Refresh must pick up both the new name and
            // the new child, and keep the counts set earlier.
            oAlgebra.Name = "Algebra neu";
            NewCategory(5, "Terme", 3, oAlgebra, true);
            oConv.Refresh(oAlgebra);
            Assert.Equal("Algebra neu", oConv.TreeDataRoot.Children.Single().Name);
            Assert.Equal("Terme", oConv.GetByID(5).Name);
            Assert.Equal(7, oConv.GetByID(2).ExerciseCount);
        }

        [Fact]
        public void HiddenEmptyLicenceNodesGetNoTreeData()
        {
            Category oRoot = NewCategory(1, "Mathe", 1, null);
            oRoot.LicencePacketExerciseCount = 3;
            NewCategory(2, "Leer", 2, oRoot).LicencePacketExerciseCount = 0;
            NewCategory(3, "Voll", 2, oRoot).LicencePacketExerciseCount = 2;
            CategoryTreeDataConverter oConv = CategoryTreeDataConverter.GetInstance(oRoot);
            // GetInstance has already built the tree, so the test calls Init again after setting
            // the flag to rebuild the tree with it.
            oConv.HideEmptyLicenceTreeNodes = true;
            oConv.Init(oRoot);
            // "Leer", with zero packet exercises, is dropped from the tree and from the id lookup;
            // "Voll", with two, stays.
            Assert.Equal(new[] { "Voll" }, oConv.TreeDataRoot.Children.Select(c => c.Name).ToArray());
            Assert.Null(oConv.GetByID(2));
        }

        /// <summary>
        /// Builds an exercise whose severity is linked to the packet only when eSeverity is given;
        /// iTutorId marks a tutor-made exercise.
        /// </summary>
        private static Exercise NewExercise(int iId, LicencePacket oPacket, Serverity? eSeverity, int? iTutorId = null)
        {
            Exercise oExercise = new Exercise { Id = iId, Name = "Ü" + iId, CreatedByTutorId = iTutorId };
            // Without this link the exercise has no severity for the packet, which the statistic
            // test uses to check that such results are skipped.
            if (eSeverity.HasValue)
                ExerciseSeverity.CreateNew(oPacket, oExercise).Severity = (int)eSeverity.Value;
            return oExercise;
        }

        // Learning results in two periods and two leaf categories, grouped by severity per packet.
        [Fact]
        public void StatisticPerPeriodAndCategory()
        {
            Category oSubject = NewCategory(1, "Mathe", 1, null);
            NewCategory(2, "Algebra", 2, oSubject, true, 1);
            NewCategory(3, "Geometrie", 2, oSubject, true, 2);
            LicencePacket oPacket = new LicencePacket { Id = 7, Name = "Mathe 5" };
            Exercise oEasy = NewExercise(1, oPacket, Serverity.Easy);
            Exercise oHard = NewExercise(2, oPacket, Serverity.Hard);
            Exercise oTutor = NewExercise(3, oPacket, Serverity.Easy, 9);

            StatisticObject oStat = new StatisticObject("Klasse 5a", oSubject);
            // Possible points follow the severity (Easy 70, Hard 130, tutor exercise 100), so
            // period 1 sums to 70 + 130 + 100 = 300 possible and 35 + 130 + 20 = 185 achieved.
            oStat.AddExerciseResult(oPacket, 1, "Plan 1", 2, oEasy, DateTime.Today, 70, 35, 0.5, PeriodType.LearningPlan, 11);
            oStat.AddExerciseResult(oPacket, 1, "Plan 1", 2, oHard, DateTime.Today, 130, 130, 1.0, PeriodType.LearningPlan, 11);
            oStat.AddExerciseResult(oPacket, 1, "Plan 1", 3, oTutor, DateTime.Today, 100, 20, 0.2, PeriodType.LearningPlan, 11);
            oStat.AddExerciseResult(oPacket, 2, "Plan 2", 3, oHard, DateTime.Today, 130, 65, 0.5, PeriodType.LearningPlan, 12);
            // Category 99 is not in the subject tree; the expected period-2 mean is 0.5 whether or
            // not this row counts, since it carries the same result.
            oStat.AddExerciseResult(oPacket, 2, "Plan 2", 99, oHard, DateTime.Today, 130, 65, 0.5, PeriodType.LearningPlan, 12);

            // The flat list holds the subject and its two leaves in tree order.
            Assert.Equal(new[] { 1, 2, 3 }, oStat.FlatCategoryList.Select(c => c.Id).ToArray());
            StatisticPeriodObject oPeriod1 = oStat.PeriodList[1];
            PeriodCategoryResult oAlgebra = oPeriod1.CategoryResults[2];
            Assert.Equal(1, oAlgebra.EasyExerciseCount);
            Assert.Equal(1, oAlgebra.HardExerciseCount);
            // Algebra holds one easy result (0.5) and one hard result (1.0), and its mean is (0.5
            // + 1.0) / 2 = 0.75.
            Assert.Equal(0.75, oAlgebra.Result, 6);
            Assert.Equal(1, oPeriod1.CategoryResults[3].TutorExerciseCount);
            // The subject node sums the counts of its leaves: two in Algebra plus the tutor
            // exercise in Geometrie gives 3.
            Assert.Equal(3, oPeriod1.CategoryResults[1].EasyExerciseCount + oPeriod1.CategoryResults[1].HardExerciseCount + oPeriod1.CategoryResults[1].TutorExerciseCount);
            Assert.Equal(300, oPeriod1.PointsPossible);
            Assert.Equal(185, oPeriod1.PointsAchieved);
            // 0.475 is the mean of the two leaf results, (0.75 + 0.2) / 2, not 185 / 300; the
            // period result is therefore taken from category means rather than from points.
            Assert.Equal(0.475, oPeriod1.PeriodResult, 6);
            StatisticPeriodObject oPeriod2 = oStat.PeriodList[2];
            Assert.Equal("Plan 2", oPeriod2.Name);
            Assert.Equal(0.5, oPeriod2.PeriodResult, 6);
            // Period 2 recorded nothing in Algebra, so no entry is created for it.
            Assert.False(oPeriod2.CategoryResults.ContainsKey(2));

            oStat.AddExerciseResult(oPacket, 3, "Plan 3", 3, oHard, DateTime.Today, 1, 1, 1, PeriodType.LearningPlan, 13);
            // An exercise without a severity for the packet leaves the mean as it was.
            oStat.AddExerciseResult(oPacket, 3, "Plan 3", 3, NewExercise(4, oPacket, null), DateTime.Today, 1, 0, 0, PeriodType.LearningPlan, 13);
            // The only counted result in period 3, category 3, is 1.0; the result of 0 from the
            // exercise without a severity would have lowered the mean.
            Assert.Equal(1, oStat.PeriodList[3].CategoryResults[3].Result, 6);
            NewCategory(4, "Stochastik", 2, oSubject, true, 3);
            // Stochastik joins the tree with no results; after CleanUpCategories the category list
            // is expected to still hold three entries.
            oStat.CleanUpCategories();
            Assert.Equal(3, oStat.CategoryList.Count);
        }

        [Fact]
        public void ActivationStatisticPerSubject()
        {
            Category oSubject = NewCategory(1, "Englisch", 1, null);
            SubjectActivationStatistic oStat = new SubjectActivationStatistic(oSubject);
            LicencePacket oPacket = new LicencePacket { Id = 1, Name = "Englisch 6" };
            // Dictionary order does not matter: First and Last are the earliest and latest keys,
            // and the sum is 5 + 3 = 8.
            oStat.AddLicencePacket(oPacket, new Dictionary<DateTime, int> { { new DateTime(2026, 3, 9), 5 }, { new DateTime(2026, 3, 2), 3 } });
            // A packet with no activations is still kept, in second place, with a sum of 0.
            oStat.AddLicencePacket(new LicencePacket { Id = 2 }, new Dictionary<DateTime, int>());

            Assert.Equal(8, oStat.ActivationsSum);
            LicencePacketActivationStatistic oFirst = oStat.LicencePacketActivations[0];
            Assert.Same(oPacket, oFirst.Packet);
            Assert.Equal(new DateTime(2026, 3, 2), oFirst.First);
            Assert.Equal(new DateTime(2026, 3, 9), oFirst.Last);
            Assert.Equal(8, oFirst.ActivationsSum);
            Assert.Equal(0, oStat.LicencePacketActivations[1].ActivationsSum);
        }

        private static CLP2Exercise NewClp2Exercise(bool bTutorEvaluation, int iPlanStatus, bool bDisplay, params double[] adResults)
        {
            // TotalExercises equals the number of results passed in, so every part of the exercise
            // has a result.
            Exercise oExercise = new Exercise { Id = 1, TutorEvaluation = bTutorEvaluation, TotalExercises = adResults.Length };
            ConcreteLearningPlan oPlan = ConcreteLearningPlan.CreateConcreteLearningPlan(1, 1, 1, 1);
            // bDisplay is passed to the learning plan, where the status tests use it to decide
            // whether students see evaluated results.
            oPlan.LearningPlan = LearningPlan.CreateLearningPlan(1, "LP", bDisplay, 1, 1, 0);
            vw_CLPStatus oStatus = vw_CLPStatus.Createvw_CLPStatus(1);
            oStatus.Status = iPlanStatus;
            oPlan.vw_CLPStatus = oStatus;
            CLP2Exercise oItem = CLP2Exercise.CreateCLP2Exercise(1, 1, 1);
            oItem.Exercise = oExercise;
            oItem.ConcreteLearningPlan = oPlan;
            // One ExerciseResult is added per value; the point tests below depend on their
            // average.
            foreach (double dResult in adResults)
            {
                ExerciseResult oResult = ExerciseResult.CreateNew();
                oResult.ExeciseResult = dResult;
                oItem.ExerciseResult.Add(oResult);
            }
            return oItem;
        }

        // Entity rules on loaded objects: exercise status and points, learning-plan and list status.
        [Fact]
        public void Clp2ExerciseStatusAndPoints()
        {
            // Tutor evaluation is on and the results are 80 and 60, whose mean, 70, drives every
            // point figure below.
            CLP2Exercise oItem = NewClp2Exercise(true, (int)LearningPlanStatus.Activated, true, 80, 60);
            Assert.Equal(CLP2ExerciseStatus.New, oItem.TutorStatus);
            Assert.Equal(LearningPlanStatus.Activated, oItem.ConcreteLearningPlan.StatusToEnum);
            Assert.Same(oItem, oItem.ConcreteLearningPlan.GetCLP2Exercise(oItem.Exercise));

            // Setting a completion date moves the tutor status from New to Completed and makes the
            // item count as awaiting tutor evaluation.
            oItem.CompletionDate = DateTime.Today;
            Assert.Equal(CLP2ExerciseStatus.Completed, oItem.TutorStatus);
            Assert.True(oItem.MustEvaluateByTutor);
            Assert.Equal(1, oItem.ConcreteLearningPlan.ExercisesToEvaluateCount);
            Assert.Equal(CLP2ExerciseStatus.Completed, oItem.Status4Student);
            // The student sees no result until the tutor has evaluated it.
            Assert.Null(oItem.Result4Student);

            oItem.EvaluationDate = DateTime.Today;
            // With no severity given, possible points default to 100, so 70 % yields 70 points.
            Assert.Equal(70, oItem.PointsAchieved);
            oItem.PointsPossible = CLP2Exercise.GetPossiblePoints(Serverity.Hard);
            Assert.Equal(CLP2ExerciseStatus.Evaluated, oItem.TutorStatus);
            Assert.Equal(CLP2ExerciseStatus.Evaluated, oItem.Status4Student);
            Assert.Equal(70, oItem.Result4Student);
            // After switching to Hard (130 points), the same 70 % yields 130 × 0.7 = 91.
            Assert.Equal(91, oItem.PointsAchieved);
        }

        [Theory]
        [InlineData(0, 70)]
        [InlineData(1, 100)]
        [InlineData(2, 130)]
        [InlineData(-1, 100)]
        [InlineData(null, 100)]
        public void PossiblePointsPerSeverity(int? iSeverity, int iPoints)
        {
            // Severity 0, 1 and 2 map to 70, 100 and 130; a negative or null value falls back to
            // 100.
            Assert.Equal(iPoints, CLP2Exercise.GetPossiblePoints(iSeverity));
        }

        [Theory]
        [InlineData((int)LearningPlanStatus.Activated, false, false, CLP2ExerciseStatus.Completed)]
        [InlineData((int)LearningPlanStatus.Completed, true, false, CLP2ExerciseStatus.Evaluated)]
        [InlineData((int)LearningPlanStatus.Completed, true, true, CLP2ExerciseStatus.Completed)]
        [InlineData((int)LearningPlanStatus.Evaluated, false, true, CLP2ExerciseStatus.Evaluated)]
        [InlineData((int)LearningPlanStatus.New, true, false, CLP2ExerciseStatus.Undefined)]
        public void StudentSeesStatusByLearningPlanState(int iPlanStatus, bool bDisplay, bool bTutorEvaluation, CLP2ExerciseStatus eExpected)
        {
            // The student-visible status depends on the plan state, the display flag and tutor
            // evaluation: a completed plan that needs no tutor shows Evaluated only when display
            // is on, and a plan still in New shows Undefined.
            CLP2Exercise oItem = NewClp2Exercise(bTutorEvaluation, iPlanStatus, bDisplay, 50);
            oItem.CompletionDate = DateTime.Today;
            Assert.Equal(eExpected, oItem.Status4Student);
        }

        [Theory]
        [InlineData(0, false, null, null, new[] { Status.EditorialCheck, Status.Feedback, Status.Approved })]
        [InlineData(4, false, null, null, new[] { Status.Feedback, Status.EditorialCheck })]
        [InlineData(4, false, "Paket A", null, new[] { Status.EditorialCheck })]
        [InlineData(3, false, null, 5, new[] { Status.Approved })]
        [InlineData(4, true, null, null, new Status[0])]
        public void ExerciseListStatusAndTransitions(int iStatus, bool bCorrupted, string strPackets, int? iDynamicId, Status[] aExpected)
        {
            // Corrupted overrides the stored status integer, and a corrupted row allows no
            // transitions at all.
            vw_ExerciseList oRow = vw_ExerciseList.Createvw_ExerciseList(1, DateTime.Today, "u", 1, bCorrupted, iStatus);
            // Related licence packets and a dynamic-exercise id narrow the transitions allowed for
            // the same stored status.
            oRow.RelatedLicencePackets = strPackets;
            oRow.DynamicExerciseId = iDynamicId;
            Assert.Equal(bCorrupted ? Status.Corrupted : (Status)iStatus, oRow.StatusToEnum);
            Assert.Equal(aExpected, oRow.AllowedStateTransitions.ToArray());
            // Corrupted is only derived from the flag, so setting it as a status must throw.
            Assert.Throws<ArgumentException>(() => oRow.StatusToEnum = Status.Corrupted);
        }

        [Fact]
        public void ExerciseListLinksAndStatusOfExercise()
        {
            vw_ExerciseList oRow = vw_ExerciseList.Createvw_ExerciseList(1, DateTime.Today, "u", 1, false, 0);
            oRow.TotalExercises = 2;
            oRow.FileIdentifier = Guid.Empty;
            oRow.OriFileExtension = ".lift";
            oRow.StoreUri = "ex/1.lift";
            // The download URL is the base plus StoreUri; preview images use the file identifier
            // with a one-based index padded to four digits, so index 1 ends in "_0002.jpg".
            oRow.InitDownloadUrls("http://dl/");
            Assert.Equal("http://dl/ex/1.lift", oRow.DownloadUrlAsString);
            Assert.Equal("http://dl/" + Guid.Empty + "_0002.jpg", oRow.PreviewImageUrlAsStringArray[1]);
            // Once the row is corrupted, the download URL is withheld and returns null.
            oRow.Corrupted = true;
            Assert.Null(oRow.DownloadUrlAsString);

            Exercise oExercise = new Exercise { Status = (int)Status.Approved };
            Exercise2SeriesStructure oLink = new Exercise2SeriesStructure { Exercise = oExercise };
            // The link reports its exercise's status, and the Corrupted flag takes priority over
            // the stored value.
            Assert.Equal(Status.Approved, oLink.ExerciseStatusToEnum);
            oExercise.Corrupted = true;
            Assert.Equal(Status.Corrupted, oLink.ExerciseStatusToEnum);
            // EditedDate comes back as default(DateTime) when the entity has none set.
            Assert.Equal(default(DateTime), new Exercise2SeriesStructure().EditedDate);
            Assert.Equal(default(DateTime), ExerciseSeverity.CreateExerciseSeverity(1, 1, 1).EditedDate);
        }

        // Document.GetLicence stops at the first owned licence that is active and not expired, else
        // gives the last owned one (a licence check: a missing or past expiry date never counts as valid).
        [Theory]
        [InlineData(true, 10, true)]
        [InlineData(true, 0, false)]
        [InlineData(true, null, false)]
        [InlineData(false, 10, false)]
        public void DocumentGetLicence(bool bActive, int? iExpiresInDays, bool bFirstIsValid)
        {
            // The user's id, 5, owns the second and third licences; the first licence belongs to
            // id 6 and is always skipped.
            UserExtension oUser = UserExtension.CreateUserExtension(5, Guid.NewGuid(), "anna", 0, true, false, DateTime.Today, "u", DateTime.Today);
            OrderNumber oOrder = OrderNumber.CreateOrderNumber(1, "ISBN-1", DateTime.Today, true, true);
            Licence oForeign = Licence.CreateLicence(1, "A", true, DateTime.Today, false, false);
            oForeign.OwnerId = 6;
            oForeign.ExpirationDate = DateTime.Today.AddDays(30);
            Licence oFirst = Licence.CreateLicence(2, "B", bActive, DateTime.Today, false, false);
            oFirst.OwnerId = 5;
            // An expiry of 0 days, meaning today, is expected to count as invalid, as is a missing
            // expiry, so only a future date with an active licence makes it the match.
            oFirst.ExpirationDate = iExpiresInDays.HasValue ? DateTime.Today.AddDays(iExpiresInDays.Value) : (DateTime?)null;
            Licence oLast = Licence.CreateLicence(3, "C", true, DateTime.Today, false, false);
            oLast.OwnerId = 5;
            // The last owned licence expired five days ago; it is still returned whenever no valid
            // one is found first.
            oLast.ExpirationDate = DateTime.Today.AddDays(-5);
            oOrder.LicenceCollection.Add(oForeign);
            oOrder.LicenceCollection.Add(oFirst);
            oOrder.LicenceCollection.Add(oLast);
            LicencePacket oPacket = new LicencePacket { Id = 1 };
            oPacket.OrderNumberCollection.Add(oOrder);
            Document oDocument = new Document();
            oDocument.LicencePacketCollection.Add(new Document2LicencePacket { LicencePacket = oPacket });

            Assert.Same(bFirstIsValid ? oFirst : oLast, oDocument.GetLicence(oUser));
            // A user who owns none of the licences gets null.
            Assert.Null(oDocument.GetLicence(UserExtension.CreateUserExtension(8, Guid.NewGuid(), "bob", 0, true, false, DateTime.Today, "u", DateTime.Today)));
        }
    }
}
