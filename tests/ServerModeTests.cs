using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Algo;
using App.Helpers;
using BrideVex;
using BrideVex.Forms;
using Microsoft.Win32;
using USBDEVINFO;
using Xunit;

namespace Security.Tests
{
    // Server mode ("TS"): the box found on 127.0.0.1, the login against the Users table, the
    // one-way recipients and their export. The box's database is MariaDB as .ci/run leaves it
    // (stubs/nas/start-db.sh): 127.0.0.1:3306, database "bloodbank" with the tables of
    // BrideVex/sql/schema.sql, user AccXess with the password the program derives from the
    // NAS stand-in's id (nas.py --password). Each test empties the tables and fills what it needs.
    public class ServerModeTests : IDisposable
    {
        readonly string usbKeysBefore = Environment.GetEnvironmentVariable("USBKEY_ROOT");

        // Later tests start in key mode again, with the key folders they had.
        public void Dispose()
        {
            variablen.appstart = "STICK";
            Environment.SetEnvironmentVariable("USBKEY_ROOT", usbKeysBefore);
        }

        const string NasId = "NASSTANDIN1";
        static readonly string NasScript = Path.Combine(TestEnvironment.Root, "stubs", "nas", "nas.py");
        static readonly Lazy<string> DbPassword = new Lazy<string>(() => Run("python3", "\"" + NasScript + "\" --password"));

        // Runs a program; its output, or "exit N" when it fails.
        static string Run(string program, string arguments)
        {
            var info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(info))
            {
                string output = p.StandardOutput.ReadToEnd().Trim();
                p.WaitForExit();
                return p.ExitCode == 0 ? output : "exit " + p.ExitCode;
            }
        }

        // Connects as PIN.VerifyUserAccess leaves the connection and runs each statement.
        static DataRowCollection Sql(params string[] statements)
        {
            variablen.server = "127.0.0.1";
            variablen.dbname = "bloodbank";
            variablen.dbpassword = DbPassword.Value;
            foreach (string statement in statements)
            {
                string status = new Database().ExecuteQuery(statement);
                Assert.True(status == "OK", status + ": " + statement);
            }
            return variablen.ds.Tables[0].Rows;
        }

        static string Record(string text)
        {
            return new GetAlgorithm().algoenc(variablen.readclientscsnum.Split(',')[0], text, variablen.password, "SALT_PLACEHOLDER", "", "");
        }

        static string PinHash(string stick, string pin)
        {
            return new HashHelper().ComputeHash("PIN_SALT_PLACEHOLDER" + stick + pin);
        }

        // The box as its administrator sets it up: the box row (its licence code does not pass),
        // the company, this Windows user with own contact record and PIN 123456, one contact, and
        // one unused one-way stick.
        static void FillBox()
        {
            new Versions.Versioncheck().selversion(variablen.maxvs);
            Sql("DELETE FROM System", "DELETE FROM Users", "DELETE FROM Clients", "DELETE FROM Rechte_Clients", "DELETE FROM Company",
                "DELETE FROM Rechte_Company", "DELETE FROM Groups", "DELETE FROM Rechte_Groups", "DELETE FROM Unused",
                "INSERT INTO System (ID, BOXID, SC, DBNAME, KDNR) VALUES (1, 'TESTBOX', 'SCTEST', 'bloodbank', '100')",
                "INSERT INTO Company (ID, FIRM) VALUES (7, '" + Record("Firma S,100,geheimS") + "')",
                "INSERT INTO Clients (ID, CLIENT) VALUES (11, '" + Record("Server,Susi,1.2.5,AXS000000001,100,susi@example.org") + "')",
                "INSERT INTO Clients (ID, CLIENT) VALUES (12, '" + Record("Kontakt,Karl,1.2.5,AXS000000002,100,karl@example.org") + "')",
                "INSERT INTO Rechte_Clients (CLIENTID, RECIPIENTID, ALLOW) VALUES ('11', '12', '1')",
                "INSERT INTO Rechte_Company (FIRMID, CLIENTID, ALLOW) VALUES ('7', '11', '1')",
                "INSERT INTO Users (LOGINNAME, DOMAIN, DOMGWNAME, SECTOKEN, CUST, CLIENTS, PIN) VALUES ('Everyone', '0', 'WORKGROUP', 'T0KEN', 'X', '11', '" + PinHash("AXS000000001", "123456") + "')",
                "INSERT INTO Unused (STICKS, FLAG) VALUES ('AXO0000001', '0')");
        }

