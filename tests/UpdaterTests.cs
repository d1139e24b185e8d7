using System.Diagnostics;
using System.IO;
using System.IO.Compression;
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
