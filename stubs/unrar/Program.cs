// Stand-in for the console unrar.exe that the updater and the main program write and start.
// Understands "x -y ARCHIVE * DEST": extracts every file of the archive into DEST, overwriting.
// The archives it reads are ZIP files, the format the update-server stand-in (stubs/updateserver) serves.
using System;
using System.IO;
using System.IO.Compression;

namespace UnrarStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 4 || args[0] != "x")
            {
                Console.Error.WriteLine("usage: unrar x -y ARCHIVE * DEST");
                return 1;
            }
            string archive = args[2];
            string dest = args[args.Length - 1];
            using (ZipArchive zip = ZipFile.OpenRead(archive))
            {
                foreach (ZipArchiveEntry entry in zip.Entries)
                {
                    string target = Path.Combine(dest, entry.FullName.Replace('\\', '/'));
                    if (entry.FullName.EndsWith("/"))
                    {
                        Directory.CreateDirectory(target);
                        continue;
                    }
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                    Console.WriteLine("Extracting  " + entry.FullName + "  OK");
                }
            }
            Console.WriteLine("All OK");
            return 0;
        }
    }
}
