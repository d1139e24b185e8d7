using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BrideVex;
using USBDEVINFO;
using Xunit;

namespace Security.Tests
{
    // The dashboard: files, message, recipients, and encrypt-and-send, behind the key check.
    public class DashboardTests
    {
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single(c => c.Name == name);
        }

        // Runs a handler the layout wires to a mouse or list event.
        static void Raise(Form form, string handler, params object[] args)
        {
            typeof(MainForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, args);
        }

        static void WaitFor(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed.TotalSeconds < 60, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        // Key A ("Zeder AG", 100) with its contacts, signed in; returns a folder of files to send.
        static string SignInAsAnna(params string[] contacts)
        {
            TestEnvironment.PlugKey("anna", "AX5000000101");
            TestEnvironment.RegisterKey("123456", "Alpha,Anna,1.2.5,AX5000000101,100,anna@a.example", "Zeder AG,100,zederpass1");
            for (int i = 0; i < contacts.Length; i += 2) TestEnvironment.AddContact(contacts[i], contacts[i + 1]);
            TestEnvironment.SignIn("Alpha,Anna", "anna@a.example", "100", "Zeder AG", "zederpass1");
            string files = TestEnvironment.NewFolder();
            File.WriteAllText(Path.Combine(files, "bericht.txt"), "Quartalsbericht");
            File.WriteAllBytes(Path.Combine(files, "daten.bin"), Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray());
            return files;
        }

        // A click on the company of that name, then on its first person, then "confirm".
        static void ChooseRecipient(MainForm form, string company)
        {
            ListBox companies = Find<ListBox>(form, "companyListBox");
            int index = Enumerable.Range(0, companies.Items.Count).Single(i => variablen.firmarray[i].StartsWith(company + ","));
            System.Drawing.Rectangle item = companies.GetItemRectangle(index);
            Raise(form, "OnCompanyMouseDown", companies, new MouseEventArgs(MouseButtons.Left, 1, item.X + 5, item.Y + 5, 0));
            form.listBox_dashboard_personen.SetSelected(0, true);
            Find<Button>(form, "GroupTile").PerformClick();
        }

        [Fact]
        public void SendTileEncryptsForTheChosenContactMailsTheArchiveAndEmptiesTheDashboard()
        {
            string files = SignInAsAnna("Beta,Bert,1.2.5,AX5000000202,200,bert@b.example", "Birke GmbH,200,birkepass2",
                "Celle,Carl,1.2.5,AX5000000303,300,carl@c.example", "Ahorn KG,300,ahornpass3");
            string outbox = TestEnvironment.NewFolder();
            Environment.SetEnvironmentVariable("MAPI_OUTBOX", outbox);
            variablen.addfile = Directory.GetFiles(files);

            using (MainForm form = TestEnvironment.OpenMainWindow())
            {
                form.fileadd();
                // Rows high enough to show the names (the layout's template row is 12 px).
                Assert.True(Find<DataGridView>(form, "fileGrid").Rows[0].Height > 12);
                Button messageTile = Find<Button>(form, "messageTile");
                messageTile.PerformClick();
                Find<TextBox>(form, "messageTextBox").Text = "Hallo Bert";
                messageTile.PerformClick();
                // Back to the companies after the message, then Birke GmbH's person.
                Find<Button>(form, "BackupTile").PerformClick();
                Assert.True(Find<Panel>(form, "RecipientListPanel").Visible);
                Assert.False(Find<Panel>(form, "GroupListPanel").Visible);
                ChooseRecipient(form, "Birke GmbH");
                Button sendTile = Find<Button>(form, "sendTile");
                Assert.True(sendTile.Visible);

                sendTile.PerformClick();
                Assert.True(Find<ProgressBar>(form, "EncryptProgressBar").Visible);
                WaitFor(() => Find<TabControl>(form, "mainTabControl").Enabled);

                string archive = Directory.GetFiles(variablen.ready).Single();
                Assert.EndsWith(".accxess", archive);
                string mail = Directory.GetDirectories(outbox).Single();
                string[] text = File.ReadAllLines(Path.Combine(mail, "message.txt"));
                Assert.Contains("To: bert@b.example", text);
                Assert.Equal(File.ReadAllBytes(archive), File.ReadAllBytes(Path.Combine(mail, Path.GetFileName(archive))));
                Assert.Empty(Directory.GetFiles(variablen.cryptpath));
                Assert.Equal("", Find<TextBox>(form, "messageTextBox").Text);
                Assert.False(sendTile.Visible);
                Assert.Equal(0, Find<DataGridView>(form, "fileGrid").Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow));
            }
        }

