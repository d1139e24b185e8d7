using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using BrideVex;
using Microsoft.CSharp;
using USBDEVINFO;
using Xunit;

namespace Security.Tests
{
    // The update tile of the main window and its download, against the update-server stand-in.
    public class UpdateFromMainTests
    {
        // An update folder offering version 1.2.0.0 of alneVia.exe (a marker program).
        static string UpdateFolder()
        {
            string updates = TestEnvironment.NewFolder();
            string build = TestEnvironment.NewFolder();
            TestEnvironment.CompileMarkerProgram(Path.Combine(build, "alneVia.exe"), "1.2.0.0");
            ZipFile.CreateFromDirectory(build, Path.Combine(updates, "1.2.0.0.zip"));
            return updates;
        }

        static MainForm SignedInMainWindow(string url)
        {
            TestEnvironment.PlugKey("update" + Guid.NewGuid().ToString("N").Substring(0, 6), "AX5000000011");
            TestEnvironment.RegisterKey("123456", "Muster,Max,1.2.5,AX5000000011,100,max@example.org", "Firma A,100,geheim123");
            TestEnvironment.SignIn("Muster,Max", "max@example.org", "100", "Firma A", "geheim123");
            variablen.httpurl = variablen.updurl = url;
            variablen.updatetemppath = null;
            return new MainForm();
        }

        [Fact]
        public void UpdateTileShowsTheRefusalOfTheLicenceServerAndDownloadsNothing()
        {
            Process server = TestEnvironment.StartUpdateServer(UpdateFolder(), out string url);
            try
            {
                using (MainForm form = SignedInMainWindow(url))
                {
                    ((TabControl)form.Controls.Find("mainTabControl", true).Single()).SelectedIndex = 2;
                    ((Button)form.Controls.Find("ArchiveTile", true).Single()).PerformClick();
                    Assert.Contains("Update-Berechtigung ist abgelaufen", TestEnvironment.Messages.Last());
                    Assert.Null(variablen.updatetemppath);
                    Assert.False(File.Exists(Path.Combine(variablen.curdir, "startme.exe")));

                    server.Kill();
                    server.WaitForExit();
                    ((Button)form.Controls.Find("ArchiveTile", true).Single()).PerformClick();
                    Assert.Contains("Update-Server ist nicht erreichbar", TestEnvironment.Messages.Last());
                }
            }
            finally
            {
                if (!server.HasExited) server.Kill();
            }
        }

