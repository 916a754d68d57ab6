/*
 * Runs four demonstrations in a fixed order against the content, transfer-format,
 * services-database and activation libraries, writing their results to the console and their files
 * into one output folder. Main fills in defaults for the two optional arguments and creates the
 * folder. The content step builds a package on disk from this program's own ContentPackage.dll and
 * draws a one-from-four page from it. A licence packet and a start file are then written and read
 * back, a category tree is printed, and finally an activation host answers the code dialog with
 * the command-line code. Only the activation result decides the exit code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using LiftServicesDB.EntityDataModel;
using LiftServicesDB.Util;
using LiftTrainerContent.Data;
using LiftTrainerDynamicExerciseExtension.Factory;
using Talsara.Activation.Client.BL;
using Talsara.Activation.Client.Data;
using Talsara.Activation.Client.Interfaces;
using Talsara.Services.Tools;
using TransferFormat;
using TransferFormat.LicenceExport;
using TransferFormat.StaticDynamicExercises.Objects;

namespace Examples
{
    /// <summary>
    /// Does the callers' part for the libraries that run without WPF, one short section each.
    /// Arguments: [output folder] [activation code].
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Without arguments, output goes to a LiftExamples folder under the temp path and a
            // fixed sample code is used. A code can only be given together with an output folder.
            string strOutputDir = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "LiftExamples");
            string strCode = args.Length > 1 ? args[1] : "ABCD-EFGH-IJKL-MNOP";
            // CreateDirectory does nothing when the folder already exists, so repeated runs reuse
            // it.
            Directory.CreateDirectory(strOutputDir);

            ContentPackage(strOutputDir);
            TransferFormatFiles(strOutputDir);
            LiftServicesDB();
            bool bStarted = Activation(strCode);
            // Exit code 1 means the application may start and 0 means activation refused it. An
            // exception in an earlier step ends the program before activation runs.
            return bStarted ? 1 : 0;
        }

        /// <summary>
        /// 004/005/002: a content package whose ProgramFiles folder holds ContentPackage.dll.
        /// </summary>
        private static void ContentPackage(string strOutputDir)
        {
            Console.WriteLine("== Content package (LiftTrainerContent, LiftTrainerDynamicExerciseExtension)");
            // The trailing separator is needed because ProgramFiles is appended below by string
            // concatenation, not by Path.Combine.
            string strPackageDir = Path.Combine(strOutputDir, "Package") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(strPackageDir + "ProgramFiles");
            // ContentPackage.dll must lie beside the running program, or File.Copy throws; an
            // earlier copy is overwritten.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ContentPackage.dll"), Path.Combine(strPackageDir + "ProgramFiles", "ContentPackage.dll"), true);

            LiftHomeContent oContent = new LiftHomeContent(strPackageDir, "Latein Lektion 1-3", 3, AppDomain.CurrentDomain.BaseDirectory, true);
            ContentInformations oInfo = oContent.GetContentInformations(strPackageDir);
            Console.WriteLine("title: {0}, version: {1}, demo: {2}, DB version: {3}", oInfo.ContentTitle, oInfo.ContentVersion, oInfo.ContentIsDemo, oInfo.ContentDBVersion);
            Console.WriteLine("extension dir: {0}", ContentSettings.ExtensionBaseDir);

            // Without WPF (Mono) the package's FactoryHandler cannot be loaded: the factory is then
            // taken from the package assembly by class name.
            FactoryHandlerBase oHandler = oContent.DynamicFactoryHandler;
            Console.WriteLine("DynamicFactoryHandler: {0}", oHandler != null ? oHandler.GetType().FullName : "none (needs WPF's PresentationCore)");
            // With the package's handler, GetFactory gives a new PackageOneFromFourFactory.
            // Without it, the same class is created by its full name from the loaded package
            // assembly. Either way the using block disposes the factory.
            using (OneFromFourFactory oFactory = oHandler != null
                ? (OneFromFourFactory)oHandler.GetFactory(DynamicExerciseType.OneFromFour)
                : (OneFromFourFactory)CompositeServices.CreateInstance(oContent.Assembly, "ContentPackage.PackageOneFromFourFactory"))
            {
                // Lesson 1 holds four vocables in the package, so oVocables[0] exists. The package
                // factory ignores the series code "LAT".
                List<int> aLessons = new List<int> { 1 };
                IList oVocables = oFactory.DoLoadVocables(aLessons, "LAT");
                Dictionary<string, List<object>> oLists = oFactory.CreateWrongAnswersList(oVocables, aLessons, "LAT");
                // Takes the wrong-answer lists built on the previous line and uses the first
                // loaded vocable, amicus, as the question.
                OneFromFourExercisePage oPage = oFactory.GenerateExercisePageWithForeignLangaugeQuestion(oLists, oVocables[0], "LAT");
                Console.WriteLine("1 aus 4: '{0}'? right: {1}; wrong: {2}, {3}, {4}", oPage.Question, oPage.CorrectAnswer, oPage.WrongAnswer1, oPage.WrongAnswer2, oPage.WrongAnswer3);
            }
        }

        /// <summary>
        /// 007: a licence packet with a dynamic exercise and a start file, written and read back.
        /// </summary>
        private static void TransferFormatFiles(string strOutputDir)
        {
            Console.WriteLine("== TransferFormat");
            SeriesSubChapterElement oLesson = new SeriesSubChapterElement(3, "Lektion 3", 1) { Lessonnumber = 3 };
            oLesson.DynamicSeriesExercise = new List<DynamicSeriesExercise> { DynamicSeriesExercise.CreateDynamicSeriesExercise(DynamicExerciseType.OneFromFour,
                DynamicExerciseParamType.None, QuestionDirection.ForeignLanguage2NativeLanguage, "1 aus 4", "Latein", new List<SeriesSubChapterElement> { oLesson }, AppDomain.CurrentDomain.BaseDirectory) };
            SeriesChapterElement oChapter = new SeriesChapterElement(2, "Kapitel 1", "chapter.png", 1);
            oChapter.AddSubChapter(oLesson);
            MainSeriesElement oSeries = new MainSeriesElement(1, "Latein", "LAT", "logo.png", "bg.png", 90, 70, 50, new List<SeriesHomeArea>(), new List<SeriesChapterElement> { oChapter });
            HomeLicencePacket oPacket = new HomeLicencePacket(oSeries, new List<HomeOrderNumber>(), DateTime.Now, null) { OrderNumber = "BN-1", LicPacketName = "Latein Lektion 3" };

            string strPacketFile = Path.Combine(strOutputDir, "HomeLicencePacket.xml");
            // XmlSerializer needs the types it writes to be public with parameterless
            // constructors. One serializer serves both writing and reading.
            XmlSerializer oSerializer = new XmlSerializer(typeof(HomeLicencePacket));
            using (StreamWriter oWriter = new StreamWriter(strPacketFile)) oSerializer.Serialize(oWriter, oPacket);
            // Reading back replaces oPacket, so the lines below print what the XML file holds, not
            // the object built above.
            using (StreamReader oReader = new StreamReader(strPacketFile)) oPacket = (HomeLicencePacket)oSerializer.Deserialize(oReader);
            // Single throws unless there is exactly one chapter, one sub-chapter and one exercise.
            // That holds here because exactly one of each was built above.
            DynamicSeriesExercise oExercise = oPacket.Series.Chapter.Single().SubChapter.Single().DynamicSeriesExercise.Single();
            Console.WriteLine("{0}: packet '{1}', series {2}, exercise '{3}' ({4}, {5})", strPacketFile, oPacket.LicPacketName, oPacket.Series.SeriesCode, oExercise.Name, oExercise.AdditionalText, oExercise.ExerciseType);

            string strStartFile = Path.Combine(strOutputDir, "Starter.start");
            // Saves a start action for order number BN-1 and the packet name. Load reads it back,
            // and its Params are joined with commas for printing.
            new TrainerStartAction(TrainerStartAction.Action.OpenTrainerHomeContent, "BN-1", "Latein Lektion 3", true).Save(strStartFile);
            TrainerStartAction oStart = TrainerStartAction.Load(strStartFile);
            Console.WriteLine("{0}: {1} ({2})", strStartFile, oStart.StartAction, string.Join(", ", oStart.Params));
        }

        /// <summary>
        /// 003: a category tree as TreeData, and search-profile sort strings.
        /// </summary>
        private static void LiftServicesDB()
        {
            Console.WriteLine("== LiftServicesDB");
            Category oRoot = new Category { Id = 1, Name = "Latein", Level = 1, EditedUser = "", CreatedUser = "" };
            // The Ids are set by hand after each CreateNew. This gives 1 Latein with children 2
            // Grammatik and 4 Wortschatz, and 3 Verben under Grammatik.
            Category oGrammar = Category.CreateNew(oRoot, "Grammatik", false);
            oGrammar.Id = 2;
            Category.CreateNew(oGrammar, "Verben", true).Id = 3;
            Category.CreateNew(oRoot, "Wortschatz", true).Id = 4;
            // Converts the tree from its root and prints it recursively.
            PrintTree(CategoryTreeDataConverter.GetInstance(oRoot).TreeDataRoot, "");

            // The keys apply in list order: Name ascending first, then EditedDate descending. The
            // list is printed once as itself and once as the order string for the Exercise entity.
            OrderList oOrder = new OrderList { new OrderParameter { Name = "Name", Direction = ListSortDirection.Ascending }, new OrderParameter { Name = "EditedDate", Direction = ListSortDirection.Descending } };
            Console.WriteLine("OrderList: {0}; for Exercise: {1}", oOrder, oOrder.ToOrderString(typeof(LiftServicesDB.EntityDataModel.Exercise)));
        }

        private static void PrintTree(TreeData oNode, string strIndent)
        {
            // Leaves get ", leaf" appended. Each recursion level adds two spaces of indent.
            Console.WriteLine("{0}{1} (Id {2}, level {3}{4})", strIndent, oNode.Name, oNode.Id, oNode.Level, oNode.IsLeaf ? ", leaf" : "");
            foreach (TreeData oChild in oNode.Children) PrintTree(oChild, strIndent + "  ");
        }

        /// <summary>
        /// 001: the start gate with a host that offers the code from the command line once.
        /// </summary>
        private static bool Activation(string strCode)
        {
            Console.WriteLine("== Activation");
            // Passes the application key LIFT and the console host, which answers the library's
            // dialog and server requests. The returned flag decides whether the application may
            // start.
            bool bStarted = ActivationBL.InitApplication("LIFT", new ConsoleActivationFactory(strCode));
            Console.WriteLine("InitApplication: {0}", bStarted ? "may start" : "refused");
            return bStarted;
        }

        /// <summary>
        /// The host's part: answers the code dialog once with the given code, then closes it; passes
        /// server calls to ActivationServerCommunicater.
        /// </summary>
        private class ConsoleActivationFactory : IClientActivationFactory
        {
            /// <summary>
            /// Holds the code until the code dialog has offered it once, and is null after that.
            /// </summary>
            private string m_strCode;

            public ConsoleActivationFactory(string strCode)
            {
                m_strCode = strCode;
            }

            public ActivationTransfer.ActivationResult DoActivateCodeOnline(string strCode, List<string> oProductIds)
            {
                // Sends the code and product ids to the server, together with the current hardware
                // from the shared ClientActivationContainer.
                return ActivationServerCommunicater.ActivateCode(new ActivationTransfer.ActivationObject(oProductIds, strCode, ClientActivationContainer.Instance.CurrentHardware));
            }

            public ActivationTransfer.ActivationResult DoRequestReactivation(ActivationTransfer.ReactivationRequest oReactivationRequest)
            {
                ActivationTransfer.AdvancedReactivationRequest oAdvanced = oReactivationRequest as ActivationTransfer.AdvancedReactivationRequest;
                // An advanced request goes to its own server call; every other request goes to the
                // plain one.
                return oAdvanced != null ? ActivationServerCommunicater.RequestAdvancedReactivation(oAdvanced)
                                         : ActivationServerCommunicater.RequestReactivation(oReactivationRequest);
            }

            public ActivationTransfer.ActivationResult DoReactivateCode(string strData)
            {
                return ActivationServerCommunicater.ReactivateCode(strData);
            }

            /// <summary>
            /// Each dialog except the code dialog closes at once and leaves its ref arguments
            /// unchanged, so no offline, e-mail or address data is ever entered.
            /// </summary>
            public ActivationDialogAction DoDisplayOfflineActivationDlg(string strData) { return ActivationDialogAction.Close; }

            public ActivationDialogAction DoDisplayEmailActivationDlg(ref string strCode) { return ActivationDialogAction.Close; }

            public ActivationDialogAction DoDisplayTooMuchActivationsEmailDlg(string strErrorMessage, ref string strEmail, ref string strEmailRepeat) { return ActivationDialogAction.Close; }

            public ActivationDialogAction DoDisplayTooMuchActivationsAdressDlg(string strErrorMessage, ref string strFirstname, ref string strLastname, ref string strStreet, ref string strHouseNumber, ref string strPLZ, ref string strCity, ref string strEmail, ref string strPhone, ref string strCustomerNumber) { return ActivationDialogAction.Close; }

            /// <summary>
            /// Out parameters must be assigned before returning. Here the do-not-show-again flag is
            /// false and no data is returned.
            /// </summary>
            public ActivationDialogAction DoDisplayReactivationCodeDlg(out bool bNoDisplayAgain, out string strData)
            {
                bNoDisplayAgain = false;
                strData = null;
                return ActivationDialogAction.Close;
            }

            public ActivationDialogAction DoDisplayCodeActivationDlg(ref string strKey)
            {
                // The same code is offered only once; any later call closes the dialog.
                if (m_strCode == null) return ActivationDialogAction.Close;
                Console.WriteLine("code dialog: offering {0}", m_strCode);
                // The ref argument hands the code back to the library, and m_strCode is then
                // cleared so the check above closes the dialog next time.
                strKey = m_strCode;
                m_strCode = null;
                return ActivationDialogAction.ActivateCode;
            }

            public void DoDisplayMessageBox(string strMessage, string strTitle, ActivationMessageIcon oIcon)
            {
                // Messages go to the console instead of a window.
                Console.WriteLine("{0} ({1}): {2}", strTitle, oIcon, strMessage);
            }
        }
    }
}
