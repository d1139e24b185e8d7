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

        // A click on the company of that name (as the list shows it), then on its first person, then "confirm".
        static void ChooseRecipient(MainForm form, string company)
        {
            ClickCompany(form, company);
            form.listBox_dashboard_personen.SetSelected(0, true);
            Find<Button>(form, "GroupTile").PerformClick();
        }

        static void ClickCompany(MainForm form, string company)
        {
            ListBox companies = Find<ListBox>(form, "companyListBox");
            System.Drawing.Rectangle item = companies.GetItemRectangle(companies.Items.Cast<object>().Select(c => c.ToString()).ToList().IndexOf(company));
            Raise(form, "OnCompanyMouseDown", companies, new MouseEventArgs(MouseButtons.Left, 1, item.X + 5, item.Y + 5, 0));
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

        // A key that may not take keys (usballow "0") works in the company chosen last (usbkdnr).
        // Without persons left, that company is still listed, and a company after it shows its
        // own persons.
        [Fact]
        public void ACompanyAfterTheChosenCompanyWithoutPersonsShowsItsOwnPersons()
        {
            SignInAsAnna("XXX,XXX,XXX,XXX,XXX,XXX,XXX", "Birke GmbH,200,birkepass2",
                "Celle,Carl,1.2.5,AX5000000303,300,carl@c.example", "Ahorn KG,300,ahornpass3");
            variablen.usballow = "0";
            variablen.usbkdnr = "200";

            using (MainForm form = TestEnvironment.OpenMainWindow())
            {
                ClickCompany(form, "Ahorn KG");
                Assert.Equal(new[] { "Celle, Carl" }, form.listBox_dashboard_personen.Items.Cast<object>().Select(p => p.ToString()));
            }
        }

        // A message handed in from outside (emessage.icrmsg, its attachments in icopy) opens in the
        // editor with its attachments. A copy that cannot be deleted (still open elsewhere; here on
        // a read-only mount) holds the start only a few seconds and stays in icopy.
        [Fact]
        public void AMessageHandedInOpensWithItsAttachmentsAlsoWhenACopyCannotBeDeleted()
        {
            SignInAsAnna();
            string icopy = variablen.emailpath + "icopy";
            File.WriteAllText(variablen.emailpath + "emessage.icrmsg", "Nachricht von außen");
            File.WriteAllText(Path.Combine(icopy, "anhang.txt"), "Anhang");
            Assert.Equal(0, Run("mount", "--bind", icopy, icopy).ExitCode);
            try
            {
                Assert.Equal(0, Run("mount", "-o", "remount,ro,bind", icopy).ExitCode);
                string message = null;
                Thread window = new Thread(() =>
                {
                    using (MainForm form = TestEnvironment.OpenMainWindow()) message = Find<TextBox>(form, "messageTextBox").Text;
                });
                window.SetApartmentState(ApartmentState.STA);
                window.IsBackground = true;
                window.Start();
                Assert.True(window.Join(30000), "the start hangs on the attachment copy");
                Assert.Equal("Nachricht von außen", message);
                Assert.Equal("Anhang", File.ReadAllText(Path.Combine(variablen.cryptpath, "anhang.txt")));
                Assert.True(File.Exists(Path.Combine(icopy, "anhang.txt")));
            }
            finally
            {
                Run("umount", icopy);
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

        // As a user does it: two files given, a file over the size limit refused through
        // "Durchsuchen" (a dialog), the third taken through it, a click on the second row and the
        // Delete key.
        [Fact]
        public void AClickOnARowAndDeleteRemoveThatFileAfterTheFileDialog()
        {
            TestEnvironment.PlugKeyAlone("delete", "AX5000000105");
            TestEnvironment.RegisterKey("123456", "Alpha,Anna,1.2.5,AX5000000105,100,anna@a.example", "Zeder AG,100,zederpass1");
            MainForm form = LogIn("AX5000000105");
            string files = TestEnvironment.NewFolder();
            foreach (string name in new[] { "eins", "zwei", "drei" }) File.WriteAllText(Path.Combine(files, name + ".txt"), name);
            using (FileStream stream = File.Create(Path.Combine(files, "film.mp4")))
            {
                stream.SetLength(501L * 1024 * 1024);
            }
            form.Invoke(new Action(() =>
            {
                variablen.addfile = new[] { Path.Combine(files, "eins.txt"), Path.Combine(files, "zwei.txt") };
                form.fileadd();
            }));
            Control import = Find<Button>(form, "ImportTile");
            TestEnvironment.Messages.Clear();
            foreach (string name in new[] { "film.mp4", "drei.txt" })
            {
                ClickOn(import, new System.Drawing.Rectangle(System.Drawing.Point.Empty, import.Size));
                Form dialog = TestEnvironment.WaitForForm<Form>("Dateien zum Verschlüsseln auswählen");
                ComboBox fileName = (ComboBox)dialog.Invoke(new Func<ComboBox>(() => dialog.Controls.OfType<ComboBox>().Single(c => c.DropDownStyle == ComboBoxStyle.DropDown)));
                ClickOn(fileName, new System.Drawing.Rectangle(System.Drawing.Point.Empty, fileName.Size));
                Run("xdotool", "type", Path.Combine(files, name));
                Run("xdotool", "key", "Return");
                for (int i = 0; i < 100 && dialog.Visible; i++) Thread.Sleep(100);
            }
            Assert.Contains(TestEnvironment.Messages, m => m.Contains("maximale Gesamtgröße") && m.EndsWith("film.mp4"));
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

        // The two files sent to a one-way recipient (as the server's lists give it: company ONEWAYS,
        // key "AXO" + password) through the picture of the format chosen.
        static void ExportForErika(string format)
        {
            string files = SignInAsAnna("Muster,Erika,1.2.5,AXOpdfpass1,ONEWAYS,erika@e.example", "ONEWAYS,ONEWAYS,ONEWAYS");
            variablen.addfile = Directory.GetFiles(files);

            using (MainForm form = TestEnvironment.OpenMainWindow())
            {
                form.fileadd();
                ChooseRecipient(form, "ONEWAYS");
                Find<Button>(form, "sendTile").PerformClick();
                Assert.True(Find<Panel>(form, "ContactListPanel").Visible);
                typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<PictureBox>(form, format), new object[] { EventArgs.Empty });
                WaitFor(() => Find<TabControl>(form, "mainTabControl").Enabled);
            }
        }

        [Fact]
        public void OneWayRecipientGetsAPasswordProtectedPdfWithTheAttachments()
        {
            ExportForErika("ContactPhotoPictureBox");

            string document = Directory.GetFiles(variablen.ready, "*.pdf").Single();
            Assert.EndsWith("(ERIKA MUSTER).pdf", document);
            Assert.NotEqual(0, Run("qpdf", "--check", document).ExitCode);
            Process listing = Run("pdfdetach", "-upw", "pdfpass1", "-list", document);
            Assert.Equal(0, listing.ExitCode);
            string attachments = listing.StandardOutput.ReadToEnd();
            Assert.Contains("bericht.txt", attachments);
            Assert.Contains("daten.bin", attachments);
        }

        [Fact]
        public void OneWayRecipientGetsAnAesProtectedZipWithTheAttachments()
        {
            ExportForErika("ContactStatusPictureBox");

            string archive = Directory.GetFiles(variablen.ready, "*.zip").Single();
            Assert.EndsWith("(ERIKA MUSTER).zip", archive);
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(archive))
            {
                Assert.All(zip.Entries, entry => Assert.Equal(Ionic.Zip.EncryptionAlgorithm.WinZipAes256, entry.Encryption));
                MemoryStream report = new MemoryStream();
                zip["bericht.txt"].ExtractWithPassword(report, "pdfpass1");
                Assert.Equal("Quartalsbericht", System.Text.Encoding.UTF8.GetString(report.ToArray()));
                Assert.NotNull(zip["daten.bin"]);
            }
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
