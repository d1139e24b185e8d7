/*
 * Handles files dropped onto the main form in three passes over the same dropped list, then calls
 * decryptfile. The first pass sorts each file by name and extension: a matching license file
 * restarts the program, message.icrmsg is decrypted and shown, and folders and names already in
 * variablen.cryptpath are refused. Other plain files are copied into cryptpath, while
 * variablen.maxpack keeps their running total in kilobytes. The second pass empties variablen.temp
 * and copies every accxess file into it. The third pass runs the secauth, boxauth and reauth
 * exchanges, and any early return skips the remaining files and the final decryptfile call.
 */
using Algo;
using BrideVex.Klasssen;
using MetroFramework.Components;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;
using Spire.Pdf;
using Application = System.Windows.Forms.Application;
using Color = System.Drawing.Color;
using Image = System.Drawing.Image;
using Size = System.Drawing.Size;
using SystemColors = System.Drawing.SystemColors;

using System.DirectoryServices.AccountManagement;
using System.DirectoryServices;
using System.Resources;
using USBDEVINFO;
using AlneViaUpdate;



namespace BrideVex
{
    using Ciphering;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Management;
    using System.Windows.Forms;
    using MetroFramework;
    using MetroFramework.Controls;
    using MetroFramework.Forms;
    using App.Helpers;
    using System.IO;
    using System.Net.Mail;
    using System.Security.Principal;
    using System.Diagnostics;
    using Ionic.Zip;
    using System.Security.Cryptography;


    public partial class MainForm : MetroForm
    {
        private void HandleFileDrop(object sender, DragEventArgs e)
        {
            // Resets the hover tooltip and hides every live-message and message-search control, so
            // a drop always starts from the plain dashboard state whatever the previous drop
            // showed.
            fileGrid.MouseHover -= new EventHandler(Tooltip_MouseHover);
            toolTip1.RemoveAll();
            metroTextBox_dnd_livemessage.Visible = false;
            LiveMessageLabel.Visible = false;
            LiveMessageSearchTextBox.Visible = false;
            MessageSearchTextBox.Visible = false;

            string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);
            GetAlgorithm getalgo = new GetAlgorithm();
            // Comma-separated list whose entries are used by index (0, 2, 4 and 10 below) to
            // select the algorithm for algodec and algoenc; a list with fewer than eleven entries
            // throws when a boxauth file is handled.
            string[] file1 = variablen.mainformnum.Split(',');

