/*
 * Builds and prepares the main window, mostly in the constructor, whose steps depend on the shared
 * settings in USBDEVINFO.variablen. It refreshes a hidden customer backup file in STICK start
 * mode, imports or restores an encrypted message, and replays a saved recipient selection from a
 * per-user temp file. It then sets the auth-code labels, trims the layout for TS start or a
 * licence code, and calls the dashboard setup methods once the form is shown. Three handlers
 * finish the picture: a process-exit hook that clears the user's TTL in the database, a hover
 * tooltip, and an idle watchdog that saves the message and ends the process.
 */
using System;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using BrideVex.Klasssen;
using App.Helpers;
using MetroFramework;


namespace BrideVex
{
    public partial class MainForm : MetroFramework.Forms.MetroForm
    {
        Stopwatch downloadStopwatch = new Stopwatch();
        ManualIniFile translator  = new ManualIniFile();
        Database database  = new Database();
        LabelFitter labelFitter = new LabelFitter();
        HashHelper encoder = new HashHelper();
        System.Globalization.CultureInfo germanCulture = new System.Globalization.CultureInfo("de");
        System.Globalization.CultureInfo englishCulture = new System.Globalization.CultureInfo("en-us");
        /// <summary>
        /// Sized for up to 10000 entries; the array is allocated once with the form.
        /// </summary>
        public  string[]  personas  = new string[10000];
        /// <summary>
        /// Display time in milliseconds passed to ToolTip.Show in Tooltip_MouseHover.
        /// </summary>
        public int tiptimeout = 3000;

        /// <summary>
        /// Idle watchdog: it ticks every 10 s once started and calls OnIdleTimerTick.
        /// </summary>
        System.Windows.Forms.Timer idleTimer = new System.Windows.Forms.Timer();

        Algo.GetAlgorithm algorithm = new Algo.GetAlgorithm();

        /// <summary>
        /// Split once when the form is created; entries 3 and 5 are passed to algodec and algoenc,
        /// so the string needs at least six comma-separated parts.
        /// </summary>
        private string[] ConfigEntries = USBDEVINFO.variablen.mainformnum.Split(',');
        private BrideVex.Klasssen.Decrypt decryptor = new Klasssen.Decrypt();

