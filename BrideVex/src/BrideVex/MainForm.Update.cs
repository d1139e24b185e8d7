/*
 * Checks a server for a newer program version and, if the user agrees, shows the changelog,
 * downloads update.exe into a fresh temp folder and hands over to a separate updater before ending
 * the process; the same partial form also switches an idle watchdog on and off and shows help
 * pages. The update check posts the current version and a ComputeHash value over license fields,
 * then branches on the first comma field of the reply. Each accepted branch disables the tabs,
 * fetches the changelog through GetChangelogResponse and calls DownloadFile. DownloadFile starts
 * an asynchronous WebClient transfer whose progress and completion handlers run through
 * windowContext; completion stores the encrypted version and date in the ini file, launches
 * startme.exe and exits. State passes between these steps through USBDEVINFO.variablen:
 * Updateveranddate and updatetemppath are set before the download and read again in the completion
 * handler.
 */
using System;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;
using BrideVex;
using App.Helpers;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using BrideVex.Properties;
using AlneViaUpdate;



namespace BrideVex
{
    public partial class MainForm : MetroForm
    {
        /// <summary>
        /// The reply from imqupdate.php is read as comma fields: [0] a status word, [1] a version
        /// (or two versions joined by '|' for SNEWER and SSAME), [2] a date and [3] a download
        /// token. For example "NEWER,5.2,d,t" offers version 5.2, loads changelog V5 and downloads
        /// with token t. The status words are tested one after another, but field 0 holds a single
        /// word, so at most one branch runs.
        /// </summary>
        public void metroTile_optionen_update_start_Click(object sender, EventArgs e)
        {
            // auf aktualisierungen prüfen.
            string upddata = null;
            // The box is placed and sized before any network call because the accepted branches
            // below fill it with the changelog and make it visible.
            ForwardTextBox.Width = 300;
            ForwardTextBox.Height = 280;
            ForwardTextBox.Left = 600;
            ForwardTextBox.Top = 200;
            Algo.GetAlgorithm algo = new Algo.GetAlgorithm();
            string[] serieparts = USBDEVINFO.variablen.pinnum.Split(',');
            var http = new WebPoster();
            var gv = new HashHelper();
            var ini = new IniFile(USBDEVINFO.variablen.inipath);
            // alte version holen
            string version = USBDEVINFO.variablen.Workversion;
            
            // The auth value is ComputeHash over a fixed prefix, licensesplit[0], localkey,
            // keyserial and usbkdnr, joined with no separators.
            string sendheader = gv.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.licensesplit[0] + USBDEVINFO.variablen.localkey + USBDEVINFO.variablen.keyserial + USBDEVINFO.variablen.usbkdnr );
            // Any license type other than "1" is replaced: the hash is computed again with "2" as
            // the type and without usbkdnr, so type "3" is sent exactly as type "2" would be.
            if (USBDEVINFO.variablen.licensesplit[0] != "1")
            {
                string licensetype = "2"; // fixed
               sendheader = gv.ComputeHash("SALT_PLACEHOLDER" + licensetype + USBDEVINFO.variablen.localkey + USBDEVINFO.variablen.keyserial );
                
            }
            try
            {
                // Any exception from the post leaves upddata null, which the next check turns into
                // the update error message, so a network failure never reaches the parsing below.
                upddata = http.PostData(USBDEVINFO.variablen.httpurl + "/imqupdate.php", "version=" + version + "&auth=imq&daten=" +sendheader);
                
            }
            catch
            {
            }
            if ((upddata == null)||(upddata==""))
            {
                // Null and empty replies both end the check here, with nothing in the UI changed
                // except the box geometry.
                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_updateerror"), "UPDERR", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                        
                return;
            }
            string[] upddatasplit = upddata.Split(',');
            // wenn fehlerwert 0, dann Versiondate nicht setzen, ist schon gesetzt
            if (upddata != "0,0")
            {
                // Every reply other than exactly "0,0" is expected to carry at least three fields,
                // because field 2 is read here and becomes Versiondate.
                USBDEVINFO.variablen.Versiondate = upddatasplit[2];
            }
            // NEWER: field 1 is a single version; declining the dialog leaves everything as it
            // was.
            if (upddatasplit[0] == "NEWER")
            {
                
                var result1 = MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_updstart1") + upddatasplit[1] + translator.ReadIniValueUtf8("MAINFORM", "msgBox_updstart2"), "CONFIRM", MessageBoxButtons.YesNo, MessageBoxIcon.Question, USBDEVINFO.variablen.buttons);

                if (result1 == DialogResult.Yes)
                {
                    // Stored as "version,date" and read again only when the download completes,
                    // where it is encrypted into the ini file.
                    USBDEVINFO.variablen.Updateveranddate = upddatasplit[1] + "," + upddatasplit[2];
                    var randomStrings = new AlneViaUpdate.RandomStringFactory();
                    // The tabs stay disabled until GetChangelogResponse fails, DownloadFile stops
                    // after its speed test, or the download fails or is cancelled; a successful
                    // download exits the process instead.
                    mainTabControl.Enabled = false;
                    ArchiveProgressBar.Visible = true;
                    ArchiveProgressBar.Enabled = true;
                    // ChangeLog als erstes holen und anzeigen
                    string url = USBDEVINFO.variablen.updurl + "/download.php?txt=V" + upddatasplit[1].Split('.')[0];
                    // Create a request object
                    Uri uri = new Uri(url);

                    // Open/read URL
                    WebRequest request = WebRequest.Create(uri);
                    // The changelog name uses only the part before the first dot: version 5.2.1
                    // requests download.php?txt=V5. A null response means GetChangelogResponse has
                    // already shown the error and re-enabled the tabs.
                    WebResponse response = GetChangelogResponse(request);
                    if (response == null) return;
                    Stream stream = response.GetResponseStream();
                    // The changelog bytes are decoded with Encoding.Default, the platform's
                    // default text encoding.
                    StreamReader sr = new StreamReader(stream, System.Text.Encoding.Default);
                    string changelog = sr.ReadToEnd();
                    sr.Close();
                    response.Close();
                   ForwardTextBox.Text = changelog;
                    ForwardTextBox.Visible = true;
                    // update.exe download bekommt neuen namen
                    string tempFolderName = randomStrings.CreateRandomString(10);
                    // name for temp home
                    USBDEVINFO.variablen.updatetemppath = Path.GetTempPath() + tempFolderName;
                    // Path.GetTempPath ends with a directory separator, so appending the 10 random
                    // characters gives a new subfolder directly under the temp folder; it later
                    // holds unrar.exe, update.exe and the "1" subfolder.
                    Directory.CreateDirectory(USBDEVINFO.variablen.updatetemppath);
                    // create unrar here
                    string unrar = USBDEVINFO.variablen.updatetemppath + @"\unrar.exe";
                    // The unrar tool is written from embedded resources before the download
                    // starts, into the folder later passed to the updater.
                    File.WriteAllBytes(unrar, Resources.UnRAR);
                    // Field 3 is the token the download URL carries; DownloadFile returns once the
                    // transfer has started, so this handler finishes while the file is still
                    // arriving.
                    DownloadFile(USBDEVINFO.variablen.updurl + "/download.php?token=" + upddatasplit[3] + "&version=" + upddatasplit[1], USBDEVINFO.variablen.updatetemppath + @"\update.exe");
                }
            }
            if (upddatasplit[0] == "SAME")
            {
                
                // SAME: the installed version is current, so only an information message is shown.
                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_noupdate"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
            }
            if(upddatasplit[0]=="SNEWER")
            {
                // SNEWER: the upgrade dialog offers the second '|' part and, if that is declined,
                // a normal update to the first; "5.4|6.0" offers 6.0, then 5.4.
                string[] snsplit = upddatasplit[1].Split('|');
                var result2 = MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_upgrstart1") + snsplit[1] + translator.ReadIniValueUtf8("MAINFORM", "msgBox_upgrstart2"), "+++ U P G R A D E +++", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);

                if (result2 == DialogResult.Yes)
                {
                    USBDEVINFO.variablen.Updateveranddate = snsplit[1] + "," + upddatasplit[2];
                    var randomStrings = new AlneViaUpdate.RandomStringFactory();
                    mainTabControl.Enabled = false;
                    ArchiveProgressBar.Visible = true;
                    ArchiveProgressBar.Enabled = true;
                    // ChangeLog als erstes holen und anzeigen
                    string url = USBDEVINFO.variablen.updurl + "/download.php?txt=V" + snsplit[1].Split('.')[0];
                    // Create a request object
                    Uri uri = new Uri(url);

                    // Open/read URL
                    WebRequest request = WebRequest.Create(uri);
                    WebResponse response = GetChangelogResponse(request);
                    if (response == null) return;
                    Stream stream = response.GetResponseStream();
                    StreamReader sr = new StreamReader(stream, System.Text.Encoding.Default);
                    string changelog = sr.ReadToEnd();
                    sr.Close();
                    response.Close();
                    ForwardTextBox.Text = changelog;
                    ForwardTextBox.Visible = true;
                    // update.exe download bekommt neuen namen
                    string tempFolderName = randomStrings.CreateRandomString(10);
                    // name for temp home
                    USBDEVINFO.variablen.updatetemppath = Path.GetTempPath() + tempFolderName;
                    Directory.CreateDirectory(USBDEVINFO.variablen.updatetemppath);
                    // create unrar here
                    string unrar = USBDEVINFO.variablen.updatetemppath + @"\unrar.exe";
                    File.WriteAllBytes(unrar, Resources.UnRAR);
                    DownloadFile(USBDEVINFO.variablen.updurl + "/download.php?token=" + upddatasplit[3] + "&version=" + snsplit[1], USBDEVINFO.variablen.updatetemppath + @"\update.exe");
                }
                if(result2==DialogResult.No)
                {
                    // The second offer reuses the normal update texts and the same date and token
                    // fields; only the version differs.
                    var result3 = MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_updstart1") + snsplit[0] + translator.ReadIniValueUtf8("MAINFORM", "msgBox_updstart2"), "CONFIRM", MessageBoxButtons.YesNo, MessageBoxIcon.Question, USBDEVINFO.variablen.buttons);

                    if (result3 == DialogResult.Yes)
                    {
                        USBDEVINFO.variablen.Updateveranddate = snsplit[0] + "," + upddatasplit[2];
                        var randomStrings = new AlneViaUpdate.RandomStringFactory();
                        mainTabControl.Enabled = false;
                        ArchiveProgressBar.Visible = true;
                        ArchiveProgressBar.Enabled = true;
                        // ChangeLog als erstes holen und anzeigen
                        string url = USBDEVINFO.variablen.updurl + "/download.php?txt=V" + snsplit[0].Split('.')[0];
                        // Create a request object
                        Uri uri = new Uri(url);

                        // Open/read URL
                        WebRequest request = WebRequest.Create(uri);
                        WebResponse response = GetChangelogResponse(request);
                        if (response == null) return;
                        Stream stream = response.GetResponseStream();
                        StreamReader sr = new StreamReader(stream, System.Text.Encoding.Default);
                        string changelog = sr.ReadToEnd();
                        sr.Close();
                        response.Close();
                        ForwardTextBox.Text = changelog;
                        ForwardTextBox.Visible = true;
                        // update.exe download bekommt neuen namen
                        string tempFolderName = randomStrings.CreateRandomString(10);
                        // name for temp home
                        USBDEVINFO.variablen.updatetemppath = Path.GetTempPath() + tempFolderName;
                        Directory.CreateDirectory(USBDEVINFO.variablen.updatetemppath);
                        // create unrar here
                        string unrar = USBDEVINFO.variablen.updatetemppath + @"\unrar.exe";
                        File.WriteAllBytes(unrar, Resources.UnRAR);
                        DownloadFile(USBDEVINFO.variablen.updurl + "/download.php?token=" + upddatasplit[3] + "&version=" + snsplit[0], USBDEVINFO.variablen.updatetemppath + @"\update.exe");
                    }
                }
            }
            if (upddatasplit[0] == "SSAME")
            {
                // SSAME: only an upgrade to the second '|' part is offered, and declining it is
                // reported the same way as having no update.
                var ssplit = upddatasplit[1].Split('|');

                var result2 = MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_upgrstart1") + ssplit[1] + translator.ReadIniValueUtf8("MAINFORM", "msgBox_upgrstart2"), "+++ U P G R A D E +++", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);

                if (result2 == DialogResult.Yes)
                {
                    USBDEVINFO.variablen.Updateveranddate = ssplit[1] + "," + upddatasplit[2];
                    var randomStrings = new AlneViaUpdate.RandomStringFactory();
                    mainTabControl.Enabled = false;
                    ArchiveProgressBar.Visible = true;
                    ArchiveProgressBar.Enabled = true;
                    // ChangeLog als erstes holen und anzeigen
                    string url = USBDEVINFO.variablen.updurl + "/download.php?txt=V" + ssplit[1].Split('.')[0];
                    // Create a request object
                    Uri uri = new Uri(url);

                    // Open/read URL
                    WebRequest request = WebRequest.Create(uri);
                    WebResponse response = GetChangelogResponse(request);
                    if (response == null) return;
                    Stream stream = response.GetResponseStream();
                    StreamReader sr = new StreamReader(stream, System.Text.Encoding.Default);
                    string changelog = sr.ReadToEnd();
                    sr.Close();
                    response.Close();
                    ForwardTextBox.Text = changelog;
                    ForwardTextBox.Visible = true;
                    // update.exe download bekommt neuen namen
                    string tempFolderName = randomStrings.CreateRandomString(10);
                    // name for temp home
                    USBDEVINFO.variablen.updatetemppath = Path.GetTempPath() + tempFolderName;
                    Directory.CreateDirectory(USBDEVINFO.variablen.updatetemppath);
                    // create unrar here
                    string unrar = USBDEVINFO.variablen.updatetemppath + @"\unrar.exe";
                    File.WriteAllBytes(unrar, Resources.UnRAR);
                    DownloadFile(USBDEVINFO.variablen.updurl + "/download.php?token=" + upddatasplit[3] + "&version=" + ssplit[1], USBDEVINFO.variablen.updatetemppath + @"\update.exe");
                }
                if (result2 == DialogResult.No)
                {
                    MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_noupdate"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
                }

            }
            if (upddatasplit[0] == "NOTALLOWED")
            {
                // NOTALLOWED: field 2 is appended to the expiry message and nothing is downloaded.
                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_expired") + upddatasplit[2], "EXPIRED", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);

            }
        }
        // The changelog request of an update; when the server cannot be reached or answers with
        // an error the update ends as a failed request does: its message, the tabs usable again.
        private WebResponse GetChangelogResponse(WebRequest request)
        {
            try
            {
                return request.GetResponse();
            }
            catch (WebException)
            {
                // The caller disabled the tabs and showed the progress bar just before this
                // request, so both are restored here.
                mainTabControl.Enabled = true;
                ArchiveProgressBar.Visible = false;
                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_updateerror"), "UPDERR", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                // Null is what each caller checks for to return without reading a stream.
                return null;
            }
        }
        /// <summary>
        /// Runs a speed check first, then starts the transfer asynchronously and returns at once;
        /// OnDownloadProgressChanged and OnDownloadFileCompleted carry on from there.
        /// </summary>
        public void DownloadFile(string urlAddress, string location)
        {
            // WebClient raises its progress and completion events through the
            // SynchronizationContext that is current when the async download starts, so setting
            // windowContext here makes both handlers run on it.
            SynchronizationContext.SetSynchronizationContext(windowContext);
            using (DownloadClient = new WebClient())
            {
                SpeedTester speed = new SpeedTester();
               
                int speedwarten = speed.RunSpeedTest();

                // A result of 0 ends the update before any transfer: the tabs come back and the
                // changelog box is hidden.
                if (speedwarten==0)
                {
                    // nicht weitermachen abbrechen
                    MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_slow"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                    mainTabControl.Enabled = true;
                    ForwardTextBox.Visible = false;
                    return;
                }
                
                // Each call creates a new client, so each download has both handlers attached
                // exactly once.
                DownloadClient.DownloadFileCompleted += new AsyncCompletedEventHandler(OnDownloadFileCompleted);
                DownloadClient.DownloadProgressChanged += OnDownloadProgressChanged;

                Uri uri = urlAddress.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                         ? new Uri(urlAddress)
                         : new Uri("https://" + urlAddress);

                // The stopwatch runs during the transfer and is reset in OnDownloadFileCompleted.
                downloadStopwatch.Start();

                try
                {
                    DownloadClient.DownloadFileAsync(uri, location);
                }
                catch (Exception ex)
                {
                    // Only errors raised while starting the transfer land here; failures during
                    // the transfer arrive in OnDownloadFileCompleted as e.Error.
                    MetroMessageBox.Show(Form.ActiveForm, "REQUEST ERROR" + Environment.NewLine + ex.Message, "HTTPERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                }
            }
        }
        private void OnDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100, so the bar's Minimum and Maximum must cover
            // that range or the Value setter throws.
            ArchiveProgressBar.Value = e.ProgressPercentage;
           
        }
        private void OnDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Reset stops the stopwatch and sets it back to zero for the next download.
            downloadStopwatch.Reset();
            // A cancelled download re-enables the tabs without a message, while a failed one also
            // shows the update error; in both cases nothing is launched and the program keeps
            // running.
            if (e.Cancelled || e.Error != null)
            {
                // abgebrochen oder fehlgeschlagen.
                mainTabControl.Enabled = true;
                if (e.Error != null) MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_updateerror"), "UPDERR", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                return;
            }

            FileInfo info = new FileInfo(USBDEVINFO.variablen.updatetemppath + @"\update.exe");
            double size = info.Length;
            // Bytes are divided by 1,048,576 and rounded by the '#' pattern: 5,767,168 bytes is
            // 5.5 MB and gives "6 "; below half a megabyte the pattern prints no digits, only the
            // trailing space.
            var size1 = string.Format("{0:#} ", size / (1024 * 1024)); // mb des updates
            // The "1" subfolder is created beside update.exe, inside the temp folder that is later
            // passed to the updater.
            string  decompusingpath = USBDEVINFO.variablen.updatetemppath + @"\1";
            // create own dir for unrar utility (temp)
            Directory.CreateDirectory(decompusingpath);

            Algo.GetAlgorithm algo = new Algo.GetAlgorithm();
            string[] serieparts = USBDEVINFO.variablen.pinnum.Split(',');
            var ini = new IniFile(USBDEVINFO.variablen.inipath);
            // write version/date into ini file
            string lastvalue = algo.algoenc(serieparts[0], USBDEVINFO.variablen.Updateveranddate, USBDEVINFO.variablen.localkey, "SALT_PLACEHOLDER", "", "");
            // The version and date chosen in the dialog go through algoenc with the first comma
            // field of pinnum, localkey and the fixed prefix, and the result is stored as VInfo in
            // the license section before the process ends.
            ini.WriteIniValue("license", "VInfo", lastvalue);
            // the updater updates the folder it lies in (beside alneVia.exe); it finds it from its own path, so that path uses the system's separator
            string startme = Path.Combine(USBDEVINFO.variablen.curdir, "startme.exe");
            // The updater is written from embedded resources into curdir, replacing any
            // startme.exe already there.
            File.WriteAllBytes(startme, Resources.upd);
            // The single argument joins the temp folder and curdir with '#', temp folder first,
            // for example C:\Temp\abc1234567#C:\Prog; Environment.Exit(1) then ends this process
            // with exit code 1 right after the updater starts.
            Process.Start(startme, USBDEVINFO.variablen.updatetemppath + "#" + USBDEVINFO.variablen.curdir);
            // software should die.
            Environment.Exit(1);
            
        }
        // watchdog aktivieren /deaktivieren
        private void OnWatchdogCheckedChanged(object sender, EventArgs e)
        {

            // The two branches differ only in starting or stopping idleTimer, the "1" or "0"
            // stored under LOCK/watchdog in lock.ini, and the text key of the confirmation label.
            if (watchdogCheckBox.Checked)
            {
                // einschalten
                idleTimer.Start();
                // UserPath is joined to "lock.ini" without a separator, so it has to end in one.
                var inifile = new IniFile(USBDEVINFO.variablen.UserPath + @"lock.ini");
                inifile.WriteIniValue("LOCK", "watchdog", "1");
                // A new label is built for each toggle and removed after the pause, so none stays
                // on the form.
                Label labelcenter = new Label();
                this.Controls.Add(labelcenter); // fügt das Steuerelement dem aktivem Fenster hinzu
                labelcenter.Visible = true;
                labelcenter.Show();
                labelcenter.BringToFront();// Steuerelement im Vordergrund anzeigen
                labelcenter.Parent = this; //verschachteln von Steuerelementen
                labelcenter.Font = new Font("Segoe UI", 12, FontStyle.Bold);
                labelcenter.ForeColor = Color.White;
                labelcenter.BackColor = Color.FromArgb(71, 164, 71); ;
                labelcenter.Text = translator.ReadIniValueUtf8("MAINFORM", "msgBox__toactive");
                labelcenter.TextAlign = ContentAlignment.MiddleCenter;
                labelcenter.Width = 480;
                labelcenter.Height = 55;
                labelcenter.Location = new Point(405, 205);
                // DoEvents paints the label before Thread.Sleep blocks the UI thread for 1200 ms;
                // the form does not respond during that pause.
                Application.DoEvents();
                Thread.Sleep(1200);
                labelcenter.Hide();
                this.Controls.Remove(labelcenter);
            }
            else
            {
                // ausschalten
                idleTimer.Stop();
                var inifile = new IniFile(USBDEVINFO.variablen.UserPath + @"lock.ini");
                inifile.WriteIniValue("LOCK", "watchdog", "0");
                Label labelcenter = new Label();
                this.Controls.Add(labelcenter); // fügt das Steuerelement dem aktivem Fenster hinzu
                labelcenter.Visible = true;
                labelcenter.Show();
                labelcenter.BringToFront();// Steuerelement im Vordergrund anzeigen
                labelcenter.Parent = this; //verschachteln von Steuerelementen
                labelcenter.Font = new Font("Segoe UI", 12, FontStyle.Bold);
                labelcenter.ForeColor = Color.White;
                labelcenter.BackColor = Color.FromArgb(71, 164, 71); ;
                labelcenter.Text = translator.ReadIniValueUtf8("MAINFORM", "msgBox__toinactive");
                labelcenter.TextAlign = ContentAlignment.MiddleCenter;
                labelcenter.Width = 480;
                labelcenter.Height = 55;
                labelcenter.Location = new Point(405, 205);
                Application.DoEvents();
                Thread.Sleep(1200);
                labelcenter.Hide();
                this.Controls.Remove(labelcenter);
            }
        }
        // 1 menüpunkt
        private void InitHelpView()
        {
            // Sets the first help page: the first headline, ReceiveCountLabel in the darker blue
            // (23,135,192) and the other two labels in the light blue (190,222,236) that marks
            // them as not current.
            ReadyLabel.Text = translator.ReadIniValueUtf8("HILFE", "label_hilfe_headline1");
            ReceiveCountLabel.BackColor = Color.FromArgb(23, 135, 192);
            ReceiveDateLabel.BackColor = Color.FromArgb(190, 222, 236);
            ReceiveSenderLabel.BackColor = Color.FromArgb(190, 222, 236);
            var hilfebox_empf = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_kap = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_zugang = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_admin = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_spez = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_opt = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_wizzard = new MetroFramework.Animation.ExpandAnimation();
            // Height 350 opens a panel and height 0 collapses it; both keep width 480.
            Size hilf_v = new Size(480, 350);
            Size hilf_h = new Size(480, 0);
            // StatusPanel opens to 480×350 while SyncPanel and ReceivePanel close to 480×0, each
            // with a linear transition.
            hilfebox_kap.Start(StatusPanel, hilf_v, MetroFramework.Animation.TransitionType.Linear, 30);
            hilfebox_empf.Start(SyncPanel, hilf_h, MetroFramework.Animation.TransitionType.Linear, 30);
            hilfebox_zugang.Start(ReceivePanel, hilf_h, MetroFramework.Animation.TransitionType.Linear, 30);
        }
        /// <summary>
        /// Shows the same first page as InitHelpView, and also turns on HeartbeatTimer and makes
        /// the three hint labels visible.
        /// </summary>
        private void ShowHelpPageOne(object sender, EventArgs e)
        {
            // immer 1.Menüpunkt.
            HeartbeatTimer.Enabled = true;
            HelpLabel.Visible = true;
            BlinkLabel.Visible = true;
            LinkHintLabel.Visible = true;
            ReadyLabel.Text = translator.ReadIniValueUtf8("HILFE", "label_hilfe_headline1");
            ReceiveCountLabel.BackColor = Color.FromArgb(23, 135, 192);
            ReceiveDateLabel.BackColor = Color.FromArgb(190, 222, 236);
            ReceiveSenderLabel.BackColor = Color.FromArgb(190, 222, 236);
            var hilfebox_empf = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_kap = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_zugang = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_admin = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_spez = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_opt = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_wizzard = new MetroFramework.Animation.ExpandAnimation();
            Size hilf_v = new Size(480, 350);
            Size hilf_h = new Size(480, 0);
            hilfebox_kap.Start(StatusPanel, hilf_v, MetroFramework.Animation.TransitionType.Linear, 30);
            hilfebox_empf.Start(SyncPanel, hilf_h, MetroFramework.Animation.TransitionType.Linear, 30);
            hilfebox_zugang.Start(ReceivePanel, hilf_h, MetroFramework.Animation.TransitionType.Linear, 30);
        }
        // kap. wählen
        private void ShowHelpPageTwo(object sender, EventArgs e)
        {
            HeartbeatTimer.Enabled = true;
            HelpLabel.Visible = true;
            BlinkLabel.Visible = true;
            LinkHintLabel.Visible = true;
            // Page two moves SyncPanel to (400, 50) before it opens, and gives the dark highlight
            // to ReceiveDateLabel.
            SyncPanel.Left = 400;
            SyncPanel.Top = 50;
            ReadyLabel.Text = translator.ReadIniValueUtf8("HILFE", "label_hilfe_headline2");
            ReceiveCountLabel.BackColor = Color.FromArgb(190, 222, 236);
            ReceiveDateLabel.BackColor = Color.FromArgb(23, 135, 192);
            ReceiveSenderLabel.BackColor = Color.FromArgb(190, 222, 236);
            var hilfebox_empf = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_kap = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_zugang = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_admin = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_spez = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_opt = new MetroFramework.Animation.ExpandAnimation();
            var hilfebox_wizzard = new MetroFramework.Animation.ExpandAnimation();
            Size hilf_v = new Size(480, 350);
            Size hilf_h = new Size(480, 0);
            // The sizes are swapped against page one: StatusPanel closes to 480×0 and SyncPanel
            // opens to 480×350.
            hilfebox_kap.Start(StatusPanel, hilf_h, MetroFramework.Animation.TransitionType.Linear, 30);
            hilfebox_empf.Start(SyncPanel, hilf_v, MetroFramework.Animation.TransitionType.Linear, 30);
            hilfebox_zugang.Start(ReceivePanel, hilf_h, MetroFramework.Animation.TransitionType.Linear, 30);
        }
    }
}
