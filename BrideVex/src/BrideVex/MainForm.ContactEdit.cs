/*
 * Registers and edits contact records kept in ini files whose values are encrypted with
 * Algo.GetAlgorithm, with a hash of each ciphertext stored under a prefixed key beside it.
 * SubmitNewCustomer does one of two things. It can add the current firm and client to kunden.ini
 * under toregpath and then copy a firm and a new customer record into the ini at kndpath. When
 * FilterTextBox holds text, it instead builds an encrypted .secauth file and offers to mail it or
 * show it in Explorer. BeginEditContact loads the selected tree entry from custarrayc1 into the
 * client text boxes and saves it in customeredit, which SaveContactEdit needs. After every write,
 * an MD5 of the changed file plus a key is hashed and stored as "system/chksum" in a second ini;
 * SaveContactEdit exits the process when kndchecksum no longer matches kndpath on disk.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Forms;
using MetroFramework.Controls;
using MetroFramework.Components;
using MetroFramework.Animation;
using MetroFramework.Interfaces;
using System.IO;
using System.DirectoryServices;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Management;
using App.Helpers;
using Algo;
using Ionic.Crc;
using Ionic.Zip;
using Ionic.Zlib;
using System.Data;
using System.Media;
using System.Security.AccessControl;
using System.Security.Principal;
using AlneViaUpdate;


namespace BrideVex
{
    public partial class MainForm : MetroForm
    {
        /// <summary>
        /// Adds the current firm and client to both ini files, or, when FilterTextBox holds text,
        /// writes an auth file for that text instead.
        /// </summary>
        private void SubmitNewCustomer(object sender, EventArgs e)
        {
            // hashHelper makes both the companion hash written beside each encrypted entry and the
            // value stored as chksum; algorithm encrypts and decrypts the entries.
            HashHelper hashHelper = new HashHelper();
            Algo.GetAlgorithm algorithm = new Algo.GetAlgorithm();
            // mainformnum is split on commas, and each encrypt or decrypt call below passes one
            // entry of it by index as its first argument; this method reads entries 14 to 26, so a
            // shorter list throws IndexOutOfRangeException at the first missing index.
            string formNumbers = USBDEVINFO.variablen.mainformnum;
            string[] keys = formNumbers.Split(',');
            // The tile stays hidden and disabled for the whole call; only the auth-file branch
            // turns it back on.
            ActionTile.Enabled = false;
            ActionTile.Visible = false;
            // Registration runs only when the box is empty and disabled; any text goes to the
            // auth-file branch, and an empty but enabled box only hides the tile.
            if (FilterTextBox.Text == "" && FilterTextBox.Enabled == false)
            {
                // Both kunden.ini sections, "firm" and "clients", use numbered keys "0", "1", ...
                // for encrypted records, with "f"+n or "r"+n holding the hash of record n.
                IniFile toregIni = new IniFile(USBDEVINFO.variablen.toregpath + @"\kunden.ini");
                USBDEVINFO.variablen.toregcustomer = algorithm.algodec(keys[17], toregIni.ReadIniValue("clients", "0"), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                // Every scan below probes keys 0 through lineCount+5, so a numbered key beyond
                // that range is never read or reused.
                int toregLineCount = System.IO.File.ReadAllLines(USBDEVINFO.variablen.toregpath + @"\kunden.ini").Length;
                // nonewkdnr becomes "1" when a firm whose field 1 equals usbkdnr is already
                // stored.
                USBDEVINFO.variablen.nonewkdnr = "0";
                string[] fields = null;
                int firmSlot = 0;
                // Empty keys are skipped rather than ending the scan, so numbering gaps are
                // tolerated; firmSlot ends one past the last filled key seen, e.g. keys 0, 1 and 2
                // filled with no match gives firmSlot 3 and the new firm is written as "firm/3".
                for (int firmRow = 0; firmRow <= toregLineCount + 5; firmRow++)
                {
                    if (toregIni.ReadIniValue("firm", Convert.ToString(firmRow)) != "")
                    {
                        firmSlot = firmRow + 1;
                        string decryptedFirm = algorithm.algodec(keys[14], toregIni.ReadIniValue("firm", Convert.ToString(firmRow)), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                        string firmLine = decryptedFirm;
                        // Field 1 of the decrypted line is compared with usbkdnr, so a decrypted
                        // line with no comma throws IndexOutOfRangeException here.
                        fields = firmLine.Split(',');
                        USBDEVINFO.variablen.toregcustomer = decryptedFirm;
                        // Whichever row is being checked, toregfirm is set from the decrypted
                        // "firm/0" entry; this is the value later copied into the kndpath ini.
                        USBDEVINFO.variablen.toregfirm = algorithm.algodec(keys[17], toregIni.ReadIniValue("firm", "0"), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                        if (fields[1] == USBDEVINFO.variablen.usbkdnr)
                        {
                            USBDEVINFO.variablen.nonewkdnr = "1";
                            break;
                        }
                    }
                }
                if (USBDEVINFO.variablen.nonewkdnr != "1")
                {
                    USBDEVINFO.variablen.toregfirm = algorithm.algodec(keys[17], toregIni.ReadIniValue("firm", "0"), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                    // New firm record is firmname,usbkdnr,localpp, so its field 1 is the value the
                    // scan above matches on.
                    string encryptedFirm = algorithm.algoenc(keys[15], USBDEVINFO.variablen.firmname + "," + USBDEVINFO.variablen.usbkdnr + "," + USBDEVINFO.variablen.localpp, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                    toregIni.WriteIniValue("firm", Convert.ToString(firmSlot), encryptedFirm);
                    // The stored hash covers the same constant string passed as the algorithm's
                    // salt, followed by the ciphertext; every other record write in this file
                    // follows the same pattern.
                    toregIni.WriteIniValue("firm", "f" + Convert.ToString(firmSlot), hashHelper.ComputeHash("SALT_PLACEHOLDER" + encryptedFirm));
                }
                // activeClients counts filled client entries whose first field is not "XXX"; such
                // "XXX" entries are not counted, and the next loop reuses their slot.
                int activeClients = 0;
                string clientFound = "0";
                {
                    {
                        {
                            int clientSlot = 0;
                            {
                                int countRow;
                                for (countRow = 0; countRow <= toregLineCount + 5; countRow++)
                                {
                                    if (toregIni.ReadIniValue("clients", Convert.ToString(countRow)) != "")
                                    {
                                        string clientEntry = algorithm.algodec(keys[16], toregIni.ReadIniValue("clients", Convert.ToString(countRow)), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                                        if (clientEntry.Split(',')[0] != "XXX")
                                        {
                                            activeClients++;
                                        }
                                    }
                                }
                            }
                            int clientRow;
                            for (clientRow = 0; clientRow <= toregLineCount + 5; clientRow++)
                            {
                                if (toregIni.ReadIniValue("clients", Convert.ToString(clientRow)) != "")
                                {
                                    // The limit check runs for each filled entry visited, so with
                                    // more than 25 active clients the message can appear several
                                    // times; the scan and the write below go on either way.
                                    if (activeClients > 25)
                                    {
                                        MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_maxclients"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
                                    }
                                    // clientSlot tracks one past the last filled entry. A match on
                                    // field 3 against localkey marks the client as present. An
                                    // "XXX" entry sets the slot to that row itself, e.g. rows 0
                                    // and 1 active and row 2 "XXX" gives clientSlot 2.
                                    clientSlot = clientRow + 1;
                                    string decryptedClient = algorithm.algodec(keys[16], toregIni.ReadIniValue("clients", Convert.ToString(clientRow)), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                                    string clientLine = decryptedClient;
                                    fields = clientLine.Split(',');
                                    USBDEVINFO.variablen.toregcustomer = algorithm.algodec(keys[17], toregIni.ReadIniValue("clients", "0"), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                                    if (fields[3] == USBDEVINFO.variablen.localkey)
                                    {
                                        clientFound = "1";
                                        break;
                                    }
                                    else
                                    {
                                        if (fields[0] == "XXX")
                                        {
                                            clientSlot = clientRow;
                                            break;
                                        }
                                    }
                                }
                            }
                            if (clientFound != "1")
                            {
                                USBDEVINFO.variablen.toregcustomer = algorithm.algodec(keys[17], toregIni.ReadIniValue("clients", "0"), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                                // New client record is
                                // currentuser,Version,localkey,usbkdnr,memail, which puts localkey
                                // at field 3, the field the scan above tests.
                                string encryptedClient = algorithm.algoenc(keys[18], USBDEVINFO.variablen.currentuser + "," + USBDEVINFO.variablen.Version + ',' + USBDEVINFO.variablen.localkey + "," + USBDEVINFO.variablen.usbkdnr + "," + USBDEVINFO.variablen.memail, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                                toregIni.WriteIniValue("clients", Convert.ToString(clientSlot), encryptedClient);
                                toregIni.WriteIniValue("clients", "r" + Convert.ToString(clientSlot), hashHelper.ComputeHash("SALT_PLACEHOLDER" + encryptedClient));
                            }
                            // Runs after both writes so the stored value reflects the final file:
                            // the file's MD5 as uppercase hex without dashes, plus toreghid, is
                            // hashed and saved as "system/chksum" in avalon.ini.
                            using (var toregMd5 = MD5.Create())
                            {
                                using (var toregStream = System.IO.File.OpenRead(USBDEVINFO.variablen.toregpath + @"\kunden.ini"))
                                {
                                    IniFile avalonIni = new IniFile(USBDEVINFO.variablen.toregpath + @"\avalon.ini");
                                    avalonIni.WriteIniValue("system", "chksum", hashHelper.ComputeHash((BitConverter.ToString(toregMd5.ComputeHash(toregStream))).Replace("-", "").ToUpper() + USBDEVINFO.variablen.toreghid));
                                }
                            }
                            // Second stage repeats the firm and client pattern on the ini at
                            // kndpath; SaveContactEdit later checks this file against kndchecksum.
                            IniFile customerIni = new IniFile(USBDEVINFO.variablen.kndpath);
                            int customerLineCount = System.IO.File.ReadAllLines(USBDEVINFO.variablen.kndpath).Length;
                            // licenseFlag decides what goes into field 4 of the new customer
                            // record further down.
                            string licenseFlag = USBDEVINFO.variablen.newlicensesplit[0];
                            USBDEVINFO.variablen.nonewkdnr = "0";
                            string[] parts = null;
                            int customerFirmSlot = 0;
                            {
                                int customerFirmRow;
                                // Same scan as for kunden.ini, but bounded by this file's own line
                                // count and matching field 1 against toregkdnr.
                                for (customerFirmRow = 0; customerFirmRow <= customerLineCount + 5; customerFirmRow++)
                                {
                                    if (customerIni.ReadIniValue("firm", Convert.ToString(customerFirmRow)) != "")
                                    {
                                        customerFirmSlot = customerFirmRow + 1;
                                        string decryptedCustomerFirm = algorithm.algodec(keys[19], customerIni.ReadIniValue("firm", Convert.ToString(customerFirmRow)), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                                        string customerFirmLine = decryptedCustomerFirm;
                                        parts = customerFirmLine.Split(',');
                                        if (parts[1] == USBDEVINFO.variablen.toregkdnr)
                                        {
                                            USBDEVINFO.variablen.nonewkdnr = "1";
                                            break;
                                        }
                                    }
                                }
                            }
                            if (USBDEVINFO.variablen.nonewkdnr != "1")
                            {
                                // The whole decrypted "firm/0" line from kunden.ini is
                                // re-encrypted with a different key entry and appended at
                                // customerFirmSlot.
                                string encryptedCustomerFirm = algorithm.algoenc(keys[20], USBDEVINFO.variablen.toregfirm, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                                customerIni.WriteIniValue("firm", Convert.ToString(customerFirmSlot), encryptedCustomerFirm);
                                customerIni.WriteIniValue("firm", "f" + Convert.ToString(customerFirmSlot), hashHelper.ComputeHash("SALT_PLACEHOLDER" + encryptedCustomerFirm));
                            }
                            string customerExists = "0";
                            int customerSlot = 0;
                            {
                                int customerRow;
                                // Slot rules match the kunden.ini client scan: a match is now
                                // field 3 equal to toreghid, and an "XXX" row is reused in place.
                                for (customerRow = 0; customerRow <= customerLineCount + 5; customerRow++)
                                {
                                    if (customerIni.ReadIniValue("clients", Convert.ToString(customerRow)) != "")
                                    {
                                        customerSlot = customerRow + 1;
                                        string decryptedCustomer = algorithm.algodec(keys[21], customerIni.ReadIniValue("clients", Convert.ToString(customerRow)), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                                        string customerLine = decryptedCustomer;
                                        parts = customerLine.Split(',');
                                        if (parts[3] == USBDEVINFO.variablen.toreghid)
                                        {
                                            customerExists = "1";
                                            break;
                                        }
                                        else
                                        {
                                            if (parts[0] == "XXX")
                                            {
                                                customerSlot = customerRow;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            if (customerExists != "1")
                            {
                                string toregCustomer = USBDEVINFO.variablen.toregcustomer;
                                string[] toregParts = toregCustomer.Split(',');
                                // Builds a six-field record: the two contact boxes, fields 2 to 4
                                // of "clients/0", then the recipient box. E.g. "A,B,C,D,E" gives
                                // "box1,box2,C,D,E,recipient", and when the flag is not "1", field
                                // 4 becomes usbkdnr. This field order is what BeginEditContact and
                                // SaveContactEdit read.
                                USBDEVINFO.variablen.toregcustomer = ContactTextBox1.Text + "," + ContactTextBox2.Text + "," + toregParts[2] + "," + toregParts[3] + "," + toregParts[4] + "," + recipientTextBox.Text;
                                if (licenseFlag != "1")
                                {
                                    USBDEVINFO.variablen.toregcustomer = ContactTextBox1.Text + "," + ContactTextBox2.Text + "," + toregParts[2] + "," + toregParts[3] + "," + USBDEVINFO.variablen.usbkdnr + "," + recipientTextBox.Text;
                                }
                                string encryptedCustomer = algorithm.algoenc(keys[22], USBDEVINFO.variablen.toregcustomer, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                                customerIni.WriteIniValue("clients", Convert.ToString(customerSlot), encryptedCustomer);
                                customerIni.WriteIniValue("clients", "r" + Convert.ToString(customerSlot), hashHelper.ComputeHash("SALT_PLACEHOLDER" + encryptedCustomer));
                            }
                            // kndpath's checksum uses localkey instead of toreghid and is stored
                            // in the ini at inipath.
                            using (var customerMd5 = MD5.Create())
                            {
                                using (var customerStream = System.IO.File.OpenRead(USBDEVINFO.variablen.kndpath))
                                {
                                    IniFile settingsIni = new IniFile(USBDEVINFO.variablen.inipath);
                                    settingsIni.WriteIniValue("system", "chksum", hashHelper.ComputeHash((BitConverter.ToString(customerMd5.ComputeHash(customerStream))).Replace("-", "").ToUpper() + USBDEVINFO.variablen.localkey));
                                }
                            }
                            // Reading chksum back into kndchecksum keeps the next SaveContactEdit
                            // check in step with the file just written.
                            IniFile checksumIni = new IniFile(USBDEVINFO.variablen.inipath);
                            USBDEVINFO.variablen.kndchecksum = checksumIni.ReadIniValue("system", "chksum");
                            ReplyTextBox.Text = translator.ReadIniValueUtf8("KONTAKTE", "textBox_kontakte_usbstickani2");
                            ReplyIconPictureBox.Image = BrideVex.Properties.Resources.animation_schluessel_raus;
                            // Tab stops are turned off form-wide, and HeaderIconPanel is moved to
                            // (280, 28) before the success message and the firm list refresh.
                            TabOff tabOff = new TabOff();
                            tabOff.DisableTabStop(this);
                            MoveAnimation moveAnimation = new MoveAnimation();
                            var targetPoint = new Point(280, 28);
                            moveAnimation.Start(HeaderIconPanel, targetPoint, TransitionType.Linear, 30);
                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_sucadd"), "SUCCESS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
                            Firmenanzeige();
                        }
                    }
                }
            }
            else
            {
                if (FilterTextBox.Text != "")
                {
                    // Auth-file branch: takes the first client and firm entries of the kndpath
                    // ini, both decrypted, as the payload.
                    IniFile customerIni = new IniFile(USBDEVINFO.variablen.kndpath);
                    string encryptedClient = customerIni.ReadIniValue("clients", "0");
                    string clientData = algorithm.algodec(keys[23], encryptedClient, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                    string encryptedFirm = customerIni.ReadIniValue("firm", "0");
                    string firmData = algorithm.algodec(keys[24], encryptedFirm, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                    // Payload is filter text, auth code label, client, firm and "START", joined by
                    // "#". It is encrypted with the trimmed upper-case filter text as the password
                    // rather than the stored password.
                    string authContent = algorithm.algoenc(keys[25], FilterTextBox.Text + "#" + authCodeLabel.Text + "#" + clientData + "#" + firmData + "#START", FilterTextBox.Text.ToUpper().Trim(), "SALT_PLACEHOLDER", "", "");
                    // The temp file name keeps the filter text as typed, untrimmed, so it can
                    // differ from the password form used above.
                    System.IO.File.WriteAllText(Path.GetTempPath() + @"\authfile" + USBDEVINFO.variablen.localkey + "-" + FilterTextBox.Text + ".secauth", authContent);
                    // Return value is discarded; this call gets the temp file path and a target
                    // path in ready whose name has no filter text, and the code below attaches or
                    // selects exactly that target path.
                    algorithm.algoenc(keys[26], "", FilterTextBox.Text.ToUpper().Trim(), "", Path.GetTempPath() + @"\authfile" + USBDEVINFO.variablen.localkey + "-" + FilterTextBox.Text + ".secauth", USBDEVINFO.variablen.ready + @"\authfile" + USBDEVINFO.variablen.localkey + ".secauth");
                    // Yes opens a MAPI mail to the recipient with the file attached; No opens
                    // Explorer with the file selected.
                    DialogResult result = MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_createemail"), "SUCCESS", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, USBDEVINFO.variablen.buttons);
                    if (result == DialogResult.Yes)
                    {
                        MapiMailMessage msg = new MapiMailMessage();
                        string attachFile = USBDEVINFO.variablen.ready + @"\authfile" + USBDEVINFO.variablen.localkey + ".secauth";
                        msg.Recipients.Add(recipientTextBox.Text);
                        msg.Body = "\n\n------------------------------------------------------------------\n!DROP AUTHFILE INTO THE DROPZONE\n------------------------------------------------------------------";
                        msg.Subject = "alneVia® ||| AUTHFILE ";
                        msg.Files.Add(attachFile);
                        msg.ShowDialog();
                    }

                    if (result == DialogResult.No)
                    {
                        // The "/select," switch makes Explorer open the folder with the file
                        // highlighted; the quotes keep paths with spaces intact.
                        string explorerArgs = "/select, \"" + (USBDEVINFO.variablen.ready + @"\authfile" + USBDEVINFO.variablen.localkey + ".secauth") + "\"";
                        System.Diagnostics.Process.Start("explorer.exe", explorerArgs);
                    }
                    // Inputs are cleared and the tile is shown again only on this branch.
                    ContactTextBox2.Text = "";
                    ContactTextBox1.Text = "";
                    recipientTextBox.Text = "";
                    FilterTextBox.Text = "";
                    ActionTile.Enabled = true;
                    ActionTile.Visible = true;
                }
            }
        }
        /// <summary>
        /// Opens the selected contact for editing and locks the tree until SaveContactEdit unlocks
        /// it.
        /// </summary>
        private void BeginEditContact(object sender, EventArgs e)
        {
            // The tree stays disabled so its selection cannot change, because SaveContactEdit
            // later renames SelectedNode as the edited entry.
            treeView_kontakte_verwalten.MouseHover -= Tooltip_MouseHover;
            toolTip1.RemoveAll();
            treeView_kontakte_verwalten.Enabled = false;
            // The slot Kundenanzeige(1) gave the node: node 3 under parent 1 gives "301", read as
            // 301. The selection must be a child node, since a top-level node has no Parent.
            string nodeKey = ContactSlot(treeView_kontakte_verwalten.SelectedNode.Index, Convert.ToString(treeView_kontakte_verwalten.SelectedNode.Parent.Index));
            // The last field is nodeKey. With entries in the seven-field shape SaveContactEdit
            // stores, customeredit ends up with eight fields: index 6 is the ini row and index 7
            // the custarrayc1 position.
            USBDEVINFO.variablen.customeredit = USBDEVINFO.variablen.custarrayc1[Convert.ToInt32(nodeKey)] + "," + nodeKey;
            // Fields 0, 1 and 5 fill the two name boxes and the email box; the entry must have at
            // least six fields.
            string[] contactFields = USBDEVINFO.variablen.custarrayc1[Convert.ToInt32(nodeKey)].Split(',');
            ClientLastNameTextBox.Text = contactFields[0];
            ClientFirstNameTextBox.Text = contactFields[1];
            ClientEmailTextBox.Text = contactFields[5];
            // Every tab stop is cleared first, then only the three edit boxes get theirs back.
            TabOff tabOff = new TabOff();
            tabOff.DisableTabStop(this);
            ClientFirstNameTextBox.TabStop = true;
            ClientLastNameTextBox.TabStop = true;
            ClientEmailTextBox.TabStop = true;
            ClientFirstNameTextBox.Focus();
            ClientFirstNameTextBox.Select();
            ExpandAnimation clientExpand = new ExpandAnimation();
            ExpandAnimation keyGroupCollapse = new ExpandAnimation();
            var openSize = new Size(482, 90);
            var closedSize = new Size(482, 0);
            // Both animations run together: ClientPanel opens to 482 by 90 while KeyGroupPanel
            // shrinks to zero height.
            clientExpand.Start(ClientPanel, openSize, TransitionType.Linear, 30);
            keyGroupCollapse.Start(KeyGroupPanel, closedSize, TransitionType.Linear, 30);
        }
        /// <summary>
        /// Writes the edited names and email back to the entry chosen in BeginEditContact, after
        /// checking the kndpath file against kndchecksum.
        /// </summary>
        private void SaveContactEdit(object sender, EventArgs e)
        {
            HashHelper hashHelper = new HashHelper();
            Algo.GetAlgorithm algorithm = new Algo.GetAlgorithm();
            string formNumbers = USBDEVINFO.variablen.mainformnum;
            string[] keys = formNumbers.Split(',');
            // customeredit must have been set by BeginEditContact; fields 6 and 7 give the ini row
            // and the custarrayc1 index.
            string[] editFields = USBDEVINFO.variablen.customeredit.Split(',');
            IniFile customerIni = new IniFile(USBDEVINFO.variablen.kndpath);
            {
                // Recomputes the chksum formula over kndpath with localkey. If the file changed
                // since kndchecksum was last read, it shows kdninimsg and ends the process with
                // code 1 before anything is written.
                using (var checkMd5 = MD5.Create())
                {
                    using (var checkStream = System.IO.File.OpenRead(USBDEVINFO.variablen.kndpath))
                    {
                        if (USBDEVINFO.variablen.kndchecksum != hashHelper.ComputeHash((BitConverter.ToString(checkMd5.ComputeHash(checkStream))).Replace("-", "").ToUpper() + USBDEVINFO.variablen.localkey))
                        {
                            MetroFramework.MetroMessageBox.Show(Form.ActiveForm, USBDEVINFO.variablen.kdninimsg, "INI-ERROR1", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                            Environment.Exit(1);
                        }
                    }
                }
            }
            // Rebuilds the six-field record with the edited names and email, keeping fields 2 to 4
            // unchanged.
            string encryptedContact = algorithm.algoenc(keys[27], ClientLastNameTextBox.Text + "," + ClientFirstNameTextBox.Text + "," + editFields[2] + "," + editFields[3] + "," + editFields[4] + "," + ClientEmailTextBox.Text, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
            // The in-memory copy also carries the ini row as a seventh field, the shape
            // BeginEditContact expects next time.
            USBDEVINFO.variablen.custarrayc1[Convert.ToInt32(editFields[7])] = ClientLastNameTextBox.Text + "," + ClientFirstNameTextBox.Text + "," + editFields[2] + "," + editFields[3] + "," + editFields[4] + "," + ClientEmailTextBox.Text + "," + editFields[6];
            // Overwrites the entry at its original row directly, with no slot search.
            customerIni.WriteIniValue("clients", Convert.ToString(editFields[6]), encryptedContact);
            customerIni.WriteIniValue("clients", "r" + Convert.ToString(editFields[6]), hashHelper.ComputeHash("SALT_PLACEHOLDER" + encryptedContact));
            // Row 0 is the entry shown as current user. Its label gets four leading spaces, is cut
            // to 40 characters plus "..." if longer, and is right-aligned 10 pixels left of x 920;
            // e.g. width 200 gives Left 710.
            if (editFields[6] == "0")
            {
                USBDEVINFO.variablen.currentuser = "    " + ClientLastNameTextBox.Text + "," + ClientFirstNameTextBox.Text;
                CurrentUserLabel.Text = USBDEVINFO.variablen.currentuser;
                if (CurrentUserLabel.Text.Length > 40)
                {
                    CurrentUserLabel.Text = StringHelper.Left(CurrentUserLabel.Text, 40) + "...";
                }
                CurrentUserLabel.Left = 920 - CurrentUserLabel.Width - 10;
            }
            // The checksum is refreshed after the write and read back into kndchecksum so the next
            // save's check passes.
            using (var md5 = MD5.Create())
            {
                using (var stream = System.IO.File.OpenRead(USBDEVINFO.variablen.kndpath))
                {
                    IniFile settingsIni = new IniFile(USBDEVINFO.variablen.inipath);
                    settingsIni.WriteIniValue("system", "chksum", hashHelper.ComputeHash((BitConverter.ToString(md5.ComputeHash(stream))).Replace("-", "").ToUpper() + USBDEVINFO.variablen.localkey));
                }
            }
            IniFile checksumIni = new IniFile(USBDEVINFO.variablen.inipath);
            USBDEVINFO.variablen.kndchecksum = checksumIni.ReadIniValue("system", "chksum");
            // Clears the dashboard panels, selection and sendtoemail list built from the old
            // contact data.
            RecipientListPanel.Visible = false;
            GroupListPanel.Visible = false;
            FakeGroupPanel.Visible = false;
            GroupTile.Visible = false;
            listBox_dashboard_personen.ClearSelected();
            FakeGroupListBox.Items.Clear();
            selectedPersonLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_ausgewaehlte_personen");
            USBDEVINFO.variablen.sendtoemail.Clear();
            // The temp file name takes 11 characters starting at index 5 of a hash of loginname
            // plus localkey, so the hash must be at least 16 characters long.
            System.IO.File.Delete(USBDEVINFO.variablen.cryptpath + "\\_temp" + hashHelper.ComputeHash(USBDEVINFO.variablen.loginname + USBDEVINFO.variablen.localkey).Substring(5, 11) + ".txt");
            treeView_kontakte_verwalten.Enabled = true;
            TabOff tabOff = new TabOff();
            tabOff.DisableTabStop(this);
            // Renaming works because the tree has been disabled since BeginEditContact, so
            // SelectedNode is still the edited node.
            treeView_kontakte_verwalten.SelectedNode.Text = ClientLastNameTextBox.Text + "," + ClientFirstNameTextBox.Text;
            ExpandAnimation collapse = new ExpandAnimation();
            var closedSize = new Size(482, 0);
            // Collapses ClientPanel back to zero height at the same 482 width.
            collapse.Start(ClientPanel, closedSize, TransitionType.Linear, 30);
        }
    }
}