        // The PIN form's login with the PIN 123456; the window it opens, on a thread of its own.
        static MainForm LogIn(string serial)
        {
            using (BrideVex.Forms.PIN pin = new BrideVex.Forms.PIN())
            {
                ((TextBox)pin.Controls.Find("pinTextBox", true).Single()).Text = "123456";
                TestEnvironment.Click(pin.Controls.Find("loginTile", true).Single());
            }
            return TestEnvironment.WaitForForm<MainForm>(serial);
        }

        // After the PIN form's login the window runs on a thread of its own; the send's worker must
        // report back to that thread (the test thread only sleeps, it runs nothing posted to it).
        [Fact]
        public void SendFromTheWindowTheLoginOpenedFinishesOnItsThread()
        {
            TestEnvironment.PlugKeyAlone("thread", "AX5000000104");
            TestEnvironment.RegisterKey("123456", "Alpha,Anna,1.2.5,AX5000000104,100,anna@a.example", "Zeder AG,100,zederpass1");
            TestEnvironment.AddContact("Beta,Bert,1.2.5,AX5000000202,200,bert@b.example", "Birke GmbH,200,birkepass2");
            string outbox = TestEnvironment.NewFolder();
            Environment.SetEnvironmentVariable("MAPI_OUTBOX", outbox);
            MainForm form = LogIn("AX5000000104");
            string files = TestEnvironment.NewFolder();
            File.WriteAllText(Path.Combine(files, "bericht.txt"), "Quartalsbericht");
            form.Invoke(new Action(() =>
            {
                variablen.addfile = Directory.GetFiles(files);
                form.fileadd();
                ChooseRecipient(form, "Birke GmbH");
                Find<Button>(form, "sendTile").PerformClick();
            }));
            Control tabs = Find<TabControl>(form, "mainTabControl");
            for (int i = 0; i < 600 && !(bool)form.Invoke(new Func<bool>(() => tabs.Enabled)); i++) Thread.Sleep(50);

            Assert.True((bool)form.Invoke(new Func<bool>(() => tabs.Enabled)), "the send did not report back");
            Assert.Single(Directory.GetDirectories(outbox));
            TestEnvironment.CloseForm(form);
        }

        // A real mouse click (xdotool, on the display the tests run on) at the middle of a control
        // of the window that runs on its own thread.
        static void ClickOn(Control control, System.Drawing.Rectangle area)
        {
            System.Drawing.Point point = (System.Drawing.Point)control.Invoke(new Func<System.Drawing.Point>(() => control.PointToScreen(new System.Drawing.Point(area.X + area.Width / 2, area.Y + area.Height / 2))));
            Assert.Equal(0, Run("xdotool", "mousemove", point.X.ToString(), point.Y.ToString(), "click", "1").ExitCode);
            Thread.Sleep(500);
        }

