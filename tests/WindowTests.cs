using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrideVex;
using BrideVex.Forms;
using Microsoft.Win32;
using USBDEVINFO;
using Xunit;

namespace Security.Tests
{
    // The PIN form and the main window, opened behind the key checks.
    public class WindowTests
    {
        static Control Find(Form form, string name)
        {
            return form.Controls.Find(name, true).Single();
        }

        [Fact]
        public void PinFormPassesTheChecksOfAnInstalledKeyAndShowsItsTexts()
        {
            Environment.SetEnvironmentVariable("USERNAME", "Everyone");
            TestEnvironment.PlugKey("pinform", "AX5000000001");
            using (RegistryKey icon = Registry.ClassesRoot.CreateSubKey(@".accxess\DefaultIcon"))
            {
                icon.SetValue("", TestEnvironment.Out + "\\alneVia.exe,0");
            }
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "alneVia"));
            variablen.curdir = variablen.keypath;

            using (PIN pin = new PIN())
            {
                Assert.Equal("STICK", variablen.appstart);
                Assert.Equal("AX5000000001", variablen.localkey);
                Assert.Equal("Anmelden", Find(pin, "loginTile").Text);
                Assert.False(string.IsNullOrEmpty(variablen.nokeyfound));
            }
        }

        [Fact]
        public void MainWindowOpensWithItsTextsAndTheMessageTileOpensTheEditor()
        {
            TestEnvironment.PlugKey("mainform" + Guid.NewGuid().ToString("N").Substring(0, 6), "AX5000000002");
            TestEnvironment.RegisterKey("123456", "Muster,Max,1.2.5,AX5000000002,100,max@example.org", "Firma A,100,geheim123");
            TestEnvironment.SignIn("Muster,Max", "max@example.org", "100", "Firma A", "geheim123");

            using (MainForm form = TestEnvironment.OpenMainWindow())
            {
                Application.DoEvents();
                Assert.Equal("Dashboard", ((TabControl)Find(form, "mainTabControl")).TabPages[0].Text);
                Control editor = Find(form, "messageTextBox");
                Assert.False(editor.Visible);
                ((Button)Find(form, "messageTile")).PerformClick();
                Assert.True(editor.Visible);
            }
        }
    }
}
