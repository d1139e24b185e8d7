/*
 * Handles the options page of the main form: switching the interface language, changing the PIN,
 * and writing and restoring an encrypted backup of kunden.ini. The language and PIN handlers
 * branch on USBDEVINFO.variablen.appstart. "TS" stores settings in the Users table, and "STICK"
 * stores them in the local ini file at inipath. Restore works in two steps that share state.
 * RestoreBackup records the chosen file in backuptemppath, and ConfirmRestore later reads that
 * path, so ConfirmRestore only has something to decrypt after RestoreBackup has run. Every restore
 * path first copies kunden.ini to kunden.bak so that a failed decrypt or check can put the old
 * file back.
 */
namespace BrideVex
{
	using App.Helpers;
	using MetroFramework;
	using MetroFramework.Forms;
	using MySql.Data.MySqlClient;
	using System;
	using System.IO;
	using System.Security.Cryptography;
	using System.Windows.Forms;
using AlneViaUpdate;

	public partial class MainForm : MetroForm
	{
        /// <summary>
        /// Saves German as the user's language and restarts the form so that the translator reloads
        /// its texts. If appstart is neither "TS" nor "STICK", neither branch runs and nothing
        /// changes.
        /// </summary>
        private void ApplyGermanLanguage(object sender, EventArgs e)
        {
            if (USBDEVINFO.variablen.appstart == "TS")
            {
                // The ID is passed through MySqlHelper.EscapeString, and a null dbID becomes an
                // empty string before escaping. ExecuteQuery is expected to return the literal
                // "OK" on success.
                string queryResult = database.ExecuteQuery("Update Users Set LANG = 'DEU' where ID = '" + MySqlHelper.EscapeString(USBDEVINFO.variablen.dbID ?? "") + "'");
                if (queryResult != "OK")
                {
                    MetroMessageBox.Show(this, this.translator.ReadIniValueUtf8("PIN", "msgBox_dberror") + "\r\n#LANG000001", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, USBDEVINFO.variablen.buttons);
                    // Exits with code 1 instead of restarting, so a failed update never reaches
                    // the restart below.
                    Environment.Exit(1);
                }
                // The form is closed before Application.Restart so the new process starts with the
                // stored language.
                base.Close();
                Application.Restart();
            }
            if (USBDEVINFO.variablen.appstart == "STICK")
            {
                // In stick mode the language goes into the "system" section of the ini at inipath
                // under the key "language".
                IniFile iniFile = new IniFile(USBDEVINFO.variablen.inipath);
                iniFile.WriteIniValue("system", "language", "DEU");
                base.Close();
                Application.Restart();
            }
        }

        /// <summary>
        /// Same flow as ApplyGermanLanguage, with the value "ENG" written to the database or the
        /// ini file.
        /// </summary>
        private void ApplyEnglishLanguage(object sender, EventArgs e)
        {
            if (USBDEVINFO.variablen.appstart == "TS")
            {
                string queryResult = database.ExecuteQuery("Update Users Set LANG = 'ENG' where ID = '" + MySqlHelper.EscapeString(USBDEVINFO.variablen.dbID ?? "") + "'");
                if (queryResult != "OK")
                {
                    MetroMessageBox.Show(this, this.translator.ReadIniValueUtf8("PIN", "msgBox_dberror") + "\r\n#LANG000001", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, USBDEVINFO.variablen.buttons);
                    Environment.Exit(1);
                }
                base.Close();
                Application.Restart();
            }
            if (USBDEVINFO.variablen.appstart == "STICK")
            {
                IniFile iniFile = new IniFile(USBDEVINFO.variablen.inipath);
                iniFile.WriteIniValue("system", "language", "ENG");
                base.Close();
                Application.Restart();
            }
        }

