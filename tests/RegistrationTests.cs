using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Helpers;
using AlneViaUpdate;
using BrideVex.Forms;
using USBDEVINFO;
using Xunit;

namespace Security.Tests
{
    // Key registration (REG) and PIN unlock (Freischaltung) against the vendor-server stand-in,
    // whose licence part refuses every registration and unlock.
    public class RegistrationTests
    {
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        // The key's files, to see that a refusal leaves them as they were.
        static string[] KeyFiles(string key)
        {
            return Directory.GetFiles(key).OrderBy(f => f).Select(f => Path.GetFileName(f) + "=" + File.ReadAllText(f)).ToArray();
        }

        // Fills the fields of REG's second step (name: text) and presses send.
        static void Send(REG reg, params string[] fields)
        {
            foreach (string field in fields)
            {
                Find<TextBox>(reg, field.Substring(0, field.IndexOf(':'))).Text = field.Substring(field.IndexOf(':') + 1);
            }
            TestEnvironment.Click(Find<Control>(reg, "metroTile_absenden"));
        }

        static REG OpenStep2(string radio)
        {
            REG reg = new REG();
            RadioButton choice = Find<RadioButton>(reg, radio);
            choice.Checked = true;
            reg.ActiveControl = choice;
            TestEnvironment.Click(Find<Control>(reg, "metroTile_weiter"));
            return reg;
        }

        [Fact]
        public void UnregisteredKeyOpensRegistrationAfterTheRightPin()
        {
            TestEnvironment.PlugKeyAlone("unreg", "AX7000000001");
            new IniFile(variablen.inipath).WriteIniValue("system", "r4", new HashHelper().ComputeHash("PIN_SALT_PLACEHOLDER" + variablen.localkey + "123456"));

            using (PIN pin = new PIN())
            {
                Find<TextBox>(pin, "pinTextBox").Text = "123456";
                TestEnvironment.Click(Find<Control>(pin, "loginTile"));
            }
            REG reg = TestEnvironment.WaitForForm<REG>("AX7000000001");

            Assert.NotNull(reg);
            Assert.Contains("AX7000000001", Find<Control>(reg, "metroLabel_Register").Text);
            TestEnvironment.CloseForm(reg);
        }

        [Fact]
        public void ClientAndMasterFormsCheckTheirFieldsAndTheRefusedSendLeavesTheKeyAsItWas()
        {
            string key = TestEnvironment.PlugKey("reg" + Guid.NewGuid().ToString("N").Substring(0, 6), "AX7000000002");
            new IniFile(variablen.inipath).WriteIniValue("system", "r4", new HashHelper().ComputeHash("PIN_SALT_PLACEHOLDER" + variablen.localkey + "123456"));
            string[] before = KeyFiles(key);
            string url;
            string httpurl = variablen.httpurl;
            using (Process server = TestEnvironment.StartUpdateServer(TestEnvironment.NewFolder(), out url))
            {
                variablen.httpurl = url;
                try
                {
                    TestEnvironment.Messages.Clear();
                    using (REG client = OpenStep2("metroRadioButton_clientkey"))
                    {
                        Send(client);
                        Send(client, "metroTextBox_Vorname:Max", "metroTextBox_Nachname:Muster", "metroTextBox_Gruppenname:Firma A", "metroTextBox_Email:max.example.org");
                        // Enter in the mail box sends, as in the other boxes.
                        Find<TextBox>(client, "metroTextBox_Email").Text = "max@example.org";
                        typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Find<TextBox>(client, "metroTextBox_Email"), new object[] { new KeyPressEventArgs('\r') });
                        Send(client, "metroTextBox_HarwareID:AX7000000009", "metroTextBox_Passphrase:kurz");
                        Send(client, "metroTextBox_Passphrase:geheim123");
                    }
                    Assert.Equal(new[] { variablen.fnameIncorrect, variablen.emailIncorrect, variablen.hidIncorrect, variablen.toShort, variablen.regerror }, TestEnvironment.Messages);

                    TestEnvironment.Messages.Clear();
                    using (REG master = OpenStep2("metroRadioButton_MasterKey"))
                    {
                        Send(master, "metroTextBox_Vorname:Erika", "metroTextBox_Nachname:  ", "metroTextBox_Gruppenname:Firma B", "metroTextBox_Email:erika@example.org");
                        Send(master, "metroTextBox_Nachname:Muster");
                        Send(master, "metroTextBoxKundennummer:K-1001", "metroTextBox_GemeinsaPassphrase:gemeinsam1", "metroTextBox_Passwort_wiederholen:gemeinsam2");
                        Send(master, "metroTextBox_Passwort_wiederholen:gemeinsam1");
                    }
                    Assert.Equal(new[] { variablen.lnameIncorrect, variablen.okkdnrIncorrect, variablen.noMatch, variablen.regerror }, TestEnvironment.Messages);
                }
                finally
                {
                    variablen.httpurl = httpurl;
                    server.Kill();
                }
            }
            Assert.Equal(before, KeyFiles(key));
        }

        [Fact]
        public void UnlockFormShowsTheHardwareIdAndTheRefusedCodeLeavesTheKeyLocked()
        {
            string key = TestEnvironment.PlugKey("unlock" + Guid.NewGuid().ToString("N").Substring(0, 6), "AX7000000003");
            TestEnvironment.RegisterKey("123456", "Muster,Max,1.2.5,AX7000000003,100,max@example.org", "Firma A,100,geheim123");
            new IniFile(variablen.inipath).WriteIniValue("system", "r4", new HashHelper().ComputeHash("LOCK_VALUE_PLACEHOLDER"));
            variablen.licensesplit = new[] { "", "", "", "", "" };
            string[] before = KeyFiles(key);
            string url;
            string httpurl = variablen.httpurl;
            var responder = MetroFramework.MetroMessageBox.Responder;
            TestEnvironment.Messages.Clear();
            // A refused code ends the program after its message: the test stops at the message.
            MetroFramework.MetroMessageBox.Responder = request =>
            {
                TestEnvironment.Messages.Add(request.Text);
                throw new OperationCanceledException();
            };
            using (Process server = TestEnvironment.StartUpdateServer(TestEnvironment.NewFolder(), out url))
            {
                variablen.httpurl = url;
                try
                {
                    using (Freischaltung unlock = new Freischaltung())
                    {
                        Assert.Equal("HardwareID: AX7000000003", Find<Control>(unlock, "metroLabel_freischaltung").Text);
                        Find<TextBox>(unlock, "textBox_freischaltung").Text = "ABCDE12345";
                        Assert.Throws<OperationCanceledException>(() => TestEnvironment.Click(Find<Control>(unlock, "metroTile_BT_OK")));
                    }
                }
                finally
                {
                    MetroFramework.MetroMessageBox.Responder = responder;
                    variablen.httpurl = httpurl;
                    server.Kill();
                }
            }

            Assert.Equal(new[] { variablen.unlockfail }, TestEnvironment.Messages);
            Assert.Equal(before, KeyFiles(key));
        }
    }
}
