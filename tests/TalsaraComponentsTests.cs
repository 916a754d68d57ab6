/*
 * Exercises the reflection, packaging, copying, timer and environment helpers. Greeting and its
 * two interfaces live in the test assembly, so CompositeServices can find them through the
 * assembly's own Location. PackageServices is given a ZIP package written with
 * System.IO.Packaging, and it must count that package's parts by extension and extract them,
 * reporting progress. Other tests check that CopyUtil copies nested lists deeply, that
 * TimeOfDayTimer can fire at once and rejects bad times, and that files from the folder matching
 * the process bitness are copied up. NewTempDir gives each test its own folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Threading;
using Talsara.Services.Tools;
using Talsara.Util;
using Xunit;

namespace Lift.Tests
{
    /// <summary>
    /// Greeting implements this interface, so the test expects CreateInstance&lt;IGreeting&gt; to
    /// find and build a Greeting.
    /// </summary>
    public interface IGreeting
    {
        string Text { get; }
    }

    /// <summary>
    /// Greeting does not implement this interface; the test expects CreateInstance to return null
    /// for it rather than throw.
    /// </summary>
    public interface INotImplemented
    {
    }

    public class Greeting : IGreeting
    {
        /// <summary>
        /// Joins both arguments, so ("B", 1) gives the Text "B1".
        /// </summary>
        public Greeting(string strName, int iTimes)
        {
            Text = strName + iTimes;
        }

        public string Text { get; private set; }
    }

    public class TalsaraComponentsTests
    {
        private static string NewTempDir()
        {
            // A new GUID per call keeps the folders of separate tests apart.
            string strDir = Path.Combine(Path.GetTempPath(), "lift-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strDir);
            return strDir;
        }

        [Fact]
        public void CompositeServicesCreatesTheImplementerOfAnInterfaceWithConstructorArguments()
        {
            string strAssembly = typeof(Greeting).Assembly.Location;

            // Extra arguments are passed on to the implementer's constructor, so a name and 3 give
            // that name followed by "3".
            IGreeting oGreeting = CompositeServices.CreateInstance<IGreeting>(strAssembly, "Anna", 3);
            Assert.Equal("Anna3", oGreeting.Text);

            Assert.Null(CompositeServices.CreateInstance<INotImplemented>(strAssembly));
            // A single string matches no constructor of Greeting, and the expected result is null
            // rather than an exception.
            Assert.Null(CompositeServices.CreateInstance<IGreeting>(strAssembly, "no int argument"));
            // This overload picks the type by its full name instead of by an interface.
            Assert.IsType<Greeting>(CompositeServices.CreateInstance(strAssembly, typeof(Greeting).FullName, "B", 1));
        }

        [Fact]
        public void PackageServicesCountsAndExtractsTheParts()
        {
            string strDir = NewTempDir();
            string strPackage = Path.Combine(strDir, "content.zip");
            // FileMode.Create writes a new package, and disposing it flushes the parts to the ZIP
            // file before PackageServices opens it.
            using (Package oPackage = Package.Open(strPackage, FileMode.Create))
            {
                foreach (string strPart in new[] { "/data/a.xml", "/data/sub/b.xml", "/c.txt" })
                {
                    PackagePart oPart = oPackage.CreatePart(new Uri(strPart, UriKind.Relative), "text/plain");
                    using (StreamWriter oWriter = new StreamWriter(oPart.GetStream()))
                    {
                        oWriter.Write(strPart);
                    }
                }
            }

            // Extensions are given without a dot; "xml" matches the two .xml parts, and adding
            // "txt" counts the third part.
            Assert.Equal(2, PackageServices.GetPackagePartsCount(strPackage, "xml"));
            Assert.Equal(3, PackageServices.GetPackagePartsCount(strPackage, "xml", "txt"));

            string strTarget = Path.Combine(strDir, "out");
            List<string> oProgress = new List<string>();
            // The callback receives the 1-based index of each extracted part and the total, giving
            // "1/3" to "3/3".
            int iExtracted = PackageServices.ExtractPackage(strPackage, strTarget, (i, n) => oProgress.Add(i + "/" + n));

            Assert.Equal(3, iExtracted);
            Assert.Equal(new[] { "1/3", "2/3", "3/3" }, oProgress);
            // Each part's URI path becomes nested folders under the target.
            Assert.Equal("/data/sub/b.xml", File.ReadAllText(Path.Combine(strTarget, "data", "sub", "b.xml")));
            // Without a callback every part is still counted.
            Assert.Equal(3, PackageServices.ExtractPackage(strPackage, Path.Combine(strDir, "out2")));
        }

        [Fact]
        public void CopyUtilCopiesDeep()
        {
            List<List<string>> oSource = new List<List<string>> { new List<string> { "a", "b" } };
            List<List<string>> oCopy = CopyUtil.Instance.Copy(oSource);

            Assert.Equal(oSource, oCopy);
            // Equal content but a different inner list shows that the copy goes below the top
            // level.
            Assert.NotSame(oSource[0], oCopy[0]);
        }

        [Fact]
        public void TimeOfDayTimerFiresDirectlyAndRejectsAnInvalidTime()
        {
            using (ManualResetEvent oFired = new ManualResetEvent(false))
            using (TimeOfDayTimer oTimer = new TimeOfDayTimer("03:00:00", () => oFired.Set()))
            {
                // Start(true) should fire the action at once, whatever the configured time, and
                // the wait gives it five seconds.
                oTimer.Start(true);
                Assert.True(oFired.WaitOne(5000));
                oTimer.Stop();
            }

            // A string that does not parse as a time is rejected in the constructor.
            Assert.Throws<ArgumentException>(() => new TimeOfDayTimer("no time", () => { }));
        }

        [Fact]
        public void EnvironmentServicesCopiesTheFilesOfTheRunningBitness()
        {
            string strBase = NewTempDir();
            string strOwn = Environment.Is64BitProcess ? "x64" : "x86";
            string strOther = Environment.Is64BitProcess ? "x86" : "x64";
            Directory.CreateDirectory(Path.Combine(strBase, strOwn, "sub"));
            Directory.CreateDirectory(Path.Combine(strBase, strOther));
            File.WriteAllText(Path.Combine(strBase, strOwn, "native.dll"), strOwn);
            File.WriteAllText(Path.Combine(strBase, strOwn, "sub", "data.bin"), "sub");
            File.WriteAllText(Path.Combine(strBase, strOther, "other.dll"), strOther);

            // The folder matching the running process's bitness is copied, with its subfolders,
            // into the base folder; the other folder's files stay where they are.
            EnvironmentServices.DoCopy32Or64BitFiles(strBase, "x86", "x64");

            Assert.Equal(strOwn, File.ReadAllText(Path.Combine(strBase, "native.dll")));
            Assert.Equal("sub", File.ReadAllText(Path.Combine(strBase, "sub", "data.bin")));
            Assert.False(File.Exists(Path.Combine(strBase, "other.dll")));
        }
    }
}
