/*
 * Drives the launcher through whole runs against a local HTTP server. Fixture setup builds a
 * server tree: version 1010003, a setup folder and patches 1010002 and 1010003. It compiles a
 * small program that records its arguments in started.txt inside the install folder. Before each
 * test the install and config folders, the client registry key and winStartup's cached address are
 * cleared. Tests then run or show winStartup and check the install folder, INI values, registry
 * entries and that the program was started with the argument ELDANOR.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Web.Security;
using System.Windows.Forms;
using ELDANOR.CS.Startup.Models;
using ELDANOR.CS.Startup.Util;
using Microsoft.CSharp;
using Microsoft.Win32;
using NUnit.Framework;

namespace ELDANOR.CS.Startup.Tests
{
    /// <summary>
    /// The launcher's jobs as the program runs them. The start folder is this folder (the console runner runs
    /// from here); the registry and the desktop are those of the HOME that the test command gives.
    /// </summary>
    [TestFixture, RequiresSTA]
    public class LauncherTests
    {
        /// <summary>
        /// Install folder the launcher fills, named after the client category.
        /// </summary>
        private static readonly string Installed = Path.Combine(Application.StartupPath, "WMSLableProline");
        private string address, server;

        [TestFixtureSetUp]
        public void StartServer()
        {
            // server points at upgrade/WMSLableProline inside a fresh temp folder. The HTTP root
            // is two levels up, so URLs read /upgrade/WMSLableProline/....
            string category = server = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "upgrade", "WMSLableProline");
            // The version the server announces.
            Write(category, "ver.txt", "1010003");
            Write(Path.Combine(category, "setup", "app", "data"), "settings.txt", "full");
            // Both patches carry notes.txt, so its text shows which patch was applied last.
            Write(Path.Combine(category, "upgrade", "1010002", "upgrade"), "notes.txt", "1010002");
            Write(Path.Combine(category, "upgrade", "1010003", "upgrade"), "notes.txt", "1010003");
            // the program: records the arguments it was started with
            new CSharpCodeProvider().CompileAssemblyFromSource(
                new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(category, "setup", "app", "ELDANORProline.exe") },
                "class P { static void Main(string[] a) { System.IO.File.WriteAllText(@\"" + Path.Combine(Installed, "started.txt") + "\", string.Join(\" \", a)); } }");
            // A port found free on loopback just before the server binds it.
            string port = FreePort();
            address = "127.0.0.1:" + port;
            new Thread(() => UpdateServer.Main(new[] { Path.Combine(category, "..", ".."), port })) { IsBackground = true }.Start();
        }

        [SetUp]
        public void NewInstall()
        {
            foreach (string folder in new[] { "config", "WMSLableProline" })
                if (Directory.Exists(Path.Combine(Application.StartupPath, folder)))
                    Directory.Delete(Path.Combine(Application.StartupPath, folder), true);
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Windows\CurrentVersion\ELDANORClient", false);
            // The address is private static state in winStartup and would otherwise carry over
            // from one test to the next.
            typeof(winStartup).GetField("_systemUrl", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "");
        }

        [Test]
        public void FirstStartAsksForTheAddressRecordsItAndGoesOnToTheUpdate()
        {
            // winStartup opens the settings form when it reads no address; shown here on its own, for Mono loses
            // the quit of Application.Exit once the settings form is gone, and a loop around it would never end
            new winStartup();
            winSet form = new winSet();
            form.Show();
            form.Controls.Find("_txtUrl", true)[0].Text = address;
            ((CheckBox)form.Controls.Find("chbSelfStart", true)[0]).Checked = true;
            ((Button)form.Controls.Find("_save", true)[0]).PerformClick();
            Application.DoEvents(); // takes the quit that Application.ExitThread leaves behind

            string url = "http://" + address + "/";
            // The bare host:port typed in comes back stored as a full URL with scheme and trailing
            // slash.
            Assert.AreEqual(url, IniHelper.IniReadValue("SetConfig", "ServerUrl", "ServerAddress"));
            Assert.AreEqual(url, File.ReadAllText(Path.Combine(Installed, "system.txt")));
            Assert.AreEqual("WMSLableProline", RegeditHelper.GetClientCategory());
            // The self-start entry is named by the MD5 hash of the launcher path, and its value
            // adds the -s switch.
            string md5 = FormsAuthentication.HashPasswordForStoringInConfigFile(Application.ExecutablePath, "MD5");
            Assert.AreEqual(Application.ExecutablePath + " -s", RegeditHelper.ReadValue("Run", md5));
            AssertStarted();
        }

        [Test]
        public void StartBringsTheProgramUpToTheServerVersionAndStartsIt()
        {
            Run();

            // The expected state after a full run: setup files present, the last patch's notes,
            // version 1010003 in Ver.ini and in ver.txt, and no download folder left behind.
            Assert.AreEqual("full", File.ReadAllText(Path.Combine(Installed, "data", "settings.txt")));
            Assert.AreEqual("1010003", File.ReadAllText(Path.Combine(Installed, "notes.txt")));
            Assert.AreEqual("1010003", IniHelper.IniReadValue("ELDANORProline", "Ver", "Ver"));
            Assert.AreEqual("1010003", File.ReadAllText(Path.Combine(Installed, "ver.txt")));
            Assert.IsFalse(Directory.Exists(Path.Combine(Installed, "download")));
            AssertStarted();
        }

        [Test]
        public void StartAtTheServerVersionDownloadsNoPackage()
        {
            Run();
            AssertStarted();
            // Marks a file and removes the start record. A second run must leave the marked file
            // alone yet start the program again.
            File.WriteAllText(Path.Combine(Installed, "notes.txt"), "kept");
            File.Delete(Path.Combine(Installed, "started.txt"));

            Run();

            Assert.AreEqual("kept", File.ReadAllText(Path.Combine(Installed, "notes.txt")));
            AssertStarted();
        }

        [Test]
        public void StartWhileTheProgramRunsSaysSoAndLeavesItsFilesAlone()
        {
            string program = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "ELDANORProline");
            Directory.CreateDirectory(Path.GetDirectoryName(program));
            // A running process named ELDANORProline is what the launcher looks for.
            File.Copy("/bin/sleep", program); // any program that runs under that name
            // Polls every 200 ms for the message box and closes it, so the launcher can go on and
            // close itself.
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
            bool told = false;
            answer.Tick += (sender, e) => {
                foreach (Form form in Application.OpenForms)
                    if (form.Text == "ELDANOR") { told = true; form.Close(); break; } // the message box
            };
            using (System.Diagnostics.Process running = System.Diagnostics.Process.Start(program, "60"))
            {
                IniHelper.IniWriteValue("SetConfig", "ServerUrl", "http://" + address + "/", "ServerAddress");
                RegeditHelper.ClientRegedit("WMSLableProline", false);
                // shown rather than run: Mono loses the quit of Application.Exit when it comes during the message
                winStartup launcher = new winStartup();
                launcher.Show();
                // Pumps events until the launcher disposes of itself.
                while (!launcher.IsDisposed)
                    Application.DoEvents();
                running.Kill();
            }
            answer.Dispose();

            Assert.IsTrue(told);
            // Nothing is installed and no version is recorded while the program runs.
            Assert.IsFalse(Directory.Exists(Installed));
            Assert.AreEqual("", IniHelper.IniReadValue("ELDANORProline", "Ver", "Ver"));
        }

        [Test]
        public void PatchThatIsMissingOrFailsEndsTheUpdateAtTheVersionBeforeIt()
        {
            // Announces a version with no patch on the server. The run must stop at 1010003, and
            // the finally restores the version for later tests.
            File.WriteAllText(Path.Combine(server, "ver.txt"), "1010004");
            try { Run(); } finally { File.WriteAllText(Path.Combine(server, "ver.txt"), "1010003"); }
            Assert.AreEqual("1010003", IniHelper.IniReadValue("ELDANORProline", "Ver", "Ver"));
            AssertStarted();

            // Resets by hand for the second half of this test.
            NewInstall();
            // A file named docs blocks patch 1010002, which brings a folder of that name.
            Write(Installed, "docs", "a file where patch 1010002 brings a folder");
            Write(Path.Combine(server, "upgrade", "1010002", "upgrade", "docs"), "readme.txt", "readme");
            try { Run(); } finally { Directory.Delete(Path.Combine(server, "upgrade", "1010002", "upgrade", "docs"), true); }
            // The version stays at 1010001 while notes.txt from the failed patch is already
            // written.
            Assert.AreEqual("1010001", IniHelper.IniReadValue("ELDANORProline", "Ver", "Ver"));
            Assert.AreEqual("1010002", File.ReadAllText(Path.Combine(Installed, "notes.txt")));
        }

        [Test]
        public void OldFlatInstallMovesIntoItsCategoryFolderBesideWhatIsThere()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Write(folder, "ELDANORProline.exe", "program");
            Write(Path.Combine(folder, "data"), "settings.txt", "settings");
            Write(Path.Combine(folder, "WMSLableProline"), "kept.txt", "kept");
            MethodHelper.entity = ProceduralEntity.InitEntityList()[0];

            // The old install sits directly in folder. After the move only the category folder
            // remains, holding the old files beside what it held before.
            new winStartup().CopyDirectory(folder, folder + "\\WMSLableProline");

            CollectionAssert.AreEquivalent(new[] { "WMSLableProline" }, Directory.GetFileSystemEntries(folder).Select(Path.GetFileName));
            CollectionAssert.AreEquivalent(new[] { "ELDANORProline.exe", "data", "kept.txt" }, Directory.GetFileSystemEntries(Path.Combine(folder, "WMSLableProline")).Select(Path.GetFileName));
            Assert.AreEqual("settings", File.ReadAllText(Path.Combine(folder, "WMSLableProline", "data", "settings.txt")));
        }

        [Test]
        public void ClientCategoryIsFoundAgainOnlyOnceRecorded()
        {
            // Empty while no category is recorded, found once recorded, and empty again after the
            // key is deleted.
            Assert.AreEqual("", RegeditHelper.GetClientCategory());
            RegeditHelper.ClientRegedit("WMSLableProline", false);
            Assert.AreEqual("WMSLableProline", RegeditHelper.GetClientCategory());
            RegeditHelper.DeleteSubKey("ELDANORClient");
            Assert.AreEqual("", RegeditHelper.GetClientCategory());
        }

        [Test]
        public void SelfStartEntryGoesWhenUntickedAndLeavesTheOthers()
        {
            string md5 = FormsAuthentication.HashPasswordForStoringInConfigFile(Application.ExecutablePath, "MD5");
            RegeditHelper.CreateSubKey("Run");
            RegeditHelper.SetValue("Run", "Other", "other.exe");
            // Ticking and then unticking self-start must remove only the launcher's own Run value.
            RegeditHelper.ClientRegedit("WMSLableProline", true);
            RegeditHelper.ClientRegedit("WMSLableProline", false);

            Assert.IsNull(RegeditHelper.ReadValue("Run", md5));
            Assert.AreEqual("other.exe", RegeditHelper.ReadValue("Run", "Other"));
        }

        [Test]
        public void DownloadFileAnswersFalseForAMissingFileAndThrowsWithoutServer()
        {
            // A 404 for an absent patch gives false. A port with no listener makes the text
            // download throw.
            Assert.IsFalse(GZipCompress.DownloadFile("http://" + address + "/upgrade/WMSLableProline/upgrade/1010004/upgrade.rar", Path.GetTempFileName()));
            Assert.Throws<WebException>(() => GZipCompress.DownloadFile("http://127.0.0.1:" + FreePort() + "/ver.txt"));
        }

        [Test]
        public void DesktopShortcutStartsTheLauncher()
        {
            MethodHelper.CreateWshShell(ProceduralEntity.InitEntityList()[0]);

            string shortcut = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "ELDANOR4.lnk");
            // The shortcut file is read back line by line in the order Save writes its fields.
            CollectionAssert.AreEqual(new[] { "TargetPath=" + Application.ExecutablePath, "WorkingDirectory=" + Application.StartupPath, "Hotkey=Ctrl+Shift+A", "Description=ELDANORProline" }, File.ReadAllLines(shortcut));
        }

        /// <summary>
        /// Records the server address and category first, so winStartup goes straight to updating.
        /// It returns when the launcher's message loop ends.
        /// </summary>
        private void Run()
        {
            IniHelper.IniWriteValue("SetConfig", "ServerUrl", "http://" + address + "/", "ServerAddress");
            RegeditHelper.ClientRegedit("WMSLableProline", false);
            Application.Run(new winStartup());
        }

        private static void AssertStarted()
        {
            string file = Path.Combine(Installed, "started.txt"), arguments = "";
            // Waits up to 100 × 200 ms = 20 s, because the program starts asynchronously. An empty
            // read counts as not yet written.
            for (int i = 0; i < 100 && arguments == ""; i++, Thread.Sleep(200))
                arguments = File.Exists(file) ? File.ReadAllText(file) : ""; // the program makes the file, then writes it
            Assert.AreEqual("ELDANOR", arguments);
        }

        private static void Write(string folder, string name, string text)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, name), text);
        }

        private static string FreePort()
        {
            // Port 0 lets the system choose a free port. The listener is stopped again so the
            // server can take it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string port = ((IPEndPoint)listener.LocalEndpoint).Port.ToString();
            listener.Stop();
            return port;
        }
    }
}
