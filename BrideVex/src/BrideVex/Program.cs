using System;
using System.IO;
using System.Windows.Forms;
using App.Helpers;
using BrideVex.Forms;
using USBDEVINFO;

namespace BrideVex
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            variablen.cmdfiles = args;
            variablen.repairstart = "0";
            variablen.appstart = "STICK";
            new Versions.Versioncheck().selversion(variablen.maxvs);
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            SplashForm.ShowSplashScreen();
            // Under Mono, libgdiplus measures fonts unsafely from two threads at once: let the
            // splash thread build and paint its window before the PIN form builds its own.
            System.Threading.Thread.Sleep(1000);
            Application.Run(new PIN());
        }

        /// <summary>
        /// The start mode that the server settings panel (PIN.OnSaveClick) left on line 5 of
        /// InstallPath\system.ini: "TS" when it holds the hash of this computer's name, its
        /// workgroup or domain and "TS"; "STICK" otherwise and when there is no such file.
        /// </summary>
        public static string ReadStartMode()
        {
            string file = variablen.InstallPath + "\\system.ini";
            if (variablen.InstallPath == null || !File.Exists(file)) return "STICK";
            string[] lines = File.ReadAllLines(file);
            string ts = new HashHelper().ComputeHash(variablen.loginpc + variablen.WDN + "TS");
            return lines.Length > 4 && lines[4].Trim() == ts ? "TS" : "STICK";
        }
    }
}
