using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using App.Helpers;
using AlneViaUpdate;
using BrideVex;
using BrideVex.Forms;
using Microsoft.CSharp;
using USBDEVINFO;
using Xunit;

namespace Security.Tests
{
    // Key mode: the PIN form's login, the wrong-PIN lock, the server settings panel and the PIN
    // change in the options, behind the key checks (a key folder made by the test).
    public class LoginTests
    {
        static readonly HashHelper Hash = new HashHelper();

        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        static string Text(string section, string key)
        {
            return new ManualIniFile().ReadIniValueUtf8(section, key);
        }

        // Types the PIN and presses the login tile (as Enter does).
        static void Login(PIN pin, string code)
        {
            Find<TextBox>(pin, "pinTextBox").Text = code;
            TestEnvironment.Click(Find<Control>(pin, "loginTile"));
        }

        // The PIN tile of the options (a tile of the same name sits on the dashboard).
        static Control PinTile(MainForm main)
        {
            return main.Controls.Find("SendTile", true).Single(c => c.Parent.Name == "GroupPanel");
        }

        // The PIN form exposes its key handler (Shift+Alt+B) only through OnKeyDown.
        class PinForm : PIN
        {
            public void Press(Keys keys) { OnKeyDown(new KeyEventArgs(keys)); }
        }

        [Fact]
        public void RightPinOpensTheMainWindowWithTheKeysRecords()
        {
            TestEnvironment.PlugKeyAlone("login", "AX6000000001");
            TestEnvironment.RegisterKey("123456", "Muster,Max,1.2.5,AX6000000001,100,max@example.org", "Firma A,100,geheim123");

            using (PIN pin = new PIN())
            {
                Login(pin, "123456");
            }
            MainForm main = TestEnvironment.WaitForForm<MainForm>("AX6000000001");

            Assert.NotNull(main);
            TestEnvironment.CloseForm(main);
            Assert.Equal("100", variablen.usbkdnr);
            Assert.Equal("geheim123", variablen.localpp);
            Assert.Equal("Muster,Max", variablen.currentuser);
            Assert.True(Directory.Exists(variablen.cryptpath));
        }

        [Fact]
        public void WrongPinsCountDownTheLastLocksTheKeyAndTheNextLoginOffersTheUnlockForm()
        {
            TestEnvironment.PlugKeyAlone("lock", "AX6000000002");
            TestEnvironment.RegisterKey("123456", "Muster,Max,1.2.5,AX6000000002,100,max@example.org", "Firma A,100,geheim123");
            TestEnvironment.Messages.Clear();

            // The lock timer would end the process a tick later; the form is disposed before.
            using (PIN pin = new PIN())
            {
                Login(pin, "111111");
                Login(pin, "222222");
                Login(pin, "333333");
                Assert.Equal("LOCKING!", Find<Label>(pin, "countDownLabel").Text);
                Assert.False(Find<TextBox>(pin, "pinTextBox").Enabled);
            }

            string wrong = Text("PIN", "msgBox_wrongpin");
            Assert.Equal(new[] { wrong + " 2", wrong + " 1", Text("MAINFORM", "msgBox_pinlocked") }, TestEnvironment.Messages);
            Assert.Equal(Hash.ComputeHash("LOCK_VALUE_PLACEHOLDER"), new IniFile(variablen.inipath).ReadIniValue("system", "r4"));

            using (PIN pin = new PIN())
            {
                Login(pin, "123456");
            }
            Freischaltung unlock = TestEnvironment.WaitForForm<Freischaltung>("AX6000000002");
            Assert.NotNull(unlock);
            Assert.Equal("HardwareID: AX6000000002", Find<Control>(unlock, "metroLabel_freischaltung").Text);
            TestEnvironment.CloseForm(unlock);
        }