        // As a user does it: two files given, the third taken through "Durchsuchen" (a dialog), a
        // click on the second row and the Delete key.
        [Fact]
        public void AClickOnARowAndDeleteRemoveThatFileAfterTheFileDialog()
        {
            TestEnvironment.PlugKeyAlone("delete", "AX5000000105");
            TestEnvironment.RegisterKey("123456", "Alpha,Anna,1.2.5,AX5000000105,100,anna@a.example", "Zeder AG,100,zederpass1");
            MainForm form = LogIn("AX5000000105");
            string files = TestEnvironment.NewFolder();
            foreach (string name in new[] { "eins", "zwei", "drei" }) File.WriteAllText(Path.Combine(files, name + ".txt"), name);
            form.Invoke(new Action(() =>
            {
                variablen.addfile = new[] { Path.Combine(files, "eins.txt"), Path.Combine(files, "zwei.txt") };
                form.fileadd();
            }));
            Control import = Find<Button>(form, "ImportTile");
            ClickOn(import, new System.Drawing.Rectangle(System.Drawing.Point.Empty, import.Size));
            Form dialog = TestEnvironment.WaitForForm<Form>("Dateien zum Verschlüsseln auswählen");
            ComboBox fileName = (ComboBox)dialog.Invoke(new Func<ComboBox>(() => dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown)));
            ClickOn(fileName, new System.Drawing.Rectangle(System.Drawing.Point.Empty, fileName.Size));
            Run("xdotool", "type", Path.Combine(files, "drei.txt"));
            Run("xdotool", "key", "Return");
            DataGridView grid = Find<DataGridView>(form, "fileGrid");
            for (int i = 0; i < 100 && !File.Exists(Path.Combine(variablen.cryptpath, "drei.txt")); i++) Thread.Sleep(100);
            Thread.Sleep(500);
            Func<string[]> rows = () => (string[])form.Invoke(new Func<string[]>(() => grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (string)r.Cells[0].Value).ToArray()));
            string[] before = rows();
            Assert.Contains("drei.txt", before);

            ClickOn(grid, (System.Drawing.Rectangle)form.Invoke(new Func<System.Drawing.Rectangle>(() => grid.GetRowDisplayRectangle(1, false))));
            Run("xdotool", "key", "Delete");
            Thread.Sleep(1000);

            string[] left = rows();
            TestEnvironment.CloseForm(form);
            Assert.Equal(before.Where(n => n != before[1]).OrderBy(n => n), left.OrderBy(n => n));
            Assert.Equal(left.OrderBy(n => n), Directory.GetFiles(variablen.cryptpath).Select(Path.GetFileName).OrderBy(n => n));
        }

        [Fact]
        public void FileOverTheSizeLimitGivenOnTheCommandLineIsRefused()
        {
            string files = SignInAsAnna();
            string big = Path.Combine(files, "film.mp4");
            using (FileStream stream = File.Create(big))
            {
                stream.SetLength(501L * 1024 * 1024);
            }
            variablen.cmdfiles = new[] { big, Path.Combine(files, "bericht.txt") };
            TestEnvironment.Messages.Clear();

            using (MainForm form = TestEnvironment.OpenMainWindow())
            {
                Assert.Contains(TestEnvironment.Messages, m => m.Contains("maximale Gesamtgröße") && m.EndsWith("film.mp4"));
                Assert.Equal(new[] { "bericht.txt" }, Directory.GetFiles(variablen.cryptpath).Select(Path.GetFileName).ToArray());
            }
        }

        [Fact]
        public void DraftMessageComesBackAtTheNextStart()
        {
            SignInAsAnna("Beta,Bert,1.2.5,AX5000000202,200,bert@b.example", "Birke GmbH,200,birkepass2");
            using (MainForm form = TestEnvironment.OpenMainWindow())
            {
                Button messageTile = Find<Button>(form, "messageTile");
                messageTile.PerformClick();
                Find<TextBox>(form, "messageTextBox").Text = "Entwurf für Bert";
                messageTile.PerformClick();
            }
            using (MainForm form = TestEnvironment.OpenMainWindow())
            {
                Assert.Equal("Entwurf für Bert", Find<TextBox>(form, "messageTextBox").Text);
                Assert.Equal("Nachricht bearbeiten", Find<Button>(form, "messageTile").Text);
            }
        }

        [Fact]
        public void OneWayRecipientGetsAPasswordProtectedPdfWithTheAttachments()
        {
            // A one-way recipient as the server's lists give it: company ONEWAYS, key "AXO" + password.
            string files = SignInAsAnna("Muster,Erika,1.2.5,AXOpdfpass1,ONEWAYS,erika@e.example", "ONEWAYS,ONEWAYS,ONEWAYS");
            variablen.addfile = Directory.GetFiles(files);

            using (MainForm form = TestEnvironment.OpenMainWindow())
            {
                form.fileadd();
                ChooseRecipient(form, "ONEWAYS");
                Find<Button>(form, "sendTile").PerformClick();
                Assert.True(Find<Panel>(form, "ContactListPanel").Visible);
                PictureBox pdf = Find<PictureBox>(form, "ContactPhotoPictureBox");
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(pdf, new object[] { EventArgs.Empty });
                WaitFor(() => Find<TabControl>(form, "mainTabControl").Enabled);
            }

            string document = Directory.GetFiles(variablen.ready, "*.pdf").Single();
            Assert.EndsWith("(ERIKA MUSTER).pdf", document);
            Assert.NotEqual(0, Run("qpdf", "--check", document).ExitCode);
            Process listing = Run("pdfdetach", "-upw", "pdfpass1", "-list", document);
            Assert.Equal(0, listing.ExitCode);
            string attachments = listing.StandardOutput.ReadToEnd();
            Assert.Contains("bericht.txt", attachments);
            Assert.Contains("daten.bin", attachments);
        }

        static Process Run(string program, params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, string.Join(" ", args.Select(a => "\"" + a + "\""))) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            Process process = Process.Start(info);
            process.WaitForExit();
            return process;
        }
    }
}
