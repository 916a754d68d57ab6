using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using LiftTrainerContent.Data;
using LiftTrainerDynamicExerciseExtension.Factory;
using Talsara.Services.Tools;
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
            string strOutputDir = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "LiftExamples");
            string strCode = args.Length > 1 ? args[1] : "ABCD-EFGH-IJKL-MNOP";
            Directory.CreateDirectory(strOutputDir);

            ContentPackage(strOutputDir);
            return 0;
        }

        /// <summary>
        /// 004/005/002: a content package whose ProgramFiles folder holds ContentPackage.dll.
        /// </summary>
        private static void ContentPackage(string strOutputDir)
        {
            Console.WriteLine("== Content package (LiftTrainerContent, LiftTrainerDynamicExerciseExtension)");
            string strPackageDir = Path.Combine(strOutputDir, "Package") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(strPackageDir + "ProgramFiles");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ContentPackage.dll"), Path.Combine(strPackageDir + "ProgramFiles", "ContentPackage.dll"), true);

            LiftHomeContent oContent = new LiftHomeContent(strPackageDir, "Latein Lektion 1-3", 3, AppDomain.CurrentDomain.BaseDirectory, true);
            ContentInformations oInfo = oContent.GetContentInformations(strPackageDir);
            Console.WriteLine("title: {0}, version: {1}, demo: {2}, DB version: {3}", oInfo.ContentTitle, oInfo.ContentVersion, oInfo.ContentIsDemo, oInfo.ContentDBVersion);
            Console.WriteLine("extension dir: {0}", ContentSettings.ExtensionBaseDir);

            // Without WPF (Mono) the package's FactoryHandler cannot be loaded: the factory is then
            // taken from the package assembly by class name.
            FactoryHandlerBase oHandler = oContent.DynamicFactoryHandler;
            Console.WriteLine("DynamicFactoryHandler: {0}", oHandler != null ? oHandler.GetType().FullName : "none (needs WPF's PresentationCore)");
            using (OneFromFourFactory oFactory = oHandler != null
                ? (OneFromFourFactory)oHandler.GetFactory(DynamicExerciseType.OneFromFour)
                : (OneFromFourFactory)CompositeServices.CreateInstance(oContent.Assembly, "ContentPackage.PackageOneFromFourFactory"))
            {
                List<int> aLessons = new List<int> { 1 };
                IList oVocables = oFactory.DoLoadVocables(aLessons, "LAT");
                Dictionary<string, List<object>> oLists = oFactory.CreateWrongAnswersList(oVocables, aLessons, "LAT");
                OneFromFourExercisePage oPage = oFactory.GenerateExercisePageWithForeignLangaugeQuestion(oLists, oVocables[0], "LAT");
                Console.WriteLine("1 aus 4: '{0}'? right: {1}; wrong: {2}, {3}, {4}", oPage.Question, oPage.CorrectAnswer, oPage.WrongAnswer1, oPage.WrongAnswer2, oPage.WrongAnswer3);
            }
        }
    }
}
