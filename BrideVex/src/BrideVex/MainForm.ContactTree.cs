/*
 * Manages the contact and firm tree on the main form: deleting a contact, editing a firm's name
 * and passphrase, and cancelling an edit. Deleting and saving both write an encrypted value plus a
 * companion hash key into the INI at variablen.kndpath. They then recompute a checksum over that
 * whole file, store it under "system"/"chksum" in variablen.inipath, and cache it in
 * variablen.kndchecksum. SaveFirm checks the cached value against the file before writing and
 * exits the process on a mismatch, so any code that writes the kndpath file must refresh the
 * checksum afterwards in the same way. Edit mode is marked by a disabled tree with KeyGroupPanel
 * expanded; saving or any of the three cancel handlers re-enables the tree and collapses the
 * panels.
 */
namespace BrideVex
{
    using System;
    using USBDEVINFO;
    using System.Windows.Forms;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using App.Helpers;
using AlneViaUpdate;

    public partial class MainForm : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Blocks deletion when contact field 3 equals the decrypted license "master" value or when
        /// field 6 is "0". Otherwise it asks for confirmation, blanks the contact's INI slot,
        /// builds a deletion auth file, and offers to mail it or show it in Explorer. A selected
        /// node with a parent is required, because SelectedNode.Parent.Index is read directly.
        /// </summary>
        private void DeleteContactClicked(object sender, EventArgs e)
        {
            treeView_kontakte_verwalten.MouseHover -= new EventHandler(Tooltip_MouseHover);
            toolTip1.RemoveAll();

            IniFile settingsIni = new IniFile(variablen.inipath);
            Algo.GetAlgorithm algorithm = new Algo.GetAlgorithm();

            string formNumbers = variablen.mainformnum;
            // variablen.mainformnum is a comma-separated list; this file reads entries 23 to 30,
            // so it needs at least 31 entries or an IndexOutOfRangeException is thrown.
            string[] algorithmIds = formNumbers.Split(new char[] { ',' });

            string masterKey = algorithm.algodec(algorithmIds[28], settingsIni.ReadIniValue("license", "master"), variablen.password, "SALT_PLACEHOLDER", "", "");

            // ContactSlot gets the node's index and its parent's index; its string result is
            // parsed with Convert.ToInt32 and used as an index into variablen.custarrayc1.
            string contactIndex = ContactSlot(treeView_kontakte_verwalten.SelectedNode.Index, Convert.ToString(treeView_kontakte_verwalten.SelectedNode.Parent.Index));
            // Contact records are comma-separated; the fields used here are 0 and 1 (names, shown
            // in the confirmation), 3, 5 (e-mail, see below) and 6.
            string[] contactFields = variablen.custarrayc1[Convert.ToInt32(contactIndex)].Split(new char[] { ',' });

            if (contactFields[3] == masterKey)
            {
                MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_nomasterdel"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand, variablen.buttons);
                return;
            }
            if (contactFields[6] == "0")
            {
                MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_nomedel"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand, variablen.buttons);
                return;
            }

            DialogResult confirmResult = MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_delcontact1") + contactFields[0] + "," + contactFields[1] + translator.ReadIniValueUtf8("MAINFORM", "msgBox_delcontact2"), "CONFIRM", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, variablen.buttons);

            if (confirmResult == DialogResult.OK)
            {

                HashHelper hasher = new HashHelper();

                string editIndex = ContactSlot(treeView_kontakte_verwalten.SelectedNode.Index, Convert.ToString(treeView_kontakte_verwalten.SelectedNode.Parent.Index));
                // The slot index is appended as one extra field, so after the split below it sits
                // at index 7.
                variablen.customeredit = variablen.custarrayc1[Convert.ToInt32(editIndex)] + "," + editIndex;

                string[] editFields = variablen.custarrayc1[Convert.ToInt32(editIndex)].Split(new char[] { ',' });

                ClientLastNameTextBox.Text = editFields[0];
                ClientFirstNameTextBox.Text = editFields[1];
                ClientEmailTextBox.Text = editFields[5];

                string[] customerEditFields = variablen.customeredit.Split(new char[] { ',' });
                // Field 6 is normally the INI key of the contact; when it is "E", the appended
                // slot index is used instead. Example: record "Doe,Jane,a,b,c,j@x,E" in slot 12
                // gives key "12".
                if (customerEditFields[6] == "E") customerEditFields[6] = customerEditFields[7];

                IniFile clientsIni = new IniFile(variablen.kndpath);

                // The key is not removed; its value is replaced by an encrypted record of seven
                // "XXX" fields.
                string emptyEntry = algorithm.algoenc(algorithmIds[29], "XXX,XXX,XXX,XXX,XXX,XXX,XXX", variablen.password, "SALT_PLACEHOLDER", "", "");

                clientsIni.WriteIniValue("clients", Convert.ToString(customerEditFields[6]), emptyEntry);

                // The companion key "r" plus slot holds the hash of the salt string followed by
                // the encrypted value, so it must be rewritten whenever that value changes.
                clientsIni.WriteIniValue("clients", "r" + Convert.ToString(customerEditFields[6]),
                hasher.ComputeHash("SALT_PLACEHOLDER" + emptyEntry));

                // The tree node is removed only after the INI write has succeeded.
                treeView_kontakte_verwalten.Nodes.Remove(treeView_kontakte_verwalten.SelectedNode);

                // Checksum: MD5 of the whole kndpath file as uppercase hex without dashes,
                // followed by variablen.localkey, then hashed again by HashHelper. It must run
                // after every write to the file, or SaveFirm's check will exit the program.
                using (MD5 md5 = MD5.Create())
                using (FileStream stream = File.OpenRead(variablen.kndpath))
                {
                    IniFile checksumIni = new IniFile(variablen.inipath);
                    checksumIni.WriteIniValue("system", "chksum",
                    hasher.ComputeHash(BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToUpper() + variablen.localkey));
                }

                IniFile reloadIni = new IniFile(variablen.inipath);
                // The cached checksum is read back from the INI, not taken from the value just
                // computed.
                variablen.kndchecksum = reloadIni.ReadIniValue("system", "chksum");

                IniFile customerIni = new IniFile(variablen.kndpath);
                // Key "0" in the "clients" and "firm" sections holds the user's own client and
                // firm entries; both go into the auth content.
                string encryptedClient = customerIni.ReadIniValue("clients", "0");
                string ownClient = algorithm.algodec(algorithmIds[23], encryptedClient, variablen.password, "SALT_PLACEHOLDER", "", "");

                // The auth code shown on the form is the first five characters of the hash of
                // localkey.
                authCodeLabel.Text = StringHelper.Left(hasher.ComputeHash(variablen.localkey), 5);
                string encryptedFirm = customerIni.ReadIniValue("firm", "0");
                string ownFirm = algorithm.algodec(algorithmIds[24], encryptedFirm, variablen.password, "SALT_PLACEHOLDER", "", "");
                // Content is "<5-char prefix of hash of contact field 3>#<auth code>#<own
                // client>#<own firm>#DEL". It is encrypted with that same prefix, uppercased and
                // trimmed, as the key, so the receiving contact's field 3 determines the key.
                string authContent = algorithm.algoenc(algorithmIds[25],
                StringHelper.Left(hasher.ComputeHash(editFields[3]), 5) +
                "#" + authCodeLabel.Text + "#" + ownClient + "#" + ownFirm + "#DEL", StringHelper.Left(hasher.ComputeHash(editFields[3]), 5).ToUpper().Trim(), "SALT_PLACEHOLDER", "", "");
                // The temp file name includes localkey and the prefix.
                File.WriteAllText(Path.GetTempPath() + "\\authfile" + variablen.localkey + "-" + StringHelper.Left(hasher.ComputeHash(editFields[3]), 5) + ".secauth", authContent);
                // This algoenc call takes the temp file path and a target path in variablen.ready.
                // Both the mail and the Explorer branches below expect the file at that target
                // path.
                algorithm.algoenc(algorithmIds[26], "", StringHelper.Left(hasher.ComputeHash(editFields[3]), 5).ToUpper().Trim(), "", Path.GetTempPath() + "\\authfile" + variablen.localkey + "-" + StringHelper.Left(hasher.ComputeHash(editFields[3]), 5) + ".secauth",
                variablen.ready + "\\authfile" + variablen.localkey + ".secauth");
                DialogResult mailResult = MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_createemail"), "SUCCESS", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, variablen.buttons);

                // Yes opens a MAPI message addressed to the contact's e-mail (field 5, put into
                // ClientEmailTextBox above) with the auth file attached.
                if (mailResult == DialogResult.Yes)
                {
                    MapiMailMessage mailMessage = new MapiMailMessage();

                    string authFilePath = variablen.ready + "\\authfile" + variablen.localkey + ".secauth";
                    mailMessage.Recipients.Add(ClientEmailTextBox.Text);
                    mailMessage.Body = "\n\n------------------------------------------------------------------\n!DROP AUTHFILE INTO THE DROPZONE\n------------------------------------------------------------------";
                    mailMessage.Subject = "alneVia® ||| AUTHFILE ";
                    mailMessage.Files.Add(authFilePath);
                    mailMessage.ShowDialog();
                }
                // No opens Explorer with the auth file selected; closing the dialog some other way
                // does neither.
                if (mailResult == DialogResult.No)
                {
                    string explorerArguments = "/select, \"" + variablen.ready + "\\authfile" + variablen.localkey + ".secauth\"";
                    Process.Start("explorer.exe", explorerArguments);
                }

                ContactTextBox2.Text = "";
                ContactTextBox1.Text = "";
                recipientTextBox.Text = "";
                FilterTextBox.Text = "";
                Firmenanzeige();
            }

        }