        [Fact]
        public void ServerPanelShowsTheValuesOfSystemIniOrEmptyFieldsWithoutOne()
        {
            TestEnvironment.PlugKeyAlone("panel", "AX6000000003");
            using (PinForm pin = new PinForm())
            {
                pin.Show();
                variablen.InstallPath = TestEnvironment.NewFolder() + "/";
                pin.Press(Keys.Shift | Keys.Alt | Keys.B);
                Assert.True(Find<Control>(pin, "changeIpPanel").Visible);
                Assert.Equal("", Find<TextBox>(pin, "serverTextBox").Text);

                string[] lines = Enumerable.Repeat("    X", 17).Concat(new[] { "SERVER=nas-box", "ID=ABC123", "IMQID=BOX1" }).ToArray();
                File.WriteAllLines(variablen.InstallPath + "system.ini", lines);
                pin.Press(Keys.Shift | Keys.Alt | Keys.B);
                Assert.Equal("nas-box", Find<TextBox>(pin, "serverTextBox").Text);
                Assert.Equal("ABC123", Find<TextBox>(pin, "idTextBox").Text);
                Assert.Equal("BOX1", Find<TextBox>(pin, "fourthPinBox").Text);
                Assert.False(Find<TextBox>(pin, "pinTextBox").Enabled);
            }
        }

        // Out of process, as saving restarts the program: a harness opens the PIN form on a fresh
        // installation, saves the panel with an empty server (key mode), then on the restart
        // with a server (server mode); the start after that takes the server mode from
        // system.ini (and ends at the database it cannot reach).
        const string PanelHarness = @"
using System; using System.IO; using System.Windows.Forms; using Microsoft.Win32;
class H : BrideVex.Forms.PIN {
    [STAThread] static void Main() {
        string log = Environment.GetEnvironmentVariable(""PANEL_LOG"");
        MetroFramework.MetroMessageBox.Responder = r => { File.AppendAllText(log, USBDEVINFO.variablen.appstart + "": "" + r.Text + ""\n""); return DialogResult.OK; };
        Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ""alneVia""));
        using (RegistryKey icon = Registry.ClassesRoot.CreateSubKey(@"".accxess\DefaultIcon"")) icon.SetValue("""", Environment.GetEnvironmentVariable(""PANEL_INSTALL"") + ""\\alneVia.exe,0"");
        new Versions.Versioncheck().selversion(USBDEVINFO.variablen.maxvs);
        H pin = new H();
        string run = Environment.GetEnvironmentVariable(""PANEL_RUN"") ?? ""0"";
        File.AppendAllText(log, run + "" "" + USBDEVINFO.variablen.appstart + ""\n"");
        pin.Show();
        Application.DoEvents();
        pin.OnKeyDown(new KeyEventArgs(Keys.Shift | Keys.Alt | Keys.B));
        pin.Controls.Find(""serverTextBox"", true)[0].Text = run == ""0"" ? """" : ""127.0.0.1"";
        pin.Controls.Find(""idTextBox"", true)[0].Text = ""abc123"";
        pin.Controls.Find(""fourthPinBox"", true)[0].Text = ""box1"";
        Environment.SetEnvironmentVariable(""PANEL_RUN"", run == ""0"" ? ""1"" : ""2"");
        ((Button)pin.Controls.Find(""saveTile"", true)[0]).PerformClick();
    }
}";

