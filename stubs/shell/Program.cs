// Stand-in for two Windows programs the main program starts by name: Explorer
// ("explorer.exe [/select,] <path>", after an auth file or archive was written to the ready
// folder) and the on-screen keyboard ("osk.exe", keyboard picture of the PIN, REG and unlock
// forms). Mono finds such a program only on PATH, so the build puts the scripts explorer.exe and
// osk.exe beside this program into out/, and the start puts out/ on PATH (README).
// Explorer: a window listing the folder, the named file selected. Keyboard: a window of keys;
// nothing reaches the other program's window (Mono has no way to type into it).
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace WindowsShellStandIn
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Form window = args[0] == "explorer" ? Explorer(string.Join(" ", args.Skip(1))) : Keyboard();
            Application.Run(window);
        }

        static Form Explorer(string arguments)
        {
            bool select = arguments.StartsWith("/select,", StringComparison.OrdinalIgnoreCase);
            string path = (select ? arguments.Substring(8) : arguments).Trim().Trim('"').Replace('\\', '/');
            while (path.Contains("//")) path = path.Replace("//", "/");
            string folder = select ? Path.GetDirectoryName(path) : path;
            ListBox files = new ListBox { Dock = DockStyle.Fill };
            files.Items.AddRange(Directory.GetFileSystemEntries(folder).Select(Path.GetFileName).OrderBy(name => name).ToArray());
            if (select) files.SelectedItem = Path.GetFileName(path);
            Form window = new Form { Text = folder, ClientSize = new Size(480, 300) };
            window.Controls.Add(files);
            return window;
        }

        static Form Keyboard()
        {
            Form window = new Form { Text = "On-screen keyboard (stand-in)", ClientSize = new Size(600, 150), TopMost = true };
            FlowLayoutPanel keys = new FlowLayoutPanel { Dock = DockStyle.Fill };
            foreach (char key in "1234567890QWERTZUIOPASDFGHJKLYXCVBNM") keys.Controls.Add(new Button { Text = key.ToString(), Size = new Size(40, 30) });
            window.Controls.Add(keys);
            return window;
        }
    }
}
