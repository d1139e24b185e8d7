using System;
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
    // The contacts tab: a second key plugged in and registered, contacts and companies edited and
    // deleted, auth files (.secauth, .reauth, .boxauth) given on the command line or dropped.
    public class ContactsTests
    {
        const string Max = "Muster,Max,1.2.5,AX6000000001,100,max@example.org";
        const string Berta = "Beispiel,Berta,1.2.5,AX6000000002,200,berta@example.org";

        // A key as REG leaves it (with its master key), plugged alone or beside the keys plugged before.
        static string Key(string serial, string client, string firm, bool besideOthers = false)
        {
            string key = TestEnvironment.PlugKey(serial, serial, besideOthers);
            TestEnvironment.RegisterKey("123456", client, firm);
            new AlneViaUpdate.IniFile(variablen.inipath).WriteIniValue("license", "master", Encrypt("1", serial));
            return key;
        }

        // Signs in with an existing key (PlugKey without losing its avalon.ini).
        static void SignIn(string key, string client, string firm)
        {
            string avalon = File.ReadAllText(Path.Combine(key, "avalon.ini"));
            string[] c = client.Split(','), f = firm.Split(',');
            Environment.SetEnvironmentVariable("USBKEY_ROOT", Path.GetDirectoryName(key));
            TestEnvironment.PlugKey(Path.GetFileName(key), c[3], true);
            File.WriteAllText(Path.Combine(key, "avalon.ini"), avalon);
            TestEnvironment.SignIn(c[0] + "," + c[1], c[5], c[4], f[0], f[2]);
        }

        static string Encrypt(string id, string text)
        {
            return new Algo.GetAlgorithm().algoenc(id, text, variablen.password, "SALT_PLACEHOLDER", "", "");
        }

        // The decrypted row of a key's kunden.ini, "" when there is none.
        static string Row(string key, string section, int row)
        {
            string value = new AlneViaUpdate.IniFile(Path.Combine(key, "kunden.ini")).ReadIniValue(section, row.ToString());
            return value == "" ? "" : new Algo.GetAlgorithm().algodec("3", value, variablen.password, "SALT_PLACEHOLDER", "", "");
        }

        static bool ChecksumValid(string key, string serial)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            using (var stream = File.OpenRead(Path.Combine(key, "kunden.ini")))
            {
                string sum = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "");
                return new AlneViaUpdate.IniFile(Path.Combine(key, "avalon.ini")).ReadIniValue("system", "chksum") == new App.Helpers.HashHelper().ComputeHash(sum + serial);
            }
        }

        // A contact row written as an earlier registration leaves it, with the checksum.
        static void AddContact(string key, int row, string client)
        {
            var kunden = new AlneViaUpdate.IniFile(Path.Combine(key, "kunden.ini"));
            string value = Encrypt("3", client);
            kunden.WriteIniValue("clients", row.ToString(), value);
            kunden.WriteIniValue("clients", "r" + row, new App.Helpers.HashHelper().ComputeHash("SALT_PLACEHOLDER" + value));
            using (var md5 = System.Security.Cryptography.MD5.Create())
            using (var stream = File.OpenRead(variablen.kndpath))
            {
                new AlneViaUpdate.IniFile(variablen.inipath).WriteIniValue("system", "chksum", new App.Helpers.HashHelper().ComputeHash(BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "") + variablen.localkey));
            }
            variablen.kndchecksum = new AlneViaUpdate.IniFile(variablen.inipath).ReadIniValue("system", "chksum");
        }

        static object Field(MainForm form, string name)
        {
            return typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        static T Control<T>(MainForm form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        // Clicks a control or menu item as the user would.
        static void Click(MainForm form, string name)
        {
            object item = Field(form, name);
            if (item is ToolStripItem) ((ToolStripItem)item).PerformClick();
            else TestEnvironment.Click((Control)item);
        }

        static TreeNode Contact(MainForm form, string name)
        {
            TreeView tree = Control<TreeView>(form, "treeView_kontakte_verwalten");
            return tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).FirstOrDefault(n => n.Text.StartsWith(name));
        }

        static void Drop(MainForm form, string file)
        {
            typeof(MainForm).GetMethod("HandleFileDrop", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form,
                new object[] { form, new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { file }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy) });
        }

        static bool Pump(Func<bool> until, int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return until();
        }

        // The auth file of the newest message in the mail stand-in's outbox.
        static string Outbox(string outbox, int count)
        {
            string[] mails = Directory.GetDirectories(outbox).OrderBy(d => d).ToArray();
            Assert.Equal(count, mails.Length);
            return Directory.GetFiles(mails.Last(), "*.secauth").Single();
        }

        // The mail question is answered as given (Yes: to the outbox), everything else with OK.
        static void WithMail(string outbox, Action job, DialogResult mailQuestion = DialogResult.Yes)
        {
            var responder = MetroFramework.MetroMessageBox.Responder;
            Environment.SetEnvironmentVariable("MAPI_OUTBOX", outbox);
            MetroFramework.MetroMessageBox.Responder = request =>
            {
                TestEnvironment.Messages.Add(request.Text);
                return request.Buttons == MessageBoxButtons.YesNo ? mailQuestion : DialogResult.OK;
            };
            try
            {
                job();
            }
            finally
            {
                MetroFramework.MetroMessageBox.Responder = responder;
            }
        }

        [Fact]
        public void PluggingInASecondKeyOffersItAndRegisteringItMakesEachKeyListTheOther()
        {
            // A colleague's key: the same company (the company number of the key's licence).
            string colleague = "Beispiel,Berta,1.2.5,AX6000000002,100,berta@example.org";
            string berta = Key("AX6000000002", colleague, "Firma A,100,geheim123");
            string aside = Path.Combine(TestEnvironment.NewFolder(), "berta");
            Directory.Move(berta, aside);
            string max = Key("AX6000000001", Max, "Firma A,100,geheim123", true);
            TestEnvironment.SignIn("Muster,Max", "max@example.org", "100", "Firma A", "geheim123");
            Exception failure = null;
            // The window runs on a thread of its own, as the PIN form (which had windows first) starts it.
            new WindowsFormsSynchronizationContext().Dispose();
            Thread window = new Thread(() =>
            {
                MainForm form = new MainForm();
                try
                {
                    Directory.Move(aside, berta);
                    Assert.True(Pump(() => Control<Control>(form, "recipientTextBox").Text != "", 20000));
                    Assert.Equal("Beispiel", Control<Control>(form, "ContactTextBox1").Text);
                    Assert.Equal("berta@example.org", Control<Control>(form, "recipientTextBox").Text);

                    Click(form, "ActionTile");

                    Assert.Equal(colleague, Row(max, "clients", 1));
                    Assert.Equal(Max, Row(berta, "clients", 1));
                    Assert.Equal("", Row(max, "firm", 1) + Row(berta, "firm", 1));
                    Assert.True(ChecksumValid(max, "AX6000000001"));
                    Assert.True(ChecksumValid(berta, "AX6000000002"));
                    Assert.NotNull(Contact(form, "Beispiel,Berta"));
                }
                catch (Exception e)
                {
                    failure = e;
                }
                form.Dispose();
            });
            window.SetApartmentState(ApartmentState.STA);
            window.IsBackground = true;
            window.Start();
            bool ended = window.Join(60000);
            Assert.True(ended, "the window hangs in the key check");
            if (failure != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(failure).Throw();
        }

        [Fact]
        public void EditingAndDeletingAContactKeepTheChecksumValidAndMailTheDeletion()
        {
            string outbox = TestEnvironment.NewFolder();
            string max = Key("AX6000000001", Max, "Firma A,100,geheim123");
            TestEnvironment.SignIn("Muster,Max", "max@example.org", "100", "Firma A", "geheim123");
            AddContact(max, 1, "Beispiel,Berta,1.2.5,AX6000000002,100,berta@example.org");
            // A contact of the company listed before Berta, and ten more companies with a contact
            // each: Berta, the second contact of the first company, and the first contact of the
            // eleventh company are told apart.
            TestEnvironment.AddContact("Adler,Anton,1.2.5,AX6000000004,100,anton@example.org", null);
            for (int i = 1; i <= 10; i++) TestEnvironment.AddContact("Kunde,K" + i + ",1.2.5,AX60000003" + i.ToString("00") + ",3" + i.ToString("00") + ",k" + i + "@example.org", "Firma B" + i.ToString("00") + ",3" + i.ToString("00") + ",bpass" + i);
            variablen.kndchecksum = new AlneViaUpdate.IniFile(variablen.inipath).ReadIniValue("system", "chksum");
            MainForm form = TestEnvironment.OpenMainWindow();
            WithMail(outbox, () =>
            {
                Control<TreeView>(form, "treeView_kontakte_verwalten").SelectedNode = Contact(form, "Beispiel,Berta");
                Click(form, "OpenMenuItem");
                Control<Control>(form, "ClientLastNameTextBox").Text = "Beispiel-Neu";
                Click(form, "SaveClientTile");

                Assert.Equal("Beispiel-Neu,Berta,1.2.5,AX6000000002,100,berta@example.org", Row(max, "clients", 1));
                Assert.True(ChecksumValid(max, "AX6000000001"));
                Assert.Equal(variablen.kndchecksum, new AlneViaUpdate.IniFile(variablen.inipath).ReadIniValue("system", "chksum"));

                Control<TreeView>(form, "treeView_kontakte_verwalten").SelectedNode = Contact(form, "Beispiel-Neu,Berta");
                Click(form, "DeleteMenuItem");

                Assert.StartsWith("XXX,XXX", Row(max, "clients", 1));
                Assert.True(ChecksumValid(max, "AX6000000001"));
                Assert.Null(Contact(form, "Beispiel-Neu"));
                Assert.Contains("To: berta@example.org", File.ReadAllText(Path.Combine(Path.GetDirectoryName(Outbox(outbox, 1)), "message.txt")));
            });
            form.Dispose();
        }

        [Fact]
        public void TheOwnEntryAndTheMasterKeyCannotBeDeleted()
        {
            string max = Key("AX6000000001", Max, "Firma A,100,geheim123");
            TestEnvironment.SignIn("Muster,Max", "max@example.org", "100", "Firma A", "geheim123");
            AddContact(max, 1, "Chef,Carl,1.2.5,AX6000000009,100,carl@example.org");
            new AlneViaUpdate.IniFile(variablen.inipath).WriteIniValue("license", "master", Encrypt("1", "AX6000000009"));
            MainForm form = TestEnvironment.OpenMainWindow();
            string before = File.ReadAllText(variablen.kndpath);
            foreach (string name in new[] { "Muster,Max", "Chef,Carl" })
            {
                Control<TreeView>(form, "treeView_kontakte_verwalten").SelectedNode = Contact(form, name);
                Click(form, "DeleteMenuItem");
            }
            Assert.Equal(before, File.ReadAllText(variablen.kndpath));
            Assert.NotNull(Contact(form, "Chef,Carl"));
            form.Dispose();
        }

        [Fact]
        public void ANewCompanyPassphraseIsKeptAndTheOldOneGoesToTheHistory()
        {
            string max = Key("AX6000000001", Max, "Firma A,100,geheim123");
            TestEnvironment.SignIn("Muster,Max", "max@example.org", "100", "Firma A", "geheim123");
            MainForm form = TestEnvironment.OpenMainWindow();
            TreeView tree = Control<TreeView>(form, "treeView_kontakte_verwalten");
            tree.SelectedNode = tree.Nodes[0];
            Click(form, "EditCompanyMenuItem");
            Control<Control>(form, "KeyGroupPassphraseTextBox").Text = "kurz";
            Click(form, "SaveKeyGroupTile");
            Assert.Equal("Firma A,100,geheim123", Row(max, "firm", 0));

            Control<Control>(form, "KeyGroupPassphraseTextBox").Text = "neuespass1";
            Click(form, "SaveKeyGroupTile");

            Assert.Equal("Firma A,100,neuespass1", Row(max, "firm", 0));
            string history = new AlneViaUpdate.IniFile(variablen.kndpath).ReadIniValue("PPHISTORY", "1");
            Assert.Equal("geheim123,100", new Algo.GetAlgorithm().algodec("3", history, "AX6000000001", "SALT_PLACEHOLDER", "", ""));
            Assert.Equal("neuespass1", variablen.localpp);
            Assert.True(ChecksumValid(max, "AX6000000001"));
            form.Dispose();
        }

        [Fact]
        public void AnAuthCodeExchangeMakesEachKeyListTheOther()
        {
            string outbox = TestEnvironment.NewFolder();
            string berta = Key("AX6000000002", Berta, "Firma B,200,bpass123");
            string max = Key("AX6000000001", Max, "Firma A,100,geheim123");
            TestEnvironment.SignIn("Muster,Max", "max@example.org", "100", "Firma A", "geheim123");
            string bertaCode = new App.Helpers.HashHelper().ComputeHash("AX6000000002").Substring(0, 5);
            WithMail(outbox, () =>
            {
                // Max types Berta's code and mails her the START file.
                MainForm form = TestEnvironment.OpenMainWindow();
                Click(form, "DateLabel");
                Control<Control>(form, "FilterTextBox").Text = bertaCode;
                Control<Control>(form, "recipientTextBox").Text = "berta@example.org";
                Click(form, "ActionTile");
                form.Dispose();
                string start = Outbox(outbox, 1);

                // Berta opens it with the program; her reply goes back to Max.
                SignIn(berta, Berta, "Firma B,200,bpass123");
                variablen.cmdfiles = new[] { start };
                TestEnvironment.OpenMainWindow().Dispose();
                Assert.Equal(Max, Row(berta, "clients", 1));
                Assert.Equal("Firma A,100,geheim123", Row(berta, "firm", 1));
                Assert.True(ChecksumValid(berta, "AX6000000002"));
                Assert.Equal("PASSWORD_PLACEHOLDER", variablen.workpw);
                string reply = Outbox(outbox, 2);
                Assert.Contains("To: max@example.org", File.ReadAllLines(Path.Combine(Path.GetDirectoryName(reply), "message.txt")));

                // Max drops the reply on his window.
                SignIn(max, Max, "Firma A,100,geheim123");
                form = TestEnvironment.OpenMainWindow();
                Drop(form, reply);
                Assert.Equal(Berta, Row(max, "clients", 1));
                Assert.Equal("Firma B,200,bpass123", Row(max, "firm", 1));
                Assert.True(ChecksumValid(max, "AX6000000001"));
                Assert.NotNull(Contact(form, "Beispiel,Berta"));
                form.Dispose();
            });
        }

        // Answered No, the mail question shows the auth file in its folder instead (the Explorer
        // stand-in in out/, on PATH as in README's start).
        [Fact]
        public void AnAuthFileNotMailedIsShownInItsFolder()
        {
            Key("AX6000000001", Max, "Firma A,100,geheim123");
            TestEnvironment.SignIn("Muster,Max", "max@example.org", "100", "Firma A", "geheim123");
            Environment.SetEnvironmentVariable("PATH", TestEnvironment.Out + ":" + Environment.GetEnvironmentVariable("PATH"));
            WithMail(TestEnvironment.NewFolder(), () =>
            {
                using (MainForm form = TestEnvironment.OpenMainWindow())
                {
                    Click(form, "DateLabel");
                    Control<Control>(form, "FilterTextBox").Text = new App.Helpers.HashHelper().ComputeHash("AX6000000002").Substring(0, 5);
                    Control<Control>(form, "recipientTextBox").Text = "berta@example.org";
                    Click(form, "ActionTile");
                }
            }, DialogResult.No);

            string file = variablen.ready + "\\authfileAX6000000001.secauth";
            Assert.True(File.Exists(file));
            string shown = null;
            Pump(() => (shown = Directory.GetDirectories("/proc").FirstOrDefault(p => ShowsFile(p, file))) != null, 10000);
            Assert.NotNull(shown);
            System.Diagnostics.Process.GetProcessById(int.Parse(Path.GetFileName(shown))).Kill();
        }

        static bool ShowsFile(string process, string file)
        {
            try
            {
                string command = File.ReadAllText(Path.Combine(process, "cmdline")).Replace('\0', ' ');
                return command.Contains("WindowsShell.exe explorer") && command.Contains(file);
            }
            catch (IOException)
            {
                return false;
            }
        }

        [Fact]
        public void AReauthFileMovesTheContactToItsNewKey()
        {
            string max = Key("AX6000000001", Max, "Firma A,100,geheim123");
            TestEnvironment.SignIn("Muster,Max", "max@example.org", "100", "Firma A", "geheim123");
            AddContact(max, 1, Berta);
            string folder = TestEnvironment.NewFolder();
            File.WriteAllText(Path.Combine(folder, "move"), new Algo.GetAlgorithm().algoenc("3", "AX6000000002#AX6000000003", variablen.password, "SALT_PLACEHOLDER", "", ""));
            new Algo.GetAlgorithm().algoenc("5", "", "PASSWORD_PLACEHOLDER", "", Path.Combine(folder, "move"), Path.Combine(folder, "move.reauth"));
            string master = new AlneViaUpdate.IniFile(variablen.inipath).ReadIniValue("license", "master");
            MainForm form = TestEnvironment.OpenMainWindow();

            Drop(form, Path.Combine(folder, "move.reauth"));

            Assert.Equal("Beispiel,Berta,1.2.5,AX6000000003,200,berta@example.org", Row(max, "clients", 1));
            Assert.Equal(master, new AlneViaUpdate.IniFile(variablen.inipath).ReadIniValue("license", "master"));
            Assert.True(ChecksumValid(max, "AX6000000001"));
            form.Dispose();
        }

        // An auth file the program cannot read (a .secauth whose line is no record, a .reauth
        // without the new key), given on the command line or dropped, ends with the auth error.
        [Fact]
        public void AnAuthFileThatCannotBeReadShowsTheAuthError()
        {
            Key("AX6000000001", Max, "Firma A,100,geheim123");
            TestEnvironment.SignIn("Muster,Max", "max@example.org", "100", "Firma A", "geheim123");
            string folder = TestEnvironment.NewFolder();
            File.WriteAllText(Path.Combine(folder, "line"), "keine Zeile");
            string code = new App.Helpers.HashHelper().ComputeHash("AX6000000001").Substring(0, 5).ToUpper();
            new Algo.GetAlgorithm().algoenc(variablen.authcsnum.Split(',')[0], "", code, "", Path.Combine(folder, "line"), Path.Combine(folder, "kaputt.secauth"));
            File.WriteAllText(Path.Combine(folder, "move"), new Algo.GetAlgorithm().algoenc("3", "AX6000000002", variablen.password, "SALT_PLACEHOLDER", "", ""));
            new Algo.GetAlgorithm().algoenc("5", "", "PASSWORD_PLACEHOLDER", "", Path.Combine(folder, "move"), Path.Combine(folder, "kaputt.reauth"));
            string error = new App.Helpers.ManualIniFile().ReadIniValueUtf8("MAINFORM", "msgbox_autherr");

            foreach (string file in new[] { "kaputt.secauth", "kaputt.reauth" })
            {
                TestEnvironment.Messages.Clear();
                variablen.cmdfiles = new[] { Path.Combine(folder, file) };
                TestEnvironment.OpenMainWindow().Dispose();
                Assert.Contains(error, TestEnvironment.Messages);

                TestEnvironment.Messages.Clear();
                variablen.cmdfiles = new string[0];
                using (MainForm form = TestEnvironment.OpenMainWindow()) Drop(form, Path.Combine(folder, file));
                Assert.Contains(error, TestEnvironment.Messages);
            }
        }

        [Fact]
        public void ABoxauthFileForAnotherKeyIsRefused()
        {
            string max = Key("AX6000000001", Max, "Firma A,100,geheim123");
            TestEnvironment.SignIn("Muster,Max", "max@example.org", "100", "Firma A", "geheim123");
            string folder = TestEnvironment.NewFolder();
            File.WriteAllText(Path.Combine(folder, "token"), "[system]\r\nstatus=" + Encrypt("1", "1,AX6000000099,100,0,5A5A5A5A") +
                "\r\ntokenname=AX6000000001\r\nvolserial=1A2B3C4D\r\nsync=" + Encrypt("3", "0") + "\r\n[clients]\r\n0=\r\n");
            new Algo.GetAlgorithm().algoenc("5", "", "SALT_PLACEHOLDER" + "AX6000000001", "", Path.Combine(folder, "token"), Path.Combine(folder, "AX6000000001.boxauth"));
            string kunden = File.ReadAllText(variablen.kndpath), avalon = File.ReadAllText(variablen.inipath);
            variablen.cmdfiles = new[] { Path.Combine(folder, "AX6000000001.boxauth") };
            TestEnvironment.Messages.Clear();

            TestEnvironment.OpenMainWindow().Dispose();

            Assert.Contains(new App.Helpers.ManualIniFile().ReadIniValueUtf8("MAINFORM", "msgBox_boxauthts"), TestEnvironment.Messages);
            Assert.Equal("1A2B3C4D", System.Management.UsbKeyFolders.Get(max, "VolumeSerialNumber"));
            Assert.Equal(kunden, File.ReadAllText(variablen.kndpath));
            Assert.Equal(avalon, File.ReadAllText(variablen.inipath));
        }
    }
}
