/*
 * Checks IniHelper and GZipCompress on their own. One test runs an INI file through write, read,
 * overwrite, delete and default. The others pack a folder tree with UpdateServer.Pack, unpack it
 * through DeCompress and SearchFile, and check the false results for a missing or unreadable
 * package.
 */
using System.IO;
using System.Windows.Forms;
using ELDANOR.CS.Startup.Util;
using NUnit.Framework;

namespace ELDANOR.CS.Startup.Tests
{
    [TestFixture]
    public class UtilTests
    {
        [Test]
        public void IniValuesAreWrittenReadRemovedAndDefaulted()
        {
            // A random file name keeps the test from reading values left by earlier runs.
            string name = Path.GetRandomFileName();
            Assert.AreEqual("", IniHelper.IniReadValue("Section", "Key", name));
            IniHelper.IniWriteValue("Section", "Key", "one", name);
            IniHelper.IniWriteValue("Other", "Key", "two", name);
            Assert.AreEqual("one", IniHelper.IniReadValue("Section", "Key", name));

            // The overload with an explicit folder writes the same config file, so the default
            // read sees three.
            IniHelper.IniWriteValue(Path.Combine(Application.StartupPath, "config") + "/", "Section", "Key", "three", name);
            Assert.AreEqual("three", IniHelper.IniReadValue("Section", "Key", name));

            // Null removes only this key. The same key in another section keeps its value.
            IniHelper.IniWriteValue("Section", "Key", null, name);
            Assert.AreEqual("", IniHelper.IniReadValue("Section", "Key", name));
            Assert.AreEqual("two", IniHelper.IniReadValue("Other", "Key", name));

            // The first call stores the default because the key is absent. The second returns the
            // stored value and ignores its new default.
            Assert.AreEqual("1010001", IniHelper.IniSetReadValue("Section", "Ver", "1010001", name));
            Assert.AreEqual("1010001", IniHelper.IniSetReadValue("Section", "Ver", "9999999", name));
        }

        [Test]
        public void PackageUnpacksWithItsSubfoldersFromInnerPackages()
        {
            string source = NewFolder();
            Directory.CreateDirectory(Path.Combine(source, "sub", "deeper"));
            File.WriteAllText(Path.Combine(source, "a.txt"), "a");
            File.WriteAllText(Path.Combine(source, "sub", "b.txt"), "b");
            File.WriteAllText(Path.Combine(source, "sub", "deeper", "c.txt"), "c");
            string package = Path.GetTempFileName();
            File.WriteAllBytes(package, UpdateServer.Pack(source));
            string target = NewFolder();

            // DeCompress appends names directly, hence the trailing "/". It writes a.txt and the
            // inner package for sub.
            Assert.IsTrue(GZipCompress.DeCompress(package, target + "/"));
            // Expands sub and then, recursively, deeper, deleting each inner package afterwards.
            GZipCompress.SearchFile(target, "ELDANOR_RAR_");

            Assert.AreEqual("a", File.ReadAllText(Path.Combine(target, "a.txt")));
            Assert.AreEqual("b", File.ReadAllText(Path.Combine(target, "sub", "b.txt")));
            Assert.AreEqual("c", File.ReadAllText(Path.Combine(target, "sub", "deeper", "c.txt")));
            Assert.IsEmpty(Directory.GetFiles(target, "ELDANOR_RAR_*", SearchOption.AllDirectories));
        }

        [Test]
        public void DeCompressAnswersFalseForAMissingOrUnreadablePackage()
        {
            string target = NewFolder() + "/";
            // A missing file and a file that is not GZip both give false rather than throwing.
            Assert.IsFalse(GZipCompress.DeCompress(target + "missing", target));
            string unreadable = Path.GetTempFileName();
            File.WriteAllText(unreadable, "not a package");
            Assert.IsFalse(GZipCompress.DeCompress(unreadable, target));
        }

        private static string NewFolder()
        {
            // Returns the full path without a trailing separator.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }
    }
}
