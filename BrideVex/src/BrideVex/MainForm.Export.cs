// One-way export of the main window (ExportPdf / ExportZip in MainForm.OneWayClients.cs): the files of the
// crypt folder and the typed message go to every one-way recipient selected in the person list
// as one password-protected PDF or ZIP each (Klasssen.Encrypt.encmagic, firm "ONEWAYS"), written
// to the ready folder.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using App.Helpers;
using MetroFramework;

namespace BrideVex
{
    public partial class MainForm : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// archivname before an export that had none; the export then names its files after the
        /// time and gives the old value back when it ends.
        /// </summary>
        private string exportArchiveNameBefore;
        private bool exportArchiveNameMade;

        /// <summary>
        /// Starts the one-way export in the format ExportPdf/ExportZip put into
        /// variablen.ziporpdf ("PDF" or "ZIP"). The recipients are the selected one-way entries of
        /// the person list (custarrayc2 field 3 "AXO" + password), handed to encmagic as
        /// "password;first last" joined by ','. Runs encmagic on MainForm.worker (progress through
        /// OnWorkerProgressChanged); OnExportWorkerCompleted restores the window and shows the
        /// result.
        /// </summary>
        void StartOneWayExport()
        {
            string mode = USBDEVINFO.variablen.ziporpdf;
            // Any other value would send encmagic into the container path.
            if (mode != "PDF" && mode != "ZIP")
            {
                return;
            }
            if (worker != null && worker.IsBusy)
            {
                return;
            }

            List<string> recipients = new List<string>();
            foreach (int selectedIndex in listBox_dashboard_personen.SelectedIndices)
            {
                string record = USBDEVINFO.variablen.custarrayc2[selectedIndex];
                if (record == null)
                {
                    continue;
                }
                string[] fields = record.Split(',');
                if (fields.Length < 4 || fields[0] == "new" || StringHelper.Left(fields[3], 3) != "AXO")
                {
                    continue;
                }
                string password = fields[3].Substring(3);
                // Without a password the file would be readable by anyone.
                if (password == "")
                {
                    continue;
                }
                // The same entry ConfirmRecipients builds for a one-way recipient.
                recipients.Add(password + ";" + fields[1] + " " + fields[0]);
            }

            if (recipients.Count == 0)
            {
                USBDEVINFO.variablen.ziporpdf = "";
                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_kontakte_waehlen"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
                return;
            }

            string selectionFile = "_temp" + encoder.ComputeHash(USBDEVINFO.variablen.loginname + USBDEVINFO.variablen.localkey).Substring(5, 11) + ".txt";
            Directory.CreateDirectory(USBDEVINFO.variablen.cryptpath);
            bool hasFiles = new DirectoryInfo(USBDEVINFO.variablen.cryptpath).GetFiles().Any(f => f.Name != "message.icrmsg" && f.Name != selectionFile);
            if (!hasFiles && messageTextBox.Text.Trim() == "")
            {
                USBDEVINFO.variablen.ziporpdf = "";
                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_schloss"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
                return;
            }

            // encmagic attaches or zips every file of the crypt folder: the saved recipient
            // selection is not part of the package.
            File.Delete(USBDEVINFO.variablen.cryptpath + "\\" + selectionFile);

            USBDEVINFO.variablen.messagestring = messageTextBox.Text;
            USBDEVINFO.variablen.sendtoarchiv = "";
            exportArchiveNameMade = string.IsNullOrEmpty(USBDEVINFO.variablen.archivname);
            exportArchiveNameBefore = USBDEVINFO.variablen.archivname;
            if (exportArchiveNameMade)
            {
                USBDEVINFO.variablen.archivname = "alneVia_" + DateTime.Now.ToString("yyyyMMdd_HHmmss");
            }
            // encmagic takes the lowest version of the selection first, even for one-way files.
            if (USBDEVINFO.variablen.encryptver.Count == 0)
            {
                USBDEVINFO.variablen.encryptver.Add(USBDEVINFO.variablen.Version.Trim());
            }
            Directory.CreateDirectory(USBDEVINFO.variablen.ready);

            StartEncryptWorker(OnExportWorkerDoWork, OnExportWorkerCompleted, string.Join(",", recipients));
        }

        /// <summary>
        /// Pool thread: no controls here. The argument is encmagic's recipient list.
        /// </summary>
        void OnExportWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            new Klasssen.Encrypt().encmagic("ONEWAYS", (string)e.Argument);
        }

        /// <summary>
        /// UI thread: the window comes back, the crypt folder (emptied by encmagic) is listed
        /// again, and the files written are shown in Explorer (one file selected, several: the
        /// ready folder), or listed when Explorer cannot be started. A failed export shows the
        /// archive error.
        /// </summary>
        void OnExportWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            EndEncryptProgress();

            USBDEVINFO.variablen.ziporpdf = "";
            if (exportArchiveNameMade)
            {
                USBDEVINFO.variablen.archivname = exportArchiveNameBefore;
            }

            List<string> written = (USBDEVINFO.variablen.sendtoarchiv ?? "").Split(',').Where(p => p.Trim() != "" && File.Exists(p)).ToList();

            if (e.Error == null)
            {
                // encmagic has used up the message and the attachments.
                messageTextBox.Text = "";
                messageTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message");
            }
            fileGrid.Rows.Clear();
            Dashboardstart();

            if (e.Error != null || written.Count == 0)
            {
                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "zipma") + (e.Error != null ? "\r\n" + e.Error.Message : ""), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                return;
            }

            try
            {
                if (written.Count == 1)
                {
                    // "/select," opens Explorer with the file highlighted.
                    Process.Start("explorer.exe", "/select, \"" + written[0] + "\"");
                }
                else
                {
                    Process.Start("explorer.exe", "\"" + USBDEVINFO.variablen.ready + "\"");
                }
            }
            catch (Exception)
            {
                MetroMessageBox.Show(this, string.Join("\r\n", written), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
            }
        }
    }
}
