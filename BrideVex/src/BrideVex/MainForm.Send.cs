// Encrypt and send (the dashboard's send tile "Jetzt verschlüsseln"): the files of the crypt folder
// and the message become one archive for the recipients ConfirmRecipients chose
// (Klasssen.Encrypt.encmagic on MainForm.worker), which is then mailed to them or, when the package
// is too large for mail, shown in the ready folder.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MetroFramework;

namespace BrideVex
{
    public partial class MainForm : MetroFramework.Forms.MetroForm
    {
        /// <summary>noemail when the send started; encmagic sets it back to "0".</summary>
        private string sendNoEmail;

        /// <summary>
        /// The send tile. One-way recipients (encrypfirm "ONEWAYS") get the PDF/ZIP choice
        /// (ContactListPanel, then ExportPdf/ExportZip). Otherwise the typed message is saved as the
        /// dashboard saves it and encmagic runs for encrypfirm and the comma-joined encryptcust,
        /// writing ready\archivname; OnSendWorkerCompleted mails it.
        /// </summary>
        void CryptNow(object sender, EventArgs e)
        {
            if ((worker != null && worker.IsBusy) || USBDEVINFO.variablen.encryptcust.Count == 0)
            {
                return;
            }
            if (USBDEVINFO.variablen.encrypfirm == "ONEWAYS")
            {
                ContactListPanel.Visible = true;
                ContactListPanel.BringToFront();
                return;
            }
            if (messageTextBox.Text != "")
            {
                File.WriteAllText(USBDEVINFO.variablen.cryptpath + "\\message.icrmsg", algorithm.algoenc(ConfigEntries[5], messageTextBox.Text, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", ""));
            }
            sendNoEmail = USBDEVINFO.variablen.noemail;
            USBDEVINFO.variablen.sendtoarchiv = "";
            USBDEVINFO.variablen.archivname = "alneVia_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".accxess";
            Directory.CreateDirectory(USBDEVINFO.variablen.ready);

            sendTile.Visible = false;
            StartEncryptWorker(OnSendWorkerDoWork, OnSendWorkerCompleted, new[] { USBDEVINFO.variablen.encrypfirm, string.Join(",", USBDEVINFO.variablen.encryptcust) });
        }

        /// <summary>
        /// Shows the progress overlay and runs encmagic's work on MainForm.worker (send and one-way
        /// export), reporting on EncryptProgressBar/DecryptProgressBar.
        /// </summary>
        void StartEncryptWorker(DoWorkEventHandler work, RunWorkerCompletedEventHandler completed, object argument)
        {
            idleTimer.Stop();
            mainTabControl.Enabled = false;
            LiveListBox.Visible = false;
            LivePanel.Visible = true;
            LivePanel.BringToFront();
            label_dashboard_decrypt_encrypt5.Visible = true;
            label_dashboard_decrypt_encrypt6.Visible = true;
            DecryptProgressBar.Visible = false;
            EncryptProgressBar.ProgressBarStyle = ProgressBarStyle.Marquee;
            EncryptProgressBar.Visible = true;
            Application.DoEvents();

            SynchronizationContext.SetSynchronizationContext(windowContext);
            worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += new ProgressChangedEventHandler(OnWorkerProgressChanged);
            worker.DoWork += work;
            worker.RunWorkerCompleted += completed;
            worker.RunWorkerAsync(argument);
        }

        /// <summary>Takes the progress overlay of StartEncryptWorker away again.</summary>
        void EndEncryptProgress()
        {
            EncryptProgressBar.Visible = false;
            DecryptProgressBar.Visible = false;
            label_dashboard_decrypt_encrypt5.Visible = false;
            label_dashboard_decrypt_encrypt6.Visible = false;
            LivePanel.Visible = false;
            LiveListBox.Visible = true;
            mainTabControl.Enabled = true;
            if (watchdogCheckBox.Checked)
            {
                idleTimer.Start();
            }
        }

        /// <summary>Pool thread: no controls here. The argument is encmagic's firm and recipient list.</summary>
        void OnSendWorkerDoWork(object sender, DoWorkEventArgs e)
        {
            string[] job = (string[])e.Argument;
            new Klasssen.Encrypt().encmagic(job[0], job[1]);
        }

        /// <summary>
        /// UI thread: each archive written goes by mail to the chosen recipients (sendtoemail), or is
        /// shown in the ready folder when the package is over the mail limit; then the dashboard is
        /// emptied (encmagic has removed the files and the message from the crypt folder).
        /// </summary>
        void OnSendWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            EndEncryptProgress();

            List<string> written = (USBDEVINFO.variablen.sendtoarchiv ?? "").Split(',').Where(p => p.Trim() != "" && File.Exists(p)).ToList();
            if (e.Error != null || written.Count == 0)
            {
                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "zipma") + (e.Error != null ? "\r\n" + e.Error.Message : ""), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                fileGrid.Rows.Clear();
                Dashboardstart();
                return;
            }

            if (sendNoEmail != "1")
            {
                foreach (string archive in written)
                {
                    MapiMailMessage mailMessage = new MapiMailMessage();
                    foreach (string address in USBDEVINFO.variablen.sendtoemail)
                    {
                        mailMessage.Recipients.Add(address);
                    }
                    mailMessage.Subject = "alneVia® ||| " + Path.GetFileName(archive);
                    mailMessage.Body = translator.ReadIniValueUtf8("DASHBOARD", "mail_package");
                    mailMessage.Files.Add(archive);
                    mailMessage.ShowDialog();
                }
            }
            else
            {
                try
                {
                    Process.Start("explorer.exe", "/select, \"" + written[0] + "\"");
                }
                catch (Exception)
                {
                    MetroMessageBox.Show(this, string.Join("\r\n", written), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
                }
            }

            messageTextBox.Text = "";
            messageTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message");
            FakeGroupListBox.Items.Clear();
            FakeGroupPanel.Visible = false;
            sendTile.Visible = false;
            listBox_dashboard_personen.ClearSelected();
            USBDEVINFO.variablen.encryptcust.Clear();
            USBDEVINFO.variablen.selectetcust.Clear();
            fileGrid.Rows.Clear();
            Dashboardstart();
        }

        /// <summary>A click on PDF or ZIP of the one-way format choice closes the choice.</summary>
        void HideFormatChoice(object sender, EventArgs e)
        {
            ContactListPanel.Visible = false;
        }
    }
}