        /// <summary>
        /// Passes the three PIN boxes to ChangePin.PIN and maps its string result to a message.
        /// Result "1" means a read error, "2" too short, "3" success, "4" a mismatch, "5" the old
        /// PIN, and "6" locked. Any other result shows nothing.
        /// </summary>
        private void ChangePinClick(object sender, EventArgs e)
        {
            new TabOff().DisableTabStop(this);
            Pinchanger.ChangePin pinChanger = new Pinchanger.ChangePin();
            string message = pinChanger.PIN(this.OldPinTextBox.Text, this.NewPinTextBox.Text, this.ConfirmPinTextBox.Text);
            if (message == "1")
            {
                MetroMessageBox.Show(this, this.translator.ReadIniValueUtf8("MAINFORM", "msgBox_errorreadpin"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand, USBDEVINFO.variablen.buttons);
            }
            if (message == "2")
            {
                MetroMessageBox.Show(this, this.translator.ReadIniValueUtf8("MAINFORM", "msgBox_pintooshort"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand, USBDEVINFO.variablen.buttons);
            }
            if (message == "3")
            {
                MetroMessageBox.Show(this, this.translator.ReadIniValueUtf8("MAINFORM", "msgBox_pinsuccess"), "SUCCESS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
                // The boxes are cleared only on success, so after an error the user can correct
                // the input.
                this.OldPinTextBox.Text = "";
                this.NewPinTextBox.Text = "";
                this.ConfirmPinTextBox.Text = "";
            }
            if (message == "4")
            {
                MetroMessageBox.Show(this, this.translator.ReadIniValueUtf8("MAINFORM", "msgBox_pinnotthesame"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand, USBDEVINFO.variablen.buttons);
            }
            if (message == "5")
            {
                MetroMessageBox.Show(this, this.translator.ReadIniValueUtf8("MAINFORM", "msgBox_oldpin"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand, USBDEVINFO.variablen.buttons);
            }
            // Result "6" locks the application: it shows a message and ends the process in both
            // modes.
            if (message == "6")
            {
                // Only stick mode rewrites the lock values r1 to r9 in the local ini; in "TS" mode
                // no file is touched here.
                if (USBDEVINFO.variablen.appstart == "STICK")
                {
                    HashHelper hashHelper = new HashHelper();
                    Random random = new Random();
                    IniFile iniFile = new IniFile(USBDEVINFO.variablen.inipath);
                    // Each of these values is a hash of a fixed string, the local key and a random
                    // number from 0 to 9999. A later run therefore cannot predict the stored
                    // value.
                    iniFile.WriteIniValue("system", "r1", hashHelper.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + random.Next(10000)));
                    iniFile.WriteIniValue("system", "r2", hashHelper.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + random.Next(10000)));
                    iniFile.WriteIniValue("system", "r3", hashHelper.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + random.Next(10000)));
                    // r4 differs from its neighbours: it hashes only a fixed string, with no key
                    // and no random part, so it gets the same value every time.
                    iniFile.WriteIniValue("system", "r4", hashHelper.ComputeHash("LOCK_VALUE_PLACEHOLDER"));
                    iniFile.WriteIniValue("system", "r5", hashHelper.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + random.Next(10000)));
                    iniFile.WriteIniValue("system", "r6", hashHelper.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + random.Next(10000)));
                    iniFile.WriteIniValue("system", "r7", hashHelper.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + random.Next(10000)));
                    iniFile.WriteIniValue("system", "r8", hashHelper.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + random.Next(10000)));
                    iniFile.WriteIniValue("system", "r9", hashHelper.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + random.Next(10000)));
                }
                MetroMessageBox.Show(this, this.translator.ReadIniValueUtf8("MAINFORM", "msgBox_pinlocked"), "LOCKED", MessageBoxButtons.OK, MessageBoxIcon.Hand, USBDEVINFO.variablen.buttons);
                // Application.Exit runs after the modal message box closes, so the user sees the
                // lock message first.
                Application.Exit();
            }
        }

        /// <summary>
        /// Writes kunden.ini from keypath as an encrypted kunden.bkp into a folder the user picks.
        /// Nothing is written if the dialog is cancelled.
        /// </summary>
        private void CreateBackup(object sender, EventArgs e)
        {
            // The backup key is the TripleDES encryption of usbkdnrbkp followed by the local key,
            // under the shared password and a fixed salt. RestoreBackup rebuilds the same key, so
            // a backup only decrypts with matching values.
            string backupKey = Ciphering.CipherUtility.Encrypt<TripleDESCryptoServiceProvider>(USBDEVINFO.variablen.usbkdnrbkp + USBDEVINFO.variablen.localkey, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER");
            FolderBrowserDialog dialog1 = new FolderBrowserDialog();
            dialog1.Description = this.translator.ReadIniValueUtf8("OPTIONEN", "metroTile_optionen_backup_erstellen_start_Click");
            if (dialog1.ShowDialog() == DialogResult.OK)
            {
                BoxDataWriter.WriteBoxData(USBDEVINFO.variablen.keypath + @"\kunden.ini", dialog1.SelectedPath + @"\kunden.bkp", backupKey);
                MetroMessageBox.Show(this, this.translator.ReadIniValueUtf8("MAINFORM", "msgBox_backsuc"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
            }
        }

        /// <summary>
        /// Restores kunden.ini from a chosen .bkp file, then checks that the station key stored
        /// inside it matches the local key. A mismatch rolls back and opens the code panel, where
        /// ConfirmRestore can finish the restore.
        /// </summary>
        private void RestoreBackup(object sender, EventArgs e)
        {
            HashHelper hashHelper = new HashHelper();
            string backupKey = Ciphering.CipherUtility.Encrypt<TripleDESCryptoServiceProvider>(USBDEVINFO.variablen.usbkdnrbkp + USBDEVINFO.variablen.localkey, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER");
            OpenFileDialog dialog1 = new OpenFileDialog();
            dialog1.Title = this.translator.ReadIniValueUtf8("OPTIONEN", "metroTile_optionen_backup_wiederherstellen_start_Click");
            dialog1.Filter = "BackupFile (*.bkp)|*.bkp";
            if (dialog1.ShowDialog() == DialogResult.OK)
            {
                // ConfirmRestore reads this path later, so it must be set before the recovery
                // panel can be used.
                USBDEVINFO.variablen.backuptemppath = dialog1.FileName;
                // Overwrite is allowed so that a kunden.bak left from an earlier run never blocks
                // the copy. Every failure branch below restores from this copy and then deletes
                // it.
                File.Copy(USBDEVINFO.variablen.keypath + @"\kunden.ini", USBDEVINFO.variablen.keypath + @"\kunden.bak", true);
                File.Delete(USBDEVINFO.variablen.keypath + @"\kunden.ini");
                try
                {
                    BoxDataWriter.DecryptFile(dialog1.FileName, USBDEVINFO.variablen.keypath + @"\kunden.ini", backupKey);
                }
                catch
                {
                    // Decryption failed, so the partial output is removed and the previous
                    // kunden.ini is put back before aborting.
                    File.Delete(USBDEVINFO.variablen.keypath + @"\kunden.ini");
                    File.Copy(USBDEVINFO.variablen.keypath + @"\kunden.bak", USBDEVINFO.variablen.keypath + @"\kunden.ini", true);
                    File.Delete(USBDEVINFO.variablen.keypath + @"\kunden.bak");
                    MetroMessageBox.Show(this, this.translator.ReadIniValueUtf8("MAINFORM", "msgBox_recdam"), "ABORT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, USBDEVINFO.variablen.buttons);
                    return;
                }
                Algo.GetAlgorithm algorithm = new Algo.GetAlgorithm();
                // The third comma-separated entry of mainformnum is passed to algodec; that index
                // is read inside the try below, so a short list also ends in the rollback.
                string[] formNumbers = USBDEVINFO.variablen.mainformnum.Split(',');
                IniFile iniFile = new IniFile(USBDEVINFO.variablen.keypath + @"\kunden.ini");
                string backupStationKey = "";
                try
                {
                    // Decodes entry "0" of the "clients" section in the restored file. The station
                    // key is its fourth comma-separated field, and fewer than four fields throws
                    // and is caught.
                    string clientEntry = algorithm.algodec(formNumbers[2], iniFile.ReadIniValue("clients", "0"), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                    backupStationKey = clientEntry.Split(',')[3];
                }
                catch
                {
                    File.Delete(USBDEVINFO.variablen.keypath + @"\kunden.ini");
                    File.Copy(USBDEVINFO.variablen.keypath + @"\kunden.bak", USBDEVINFO.variablen.keypath + @"\kunden.ini", true);
                    File.Delete(USBDEVINFO.variablen.keypath + @"\kunden.bak");
                    MetroMessageBox.Show(this, this.translator.ReadIniValueUtf8("MAINFORM", "msgBox_recdam"), "ABORT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, USBDEVINFO.variablen.buttons);
                    return;
                }
                // A backup from another station decrypts but carries a different station key. It
                // is rejected here, and the panel lets the user go through the code exchange
                // instead.
                if (USBDEVINFO.variablen.localkey != backupStationKey)
                {
                    File.Delete(USBDEVINFO.variablen.keypath + @"\kunden.ini");
                    File.Copy(USBDEVINFO.variablen.keypath + @"\kunden.bak", USBDEVINFO.variablen.keypath + @"\kunden.ini", true);
                    File.Delete(USBDEVINFO.variablen.keypath + @"\kunden.bak");
                    MetroMessageBox.Show(this, this.translator.ReadIniValueUtf8("MAINFORM", "msgBox_recerr"), "ABORT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, USBDEVINFO.variablen.buttons);
                    this.MessagePanel.Visible = true;
                }
                else
                {
                    using (MD5 md = MD5.Create())
                    {
                        using (FileStream stream = File.OpenRead(USBDEVINFO.variablen.kndpath))
                        {
                            IniFile settingsIni = new IniFile(USBDEVINFO.variablen.inipath);
                            // The stored checksum is the uppercase MD5 hex of the file at kndpath
                            // with its dashes removed, followed by the local key, all passed
                            // through HashHelper.ComputeHash. It is recomputed because the
                            // customer data has just changed.
                            settingsIni.WriteIniValue("system", "chksum", hashHelper.ComputeHash(BitConverter.ToString(md.ComputeHash(stream)).Replace("-", "").ToUpper() + USBDEVINFO.variablen.localkey));
                        }
                    }
                    // The safety copy is deleted only after the checksum is written.
                    File.Delete(USBDEVINFO.variablen.keypath + @"\kunden.bak");
                    MetroMessageBox.Show(this, this.translator.ReadIniValueUtf8("MAINFORM", "msgBox_recsuc"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
                    base.Close();
                    Application.Restart();
                }
            }
        }

        /// <summary>
        /// Closes the recovery panel without restoring anything.
        /// </summary>
        private void HideRecoveryPanel(object sender, EventArgs e)
        {
            this.MessagePanel.Visible = false;
        }

        /// <summary>
        /// Rebuilds the response code whenever the input text changes, and clears it when the input
        /// is empty.
        /// </summary>
        private void GenerateCodeOnTextChange(object sender, EventArgs e)
        {
            if (this.MessageToTextBox.Text != "")
            {
                HashHelper hashHelper = new HashHelper();
                // The code depends on both the typed text and this station's local key. The same
                // text entered on a station with a different key therefore gives a different code.
                string s = hashHelper.ComputeHash(this.MessageToTextBox.Text + USBDEVINFO.variablen.localkey);
                // Only the Left 5 and Right 5 pieces of the hash are kept, which gives a
                // ten-character code.
                this.MessageFromTextBox.Text = StringHelper.Left(s, 5) + StringHelper.Right(s, 5);
            }
            else
            {
                this.MessageFromTextBox.Text = "";
            }
        }

        /// <summary>
        /// Completes a restore the station-key check rejected, once the typed text, the response
        /// and the confirmation code agree. If the code does not match, the handler does nothing.
        /// </summary>
        private void ConfirmRestore(object sender, EventArgs e)
        {
            HashHelper hashHelper = new HashHelper();
            // The expected code hashes the input text joined with the response text and keeps the
            // same Left 5 plus Right 5 pieces as GenerateCodeOnTextChange. It is then compared
            // with MessageTitleTextBox.
            string s = StringHelper.Left(hashHelper.ComputeHash(this.MessageToTextBox.Text + this.MessageFromTextBox.Text), 5) + StringHelper.Right(hashHelper.ComputeHash(this.MessageToTextBox.Text + this.MessageFromTextBox.Text), 5);
            // Built like the backup key in CreateBackup, but with the typed text in place of the
            // local key. A backup written on a station whose key equals that text can then be
            // decrypted.
            string text2 = Ciphering.CipherUtility.Encrypt<TripleDESCryptoServiceProvider>(USBDEVINFO.variablen.usbkdnrbkp + this.MessageToTextBox.Text, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER");
            if (s == this.MessageTitleTextBox.Text)
            {
                File.Copy(USBDEVINFO.variablen.keypath + @"\kunden.ini", USBDEVINFO.variablen.keypath + @"\kunden.bak", true);
                File.Delete(USBDEVINFO.variablen.keypath + @"\kunden.ini");
                try
                {
                    // Uses the file chosen earlier in RestoreBackup through backuptemppath.
                    BoxDataWriter.DecryptFile(USBDEVINFO.variablen.backuptemppath, USBDEVINFO.variablen.keypath + @"\kunden.ini", text2);
                }
                catch
                {
                    File.Delete(USBDEVINFO.variablen.keypath + @"\kunden.ini");
                    File.Copy(USBDEVINFO.variablen.keypath + @"\kunden.bak", USBDEVINFO.variablen.keypath + @"\kunden.ini", true);
                    File.Delete(USBDEVINFO.variablen.keypath + @"\kunden.bak");
                    MetroMessageBox.Show(this, this.translator.ReadIniValueUtf8("MAINFORM", "msgBox_recerr"), "ABORT", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, USBDEVINFO.variablen.buttons);
                    // On failure the panel is shown again so the user can retry with other values.
                    this.MessagePanel.Visible = true;
                    return;
                }
                using (MD5 md = MD5.Create())
                {
                    using (FileStream stream = File.OpenRead(USBDEVINFO.variablen.kndpath))
                    {
                        IniFile settingsIni = new IniFile(USBDEVINFO.variablen.inipath);
                        // The checksum is still bound to this station's own local key, not to the
                        // typed text.
                        settingsIni.WriteIniValue("system", "chksum", hashHelper.ComputeHash(BitConverter.ToString(md.ComputeHash(stream)).Replace("-", "").ToUpper() + USBDEVINFO.variablen.localkey));
                    }
                }
                MetroMessageBox.Show(this, this.translator.ReadIniValueUtf8("MAINFORM", "msgBox_recsuc"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
                base.Close();
                Application.Restart();
            }
        }
    }
}
