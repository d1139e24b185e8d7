/*
 * Drives the help and info pages of the main form, opens support contact and manuals, paints
 * owner-drawn contact list rows and adjusts list selection modes. The help and info handlers share
 * one pattern: timers and labels are switched on or off, one sub-headline is marked in dark blue
 * while the others turn light blue, and one content panel is expanded to 480 by 350 while its
 * siblings collapse to height 0. Remote support chains three steps: a speed test, an asynchronous
 * download into the temp folder, and a completion handler that launches the downloaded file. The
 * list drawing handlers read ContactItem entries and scale each icon to ListItemImageHeight before
 * placing the text beside it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using USBDEVINFO;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Animation;
using MetroFramework.Forms;
using System.Net;
using System.IO;
using System.Net.Mail;
using System.Security.Cryptography;
using App.Helpers;
using System.Diagnostics;
using MySql.Data.MySqlClient;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.DirectoryServices.AccountManagement;
using MetroFramework.Components;

namespace BrideVex
{
    public partial class MainForm : MetroForm
    {

   #region HilfeSeite

        /// <summary>
        /// Opens the help page: starts HeartbeatTimer, shows the help labels, moves ReceivePanel to
        /// 400,50, highlights ReceiveSenderLabel as the active sub-headline and animates
        /// ReceivePanel open while StatusPanel and SyncPanel collapse.
        /// </summary>
        void ShowHelpPanel(object sender, EventArgs e)
        {
            HeartbeatTimer.Enabled = true;
            HelpLabel.Visible = true;
            BlinkLabel.Visible = true;
            LinkHintLabel.Visible = true;
            ReceivePanel.Left = 400;
            ReceivePanel.Top = 50;
            ReadyLabel.Text = translator.ReadIniValueUtf8("HILFE", "label_hilfe_headline3");
            ReceiveCountLabel.BackColor = Color.FromArgb(190, 222, 236);
            ReceiveDateLabel.BackColor = Color.FromArgb(190, 222, 236);
            ReceiveSenderLabel.BackColor = Color.FromArgb(23, 135, 192);
            ExpandAnimation mp1 = new ExpandAnimation();
            ExpandAnimation mp2 = new ExpandAnimation();
            ExpandAnimation mp3 = new ExpandAnimation();
            ExpandAnimation mp4 = new ExpandAnimation();
            ExpandAnimation mp5 = new ExpandAnimation();
            ExpandAnimation mp6 = new ExpandAnimation();
            ExpandAnimation mp7 = new ExpandAnimation();
            // Both sizes keep width 480, so the animations change only the height: 350 opens a
            // panel and 0 folds it away.
            Size expandSize = new Size(480, 350);
            Size collapseSize = new Size(480, 0);
            mp1.Start(StatusPanel, collapseSize, TransitionType.Linear, 30);
            mp2.Start(SyncPanel, collapseSize, TransitionType.Linear, 30);
            mp3.Start(ReceivePanel, expandSize, TransitionType.Linear, 30);
        }
        /// <summary>
        /// Undoes the visibility and timer changes made by ShowHelpPanel; panel sizes are left as
        /// they are.
        /// </summary>
        void HideHelpPanel(object sender, EventArgs e)
        {
            HeartbeatTimer.Enabled = false;
            HelpLabel.Visible = false;
            BlinkLabel.Visible = false;
            LinkHintLabel.Visible = false;
        }

        void SendSupportMail(object sender, EventArgs e)
        {
            // The recipient is the second comma-separated field of variablen.supporter, so
            // "Name,address" yields "address", and a value without a comma throws
            // IndexOutOfRangeException; the subject reads "REQUEST - " plus the trimmed user label
            // and localkey in brackets.
            System.Diagnostics.Process.Start("mailto:" + variablen.supporter.Split(',')[1] + "?Subject=REQUEST - " + CurrentUserLabel.Text.Trim() + " (" + variablen.localkey + ")");
        }

        private void StartRemoteSupport(object sender, EventArgs e)
        {
            // Installs windowContext as the current context before the download starts, so the
            // WebClient progress and completion events are raised through it and can touch the
            // form's controls.
            System.Threading.SynchronizationContext.SetSynchronizationContext(windowContext);
            ReceiveTile.Text = translator.ReadIniValueUtf8("HILFE", "metroTile_fernwartung_Fernzugriff2");
            try
            {
                SpeedTester speedTester = new SpeedTester();
                // A result of 0 is the only value treated as too slow; any other value proceeds to
                // the download.
                int ergeb = speedTester.RunSpeedTest();
                if (ergeb == 0)
                {
                    MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_slow"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Error, variablen.buttons);
                    // Restores the tile caption that was replaced at the start of the handler,
                    // since no download will run to reset it.
                    ReceiveTile.Text = translator.ReadIniValueUtf8("HILFE", "metroTile_fernwartung_Fernzugriff1");
                    return;
                }
                else
                {
                    // The source address comes from the ALNEVIA_SUPPORT_TOOL_URL environment
                    // variable when it is set and falls back to a fixed address otherwise; the
                    // target path must match the one OnDownloadCompleted launches.
                    DownloadTV(Environment.GetEnvironmentVariable("ALNEVIA_SUPPORT_TOOL_URL") ?? "https://www.vendor-site.example/downloads/TeamViewerQS.exe", Path.GetTempPath() + "\\SupportApp.exe");
                }
            }
            catch (WebException webex)
            {
                // Only WebException is caught here; other exception types propagate out of the
                // click handler.
                MetroMessageBox.Show(Form.ActiveForm, "DOWNLOAD" + Environment.NewLine + webex.ToString(), "HTTPERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, variablen.buttons);
            }
        }

        public void DownloadTV(String urlAddress, String location)
        {
            // DownloadClient is a form field, so the handlers below are attached to the instance
            // assigned on each call.
            using (DownloadClient = new WebClient())
            {
                DownloadClient.DownloadFileCompleted += new AsyncCompletedEventHandler(OnDownloadCompleted);
                DownloadClient.DownloadProgressChanged += new DownloadProgressChangedEventHandler(OnSupportDownloadProgressChanged);

                Uri uri = urlAddress.StartsWith("https://", StringComparison.OrdinalIgnoreCase) ? new Uri(urlAddress) : new Uri("https://" + urlAddress);

                // The stopwatch runs from here until OnDownloadCompleted resets it.
                downloadStopwatch.Start();
                try
                {
                    // Returns immediately; the result arrives through
                    // OnSupportDownloadProgressChanged and OnDownloadCompleted, so this catch sees
                    // only errors raised while starting the transfer.
                    DownloadClient.DownloadFileAsync(uri, location);
                }
                catch (Exception ex)
                {
                    MetroMessageBox.Show(Form.ActiveForm, "DOWNLOAD" + Environment.NewLine + ex.Message, "HTTPERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, variablen.buttons);
                }
            }
        }
        private void OnSupportDownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // ProgressPercentage runs from 0 to 100, which is assumed to fit the progress bar's
            // range.
            DownloadProgressBar.Value = e.ProgressPercentage;
        }
        private void OnDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Reset stops the stopwatch and clears its elapsed time whether the download succeeded
            // or not.
            downloadStopwatch.Reset();
            // A cancelled download without an error returns silently; only a real error shows a
            // message and restores the tile caption.
            if (e.Cancelled || e.Error != null)
            {
                if (e.Error != null)
                {
                    MetroMessageBox.Show(this, "DOWNLOAD" + Environment.NewLine + e.Error.Message, "HTTPERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, variablen.buttons);
                    ReceiveTile.Text = translator.ReadIniValueUtf8("HILFE", "metroTile_fernwartung_Fernzugriff1");
                }
                return;
            }
            // Starts the file saved by StartRemoteSupport under the same temp path.
            System.Diagnostics.Process.Start(Path.GetTempPath() + "\\SupportApp.exe");
            ReceiveTile.Text = translator.ReadIniValueUtf8("HILFE", "metroTile_fernwartung_Fernzugriff1");
        }


        void OpenManual(object sender, EventArgs e)
        {
            System.Diagnostics.Process Hilfe = new System.Diagnostics.Process();
            // Builds keypath\manual\<handbuchload>.chm, e.g. handbuchload "de" gives
            // keypath\manual\de.chm, and opens it with the file's associated program.
            Hilfe.StartInfo.FileName = variablen.keypath + "\\manual\\" + variablen.handbuchload + ".chm";
            Hilfe.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
            Hilfe.Start();
            // Dispose releases only this Process object; the opened program keeps running.
            Hilfe.Dispose();
        }
        #endregion
        #region InfoSeite
        /// <summary>
        /// Sets the info page to its first sub-headline and opens UploadPanel while SettingsPanel
        /// and LoginPanel collapse, without touching the timers or labels that ShowInfoPanel also
        /// switches on.
        /// </summary>
        public void Startbedingungen_INFO()
        {
            UploadNameLabel.Text = translator.ReadIniValueUtf8("INFO", "label_info_headline1");
            ReceiveFlagLabel.BackColor = Color.FromArgb(23, 135, 192);
            ReceiveBodyLabel.BackColor = Color.FromArgb(190, 222, 236);
            ReceiveSubjectLabel.BackColor = Color.FromArgb(190, 222, 236);

            ExpandAnimation mp1 = new ExpandAnimation();
            ExpandAnimation mp2 = new ExpandAnimation();
            ExpandAnimation mp3 = new ExpandAnimation();
            ExpandAnimation mp4 = new ExpandAnimation();
            ExpandAnimation mp5 = new ExpandAnimation();
            ExpandAnimation mp6 = new ExpandAnimation();
            ExpandAnimation mp7 = new ExpandAnimation();

            Size expandSize = new Size(480, 350);
            Size collapseSize = new Size(480, 0);

            mp1.Start(UploadPanel, expandSize, TransitionType.Linear, 30);
            mp2.Start(SettingsPanel, collapseSize, TransitionType.Linear, 30);
            mp3.Start(LoginPanel, collapseSize, TransitionType.Linear, 30);
        }
        /// <summary>
        /// Opens the info page on its first sub-headline: shows the status labels, starts
        /// RefreshTimer, marks ReceiveFlagLabel as active and expands UploadPanel.
        /// </summary>
        void ShowInfoPanel(object sender, EventArgs e)
        {
            StatLabel.Visible = true;
            ClockLabel.Visible = true;
            CountdownLabel.Visible = true;
            RefreshTimer.Enabled = true;
            UploadNameLabel.Text = translator.ReadIniValueUtf8("INFO", "label_info_headline1");
            ReceiveFlagLabel.BackColor = Color.FromArgb(23, 135, 192);
            ReceiveBodyLabel.BackColor = Color.FromArgb(190, 222, 236);
            ReceiveSubjectLabel.BackColor = Color.FromArgb(190, 222, 236);

            ExpandAnimation mp1 = new ExpandAnimation();
            ExpandAnimation mp2 = new ExpandAnimation();
            ExpandAnimation mp3 = new ExpandAnimation();
            ExpandAnimation mp4 = new ExpandAnimation();
            ExpandAnimation mp5 = new ExpandAnimation();
            ExpandAnimation mp6 = new ExpandAnimation();
            ExpandAnimation mp7 = new ExpandAnimation();

            Size expandSize = new Size(480, 350);
            Size collapseSize = new Size(480, 0);

            mp1.Start(UploadPanel, expandSize, TransitionType.Linear, 30);
            mp2.Start(SettingsPanel, collapseSize, TransitionType.Linear, 30);
            mp3.Start(LoginPanel, collapseSize, TransitionType.Linear, 30);
        }
        /// <summary>
        /// Selects the second info sub-headline: moves SettingsPanel to 400,50, marks
        /// ReceiveBodyLabel as active and expands SettingsPanel while UploadPanel and LoginPanel
        /// collapse.
        /// </summary>
        void ShowInfoHeadline2Panel(object sender, EventArgs e)
        {
            StatLabel.Visible = true;
            ClockLabel.Visible = true;
            CountdownLabel.Visible = true;
            RefreshTimer.Enabled = true;
            SettingsPanel.Left = 400;
            SettingsPanel.Top = 50;
            UploadNameLabel.Text = translator.ReadIniValueUtf8("INFO", "label_info_headline2");
            ReceiveFlagLabel.BackColor = Color.FromArgb(190, 222, 236);
            ReceiveBodyLabel.BackColor = Color.FromArgb(23, 135, 192);
            ReceiveSubjectLabel.BackColor = Color.FromArgb(190, 222, 236);

            ExpandAnimation mp1 = new ExpandAnimation();
            ExpandAnimation mp2 = new ExpandAnimation();
            ExpandAnimation mp3 = new ExpandAnimation();
            ExpandAnimation mp4 = new ExpandAnimation();
            ExpandAnimation mp5 = new ExpandAnimation();
            ExpandAnimation mp6 = new ExpandAnimation();
            ExpandAnimation mp7 = new ExpandAnimation();

            Size expandSize = new Size(480, 350);
            Size collapseSize = new Size(480, 0);

            mp1.Start(UploadPanel, collapseSize, TransitionType.Linear, 30);
            mp2.Start(SettingsPanel, expandSize, TransitionType.Linear, 30);
            mp3.Start(LoginPanel, collapseSize, TransitionType.Linear, 30);
        }

        /// <summary>
        /// Selects the third info sub-headline: places LoginPanel at 400,50, marks
        /// ReceiveSubjectLabel as active, expands LoginPanel and also starts LiveRefreshTimer.
        /// </summary>
        void ShowCreditsPanel(object sender, EventArgs e)
        {
            StatLabel.Visible = true;
            ClockLabel.Visible = true;
            CountdownLabel.Visible = true;
            RefreshTimer.Enabled = true;
            LoginPanel.Left = 400;
            LoginPanel.Top = 50;
            UploadNameLabel.Text = translator.ReadIniValueUtf8("INFO", "label_info_headline3");
            ReceiveFlagLabel.BackColor = Color.FromArgb(190, 222, 236);
            ReceiveBodyLabel.BackColor = Color.FromArgb(190, 222, 236);
            ReceiveSubjectLabel.BackColor = Color.FromArgb(23, 135, 192);

            ExpandAnimation mp1 = new ExpandAnimation();
            ExpandAnimation mp2 = new ExpandAnimation();
            ExpandAnimation mp3 = new ExpandAnimation();
            ExpandAnimation mp4 = new ExpandAnimation();
            ExpandAnimation mp5 = new ExpandAnimation();
            ExpandAnimation mp6 = new ExpandAnimation();
            ExpandAnimation mp7 = new ExpandAnimation();

            Size expandSize = new Size(480, 350);
            Size collapseSize = new Size(480, 0);

            mp1.Start(UploadPanel, collapseSize, TransitionType.Linear, 30);
            mp2.Start(SettingsPanel, collapseSize, TransitionType.Linear, 30);
            mp3.Start(LoginPanel, expandSize, TransitionType.Linear, 30);

            LiveRefreshTimer.Enabled = true;

            LoginLabel.ForeColor = Color.White;
            // Counts the semicolon-separated parts of creditstext minus one and appends ",0", e.g.
            // "a;b;c" gives "2,0"; an empty text splits into one part and gives "0,0".
            variablen.credits = (variablen.creditstext.Split(';').Count()-1).ToString() + ",0";
        }

        /// <summary>
        /// Reverses the timer and label changes made by the info page handlers; LiveRefreshTimer is
        /// not stopped here.
        /// </summary>
        void HideInfoPanel(object sender, EventArgs e)
        {
            RefreshTimer.Enabled = false;
            StatLabel.Visible = false;
            ClockLabel.Visible = false;
            CountdownLabel.Visible = false;
        }

        /// <summary>
        /// Opens a fixed web address with the system's default handler.
        /// </summary>
        void OpenAlneViaLink(object sender, LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.vendor-site.example");
        }

        void OpenTeamViewerWebsite(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.teamviewer.com");
        }
    
        void OpenTeamViewerWebsiteAlt(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.teamviewer.com");
        }
    
        void OpenRarLabSite(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.rarlab.com/");
        }

        void OpenRarLabSiteAlt(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://www.rarlab.com/");
        }
        #endregion
        #region ListItemIcons
        /// <summary>
        /// Gives every row of the owner-drawn list a fixed height of 26 pixels, which the drawing
        /// code below relies on for its 5-pixel top and bottom margins.
        /// </summary>
        void MeasureListItem(object sender, MeasureItemEventArgs e)
        {
            e.ItemHeight = 26;
        }

        /// <summary>
        /// Paints one ContactItem row: the icon is scaled to ListItemImageHeight at its aspect
        /// ratio, selected rows get a light background, the alternate SelectedImage and bold black
        /// text, and other rows use the list's fore colour.
        /// </summary>
        void DrawListItemWithImage(object sender, DrawItemEventArgs e)
        {
            // e.Index is used as given, so an event with index -1 fails here.
            ListBox list = sender as ListBox;
            var item = (ContactItem)list.Items[e.Index];
            e.DrawBackground();

            // calculate the image size dynamically
            var ratio = ListItemImageHeight / item.Image.Height;
            var srcRect = new RectangleF(0, 0, item.Image.Width, item.Image.Height);
            // The width is scaled by the same factor as the height, e.g. ListItemImageHeight 16
            // and an 8 by 12 icon give a factor of 2 and a width of 24.
            var newImageWidth = ratio * item.Image.Width;
            RectangleF destRect = new RectangleF(e.Bounds.Left + 6, e.Bounds.Top + 5, newImageWidth, ListItemImageHeight);
            Brush brush;
            Font textFont;

            // Draw the image
            e.Graphics.InterpolationMode =
                           System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                e.Graphics.DrawImage(item.Image, destRect, srcRect,
                GraphicsUnit.Pixel);

            // If item is selected
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // Rebuilding the arguments with the Selected flag cleared (XOR removes it because
                // it is set) and a light back colour makes DrawBackground paint that colour
                // instead of the system highlight.
                e = new DrawItemEventArgs(e.Graphics,
                   e.Font,
                   e.Bounds,
                   e.Index,
                   e.State ^ DrawItemState.Selected,
                   e.ForeColor,
                   Color.FromArgb(231, 242, 246));

                // Draw the background 
                e.DrawBackground();

                e.Graphics.InterpolationMode =
                               System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                // Draws the selected icon into the same rectangle over the freshly painted
                // background, which covered the normal icon drawn earlier.
                e.Graphics.DrawImage(item.SelectedImage, destRect, srcRect,
                GraphicsUnit.Pixel);

                brush = new SolidBrush(Color.FromArgb(0, 0, 0));
                textFont = new Font("Segoe UI", 10, System.Drawing.FontStyle.Bold);
            }
            else
            {
                // Set the Brush to Custom ForeColor
                brush = new SolidBrush(e.ForeColor);
                textFont = new Font("Segoe UI", 10, System.Drawing.FontStyle.Regular);
            }

            // Calculate required bounds including the image
            var x = e.Bounds.Left + newImageWidth + 10;
            var y = (e.Bounds.Top + 5);
            var width = (e.Bounds.Right - 5) - x;
            var height = (e.Bounds.Bottom - 5) - y;
            // The text area keeps a 5-pixel margin on the right, top and bottom and is made 1
            // pixel taller than that space.
            var rect = new RectangleF(x, y, width, height + 1);
            // Draw String/Item Label
            e.Graphics.DrawString(item.Text, textFont, brush, rect);
            // The brush and font are created on every paint, so they are disposed here to release
            // their GDI resources.
            brush.Dispose();
            textFont.Dispose();
            e.DrawFocusRectangle();
        }

        /// <summary>
        /// Same row painting as DrawListItemWithImage, except that selected rows keep
        /// regular-weight text instead of bold.
        /// </summary>
        void DrawListItemWithImageAlt(object sender, DrawItemEventArgs e)
        {
            ListBox list = sender as ListBox;
            var entry = (ContactItem)list.Items[e.Index];
            e.DrawBackground();

            // calculate the image size dynamically
            var scale = ListItemImageHeight / entry.Image.Height;
            var sourceRect = new RectangleF(0, 0, entry.Image.Width, entry.Image.Height);
            var imageWidth = scale * entry.Image.Width;
            RectangleF targetRect = new RectangleF(e.Bounds.Left + 6, e.Bounds.Top + 5, imageWidth, ListItemImageHeight);
            Brush textBrush;
            Font textFont;

            // Draw the image
            e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            e.Graphics.DrawImage(entry.Image, targetRect, sourceRect, GraphicsUnit.Pixel);

            // If item is selected
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                // Clears the Selected flag and supplies the light back colour so the following
                // DrawBackground does not use the system highlight.
                e = new DrawItemEventArgs(e.Graphics, e.Font, e.Bounds, e.Index,
                   e.State ^ DrawItemState.Selected, e.ForeColor, Color.FromArgb(231, 242, 246));

                // Draw the background 
                e.DrawBackground();

                e.Graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                e.Graphics.DrawImage(entry.SelectedImage, targetRect, sourceRect, GraphicsUnit.Pixel);

                textBrush = new SolidBrush(Color.FromArgb(0, 0, 0));
                textFont = new Font("Segoe UI", 10, System.Drawing.FontStyle.Regular);
            }
            else
            {
                // Set the Brush to Custom ForeColor
                textBrush = new SolidBrush(e.ForeColor);
                textFont = new Font("Segoe UI", 10, System.Drawing.FontStyle.Regular);
            }

            // Calculate required bounds including the image
            var left = e.Bounds.Left + imageWidth + 10;
            var top = (e.Bounds.Top + 5);
            var textWidth = (e.Bounds.Right - 5) - left;
            var textHeight = (e.Bounds.Bottom - 5) - top;
            var textRect = new RectangleF(left, top, textWidth, textHeight + 1);
            // Draw String/Item Label
            e.Graphics.DrawString(entry.Text, textFont, textBrush, textRect);
            textBrush.Dispose();
            textFont.Dispose();
            e.DrawFocusRectangle();
        }
        #endregion

        #region EMPF_SUCHE

        /// <summary>
        /// Each call creates a new Empfängersuche and hands it the current text of
        /// LiveFilterTextBox.
        /// </summary>
        void SearchRecipient(object sender, EventArgs e)
        {
            MainForm.Empfängersuche recipientSearch = new MainForm.Empfängersuche();          
            recipientSearch.FindMyStringEmpf(LiveFilterTextBox.Text);
        }
        #endregion
        /// <summary>
        /// Re-selects the clicked company as a single selection, then sets how many people may be
        /// picked: companies whose firmarray entry starts with the field "ONEWAYS" allow one
        /// person, all others allow several.
        /// </summary>
        void OnFirmSelectionChanged(object sender, EventArgs e)
        {
            int selected = companyListBox.SelectedIndex;

            // The index is saved first because clearing the selection and changing the mode reset
            // it.
            companyListBox.ClearSelected();
            companyListBox.SelectionMode = SelectionMode.One;
            companyListBox.Refresh();
            // A SelectedIndex of -1 (nothing selected) would make this call and the firmarray
            // lookup below throw.
            companyListBox.SetSelected(selected, true);
            companyListBox.Focus();

            // Multi-select is the default and is narrowed to one only for the ONEWAYS case below.
            listBox_dashboard_personen.SelectionMode = SelectionMode.MultiSimple;
            String pub_Firmen_data = variablen.firmarray[selected];
            // Compares only the first comma-separated field, e.g. "ONEWAYS,Example" switches to
            // single selection, while "ONEWAYS2,Example" does not.
            if (pub_Firmen_data.Split(',')[0] == "ONEWAYS"){
                listBox_dashboard_personen.SelectionMode = SelectionMode.One;
            }
        }
    }
}