            foreach (var file in files)
            {
                //Dateiendung lesen
                FileInfo f1 = new FileInfo(file);
                // The extension is the text after the last dot, so "a.tar.gz" gives "gz", and a
                // name with no dot gives the whole name. Every later extension test is
                // case-sensitive.
                string[] split = f1.Name.Split('.');
                string file2 = split.Last();

                // A license file is recognised only by its full name, compared without regard to
                // case, e.g. "License-abc.vlic" when localkey is "ABC". Only in STICK mode is it
                // moved next to the program and the application restarted; otherwise the whole
                // drop handling stops here.
                if ((f1.Name.ToUpper() == "LICENSE-" + variablen.localkey.Trim().ToUpper() + ".VLIC"))
                {
                    if (variablen.appstart == "STICK")
                    {
                        File.Move(f1.Directory + @"\" + f1.Name, variablen.curdir + "\\" + f1.Name);
                        //Datei aktiv
                        Application.Restart();
                    }
                    else
                    {
                        return;
                    }
                }


                // Any other file ending exactly in lowercase "vlic" ends the handler, so files
                // dropped after it and the final decryptfile call are skipped.
                if ((file2 == "vlic"))
                {
                    return;
                }

                // FileInfo also accepts a folder path, so the Directory attribute is tested here
                // before Length or CopyTo are used on it further down.
                if ((f1.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_foldererror"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Stop,
                variablen.buttons);
                }
                else
                {
                    // Only the exact name message.icrmsg is opened as a message: its text is
                    // decrypted with algorithm entry 4 and the shared password, and the dashboard
                    // switches to the message view. Other icrmsg files fall through to the
                    // control-file handling below.
                    if (f1.Name == "message.icrmsg")
                    {
                        //readtitlepage
                        MessageSearchTextBox.Visible = true;
                        MessageSearchTextBox.Text = getalgo.algodec(file1[4], File.ReadAllText(f1.Directory + @"\" + f1.Name), variablen.password, "SALT_PLACEHOLDER", "", "");

                        headlineLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "headline4");
                        // The search box is moved to a fixed position and the backup, import,
                        // restore and send tiles are hidden, so that only the message tile and
                        // label stay visible.
                        MessageSearchTextBox.Left = 400;
                        MessageSearchTextBox.Top = 50;
                        MessageSearchTextBox.Visible = true;
                        fileGrid.Visible = false;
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
                        // A file counts as already present when its name exists in cryptpath, when
                        // it is ALNEVIA.EXE, or when it carries one of the control extensions;
                        // control files are never copied into cryptpath.
                        if ((File.Exists(variablen.cryptpath + "\\" + f1.Name)) || (file2 == "boxauth") || (file2 == "accxess") || (file2 == "secauth") || (file2 == "reauth") || (file2 == "icrmsg") || (f1.Name.ToUpper() == "ALNEVIA.EXE"))
                        {
                            // Within that group only real duplicates and ALNEVIA.EXE are refused
                            // and skipped. Control files leave the branch silently and still reach
                            // the e-mail size checks below.
                            if ((file2 != "accxess") && (file2 != "boxauth") && (file2 != "secauth") && (file2 != "reauth") && (file2 != "icrmsg"))
                            {
                                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_already") + f1.Name, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Stop,
                                 variablen.buttons);
                                continue;
                            }
                        }
                        else
                        {
                            // Sizes are added in whole kilobytes with integer division, e.g. a
                            // 1,536-byte file adds 1, and a file under 1,024 bytes adds 0. The
                            // file is only copied when the new total still fits
                            // sizeProgressBar.Maximum.
                            variablen.maxpack = variablen.maxpack + Convert.ToInt32(f1.Length / 1024);
                            if (variablen.maxpack <= sizeProgressBar.Maximum)
                            {
                                f1.CopyTo(variablen.cryptpath + "\\" + f1.Name);
                                // After each successful copy the grid rows are cleared before
                                // Dashboardstart is called, so one drop of several files calls it
                                // once per copied file.
                                fileGrid.Rows.Clear();
                                Dashboardstart();
                            }
                            else
                            {

                                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_maxsize") + f1.Name, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Stop,
variablen.buttons);
                                // A rejected file's kilobytes are subtracted again, so maxpack
                                // reflects only the files that were actually copied.
                                variablen.maxpack = variablen.maxpack - Convert.ToInt32(f1.Length / 1024);
                                File.Delete(variablen.cryptpath + "\\" + f1.Name);
                            }
                        }

                        // 51200 KB is 50 MB. The info box must be shown before the next test
                        // clears noemail, otherwise it could never appear.
                        if ((variablen.maxpack <= 51200) && (variablen.noemail == "1"))
                        {
                            MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_maxsizeemailback"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information,
    variablen.buttons);

                        }

                        // The noemail flag switches with the total: it returns to "0" once the
                        // total drops to 50 MB or less, and becomes "1" with a warning once it
                        // exceeds 50 MB. Each message therefore appears only when the state
                        // actually changes.
                        if ((variablen.maxpack <= 51200) && (variablen.noemail == "1"))
                        {
                            variablen.noemail = "0";
                        }

                        if ((variablen.maxpack > 51200) && (variablen.noemail == "0"))
                        {
                            variablen.noemail = "1";
                            MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_maxsizeemail"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Warning,
     variablen.buttons);
                        }
                    }
                }

            }

            // Every file in variablen.temp is deleted first, so after the drop the folder holds
            // only the accxess files from this drop.
            string[] files2 = Directory.GetFiles(variablen.temp);
            Array.ForEach(files2, File.Delete);

            foreach (var n in files)
            {
                FileInfo f1 = new FileInfo(n);
                string[] split = f1.Name.Split('.');
                string file2 = split.Last();

                if (file2 == "accxess")
                {
                    // A failed copy, such as a name clash between two dropped files, is ignored
                    // and the next file is tried.
                    try
                    {
                        f1.CopyTo(variablen.temp + @"\" + f1.Name);
                    }
                    catch
                    {
                    }
                }
            }



            foreach (var n in files)
            {
                FileInfo f1 = new FileInfo(n);
                string[] split = f1.Name.Split('.');
                string file2 = split.Last();
                // Reset for each file; each branch below fills it from a comma-separated reply
                // whose element 1 is the status word.
                string[] autharray = null;

                if (file2 == "secauth")
                {
                    // secauth is refused in TS mode or when usballow holds more than one
                    // character, and that refusal ends the whole handler.
                    if ((variablen.appstart == "TS") || (variablen.usballow.Length > 1))
                    {
                        MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_authts"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information,
     variablen.buttons);
                        return;
                    }
                    else
                    {

                        MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_auth"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information,
variablen.buttons);
                        try
                        {
                            AUTH writeauth = new AUTH();
                            // Element 0 of the reply is passed to the e-mail methods, and element
                            // 2, when present, is the recipient address.
                            string __ = writeauth.writeauth(f1.Directory + @"\" + f1.Name, variablen.localstickkey);
                            autharray = __.Split(',');

                        }
                        catch
                        {
                            // a file the writer cannot read ends as its own refusal does
                            autharray = "0,ERROR".Split(',');
                        }

                        if (autharray[1] == "START")
                        {
                            Firmenanzeige();
                            recipientTextBox.Text = autharray[2];
                            authemail(autharray[0]);
                        }
                        string __4 = autharray[1];
                        char[] _4 = new char[] { '|' };
                        // An ALLOC status carries its own fields after pipes, e.g. "ALLOC|x|y": x
                        // is passed to secauthemail and y becomes the recipient.
                        string[] s3 = __4.Split(_4);
                        if (s3[0] == "ALLOC")
                        {
                            Firmenanzeige();
                            string __5 = autharray[1];
                            char[] _5 = new char[] { '|' };
                            recipientTextBox.Text = __5.Split(_5)[2];

                            string __6 = autharray[1];
                            char[] _6 = new char[] { '|' };
                            secauthemail(autharray[0], __6.Split(_6)[1]);
                        }

                        if (autharray[1] == "DEL")
                        {
                            Firmenanzeige();
                            recipientTextBox.Text = autharray[2];
                            delemail(autharray[0]);
                        }

                        if (autharray[1] == "ERROR")
                        {
                            MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_autherr"), "ERROR", MessageBoxButtons.OK,
                                                                 MessageBoxIcon.Stop, variablen.buttons);
                        }

                        if (autharray[1] == "FINISHED")
                        {
                            MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_authsuc"), "INFO", MessageBoxButtons.OK,
                                                                 MessageBoxIcon.Information, variablen.buttons);
                            // After FINISHED or ACK, enddbl "YES" ends the process with exit code
                            // 1 right after the success box; otherwise the company view is
                            // refreshed.
                            if (variablen.enddbl == "YES")
                            {
                                Environment.Exit(1);
                            }
                            Firmenanzeige();
                        }

                        if (autharray[1] == "ACK")
                        {
                            MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_authsuc"), "INFO", MessageBoxButtons.OK,
                                                                 MessageBoxIcon.Information, variablen.buttons);
                            if (variablen.enddbl == "YES")
                            {
                                Environment.Exit(1);
                            }
                            Firmenanzeige();
                        }
                    }

                }

                if (file2 == "boxauth")
                {
                    // boxauth is accepted only in STICK mode. The token name comes from the
                    // license ini, falling back to localkey when that value is empty.
                    if (variablen.appstart == "STICK")
                    {
                        IniFile licenseini = new IniFile(variablen.inipath);
                        string tokenname = licenseini.ReadIniValue("license", "tokenname");
                        if (tokenname == "")
                        {
                            tokenname = variablen.localkey;
                        }
                        KeyVolumeWriter unsyncfile = new KeyVolumeWriter();

                        //sync-file extrahieren
                        AlneViaUpdate.RandomStringFactory utility = new AlneViaUpdate.RandomStringFactory();
                        // The dropped file is decrypted into a temp file with a random
                        // 16-character name, so the decrypted content does not collide with
                        // earlier runs.
                        string tn = utility.CreateRandomString(16);
                        DateTime dt = DateTime.Now;
                        DateTime utcTime = dt.ToUniversalTime();
                        DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                        // Current UTC time as whole seconds since 1970, compared below with the
                        // sync stamp stored in the file.
                        int now = (int)utcTime.Subtract(dtDateTime).TotalSeconds;
                        string warn = "0";
                        try
                        {
                            getalgo.algodec(file1[10], "", "SALT_PLACEHOLDER" + tokenname, "", n, Path.GetTempPath() + "\\" + tn);
                        }
                        catch
                        {
                            warn = "1";
                        }

                        if (warn == "1")
                        {
                            try
                            {
                                // The second attempt uses the text before the first dot of the
                                // file name as token name, e.g. "ABC.boxauth" gives "ABC". If this
                                // also fails, the handler ends.
                                tokenname = split.First().Trim();
                                getalgo.algodec(file1[10], "", "SALT_PLACEHOLDER" + tokenname, "", n, Path.GetTempPath() + "\\" + tn);
                            }
                            catch
                            {
                                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_boxauthts"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information,
                     variablen.buttons);
                                //Auth fehlgeschlagen
                                return;
                            }
                        }

                        IniFile temp = new IniFile(System.IO.Path.GetTempPath() + "\\" + tn);
                        string statusline = getalgo.algodec(file1[0], temp.ReadIniValue("system", "status"), variablen.password, "SALT_PLACEHOLDER", "", "");
                        // Status fields by index: element 1 must equal localkey, element 3 a fixed
                        // hash, and element 4 holds a volume serial in hexadecimal.
                        string[] winarray = statusline.Split(',');
                        string tokename = temp.ReadIniValue("system", "tokenname");
                        string volumenr = temp.ReadIniValue("system", "volserial");
                        // An empty serial in the status makes the volume test below compare the
                        // current volume with itself, so only the other three conditions decide.
                        if (winarray[4] == "")
                        {
                            volumenr = variablen.volumenr.Trim();
                        }

                        // Accepted only when the status targets this key and differs from the
                        // current volume serial, while the file's volserial entry matches the
                        // current one. Any mismatch ends the handler.
                        if ((winarray[1] == variablen.localkey) && (winarray[3] == encoder.ComputeHash("mideVanBoxClient1")) && (winarray[4].Trim() != variablen.volumenr.Trim()) && (volumenr.Trim() == variablen.volumenr.Trim()))
                        {
                            if (winarray[4] == "")
                            {
                                volumenr = temp.ReadIniValue("system", "volserial");
                                winarray[4] = volumenr;
                            }

                            // The serial is parsed as base 16, e.g. "0000FFFF" gives 65535.
                            UInt32 serialu32 = Convert.ToUInt32(winarray[4], 16);

                            // The first character of keypath is taken as the drive letter, e.g.
                            // "E:\key" writes to drive E.
                            unsyncfile.WriteVolumeSerial(Convert.ToChar(variablen.keypath.Substring(0, 1)), serialu32);
                            //unsync LIC
                            string fortokenname = getalgo.algoenc(file1[0], winarray[0] + "," + winarray[1] + "," + winarray[2] + "," + encoder.ComputeHash(variablen.keyserial) + "," + encoder.ComputeHash(winarray[4]), variablen.password, "SALT_PLACEHOLDER", "", "");

                            licenseini.WriteIniValue("license", "status", fortokenname);
                            licenseini.WriteIniValue("license", "tokenname", tokename);

                        }
                        else
                        {
                            //Auth fehlgeschlagen
                            MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_boxauthts"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information,
                     variablen.buttons);
                            return;
                        }

                        //Pruefung synced File
                        int lastsync = Convert.ToInt32(getalgo.algodec(file1[2], temp.ReadIniValue("system", "sync"), variablen.password, "SALT_PLACEHOLDER", "", ""));
                        // 518400 seconds is six days. An older sync stamp skips the rest of the
                        // branch without a message, leaving the license already rewritten above.
                        if (now - lastsync < 518400)
                        {
                            //kdn.ini-File erstellen (wird verschlüsselt)
                            if (!File.Exists(variablen.keypath + "\\boxdata"))
                            {
                                // boxdata is created only once; an existing file is kept as it is.
                                String clstext = CipherUtility.Encrypt<TripleDESCryptoServiceProvider>(variablen.usbkdnrbkp + variablen.localkey, variablen.password, "SALT_PLACEHOLDER");

                                BoxDataWriter.WriteBoxData(variablen.keypath + "\\kunden.ini", variablen.keypath + "\\boxdata", clstext);
                            }

                            int count = File.ReadAllLines(Path.GetTempPath() + "\\" + tn).Length;

                            //Überflüssige Infos entfernen
                            string line = null;
                            int counter = 0;

                            //readline von temp file
                            using (StreamReader file = new StreamReader(Path.GetTempPath() + "\\" + tn))
                            {
                                //write line to kndini
                                using (StreamWriter kndfile = new StreamWriter(variablen.kndpath))
                                {
                                    while ((line = file.ReadLine()) != null)
                                    {
                                        counter++;
                                        // The first five lines of the decrypted file are left out,
                                        // and all remaining lines become the customer file at
                                        // kndpath.
                                        if ((counter != 1) && (counter != 2) && (counter != 3) && (counter != 4) && (counter != 5) && (counter != count + 1))
                                        {
                                            kndfile.WriteLine(line);
                                        }
                                    }
                                }
                            }

                            //Hashsumme Kundendatei
                            using (var md5 = MD5.Create())
                            {
                                using (var kndhandle = File.OpenRead(variablen.kndpath))
                                {
                                    IniFile kndini = new IniFile(variablen.inipath);
                                    // The stored checksum is the uppercase MD5 hex of the new
                                    // customer file with localkey appended, hashed again with
                                    // encoder. It is read back at once so variablen.kndchecksum
                                    // matches the ini.
                                    kndini.WriteIniValue("system", "chksum", encoder.ComputeHash(BitConverter.ToString(md5.ComputeHash(kndhandle)).Replace("-", "").ToUpper() + variablen.localkey));
                                }
                            }

                            IniFile kndinigetval = new IniFile(variablen.inipath);
                            variablen.kndchecksum = kndinigetval.ReadIniValue("system", "chksum");

                            MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_boxauthsuc"), "SUCCESS", MessageBoxButtons.OK,
                           MessageBoxIcon.Information, variablen.buttons);
                            // A new instance is started before Application.Exit, which only asks
                            // the message loop to close, so the rest of this method still runs
                            // first.
                            Process.Start(Application.ExecutablePath);
                            System.Windows.Forms.Application.Exit();

                        }

                    }
                    else
                    {
                        MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_authts"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information,
     variablen.buttons);
                        //Auth fehlgeschlagen
                        return;
                    }
                }

                if (file2 == "reauth")
                {
                    // Unlike secauth, reauth is refused only in TS mode; usballow is not checked.
                    if ((variablen.appstart == "TS"))
                    {
                        MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_authts"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information,
     variablen.buttons);
                        return;
                    }
                    else
                    {
                        MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_auth"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Information,
variablen.buttons);
                        try
                        {
                            REAUTH writereauth = new REAUTH();

                            string __ = writereauth.writereauth(f1.Directory + @"\" + f1.Name);
                            autharray = __.Split(',');

                        }
                        catch
                        {
                            // Any failure while reading the reauth file is reported through the
                            // ERROR branch just below.
                            autharray = "0,ERROR".Split(',');
                        }

                        if (autharray[1] == "ERROR")
                        {
                            MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_autherr"), "ERROR", MessageBoxButtons.OK,
                                                                 MessageBoxIcon.Stop, variablen.buttons);
                        }

                        if (autharray[1] == "FINISHED")
                        {
                            MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_authmaster"), "INFO", MessageBoxButtons.OK,
                                                                 MessageBoxIcon.Information, variablen.buttons);

                            Firmenanzeige();
                        }


                    }

                }
            }

            // Reached only when no branch returned early; runs once after all dropped files have
            // been handled.
            decryptfile();




        }



    }


}
