using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using Microsoft.CSharp;

namespace Security.Tests
{
    // Paths of the built programs and the stand-ins, and small helpers to run them.
    static class TestEnvironment
    {
        public static readonly string Root = FindRoot();
        public static readonly string Out = Path.Combine(Root, "out");

        static string FindRoot()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "Directory.Build.props"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }

        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "security-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            return dir;
        }

        // A tiny program of the given file version that writes its version into MARKER_FILE when started.
        public static void CompileMarkerProgram(string path, string version)
        {
            string source = "[assembly: System.Reflection.AssemblyFileVersion(\"" + version + "\")]\n" +
                "class P { static void Main() { System.IO.File.WriteAllText(System.Environment.GetEnvironmentVariable(\"MARKER_FILE\"), \"" + version + "\"); } }";
            CompilerParameters parameters = new CompilerParameters { GenerateExecutable = true, OutputAssembly = path };
            CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, source);
            if (results.Errors.HasErrors) throw new InvalidOperationException(results.Errors[0].ToString());
        }

        // Starts the vendor web-server stand-in on a free port; returns its process and base URL.
        public static Process StartUpdateServer(string folder, out string url)
        {
            ProcessStartInfo info = new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "updateserver", "server.py") + "\" \"" + folder + "\"")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };
            Process server = Process.Start(info);
            server.ErrorDataReceived += (s, e) => { };
            server.BeginErrorReadLine();
            url = server.StandardOutput.ReadLine();
            return server;
        }

        // The USB-key stand-in's folder for this test run; each key is a sub-folder of it.
        public static readonly string UsbKeys = InitUsbKeys();

        static string InitUsbKeys()
        {
            string folder = NewFolder();
            Environment.SetEnvironmentVariable("USBKEY_ROOT", folder);
            return folder;
        }

        // Plugs in a key (a folder of the device stand-in) with an empty avalon.ini and sets
        // variablen as PIN.VerifyUsbKey leaves them for it, in key ("STICK") mode.
        public static string PlugKey(string name, string serial)
        {
            string key = Path.Combine(UsbKeys, name);
            Directory.CreateDirectory(key);
            File.WriteAllText(Path.Combine(key, ".usbkey"), "PNPDeviceID=USBSTOR\\DISK&VEN_X&PROD_Y&REV_1.00\\" + serial + "&0\nSerialNumber=MEDIA" + serial + "\nVolumeSerialNumber=1A2B3C4D\n");
            File.WriteAllText(Path.Combine(key, "avalon.ini"), "[system]\r\n");
            USBDEVINFO.variablen.appstart = "STICK";
            USBDEVINFO.variablen.keypath = key;
            USBDEVINFO.variablen.inipath = key + "\\avalon.ini";
            USBDEVINFO.variablen.kndpath = key + "\\kunden.ini";
            USBDEVINFO.variablen.localkey = serial;
            USBDEVINFO.variablen.localkeyorg = serial;
            USBDEVINFO.variablen.keyserial = "MEDIA" + serial;
            USBDEVINFO.variablen.volumenr = "1A2B3C4D";
            USBDEVINFO.variablen.keylanguage = "DEU";
            new Versions.Versioncheck().selversion(USBDEVINFO.variablen.maxvs);
            return key;
        }

        public static Process StartMono(string exe, string workingDirectory, params (string name, string value)[] environment)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, WorkingDirectory = workingDirectory };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            foreach (var (name, value) in environment) info.EnvironmentVariables[name] = value;
            return Process.Start(info);
        }
    }
}
