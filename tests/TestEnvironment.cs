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

        // The texts of the message boxes the program showed; tests answer them with OK.
        public static readonly System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();

        static string InitUsbKeys()
        {
            string folder = NewFolder();
            Environment.SetEnvironmentVariable("USBKEY_ROOT", folder);
            MetroFramework.MetroMessageBox.Responder = request => { Messages.Add(request.Text); return System.Windows.Forms.DialogResult.OK; };
            return folder;
        }

        // Plugs in a key (a folder of the device stand-in) with an empty avalon.ini and sets
        // variablen as PIN.VerifyUsbKey leaves them for it, in key ("STICK") mode.
        // A key is the only one plugged unless besideOthers is set.
        public static string PlugKey(string name, string serial, bool besideOthers = false)
        {
            if (UsbKeys != null && !besideOthers) Environment.SetEnvironmentVariable("USBKEY_ROOT", NewFolder());
            string key = Path.Combine(Environment.GetEnvironmentVariable("USBKEY_ROOT"), name);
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

        // Writes a key as registration (REG) leaves it: licence status, own contact and company
        // (signed, with the checksum), and the PIN; the key must be plugged (PlugKey) first.
        public static void RegisterKey(string pin, string client, string firm)
        {
            string[] ids = USBDEVINFO.variablen.regnum.Split(',');
            var hash = new App.Helpers.HashHelper();
            var algo = new Algo.GetAlgorithm();
            var avalon = new AlneViaUpdate.IniFile(USBDEVINFO.variablen.inipath);
            var kunden = new AlneViaUpdate.IniFile(USBDEVINFO.variablen.kndpath);
            string key = USBDEVINFO.variablen.localkey;
            avalon.WriteIniValue("license", "status", algo.algoenc(ids[0], "1," + key + ",100," + hash.ComputeHash(USBDEVINFO.variablen.keyserial) + "," + hash.ComputeHash(USBDEVINFO.variablen.volumenr), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", ""));
            avalon.WriteIniValue("system", "r4", hash.ComputeHash("PIN_SALT_PLACEHOLDER" + key + pin));
            string own = algo.algoenc(ids[2], client, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
            string company = algo.algoenc(ids[3], firm, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
            kunden.WriteIniValue("clients", "0", own);
            kunden.WriteIniValue("clients", "r0", hash.ComputeHash("SALT_PLACEHOLDER" + own));
            kunden.WriteIniValue("firm", "0", company);
            kunden.WriteIniValue("firm", "f0", hash.ComputeHash("SALT_PLACEHOLDER" + company));
            using (var md5 = System.Security.Cryptography.MD5.Create())
            using (var stream = File.OpenRead(USBDEVINFO.variablen.kndpath))
            {
                avalon.WriteIniValue("system", "chksum", hash.ComputeHash(BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToUpper() + key));
            }
        }

        // The state the PIN form's checks and a right PIN leave for the main window (a key that
        // PlugKey and RegisterKey made), with the user's folders in a new folder.
        public static void SignIn(string user, string email, string kdnr, string company, string passphrase)
        {
            USBDEVINFO.variablen.UserPath = NewFolder() + "/";
            USBDEVINFO.variablen.InstallPath = USBDEVINFO.variablen.UserPath;
            USBDEVINFO.variablen.curdir = USBDEVINFO.variablen.keypath;
            USBDEVINFO.variablen.loginname = "Everyone";
            USBDEVINFO.variablen.loginpc = Environment.MachineName;
            USBDEVINFO.variablen.licensesplit = new[] { "1", USBDEVINFO.variablen.localkey, kdnr, "", "" };
            USBDEVINFO.variablen.currentuser = user;
            USBDEVINFO.variablen.usbkdnr = kdnr;
            USBDEVINFO.variablen.usbkdnrbkp = kdnr;
            USBDEVINFO.variablen.memail = email;
            USBDEVINFO.variablen.firmname = company;
            USBDEVINFO.variablen.localpp = passphrase;
            USBDEVINFO.variablen.usballow = "1";
            USBDEVINFO.variablen.kndchecksum = new AlneViaUpdate.IniFile(USBDEVINFO.variablen.inipath).ReadIniValue("system", "chksum");
            USBDEVINFO.variablen.supporter = ",";
            USBDEVINFO.variablen.dbID = "";
            USBDEVINFO.variablen.cmdfiles = new string[0];
            USBDEVINFO.variablen.cryptpath = USBDEVINFO.variablen.UserPath + "crypt";
            USBDEVINFO.variablen.emailpath = USBDEVINFO.variablen.UserPath + "email/";
            USBDEVINFO.variablen.ready = USBDEVINFO.variablen.UserPath + "ready";
            USBDEVINFO.variablen.temp = USBDEVINFO.variablen.UserPath + "temp";
            foreach (string folder in new[] { USBDEVINFO.variablen.cryptpath, USBDEVINFO.variablen.emailpath + "icopy", USBDEVINFO.variablen.ready, USBDEVINFO.variablen.temp })
            {
                Directory.CreateDirectory(folder);
            }
        }

        // environment: "NAME=value" pairs.
        public static Process StartMono(string exe, string workingDirectory, params string[] environment)
        {
            return StartMono(exe, workingDirectory, null, environment);
        }

        // The same, with the program's error output collected in errors (unless null).
        public static Process StartMono(string exe, string workingDirectory, System.Text.StringBuilder errors, params string[] environment)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, WorkingDirectory = workingDirectory, RedirectStandardError = errors != null };
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            foreach (string pair in environment) info.EnvironmentVariables[pair.Substring(0, pair.IndexOf('='))] = pair.Substring(pair.IndexOf('=') + 1);
            Process process = Process.Start(info);
            if (errors != null)
            {
                process.ErrorDataReceived += (s, e) => { lock (errors) errors.AppendLine(e.Data); };
                process.BeginErrorReadLine();
            }
            return process;
        }

        // Adds a contact to the plugged key's kunden.ini as AUTH.writeauth leaves it after an
        // exchange: the contact's company (unless null: already listed) and its client record in
        // the next free rows, signed, with the checksum.
        public static void AddContact(string client, string firm)
        {
            string[] ids = USBDEVINFO.variablen.authcsnum.Split(',');
            var hash = new App.Helpers.HashHelper();
            var algo = new Algo.GetAlgorithm();
            var kunden = new AlneViaUpdate.IniFile(USBDEVINFO.variablen.kndpath);
            foreach (string[] entry in new[] { new[] { "firm", "f", firm, ids[3] }, new[] { "clients", "r", client, ids[5] } })
            {
                if (entry[2] == null) continue;
                int row = 0;
                while (kunden.ReadIniValue(entry[0], row.ToString()) != "") row++;
                string record = algo.algoenc(entry[3], entry[2], USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                kunden.WriteIniValue(entry[0], row.ToString(), record);
                kunden.WriteIniValue(entry[0], entry[1] + row, hash.ComputeHash("SALT_PLACEHOLDER" + record));
            }
            using (var md5 = System.Security.Cryptography.MD5.Create())
            using (var stream = File.OpenRead(USBDEVINFO.variablen.kndpath))
            {
                new AlneViaUpdate.IniFile(USBDEVINFO.variablen.inipath).WriteIniValue("system", "chksum", hash.ComputeHash(BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToUpper() + USBDEVINFO.variablen.localkey));
            }
        }

        // Opens the main window with its drive detector silenced: the detector's poll outlives the
        // window (as on Windows, where one window lives as long as the process), and the keys
        // later tests plug and unplug would reach the closed window's handlers.
        public static BrideVex.MainForm OpenMainWindow()
        {
            BrideVex.MainForm form = new BrideVex.MainForm();
            object detector = typeof(BrideVex.MainForm).GetField("UsbDriveDetector", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
            foreach (string handler in new[] { "DeviceArrived", "DeviceRemoved" })
            {
                detector.GetType().GetField(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(detector, null);
            }
            return form;
        }

        // A key plugged alone on an installed program, run from the key: what the PIN form's
        // checks (CheckInstallation, VerifyUsbKey) need to let it open.
        public static string PlugKeyAlone(string name, string serial)
        {
            Environment.SetEnvironmentVariable("USERNAME", "Everyone");
            string key = PlugKey(name, serial);
            using (Microsoft.Win32.RegistryKey icon = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(@".accxess\DefaultIcon"))
            {
                icon.SetValue("", Out + "\\alneVia.exe,0");
            }
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "alneVia"));
            USBDEVINFO.variablen.curdir = key;
            return key;
        }

        // The shown (visible) form of type T, opened by the code under test on its own thread, with
        // a control showing the text (null after 20 s).
        public static T WaitForForm<T>(string shown) where T : System.Windows.Forms.Form
        {
            for (int i = 0; i < 200; i++)
            {
                try
                {
                    foreach (System.Windows.Forms.Form form in System.Windows.Forms.Application.OpenForms)
                    {
                        if (form is T && form.IsHandleCreated && !form.IsDisposed && form.Visible && Shows(form, shown)) return (T)form;
                    }
                }
                catch (InvalidOperationException)
                {
                }
                System.Threading.Thread.Sleep(100);
            }
            return null;
        }

        static bool Shows(System.Windows.Forms.Control control, string text)
        {
            foreach (System.Windows.Forms.Control child in control.Controls) if (Shows(child, text)) return true;
            return control.Text.Contains(text);
        }

        // A click on a control, as the user's click raises it (also on a form not shown).
        public static void Click(System.Windows.Forms.Control control)
        {
            try
            {
                typeof(System.Windows.Forms.Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        // Closes a form that runs on another thread, which ends that thread's Application.Run.
        public static void CloseForm(System.Windows.Forms.Form form)
        {
            form.Invoke(new Action(form.Close));
            for (int i = 0; i < 100 && !form.IsDisposed; i++) System.Threading.Thread.Sleep(100);
        }
    }
}
