using System;
using System.ComponentModel;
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
    // Opening a received archive: made on key A for contact B, opened on B (and on C, which knows
    // A's company but was not addressed).
    public class DecryptTests
    {
        const string Anna = "Alpha,Anna,1.2.5,AX5000000101,100,anna@a.example";
        const string Bert = "Beta,Bert,1.2.5,AX5000000202,200,bert@b.example";
        const string Carl = "Celle,Carl,1.2.5,AX5000000303,300,carl@c.example";
        const string Zeder = "Zeder AG,100,zederpass1";
        const string Birke = "Birke GmbH,200,birkepass2";
        const string Ahorn = "Ahorn KG,300,ahornpass3";

        // Key A sends two files and a message to B, as the send tile runs encmagic after
        // ConfirmRecipients chose Bert of Birke GmbH; returns the archive.
        static string ArchiveFromAnnaForBert()
        {
            PlugAndSignIn("anna", Anna, Zeder, Bert, Birke);
            File.WriteAllText(Path.Combine(variablen.cryptpath, "bericht.txt"), "Quartalsbericht");
            File.WriteAllBytes(Path.Combine(variablen.cryptpath, "daten.bin"), Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray());
            File.WriteAllText(Path.Combine(variablen.cryptpath, "message.icrmsg"), new Algo.GetAlgorithm().algoenc("1", "Hallo Bert", variablen.password, "SALT_PLACEHOLDER", "", ""));
            variablen.encryptver.Clear();
            variablen.encryptver.AddRange(new[] { variablen.Version, "1.2.5" });
            variablen.archivname = "paket.accxess";
            variablen.sendtoarchiv = "";
            MainForm.worker = new BackgroundWorker { WorkerReportsProgress = true };
            new BrideVex.Klasssen.Encrypt().encmagic("200", "AX5000000202");
            string archive = Path.Combine(TestEnvironment.NewFolder(), "paket.accxess");
            File.Copy(Path.Combine(variablen.ready, "paket.accxess"), archive);
            return archive;
        }

        // A registered key (own client and company first) with contacts (client, company pairs).
        static void PlugAndSignIn(string name, string client, string firm, params string[] contacts)
        {
            string[] c = client.Split(',');
            TestEnvironment.PlugKey(name, c[3]);
            TestEnvironment.RegisterKey("123456", client, firm);
            for (int i = 0; i < contacts.Length; i += 2) TestEnvironment.AddContact(contacts[i], contacts[i + 1]);
            TestEnvironment.SignIn(c[0] + "," + c[1], c[5], c[4], firm.Split(',')[0], firm.Split(',')[2]);
        }

        // The archive opened from the command line; the folder dialog answered with a new folder.
        static MainForm OpenArchive(string archive)
        {
            variablen.cmdfiles = new[] { archive };
            MainForm form = TestEnvironment.OpenMainWindow();
            Assert.True(form.Controls.Find("FilePanel", true).Single().Visible);
            ((System.Windows.Forms.Timer)typeof(MainForm).GetField("PollTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).Enabled = false;
            variablen.AXdest = TestEnvironment.NewFolder();
            TestEnvironment.Messages.Clear();
            return form;
        }

        static ListBox Companies(MainForm form)
        {
            return (ListBox)form.Controls.Find("LiveListBox", true).Single();
        }

        // A click on a company of the list, then the wait until the archive is handled.
        static void PickCompany(MainForm form, string company)
        {
            ListBox companies = Companies(form);
            companies.SelectedIndex = Enumerable.Range(0, companies.Items.Count).Single(i => companies.Items[i].ToString() == company);
            typeof(MainForm).GetMethod("StartDecryptWorker", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { companies, EventArgs.Empty });
            WaitUntilHandled();
        }

        static void WaitUntilHandled()
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (Directory.GetFiles(variablen.temp).Length > 0)
            {
                Assert.True(watch.Elapsed.TotalSeconds < 60, "timed out");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void ArchiveMadeOnAForBOpensOnBWithTheSameFilesAndMessage()
        {
            string archive = ArchiveFromAnnaForBert();
            PlugAndSignIn("bert", Bert, Birke, Anna, Zeder);
            using (MainForm form = OpenArchive(archive))
            {
                PickCompany(form, "Zeder AG");
            }

            Assert.Equal(new[] { "bericht.txt", "daten.bin", "message.icrmsg" }, Directory.GetFiles(variablen.AXdest).Select(Path.GetFileName).OrderBy(n => n).ToArray());
            Assert.Equal("Quartalsbericht", File.ReadAllText(Path.Combine(variablen.AXdest, "bericht.txt")));
            Assert.Equal(Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray(), File.ReadAllBytes(Path.Combine(variablen.AXdest, "daten.bin")));
            Assert.Equal("Hallo Bert", new Algo.GetAlgorithm().algodec("1", File.ReadAllText(Path.Combine(variablen.AXdest, "message.icrmsg")), variablen.password, "SALT_PLACEHOLDER", "", ""));
            Assert.Contains(TestEnvironment.Messages, m => m.StartsWith("Das Paket wurde entschlüsselt"));
        }

        [Fact]
        public void ArchiveOpenedOnAKeyItWasNotMadeForShowsTheErrorAndWritesNothing()
        {
            string archive = ArchiveFromAnnaForBert();
            PlugAndSignIn("carl", Carl, Ahorn, Anna, Zeder);
            using (MainForm form = OpenArchive(archive))
            {
                PickCompany(form, "Zeder AG");
            }

            Assert.Empty(Directory.GetFileSystemEntries(variablen.AXdest));
            Assert.Contains(TestEnvironment.Messages, m => m.StartsWith("Das Paket konnte mit diesem Schlüssel"));
        }

        [Fact]
        public void FindAutomaticallyTriesTheCompaniesUntilTheSenders()
        {
            string archive = ArchiveFromAnnaForBert();
            PlugAndSignIn("bert", Bert, Birke, Carl, Ahorn, Anna, Zeder);
            using (MainForm form = OpenArchive(archive))
            {
                Assert.Equal(new[] { "Ahorn KG", "Birke GmbH", "Zeder AG" }, Companies(form).Items.Cast<object>().Select(i => i.ToString()).ToArray());
                // The "find automatically" tile (shown once the folder is chosen).
                typeof(MainForm).GetMethod("AutoFindRecipients_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
                WaitUntilHandled();
                Assert.Equal(2, Companies(form).SelectedIndex);
            }

            Assert.Equal(3, Directory.GetFiles(variablen.AXdest).Length);
            Assert.DoesNotContain(TestEnvironment.Messages, m => m.StartsWith("Das Paket konnte mit diesem Schlüssel"));
        }
    }
}
