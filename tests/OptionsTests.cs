using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrideVex;
using USBDEVINFO;
using Xunit;

namespace Security.Tests
{
    // The options tab (language, backup and restore, watchdog) and remote support, behind the key checks.
    public class OptionsTests
    {
        const string Max = "Muster,Max,1.2.5,AX7000000001,100,max@example.org";

        // Raised where the program would restart (the window closes first), so the test stops there.
        class Restarting : Exception { }

        static string SignedIn()
        {
            string key = TestEnvironment.PlugKey("options" + Guid.NewGuid().ToString("N").Substring(0, 6), "AX7000000001");
            TestEnvironment.RegisterKey("123456", Max, "Firma A,100,geheim123");
            TestEnvironment.SignIn("Muster,Max", "max@example.org", "100", "Firma A", "geheim123");
            return key;
        }

        static MainForm Open()
        {
            MainForm form = TestEnvironment.OpenMainWindow();
            form.FormClosing += StopAtRestart;
            return form;
        }

        static void StopAtRestart(object sender, FormClosingEventArgs e)
        {
            throw new Restarting();
        }

        static void Close(MainForm form)
        {
            form.FormClosing -= StopAtRestart;
            form.Dispose();
        }

        static Control Find(MainForm form, string name)
        {
            return form.Controls.Find(name, true).Single();
        }

        // Clicks a control; true when the program went on to restart.
        static bool Click(MainForm form, string name)
        {
            try
            {
                TestEnvironment.Click(Find(form, name));
                return false;
            }
            catch (Restarting)
            {
                return true;
            }
        }