        public MainForm()
        {
            bool deletePending;
            int companyIndex;
            string messageImported = "";


            InitializeComponent();
            // The checkbox starts unchecked and the timer stopped; both are switched on only when
            // the watchdog setting is "1".
            watchdogCheckBox.Checked = false;
            idleTimer.Interval = 10000;
            idleTimer.Tick += new EventHandler(OnIdleTimerTick);
            idleTimer.Stop();
            if (USBDEVINFO.variablen.watchdog == "1")
            {
                idleTimer.Start();
                watchdogCheckBox.Checked = true;
            }

            // Called before any label or tile text is set, since later steps read translated
            // values through translator.
            language();



            this.SizeChanged += OnMainFormResize;
            // Static handler, so it runs without reference to this form instance when the process
            // ends.
            AppDomain.CurrentDomain.ProcessExit += OnProcessExit;


            if (USBDEVINFO.variablen.appstart == "STICK")
            {

                try
                {
                    DateTime backupCreationTime = File.GetCreationTime(USBDEVINFO.variablen.UserPath + "kunden" + USBDEVINFO.variablen.localkey + ".bkp");
                    DateTime utcTime = backupCreationTime.ToUniversalTime();
                    DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    TimeSpan createdSinceEpoch = utcTime.Subtract(unixEpoch);
                    int createdSeconds = (int)createdSinceEpoch.TotalSeconds;
                    // Both times are whole seconds since 1970 in UTC, so their difference is the
                    // backup's age in seconds.
                    int nowSeconds = (int)(DateTime.UtcNow.Subtract(new DateTime(1970, 1, 1, 0, 0, 0, 0))).TotalSeconds;
                    // 518400 s is 6 days (6 × 86400). A backup that old or older, or a missing
                    // one, is rewritten. Example: one created 7 days ago gives a difference of
                    // 604800 and is replaced. Any exception in this block is swallowed, so startup
                    // goes on without a fresh backup.
                    if ((nowSeconds - createdSeconds) >= 518400 || !File.Exists(USBDEVINFO.variablen.UserPath + "kunden" + USBDEVINFO.variablen.localkey + ".bkp"))
                    {
                        File.Delete(USBDEVINFO.variablen.UserPath + "kunden" + USBDEVINFO.variablen.localkey + ".bkp");
                        string sec = Ciphering.CipherUtility.Encrypt<TripleDESCryptoServiceProvider>((USBDEVINFO.variablen.usbkdnrbkp + USBDEVINFO.variablen.localkey), (USBDEVINFO.variablen.password), "SALT_PLACEHOLDER");
                        BoxDataWriter.WriteBoxData(USBDEVINFO.variablen.keypath + "\\kunden.ini", (USBDEVINFO.variablen.UserPath + "kunden" + USBDEVINFO.variablen.localkey + ".bkp"), sec);
                        // The new backup is marked hidden and stamped with the current time, which
                        // restarts the 6-day age check.
                        File.SetAttributes(USBDEVINFO.variablen.UserPath + "kunden" + USBDEVINFO.variablen.localkey + ".bkp", File.GetAttributes(USBDEVINFO.variablen.UserPath + "kunden" + USBDEVINFO.variablen.localkey + ".bkp") | FileAttributes.Hidden);
                        File.SetCreationTime(USBDEVINFO.variablen.UserPath + "kunden" + USBDEVINFO.variablen.localkey + ".bkp", DateTime.Now);
                    }
                }
                catch
                {
                }
            }
            // An exported message file from the email path takes priority: it replaces everything
            // in cryptpath and marks this start as an import.
            if (File.Exists(USBDEVINFO.variablen.emailpath + "emessage.icrmsg"))
            {
                // Every file in cryptpath is deleted first, including any earlier message and the
                // per-user temp selection file.
                Array.ForEach(Directory.GetFiles(USBDEVINFO.variablen.cryptpath), File.Delete);
                messageTextBox.Text = File.ReadAllText(USBDEVINFO.variablen.emailpath + "emessage.icrmsg");
                // Stored encrypted with ConfigEntries[5]; the block below reads it back with
                // ConfigEntries[3].
                File.WriteAllText(USBDEVINFO.variablen.cryptpath + "\\message.icrmsg", algorithm.algoenc(ConfigEntries[5], messageTextBox.Text, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", ""));
                File.Delete(USBDEVINFO.variablen.emailpath + "emessage.icrmsg");
                // The temp file name is "_temp" plus 11 characters of the hash, taken from index
                // 5, so ComputeHash must return at least 16 characters.
                File.Delete(USBDEVINFO.variablen.cryptpath + "\\_temp" + encoder.ComputeHash(USBDEVINFO.variablen.loginname + USBDEVINFO.variablen.localkey).Substring(5, 11) + ".txt");
                string[] importedFiles = Directory.GetFiles(USBDEVINFO.variablen.emailpath + "\\icopy\\");
                // The file grid's hover tooltip is turned off and any shown tooltips are cleared
                // while imported attachments are in place.
                fileGrid.MouseHover -= new System.EventHandler(this.Tooltip_MouseHover);
                toolTip1.RemoveAll();

                // Flag checked below so a saved recipient selection is not replayed over an
                // imported message.
                messageImported = "1";

                foreach (string file in importedFiles)
                {
                    var fileName = Path.GetFileName(file);
                    var destFile = Path.Combine(USBDEVINFO.variablen.cryptpath, fileName);
                    // Attachments are copied into cryptpath with overwrite, replacing same-named
                    // files.
                    File.Copy(file, destFile, true);
                }
                if (messageTextBox.Text.Length > 0) { messageTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message3"); }

                deletePending = true;
                // Deleting the imported attachment copies is retried while an IOException occurs
                // (a copy still open elsewhere), every 100 ms for up to 5 s; a copy still locked
                // then stays in icopy. Other exceptions are not caught.
                int deleteTries = 0;
                while (deletePending)
                    try
                    {
                        Array.ForEach(Directory.GetFiles(USBDEVINFO.variablen.emailpath + "\\icopy\\"), File.Delete);
                        deletePending = false;
                    }
                    catch (IOException)
                    {
                        deletePending = ++deleteTries < 50;
                        System.Threading.Thread.Sleep(100);
                    }
            }
            // Runs after an import as well, so messageTextBox ends up holding the decrypted stored
            // text, not the raw imported text.
            if (File.Exists(USBDEVINFO.variablen.cryptpath + "\\message.icrmsg"))
            {
                messageTextBox.Text = algorithm.algodec(ConfigEntries[3], File.ReadAllText(USBDEVINFO.variablen.cryptpath + "\\message.icrmsg"), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                if (messageTextBox.Text.Length > 0) { messageTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message3"); }
            }
            // The temp file holds a saved recipient selection. Its first line starts with a
            // company index. Each line then has either a person index, or "G" and a group index,
            // as its second field. Any error in this block abandons the replay silently.
            if (File.Exists(USBDEVINFO.variablen.cryptpath + "\\_temp" + encoder.ComputeHash(USBDEVINFO.variablen.loginname + USBDEVINFO.variablen.localkey).Substring(5, 11) + ".txt"))
            {
                try
                {
                    Firmenanzeige();
                    string[] lines;
                    string firstLineDone;
                    string[] words;
                    firstLineDone = "0";
                    lines = File.ReadAllLines(USBDEVINFO.variablen.cryptpath + "\\_temp" + encoder.ComputeHash(USBDEVINFO.variablen.loginname + USBDEVINFO.variablen.localkey).Substring(5, 11) + ".txt");

                    // Skipped when a message was imported in this start.
                    if (messageImported == "" && File.Exists(USBDEVINFO.variablen.cryptpath + "\\_temp" + encoder.ComputeHash(USBDEVINFO.variablen.loginname + USBDEVINFO.variablen.localkey).Substring(5, 11) + ".txt"))
                    {

                        foreach (string line in lines)
                        {
                            words = line.Split(',');

                            // Only the first line sets the company. The same line is still handled
                            // as a person or group line below.
                            if (firstLineDone == "0")
                            {
                                this.companyListBox.SelectedIndex = Convert.ToInt32(words[0]);
                                companyIndex = companyListBox.SelectedIndex;
                                string[] companyFields = USBDEVINFO.variablen.firmarray[companyIndex].Split(',');
                                // Unless usballow is "1", the selected company's entry supplies
                                // usbkdnr (field 1) and localpp (field 2) from firmarray.
                                if (USBDEVINFO.variablen.usballow != "1")
                                {
                                    USBDEVINFO.variablen.usbkdnr = companyFields[1];
                                    USBDEVINFO.variablen.localpp = companyFields[2];
                                }

                                // The group double-click handler is called directly with 0 as
                                // sender, before persons and groups are selected.
                                this.listBox_dashboard_schlüsselgruppe_DoubleClick(0, EventArgs.Empty);

                                firstLineDone = "1";
                                listBox_dashboard_gruppe.ClearSelected();
                            }

                            if (words[0] != "G")
                            {
                                try
                                {
                                    // Indexes that fail to parse or are out of range are skipped
                                    // one line at a time.
                                    this.listBox_dashboard_personen.SetSelected(Convert.ToInt32(words[1]), true);
                                }
                                catch
                                {
                                }

                            }
                            else
                            {
                                try
                                {
                                    this.listBox_dashboard_gruppe.SetSelected(Convert.ToInt32(words[1]), true);
                                    // The matching fakegroups item has its last two characters
                                    // replaced by ",1". Example: "Sales,0" becomes "Sales,1".
                                    listBox_dashboard_fakegroups.Items[Convert.ToInt32(words[1])] = listBox_dashboard_fakegroups.Items[Convert.ToInt32(words[1])].ToString().Substring(0, listBox_dashboard_fakegroups.Items[Convert.ToInt32(words[1])].ToString().Length - 2) + ",1";
                                }
                                catch
                                {
                                }

                            }
                        }
                        // After the company handler runs, the group selection is cleared and only
                        // the "G" lines are applied again, so those groups are selected when
                        // ConfirmRecipients is called.
                        OnCompanySelectedIndexChanged(0, null);

                        listBox_dashboard_gruppe.ClearSelected();
                        foreach (string line in lines)
                        {
                            words = line.Split(',');

                            if (words[0] == "G")
                            {
                                try
                                {
                                    this.listBox_dashboard_gruppe.SetSelected(Convert.ToInt32(words[1]), true);
                                    listBox_dashboard_fakegroups.Items[Convert.ToInt32(words[1])] = listBox_dashboard_fakegroups.Items[Convert.ToInt32(words[1])].ToString().Substring(0, listBox_dashboard_fakegroups.Items[Convert.ToInt32(words[1])].ToString().Length - 2) + ",1";
                                }
                                catch
                                {
                                }

                            }

                        }
                        ConfirmRecipients(0, EventArgs.Empty);
                    }
                }
                catch
                {
                }
            }
            // Registered after all constructor work, so MainForm_Load sees the state prepared
            // above.
            Load += new EventHandler(MainForm_Load);
            CurrentUserLabel.Text = "    " + USBDEVINFO.variablen.currentuser;
            // Names longer than 40 characters, counting the four leading spaces, are cut to 40 and
            // end with "...", 43 characters in all.
            if (CurrentUserLabel.Text.Length > 40) { CurrentUserLabel.Text = StringHelper.Left(CurrentUserLabel.Text, 40) + "..."; }
            // Right-aligns the label so its right edge sits at x = 910.
            CurrentUserLabel.Left = 920 - CurrentUserLabel.Width - 10;
            // The default auth code is the first 5 characters of the localkey hash; fakestickkey
            // and localstickkey get the same value.
            authCodeLabel.Text = StringHelper.Left(encoder.ComputeHash(USBDEVINFO.variablen.localkey), 5);
            USBDEVINFO.variablen.fakestickkey = StringHelper.Left(encoder.ComputeHash(USBDEVINFO.variablen.localkey), 5);
            USBDEVINFO.variablen.localstickkey = StringHelper.Left(encoder.ComputeHash(USBDEVINFO.variablen.localkey), 5);
            // A licence code longer than one character replaces the shown code and fakestickkey,
            // while localstickkey keeps the hash prefix.
            if (USBDEVINFO.variablen.licensesplit[0].Length > 1)
            {
                authCodeLabel.Text = USBDEVINFO.variablen.licensesplit[0];
                USBDEVINFO.variablen.fakestickkey = USBDEVINFO.variablen.licensesplit[0];
                USBDEVINFO.variablen.localstickkey = StringHelper.Left(encoder.ComputeHash(USBDEVINFO.variablen.localkey), 5);
            }
            // The TS start mode or a licence code removes the contacts tab and moves the remaining
            // labels into a shorter layout.
            if (USBDEVINFO.variablen.appstart == "TS" || USBDEVINFO.variablen.licensesplit[0].Length > 1)
            {
                mainTabControl.TabPages.Remove(ContactsTabPage);
                ProgressLabel.Visible = false;
                DescriptionLabel.Visible = false;
                StateLabel.Visible = false;
                ErrorMessageLabel.Visible = false;
                SuccessLabel.Visible = false;
                WarningLabel.Visible = false;
                NoticeLabel.Visible = false;
                BannerLabel.Visible = false;
                FooterLabel.Visible = false;
                SubtitleLabel.Visible = false;
                DetailLabel.Visible = false;
                ErrorLabel.Visible = false;
                HintLabel.Top = 170;
                HintLabel.Left = 50;
                FooterLabel.Top = 170;
                FooterLabel.Left = 50;
                CaptionLabel.Top = 170;
                CaptionLabel.Left = 350;
                // With a licence code but not in TS mode, a second row at y = 230 is laid out,
                // showing ProgressLabel and ErrorLabel.
                if (USBDEVINFO.variablen.appstart != "TS")
                {
                    WarningLabel.Top = 230;
                    WarningLabel.Left = 50;
                    WarningLabel.Visible = false;
                    ProgressLabel.Top = 230;
                    ProgressLabel.Left = 350;
                    ProgressLabel.Visible = true;
                    ErrorLabel.Top = 230;
                    ErrorLabel.Left = 50;
                    ErrorLabel.Visible = true;
                }
            }
            string res;
            if (USBDEVINFO.variablen.appstart == "TS")
            {
                // In TS mode the station code comes from the System table. Each row overwrites the
                // label and localstickkey, so the last row wins.
                res = database.ExecuteQuery("Select * from System");
                if (res == "OK")
                {
                    foreach (System.Data.DataRow myRow in USBDEVINFO.variablen.ds.Tables[0].Rows)
                    {
                        authCodeLabel.Text = myRow["SC"].ToString();
                        USBDEVINFO.variablen.localstickkey = myRow["SC"].ToString();
                    }
                }
                else
                {
                    MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgBox_dberror"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                    // A failed query ends the process with exit code 1 after the warning.
                    Environment.Exit(1);
                }
            }
            treeView_kontakte_verwalten.Width = 480;
            treeView_kontakte_verwalten.Height = 209;
            // These controls start off-screen at x = -300 and the panels collapsed to height 0.
            ArrowLabel.Left = -300;
            FilterTextBox.Left = -300;
            ListPanel.Left = -300;
            ClientPanel.Height = 0;
            KeyGroupPanel.Height = 0;
            ContactPanel.Height = 0;
            GroupPanel.Height = 0;
            ArchivePanel.Height = 0;
            AttachmentPanel.Height = 0;
            EncryptPanel.Height = 0;
            DecryptPanel.Height = 0;
            StatusPanel.Height = 0;
            SyncPanel.Height = 0;
            ReceivePanel.Height = 0;
            UploadPanel.Height = 0;
            SettingsPanel.Height = 0;
            LoginPanel.Height = 0;
            // usballow "1" shows the size, count, header, name and date labels; "2" hides the
            // admin hints and several of them.
            if (USBDEVINFO.variablen.usballow == "1")
            {
                SizeLabel.Visible = true;
                CountLabel.Visible = true;
                HeaderLabel.Visible = true;
                NameLabel.Visible = true;
                DateLabel.Visible = true;
            }
            if (USBDEVINFO.variablen.usballow == "2")
            {
                AdminHintLabel1.Visible = false;
                AdminHintLabel2.Visible = false;
                SizeLabel.Visible = false;
                CountLabel.Visible = false;
                NameLabel.Visible = false;
            }
            // TS mode or a licence code hides the same labels as usballow "2", overriding the "1"
            // case above.
            if (USBDEVINFO.variablen.appstart == "TS" || USBDEVINFO.variablen.licensesplit[0].Length > 1)
            {
                AdminHintLabel1.Visible = false;
                AdminHintLabel2.Visible = false;
                SizeLabel.Visible = false;
                CountLabel.Visible = false;
                NameLabel.Visible = false;
            }
            StationIdLabel.Text = "alneVia® App | alneVia® StationID: " + USBDEVINFO.variablen.localkey;
            // The form is shown before the dashboard, help view and start checks run, and before
            // Firmenanzeige in STICK mode.
            this.Show();

            Dashboardstart();
            InitHelpView();
            Startbedingungen_INFO();
            if (USBDEVINFO.variablen.appstart == "STICK")
            {
                Firmenanzeige();
            }

        }

        private static void OnProcessExit(object sender, EventArgs e)
        {
            // Only in TS mode with a known user ID is the user's TTL cleared. Single quotes in the
            // ID are doubled for the SQL literal, and failures are ignored.
            if (USBDEVINFO.variablen.appstart == "TS" && USBDEVINFO.variablen.dbID != "")
            {
                try
                {
                    // A new Database is created here because the handler is static and cannot use
                    // the form's instance.
                    Database exitDatabase = new Database();
                    exitDatabase.ExecuteQuery("Update Users set  TTL = '' where ID = '" + USBDEVINFO.variablen.dbID.Replace("'", "''") + "'");
                }
                catch
                {
                }
            }
        }

        public void Tooltip_MouseHover(object sender, EventArgs e)
        {
            // Tooltips are shown only when the tooltip setting is "0".
            if (USBDEVINFO.variablen.tooltip == "0")
            {
                Control ctr = ((Control)sender);
                // tippart is set from the hovered control's name before language() runs; tiptitle
                // and tiptext are read after that call.
                tippart = ctr.Name;
                language();

                if (toolTip1 != null)
                {
                    // The previous tooltip is disposed and replaced on each hover, so balloon
                    // settings start fresh every time.
                    toolTip1.Dispose();
                    toolTip1 = new ToolTip();

                }

                toolTip1.RemoveAll();
                toolTip1.IsBalloon = true;
                toolTip1.BackColor = Color.White;
                toolTip1.ToolTipTitle = tiptitle;
                toolTip1.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;

                // The search includes nested controls, and the first control with the sender's
                // name is used as the anchor.
                Control control = this.Controls.Find(tippart, true)[0];
                // The balloon appears at the control's centre and shows for tiptimeout
                // milliseconds.
                toolTip1.Show(tiptext, control, control.Width / 2, control.Height / 2, tiptimeout);
            }
        }

        private void OnIdleTimerTick(object sender, System.EventArgs e)
        {
            uint idleTime = Klasssen.timeout.GetIdleTime();
            // When the idle time from GetIdleTime exceeds 500000, the current message text is
            // saved encrypted with ConfigEntries[5] and the process exits with code 1.
            if (idleTime > 500000)
            {
                File.WriteAllText(USBDEVINFO.variablen.cryptpath + "\\message.icrmsg", algorithm.algoenc(ConfigEntries[5], messageTextBox.Text, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", ""));
                Environment.Exit(1);
            }
        }

    }
}
