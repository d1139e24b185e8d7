/*
 * Runs an updater window as a numbered step machine. RunStep appends a status message to
 * displayText and starts timer1, and each tick types one more character into label1; once the text
 * is fully shown, the tick advances step and calls RunStep again. The steps read the installed
 * alneVia.exe version, ask the server for a newer one, download it into a new temp folder, extract
 * it with an embedded unrar.exe and relaunch the application. A failure appends a message and sets
 * step to 49, so the next finished typing reaches 50, where the process exits.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.Diagnostics;
using System.Drawing;
using AlneViaUpdate;
namespace starter
{
    public class Form1 : Form
    {
        public const string salt = "SALT_PLACEHOLDER";
        public static string password = "PASSWORD_PLACEHOLDER";
        /// <summary>
        /// Setting this to 49 sends the machine to the exit handling at step 50 once the pending
        /// text has been typed.
        /// </summary>
        private int step;        
        /// <summary>
        /// The server's comma-separated reply; element 1 is the offered version, which step 6 reads
        /// again.
        /// </summary>
        private string[] updateInfo;
        private WebClient webClient;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// This is not reset when text is appended, so only the newly added part is typed out.
        /// </summary>
        private static int typedLength = 0;
        private string displayText = "";
        private string currentVersion = "";
        private string applicationDirectory = "";
        private string tempDirectory = "";
        /// <summary>
        /// Progress updates rebuild displayText from this snapshot, so each new percentage replaces
        /// the last one instead of being added below it.
        /// </summary>
        private string textBeforeProgress = "";
        /// <summary>
        /// Only step 9 sets this to "1"; step 50 checks it to decide whether to relaunch.
        /// </summary>
        private string restartApplication = "";
        private MetroFramework.Controls.MetroProgressBar metroProgressBar1;
        private StatusMessages statusMessages = new StatusMessages();
        private Stopwatch downloadStopwatch = new Stopwatch();
        public Form1()
        {
            InitializeComponent();
        }
        private void Form1_Load(object sender, EventArgs e)
        {
            timer1.Interval = 30;
            RunStep(step);
        }
        private string CheckInstalledVersion()
        {
            // This also sets applicationDirectory, which steps 8 and 50 depend on.
            applicationDirectory = Path.GetDirectoryName(Application.ExecutablePath);
            FileVersionInfo versionInfo = null;
            try
            {
                // Any exception here, such as one for a missing alneVia.exe, becomes "NO".
                versionInfo = FileVersionInfo.GetVersionInfo(applicationDirectory + "\\alneVia.exe");
            }
            catch
            {
                return "NO";
            }
            currentVersion = versionInfo.FileVersion;
            return "TRUE";
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Draws the typed prefix with an underscore as the cursor: for "OK" the label shows
            // "_", then "O_", then "OK_".
            label1.Text = displayText.Substring(0, typedLength) + "_";
            typedLength++;
            // The timer stops here and stays off after a step that does not turn it back on, such
            // as 7, which waits for download events.
            if (typedLength == displayText.Length + 1)
            {
                timer1.Enabled = false;
                step++;
                // Every path exits with code 1. When step 9 has run, the temp folder is deleted
                // and alneVia.exe is started first.
                if (step == 50)
                {
                    System.Threading.Thread.Sleep(5000);
                    if (restartApplication == "1")
                    {
                        (new DirectoryInfo(tempDirectory)).Delete(true);
                        Process p = new Process();
                        p.StartInfo.FileName = applicationDirectory + "\\alneVia.exe";
                        p.StartInfo.Arguments = "";
                        p.StartInfo.UseShellExecute = false;
                        p.StartInfo.CreateNoWindow = true;
                        p.Start();
                    }
                    Environment.Exit(1);
                }
                RunStep(step);
            }
        }
        private void RunStep(int stepNumber)
        {
            // This pause runs on the UI thread, so ticks and repainting also wait for it.
            System.Threading.Thread.Sleep(2000);
            switch (stepNumber)
            {
                case 0:
                    displayText = displayText + statusMessages.GetMessage(0);
                    timer1.Enabled = true;
                    break;
                case 1:
                    displayText = displayText + statusMessages.GetMessage(1);
                    timer1.Enabled = true;
                    break;
                case 2:
                    string versionCheckResult = CheckInstalledVersion();
                    if (versionCheckResult == "NO")
                    {
                        displayText = displayText + statusMessages.GetMessage(40);
                        timer1.Enabled = true;
                        step = 49;
                        return;
                    }
                    else if (versionCheckResult == "TM")
                    {
                        displayText = displayText + statusMessages.GetMessage(41);
                        timer1.Enabled = true;
                        step = 49;
                        return;
                    }
                    else if (versionCheckResult == "TRUE")
                    {
                        displayText = displayText + "\r\n" + statusMessages.GetMessage(2) + "\r\nVersion: " + currentVersion + "\r\n----- ";
                        timer1.Enabled = true;
                    }
                    else
                    {
                        displayText = displayText + "\r\nERROR#ERROR#ERROR ";
                        step = 49;
                        timer1.Enabled = true;
                        return;
                    }
                    break;
                case 3:
                    displayText = displayText + statusMessages.GetMessage(3);
                    timer1.Enabled = true;
                    break;
                case 4:
                    {
                        WebPoster poster = new WebPoster();
                        // An empty reply, which PostData returns on any web error, or a reply with
                        // no comma ends the run with message 9.
                        string response = poster.PostData(AlneViaUpdate.Resources.UpdateServer + "/imqupdate.php", "auth=imq&version=" + currentVersion);
                        if (response == "" || !response.Contains(","))
                        {
                            displayText = displayText + "\r\n" + statusMessages.GetMessage(9) + "\r\n-----\r\n";
                            timer1.Enabled = true;
                            step = 49;
                            return;
                        }
                        updateInfo = response.Split(',');
                        displayText = displayText + "\r\n" + statusMessages.GetMessage(4) + "\r\nNeue Version: " + updateInfo[1] + "\r\n-----\r\n";
                        // Versions are compared as integers with the dots removed: installed
                        // "1.2.3" becomes 123 and offered "1.2.4" becomes 124, so the update goes
                        // ahead, while an equal or lower number ends the run with message 45.
                        int installedVersionNumber = Convert.ToInt32(currentVersion.Replace(".", "").Trim());
                        int newVersionNumber = Convert.ToInt32(updateInfo[1].Replace(".", "").Trim());
                        if (newVersionNumber <= installedVersionNumber)
                        {
                            displayText = displayText + statusMessages.GetMessage(45);
                            step = 49;
                        }
                        timer1.Enabled = true;
                        break;
                    }
                case 5:
                    displayText = displayText + statusMessages.GetMessage(5);
                    timer1.Enabled = true;
                    break;
                case 6:
                    {
                        RandomStringFactory randomStringFactory = new RandomStringFactory();

                        // A new, randomly named folder in the temp path holds unrar.exe and the
                        // download.
                        string folderName = randomStringFactory.CreateRandomString(10);
                        tempDirectory = Path.GetTempPath() + folderName;
                        Directory.CreateDirectory(tempDirectory);
                        string unrarPath = tempDirectory + "\\unrar.exe";
                        File.WriteAllBytes(unrarPath, AlneViaUpdate.Resources.UnrarBinary);
                        displayText = displayText + statusMessages.GetMessage(6);
                        timer1.Enabled = true;
                        textBeforeProgress = displayText;
                        // Only the part of the version before the first '|' goes into the URL, so
                        // "1.2.4|x" sends "1.2.4". The download runs asynchronously, and its event
                        // handlers take over control of step.
                        DownloadFile(AlneViaUpdate.Resources.UpdateServer + "/download.php?version=" + updateInfo[1].Split('|')[0].Trim(), tempDirectory + "\\update.exe");
                        break;
                    }
                case 8:
                    displayText = displayText + statusMessages.GetMessage(8);
                    timer1.Enabled = true;
                    // unrar's x command extracts update.exe into the application directory, and -y
                    // answers yes to its prompts. WaitForExit blocks the UI thread, so the typing
                    // turned on above only runs after extraction ends.
                    Process p = new Process();
                    p.StartInfo.FileName = tempDirectory + "\\unrar.exe";
                    p.StartInfo.Arguments = "x -y \"" + tempDirectory + "\\update.exe\" * \"" + applicationDirectory + "\"";
                    p.StartInfo.UseShellExecute = false;
                    p.StartInfo.CreateNoWindow = true;
                    p.Start();
                    p.WaitForExit();
                    // A nonzero exit code ends the run with message 46. Otherwise step stays at 8
                    // and moves on to 9 after the typing.
                    if (p.ExitCode != 0)
                    {
                        displayText = displayText + statusMessages.GetMessage(46);
                        step = 49;
                    }
                    break;
                // Reached from the completion handler when the download failed or left an empty
                // file.
                case 22:
                    timer1.Enabled = false;
                    displayText = displayText + statusMessages.GetMessage(44);
                    timer1.Enabled = true;
                    step = 49;
                    break;
                case 9:
                    restartApplication = "1";
                    displayText = displayText + statusMessages.GetMessage(10);
                    timer1.Enabled = true;
                    step = 49;
                    break;
                // Reached after a progress update's text has been shown. It turns nothing on, so
                // the timer stays idle until the next download event.
                case 7:
                    return;
            }
        }
        /// <summary>
        /// Checks the connection, attaches the progress and completion handlers, and starts an
        /// asynchronous download to location; the result arrives only through those handlers.
        /// </summary>
        public void DownloadFile(string urlAddress, string location)
        {            
            using (webClient = new WebClient())
            {                
                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                ConnectionChecker connectionChecker = new ConnectionChecker();
                int connectionState = connectionChecker.CheckConnection();
                // A result of 0 ends the run with message 43 before any request is sent.
                if (connectionState == 0)
                {
                    displayText = displayText + statusMessages.GetMessage(43);
                    timer1.Enabled = true;
                    step = 49;
                    return;
                }

                // Specify that WebClient_DownloadFileCompleted gets called
                // when the download completes.
                webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(WebClient_DownloadFileCompleted);

                // Specify a progress notification handler.
                webClient.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(WebClient_DownloadProgressChanged);
                Uri url = urlAddress.StartsWith("https://", StringComparison.OrdinalIgnoreCase)
                     ? new Uri(urlAddress)
                     : new Uri("https://" + urlAddress);
                downloadStopwatch.Start();
                try
                {
                    // This only catches errors raised when the download starts; errors during the
                    // transfer reach the completion handler through e.Error.
                    webClient.DownloadFileAsync(url, location);
                }
                catch (WebException)
                {
                    displayText = displayText + statusMessages.GetMessage(42);
                    timer1.Enabled = true;
                    step = 49;
                    return;
                }
            }
        }
        /// <summary>
        /// Sets the text to the snapshot plus a percentage, such as "...\r\n42%", and sets
        /// typedLength to its full length, so the next tick shows it at once. The tick after that
        /// moves step from 6 to 7, which does nothing, so the text stays until the next event.
        /// </summary>
        private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            timer1.Interval = 1050;
            displayText = textBeforeProgress + "\r\n" + e.ProgressPercentage.ToString() + "%";
            typedLength = displayText.Length;
            timer1.Enabled = true;
            step = 6;
        }
        /// <summary>
        /// Runs once when the download ends. If the download was cancelled, the timer stays off and
        /// no further step runs.
        /// </summary>
        private void WebClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            downloadStopwatch.Reset();
            timer1.Enabled = false;
            if (e.Cancelled)
            {                
                return;
            }
            // Sets the typing speed back to fast after the slow progress interval.
            timer1.Interval = 50;
            if (e.Error != null)
            {
                step = 22;
                RunStep(step);
                return;
            }
            else
            {
                FileInfo downloadedFile = new FileInfo(tempDirectory + "\\update.exe");
                // A download that ends without an error but leaves an empty file is treated as a
                // failure.
                if (downloadedFile.Length == 0)
                {
                    step = 22;
                    RunStep(step);
                    return;
                }
                step = 8;
                RunStep(step);
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// The Interval of 20 set here is replaced by 30 in Form1_Load.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.metroProgressBar1 = new MetroFramework.Controls.MetroProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 20;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // metroProgressBar1
            // 
            this.metroProgressBar1.Location = new System.Drawing.Point(0, 0);
            this.metroProgressBar1.Name = "metroProgressBar1";
            this.metroProgressBar1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Black;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Lime;
            this.label1.Image = global::AlneViaUpdate.Resources.BackgroundImage;
            this.label1.Location = new System.Drawing.Point(2, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(350, 550);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(353, 562);
            this.Controls.Add(this.label1);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "alneVia® Software Update Manager";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
        }
    }
}