        /// <summary>
        /// Enters edit mode for a firm. The node's own Index is used directly as the position in
        /// variablen.firmarray, so this applies to top-level nodes. Field 0 is shown as the name
        /// and field 2 as the passphrase.
        /// </summary>
        private void FirmSelected(object sender, EventArgs e)
        {
            treeView_kontakte_verwalten.MouseHover -= new EventHandler(Tooltip_MouseHover);
            toolTip1.RemoveAll();

            // While the tree is disabled, OnEditKeyDown treats Escape as a request to cancel the
            // edit.
            treeView_kontakte_verwalten.Enabled = false;
            string firmEntry = variablen.firmarray[Convert.ToInt32(treeView_kontakte_verwalten.SelectedNode.Index)];
            string[] firmFields = firmEntry.Split(new char[] { ',' });
            KeyGroupNameTextBox.Text = firmFields[0];
            KeyGroupPassphraseTextBox.Text = firmFields[2];

            // The "_m" warning is chosen only when licensesplit[0] is "1" and licensesplit[2]
            // equals firm field 1; every other case gets "_c".
            if (variablen.licensesplit[0] == "1" && variablen.licensesplit[2] == firmFields[1])
                CredentialsTextBox.Text = translator.ReadIniValueUtf8("KONTAKTE", "textBox_kontakte_schluesselgruppen_warnung_m");
            else
                CredentialsTextBox.Text = translator.ReadIniValueUtf8("KONTAKTE", "textBox_kontakte_schluesselgruppen_warnung_c");

            MetroFramework.Animation.ExpandAnimation collapseAnimation = new MetroFramework.Animation.ExpandAnimation();
            MetroFramework.Animation.ExpandAnimation expandAnimation = new MetroFramework.Animation.ExpandAnimation();
            TabOff tabOff = new TabOff();
            // Tab stops are turned off for the whole form, then re-enabled only on the two
            // key-group text boxes.
            tabOff.DisableTabStop(this);
            KeyGroupNameTextBox.TabStop = true;
            KeyGroupPassphraseTextBox.TabStop = true;
            KeyGroupNameTextBox.Focus();
            KeyGroupNameTextBox.Select();
            // KeyGroupPanel grows to 90 high while ClientPanel shrinks to 0, so only one panel is
            // open.
            Size expandedSize = new Size(482, 90);
            Size collapsedSize = new Size(482, 0);
            expandAnimation.Start(KeyGroupPanel, expandedSize, MetroFramework.Animation.TransitionType.Linear, 30);
            collapseAnimation.Start(ClientPanel, collapsedSize, MetroFramework.Animation.TransitionType.Linear, 30);
        }

