using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using Xunit;

namespace Security.Tests
{
    public class UpdaterTests
    {
        // A program folder with the built updater and an installed alneVia.exe of version 1.0.0.0.
        static string InstalledProgramFolder()
        {
            string folder = TestEnvironment.NewFolder();
            foreach (string file in Directory.GetFiles(TestEnvironment.Out))
            {
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            }
            TestEnvironment.CompileMarkerProgram(Path.Combine(folder, "alneVia.exe"), "1.0.0.0");
            return folder;
        }

        static string FileVersion(string path)
        {
            return FileVersionInfo.GetVersionInfo(path).FileVersion;
        }

        [Fact]
        public void UpdateDownloadsExtractsAndRestartsTheNewVersion()
        {
            string marker = Path.Combine(TestEnvironment.NewFolder(), "started.txt");
            string program = InstalledProgramFolder();
            string updates = TestEnvironment.NewFolder();
            string build = TestEnvironment.NewFolder();
            TestEnvironment.CompileMarkerProgram(Path.Combine(build, "alneVia.exe"), "1.2.0.0");
            ZipFile.CreateFromDirectory(build, Path.Combine(updates, "1.2.0.0.zip"));

            Process server = TestEnvironment.StartUpdateServer(updates, out string url);
            try
            {
                Process updater = TestEnvironment.StartMono(Path.Combine(program, "startme.exe"), program,
                    "ALNEVIA_UPDATE_SERVER=" + url, "MARKER_FILE=" + marker);
                Assert.True(updater.WaitForExit(180000), "the updater did not finish");
            }
            finally
            {
                server.Kill();
            }
            Assert.Equal("1.2.0.0", FileVersion(Path.Combine(program, "alneVia.exe")));
            for (int i = 0; i < 100 && !File.Exists(marker); i++) System.Threading.Thread.Sleep(100);
            Assert.Equal("1.2.0.0", File.ReadAllText(marker));
        }

        // The server offers only the installed version, answers without a comma, or serves an
        // archive that cannot be extracted: the updater ends with its message, installs nothing
        // and does not start the program again.
        [Fact]
        public void AnUpdateThatCannotBeInstalledEndsWithoutRestartingTheProgram()
        {
            string same = TestEnvironment.NewFolder();
            string build = TestEnvironment.NewFolder();
            TestEnvironment.CompileMarkerProgram(Path.Combine(build, "alneVia.exe"), "1.0.0.0");
            ZipFile.CreateFromDirectory(build, Path.Combine(same, "1.0.0.0.zip"));
            string broken = TestEnvironment.NewFolder();
            File.WriteAllText(Path.Combine(broken, "1.2.0.0.zip"), "kein Archiv");
            Process sameServer = TestEnvironment.StartUpdateServer(same, out string sameUrl);
            Process brokenServer = TestEnvironment.StartUpdateServer(broken, out string brokenUrl);
            try
            {
                // The licence part of the stand-in answers "NOTOK" to any other page. The three run side by side;
                // an exception of the updater would show its frames in the error output.
                string[] servers = { sameUrl, sameUrl + "/ctest.php?", brokenUrl };
                string[] programs = servers.Select(server => InstalledProgramFolder()).ToArray();
                string[] markers = servers.Select(server => Path.Combine(TestEnvironment.NewFolder(), "started.txt")).ToArray();
                StringBuilder[] errors = servers.Select(server => new StringBuilder()).ToArray();
                Process[] updaters = servers.Select((server, i) => TestEnvironment.StartMono(Path.Combine(programs[i], "startme.exe"), programs[i], errors[i], "ALNEVIA_UPDATE_SERVER=" + server, "MARKER_FILE=" + markers[i])).ToArray();
                for (int i = 0; i < servers.Length; i++)
                {
                    Assert.True(updaters[i].WaitForExit(180000), "the updater did not end");
                    updaters[i].WaitForExit();
                    Assert.DoesNotContain("at starter.Form1", errors[i].ToString());
                    Assert.Equal("1.0.0.0", FileVersion(Path.Combine(programs[i], "alneVia.exe")));
                }
                Thread.Sleep(2000);
                Assert.Equal(new bool[servers.Length], markers.Select(File.Exists).ToArray());
            }
            finally
            {
                sameServer.Kill();
                brokenServer.Kill();
            }
        }

        [Fact]
        public void NoAnswerFromTheServerEndsWithoutChangingTheProgram()
        {
            string marker = Path.Combine(TestEnvironment.NewFolder(), "started.txt");
            string program = InstalledProgramFolder();

            Process updater = TestEnvironment.StartMono(Path.Combine(program, "startme.exe"), program,
                "ALNEVIA_UPDATE_SERVER=https://localhost:9", "MARKER_FILE=" + marker);
            Assert.True(updater.WaitForExit(120000), "the updater did not end");

            Assert.Equal("1.0.0.0", FileVersion(Path.Combine(program, "alneVia.exe")));
            Assert.False(File.Exists(marker));
        }
    }
}
