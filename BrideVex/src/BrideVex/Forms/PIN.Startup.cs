/*
 * Startup and login handling for the PIN form. CheckInstallation reads the install path from the
 * registry and creates a hidden, access-restricted folder in the user profile. VerifyUsbKey
 * accepts exactly one USB drive, derives a key value from its device ID, checks it and restarts
 * the program from that drive when needed. The Enter key in any input box runs ProcessEnterAction,
 * which branches on variablen.appstart ("STICK" or "TS"). Other forms run on their own STA
 * threads. All shared state lives in the static variablen fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data.Odbc;
using System.Management;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Data;
using System.Net.Sockets;
using System.DirectoryServices;
using System.DirectoryServices.ActiveDirectory;
using USBDEVINFO;
using Microsoft.Win32;
using Spire.Pdf;
using System.Security.Cryptography.X509Certificates;
using System.DirectoryServices.AccountManagement;
using MetroFramework;
using App.Helpers;

using System.Runtime.InteropServices.ComTypes;
using AlneViaUpdate;


namespace BrideVex.Forms
{
    public partial class PIN : MetroFramework.Forms.MetroForm
    {

        /// <summary>
        /// The update steps sit inside the OK branch: write the helper executables and the update
        /// archive into a new temp folder, record version info on the key in STICK mode, then hand
        /// control to the updater and end this process.
        /// </summary>
        public void TSUpdate()
        {

            try
            {
                // Any exception from closing the splash is swallowed, so the method carries on
                // either way.
                SplashForm.CloseForm();
            }
            catch { }

            Database formdinge = new Database();

            language();

            string keyversion = variablen.Workversion;

            DialogResult dialogResult = DialogResult.No;

            if (dialogResult == DialogResult.OK)
            {
                AlneViaUpdate.RandomStringFactory UPNE = new AlneViaUpdate.RandomStringFactory();
                var upn = UPNE.CreateRandomString(10);

                // A random 10-character folder name under the temp path gives each update run its
                // own directory, and unrar.exe, startme.exe and update.exe all go into it.
                variablen.updatetemppath = Path.GetTempPath() + upn;

                Directory.CreateDirectory(variablen.updatetemppath);

                string unraren = variablen.updatetemppath + "\\unrar.exe";
                File.WriteAllBytes(unraren, BrideVex.Properties.Resources.UnRAR);

                string upden = variablen.updatetemppath + "\\startme.exe";
                File.WriteAllBytes(upden, BrideVex.Properties.Resources.upd);

                // Only the status string comes back from ExecuteQuery, and on "OK" the rows are
                // read from the shared dataset variablen.ds.
                string chk = formdinge.ExecuteQuery("Select File from Updatefile");

                if (chk == "OK")
                {
                    // Each row overwrites update.exe, so if several rows come back only the last
                    // row's bytes remain.
                    foreach (DataRow row in variablen.ds.Tables[0].Rows)
                    {
                        Byte[] updearchiv = (Byte[])(row["file"]);
                        File.WriteAllBytes(variablen.updatetemppath + "\\update.exe", updearchiv);
                    }
                }

                string strXmlPath = variablen.updatetemppath + "\\1";
                Directory.CreateDirectory(strXmlPath);

                if (variablen.appstart == "STICK")
                {
                    Algo.GetAlgorithm avalongo = new Algo.GetAlgorithm();
                    var pinarr = variablen.pinnum.Split(',');
                    IniFile avalonini = new IniFile(variablen.toregpath + "\\avalon.ini");
                    // The first comma-separated part of the PIN, the update version and date, and
                    // the hardware id are encoded together and stored as VInfo in the license
                    // section of avalon.ini.
                    string setversion = avalongo.algoenc(pinarr[0], variablen.Updateveranddate, variablen.toreghid, "ALGO_KEY_PLACEHOLDER", "", "");
                    avalonini.WriteIniValue("license", "VInfo", setversion);
                }

                // The updater gets a single argument made of the temp folder and the current
                // directory joined by '#', such as "C:\Temp\Ab3kQ9xZ1p#D:\", and then this process
                // exits with code 1.
                Process.Start(variablen.updatetemppath + "\\startme.exe ", variablen.updatetemppath + "#" + variablen.curdir);
                Environment.Exit(1);

            }
        }

        /// <summary>
        /// A missing DefaultIcon value for the .accxess extension counts as "not installed".
        /// Otherwise the install path is taken from that value.
        /// </summary>
        private void CheckInstallation()
        {
            variablen.REGREAD = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CLASSES_ROOT\.accxess\DefaultIcon", "", null);
            variablen.PWDREAD = "";
            try
            {
                // If reading the value fails, PWDREAD keeps the empty string set just above.
                variablen.PWDREAD = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\alneVia\DPW", "P", null);
            }
            catch { }
            if (variablen.REGREAD == null)
            {
                language();

                // In TS mode the method only warns and returns, so InstallPath, keypath and
                // UserPath stay unset.
                if (variablen.appstart == "TS")
                {
                    SplashForm.CloseForm();

                    try
                    {
                        SplashForm.CloseForm();
                    }
                    catch { }

                    MetroMessageBox.Show(this, variablen.noinstall1, "!", MessageBoxButtons.OK, MessageBoxIcon.Warning, variablen.buttons);

                    return;
                }

                SplashForm.CloseForm();

                try
                {
                    SplashForm.CloseForm();
                }
                catch { }

                // In any other mode the user is asked whether to run setup.
                DialogResult dialogResult = MetroMessageBox.Show(this, variablen.noinstall2, "!", MessageBoxButtons.YesNo, MessageBoxIcon.Question, variablen.buttons);

                if (dialogResult == DialogResult.Yes)
                {
                    try
                    {
                        // Setup.exe is taken from curdir and waited for. The process exits with
                        // code 1 afterwards whether setup ran or failed to start, so the program
                        // has to be started again after installing.
                        Process process = new Process();
                        process.StartInfo.FileName = @variablen.curdir + "\\Setup.exe";
                        process.StartInfo.UseShellExecute = true;
                        process.StartInfo.CreateNoWindow = true;
                        process.Start();
                        process.WaitForExit();
                        process.Close();
                    }
                    catch (Exception)
                    {
                        try
                        {
                            SplashForm.CloseForm();
                        }
                        catch { }
                        MetroMessageBox.Show(this, variablen.setupnotfound + "\r\n#SETUP", "!", MessageBoxButtons.OK, MessageBoxIcon.Warning, variablen.buttons);
                        Environment.Exit(1);
                    }
                    Environment.Exit(1);
                }

                if (dialogResult == DialogResult.No)
                {
                    Environment.Exit(1);
                    return;
                }
            }

            else
            {
                string[] accpaths = variablen.REGREAD.Split(',');
                // Takes the path before the first comma and cuts it back to its folder, keeping
                // the trailing backslash. For example, "C:\Tools\alneVia\app.exe,0" becomes
                // "C:\Tools\alneVia\". A value with no backslash ends up as an empty string.
                variablen.InstallPath = accpaths[0].TrimEnd('\\');
                variablen.InstallPath = variablen.InstallPath.Remove(variablen.InstallPath.LastIndexOf('\\') + 1);

                // keypath starts out as the install folder, and VerifyUsbKey later replaces it
                // with the USB drive path.
                variablen.keypath = variablen.InstallPath;
                variablen.UserPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\alneVia\\";

                SecurityIdentifier everyone = new System.Security.Principal.SecurityIdentifier(WellKnownSidType.WorldSid, null);
                SecurityIdentifier admingrp = new System.Security.Principal.SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);

                if (!System.IO.Directory.Exists(variablen.UserPath))
                {
                    // The folder and its rules are set only when it does not exist yet, so an
                    // existing folder keeps its current permissions. This rule gives the current
                    // user full control, inherited by files and subfolders.
                    FileSystemAccessRule isolationRule = new FileSystemAccessRule(WindowsIdentity.GetCurrent().Name, FileSystemRights.FullControl, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.None, AccessControlType.Allow);

                    System.Security.AccessControl.DirectorySecurity securityRules = new System.Security.AccessControl.DirectorySecurity();
                    securityRules.SetAccessRule(isolationRule);
                    // Protecting the ACL blocks inheritance from the parent and discards inherited
                    // entries. Only the two explicit rules then apply: full control for the user
                    // and read access for Administrators.
                    securityRules.SetAccessRuleProtection(true, false);
                    securityRules.AddAccessRule(new System.Security.AccessControl.FileSystemAccessRule(admingrp, System.Security.AccessControl.FileSystemRights.Read, InheritanceFlags.ObjectInherit | InheritanceFlags.ContainerInherit, PropagationFlags.None, System.Security.AccessControl.AccessControlType.Allow));

                    DirectoryInfo userFolder = Directory.CreateDirectory(variablen.UserPath); //Creates the path for the program
                    userFolder.Attributes = FileAttributes.Hidden | FileAttributes.Directory;
                    Directory.SetAccessControl(variablen.UserPath, securityRules);

                }

            }

        }

        /// <summary>
        /// Puts keyboard focus into the PIN box, then closes the splash.
        /// </summary>
        private void FocusPinBox()
        {
            this.pinTextBox.Focus();
            this.pinTextBox.Select();
            SplashForm.CloseForm();
        }

        private void OnFormShown(object sender, EventArgs e)
        {
            var handle = this.Handle.ToInt32();
            SetForegroundWindow(handle);
            this.TopMost = true;
            this.Activate();
            this.BringToFront();
            // The same Enter handler goes on all four input boxes, so Enter in any of them
            // triggers login or save.
            pinTextBox.KeyPress += new KeyPressEventHandler(OnPinKeyPress);
            serverTextBox.KeyPress += new KeyPressEventHandler(OnPinKeyPress);
            idTextBox.KeyPress += new KeyPressEventHandler(OnPinKeyPress);
            fourthPinBox.KeyPress += new KeyPressEventHandler(OnPinKeyPress);

            this.pinTextBox.Focus();
            this.pinTextBox.Select();
            // Tab then Shift+Tab moves focus forward and straight back, leaving it on the PIN box.
            SendKeys.Send("{TAB}");
            SendKeys.Send("+{TAB}");

            this.Activate();
            this.BringToFront();

        }

        /// <summary>
        /// Disables the active form, or this form when no form is active, then shows five asterisks
        /// in place of the PIN and ticks the hide box.
        /// </summary>
        private void MaskPin(object sender, EventArgs e)
        {
            (System.Windows.Forms.Form.ActiveForm ?? this).Enabled = false;
            pinTextBox.Text = "*****";
            hidePinCheckBox.Checked = true;
        }

        private void OnPinKeyPress(object sender, KeyPressEventArgs e)
        {
            // The two checks are independent. When the login tile is enabled and the save tile is
            // visible, Enter runs the login first and then the save.
            if (e.KeyChar == (char)Keys.Enter)
            {
                if (loginTile.Enabled)
                    ProcessEnterAction(sender, e);

                if (saveTile.Visible)
                    OnSaveClick(sender, e);


            }
        }

        /// <summary>
        /// Posts four messages to the window found by FindWindow: two WM_CSKEYBOARD messages with
        /// parameters 1 and 2, a move to 0,0 and a resize to 600 by 300. PostMessage queues them
        /// without waiting for a reply.
        /// </summary>
        private void ArrangeKeyboardWindow()
        {

            var handle = FindWindow("", "");
            PostMessage(handle, WM_CSKEYBOARD, 1, 0);
            PostMessage(handle, WM_CSKEYBOARD, 2, 0);
            PostMessage(handle, WM_CSKEYBOARDMOVE, 0, 0);
            PostMessage(handle, WM_CSKEYBOARDRESIZE, 600, 300);

        }

        private void OnKeyboardButtonClick(object sender, EventArgs e)
        {
            ArrangeKeyboardWindow();

            // The arrange messages are posted before osk.exe starts, and the started process is
            // kept in keyboardProcess.
            keyboardProcess = Process.Start("osk.exe");

            pinTextBox.Focus();

        }

        /// <summary>
        /// Windows Forms needs an STA thread, and Application.Run gives MainForm its own message
        /// loop on that new thread.
        /// </summary>
        private static void StartMainFormThread()
        {
            Thread t = new Thread(RunMainForm);
            t.ApartmentState = ApartmentState.STA;
            t.Start();
        }

        /// <summary>
        /// Application.Run blocks the calling thread until the REG form closes.
        /// </summary>
        public static void ThreadProcReg()
        {
            Application.Run(new REG());
        }

        private static void RunMainForm()
        {
            Application.Run(new MainForm());
        }

        /// <summary>
        /// Blocks the calling thread until the Freischaltung form closes.
        /// </summary>
        public static void ThreadProcFreischaltung()
        {
            Application.Run(new Freischaltung());
        }

        private void ProcessEnterAction(object sender, EventArgs e)
        {
            // TopMost is dropped before either path runs, since both can open other windows or
            // message boxes. An appstart value other than "STICK" or "TS" does nothing.
            TopMost = false;

            if (variablen.appstart == "STICK")
            {
                VerifyLicenseAndPin();
            }

            if (variablen.appstart == "TS")
            {
                TSBetrieb();
            }
        }

        /// <summary>
        /// Requires exactly one USB drive, checks its key data and exits the process on every
        /// failure.
        /// </summary>
        private void VerifyUsbKey()
        {

            var DeviceInfoList = UsbDeviceScanner.GetUsbDrives();

            if (DeviceInfoList.Count < 1)
            {

                // With no drive found and repairstart set to "1", loading the configuration takes
                // the place of the error and exit.
                if (variablen.repairstart == "1")
                {
                    LoadConfiguration();
                    return;
                }

                try
                {
                    SplashForm.CloseForm();
                }
                catch { }
                MetroMessageBox.Show(this, variablen.nokeyfound, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, variablen.buttons);
                Environment.Exit(1);
            }

            if (DeviceInfoList.Count > 1)
            {
                try
                {
                    SplashForm.CloseForm();
                }
                catch { }
                MetroMessageBox.Show(this, variablen.morethanonekeyfound, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, variablen.buttons);
                Environment.Exit(1);
            }

            // Past the two count checks exactly one drive remains, so this loop body runs once.
            foreach (USBDeviceInfo FLOD in DeviceInfoList)
            {

                variablen.keypath = FLOD.Driveletter;
                variablen.keyserial = FLOD.Serial;
                variablen.volumenr = FLOD.VolSerial;
                int pnpinfo = Convert.ToInt32(FLOD.IndexXP);



                variablen.inipath = variablen.keypath + "\\avalon.ini";
                variablen.kndpath = variablen.keypath + "\\kunden.ini";

                // The PnP device ID is split on '\' and its third segment on '&', and the
                // second-to-last piece becomes localkey. For example,
                // "USBSTOR\DISK&VEN_X\AA11BB22&0" gives "AA11BB22&0", then "AA11BB22". An ID with
                // fewer than two '\' or a third segment without '&' throws here.
                string hidkey = FLOD.PnpDeviceID;
                string[] seriennr = hidkey.Split('\\');

                string[] keyelement2 = seriennr[2].Split('&');
                variablen.localkey = keyelement2[keyelement2.Count() - 2].ToString();

                variablen.localkeyorg = variablen.localkey;

                // Any starter.exe on the key is deleted before the checks go on.
                FileInfo sfsd = new FileInfo(variablen.keypath + "\\starter.exe");

                if (sfsd.Exists)
                {
                    sfsd.Delete();
                }

                // aeskeysperren on localkey with mode 2 must return "AX". Otherwise the returned
                // value is shown in the error text and the process exits.
                if (StringHelper.aeskeysperren(variablen.localkey, 2) != "AX")
                {
                    try
                    {
                        SplashForm.CloseForm();
                    }
                    catch { }
                    MetroMessageBox.Show(this, variablen.pinlicerror + "\n\n#CREDENTIALS ERR#" + StringHelper.aeskeysperren(variablen.localkey, 2), "LICENSE-ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, variablen.buttons);
                    Environment.Exit(1);
                }

                // A serial shorter than two characters, or one equal to localkey, is treated like
                // no key at all.
                if (variablen.keyserial.Length < 2 || variablen.keyserial.Trim() == variablen.localkey.Trim())
                {
                    try
                    {
                        SplashForm.CloseForm();
                    }
                    catch { }
                    MetroMessageBox.Show(this, variablen.nokeyfound, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, variablen.buttons);
                    Environment.Exit(1);
                }
                // curdir is the key's drive path, with or without the trailing separator (the
                // root of a drive has one), when the program runs from the key.
                if (variablen.curdir.TrimEnd('\\', '/') != variablen.keypath.TrimEnd('\\', '/'))
                {
                    // When running from somewhere other than the key, the program's executable on
                    // the key is started with the key as working directory and this process exits.
                    if (File.Exists(variablen.keypath + "\\alneVia.exe"))
                    {
                        ProcessStartInfo starter = new ProcessStartInfo();
                        starter.FileName = Path.Combine(variablen.keypath, "alneVia.exe");
                        starter.WorkingDirectory = variablen.keypath;
                        string files = "";
                        // Each command-line file is quoted and followed by a space: ["a.pdf", "b
                        // c.pdf"] becomes "\"a.pdf\" \"b c.pdf\" ". When cmdfiles is null, no
                        // arguments are passed.
                        if (variablen.cmdfiles != null)
                        {
                            foreach (var item in variablen.cmdfiles)
                            {
                                files = files + "\"" + item + "\" ";
                            }
                            starter.Arguments = files;
                        }

                        Process.Start(starter);


                        Environment.Exit(1);
                    }
                    else
                    {
                        try
                        {
                            SplashForm.CloseForm();
                        }
                        catch { }
                        // When the key has no executable, the process shows an error and exits
                        // instead of relaunching.
                        MetroMessageBox.Show(this, variablen.noexefound, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, variablen.buttons);
                        Environment.Exit(1);
                    }
                }
            }
        }

    }

}