        /// <summary>
        /// Saves the edited firm. It rejects passphrases shorter than six characters, updates the
        /// in-memory firm entry, appends the old passphrase to PPHISTORY, verifies the file
        /// checksum, writes the new firm value, refreshes the checksum, resets the dashboard
        /// selection and leaves edit mode.
        /// </summary>
        private void SaveFirm(object sender, EventArgs e)
        {
            if (KeyGroupPassphraseTextBox.Text.Length < 6)
            {
                MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_pwtooshort"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand, variablen.buttons);
                return;
            }

            HashHelper hasher = new HashHelper();

            Algo.GetAlgorithm algorithm = new Algo.GetAlgorithm();

            string formNumbers = variablen.mainformnum;
            string[] algorithmIds = formNumbers.Split(new char[] { ',' });

            string firmEntry = variablen.firmarray[Convert.ToInt32(treeView_kontakte_verwalten.SelectedNode.Index)];
            string[] firmFields = firmEntry.Split(new char[] { ',' });

            string extraField = "";
            // At most one field after field 3 is kept. Example: "Acme,7,old,0" with name "Acme2"
            // and passphrase "newpass1" becomes "Acme2,7,newpass1,0"; any sixth or later fields
            // are dropped.
            if (firmFields.Count() > 4) extraField = "," + firmFields[4];

            variablen.firmarray[Convert.ToInt32(treeView_kontakte_verwalten.SelectedNode.Index)] = KeyGroupNameTextBox.Text + "," + firmFields[1] + "," + KeyGroupPassphraseTextBox.Text + "," + firmFields[3] + extraField;

            IniFile customerIni = new IniFile(variablen.kndpath);
            int lineCount = File.ReadAllLines(variablen.kndpath).Length;
            // The loop leaves nextHistoryIndex one past the highest non-empty PPHISTORY key in
            // 0..lineCount+5, or 1 if none. Example: keys 1 and 2 present gives 3; gaps are not
            // reused.
            int nextHistoryIndex = 1;

            for (int index = 0; index <= lineCount + 5; index++)
            {
                if (customerIni.ReadIniValue("PPHISTORY", Convert.ToString(index)) != "")
                    nextHistoryIndex = index + 1;
            }

            using (MD5 verifyMd5 = MD5.Create())
            using (FileStream verifyStream = File.OpenRead(variablen.kndpath))
            {
                // If the file does not match the cached checksum, a message is shown and the
                // process exits with code 1 before anything is written.
                if (variablen.kndchecksum != hasher.ComputeHash(BitConverter.ToString(verifyMd5.ComputeHash(verifyStream)).Replace("-", "").ToUpper() + variablen.localkey))
                {
                    MetroFramework.MetroMessageBox.Show(Form.ActiveForm, variablen.kdninimsg, "INI-ERROR1", MessageBoxButtons.OK, MessageBoxIcon.Hand, variablen.buttons);
                    Environment.Exit(1);
                }
            }

            // The old passphrase and firm field 1 are encrypted with localkey, not with
            // variablen.password as the firm value is.
            string historyEntry = algorithm.algoenc(algorithmIds[30], firmFields[2] + "," + firmFields[1],
            variablen.localkey, "SALT_PLACEHOLDER", "", "");
            customerIni.WriteIniValue("PPHISTORY", Convert.ToString(nextHistoryIndex), historyEntry);

            // The stored firm value has three fields: new name, field 1, new passphrase.
            string firmValue = algorithm.algoenc(algorithmIds[30], KeyGroupNameTextBox.Text + "," + firmFields[1] + "," + KeyGroupPassphraseTextBox.Text, variablen.password, "SALT_PLACEHOLDER", "", "");

            // The key is the last field of the old entry: field 3 for four fields, the last field
            // for five or more. "f" plus that key holds the companion hash.
            customerIni.WriteIniValue("firm", Convert.ToString(firmFields.Last()), firmValue);
            customerIni.WriteIniValue("firm", "f" + Convert.ToString(firmFields.Last()), hasher.ComputeHash("SALT_PLACEHOLDER" + firmValue));

            // Same checksum refresh as after a contact deletion; it must follow the firm writes
            // above.
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(variablen.kndpath))
            {
                IniFile checksumIni = new IniFile(variablen.inipath);
                checksumIni.WriteIniValue("system", "chksum",
                hasher.ComputeHash(BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToUpper() + variablen.localkey));
            }