        static Control Find(Control form, string name)
        {
            return (Control)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(form);
        }

        static object Call(object target, string method, params object[] arguments)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, arguments);
        }

        static Process StartNas()
        {
            var nas = Process.Start(new ProcessStartInfo("python3", "\"" + NasScript + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            nas.StandardOutput.ReadLine();
            return nas;
        }

        // Installs the program into a new folder (as Setup.exe does) with system.ini as the server
        // settings panel (PIN.OnSaveClick) saves it; returns the file.
        static string SaveServerSettings(string server, string id, string imqid)
        {
            string install = TestEnvironment.NewFolder();
            using (RegistryKey icon = Registry.ClassesRoot.CreateSubKey(@".accxess\DefaultIcon"))
            {
                icon.SetValue("", install + "\\alneVia.exe,0");
            }
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "alneVia"));
            string tag = new HashHelper().ComputeHash(Environment.GetEnvironmentVariable("COMPUTERNAME") + "WORKGROUP" + "TS");
            string file = Path.Combine(install, "system.ini");
            File.WriteAllLines(file, new[] { "ALNEVIA", "--", "    A", "    A", "    " + tag }.Concat(Enumerable.Repeat("    A", 10))
                .Concat(new[] { "--", "[CONFIG]", "SERVER=" + server, "ID=" + id, "IMQID=" + imqid, "--" }));
            return file;
        }

        // A PIN form behind the start checks of a server-mode user (the key check is passed by a
        // test key; the box checks by the variablen they leave).
        static PIN OpenPinForm()
        {
            Environment.SetEnvironmentVariable("USERNAME", "Everyone");
            Environment.SetEnvironmentVariable("USBKEY_ROOT", TestEnvironment.NewFolder());
            TestEnvironment.PlugKey("ts", "AX6000000001");
            using (RegistryKey icon = Registry.ClassesRoot.CreateSubKey(@".accxess\DefaultIcon"))
            {
                icon.SetValue("", TestEnvironment.NewFolder() + "\\alneVia.exe,0");
            }
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "alneVia"));
            variablen.curdir = variablen.keypath;
            PIN pin = new PIN();
            pin.Show();
            Application.DoEvents();
            variablen.appstart = "TS";
            variablen.loginname = "Everyone";
            variablen.dbKDNR = "100";
            variablen.serverIDCheck = "TESTBOX";
            variablen.UserPath = TestEnvironment.NewFolder() + "/";
            return pin;
        }

        static void EnterPin(PIN pin, string text)
        {
            Find(pin, "pinTextBox").Text = text;
            ((Button)Find(pin, "loginTile")).PerformClick();
        }

        [Fact]
        public void StartFindsTheBoxOn127001AndStopsAtTheBoxLicenceCheck()
        {
            FillBox();
            if (Environment.GetEnvironmentVariable("COMPUTERNAME") == null) Environment.SetEnvironmentVariable("COMPUTERNAME", Environment.MachineName);
            Environment.SetEnvironmentVariable("USERNAME", "Everyone");
            Environment.SetEnvironmentVariable("ALNEVIA_BROADCAST", "127.0.0.1");
            Environment.SetEnvironmentVariable("USBKEY_ROOT", TestEnvironment.NewFolder());
            string systemIni = SaveServerSettings("localhost", NasId, "TESTBOX");
            variablen.appstart = "STICK";
            variablen.dbpassword = null;
            var responder = MetroFramework.MetroMessageBox.Responder;
            MetroFramework.MetroMessageBox.Responder = request => { throw new OperationCanceledException(request.Text); };
            try
            {
                using (Process nas = StartNas())
                {
                    try
                    {
                        var stop = Assert.Throws<OperationCanceledException>(() => new PIN());
                        Assert.EndsWith("#BOX0000001", stop.Message);
                    }
                    finally
                    {
                        if (!nas.HasExited) nas.Kill();
                    }
                }
            }
            finally
            {
                MetroFramework.MetroMessageBox.Responder = responder;
            }
            Assert.Equal("TS", variablen.appstart);
            Assert.Equal(new[] { "127.0.0.1" }, variablen.serverarr);
            Assert.Equal(new[] { NasId }, variablen.serveridorgarr);
            Assert.Contains("SERVER=127.0.0.1", File.ReadAllLines(systemIni));
        }

        [Fact]
        public void TsPinIsCheckedAgainstTheUsersRowAndTheThirdWrongTryLocks()
        {
            FillBox();
            using (PIN pin = OpenPinForm())
            {
                TestEnvironment.Messages.Clear();
                EnterPin(pin, "111111");
                EnterPin(pin, "222222");
                Assert.Equal("2", Sql("SELECT ERRLOG FROM Users WHERE LOGINNAME = 'Everyone'")[0]["ERRLOG"].ToString());
                Assert.True(Find(pin, "loginTile").Enabled);
                EnterPin(pin, "333333");
                Assert.Equal("3", Sql("SELECT ERRLOG FROM Users WHERE LOGINNAME = 'Everyone'")[0]["ERRLOG"].ToString());
                Assert.False(Find(pin, "loginTile").Enabled);
                Assert.Equal(new[] { "Die PIN ist falsch. Verbleibende Versuche: 2", "Die PIN ist falsch. Verbleibende Versuche: 1" }, TestEnvironment.Messages.Take(2));
                Assert.StartsWith("Die PIN wurde zu oft falsch eingegeben.", TestEnvironment.Messages[2]);
            }
        }

        // The main window a right PIN starts on its own thread.
        static MainForm WaitForMainWindow()
        {
            for (int i = 0; i < 600; i++)
            {
                MainForm main = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
                if (main != null) return main;
                Thread.Sleep(100);
            }
            throw new TimeoutException("no main window");
        }

        // The state a right PIN leaves (PIN.TSBetrieb); the main window it opened is closed again.
        static void LogIn()
        {
            using (PIN pin = OpenPinForm())
            {
                EnterPin(pin, "123456");
            }
            MainForm main = WaitForMainWindow();
            main.Invoke((MethodInvoker)main.Close);
            while (Application.OpenForms.OfType<MainForm>().Any()) Thread.Sleep(100);
        }

        [Fact]
        public void RightTsPinOpensTheMainWindowWithTheContactsOfTheDatabase()
        {
            FillBox();
            Sql("UPDATE Users SET ERRLOG = 1");
            using (PIN pin = OpenPinForm())
            {
                EnterPin(pin, "123456");
            }
            MainForm main = WaitForMainWindow();
            string tree = null;
            main.Invoke((MethodInvoker)delegate
            {
                // Key mode lists the companies at start (MainForm()), server mode when asked.
                main.Firmenanzeige();
                TreeView contacts = (TreeView)Find(main, "treeView_kontakte_verwalten");
                tree = string.Join(";", contacts.Nodes.Cast<TreeNode>().Select(n => n.Text + ":" + string.Join("|", n.Nodes.Cast<TreeNode>().Select(c => c.Text))));
                main.Close();
            });
            Assert.Equal("0", Sql("SELECT ERRLOG FROM Users WHERE LOGINNAME = 'Everyone'")[0]["ERRLOG"].ToString());
            Assert.Equal("ONEWAYS:Kontakt,Karl;Firma S:Kontakt,Karl", tree);
            Assert.Equal("Server,Susi", variablen.currentuser);
            // The records carry their index as a seventh field, as those of a key do.
            var loader = new ClientRecordLoader();
            string[] records = loader.GetClientEntries("100").Cast<string>().Concat(loader.GetClientEntriesByClient("100").Cast<string>()).ToArray();
            Assert.NotEmpty(records);
            Assert.All(records, record => Assert.Equal(7, record.Split(',').Length));
        }

        [Fact]
        public void OneWayRecipientIsCreatedEditedAndDeletedWithAnUnusedStick()
        {
            FillBox();
            LogIn();
            var responder = MetroFramework.MetroMessageBox.Responder;
            MetroFramework.MetroMessageBox.Responder = request => DialogResult.Yes;
            try
            {
                using (MainForm main = new MainForm())
                {
                    main.Firmenanzeige();
                    ((ListBox)Find(main, "companyListBox")).SelectedIndex = 0;
                    Call(main, "listBox_dashboard_schlüsselgruppe_DoubleClick", main, EventArgs.Empty);
                    ListBox persons = (ListBox)Find(main, "listBox_dashboard_personen");
                    variablen.oweindex = persons.Items.Count - 1;
                    Call(main, "OnCompanySelectedIndexChanged", persons, EventArgs.Empty);
                    Assert.Equal("AXO0000001", variablen.onewayid);
                    Find(main, "BackupPathTextBox").Text = "Einweg";
                    Find(main, "BackupNameTextBox").Text = "Erna";
                    Find(main, "PinTextBox").Text = "pw4711";
                    Find(main, "ImportSearchTextBox").Text = "erna@example.org";
                    Call(main, "SaveClient", main, EventArgs.Empty);

                    DataRow stick = Sql("SELECT * FROM Unused")[0];
                    Assert.Equal("1|TESTBOX", stick["FLAG"] + "|" + stick["KDID"]);
                    Assert.Equal("pw4711", Sql("SELECT PIN FROM Users WHERE LOGINNAME = 'Einweg,Erna,2'")[0]["PIN"]);
                    Assert.Equal(new[] { "Einweg, Erna", "*NEW*" }, persons.Items.Cast<object>().Select(o => o.ToString()));

                    variablen.oweindex = 0;
                    Call(main, "EditClient", main, EventArgs.Empty);
                    Find(main, "PinTextBox").Text = "pw0815";
                    Call(main, "SaveClient", main, EventArgs.Empty);
                    Assert.Equal("pw0815", Sql("SELECT PIN FROM Users WHERE LOGINNAME = 'Einweg,Erna,2'")[0]["PIN"]);

                    variablen.oweindex = 0;
                    Call(main, "DeleteClient", main, EventArgs.Empty);
                    Assert.Equal(0, Sql("SELECT * FROM Users WHERE LOGINNAME = 'Einweg,Erna,2'").Count);
                    Assert.Equal(2, Sql("SELECT * FROM Clients").Count);
                    stick = Sql("SELECT * FROM Unused")[0];
                    Assert.Equal("0|", stick["FLAG"] + "|" + stick["KDID"]);
                    Assert.Equal(new[] { "*NEW*" }, persons.Items.Cast<object>().Select(o => o.ToString()));
                }
            }
            finally
            {
                MetroFramework.MetroMessageBox.Responder = responder;
            }
        }

        [Fact]
        public void OneWayExportWritesAPdfOpenedByTheRecipientsPassword()
        {
            FillBox();
            Sql("INSERT INTO Clients (ID, CLIENT) VALUES (13, '" + Record("Einweg,Erna,1.2.5,AXO0000001,100,erna@example.org") + "')",
                "INSERT INTO Users (LOGINNAME, DOMAIN, CUST, CLIENTS, PIN) VALUES ('Einweg,Erna,2', '9', 'X', '13', 'pw4711')",
                "INSERT INTO Rechte_Clients (CLIENTID, RECIPIENTID, ALLOW) VALUES ('11', '13', '1')");
            LogIn();
            using (MainForm main = new MainForm())
            {
                main.Firmenanzeige();
                ((ListBox)Find(main, "companyListBox")).SelectedIndex = 0;
                Call(main, "listBox_dashboard_schlüsselgruppe_DoubleClick", main, EventArgs.Empty);
                ((ListBox)Find(main, "listBox_dashboard_personen")).SetSelected(0, true);
                File.WriteAllText(Path.Combine(variablen.cryptpath, "brief.txt"), "Hallo Erna");
                variablen.archivname = "";

                Call(main, "ExportPdf", main, EventArgs.Empty);
                for (int i = 0; i < 600 && Find(main, "LivePanel").Visible; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(50);
                }
            }
            string pdf = Directory.GetFiles(variablen.ready).Single();
            Assert.EndsWith("(ERNA EINWEG).pdf", pdf);
            Assert.Equal("", Run("qpdf", "--requires-password \"" + pdf + "\""));
            Assert.Equal("1", Run("qpdf", "--password=pw4711 --show-npages \"" + pdf + "\""));
        }

        [Fact]
        public void ServerPinChangeChecksAndWritesTheUsersRow()
        {
            FillBox();
            LogIn();
            Sql("UPDATE Users SET ERRLOG = NULL WHERE LOGINNAME = 'Everyone'");
            var change = new Pinchanger.ChangePin();

            Assert.Equal("5", change.PIN("999999", "654321", "654321"));
            Assert.Equal("1", Sql("SELECT ERRLOG FROM Users WHERE LOGINNAME = 'Everyone'")[0]["ERRLOG"].ToString());
            Assert.Equal("3", change.PIN("123456", "654321", "654321"));
            DataRow user = Sql("SELECT PIN, ERRLOG FROM Users WHERE LOGINNAME = 'Everyone'")[0];
            Assert.Equal(PinHash("AXS000000001", "654321") + "|0", user["PIN"] + "|" + user["ERRLOG"]);
        }
    }
}