        [Fact]
        public void FailedDownloadShowsTheErrorAndStartsNoUpdater()
        {
            Process server = TestEnvironment.StartUpdateServer(TestEnvironment.NewFolder(), out string url);
            Environment.SetEnvironmentVariable("ALNEVIA_SPEEDTEST_URL", url + "/speedtest.ax");
            try
            {
                using (MainForm form = SignedInMainWindow(url))
                {
                    int shown = TestEnvironment.Messages.Count;
                    Control tabs = form.Controls.Find("mainTabControl", true).Single();
                    variablen.updatetemppath = TestEnvironment.NewFolder();
                    tabs.Enabled = false;
                    form.DownloadFile(url + "/download.php?token=T&version=1.2.0.0", variablen.updatetemppath + @"\update.exe");
                    for (int i = 0; i < 600 && TestEnvironment.Messages.Count == shown; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(50);
                    }
                    Assert.Contains("Update-Server ist nicht erreichbar", TestEnvironment.Messages.Last());
                    Assert.True(tabs.Enabled);
                    Assert.False(File.Exists(Path.Combine(variablen.curdir, "startme.exe")));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("ALNEVIA_SPEEDTEST_URL", null);
                server.Kill();
            }
        }

        // Opens the main window behind the key checks and calls DownloadFile as the update tile does
        // after an allowed reply "NEWER,1.2.0.0,<date>,<token>", from the program folder (its working
        // directory) with the key in USBKEY_ROOT and the download in DOWNLOAD_FOLDER.
        const string HandOverHarness = @"
using System; using System.IO; using System.Windows.Forms; using USBDEVINFO;
class Harness
{
    [STAThread] static void Main()
    {
        string keys = Environment.GetEnvironmentVariable(""USBKEY_ROOT""), download = Environment.GetEnvironmentVariable(""DOWNLOAD_FOLDER"");
        Security.Tests.TestEnvironment.NewFolder();
        Environment.SetEnvironmentVariable(""USBKEY_ROOT"", keys);
        Security.Tests.TestEnvironment.PlugKey(""handover"", ""AX5000000012"", true);
        Security.Tests.TestEnvironment.RegisterKey(""123456"", ""Muster,Max,1.2.5,AX5000000012,100,max@example.org"", ""Firma A,100,geheim123"");
        Security.Tests.TestEnvironment.SignIn(""Muster,Max"", ""max@example.org"", ""100"", ""Firma A"", ""geheim123"");
        variablen.httpurl = variablen.updurl = Environment.GetEnvironmentVariable(""ALNEVIA_VENDOR_SERVER"");
        variablen.curdir = Environment.CurrentDirectory;
        BrideVex.MainForm form = new BrideVex.MainForm();
        form.Show();
        variablen.Updateveranddate = ""1.2.0.0,31.12.2030"";
        variablen.updatetemppath = download;
        Directory.CreateDirectory(download);
        form.DownloadFile(variablen.updurl + ""/download.php?token=T&version=1.2.0.0"", download + @""\update.exe"");
        Application.Run(form);
    }
}";

        [Fact]
        public void DownloadHandsOverToTheUpdaterWhichUpdatesTheProgramFolder()
        {
            // The harness is Security.Tests.exe in a copy of out/ inside the repository, so it sees the
            // program's internals and TestEnvironment finds its root.
            string harness = Path.Combine(TestEnvironment.Root, "tests", "bin", "handover-" + Guid.NewGuid().ToString("N").Substring(0, 6));
            Directory.CreateDirectory(harness);
            foreach (string file in Directory.GetFiles(TestEnvironment.Out)) File.Copy(file, Path.Combine(harness, Path.GetFileName(file)));
            CompilerParameters parameters = new CompilerParameters(new[] { "System.dll", "System.Windows.Forms.dll", "System.Drawing.dll",
                Path.Combine(harness, "alneVia.exe"), Path.Combine(harness, "MetroFramework.dll") }, Path.Combine(harness, "Security.Tests.exe")) { GenerateExecutable = true };
            CompilerResults compiled = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, HandOverHarness, File.ReadAllText(Path.Combine(TestEnvironment.Root, "tests", "TestEnvironment.cs")));
            Assert.False(compiled.Errors.HasErrors, compiled.Errors.Count > 0 ? compiled.Errors[0].ToString() : "");

            string program = TestEnvironment.NewFolder();
            foreach (string file in Directory.GetFiles(TestEnvironment.Out).Where(f => !f.EndsWith("startme.exe")))
            {
                File.Copy(file, Path.Combine(program, Path.GetFileName(file)));
            }
            TestEnvironment.CompileMarkerProgram(Path.Combine(program, "alneVia.exe"), "1.0.0.0");
            string download = Path.Combine(TestEnvironment.NewFolder(), "upd");
            string keys = TestEnvironment.NewFolder();
            string marker = Path.Combine(TestEnvironment.NewFolder(), "started.txt");
            string updates = UpdateFolder();

            Process server = TestEnvironment.StartUpdateServer(updates, out string url);
            try
            {
                Process main = TestEnvironment.StartMono(Path.Combine(harness, "Security.Tests.exe"), program, "USBKEY_ROOT=" + keys, "DOWNLOAD_FOLDER=" + download,
                    "USERNAME=Everyone", "ALNEVIA_VENDOR_SERVER=" + url, "ALNEVIA_SPEEDTEST_URL=" + url + "/speedtest.ax", "ALNEVIA_UPDATE_SERVER=" + url, "MARKER_FILE=" + marker);
                Assert.True(main.WaitForExit(60000), "the main program did not hand over");
                Assert.Equal(1, main.ExitCode);
                Assert.Equal(new FileInfo(Path.Combine(updates, "1.2.0.0.zip")).Length, new FileInfo(Path.Combine(download, "update.exe")).Length);
                Assert.NotEqual("", new AlneViaUpdate.IniFile(Path.Combine(keys, "handover", "avalon.ini")).ReadIniValue("license", "VInfo"));
                Assert.Equal(File.ReadAllBytes(Path.Combine(TestEnvironment.Out, "startme.exe")), File.ReadAllBytes(Path.Combine(program, "startme.exe")));

                for (int i = 0; i < 1800 && !File.Exists(marker); i++) System.Threading.Thread.Sleep(100);
                Assert.Equal("1.2.0.0", FileVersionInfo.GetVersionInfo(Path.Combine(program, "alneVia.exe")).FileVersion);
                Assert.Equal("1.2.0.0", File.ReadAllText(marker));
            }
            finally
            {
                server.Kill();
                Directory.Delete(harness, true);
            }
        }
    }
}
