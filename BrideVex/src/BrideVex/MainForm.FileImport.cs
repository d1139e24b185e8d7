/*
 * Imports user-chosen files into the dashboard and handles special licence and authorisation files
 * picked in the same dialog. After the open-file dialog, the selection is walked three times. The
 * first pass handles the licence file, the message file and ordinary files, copying ordinary files
 * into the encrypted store while keeping a running size total in variablen.maxpack. The second
 * pass empties the temp folder and fills it with the .accxess files. The third pass processes
 * .secauth, .boxauth and .reauth files. Several branches return early, which skips the remaining
 * passes and the final decryptfile call.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Management;
using System.Net.Mail;
using MySql.Data.MySqlClient;
using System.Security.Cryptography;
using Ionic.Zip;
using MetroFramework.Forms;
using BrideVex.Klasssen;
using USBDEVINFO;
using App.Helpers;
using AlneViaUpdate;

namespace BrideVex
{
    public partial class MainForm : MetroForm
    {

        /// <summary>
        /// Event handler that runs the whole import; after a confirmed dialog it calls decryptfile
        /// unless one of the early returns is hit.
        /// </summary>
        private void ImportFiles(object sender, EventArgs e)
        {

            // Detaches the hover tooltips and hides the live-message and message-search controls
            // before the dialog opens, so none of them stay visible over the grid.
            fileGrid.MouseHover -= new EventHandler(Tooltip_MouseHover);
            ImportTile.MouseHover -= new EventHandler(Tooltip_MouseHover);
            toolTip1.RemoveAll();

            metroTextBox_dnd_livemessage.Visible = false;
            LiveMessageLabel.Visible = false;
            LiveMessageSearchTextBox.Visible = false;
            MessageSearchTextBox.Visible = false;

            // One decryptor instance serves every algodec and algoenc call below; the algorithm
            // each time is picked by an entry of erh.
            Algo.GetAlgorithm algo = new Algo.GetAlgorithm();

            // The entries of erh are used by position (0, 2, 6 and 10 below), so mainformnum must
            // hold at least eleven comma-separated values or indexing throws.
            string[] erh = variablen.mainformnum.Split(',');
            OpenFileDialog fd = new OpenFileDialog();
            fd.Title = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_Durchsuchen_Click");
            fd.Multiselect = true;
            fd.Filter  = translator.ReadIniValueUtf8("MAINFORM", "files") + "(*.*)|*.*";


            if (fd.ShowDialog() == DialogResult.OK)
            {
                foreach (string file in fd.FileNames)
                {
                    FileInfo fileInfo1;
                    fileInfo1 = new FileInfo(file);

                    // The extension is the text after the last dot, compared case-sensitively, so
                    // "a.b.secauth" gives "secauth" and "x.SECAUTH" gives "SECAUTH", which matches
                    // none of the special cases.
                    string[] nameParts = fileInfo1.Name.Split('.');
                    string fext = nameParts.Last();

                    // A licence file must be named exactly LICENSE-<localkey>.VLIC, compared in
                    // upper case. In STICK mode it is moved next to the program and the
                    // application restarts. In any other mode the whole import ends here.
                    if (fileInfo1.Name.ToUpper() == "LICENSE-" + variablen.localkey.Trim().ToUpper() + ".VLIC")  //check if file is license
                    {
                        if (variablen.appstart == "STICK")
                        {
                            System.IO.File.Move(fileInfo1.Directory + "\\" + fileInfo1.Name, variablen.curdir + "\\" + fileInfo1.Name);
                            Application.Restart();
                        }
                        else
                        {
                            return;
                        }

                    }
                    // Any other .vlic file ends the whole import, including files not yet
                    // processed and the final decryptfile call.
                    if (fext == "vlic")
                    {
                        return;
                    }

                    // Selected folders only raise an error message; nothing is copied for them.
                    if ((fileInfo1.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("Mainform", "msgBox_foldererror"), "ERROR", MessageBoxButtons.OK,
                                          MessageBoxIcon.Error, variablen.buttons);
                    }
                    else if (fileInfo1.Name == "message.icrmsg")
                    {
                        // Only a file named exactly message.icrmsg takes this path. Its text is
                        // decrypted with the seventh erh entry and shown in place of the file
                        // grid, with the dashboard tiles swapped for the message tile.
                        MessageSearchTextBox.Text = algo.algodec(erh[6], System.IO.File.ReadAllText(fileInfo1.Directory + "\\" + fileInfo1.Name), variablen.password, "SALT_PLACEHOLDER", "", "");
                        headlineLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "headline4");
                        fileGrid.Visible = false;

                        MessageSearchTextBox.Left = 400;
                        MessageSearchTextBox.Top = 50;

                        MessageSearchTextBox.Visible = true;
                        BackupTile.Visible = false;
                        ImportTile.Visible = false;
                        RestoreTile.Visible = false;
                        messageTile.Visible = true;
                        messageTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message4");
                        sendTile.Visible = false;
                        messageLabel.Visible = true;
                        ReplyDateLabel.Visible = false;
                        welcomeLabel.Visible = false;
                        captionLabel.Visible = false;
                    }
                    else
                    {

                        // Ordinary files are copied only if no file of that name is already in
                        // cryptpath. Auth and message extensions never enter the store; they fall
                        // through to the size checks below and are handled in the third pass.
                        if (System.IO.File.Exists(variablen.cryptpath + "\\" + fileInfo1.Name) == false && fext != "accxess" && fext != "boxauth" && fext != "secauth" && fext != "reauth" && fext != "icrmsg")
                        {

                            // maxpack counts kilobytes, truncated. For example, a 3000-byte file
                            // adds 2. The size is added before the limit check, and the else
                            // branch takes it back off, so a rejected file leaves the total
                            // unchanged.
                            variablen.maxpack = variablen.maxpack + Convert.ToInt32(fileInfo1.Length / 1024);

                            if (variablen.maxpack <= sizeProgressBar.Maximum)
                            {

                                fileInfo1.CopyTo(variablen.cryptpath + "\\" + fileInfo1.Name);
                                // The grid is cleared before Dashboardstart runs, so rows are not
                                // duplicated after each copied file.
                                this.fileGrid.Rows.Clear();
                                Dashboardstart();
                            }
                            else
                            {
                                variablen.maxpack = variablen.maxpack - Convert.ToInt32(fileInfo1.Length / 1024);
                                MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_maxsize") + fileInfo1.Name, "ERROR", MessageBoxButtons.OK,
                                                  MessageBoxIcon.Error, variablen.buttons);
                            }
                        }
                        else
                        {

                            // A duplicate ordinary file gets an error and continues to the next
                            // file, skipping the e-mail size checks. Duplicate special files are
                            // let through silently.
                            if (fext != "accxess" && fext != "boxauth" && fext != "secauth" && fext != "reauth" && fext != "icrmsg")
                            {
                                MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_already") + fileInfo1.Name, "ERROR", MessageBoxButtons.OK,
                                                   MessageBoxIcon.Error, variablen.buttons);
                                continue;
                            }
                        }

                        // The threshold 51200 KB equals 50 MB. noemail is "1" above it and "0" at
                        // or below it. A message is shown only when the state flips; for example,
                        // a total of 60000 with noemail "0" sets "1" and warns.
                        if (variablen.maxpack <= 51200 && variablen.noemail == "1")
                        {
                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_maxsizeemailback"), "INFO", MessageBoxButtons.OK,
                                 MessageBoxIcon.Information, variablen.buttons);
                        }

                        if (variablen.maxpack <= 51200 && variablen.noemail == "1")
                        {
                            variablen.noemail = "0";
                        }

                        // Checked after the downgrade above, so at most one of the two transitions
                        // fires for a given file.
                        if (variablen.maxpack > 51200 && variablen.noemail == "0")
                        {
                            variablen.noemail = "1";
                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_maxsizeemail"), "INFO", MessageBoxButtons.OK,
                                 MessageBoxIcon.Warning, variablen.buttons);
                        }

                    }
                }
                // Empties the temp folder before copying, so this method leaves only the selected
                // .accxess files in it. Copy errors are swallowed, and a failed file is simply
                // absent.
                string[] tempFiles = Directory.GetFiles(variablen.temp);
                Array.ForEach(tempFiles, File.Delete);


                foreach (string file in fd.FileNames)
                {
                    FileInfo fileInfo1;
                    fileInfo1 = new FileInfo(file);
                    string[] nameParts = fileInfo1.Name.Split('.');
                    string fext = nameParts.Last();
                    if (fext == "accxess")
                    {
                        try
                        {
                            fileInfo1.CopyTo(variablen.temp + "\\" + fileInfo1.Name);
                        }
                        catch
                        {
                        }
                    }
                }

                foreach (string file in fd.FileNames)
                {

                    FileInfo fileInfo1;
                    fileInfo1 = new FileInfo(file);
                    string[] tt = fileInfo1.Name.Split('.');
                    string fext = tt.Last();

                    // Reset for each file so that a result from an earlier auth file is never
                    // reused when writeauth or writereauth throws.
                    string[] autharray = null;

                    if (fext == "secauth")
                    {
                        // Secauth files are refused in TS mode, and that refusal ends the whole
                        // import.
                        if (variablen.appstart == "TS")
                        {
                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_authts"), "INFO", MessageBoxButtons.OK,
                             MessageBoxIcon.Information, variablen.buttons);
                            return;
                        }

                        MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_auth"), "INFO", MessageBoxButtons.OK,
                         MessageBoxIcon.Information, variablen.buttons);
                        try
                        {
                            AUTH writeauth = new AUTH();

                            // The result is a comma-separated list. Field 1 is a status word, and
                            // START and DEL also read field 2, so those replies need at least
                            // three fields. An exception leaves autharray null and the file is
                            // skipped.
                            autharray = writeauth.writeauth(fileInfo1.Directory + "\\" + fileInfo1.Name, authCodeLabel.Text).Split(',');

                        }
                        catch
                        {
                        }

                        if (autharray == null)
                        {
                            continue;
                        }

                        if (autharray[1] == "START")
                        {
                            Firmenanzeige();
                            recipientTextBox.Text = autharray[2];
                            authemail(autharray[0]);
                        }

                        // An ALLOC status carries its own pipe-separated parts inside field 1. For
                        // example, "ALLOC|x|addr" passes "x" to secauthemail and puts "addr" in
                        // the recipient box.
                        if (autharray[1].Split('|')[0] == "ALLOC")
                        {
                            Firmenanzeige();
                            recipientTextBox.Text = autharray[1].Split('|')[2];
                            secauthemail(autharray[0], autharray[1].Split('|')[1]);
                        }

                        if (autharray[1] == "DEL")
                        {
                            Firmenanzeige();
                            recipientTextBox.Text = autharray[2];
                            delemail(autharray[0]);
                        }

                        if (autharray[1] == "ERROR")
                        {
                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_autherr"), "ERROR", MessageBoxButtons.OK,
                                MessageBoxIcon.Error, variablen.buttons);
                        }

                        if (autharray[1] == "FINISHED")
                        {
                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_authsuc"), "INFO", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information, variablen.buttons);
                            Firmenanzeige();
                        }

                        if (autharray[1] == "ACK")
                        {
                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_authsuc"), "INFO", MessageBoxButtons.OK,
                                  MessageBoxIcon.Information, variablen.buttons);
                            Firmenanzeige();
                        }

                    }

                    if (fext == "boxauth")
                    {

                        // Box authorisation works only in STICK mode; in any other mode a message
                        // is shown and the import ends.
                        if (variablen.appstart == "STICK")
                        {
                            IniFile usb_akt = new IniFile(variablen.inipath);
                            string boxnamecur = usb_akt.ReadIniValue("system", "boxclient");
                            // The box name comes from the boxclient key of the ini file, falling
                            // back to the local key when that key is empty. It forms part of the
                            // key used to decrypt the .boxauth file.
                            if (boxnamecur == "")
                            {
                                boxnamecur = variablen.localkey;
                            }
                            KeyVolumeWriter crc32 = new KeyVolumeWriter();
                            AlneViaUpdate.RandomStringFactory rnd = new AlneViaUpdate.RandomStringFactory();
                            string randomfilename = rnd.CreateRandomString(16);

                            string tokenname = "";
                            string volserial = "";


                            DateTime foo = DateTime.Now;
                            int unixTime = (int)foo.ToUniversalTime().Subtract(new DateTime(1970, 1, 1)).TotalSeconds;
                            string retry = "0";

                            try
                            {
                                // The .boxauth file is decrypted into a randomly named file in the
                                // system temp path, which is then read as an ini file. On failure,
                                // one retry uses the file name up to the first dot; for example,
                                // "BOX01.boxauth" gives "BOX01". A second failure ends the import.
                                algo.algodec(erh[10], "", "SALT_PLACEHOLDER" + boxnamecur, "", file, Path.GetTempPath() + "\\" + randomfilename);
                            }
                            catch
                            {
                                retry = "1";
                            }

                            if (retry == "1")
                            {
                                try
                                {
                                    boxnamecur = tt.First().Trim();
                                    algo.algodec(erh[10], "", "SALT_PLACEHOLDER" + boxnamecur, "", file, Path.GetTempPath() + "\\" + randomfilename);
                                }
                                catch
                                {
                                    MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_boxauthts"), "INFO", MessageBoxButtons.OK,
                                      MessageBoxIcon.Information, variablen.buttons);
                                    return;
                                }
                            }


                            IniFile tmpini = new IniFile(Path.GetTempPath() + "\\" + randomfilename);


                            // The status value decrypts to a comma-separated record. Field 1 must
                            // equal the local key, field 3 must match the hash of the fixed
                            // string, and field 4 must differ from the current volume number.
                            string status = algo.algodec(erh[0], tmpini.ReadIniValue("system", "status"), variablen.password, "SALT_PLACEHOLDER", "", "");

                            {
                                string[] client = status.Split(',');

                                tokenname = tmpini.ReadIniValue("system", "tokenname");
                                volserial = tmpini.ReadIniValue("system", "volserial");

                                // An empty volserial in the file falls back to the current volume
                                // number, which makes the volserial comparison below pass.
                                if (tmpini.ReadIniValue("system", "volserial").Trim() == "")
                                {
                                    volserial = variablen.volumenr.Trim();
                                }

                                if (client[1] == variablen.localkey && client[3] == encoder.ComputeHash("imuniQeBoxClient1") && client[4].Trim() != variablen.volumenr.Trim() && volserial.Trim() == variablen.volumenr.Trim())
                                {

                                    // When field 4 is empty it takes volserial, which at this
                                    // point equals the current volume number.
                                    if (client[4] == "")
                                    {
                                        client[4] = volserial;
                                    }

                                    //create newkey

                                    uint whichcrcnr = Convert.ToUInt32(client[4], 16);

                                    crc32.WriteVolumeSerial(Convert.ToChar(variablen.keypath.Substring(0, 1)), whichcrcnr);

                                    // The licence status is re-encrypted from fields 0 to 2 plus
                                    // hashes of the key serial and the new volume value, and
                                    // stored with the token name in the licence section.
                                    string enstr = algo.algoenc(erh[0],client[0]+","+client[1]+","+client[2]+","+encoder.ComputeHash(variablen.keyserial) + "," + encoder.ComputeHash(client[4]), variablen.password, "SALT_PLACEHOLDER", "", "");
                                    usb_akt.WriteIniValue("license", "status",enstr);
                                    usb_akt.WriteIniValue("license", "tokenname", tokenname);
                                }
                                else
                                {
                                    MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_boxauthts"), "INFO", MessageBoxButtons.OK,
                                      MessageBoxIcon.Information, variablen.buttons);
                                    return;
                                }

                                int synccheck = Convert.ToInt32(algo.algodec(erh[2], tmpini.ReadIniValue("system", "sync"), variablen.password, "SALT_PLACEHOLDER", "", ""));



                                // The sync timestamp must be less than 518400 seconds (six days)
                                // older than now. An older value skips the data import below with
                                // no message, although the licence values above have already been
                                // written.
                                if (unixTime - synccheck < 518400)
                                {

                                    // The boxdata file is created only when it is missing, so an
                                    // existing one is left as it is.
                                    if (File.Exists(variablen.keypath + "\\boxdata") == false)
                                    {
                                        string authnr = Ciphering.CipherUtility.Encrypt<TripleDESCryptoServiceProvider>(variablen.usbkdnrbkp + variablen.localkey, variablen.password, "SALT_PLACEHOLDER");
                                        BoxDataWriter.WriteBoxData(variablen.keypath + "\\kunden.ini", variablen.keypath + "\\boxdata", authnr);

                                    }

                                    int lines = File.ReadAllLines(Path.GetTempPath() + "\\" + randomfilename).Length;


                                    #region onlycopylines
                                    string line = null;
                                    int linenr = 0;
                                    using (StreamReader reader = new StreamReader(Path.GetTempPath() + "\\" + randomfilename))
                                    {
                                        using (StreamWriter writer = new StreamWriter(variablen.kndpath)) 
                                        {
                                            while ((line = reader.ReadLine()) != null)
                                            {
                                                linenr++;
                                                if (linenr != 1 && linenr != 2 && linenr != 3 && linenr != 4 && linenr != 5 && linenr != (Int32)(lines + 1))
                                                {
                                                    writer.WriteLine(line);
                                                }
                                            }
                                        }
                                    }

                                    // The checksum is the uppercase hex MD5 of the new kndpath
                                    // contents, without dashes, with the local key appended and
                                    // then hashed. It is stored under system/chksum and reloaded
                                    // into variablen.kndchecksum.
                                    using (var md5 = MD5.Create())
                                    {
                                        using (var stream = File.OpenRead(variablen.kndpath))
                                        {
                                            IniFile usb_a = new IniFile(variablen.inipath);
                                            usb_a.WriteIniValue("system", "chksum", encoder.ComputeHash(BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToUpper() + variablen.localkey));
                                        }
                                    }

                                    IniFile usbck = new IniFile(variablen.inipath);
                                    variablen.kndchecksum = usbck.ReadIniValue("system", "chksum");
                                    MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_boxauthsuc"), "SUCCESS", MessageBoxButtons.OK,
                                      MessageBoxIcon.Information, variablen.buttons);
                                    // Starts a fresh instance of the program and closes this one,
                                    // so the new licence and data take effect.
                                    Process.Start(Application.ExecutablePath);
                                    Application.Exit();

                                    #endregion

                                }
                            }

                        }

                        else
                        {
                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_authts"), "INFO", MessageBoxButtons.OK,
                              MessageBoxIcon.Information, variablen.buttons);
                            return;
                        }
                    }

                    if (fext == "reauth")
                    {

                        // Reauth follows the secauth path but takes no auth code and recognises
                        // only ERROR and FINISHED replies.
                        if (variablen.appstart == "TS")
                        {

                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_authts"), "INFO", MessageBoxButtons.OK,
                             MessageBoxIcon.Information, variablen.buttons);

                            return;
                        }

                        MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_auth"), "INFO", MessageBoxButtons.OK,
                         MessageBoxIcon.Information, variablen.buttons);
                        try
                        {
                            REAUTH writereauth = new REAUTH();

                            autharray = writereauth.writereauth(fileInfo1.Directory + "\\" + fileInfo1.Name).Split(',');
                        }
                        catch
                        {
                        }

                        if (autharray == null)
                        {
                            continue;
                        }

                        if (autharray[1] == "ERROR")
                        {
                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_autherr"), "ERROR", MessageBoxButtons.OK,
                                MessageBoxIcon.Error, variablen.buttons);
                        }

                        if (autharray[1] == "FINISHED")
                        {
                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_authmaster"), "INFO", MessageBoxButtons.OK,
                                    MessageBoxIcon.Information, variablen.buttons);
                            Firmenanzeige();
                        }
                    }
                }
                // Runs only when all three passes finish without an early return.
                decryptfile();
            }
       }
   }
}
