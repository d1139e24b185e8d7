// Stand-in for the USB keys that Windows' WMI (System.Management) would report. Part of the
// System.Management stand-in assembly; also used by the Dolinay.DriveDetector stand-in.
//
// Layout: the folder named by the environment variable USBKEY_ROOT (default /tmp/usbkeys) holds
// one sub-folder per plugged key; the sub-folder's files are the key's files. The full path of
// the sub-folder (no trailing separator) is the key's "drive" (Win32_LogicalDisk Name/DeviceID),
// so `drive + "\\avalon.ini"` works under MONO_IOMAP=all. Sub-folders whose name starts with '.'
// are ignored.
//
// Each key folder may hold an identity file ".usbkey" of key=value lines ('#' or ';' starts a
// comment line, key names are case-insensitive):
//     PNPDeviceID=USBSTOR\DISK&VEN_X&PROD_Y&REV_1.00\AX0123456789&0
//     VolumeSerialNumber=1A2B3C4D        (8 hex digits, as Win32_LogicalDisk shows it)
//     Index=1                            (disk index: \\.\PHYSICALDRIVE1, "Disk #1, Partition #0")
//     SerialNumber=4C530001230512345678  (Win32_PhysicalMedia serial of the medium)
// The code takes the key id as the second-to-last '&' part of the third '\' part of PNPDeviceID
// ("AX0123456789" above). A missing file or value gets a default derived from the folder name:
//     PNPDeviceID        USBSTOR\DISK&VEN_USBKEY&PROD_<NAME>&REV_1.00\<NAME>&0   (NAME = the
//                        folder name upper-cased, letters and digits only)
//     VolumeSerialNumber first 8 hex digits of MD5("volume:" + folder name)
//     SerialNumber       first 20 hex digits of MD5("media:" + folder name)
//     Index              the lowest number >= 1 not taken by another key, keys in name order
//
// API (public, tiny):
//     string   UsbKeyFolders.Root                     full path of the keys folder
//     string[] UsbKeyFolders.Keys()                   drives (full folder paths) of plugged keys, sorted
//     string   UsbKeyFolders.Get(drive, name)         effective identity value (with defaults) of a key;
//                                                     name = PNPDeviceID | VolumeSerialNumber | Index | SerialNumber
//     void     UsbKeyFolders.SetVolumeSerial(drive, serial)
//                                                     rewrites VolumeSerialNumber in the key's .usbkey
//                                                     (1-8 hex digits, '-' allowed, stored as 8 upper-case
//                                                     digits); other lines are kept
// `drive` may be the full folder path (with or without a trailing '\' or '/') or a folder name
// under Root. Everything is read from disk on each call, so keys made or removed by a test count
// at once.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace System.Management
{
    public static class UsbKeyFolders
    {
        public const string RootVariable = "USBKEY_ROOT";
        public const string DefaultRoot = "/tmp/usbkeys";
        public const string IdentityFileName = ".usbkey";

        static readonly string[] Names = { "PNPDeviceID", "VolumeSerialNumber", "Index", "SerialNumber" };

        public static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable(RootVariable);
                if (string.IsNullOrEmpty(root)) root = DefaultRoot;
                return Trim(Path.GetFullPath(root));
            }
        }

        public static string[] Keys()
        {
            string root = Root;
            if (!Directory.Exists(root)) return new string[0];
            return Directory.GetDirectories(root)
                .Where(d => !Path.GetFileName(d).StartsWith(".", StringComparison.Ordinal))
                .Select(Trim)
                .OrderBy(d => d, StringComparer.Ordinal)
                .ToArray();
        }

        public static string Get(string drive, string name)
        {
            string path = Resolve(drive);
            string wanted = Names.FirstOrDefault(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            if (wanted == null) throw new ArgumentException("unknown identity value: " + name, "name");
            return All().First(k => k["Drive"] == path)[wanted];
        }

        public static void SetVolumeSerial(string drive, string serial)
        {
            string path = Resolve(drive);
            string hex = (serial ?? "").Replace("-", "").Trim();
            uint value;
            if (hex.Length < 1 || hex.Length > 8 ||
                !uint.TryParse(hex, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value))
                throw new ArgumentException("a volume serial is 1 to 8 hex digits: " + serial, "serial");
            string line = "VolumeSerialNumber=" + value.ToString("X8", CultureInfo.InvariantCulture);

            string file = Path.Combine(path, IdentityFileName);
            var lines = File.Exists(file) ? File.ReadAllLines(file).ToList() : new List<string>();
            int at = lines.FindIndex(l => string.Equals(KeyOf(l), "VolumeSerialNumber", StringComparison.OrdinalIgnoreCase));
            if (at >= 0) lines[at] = line; else lines.Add(line);
            string temp = file + ".tmp";
            File.WriteAllLines(temp, lines.ToArray());
            if (File.Exists(file)) File.Delete(file);
            File.Move(temp, file);
        }

        // One dictionary per plugged key: "Drive", "Name" (folder name) and the four identity values.
        internal static List<Dictionary<string, string>> All()
        {
            var keys = new List<Dictionary<string, string>>();
            foreach (string drive in Keys())
            {
                var id = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                string file = Path.Combine(drive, IdentityFileName);
                if (File.Exists(file))
                    foreach (string l in File.ReadAllLines(file))
                    {
                        string k = KeyOf(l);
                        if (k != null) id[k] = l.Substring(l.IndexOf('=') + 1).Trim();
                    }
                string name = Path.GetFileName(drive);
                string plain = new string(name.ToUpperInvariant().Where(char.IsLetterOrDigit).ToArray());
                if (plain.Length == 0) plain = "KEY";

                var key = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                key["Drive"] = drive;
                key["Name"] = name;
                key["PNPDeviceID"] = Value(id, "PNPDeviceID") ??
                    @"USBSTOR\DISK&VEN_USBKEY&PROD_" + (plain.Length > 16 ? plain.Substring(0, 16) : plain) + @"&REV_1.00\" + plain + "&0";
                key["VolumeSerialNumber"] = Value(id, "VolumeSerialNumber") ?? Md5Hex("volume:" + name, 8);
                key["SerialNumber"] = Value(id, "SerialNumber") ?? Md5Hex("media:" + name, 20);
                uint index;
                string given = Value(id, "Index");
                key["Index"] = given != null && uint.TryParse(given, NumberStyles.None, CultureInfo.InvariantCulture, out index)
                    ? index.ToString(CultureInfo.InvariantCulture) : null;
                keys.Add(key);
            }
            var taken = new HashSet<string>(keys.Where(k => k["Index"] != null).Select(k => k["Index"]));
            uint next = 1;
            foreach (var k in keys.Where(k => k["Index"] == null))
            {
                while (taken.Contains(next.ToString(CultureInfo.InvariantCulture))) next++;
                k["Index"] = next.ToString(CultureInfo.InvariantCulture);
                taken.Add(k["Index"]);
            }
            return keys;
        }

        static string Resolve(string drive)
        {
            if (string.IsNullOrEmpty(drive)) throw new ArgumentNullException("drive");
            string path = Trim(drive);
            if (!Path.IsPathRooted(path)) path = Path.Combine(Root, path);
            path = Trim(Path.GetFullPath(path));
            if (!Directory.Exists(path) || !Keys().Contains(path))
                throw new DirectoryNotFoundException("no USB key folder " + path + " under " + Root);
            return path;
        }

        static string Trim(string path)
        {
            string t = path.TrimEnd('\\', '/');
            return t.Length == 0 ? path.Substring(0, 1) : t;
        }

        static string KeyOf(string line)
        {
            string t = line.Trim();
            int eq = t.IndexOf('=');
            if (t.Length == 0 || t[0] == '#' || t[0] == ';' || eq <= 0) return null;
            return t.Substring(0, eq).Trim();
        }

        static string Value(Dictionary<string, string> id, string name)
        {
            string v;
            return id.TryGetValue(name, out v) && v.Length > 0 ? v : null;
        }

        static string Md5Hex(string text, int digits)
        {
            using (var md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
                return string.Concat(hash.Select(b => b.ToString("X2"))).Substring(0, digits);
            }
        }
    }
}
