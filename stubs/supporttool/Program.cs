// Stand-in for the remote-support tool (TeamViewerQS.exe, a Windows program) that the main program
// downloads from the vendor's web site and starts (Help, remote support). It opens the small window
// the user reads an ID and a password from to tell the supporter; both are made up here and nothing
// connects anywhere. The build puts it into out/; the web-server stand-in serves it from its folder.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SupportToolStandIn
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Random random = new Random();
            Form window = new Form { Text = "Remote support (stand-in)", ClientSize = new Size(320, 110), FormBorderStyle = FormBorderStyle.FixedDialog };
            window.Controls.Add(new Label
            {
                Dock = DockStyle.Fill,
                TextAlign = ContentAlignment.MiddleCenter,
                Font = new Font(FontFamily.GenericSansSerif, 11),
                Text = "ID: " + random.Next(100000000, 999999999).ToString("### ### ###") + "\nPassword: " + random.Next(1000, 9999) + "\n(no connection: stand-in)",
            });
            Application.Run(window);
        }
    }
}