        // Answers the next folder or file dialog with a path, as the user picking it would.
        static void AnswerDialog(string path)
        {
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm");
                if (dialog == null) return;
                timer.Dispose();
                object owner = dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                if (owner is FileDialog)
                {
                    ((Control)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner)).Text = path;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner)).PerformClick();
                    return;
                }
                typeof(FolderBrowserDialog).GetField("selectedPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, path);
                dialog.DialogResult = DialogResult.OK;
            };
            timer.Start();
        }

        static string Client(string key)
        {
            string value = new AlneViaUpdate.IniFile(Path.Combine(key, "kunden.ini")).ReadIniValue("clients", "1");
            return value == "" ? "" : new Algo.GetAlgorithm().algodec("3", value, variablen.password, "SALT_PLACEHOLDER", "", "");
        }

        static void WriteClient(string client)
        {
            var kunden = new AlneViaUpdate.IniFile(variablen.kndpath);
            string value = new Algo.GetAlgorithm().algoenc("3", client, variablen.password, "SALT_PLACEHOLDER", "", "");
            kunden.WriteIniValue("clients", "1", value);
            kunden.WriteIniValue("clients", "r1", new App.Helpers.HashHelper().ComputeHash("SALT_PLACEHOLDER" + value));
            variablen.kndchecksum = Checksum();
            new AlneViaUpdate.IniFile(variablen.inipath).WriteIniValue("system", "chksum", variablen.kndchecksum);
        }

        static string Checksum()
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            using (var stream = File.OpenRead(variablen.kndpath))
            {
                return new App.Helpers.HashHelper().ComputeHash(BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "") + variablen.localkey);
            }
        }

        [Fact]
        public void SwitchingToEnglishWritesTheLanguageThatTheNextStartReads()
        {
            try
            {
                string key = TestEnvironment.PlugKeyAlone("options", "AX7000000001");
                TestEnvironment.RegisterKey("123456", Max, "Firma A,100,geheim123");
                TestEnvironment.SignIn("Muster,Max", "max@example.org", "100", "Firma A", "geheim123");
                MainForm form = Open();
                Assert.True(Click(form, "UserNameLabel"));
                Close(form);
                Assert.Equal("ENG", new AlneViaUpdate.IniFile(Path.Combine(key, "avalon.ini")).ReadIniValue("system", "language"));

                variablen.keylanguage = "DEU";
                new BrideVex.Forms.PIN().Dispose();
                Assert.Equal("ENG", variablen.keylanguage);
                TestEnvironment.SignIn("Muster,Max", "max@example.org", "100", "Firma A", "geheim123");
                variablen.Versiondate = "25.12.2026";
                form = Open();
                Assert.Equal("Contacts", ((TabControl)Find(form, "mainTabControl")).TabPages[1].Text);
                // Each tooltip shown sets the texts again; the date keeps its English form.
                form.language();
                Assert.EndsWith("12/25/2026", Find(form, "FileNameLabel").Text);
                Assert.True(Click(form, "PasswordHintLabel"));
                Close(form);
                Assert.Equal("DEU", new AlneViaUpdate.IniFile(Path.Combine(key, "avalon.ini")).ReadIniValue("system", "language"));
            }
            finally
            {
                variablen.keylanguage = "DEU";
                variablen.Versiondate = "";
            }
        }

        [Fact]
        public void ABackupRestoredBringsItsContactsBack()
        {
            string key = SignedIn();
            string folder = TestEnvironment.NewFolder();
            WriteClient("Beispiel,Berta,1.2.5,AX7000000002,100,berta@example.org");
            MainForm form = Open();
            AnswerDialog(folder);
            Assert.False(Click(form, "EncryptTile"));
            Assert.True(File.Exists(Path.Combine(folder, "kunden.bkp")));

            WriteClient("Chef,Carl,1.2.5,AX7000000003,100,carl@example.org");
            AnswerDialog(Path.Combine(folder, "kunden.bkp"));
            Assert.True(Click(form, "DecryptTile"));

            Assert.Equal("Beispiel,Berta,1.2.5,AX7000000002,100,berta@example.org", Client(key));
            Assert.Equal(Checksum(), new AlneViaUpdate.IniFile(variablen.inipath).ReadIniValue("system", "chksum"));
            Assert.False(File.Exists(Path.Combine(key, "kunden.bak")));
            Close(form);
        }

        [Fact]
        public void AWrongReorganisationCodeIsRefusedAndTheContactsStay()
        {
            // A backup of this key's contacts file as another key (AX7000000077) had it.
            string key = SignedIn();
            string folder = TestEnvironment.NewFolder();
            string own = File.ReadAllText(variablen.kndpath);
            var other = new AlneViaUpdate.IniFile(Path.Combine(folder, "kunden.ini"));
            string client = new Algo.GetAlgorithm().algoenc("3", "Alt,Anna,1.2.5,AX7000000077,100,anna@example.org", variablen.password, "SALT_PLACEHOLDER", "", "");
            other.WriteIniValue("clients", "0", client);
            string secret = Ciphering.CipherUtility.Encrypt<System.Security.Cryptography.TripleDESCryptoServiceProvider>("100" + variablen.localkey, variablen.password, "SALT_PLACEHOLDER");
            App.Helpers.BoxDataWriter.WriteBoxData(Path.Combine(folder, "kunden.ini"), Path.Combine(folder, "kunden.bkp"), secret);
            MainForm form = Open();
            ((TabControl)Find(form, "mainTabControl")).SelectedIndex = 2;
            Click(form, "StateLabel");
            AnswerDialog(Path.Combine(folder, "kunden.bkp"));
            Assert.False(Click(form, "DecryptTile"));
            Assert.True(Find(form, "MessagePanel").Visible);

            Find(form, "MessageToTextBox").Text = "AX7000000077";
            Assert.Equal(10, Find(form, "MessageFromTextBox").Text.Length);
            Find(form, "MessageTitleTextBox").Text = "0000000000";
            Assert.False(Click(form, "MessageMoveTile"));

            Assert.Equal(own, File.ReadAllText(variablen.kndpath));
            Assert.Equal(Checksum(), new AlneViaUpdate.IniFile(variablen.inipath).ReadIniValue("system", "chksum"));
            Assert.True(Find(form, "MessagePanel").Visible);
            Close(form);
        }

        [Fact]
        public void RemoteSupportFetchesTheToolFromTheVendorSiteAndStartsIt()
        {
            SignedIn();
            string site = TestEnvironment.NewFolder(), started = Path.Combine(TestEnvironment.NewFolder(), "started");
            File.WriteAllBytes(Path.Combine(site, "speedtest.ax"), new byte[100000]);
            TestEnvironment.CompileMarkerProgram(Path.Combine(site, "TeamViewerQS.exe"), "1.0.0.0");
            string url;
            Process server = TestEnvironment.StartUpdateServer(site, out url);
            Environment.SetEnvironmentVariable("ALNEVIA_SPEEDTEST_URL", url + "/speedtest.ax");
            Environment.SetEnvironmentVariable("MARKER_FILE", started);
            MainForm form = Open();
            try
            {
                // A tool the site does not have: the download's error is shown, nothing is started.
                Environment.SetEnvironmentVariable("ALNEVIA_SUPPORT_TOOL_URL", url + "/downloads/missing.exe");
                TestEnvironment.Messages.Clear();
                Click(form, "ReceiveTile");
                DateTime end = DateTime.Now.AddSeconds(30);
                while (!TestEnvironment.Messages.Any(m => m.StartsWith("DOWNLOAD")) && DateTime.Now < end)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.Contains(TestEnvironment.Messages, m => m.StartsWith("DOWNLOAD"));
                Assert.False(File.Exists(started));

                Environment.SetEnvironmentVariable("ALNEVIA_SUPPORT_TOOL_URL", url + "/downloads/TeamViewerQS.exe");
                Click(form, "ReceiveTile");
                end = DateTime.Now.AddSeconds(30);
                while (!File.Exists(started) && DateTime.Now < end)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }
                Assert.True(File.Exists(started));
            }
            finally
            {
                foreach (string name in new[] { "ALNEVIA_SPEEDTEST_URL", "ALNEVIA_SUPPORT_TOOL_URL", "MARKER_FILE" }) Environment.SetEnvironmentVariable(name, null);
                server.Kill();
                Close(form);
            }
        }

        // The window in a process of its own (the idle logout ends the process): a small program
        // that sets variablen as this test left them, turns the watchdog on and runs the window.
        [Fact]
        public void AfterTheIdleLimitTheWatchdogSavesTheDraftAndEndsTheProgram()
        {
            SignedIn();
            string folder = TestEnvironment.NewFolder();
            foreach (string file in Directory.GetFiles(TestEnvironment.Out)) File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            string state = Path.Combine(folder, "state.txt");
            File.WriteAllLines(state, typeof(variablen).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(string) && !f.IsLiteral && f.GetValue(null) != null && !((string)f.GetValue(null)).Contains("\n"))
                .Select(f => f.Name + "=" + f.GetValue(null))
                .Concat(new[] { "licensesplit=" + string.Join("|", variablen.licensesplit) }));
            string source = @"using System; using System.IO; using System.Linq; using System.Reflection; using System.Windows.Forms; using USBDEVINFO;
                class Child { [STAThread] static void Main(string[] a) {
                    foreach (string line in File.ReadAllLines(a[0])) { int i = line.IndexOf('='); FieldInfo f = typeof(variablen).GetField(line.Substring(0, i));
                        f.SetValue(null, f.FieldType == typeof(string[]) ? (object)line.Substring(i + 1).Split('|') : line.Substring(i + 1)); }
                    variablen.cmdfiles = new string[0];
                    MetroFramework.MetroMessageBox.Responder = r => DialogResult.OK;
                    BrideVex.MainForm form = new BrideVex.MainForm();
                    form.Controls.Find(""messageTextBox"", true)[0].Text = ""Entwurf vor der Pause"";
                    typeof(Control).GetMethod(""OnClick"", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.Controls.Find(""watchdogCheckBox"", true)[0], new object[] { EventArgs.Empty });
                    ((Timer)typeof(BrideVex.MainForm).GetField(""idleTimer"", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Interval = 200;
                    Application.Run(form); } }";
            var parameters = new CompilerParameters(new[] { "System.dll", "System.Core.dll", "System.Windows.Forms.dll", Path.Combine(folder, "alneVia.exe"), Path.Combine(folder, "MetroFramework.dll") })
            {
                GenerateExecutable = true,
                OutputAssembly = Path.Combine(folder, "child.exe"),
            };
            CompilerResults results = new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
            Assert.False(results.Errors.HasErrors, results.Errors.Count > 0 ? results.Errors[0].ToString() : "");

            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(folder, "child.exe") + "\" \"" + state + "\"") { UseShellExecute = false, WorkingDirectory = folder };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["USER32_IDLE_MS"] = "600000";
            info.RedirectStandardError = true;
            var errors = new System.Text.StringBuilder();
            using (Process child = Process.Start(info))
            {
                child.ErrorDataReceived += (s, e) => errors.AppendLine(e.Data);
                child.BeginErrorReadLine();
                Assert.True(child.WaitForExit(60000));
                Assert.Equal(1, child.ExitCode);
            }
            Assert.True(File.Exists(Path.Combine(variablen.cryptpath, "message.icrmsg")), errors.ToString());
            Assert.Equal("1", new AlneViaUpdate.IniFile(variablen.UserPath + "lock.ini").ReadIniValue("LOCK", "watchdog"));
            string draft = File.ReadAllText(Path.Combine(variablen.cryptpath, "message.icrmsg"));
            Assert.Equal("Entwurf vor der Pause", new Algo.GetAlgorithm().algodec(variablen.mainformnum.Split(',')[3], draft, variablen.password, "SALT_PLACEHOLDER", "", ""));
        }
    }
}
