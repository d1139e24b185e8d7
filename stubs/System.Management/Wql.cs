// Stand-in for the WMI service behind System.Management: parses WQL and object paths and answers
// them for namespace root\cimv2 from this machine and from the USB-key folders (UsbKeyFolders.cs:
// USBKEY_ROOT, default /tmp/usbkeys, one sub-folder per plugged key, identity file ".usbkey").
//
// Classes: Win32_DiskDrive, Win32_DiskPartition, Win32_LogicalDisk, Win32_PhysicalMedia (one chain
// per key: \\.\PHYSICALDRIVE<Index> -> "Disk #<Index>, Partition #0" -> the key folder's path),
// Win32_Process (from /proc; a Mono-hosted program is named after its .exe), Win32_ComputerSystem
// (this machine, workgroup "WORKGROUP"), Win32_Processor (ProcessorId built like CPUID's from
// /proc/cpuinfo, else from /etc/machine-id). Fixed disks of this machine are not listed.
// Queries: SELECT <props|*> FROM <class> (every property is returned) [WHERE a = 'x' AND b <> 2 OR c LIKE 'y%' …];
// ASSOCIATORS OF {Class.Key='value'} [WHERE AssocClass = X ResultClass = Y];
// object paths Class.Key='value'. String comparisons ignore case, and runs of backslashes count
// as one, so both raw and WQL-escaped device ids match.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    internal static class Wql
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // ---- queries ------------------------------------------------------------------------

        internal static List<ManagementBaseObject> Query(string scope, string query)
        {
            CheckScope(scope);
            var t = new Tokens(query ?? "");
            if (t.Take("SELECT"))
            {
                do { if (t.Peek == null) throw Invalid(query); t.Next(); } while (t.Take(","));
                if (!t.Take("FROM")) throw Invalid(query);
                string cls = t.Next();
                List<ManagementObject> all = Instances(cls);
                var match = t.Take("WHERE") ? Where(t, query) : (o => true);
                if (t.Peek != null) throw Invalid(query);
                return all.Where(match).Cast<ManagementBaseObject>().ToList();
            }
            if (t.Take("ASSOCIATORS"))
            {
                if (!t.Take("OF") || t.Peek == null || !t.Peek.StartsWith("{")) throw Invalid(query);
                string path = t.Next();
                path = path.Substring(1, path.Length - 2).Trim();
                string assoc = null, result = null;
                if (t.Take("WHERE"))
                    while (t.Peek != null)
                    {
                        string word = t.Next();
                        if (word.Equals("ClassDefsOnly", StringComparison.OrdinalIgnoreCase)) continue;
                        if (!t.Take("=") || t.Peek == null) throw Invalid(query);
                        string value = t.Next();
                        if (word.Equals("AssocClass", StringComparison.OrdinalIgnoreCase)) assoc = value;
                        else if (word.Equals("ResultClass", StringComparison.OrdinalIgnoreCase)) result = value;
                    }
                return Associators(path, assoc, result).Cast<ManagementBaseObject>().ToList();
            }
            throw Invalid(query);
        }

        internal static ManagementObject ByPath(string path)
        {
            string cls;
            var keys = ParsePath(path, out cls);
            var found = Instances(cls).FirstOrDefault(o => keys.All(k => Same(o, k.Key, k.Value)));
            if (found == null) throw new ManagementException("Not found");
            return found;
        }

        internal static object Invoke(ManagementObject o, string method, object[] args)
        {
            if (o.className == "Win32_Process" && method.Equals("GetOwner", StringComparison.OrdinalIgnoreCase))
            {
                string user = OwnerOf((uint)o.properties["ProcessId"]);
                if (user == null) return 2u;   // access denied / gone, as WMI answers
                if (args != null && args.Length > 0) args[0] = user;
                if (args != null && args.Length > 1) args[1] = Environment.MachineName;
                return 0u;
            }
            throw new ManagementException("Invalid method");
        }

        static void CheckScope(string scope)
        {
            string s = (scope ?? @"root\cimv2").Replace('/', '\\');
            if (s.StartsWith(@"\\")) s = s.Substring(s.IndexOf('\\', 2) + 1);
            if (!s.Equals(@"root\cimv2", StringComparison.OrdinalIgnoreCase))
                throw new ManagementException("Invalid namespace");
        }

        static ManagementException Invalid(string query) { return new ManagementException("Invalid query: " + query); }

        // WHERE: terms joined by AND bind tighter than OR (no parentheses); each term is
        // "[NOT] prop op value" (op = <> != < > <= >=), "prop IS [NOT] NULL" or "prop [NOT] LIKE 'pattern'".
        static Func<ManagementObject, bool> Where(Tokens t, string query)
        {
            var any = new List<List<Func<ManagementObject, bool>>> { new List<Func<ManagementObject, bool>>() };
            do
            {
                do
                {
                    bool not = t.Take("NOT");
                    string prop = t.Next(), op = t.Next();
                    if (prop == null || op == null) throw Invalid(query);
                    if (op.Equals("NOT", StringComparison.OrdinalIgnoreCase)) { not = !not; op = t.Next(); }
                    if (op == null) throw Invalid(query);
                    if (op.Equals("IS", StringComparison.OrdinalIgnoreCase))
                    {
                        bool isNot = t.Take("NOT");
                        if (!t.Take("NULL")) throw Invalid(query);
                        any.Last().Add(o => (Prop(o, prop) == null) != (isNot != not));
                        continue;
                    }
                    string raw = t.Next();
                    if (raw == null) throw Invalid(query);
                    string value = Literal(raw);
                    string oper = op.ToUpperInvariant();
                    Func<ManagementObject, bool> test;
                    switch (oper)
                    {
                        case "=": test = o => Equal(Prop(o, prop), value); break;
                        case "<>": case "!=": test = o => Prop(o, prop) != null && !Equal(Prop(o, prop), value); break;
                        case "<": case ">": case "<=": case ">=": test = o => Order(Prop(o, prop), value, oper); break;
                        case "LIKE": test = o => Like(Prop(o, prop), value); break;
                        default: throw Invalid(query);
                    }
                    any.Last().Add(not ? (o => !test(o)) : test);
                } while (t.Take("AND"));
                if (!t.Take("OR")) break;
                any.Add(new List<Func<ManagementObject, bool>>());
            } while (true);
            return o => any.Any(all => all.All(f => f(o)));
        }

        static object Prop(ManagementObject o, string name)
        {
            object v;
            if (!o.properties.TryGetValue(name, out v)) throw new ManagementException("Invalid query: no property " + name);
            return v;
        }

        static string Literal(string token)
        {
            if (token.Length < 2 || (token[0] != '\'' && token[0] != '"')) return token;
            var sb = new StringBuilder();
            for (int i = 1; i < token.Length - 1; i++)
            {
                if (token[i] == '\\' && i + 1 < token.Length - 1 && (token[i + 1] == '\\' || token[i + 1] == '\'' || token[i + 1] == '"')) i++;
                sb.Append(token[i]);
            }
            return sb.ToString();
        }

        static string Text(object v)
        {
            if (v is bool) return (bool)v ? "TRUE" : "FALSE";
            return Convert.ToString(v, Inv);
        }

        static string Norm(string s)
        {
            var sb = new StringBuilder(s.Length);
            foreach (char c in s) if (c != '\\' || sb.Length == 0 || sb[sb.Length - 1] != '\\') sb.Append(c);
            return sb.ToString();
        }

        static bool Equal(object v, string value)
        {
            return v != null && string.Equals(Norm(Text(v)), Norm(value), StringComparison.OrdinalIgnoreCase);
        }

        static bool Same(ManagementObject o, string prop, string value)
        {
            object v;
            return o.properties.TryGetValue(prop, out v) && Equal(v, value);
        }

        static bool Order(object v, string value, string op)
        {
            if (v == null) return false;
            double a, b;
            int c = double.TryParse(Text(v), NumberStyles.Float, Inv, out a) && double.TryParse(value, NumberStyles.Float, Inv, out b)
                ? a.CompareTo(b) : string.Compare(Norm(Text(v)), Norm(value), StringComparison.OrdinalIgnoreCase);
            return op == "<" ? c < 0 : op == ">" ? c > 0 : op == "<=" ? c <= 0 : c >= 0;
        }

        static bool Like(object v, string pattern)
        {
            if (v == null) return false;
            string re = "^" + string.Concat(pattern.Select(c => c == '%' ? ".*" : c == '_' ? "." : Regex.Escape(c.ToString()))) + "$";
            return Regex.IsMatch(Text(v), re, RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }

        // "[\\.\root\cimv2:]Class.Key='v'[,Key2=3]" -> class and key/value pairs.
        static List<KeyValuePair<string, string>> ParsePath(string path, out string cls)
        {
            string p = (path ?? "").Trim();
            int quote = p.IndexOfAny(new[] { '\'', '"' });
            int colon = p.LastIndexOf(':', quote < 0 ? p.Length - 1 : quote);
            if (colon >= 0) p = p.Substring(colon + 1);
            int dot = p.IndexOfAny(new[] { '.', '=' });
            cls = (dot < 0 ? p : p.Substring(0, dot)).Trim();
            var keys = new List<KeyValuePair<string, string>>();
            if (dot < 0 || p[dot] == '=') return keys;   // Class or Class=@ : first instance
            var t = new Tokens(p.Substring(dot + 1));
            do
            {
                string key = t.Next();
                if (key == null || !t.Take("=") || t.Peek == null) throw new ManagementException("Invalid object path");
                string raw = t.Next();
                keys.Add(new KeyValuePair<string, string>(key, raw.Length > 1 && (raw[0] == '\'' || raw[0] == '"') ? raw.Substring(1, raw.Length - 2) : raw));
            } while (t.Take(","));
            return keys;
        }

        // ---- instances ----------------------------------------------------------------------

        static List<ManagementObject> Instances(string cls)
        {
            switch ((cls ?? "").ToLowerInvariant())
            {
                case "win32_diskdrive": return Chains().Select(c => c[0]).ToList();
                case "win32_diskpartition": return Chains().Select(c => c[1]).ToList();
                case "win32_logicaldisk": return Chains().Select(c => c[2]).ToList();
                case "win32_physicalmedia": return Chains().Select(c => c[3]).ToList();
                case "win32_process": return Processes();
                case "win32_computersystem": return new List<ManagementObject> { ComputerSystem() };
                case "win32_processor": return new List<ManagementObject> { Processor() };
                default: throw new ManagementException("Invalid class");
            }
        }

        static ManagementObject Make(string cls, params object[] nameValue)
        {
            var d = new Dictionary<string, object>();
            for (int i = 0; i < nameValue.Length; i += 2) d[(string)nameValue[i]] = nameValue[i + 1];
            return new ManagementObject(cls, d);
        }

        // Per key: [0] Win32_DiskDrive, [1] Win32_DiskPartition, [2] Win32_LogicalDisk, [3] Win32_PhysicalMedia.
        static List<ManagementObject[]> Chains()
        {
            var chains = new List<ManagementObject[]>();
            foreach (var k in UsbKeyFolders.All())
            {
                uint index = uint.Parse(k["Index"], Inv);
                string disk = @"\\.\PHYSICALDRIVE" + index.ToString(Inv);
                string part = "Disk #" + index.ToString(Inv) + ", Partition #0";
                string pnp = k["PNPDeviceID"];
                string[] ids = pnp.Split('\\');
                string[] parts = ids.Length > 1 ? ids[1].Split('&') : new string[0];
                string model = string.Join(" ", parts.Where(s => s.StartsWith("VEN_") || s.StartsWith("PROD_"))
                                   .Select(s => s.Substring(s.IndexOf('_') + 1).Replace('_', ' ').Trim())
                                   .Where(s => s.Length > 0)) + " USB Device";
                chains.Add(new[]
                {
                    Make("Win32_DiskDrive", "DeviceID", disk, "Name", disk, "PNPDeviceID", pnp, "Index", index,
                         "InterfaceType", "USB", "MediaType", "Removable Media", "Model", model.Trim(), "Caption", model.Trim(),
                         "SerialNumber", k["SerialNumber"], "Partitions", 1u, "Status", "OK"),
                    Make("Win32_DiskPartition", "DeviceID", part, "Name", part, "Caption", part, "DiskIndex", index,
                         "Index", 0u, "Bootable", false, "PrimaryPartition", true, "Type", "Installable File System"),
                    Make("Win32_LogicalDisk", "DeviceID", k["Drive"], "Name", k["Drive"], "Caption", k["Drive"],
                         "VolumeSerialNumber", k["VolumeSerialNumber"], "VolumeName", k["Name"], "DriveType", 2u,
                         "FileSystem", "FAT32", "Description", "Removable Disk"),
                    Make("Win32_PhysicalMedia", "Tag", disk, "SerialNumber", k["SerialNumber"], "Caption", "Physical Media",
                         "Name", "Physical Media", "Removable", true),
                });
            }
            return chains;
        }

        // Associations between the objects of one key: class, antecedent slot, dependent slot.
        static readonly string[] AssocNames = { "Win32_DiskDriveToDiskPartition", "Win32_LogicalDiskToPartition", "Win32_DiskDrivePhysicalMedia" };
        static readonly int[,] AssocSlots = { { 0, 1 }, { 1, 2 }, { 3, 0 } };

        static List<ManagementObject> Associators(string path, string assoc, string resultClass)
        {
            string cls;
            var keys = ParsePath(path, out cls);
            ByPath(path);   // unknown class -> "Invalid class", no such object -> "Not found"
            var result = new List<ManagementObject>();
            foreach (var chain in Chains())
                for (int slot = 0; slot < chain.Length; slot++)
                {
                    var o = chain[slot];
                    if (!o.className.Equals(cls, StringComparison.OrdinalIgnoreCase) || !keys.All(k => Same(o, k.Key, k.Value))) continue;
                    for (int a = 0; a < AssocNames.Length; a++)
                    {
                        if (assoc != null && !AssocNames[a].Equals(assoc, StringComparison.OrdinalIgnoreCase)) continue;
                        int other = AssocSlots[a, 0] == slot ? AssocSlots[a, 1] : AssocSlots[a, 1] == slot ? AssocSlots[a, 0] : -1;
                        if (other < 0) continue;
                        if (resultClass != null && !chain[other].className.Equals(resultClass, StringComparison.OrdinalIgnoreCase)) continue;
                        result.Add(chain[other]);
                    }
                }
            return result;
        }

        // ---- this machine -------------------------------------------------------------------

        static List<ManagementObject> Processes()
        {
            var list = new List<ManagementObject>();
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                uint pid;
                if (!uint.TryParse(Path.GetFileName(dir), NumberStyles.None, Inv, out pid)) continue;
                try
                {
                    string[] argv = File.ReadAllText(dir + "/cmdline").Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
                    string image = argv.Length > 0 ? argv[0] : File.ReadAllText(dir + "/comm").Trim();
                    string baseName = BaseName(image);
                    if (argv.Length > 1 && (baseName.StartsWith("mono") || baseName == "cli"))
                    {
                        // mono [--options] program.exe args: the program is the process WMI would list.
                        string exe = argv.Skip(1).FirstOrDefault(a => !a.StartsWith("-"));
                        if (exe != null) { image = exe; baseName = BaseName(exe); }
                    }
                    // ExecutablePath: the hosted .exe resolved against the process's working folder, else
                    // the binary itself; null when this user may not look (as WMI gives for others' processes).
                    string full = null;
                    if (argv.Length > 0 && image != argv[0])
                    {
                        full = image.Replace('\\', '/');
                        if (!full.StartsWith("/")) full = ReadLink(dir + "/cwd") is string cwd ? Path.GetFullPath(Path.Combine(cwd, full)) : null;
                    }
                    else if (argv.Length > 0) full = ReadLink(dir + "/exe");
                    list.Add(Make("Win32_Process", "Name", baseName, "Caption", baseName, "Description", baseName,
                                  "ProcessId", pid, "Handle", pid.ToString(Inv), "ExecutablePath", full,
                                  "CommandLine", argv.Length > 0 ? string.Join(" ", argv.Select(a => a.Contains(" ") ? "\"" + a + "\"" : a)) : null));
                }
                catch (IOException) { }          // the process ended meanwhile
                catch (UnauthorizedAccessException) { }
            }
            return list;
        }

        static string BaseName(string path)
        {
            string s = path.TrimEnd('/', '\\');
            return s.Substring(s.LastIndexOfAny(new[] { '/', '\\' }) + 1);
        }

        static string ReadLink(string link)
        {
            try
            {
                var buf = new byte[4096];
                long n = (long)readlink(link, buf, (IntPtr)buf.Length);
                return n > 0 ? Encoding.UTF8.GetString(buf, 0, (int)n) : null;
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException) { return null; }
        }

        [DllImport("libc", SetLastError = true)]
        static extern IntPtr readlink(string path, byte[] buf, IntPtr size);

        // Owner of a process: real uid from /proc/<pid>/status, named through /etc/passwd.
        static string OwnerOf(uint pid)
        {
            try
            {
                string uidLine = File.ReadAllLines("/proc/" + pid.ToString(Inv) + "/status").FirstOrDefault(l => l.StartsWith("Uid:"));
                if (uidLine == null) return null;
                string uid = uidLine.Substring(4).Trim().Split('\t', ' ')[0];
                foreach (string l in File.Exists("/etc/passwd") ? File.ReadAllLines("/etc/passwd") : new string[0])
                {
                    string[] f = l.Split(':');
                    if (f.Length > 2 && f[2] == uid) return f[0];
                }
                return uid;
            }
            catch (IOException) { return null; }
        }

        static ManagementObject ComputerSystem()
        {
            string user = Environment.UserName;
            return Make("Win32_ComputerSystem", "Name", Environment.MachineName, "Caption", Environment.MachineName,
                        "Workgroup", "WORKGROUP", "Domain", "WORKGROUP", "PartOfDomain", false,
                        "UserName", Environment.MachineName + "\\" + user, "NumberOfProcessors", 1u,
                        "NumberOfLogicalProcessors", (uint)Environment.ProcessorCount);
        }

        // ProcessorId as WMI builds it on x86: CPUID(1) EDX feature bits then EAX signature, 16 hex
        // digits, here rebuilt from /proc/cpuinfo. Elsewhere: 16 hex digits of MD5 of the machine id.
        static readonly string[] EdxFlags =
        {
            "fpu", "vme", "de", "pse", "tsc", "msr", "pae", "mce", "cx8", "apic", null, "sep", "mtrr", "pge", "mca", "cmov",
            "pat", "pse36", "pn", "clflush", null, "dts", "acpi", "mmx", "fxsr", "sse", "sse2", "ss", "ht", "tm", "ia64", "pbe",
        };

        static ManagementObject Processor()
        {
            var info = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                foreach (string l in File.ReadAllLines("/proc/cpuinfo"))
                {
                    if (l.Trim().Length == 0) break;   // first processor only
                    int c = l.IndexOf(':');
                    if (c > 0) info[l.Substring(0, c).Trim()] = l.Substring(c + 1).Trim();
                }
            }
            catch (IOException) { }
            string id;
            uint family, model, stepping;
            string flags;
            if (info.TryGetValue("flags", out flags) && uint.TryParse(Get(info, "cpu family"), NumberStyles.None, Inv, out family)
                && uint.TryParse(Get(info, "model"), NumberStyles.None, Inv, out model) && uint.TryParse(Get(info, "stepping"), NumberStyles.None, Inv, out stepping))
            {
                var set = new HashSet<string>(flags.Split(' '));
                uint edx = 0;
                for (int bit = 0; bit < 32; bit++) if (EdxFlags[bit] != null && set.Contains(EdxFlags[bit])) edx |= 1u << bit;
                uint eax = (stepping & 0xF) | (model & 0xF) << 4 | (Math.Min(family, 15u) & 0xF) << 8
                           | (model >> 4 & 0xF) << 16 | (family > 15 ? (family - 15) & 0xFF : 0) << 20;
                id = edx.ToString("X8", Inv) + eax.ToString("X8", Inv);
            }
            else
            {
                string machine = new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" }.Where(File.Exists)
                                     .Select(f => File.ReadAllText(f).Trim()).FirstOrDefault(s => s.Length > 0) ?? Environment.MachineName;
                using (var md5 = MD5.Create())
                    id = string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(machine)).Take(8).Select(b => b.ToString("X2")));
            }
            string name = Get(info, "model name") ?? Get(info, "Hardware") ?? "Processor";
            return Make("Win32_Processor", "DeviceID", "CPU0", "ProcessorId", id, "Name", name, "Caption", name,
                        "Manufacturer", Get(info, "vendor_id") ?? "", "NumberOfLogicalProcessors", (uint)Environment.ProcessorCount);
        }

        static string Get(Dictionary<string, string> d, string key)
        {
            string v;
            return d.TryGetValue(key, out v) ? v : null;
        }

        // ---- tokens -------------------------------------------------------------------------

        // Words (letters, digits, _ . $ # -), quoted strings (kept with their quotes), {…} blocks
        // (kept whole), operators = <> != < > <= >=, and , * ( ).
        sealed class Tokens
        {
            readonly List<string> list = new List<string>();
            int at;

            public Tokens(string s)
            {
                int i = 0;
                while (i < s.Length)
                {
                    char c = s[i];
                    if (char.IsWhiteSpace(c)) { i++; continue; }
                    int start = i;
                    if (c == '\'' || c == '"')
                    {
                        i++;
                        while (i < s.Length && s[i] != c) i += s[i] == '\\' && i + 1 < s.Length && (s[i + 1] == c || s[i + 1] == '\\') ? 2 : 1;
                        i = Math.Min(i + 1, s.Length);
                    }
                    else if (c == '{')
                    {
                        char q = '\0';
                        while (i < s.Length && (s[i] != '}' || q != '\0'))
                        {
                            if (q == '\0' && (s[i] == '\'' || s[i] == '"')) q = s[i];
                            else if (s[i] == q) q = '\0';
                            i++;
                        }
                        i = Math.Min(i + 1, s.Length);
                    }
                    else if ("<>!".IndexOf(c) >= 0) i += i + 1 < s.Length && (s[i + 1] == '=' || (c == '<' && s[i + 1] == '>')) ? 2 : 1;
                    else if ("=,*()".IndexOf(c) >= 0) i++;
                    else while (i < s.Length && (char.IsLetterOrDigit(s[i]) || "_.$#-:\\@".IndexOf(s[i]) >= 0)) i++;
                    if (i == start) i++;
                    list.Add(s.Substring(start, i - start));
                }
            }

            public string Peek { get { return at < list.Count ? list[at] : null; } }
            public string Next() { return at < list.Count ? list[at++] : null; }
            public bool Take(string word)
            {
                if (Peek == null || !Peek.Equals(word, StringComparison.OrdinalIgnoreCase)) return false;
                at++;
                return true;
            }
        }
    }
}