            IniFile reloadIni = new IniFile(variablen.inipath);
            variablen.kndchecksum = reloadIni.ReadIniValue("system", "chksum");

            RecipientListPanel.Visible = false;
            GroupListPanel.Visible = false;
            FakeGroupPanel.Visible = false;
            GroupTile.Visible = false;
            listBox_dashboard_personen.ClearSelected();
            FakeGroupListBox.Items.Clear();
            selectedPersonLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_ausgewaehlte_personen");
            variablen.sendtoemail.Clear();
            // The temp file name uses 11 characters starting at position 5 of the hash of
            // loginname plus localkey. File.Delete does nothing if the file is absent.
            File.Delete(variablen.cryptpath + "\\_temp" + hasher.ComputeHash(variablen.loginname + variablen.localkey).Substring(5, 11) + ".txt");

            treeView_kontakte_verwalten.Enabled = true;

            TabOff tabOff = new TabOff();
            tabOff.DisableTabStop(this);
            treeView_kontakte_verwalten.SelectedNode.Text = KeyGroupNameTextBox.Text;

            MetroFramework.Animation.ExpandAnimation collapseAnimation = new MetroFramework.Animation.ExpandAnimation();
            Size collapsedSize = new Size(482, 0);
            collapseAnimation.Start(KeyGroupPanel, collapsedSize, MetroFramework.Animation.TransitionType.Linear, 30);

