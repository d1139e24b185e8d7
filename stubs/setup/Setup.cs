// Stand-in for the program's Windows installer (Setup.exe), which the main program offers to start
// when it finds itself not installed. It does what the program later reads of an installation:
// the file type .accxess registered with alneVia.exe of the folder Setup.exe lies in as its icon
// (HKCR\.accxess\DefaultIcon), which gives the program its installation folder, and the user's
// program folder %USERPROFILE%\alneVia (here made without Windows access rules, which Mono lacks).
using System;
using System.IO;
using Microsoft.Win32;

namespace SetupStandIn
{
    public static class Program
    {
        public static int Main()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@".accxess\DefaultIcon"))
            {
                key.SetValue("", folder + "\\alneVia.exe,0");
            }
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "alneVia"));
            Console.WriteLine("installed: " + Path.Combine(folder, "alneVia.exe"));
            return 0;
        }
    }
}
