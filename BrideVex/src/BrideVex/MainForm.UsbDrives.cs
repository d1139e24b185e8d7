/*
 * Manages the USB key for the main window, sets the window up when it loads, handles the tray
 * icon, and fills the file list on the dashboard. MainForm_Load subscribes the drive detector's
 * events and creates the window-thread synchronization context. Both drive handlers install that
 * context, then show a wait panel while a background worker sleeps and the message loop is pumped.
 * After the wait they rescan the drives and either register a new key or reset the UI. Most state
 * is shared through the static USBDEVINFO.variablen fields. Dashboardstart lists the files in
 * cryptpath under a size cap and tracks the size-related e-mail notices.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Dolinay;
using BrideVex.Forms;
using MetroFramework;
using MetroFramework.Forms;
using MetroFramework.Animation;
using App.Helpers;
using System.Reflection;
using System.Security.Principal;
using System.Diagnostics.Eventing.Reader;
using System.Management;
using System.Data.Odbc;
using System.Threading;
using System.DirectoryServices;
using System.DirectoryServices.AccountManagement;
using AlneViaUpdate;

namespace BrideVex 
{
    public partial class MainForm : MetroForm
    {
        /// <summary>
        /// Looks up a window handle with FindWindow and queues four messages to it with
        /// PostMessage, which does not wait for them to be handled: WM_CSKEYBOARD with 1, then with
        /// 2, then a move to (0,0) and a resize to 600 by 300. It runs before osk.exe is started,
        /// so the messages reach whatever window the lookup finds at that moment.
        /// </summary>
        private void ConfigureKeyboardWindow()
        {
            int keyboardWindow = FindWindow("", "");
            PostMessage(keyboardWindow, WM_CSKEYBOARD, 1, 0);
            PostMessage(keyboardWindow, WM_CSKEYBOARD, 2, 0);
            PostMessage(keyboardWindow, WM_CSKEYBOARDMOVE, 0, 0);
            PostMessage(keyboardWindow, WM_CSKEYBOARDRESIZE, 600, 300);
        }

        private void OnOpenKeyboardClick(object sender, EventArgs e)
        {
            ConfigureKeyboardWindow();
            // The Process returned by Process.Start is kept in the keyboardProcess field.
            keyboardProcess = Process.Start("osk.exe");
        }

        public void MainForm_Load(object sender, EventArgs e)
        {


            #region GridView-settings

            fileGrid.AllowUserToResizeRows = false;
            fileGrid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            fileGrid.RowHeadersVisible = false;
            fileGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;

            #endregion

            // The contact boxes stay disabled until OnDriveArrived fills them from a recognized
            // key; OnDriveRemoved clears and disables them again.
            ContactTextBox2.Enabled = false;
            ContactTextBox1.Enabled = false;
            recipientTextBox.Enabled = false;


            TabOff tabOff = new TabOff();
            tabOff.DisableTabStop(this);

            //DragDrop
            fileGrid.DragEnter += new DragEventHandler(AllowFileDrop); 
            fileGrid.DragDrop += new DragEventHandler(HandleFileDrop);
            // The detector exists only in "STICK" start mode. Removal is always handled, but
            // arrival is handled only when usballow is "1". OnDriveRemoved checks the same flag
            // before it unhooks and rehooks the arrival handler.
            if (USBDEVINFO.variablen.appstart == "STICK")
            {
                UsbDriveDetector = new Dolinay.DriveDetector();
                UsbDriveDetector.DeviceRemoved += new Dolinay.DriveDetectorEventHandler(OnDriveRemoved);
                if (USBDEVINFO.variablen.usballow == "1")
                {
                    UsbDriveDetector.DeviceArrived += new Dolinay.DriveDetectorEventHandler(OnDriveArrived);
                }
            }

            // With AllCells, rows may grow beyond the 12-pixel template height to fit their
            // content.
            fileGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            fileGrid.AllowUserToResizeRows = false;
            fileGrid.RowTemplate.Height = 12;
            fileGrid.RowTemplate.MinimumHeight = 12;

            // The context is built here, on the form's thread, because its constructor creates the
            // marshalling control's handle, and that handle binds the control to the thread that
            // created it.
            windowContext = new WindowThreadContext();
        }

        /// <summary>
        /// Mono's WinForms context posts to the first thread that had a window (the PIN form's,
        /// ended once this window runs on a thread of its own), so the workers and downloads of
        /// this window (ani, send, export, decrypt, the speed test, the support tool, the update)
        /// would never report back; the handlers that start them put this one in place, which
        /// posts to the window's thread.
        /// </summary>
        private SynchronizationContext windowContext;

        /// <summary>
        /// Post maps to BeginInvoke, which queues the callback on the window thread and returns at
        /// once. Send maps to Invoke, which blocks until the callback has run there. CreateCopy
        /// returns the same instance, so every copy routes through the one hidden control.
        /// </summary>
        private class WindowThreadContext : SynchronizationContext
        {
            /// <summary>
            /// The control is never shown; it exists only for its window handle. BeginInvoke and
            /// Invoke need that handle to exist, which is why the constructor calls CreateControl.
            /// </summary>
            private readonly Control marshal = new Control();

            public WindowThreadContext()
            {
                marshal.CreateControl();
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                marshal.BeginInvoke(d, state);
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                marshal.Invoke(d, state);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }
        }

        public void OnDriveArrived(object sender, DriveDetectorEventArgs e)
        {
            // The detector outlives a closed window; a window that is gone ignores the keys.
            if (IsDisposed) return;
            // The context must be in place before the worker starts. BackgroundWorker captures the
            // current context in RunWorkerAsync and posts its completion through it. IsBusy stays
            // true until that posted completion has been processed on this thread.
            SynchronizationContext.SetSynchronizationContext(windowContext);
            string[] provider = null;
            string[] license = null; ;
            string license_active;
            string[] licensesplit = null;
            string[] licenseinfo = null;
            int usedclients = 0;
            int numofiniclients = 0;
            // This shows the wait panel with a fixed size of 912 by 400 at (14,85) and the
            // translated "check USB" text.
            DownloadPathTextBox.Text = translator.ReadIniValueUtf8("MAINFORM","metroTextBox_checkusb");
            DownloadPanel.Width = 912;
                DownloadPanel.Height = 400;
                DownloadPanel.Top = 85;
                DownloadPanel.Left = 14;
                DownloadPanel.Visible = true;

                // The worker only sleeps for six seconds. The loop pumps messages with DoEvents so
                // the panel paints and the posted completion can run; only then does IsBusy turn
                // false and the handler continue.
                ani = new System.ComponentModel.BackgroundWorker();
                ani.DoWork += new System.ComponentModel.DoWorkEventHandler(ani_DoWork);
                ani.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(ani_RunWorkerCompleted);
                ani.RunWorkerAsync();

                while (ani.IsBusy)
                    Application.DoEvents();

                List<USBDEVINFO.USBDeviceInfo> MyUSBDevices = UsbDeviceScanner.GetUsbDrives();
                // The drive count is stored in the shared numofsticks field. A count above 2 only
                // shows an error, and no drive is processed.
                USBDEVINFO.variablen.numofsticks = MyUSBDevices.Count;
                if (USBDEVINFO.variablen.numofsticks > 2)
                {
                    MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgBox_morethanonekeyfound"), "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop, USBDEVINFO.variablen.buttons);
                }
                else
                {
                    foreach (var usbDev in MyUSBDevices)
                    {
                    // The key id is the second-to-last '&'-separated part of the third
                    // backslash-separated segment of the PnP id. For example,
                    // "USBSTOR\DISK&X\AAAA&0" gives provider[2] = "AAAA&0", license =
                    // ["AAAA","0"], and the id "AAAA". An id with fewer than three segments, or a
                    // third segment without '&', throws IndexOutOfRangeException.
                    provider = usbDev.PnpDeviceID.Split(new char[] { '\\' });
                    license = provider[2].Split(new char[] { '&' });

                    // A drive whose id equals localkey is skipped. Any other drive becomes the
                    // candidate for registration, and its id, drive letter, serial and volume
                    // serial go into the toreg* fields.
                    if (license[Enumerable.Count(license) - 2] != USBDEVINFO.variablen.localkey)
                    {
                        USBDEVINFO.variablen.toreghid = license[Enumerable.Count(license) - 2];
                        USBDEVINFO.variablen.toregpath = usbDev.Driveletter;
                        USBDEVINFO.variablen.toregserial = usbDev.Serial;
                        USBDEVINFO.variablen.toregvolserial = usbDev.VolSerial;
                        IniFile ReadAVALON = new IniFile(USBDEVINFO.variablen.toregpath + "\\avalon.ini");

                        // The status value is read from the [license] section of avalon.ini at the
                        // drive root and decrypted with ConfigEntries[0]. If decryption throws or
                        // returns an empty string, a no-license message appears and the handler
                        // returns without reaching the final panel hide.
                        USBDEVINFO.variablen.lickme = ReadAVALON.ReadIniValue("license", "status");
                        try
                        {
                            USBDEVINFO.variablen.newlicvalue = algorithm.algodec(ConfigEntries[0], USBDEVINFO.variablen.lickme, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");

                        }
                        catch (Exception )
                        {
                            MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM","msgBox_nolicense")+"#UNREADABLE-ERROR", "LICENSE-ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                            return;
                        }

                        if (USBDEVINFO.variablen.newlicvalue=="" )
                        {
                            MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_nolicense") + "#UNREADABLE-EMPTY", "LICENSE-ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                            return;
                        }
                        string raw1;
                        raw1 = USBDEVINFO.variablen.newlicvalue;
                        // Of the comma-separated license fields, field 1 is later matched against
                        // registered clients and field 2 becomes toregkdnr.
                        USBDEVINFO.variablen.newlicensesplit = raw1.Split(new char[] { ',' });


                        // This test reads the shared variablen.licensesplit, not the
                        // newlicensesplit just built. When its first field is longer than one
                        // character, a box-key message is shown, the contacts tab opens, and break
                        // ends the drive loop.
                        if (USBDEVINFO.variablen.licensesplit[0].Length > 1)
                        {
                            //Box
                            MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_boxkey"), "AUTHORISATION-ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                            DownloadPanel.Visible = false;
                            ShowContactsStep2(0, EventArgs.Empty);
                            mainTabControl.SelectedIndex = 1;
                            // This local MoveAnimation named ani hides the BackgroundWorker field
                            // of the same name within this block. It slides HeaderIconPanel to
                            // (700,28).
                            MoveAnimation ani = new MoveAnimation();
                            ani.Start(HeaderIconPanel, new Point(700, 28), MetroFramework.Animation.TransitionType.Linear, 30);
                            break;
                        }
                        else
                        {
                            // toregkdnr comes from license field 2. When the shared
                            // licensesplit[0] is "2" or longer than one character, usbkdnr is used
                            // instead.
                            USBDEVINFO.variablen.toregkdnr = USBDEVINFO.variablen.newlicensesplit[2];
                            if (USBDEVINFO.variablen.licensesplit[0].Length > 1 || USBDEVINFO.variablen.licensesplit[0] == "2")
                            {
                                USBDEVINFO.variablen.toregkdnr = USBDEVINFO.variablen.usbkdnr;
                            }
                            IniFile readkunden = new IniFile(USBDEVINFO.variablen.kndpath);
                            // The line count of the kndpath file only sets the range of client
                            // keys to try; it is not the number of entries. For example, 10 lines
                            // means keys "0" through "15" are read in this counting pass.
                            numofiniclients = File.ReadAllLines(USBDEVINFO.variablen.kndpath).Length;
                            for (int o = 0; o <= numofiniclients + 5; o++)
                            {
                                // Each non-empty [clients] entry is decrypted with
                                // ConfigEntries[16]. The entry counts as used unless its first
                                // comma field is the literal "XXX".
                                if (readkunden.ReadIniValue("clients", Convert.ToString(o)) != "")
                                {
                                    string testactive1k;
                                    testactive1k = algorithm.algodec(ConfigEntries[16], readkunden.ReadIniValue("clients", Convert.ToString(o)), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                                    string[] testactive11;
                                    char[] test11 = { ',' };
                                    testactive11 = testactive1k.Split(test11);
                                    if (testactive11[0] != "XXX")
                                    {
                                        usedclients++;
                                    }
                                }
                            }
                            // This second pass tries keys "0" through line count + 2 and decrypts
                            // them with ConfigEntries[1]. The usedclients limit is checked at the
                            // first non-empty entry: with 26 or more counted clients, registration
                            // aborts there, while 25 passes.
                            for (int i = 0; i <= numofiniclients + 2; i++)
                            {
                                if (readkunden.ReadIniValue("clients", Convert.ToString(i)) != "")
                                {
                                    if (usedclients > 25)
                                    {
                                        DownloadPanel.Visible = false;
                                        MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_maxclients"), "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
                                        return;
                                    }
                                    string temp;
                                    temp = algorithm.algodec(ConfigEntries[1], readkunden.ReadIniValue("clients", Convert.ToString(i)), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                                    license_active = temp;
                                    var split = license_active;
                                    char[] test1 = { ',' };
                                    licenseinfo = split.Split(test1);
                                    // If field 3 of a registered client equals license field 1 of
                                    // the stick, the key is already known. The contacts tab then
                                    // shows the key-out image and a warning, and the handler
                                    // returns.
                                    if (licenseinfo[3] == USBDEVINFO.variablen.newlicensesplit[1])
                                    {
                                        ShowContactsStep2(0, EventArgs.Empty);
                                        mainTabControl.SelectedIndex = 1;
                                        DownloadPanel.Visible = false;
                                        ReplyTextBox.Text = translator.ReadIniValueUtf8("KONTAKTE", "textBox_kontakte_usbstickani2");
                                        ReplyIconPictureBox.Image = global::BrideVex.Properties.Resources.animation_schluessel_raus;
                                        MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_known"), "ABORT", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                                        return;
                                    }
                                }
                            }
                            IniFile readcl;
                            // This reads the stick's own kunden.ini, takes its [clients] entry
                            // "0", and decrypts it with ConfigEntries[2]. Fields 0, 1 and 5 fill
                            // the two contact boxes and the recipient box, so the entry needs at
                            // least six comma fields. The boxes and ActionTile are then enabled.
                            readcl = new IniFile(USBDEVINFO.variablen.toregpath + "\\kunden.ini");
                            string license4;
                            license4 = algorithm.algodec(ConfigEntries[2], readcl.ReadIniValue("clients","0"), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                            license_active = license4;
                            var split2 = license_active;
                            char[] test2 = { ',' };
                            licensesplit = split2.Split(test2);
                            ShowContactsStep2(0, EventArgs.Empty);
                            mainTabControl.SelectedIndex = 1;
                            MoveAnimation ani = new MoveAnimation();
                            ani.Start(HeaderIconPanel, new Point(700, 28), MetroFramework.Animation.TransitionType.Linear, 30);
                            ContactTextBox2.Text = licensesplit[1];
                            ContactTextBox1.Text = licensesplit[0];
                            recipientTextBox.Text = licensesplit[5];
                            ContactTextBox2.Enabled = true;
                            ContactTextBox1.Enabled = true;
                            recipientTextBox.Enabled = true;
                            ActionTile.Enabled = true;
                            MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_erkannt"), "DETECTION", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
                        }
                    }
                        
                }
                // This line runs after the drive loop, both after the box-key break and when every
                // drive matched localkey. The early returns above skip it.
                DownloadPanel.Visible = false; 
            }
        }

        /// <summary>
        /// Both drive handlers share this field, and each one replaces it with a fresh worker
        /// before waiting on it.
        /// </summary>
        private BackgroundWorker ani;

        /// <summary>
        /// This is the only work the worker does. A six-second sleep on a pool thread sets the
        /// length of the wait panel; the completion handler is empty.
        /// </summary>
        public void ani_DoWork(object sender, DoWorkEventArgs e)
        {
            System.Threading.Thread.Sleep(6000);
        }

        public void ani_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        private void OnDriveRemoved(object sender, DriveDetectorEventArgs e)
        {
            if (IsDisposed) return;
            // The same context setup as in OnDriveArrived, so that IsBusy can clear while this
            // handler pumps messages.
            SynchronizationContext.SetSynchronizationContext(windowContext);
            if (USBDEVINFO.variablen.usballow == "1")
            {
                // Removing a newly built delegate works because delegate removal compares target
                // and method, not instance. The detector is disposed here, and OnDriveArrived is
                // subscribed to the same UsbDriveDetector field again at the end of this handler.
                UsbDriveDetector.DeviceArrived -= new Dolinay.DriveDetectorEventHandler(OnDriveArrived);
                UsbDriveDetector.Dispose();
            }
            DownloadPanel.Width=912;
            DownloadPanel.Height = 400;
            DownloadPanel.Top = 85;
            DownloadPanel.Left = 14;
            DownloadPathTextBox.Text = translator.ReadIniValueUtf8("MAINFORM", "metroTextBox_checkusb2");
            DownloadPanel.Visible = true;
            ani = new System.ComponentModel.BackgroundWorker();
            ani.DoWork += new System.ComponentModel.DoWorkEventHandler(ani_DoWork);
            ani.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(ani_RunWorkerCompleted);
            ani.RunWorkerAsync();
            while (ani.IsBusy)
                Application.DoEvents();
            // If no USB drive remains after the wait, an error is shown and Environment.Exit(1)
            // ends the process at once.
            List<USBDEVINFO.USBDeviceInfo> MyUSBDevices = UsbDeviceScanner.GetUsbDrives();
            if (MyUSBDevices.Count <1)
            {
                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgBox_nokeyfound"), "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                Environment.Exit(1);
            }
            // These steps return the UI to its waiting-for-key state. The contact fields are
            // cleared and disabled, the header icon slides back to (280,28), and the key-in text
            // and image are shown. ActionTile ends enabled and visible.
            ContactTextBox2.Text = "";
            ContactTextBox1.Text = "";
            recipientTextBox.Text = "";
            ContactTextBox2.Enabled = false;
            ContactTextBox1.Enabled = false;
            recipientTextBox.Enabled = false;
            MoveAnimation moveAnimation = new MoveAnimation();
            moveAnimation.Start(HeaderIconPanel, new Point(280, 28), MetroFramework.Animation.TransitionType.Linear, 30);
            ReplyTextBox.Text = translator.ReadIniValueUtf8("KONTAKTE", "textBox_kontakte_usbstickani1");
            ReplyIconPictureBox.Image = global::BrideVex.Properties.Resources.animation_schluessel_rein;
            ActionTile.Enabled = false;
            DownloadPanel.Visible = false;
            ActionTile.Enabled = true;
            ActionTile.Visible = true;
            Firmenanzeige();
           
            if (USBDEVINFO.variablen.usballow == "1")
            {
                UsbDriveDetector.DeviceArrived += new Dolinay.DriveDetectorEventHandler(OnDriveArrived);
            }
        }

        /// <summary>
        /// On minimize the tray icon is shown, with its text and balloon title taken from the
        /// assembly name. The balloon appears only when tiptimeout is nonzero; tiptimeout is then
        /// reset to 0, so it shows once until something sets it again. A return to Normal hides the
        /// icon, and Maximized changes nothing.
        /// </summary>
        private void OnMainFormResize(object sender, EventArgs e)
        {
            if (this.WindowState == System.Windows.Forms.FormWindowState.Minimized)
            {
                TrayIcon.Visible = true;
                TrayIcon.Icon = System.Drawing.Icon.FromHandle(BrideVex.Properties.Resources.ico1.GetHicon());
                TrayIcon.Text = Assembly.GetExecutingAssembly().GetName().Name;
                TrayIcon.BalloonTipText = translator.ReadIniValueUtf8("MAINFORM", "contextMenuStrip_Trayicon");
                TrayIcon.BalloonTipTitle = Assembly.GetExecutingAssembly().GetName().Name;

                if (tiptimeout!=0)
                {
                    TrayIcon.ShowBalloonTip(tiptimeout);
                }
                  
                TrayIcon.ContextMenuStrip = TrayIconMenu;
                
                tiptimeout = 0;

            }
            else if (this.WindowState == System.Windows.Forms.FormWindowState.Normal)
            {
                TrayIcon.Visible = false;
            }
        }


        /// <summary>
        /// Setting WindowState to Normal raises Resize, and OnMainFormResize then hides the tray
        /// icon. Any other active form is brought forward as well.
        /// </summary>
        private void OnTrayIconDoubleClick(object sender, EventArgs e)
        {
            this.Activate();
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.BringToFront();
            (System.Windows.Forms.Form.ActiveForm ?? this).BringToFront();
            tiptimeout = 0;
        }

        /// <summary>
        /// This does the same as the tray double-click, from the context menu.
        /// </summary>
        private void OnRestoreMenuClick(object sender, EventArgs e)
        {
            this.Activate();
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            this.BringToFront();
            (System.Windows.Forms.Form.ActiveForm ?? this).BringToFront();
            tiptimeout = 0;
        }

        private void OnExitMenuClick(object sender, EventArgs e)
        {
            // The icon is hidden first because Environment.Exit ends the process without the usual
            // form shutdown.
            TrayIcon.Visible = false;
            System.Environment.Exit(1);
        }

        /// <summary>
        /// Sizes are totalled in whole KB, and the progress bar maximum of 512000 KB is the cap. A
        /// file that would push the total over the cap is reported, subtracted again and deleted.
        /// For example, 3,000,000 bytes is 2929 KB, which is over 1024, so it is listed as 2.86 MB.
        /// </summary>
        public void Dashboardstart()
        {
            USBDEVINFO.variablen.maxpack = 0;
            mainTabControl.SelectedIndex = 0;
            fileGrid.BackgroundColor = System.Drawing.Color.White;
            fileGrid.RowHeadersVisible = false;
            fileGrid.EnableHeadersVisualStyles = false;
            fileGrid.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(231, 242, 247);
            
            sizeProgressBar.Minimum = 0;
            sizeProgressBar.Maximum = 512000;
            sizeProgressBar.Value = 0;

            DirectoryInfo folder = new DirectoryInfo(USBDEVINFO.variablen.cryptpath);
            foreach (FileInfo file in folder.GetFiles())
            {
                // message.icrmsg and the temp file are not listed. The temp file's name is
                // "_temp", then 11 characters from index 5 of the hash of loginname plus localkey,
                // then ".txt".
                if (file.Name != "message.icrmsg" && file.Name != ("_temp" + encoder.ComputeHash(USBDEVINFO.variablen.loginname + USBDEVINFO.variablen.localkey).Substring(5, 11) + ".txt"))
                {
                    // Removing a handler that is not subscribed does nothing, so repeating this
                    // for each file leaves the hover tooltip unsubscribed.
                    fileGrid.MouseHover -= Tooltip_MouseHover;
                    toolTip1.RemoveAll();
                    USBDEVINFO.variablen.maxpack = USBDEVINFO.variablen.maxpack + Convert.ToInt32(file.Length / 1024);
                    if (USBDEVINFO.variablen.maxpack <= sizeProgressBar.Maximum)
                    {
                        if (Convert.ToInt32(file.Length / 1024) > 1024)
                        {
                            fileGrid.Rows.Add(file.Name, file.CreationTime, Math.Round((Convert.ToDouble(file.Length) / 1024 / 1024), 2) + " MB");
                        }
                        else
                        {
                            fileGrid.Rows.Add(file.Name, file.CreationTime, (file.Length / 1024) + " KB");
                        }
                        sizeProgressBar.Value = sizeProgressBar.Value + Convert.ToInt32(file.Length / 1024);

                        
                    }
                    else
                    {
                        MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_maxsize")+file.Name, "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                        USBDEVINFO.variablen.maxpack = USBDEVINFO.variablen.maxpack - Convert.ToInt32(file.Length / 1024);
                        File.Delete(USBDEVINFO.variablen.cryptpath + "\\" + file.Name);
                    }
                }
            }
            // Mono sizes rows added after the grid is shown only when asked (AllCells, as above).
            fileGrid.AutoResizeRows();
            // The noemail flag makes each notice appear once per crossing of the 51200 KB line.
            // For example, a total of 60000 with the flag at "0" shows the warning and sets it to
            // "1"; a later total of 40000 shows the info and resets it to "0".
            if (USBDEVINFO.variablen.maxpack <= 51200 && USBDEVINFO.variablen.noemail == "1")
            {
                SplashForm.CloseForm2();
                this.Activate();
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                this.BringToFront();
                (System.Windows.Forms.Form.ActiveForm ?? this).BringToFront();
                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_maxsizeemailback"), "INFO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
            }
            if (USBDEVINFO.variablen.maxpack <= 51200 && USBDEVINFO.variablen.noemail == "1")
            {
                USBDEVINFO.variablen.noemail = "0";
            }
            if (USBDEVINFO.variablen.maxpack > 51200 && USBDEVINFO.variablen.noemail == "0")
            {
                SplashForm.CloseForm2();
                this.Activate();
                this.WindowState = System.Windows.Forms.FormWindowState.Normal;
                this.BringToFront();
                (System.Windows.Forms.Form.ActiveForm ?? this).BringToFront();
                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_maxsizeemail"), "INFO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                USBDEVINFO.variablen.noemail = "1";
            }
            // sendTile's visibility changes only when FakeGroupListBox has items. It becomes
            // visible when the grid has more than one row or the message box has text.
            if (FakeGroupListBox.Items.Count > 0)
            {
                if (fileGrid.Rows.Count > 1 || messageTextBox.Text.Length > 0)
                { sendTile.Visible = true; }
                else
                { sendTile.Visible = false; }
            }
            cmdcheck();
        }
    }
}