            // A firm whose field 3 is "0" also updates variablen.localpp with the new passphrase.
            if (firmFields[3] == "0") variablen.localpp = KeyGroupPassphraseTextBox.Text;
        }

        /// <summary>
        /// Escape counts only on tab index 1 while the tree is disabled, that is, in edit mode. On
        /// confirmation the edit is dropped without any write, and firmarray keeps its old entry.
        /// </summary>
        private void OnEditKeyDown(object sender, KeyEventArgs e)
        {
            if (mainTabControl.SelectedIndex == 1 && !treeView_kontakte_verwalten.Enabled && e.KeyCode == Keys.Escape)
            {
                DialogResult result = MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_escapeedit"), "CONFIRM", MessageBoxButtons.YesNo, MessageBoxIcon.Question, variablen.buttons);
                if (result == DialogResult.Yes)
                {
                    treeView_kontakte_verwalten.Enabled = true;
                    TabOff tabOff = new TabOff();
                    tabOff.DisableTabStop(this);
                    MetroFramework.Animation.ExpandAnimation clientAnimation = new MetroFramework.Animation.ExpandAnimation();
                    MetroFramework.Animation.ExpandAnimation keyGroupAnimation = new MetroFramework.Animation.ExpandAnimation();
                    Size collapsedSize = new Size(482, 0);
                    // Only panels that are currently open are animated closed.
                    if (ClientPanel.Height > 0) clientAnimation.Start(ClientPanel, collapsedSize, MetroFramework.Animation.TransitionType.Linear, 30);
                    if (KeyGroupPanel.Height > 0) keyGroupAnimation.Start(KeyGroupPanel, collapsedSize, MetroFramework.Animation.TransitionType.Linear, 30);
                }
            }
        }

        /// <summary>
        /// Same discard flow as the Escape key, without the tab and edit-mode check.
        /// </summary>
        private void CancelEditMenuClicked(object sender, EventArgs e)
        {
            DialogResult result = MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_escapeedit"), "CONFIRM", MessageBoxButtons.YesNo, MessageBoxIcon.Question, variablen.buttons);
            if (result == DialogResult.Yes)
            {
                treeView_kontakte_verwalten.Enabled = true;
                TabOff tabOff = new TabOff();
                tabOff.DisableTabStop(this);
                MetroFramework.Animation.ExpandAnimation clientAnimation = new MetroFramework.Animation.ExpandAnimation();
                MetroFramework.Animation.ExpandAnimation keyGroupAnimation = new MetroFramework.Animation.ExpandAnimation();
                Size collapsedSize = new Size(482, 0);
                if (ClientPanel.Height > 0) clientAnimation.Start(ClientPanel, collapsedSize, MetroFramework.Animation.TransitionType.Linear, 30);
                if (KeyGroupPanel.Height > 0) keyGroupAnimation.Start(KeyGroupPanel, collapsedSize, MetroFramework.Animation.TransitionType.Linear, 30);
            }
        }

        /// <summary>
        /// Same discard flow as the menu item, reached from a link.
        /// </summary>
        private void CancelEditLinkClicked(object sender, EventArgs e)
        {
            DialogResult result = MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_escapeedit"), "CONFIRM", MessageBoxButtons.YesNo, MessageBoxIcon.Question, variablen.buttons);
            if (result == DialogResult.Yes)
            {
                treeView_kontakte_verwalten.Enabled = true;
                TabOff tabOff = new TabOff();
                tabOff.DisableTabStop(this);
                MetroFramework.Animation.ExpandAnimation clientAnimation = new MetroFramework.Animation.ExpandAnimation();
                MetroFramework.Animation.ExpandAnimation keyGroupAnimation = new MetroFramework.Animation.ExpandAnimation();
                Size collapsedSize = new Size(482, 0);
                if (ClientPanel.Height > 0) clientAnimation.Start(ClientPanel, collapsedSize, MetroFramework.Animation.TransitionType.Linear, 30);
                if (KeyGroupPanel.Height > 0) keyGroupAnimation.Start(KeyGroupPanel, collapsedSize, MetroFramework.Animation.TransitionType.Linear, 30);
            }
        }

        /// <summary>
        /// A right click selects the clicked node, so handlers that read SelectedNode act on that
        /// node; other buttons leave the selection unchanged.
        /// </summary>
        private void TreeViewNodeRightClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button != MouseButtons.Right) return;
            treeView_kontakte_verwalten.SelectedNode = e.Node;
        }
    }
}