        [Fact]
        public void SavedServerSettingsChooseTheStartModeOfTheNextStart()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string harness = Path.Combine(bin, "panel-harness.exe");
            CompilerParameters parameters = new CompilerParameters(new[] { "System.dll", "System.Drawing.dll", "System.Windows.Forms.dll", Path.Combine(bin, "alneVia.exe"), Path.Combine(bin, "MetroFramework.dll") }) { GenerateExecutable = true, OutputAssembly = harness };
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, PanelHarness);
            Assert.False(results.Errors.HasErrors, results.Errors.Count > 0 ? results.Errors[0].ToString() : "");
            string root = TestEnvironment.NewFolder();
            string install = TestEnvironment.NewFolder();
            string key = Path.Combine(root, "KEY");
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, ".usbkey"), "PNPDeviceID=USBSTOR\\DISK&VEN_X&PROD_Y&REV_1.00\\AX6000000004&0\nSerialNumber=MEDIAAX6000000004\nVolumeSerialNumber=1A2B3C4D\n");
            File.WriteAllText(Path.Combine(key, "avalon.ini"), "[system]\r\n");
            string log = Path.Combine(install, "panel.log");

            using (Process first = TestEnvironment.StartMono(harness, key, "PANEL_LOG=" + log, "PANEL_INSTALL=" + install, "USBKEY_ROOT=" + root,
                "MONO_REGISTRY_PATH=" + TestEnvironment.NewFolder(), "HOME=" + TestEnvironment.NewFolder(), "USERNAME=Everyone", "ALNEVIA_BROADCAST=127.0.0.1"))
            {
                for (int i = 0; i < 900 && !(File.Exists(log) && File.ReadAllText(log).Contains("TS: ")); i++) Thread.Sleep(100);
            }
            string[] runs = File.ReadAllLines(log);

            Assert.Equal(new[] { "0 STICK", "1 STICK", "TS" }, runs.Take(3).Select(line => line.Split(':')[0]));
            Assert.Equal(new[] { "SERVER=127.0.0.1", "ID=ABC123", "IMQID=BOX1" }, File.ReadAllLines(Path.Combine(install, "system.ini")).Skip(17).Take(3));
            File.Delete(harness);
        }

        // The mono process that runs the program from that folder, or null.
        static Process RunningFrom(string folder)
        {
            foreach (string proc in Directory.GetDirectories("/proc").Where(d => Path.GetFileName(d).All(char.IsDigit)))
            {
                try
                {
                    if (File.ReadAllText(Path.Combine(proc, "cmdline")).Contains(Path.Combine(folder, "alneVia.exe"))) return Process.GetProcessById(int.Parse(Path.GetFileName(proc)));
                }
                catch (IOException)
                {
                }
            }
            return null;
        }

        // As README's start: the program started outside the key, with files, hands over to the
        // copy on the key (a copy of out/), which shows the PIN form and after the PIN the files.
        [Fact]
        public void StartedOutsideTheKeyTheProgramHandsOverToTheKeysCopy()
        {
            string key = TestEnvironment.PlugKeyAlone("handover", "AX6000000007");
            TestEnvironment.RegisterKey("123456", "Muster,Max,1.2.5,AX6000000007,100,max@example.org", "Firma A,100,geheim123");
            foreach (string file in Directory.GetFiles(TestEnvironment.Out)) File.Copy(file, Path.Combine(key, Path.GetFileName(file)));
            string files = TestEnvironment.NewFolder();
            string[] names = { Guid.NewGuid().ToString("N") + ".txt", Guid.NewGuid().ToString("N") + ".txt" };
            foreach (string name in names) File.WriteAllText(Path.Combine(files, name), name);
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(TestEnvironment.Out, "alneVia.exe") + "\" " + string.Join(" ", names.Select(n => "\"" + Path.Combine(files, n) + "\"")))
            {
                UseShellExecute = false,
                WorkingDirectory = TestEnvironment.Root,
            };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";

            using (Process first = Process.Start(info))
            {
                Assert.True(first.WaitForExit(60000));
                Assert.Equal(1, first.ExitCode);
            }
            Process copy = null;
            for (int i = 0; i < 100 && copy == null; i++, Thread.Sleep(100)) copy = RunningFrom(key);
            Assert.NotNull(copy);
            string crypt = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "alneVia", "crypt");
            try
            {
                // The PIN form is shown in the middle of the screen with its PIN box focused.
                Thread.Sleep(5000);
                Process.Start("xdotool", "mousemove --polar 0 0").WaitForExit();
                Process.Start("xdotool", "type 123456").WaitForExit();
                Process.Start("xdotool", "key Return").WaitForExit();
                for (int i = 0; i < 300 && !names.All(n => File.Exists(Path.Combine(crypt, n))); i++) Thread.Sleep(100);
                Assert.All(names, n => Assert.True(File.Exists(Path.Combine(crypt, n))));
            }
            finally
            {
                copy.Kill();
                foreach (string name in names) File.Delete(Path.Combine(crypt, name));
            }
        }

        [Fact]
        public void PinChangeInTheOptionsRefusesShortOrUnconfirmedPinsAndTheNextLoginTakesOnlyTheNewOne()
        {
            TestEnvironment.PlugKeyAlone("change", "AX6000000005");
            TestEnvironment.RegisterKey("123456", "Muster,Max,1.2.5,AX6000000005,100,max@example.org", "Firma A,100,geheim123");
            TestEnvironment.SignIn("Muster,Max", "max@example.org", "100", "Firma A", "geheim123");
            TestEnvironment.Messages.Clear();

            using (MainForm main = TestEnvironment.OpenMainWindow())
            {
                foreach (string[] change in new[] { new[] { "123456", "1234", "1234" }, new[] { "123456", "654321", "654322" }, new[] { "123456", "654321", "654321" } })
                {
                    Find<TextBox>(main, "OldPinTextBox").Text = change[0];
                    Find<TextBox>(main, "NewPinTextBox").Text = change[1];
                    Find<TextBox>(main, "ConfirmPinTextBox").Text = change[2];
                    TestEnvironment.Click(PinTile(main));
                }
            }
            Assert.Equal(new[] { Text("MAINFORM", "msgBox_pintooshort"), Text("MAINFORM", "msgBox_pinnotthesame"), Text("MAINFORM", "msgBox_pinsuccess") }, TestEnvironment.Messages);

            TestEnvironment.Messages.Clear();
            using (PIN pin = new PIN())
            {
                Login(pin, "123456");
                Assert.Equal(new[] { Text("PIN", "msgBox_wrongpin") + " 2" }, TestEnvironment.Messages);
                Login(pin, "654321");
            }
            MainForm next = TestEnvironment.WaitForForm<MainForm>("AX6000000005");
            Assert.NotNull(next);
            TestEnvironment.CloseForm(next);
        }

        [Fact]
        public void FifthWrongOldPinInTheOptionsLocksTheKey()
        {
            TestEnvironment.PlugKey("changelock" + Guid.NewGuid().ToString("N").Substring(0, 6), "AX6000000006");
            TestEnvironment.RegisterKey("123456", "Muster,Max,1.2.5,AX6000000006,100,max@example.org", "Firma A,100,geheim123");
            TestEnvironment.SignIn("Muster,Max", "max@example.org", "100", "Firma A", "geheim123");
            TestEnvironment.Messages.Clear();
            variablen.counter = 0;
            var responder = MetroFramework.MetroMessageBox.Responder;
            // The lock message is followed by Application.Exit: the test stops at the message.
            MetroFramework.MetroMessageBox.Responder = request =>
            {
                TestEnvironment.Messages.Add(request.Text);
                if (request.Caption == "LOCKED") throw new OperationCanceledException();
                return DialogResult.OK;
            };
            try
            {
                using (MainForm main = TestEnvironment.OpenMainWindow())
                {
                    Find<TextBox>(main, "NewPinTextBox").Text = "654321";
                    Find<TextBox>(main, "ConfirmPinTextBox").Text = "654321";
                    Find<TextBox>(main, "OldPinTextBox").Text = "999999";
                    for (int i = 0; i < 4; i++) TestEnvironment.Click(PinTile(main));
                    Assert.Throws<OperationCanceledException>(() => TestEnvironment.Click(PinTile(main)));
                }
            }
            finally
            {
                MetroFramework.MetroMessageBox.Responder = responder;
                variablen.counter = 0;
            }

            Assert.Equal(Enumerable.Repeat(Text("MAINFORM", "msgBox_oldpin"), 4).Concat(new[] { Text("MAINFORM", "msgBox_pinlocked") }), TestEnvironment.Messages);
            Assert.Equal(Hash.ComputeHash("LOCK_VALUE_PLACEHOLDER"), new IniFile(variablen.inipath).ReadIniValue("system", "r4"));
        }
    }
}
