/*
 * Checks that LiftHomeContent reads a package folder's title, version and demo flag. Only a folder
 * whose ProgramFiles holds an assembly with an initializer should get a DB version, set the static
 * ContentSettings folders and yield instances. MakePackageDir gives each folder a new GUID name,
 * so assertions on the shared static ContentSettings cannot match a folder left by another test.
 */
using System;
using System.IO;
using LiftTrainerContent.Data;
using LiftTrainerContent.Interfaces;
using Xunit;

namespace Lift.Tests
{
    /// <summary>
    /// LiftHomeContent over package folders; the package is examples/ContentPackage.
    /// </summary>
    public class LiftTrainerContentTests
    {
        private static string MakePackageDir(bool bProgramFiles, string strProgramFile)
        {
            // The trailing separator matters: the ProgramFiles paths below are built by plain
            // string concatenation, and the first test compares ExtensionBaseDir against this
            // exact string.
            string strDir = Path.Combine(Path.GetTempPath(), "LiftPkg" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(strDir);
            if (bProgramFiles)
            {
                Directory.CreateDirectory(strDir + "ProgramFiles");
                // With no file name, "-" keeps null out of Path.Combine; File.Exists is then
                // expected to be false, and the else branch writes nothing, so ProgramFiles stays
                // empty.
                string strSource = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, strProgramFile ?? "-");
                // A name found in the test output folder is copied; any other name gets a text
                // file that cannot be loaded as an assembly.
                if (File.Exists(strSource))
                    File.Copy(strSource, Path.Combine(strDir + "ProgramFiles", strProgramFile));
                else if (strProgramFile != null)
                    File.WriteAllText(Path.Combine(strDir + "ProgramFiles", strProgramFile), "kein Assembly");
            }
            return strDir;
        }

        [Fact]
        public void PackageWithInitializerIsFoundInitializedAndCreatesInstances()
        {
            string strDir = MakePackageDir(true, "ContentPackage.dll");
            string strAppDir = AppDomain.CurrentDomain.BaseDirectory;
            LiftHomeContent oContent = new LiftHomeContent(strDir, "Latein", 3, strAppDir, true);

            ContentInformations oInfo = oContent.GetContentInformations(strDir);

            Assert.Equal("Latein", oInfo.ContentTitle);
            Assert.Equal("3", oInfo.ContentVersion);
            Assert.True(oInfo.ContentIsDemo);
            Assert.Equal("1.0", oInfo.ContentDBVersion);
            // Reading the content information is expected to set both static ContentSettings
            // folders as a side effect.
            Assert.Equal(strDir, ContentSettings.ExtensionBaseDir);
            Assert.Equal(strAppDir, ContentSettings.ApplicationBaseDir);

            IInitializer oCreated = oContent.CreateInstance<IInitializer>();
            Assert.Equal("ContentPackage.PackageInitializer", oCreated.GetType().FullName);
            // The assembly must be loaded from the copy inside the package folder, not from the
            // test output folder.
            Assert.StartsWith(strDir, oContent.Assembly.Location);
        }

        /// <summary>
        /// Three folders without an initializer: one with no ProgramFiles folder, one whose
        /// ProgramFiles has TransferFormat.dll (copied when the test output has it), and one whose
        /// ProgramFiles has a plain text file.
        /// </summary>
        [Theory]
        [InlineData(false, null)]
        [InlineData(true, "TransferFormat.dll")]
        [InlineData(true, "liesmich.txt")]
        public void FolderWithoutInitializerIsReportedWithoutDBVersion(bool bProgramFiles, string strProgramFile)
        {
            string strDir = MakePackageDir(bProgramFiles, strProgramFile);
            LiftHomeContent oContent = new LiftHomeContent(strDir, "Leer", 1, strDir, false);

            ContentInformations oInfo = oContent.GetContentInformations(strDir);

            Assert.Equal("Leer", oInfo.ContentTitle);
            Assert.Equal("1", oInfo.ContentVersion);
            Assert.False(oInfo.ContentIsDemo);
            Assert.Null(oInfo.ContentDBVersion);
            // Each folder name is unique, so this holds only if reading a folder without an
            // initializer leaves ExtensionBaseDir untouched.
            Assert.NotEqual(strDir, ContentSettings.ExtensionBaseDir);
            // Init still reports success when there is nothing to initialize, while CreateInstance
            // returns null instead of throwing.
            Assert.True(oContent.Init());
            Assert.Null(oContent.CreateInstance<IInitializer>());
        }
    }
}
