// MainForm
using System;
using System.Collections.Generic;

//File and Directory 
using System.IO; 
using System.Threading;

//Communication
using System.Net.NetworkInformation; 
using System.DirectoryServices; 
using MySql.Data.MySqlClient;
using System.Net.Mail; //Reg Email
using System.Drawing.Printing;

//Graphic
using System.Drawing; 
using System.Drawing.Drawing2D;

//Process
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

//Convert
using System.Security;

//Highspeed MySql
using System.Data.SqlClient;
using MySql.Data.Types;

//Zip
using Ionic.Zip;

using System.Media;

//Localization
using System.Resources;

//Windows.Form
using System.Windows.Forms;
using MetroFramework.Forms;

// Databases
using MetroFramework;
using System.Linq;

using System.Runtime.CompilerServices;

//PDF
using Spire.Pdf;

//Cryptography/Crypconstructor end
using System.Security.Principal;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.AccessControl;
using System.Security.Permissions;

using App.Helpers;
using AlneViaUpdate;

namespace BrideVex
{
    public partial class MainForm : MetroForm
    {
        /// <summary>
        /// Routes the files handed to the program at start. With no command-line files it imports a
        /// pending e-mail message and its attachments into the crypt folder and returns. Otherwise
        /// it sorts each argument by the text after its last dot into the decrypt, auth or add
        /// lists in USBDEVINFO.variablen, handling license and boxauth files on the spot. It then
        /// runs filedecrypt, fileadd and authme in that order, and each of them reads a list filled
        /// here.
        /// </summary>
        public void cmdcheck()
        {
// Klasse
HashHelper clog = new HashHelper();
// One alg instance serves every encrypt and decrypt call in this method, and each call picks its
// routine through an entry of md.
Algo.GetAlgorithm alg = new Algo.GetAlgorithm();

// Raising the window first makes the message boxes shown below appear in front of it.
this.Activate();
this.WindowState = FormWindowState.Normal;
this.BringToFront();
(System.Windows.Forms.Form.ActiveForm ?? this).BringToFront();
// Stays empty unless cmdfiles is set.
string joinedArgs = "";

// mainformnum is a comma list, and only the entries 0, 2, 3, 4, 5 and 10 are read, each on its own
// path. A list too short for the index that path uses throws IndexOutOfRangeException.
string[] md = USBDEVINFO.variablen.mainformnum.Split(',');
            
//Anzahl der .accxess-Dateien zum Entschlüsseln                                    
int decnum = 0;
                    
//Anzahl der Dateien zum Verschlüsseln                 
int encnum = 0;

//Anzahl der .secauth- und .reauth-Dateien
int secnum = 0;

//Wenn keine CMD Args, dann nach eMessage suchen
if (USBDEVINFO.variablen.cmdfiles == null)
{
   
    // The import runs only when the message file exists. Without it the method goes straight to
    // the return, and Dashboardstart is not called.
    if (File.Exists(USBDEVINFO.variablen.emailpath + "emessage.icrmsg") == true)
    {
        //Vorher letzte message auf Folder löschen und neuen Beitrag Schreiben
        Array.ForEach(Directory.GetFiles(USBDEVINFO.variablen.cryptpath), File.Delete);
                    
        // The plain text is kept in the text box and written back encrypted, and the plain source
        // file is then deleted, so cryptpath keeps only the encrypted form.
        this.messageTextBox.Text = File.ReadAllText(USBDEVINFO.variablen.emailpath + "emessage.icrmsg");
        // Written through algoenc with md[5]. The read-back further down uses algodec with md[3]
        // and the same password.
        File.WriteAllText(USBDEVINFO.variablen.cryptpath + "\\message.icrmsg", alg.algoenc((md[5]),this.messageTextBox.Text,USBDEVINFO.variablen.password,"SALT_PLACEHOLDER","",""));
        File.Delete(USBDEVINFO.variablen.emailpath + "emessage.icrmsg");

        //Löschen falls activeviewer nicht gelöscht wurde! MainForm! Ersatz Reader
        File.Delete(USBDEVINFO.variablen.cryptpath + "\\_temp" + clog.ComputeHash(USBDEVINFO.variablen.loginname + USBDEVINFO.variablen.localkey).Substring(5, 11) + ".txt");

        //Kopiere Ordner auf die Liste
        string[] importedFiles = Directory.GetFiles(USBDEVINFO.variablen.emailpath + "\\icopy\\");

        //Onklicker entfernen
        fileGrid.MouseHover -= new System.EventHandler(Tooltip_MouseHover);

        // Together with the handler removal above, this leaves the grid without hover tips while
        // the folder contents change.
        toolTip1.RemoveAll();

        //Subfolders sind nicht erwünscht!
        foreach (string s in importedFiles)
        {
           // Use static Path methods to extract only the file name from the path.
           string fileName = Path.GetFileName(s);
           // Only the file name is kept, so every source file lands flat in cryptpath. GetFiles
           // lists top-level files only, so subfolders of icopy are never copied.
           string destFile = Path.Combine(USBDEVINFO.variablen.cryptpath, fileName);
                        
           // Overwrite is true, so an attachment replaces a file of the same name already in
           // cryptpath.
           System.IO.File.Copy(s, destFile, true);
                        
        }                    

        //Messageanzeige        
        if (messageTextBox.Text.Length > 0)
        {
        // The tile switches to the message notice only when the imported text is non-empty.
        messageTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message3");
        }

        //Löschen aller Dateien auf Verzeichnis im copy Folder
        bool deletePending = true;
        // Counts failed delete attempts, which bounds the retry loop below.
        int deleteTries = 0;
        //deletePending wenn eine Datei noch geöffnet ist: alle 100 ms, höchstens 5 s lang
        while (deletePending)
        {
            try 
            {
            // GetFiles runs again on every attempt, so files deleted on an earlier try are not
            // listed a second time.
            Array.ForEach(Directory.GetFiles(USBDEVINFO.variablen.emailpath + "\\icopy\\"), File.Delete);
            deletePending = false;    
            }        
            catch (IOException)
            {
            // After the 50th IOException, deletePending becomes false and the loop ends without
            // raising, leaving any locked files in icopy.
            deletePending = ++deleteTries < 50;
            System.Threading.Thread.Sleep(100);
            }    
        } 
        
        // The file was written just above, so the text box is refilled from the encrypted copy.
        // This replaces the plain text that was read earlier.
        if (File.Exists(USBDEVINFO.variablen.cryptpath + "\\message.icrmsg") == true)
        {
        // Decrypts with md[3], which must match the routine algoenc used for the write, or the
        // text shown is not the message.
        this.messageTextBox.Text = alg.algodec((md[3]), File.ReadAllText(USBDEVINFO.variablen.cryptpath + "\\message.icrmsg"), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
        if (messageTextBox.Text.Length > 0)
        {
        // Repeats the tile update, because the text box now holds the decrypted copy.
        messageTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message3");
        }
        }
    
    //Ende der Message

    Dashboardstart();
    }
    // Returning here keeps the argument handling below from running when there were no
    // command-line files, even if no message was found.
    return;
}

//Werden files bei dir.exe als aufrugargument übergeben?
if (USBDEVINFO.variablen.cmdfiles != null)
{
// Used only to tell whether any argument has content. For example, a single empty argument joins
// to "", and the whole block below is skipped, including the three worker calls at its end.
joinedArgs = String.Join(" ", USBDEVINFO.variablen.cmdfiles);
}

if (USBDEVINFO.variablen.cmdfiles != null && joinedArgs != "")
{
    // The three counters start at zero on each call. Because of this, the Array.Resize calls below
    // rebuild each shared list from this call's arguments and drop entries left from earlier
    // calls.
    foreach (string s in USBDEVINFO.variablen.cmdfiles)
    {
    
        //Basiert auf Windowsname
        var fileInfo = new FileInfo(s);
        
        // Both sides are upper-cased and the key is trimmed. For example, a local key of "ab12 "
        // matches a file named "License-AB12.vlic".
        if (fileInfo.Name.ToUpper() == "LICENSE-" + USBDEVINFO.variablen.localkey.Trim().ToUpper() + ".VLIC")
        {
            // A matching license is taken in only in STICK mode. In any other mode the method
            // returns, leaving later arguments and the worker calls unprocessed.
            if (USBDEVINFO.variablen.appstart == "STICK")
            {
            // Moves the license from where it was dropped into curdir before restarting, so the
            // new instance finds it there.
            File.Move(fileInfo.Directory + "\\" + fileInfo.Name, USBDEVINFO.variablen.curdir + "\\" + fileInfo.Name);
            
            Application.Restart();
            }
            else
            {
                // Leaves cmdfiles as it is, because the clearing step further down is not reached.
                return; 
            }
        }
        
        //abbruch von commandline wenn .vlic, weil dann keine Hilfeanzeige
        string[] nf = fileInfo.Name.Split('.');
	    // Last() gives the text after the final dot, or the whole name when it has no dot. For
	    // example, "report.final.pdf" gives "pdf". All comparisons on it are case-sensitive, so
	    // "DOC.ACCXESS" is not taken as accxess.
	    String last = nf.Last();

        // Any other .vlic file, including one for a different key, also ends the method at once.
        if (last == "vlic")
            {
            // Everything queued before this argument is dropped, because the worker calls after
            // the loop never run.
            return;    
                
            }
    
        
        //Bekommt die eMessage
        if (fileInfo.Name == "message.icrmsg")
        {
            //Existiert der Eintrag wird dieser angezeigt                                            
            this.MessageSearchTextBox.Visible = true;                                                        
            // A message.icrmsg argument is decrypted with md[4] and shown in the search box
            // instead of being queued. The later else-branches are then skipped for it.
            this.MessageSearchTextBox.Text = alg.algodec((md[4]), File.ReadAllText(fileInfo.Directory + "\\" + fileInfo.Name), USBDEVINFO.variablen.password,"SALT_PLACEHOLDER","","");
            this.headlineLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "headline4");
            
            // Places the box at fixed pixel coordinates on the form.
            this.MessageSearchTextBox.Left = 400;
            this.MessageSearchTextBox.Top = 50;
            this.MessageSearchTextBox.Visible = true;


            // Hides the dashboard controls so that only the message view and its tile remain.
            fileGrid.Visible = false;
            BackupTile.Visible = false;
            ImportTile.Visible = false;
            RestoreTile.Visible = false; 

            messageTile.Visible = true;
            // The tile text for this view comes from a different key than the one used after an
            // e-mail import.
            messageTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message4");

            sendTile.Visible = false;
            messageLabel.Visible = true;

            // Labels that belong to the normal dashboard are hidden for the message view.
            welcomeLabel.Visible = false;
            captionLabel.Visible = false;
            
            ReplyDateLabel.Visible = false;
        }
        else if ((fileInfo.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
        {
            //Überprüfung auf Ordner
            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_foldererror"), "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop, USBDEVINFO.variablen.buttons);
        }

        //1 Überprüfung, Nachricht ist Verschlüsselt
        else if (File.Exists(USBDEVINFO.variablen.cryptpath + "\\" + fileInfo.Name) == true && last != "icrmsg")
        {
            // A name already present in cryptpath is refused with a box. Names ending in icrmsg
            // skip this test and fall through, and the add list then drops them.
            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_already") + fileInfo.Name, "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop, USBDEVINFO.variablen.buttons);
        }
        //Sende Daten
        else
        {


            // Queues the file for filedecrypt. The array grows by one slot per file, and decnum
            // holds the next free index.
            if (last == "accxess")
            {
                Array.Resize(ref USBDEVINFO.variablen.decryptfile, decnum + 1);
                USBDEVINFO.variablen.decryptfile[decnum] = s;
                decnum += 1;
            }
            //BoxAuth - Tokenization!
            if (last == "boxauth")
            {
               // Boxauth files are handled only in STICK mode. In other modes the auth notice is
               // shown and the method returns.
               if (USBDEVINFO.variablen.appstart == "STICK")
               {
                   // tokopen comes from system/boxclient in inipath. When it is empty, the local
                   // key is used instead.
                   IniFile ireadini = new IniFile(USBDEVINFO.variablen.inipath);
                   string tokopen = ireadini.ReadIniValue("system","boxclient");
                   
                   if (tokopen == "") { tokopen = USBDEVINFO.variablen.localkey; }
                   
                   KeyVolumeWriter vnz = new KeyVolumeWriter();

           		   AlneViaUpdate.RandomStringFactory clrand = new AlneViaUpdate.RandomStringFactory();
                   // The 16-character random name is used for the temp file that algodec writes
                   // the decrypted boxauth contents into.
                   string randname =	clrand.CreateRandomString(16);

                   //Time/s
                   DateTime localDateTime = DateTime.Now;
                   // Unix seconds are taken from UTC. For example, two hours after the epoch gives
                   // 7200.
                   DateTime utcDateTime = localDateTime.ToUniversalTime();
                   DateTime dt = new DateTime(1970, 1, 1);
                   int tstamp = (int)(utcDateTime.Subtract(dt)).TotalSeconds;

                   // tserr records whether the first decryption attempt threw.
                   string tserr = "0";
                    
                   //Versuche
                   try {
                    // Decrypts file s into the temp file, using a key made from a fixed prefix
                    // followed by tokopen.
                    alg.algodec(md[10], "", "SALT_PLACEHOLDER" + tokopen, "", s , Path.GetTempPath() + "\\" + randname);
                   }
                   catch {
                       tserr = "1";
                   }

                   if (tserr == "1")
                   {
                       try {
                       // The retry takes the part of the file name before its first dot as the
                       // token. For example, "K77.boxauth" gives "K77". A second failure shows the
                       // notice and ends the method.
                       tokopen = fileInfo.Name.Split('.').First().Trim();
                       alg.algodec(md[10], "", "SALT_PLACEHOLDER" + tokopen, "", s , Path.GetTempPath() + "\\" + randname);
                       }
                       catch {
                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_boxauthts"), "INFO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
                            return;
                       }
                   }
                

            
                //TimestampCheck
                
                IniFile iread = new IniFile(Path.GetTempPath() + "\\" + randname);

                // The status value is decrypted with md[0] and split on commas. Fields 0 to 4 are
                // used below, so fewer than five fields throws.
                string chkauth = alg.algodec(md[0],iread.ReadIniValue("system","status"),USBDEVINFO.variablen.password,"SALT_PLACEHOLDER","","");
                string[] chksplit = chkauth.Split(',');
               
                //Neue Daten in den Rand schreiben, mit der Möglichkeit nachher nicht ständig die Auth benutzungen zu aktuallisieren
                string intokennam = iread.ReadIniValue("system","tokenname");
                // A blank volserial in the token falls back to the current volume number, so the
                // last check below then holds.
                string involserial = iread.ReadIniValue("system","volserial");
                       if (iread.ReadIniValue("system","volserial").Trim() == "")
                       {
                       involserial = USBDEVINFO.variablen.volumenr.Trim();
                       }
                    
                // All four conditions must hold. Field 1 must equal the local key, and field 3
                // must equal the hash of the fixed client id. Field 4 must differ from the current
                // volume number, and the token's volume serial must equal it. If any fails, the
                // notice is shown and the method returns.
                if (chksplit[1] == USBDEVINFO.variablen.localkey &&
                    chksplit[3] == clog.ComputeHash("BOX_CLIENT_ID_PLACEHOLDER") &&
                    chksplit[4].Trim() != USBDEVINFO.variablen.volumenr.Trim() && 
                    involserial.Trim() == USBDEVINFO.variablen.volumenr.Trim())
                    {
                    
                        // An empty field 4 is replaced by involserial, which the check above tied
                        // to the current volume number.
                        if (chksplit[4] == "") {chksplit[4] = involserial;}                    
                        // The serial is parsed as hexadecimal. For example, "1A2B3C4D" gives
                        // 439041101. Text that is not hex throws FormatException, and more than
                        // eight hex digits throws OverflowException.
                        uint volserial = Convert.ToUInt32(chksplit[4],16);
                        // The drive letter is the first character of keypath.
                        vnz.WriteVolumeSerial(Convert.ToChar(USBDEVINFO.variablen.keypath.Substring(0,1)),volserial);
                                            
                        //Auth.Status + Destructflag setzen
                        chkauth = alg.algoenc(md[0],chksplit[0] + "," + chksplit[1] + "," + chksplit[2] + "," + clog.ComputeHash(USBDEVINFO.variablen.keyserial) + "," + clog.ComputeHash(chksplit[4]),USBDEVINFO.variablen.password,"SALT_PLACEHOLDER","","");
                        // The rebuilt status keeps fields 0 to 2 and replaces field 3 with the
                        // hash of keyserial and field 4 with the hash of the serial just written.
                        // It is stored with the token name in the license section of inipath.
                        ireadini.WriteIniValue("license","status",chkauth);
                        ireadini.WriteIniValue("license","tokenname",intokennam);
                }
                else
                {
                   MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_boxauthts"), "INFO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, USBDEVINFO.variablen.buttons); 
                   return;
                }
                        
                // The sync value is decrypted with md[2] and must parse as an Int32. It is then
                // taken as the seconds value that tstamp is compared against.
                int behbits = Convert.ToInt32(alg.algodec(md[2], iread.ReadIniValue("system","sync"), USBDEVINFO.variablen.password,"SALT_PLACEHOLDER","",""));

                //...Warte
                if (((tstamp - behbits) >= 518400))        
                        {
                            // 518400 seconds is six days. An older sync skips the rest of this
                            // file and moves to the next argument, after the volume serial and
                            // status above have already been written.
                            continue;
                        }
                        
                // boxdata is created only when absent, and an existing file is kept as it is.
                if (!File.Exists(USBDEVINFO.variablen.keypath + "\\boxdata"))
                {
                    
                // Triple DES encrypts the backup number joined with the local key, under the
                // current password.
                string crypt = Ciphering.CipherUtility.Encrypt<TripleDESCryptoServiceProvider>(USBDEVINFO.variablen.usbkdnrbkp + USBDEVINFO.variablen.localkey, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER");

                // Reads kunden.ini and writes the result to boxdata, passing the encrypted string
                // along.
                BoxDataWriter.WriteBoxData(USBDEVINFO.variablen.keypath + "\\kunden.ini",USBDEVINFO.variablen.keypath + "\\boxdata",crypt);
                
                }
                                                   
                //KND-File schreiben
                int rndheader = File.ReadAllLines(Path.GetTempPath() + "\\" + randname).Length;
                
                // line_number counts from 1 as lines are read.
                string line = null;
                int line_number = 0;
                

                // Copies the decrypted temp file into kndpath line by line, creating or
                // overwriting that file.
                using (System.IO.StreamReader stwriteinstance = new System.IO.StreamReader(Path.GetTempPath() + "\\" + randname))
                using (System.IO.StreamWriter stinstance = new System.IO.StreamWriter(USBDEVINFO.variablen.kndpath))
                while ((line = stwriteinstance.ReadLine()) != null)
                {
                    line_number++;
                 // Ab Zeile fünf (ab dieser Zeile sind die Kundendaten)
                    if (line_number > 5 && line_number != (rndheader + 1)) {stinstance.WriteLine(line);}                                       
                }

                //BoxDataMD5 wird berechnet
               	using (var md5 = MD5.Create())
                 {
                    // The using blocks above have closed the writer, so the MD5 covers the
                    // finished kndpath file.
                    using (var stream = File.OpenRead(USBDEVINFO.variablen.kndpath))
                    {
                        IniFile ireadylic = new IniFile(USBDEVINFO.variablen.inipath);
                        // The digest is turned into uppercase hex without dashes and joined with
                        // the local key. That string is hashed again by ComputeHash and stored as
                        // system/chksum.
                        ireadylic.WriteIniValue("system","chksum",clog.ComputeHash(BitConverter.ToString(md5.ComputeHash(stream)).Replace("-","").ToUpper() + USBDEVINFO.variablen.localkey));
                    }
                 }

                 IniFile iread2 = new IniFile(USBDEVINFO.variablen.inipath);
                 // The value is read back from the ini so that kndchecksum holds what was stored.
                 USBDEVINFO.variablen.kndchecksum = iread2.ReadIniValue("system","chksum");
                
                //Finish
                MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_boxauthsuc"), "SUCCESS", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
                // Starts a new instance before exiting this one, so the next start reads the
                // rewritten files.
                Process.Start(Application.ExecutablePath);
                Application.Exit();
                continue;
               
               } else ////////////// Gehe auf Ende ///////////////////
               {
                // Outside STICK mode a boxauth file ends the whole method, so nothing queued so
                // far is processed.
                MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_authts"), "INFO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
                return;
               }

            } // END BOXAUTH



            if (last == "secauth")
            {
                Array.Resize(ref USBDEVINFO.variablen.authfiles, secnum + 1);
                USBDEVINFO.variablen.authfiles[secnum] = s;
                secnum += 1;
            }
            
             //UpdateData 16 Byte
            else if (last == "reauth")
            {   
                Array.Resize(ref USBDEVINFO.variablen.authfiles, secnum + 1);
                USBDEVINFO.variablen.authfiles[secnum] = s;
                secnum += 1;
            }
            
            //Ansonsten Dragfile
            else if (fileInfo.Name.ToUpper() != "ALNEVIA.EXE" && last != "icrmsg")
            {
                Array.Resize(ref USBDEVINFO.variablen.addfile, encnum + 1);
                USBDEVINFO.variablen.addfile[encnum] = s;
                encnum += 1;
            }
        }
    }

//Array löschen
    Array.Resize(ref USBDEVINFO.variablen.cmdfiles, 0);

    //Ab hier wird dann entweder über den Thread-Manager gestartet oder von der Maske
    filedecrypt();
    fileadd();

    //AUTH-Files
    authme();

    //cmd funktion beenden
}

            
        }
        
//AUTH START------
        public void authme()
        {
            //Auth-File   
            if (USBDEVINFO.variablen.authfiles != null)
            {
            // authsplit holds the comma fields of the writer's reply and is refilled for each
            // file.
            string[] authsplit = null;

                // Files are handled in queue order. A refusal breaks the loop, which skips every
                // file after it.
                foreach (string s in USBDEVINFO.variablen.authfiles)
                {
                    var fileInfo = new FileInfo(s);
                    string[] nf = fileInfo.Name.Split('.');
                    // The extension chooses the secauth or reauth branch. Names that match neither
                    // are passed over.
                    String last = nf.Last();
                    
                    if (last == "secauth")
                    { 
                        //Security Abfrage
                        if (((USBDEVINFO.variablen.appstart == "TS" && USBDEVINFO.variablen.usballow != "1") || USBDEVINFO.variablen.usballow.Length > 1))
                        {    
                        
                        // Secauth is refused in TS mode unless usballow is "1", and in any mode
                        // when usballow is longer than one character. With enddbl "YES" the
                        // process exits with code 1.
                        MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_authts"), "INFO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
                        
                            if (USBDEVINFO.variablen.enddbl == "YES")
                            {
                                //Ende des Programmes
                                Environment.Exit(1);
                            }
                        break;
                        }
                    
                        // The auth notice is shown before the writer runs.
                        MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_auth"), "INFO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
                    
                        try
                        {

                        BrideVex.Klasssen.AUTH auth = new BrideVex.Klasssen.AUTH();
                        // writeauth gets the file path and the code label text. Field 1 of its
                        // reply chooses among the branches below, and more than one branch may
                        // run.
                        authsplit = auth.writeauth(fileInfo.Directory + "\\" + fileInfo.Name, authCodeLabel.Text).Split(',');
                        }
                        catch
                        {
                        // a file the writer cannot read ends as its own refusal does
                        authsplit = "0,ERROR".Split(',');
                        }
                    
                    //AUTH START
                    if (authsplit[1] == "START")
                    {
                        // Als Workaround anzeige von Firma und Standort = Kunde!
                        Firmenanzeige();
                        // For START, field 2 becomes the recipient, and field 0 is passed to
                        // authemail.
                        this.recipientTextBox.Text = authsplit[2];

                        authemail(authsplit[0]);
                    }

                    //AUTH Allow length,time
                    if ((authsplit[1].Split('|'))[0] == "ALLOC")
                    {
                        Firmenanzeige();
                        // For ALLOC, field 1 is itself split on '|'. For example, "ALLOC|P|R"
                        // passes P to secauthemail and puts R into the recipient box.
                        this.recipientTextBox.Text = (authsplit[1].Split('|'))[2];
                        secauthemail(authsplit[0],(authsplit[1].Split('|'))[1]);
                    }

                    //AUTH DEL
                    if (authsplit[1] == "DEL")
                    {
                        Firmenanzeige();
                        // For DEL, field 2 becomes the recipient, and field 0 is passed to
                        // delemail.
                        this.recipientTextBox.Text = authsplit[2];
                        delemail(authsplit[0]);
                    }


                    // ERROR also arrives when the writer threw, because the catch supplies
                    // "0,ERROR".
                    if (authsplit[1] == "ERROR")
                    {
                        MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_autherr"), "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop, USBDEVINFO.variablen.buttons);

                            if (USBDEVINFO.variablen.enddbl == "YES")
                            {
                                //Ende des Programmes
                                Environment.Exit(1);
                            }
                    }

                    //AUTH Ende! Es gibt nichts mehr zu verarbeiten - Empfang
                    if (authsplit[1] == "FINISHED")
                    {
    
                        // When enddbl is not "YES", the program keeps running and the company view
                        // is refreshed.
                        MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_authsuc"), "INFO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
                        
                        if (USBDEVINFO.variablen.enddbl == "YES")
                        {
                            //Ende des Programmes
                            Environment.Exit(1);
                        }
                        
                        Firmenanzeige();
                    }
                    
                    //AUTH Ende! Es gibt nichts mehr zu verarbeiten - Activ Mode
                    if (authsplit[1] == "ACK")
                    {
    
                        // ACK is handled the same way as FINISHED, showing the same success text.
                        MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_authsuc"), "INFO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
                        
                        if (USBDEVINFO.variablen.enddbl == "YES")
                        {
                            //Ende des Programmes
                            Environment.Exit(1);
                        }
                        
                        Firmenanzeige();
                    }
                
                    } //Ende SecAuth
                
                    // Reauth
                    if (last == "reauth")
                    {
                        //Security Abfrage
                        if (USBDEVINFO.variablen.appstart == "TS" && USBDEVINFO.variablen.usballow != "1")
                        {
                        
                        // Only the TS test applies here. The usballow length test used for secauth
                        // is not part of it.
                        MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_authts"), "INFO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
                        
                            if (USBDEVINFO.variablen.enddbl == "YES")
                            {
                                //Ende des Programmes
                                Environment.Exit(1);
                            }
                        break;
                        }
                    
                        MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_auth"), "INFO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
                    
                        try
                        {
                        
                        BrideVex.Klasssen.REAUTH reauth = new BrideVex.Klasssen.REAUTH();
                        // writereauth gets only the file path, without the code label.
                        authsplit = reauth.writereauth(fileInfo.Directory + "\\" + fileInfo.Name).Split(',');
                        }
                        catch
                        {
                        authsplit = "0,ERROR".Split(',');
                        }
                        
                        //AUTH ERROR! Fehler! Abbruch
                        if (authsplit[1] == "ERROR")
                        {
                            // An error shows the box only. Unlike secauth, it does not exit.
                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_autherr"), "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop, USBDEVINFO.variablen.buttons);
                        }

                        //Ende! Es gibt nichts mehr zu verarbeiten - Empfang
                        if (authsplit[1] == "FINISHED")
                        {
                            
                            // A finished reauth shows its own master text, then exits or refreshes
                            // the company view according to enddbl.
                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_authmaster"), "INFO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
                         
                            if (USBDEVINFO.variablen.enddbl == "YES")
                            {
                                //Ende des Programmes
                                Environment.Exit(1);
                            }
                            Firmenanzeige();
                        }
                        
                        
                    } //Ende Reauth
                } //Ende SRC
        } // Ende NO NULL
    } //Ende AUTH    





        //Encrypt and Cryptimportfile START+commandstart
        public void fileadd()
        {
            //File hinzufügen, Tab-Focus
            //Für Drag und Drop notwendig
            string joinedFiles = "";

            // A null list leaves joinedFiles empty, which skips the whole method.
            if (USBDEVINFO.variablen.addfile != null)
            {
            joinedFiles = String.Join(" ", USBDEVINFO.variablen.addfile);
            }

            if (USBDEVINFO.variablen.addfile != null && joinedFiles != "")
            {
            
                
                //Standard
                foreach (string s in USBDEVINFO.variablen.addfile)
                {
                    var fileInfo = new FileInfo(s);
                    string[] nf = fileInfo.Name.Split('.');
                    String last = nf.Last();
                    // A file is skipped silently when its name is already in cryptpath, when it
                    // has an auth or decrypt extension, or when it is the executable itself.
                    if (File.Exists(USBDEVINFO.variablen.cryptpath + "\\" + fileInfo.Name) == false && last != "accxess" && last != "secauth" && last != "reauth" && last != "boxauth" && fileInfo.Name.ToUpper() != "ALNEVIA.EXE")
                    {
                    // maxpack is a running total in KB, and integer division drops the remainder.
                    // For example, a 1500-byte file adds 1.
                    USBDEVINFO.variablen.maxpack = USBDEVINFO.variablen.maxpack + Convert.ToInt32(fileInfo.Length / (1024));                  
                        
                        // Suppose the bar's Maximum is 102400 and the total is 102000. A 600 KB
                        // file then makes 102600, so it is refused and subtracted again.
                        if (USBDEVINFO.variablen.maxpack <= this.sizeProgressBar.Maximum)
                            {
                                // CopyTo does not overwrite, and the existence check above keeps a
                                // name clash away from it.
                                fileInfo.CopyTo(USBDEVINFO.variablen.cryptpath + "\\" + fileInfo.Name);
                            }
                            else
                            {
                                //Max Size Exceed
                                MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_maxsize") + (fileInfo.Name), "ERROR", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop, USBDEVINFO.variablen.buttons);
                        
                                // Undoing the addition lets the next file be measured against the
                                // total before this one.
                                USBDEVINFO.variablen.maxpack = USBDEVINFO.variablen.maxpack - Convert.ToInt32(fileInfo.Length / (1024));
                                // file loeschen ausführen
                                File.Delete(USBDEVINFO.variablen.cryptpath + "\\" + fileInfo.Name);
                            }

                        
                    }
                    
                }
                
                // This box and the reset below share one condition, so the notice appears exactly
                // when noemail goes back to "0".
                if (USBDEVINFO.variablen.maxpack <= 51200 && USBDEVINFO.variablen.noemail == "1")
                {
                 //Max. 50MB, keine Mail
                 MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_maxsizeemailback"), "INFO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information, USBDEVINFO.variablen.buttons); 
                }
                
                //Wird noemail false
                if (USBDEVINFO.variablen.maxpack <= 51200 && USBDEVINFO.variablen.noemail == "1")
                {
                    USBDEVINFO.variablen.noemail = "0";
                }
                
                
                // The reset above has already run, so only a total above 51200 with noemail "0"
                // turns noemail to "1". For example, 60000 KB does.
                if (USBDEVINFO.variablen.maxpack > 51200 && USBDEVINFO.variablen.noemail == "0")
                {
                 //Über 50MB, wird noemail auf true geschalten
                 USBDEVINFO.variablen.noemail = "1";
                 MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_maxsizeemail"), "INFO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation, USBDEVINFO.variablen.buttons);
                }
                
                // Emptying the list stops a later call from adding the same files again.
                Array.Resize(ref USBDEVINFO.variablen.addfile, 0);
                
                //Dataset löschen?
                fileGrid.Rows.Clear();
                
                //Reset Filelist
                Dashboardstart();
            }
        }
        
        //Start Decryption
        
        public void filedecrypt()
        {
// Auswahl in den Temp-Folder         
DirectoryInfo directory = new DirectoryInfo(USBDEVINFO.variablen.temp);
// Löschen der localen Files
            foreach (System.IO.FileInfo file in directory.GetFiles()) { 
            // The read-only flag is cleared first so the delete is not refused. The temp folder is
            // emptied on every call, even when no files are queued.
            file.IsReadOnly = false;
            file.Delete(); 
            }

string joinedFiles = "";

if (USBDEVINFO.variablen.decryptfile != null)
{
// Used only to tell whether the list has any non-empty entry.
joinedFiles = String.Join(" ", USBDEVINFO.variablen.decryptfile);
}

if (USBDEVINFO.variablen.decryptfile != null && joinedFiles != "")
{
//Algo
Algo.GetAlgorithm alg = new Algo.GetAlgorithm();

string[] md = USBDEVINFO.variablen.mainformnum.Split(',');

// Raising the window first makes the dialogs of the decryption appear in front of it.
this.Activate();
this.WindowState = FormWindowState.Normal;
this.BringToFront();
(System.Windows.Forms.Form.ActiveForm ?? this).BringToFront();

                    foreach (string s in USBDEVINFO.variablen.decryptfile)
                    {
                        var fileInfo = new FileInfo(s);
                        //Copy File to Temp

                            if (fileInfo.Name.ToUpper() != "ALNEVIA.EXE")
                            {
                                  //message krigt man nicht entschlüsselt zu sehen wenn Reader ausgeführt wird        
                                string[] nf = s.Split('\\');
                                // The last path segment after a backslash, trimmed, is compared
                                // with the message file name.
                                String last = nf.Last().Trim();
                                // message.icrmsg is never copied. While FilePanel is visible, no
                                // file is copied at all.
                                if (last != "message.icrmsg" && (this.FilePanel.Visible == false))
                                {
                                fileInfo.CopyTo(USBDEVINFO.variablen.temp + "\\" + fileInfo.Name);  
                                }
                            }
                            
                        
                    }
                    
                    
                    
                    // decryptfile works on what was copied into the temp folder.
                    decryptfile();

                    //Array löschen
                    Array.Resize(ref USBDEVINFO.variablen.decryptfile, 0);
            
                 }
        }

    private void AllowFileDrop(object sender, System.Windows.Forms.DragEventArgs e)
    {
        // A drag that carries files is accepted whatever their extensions, and the Drop effect is set
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                // Drags without file data leave the effect as the framework set it, so they are
                // not accepted here.
                e.Effect = DragDropEffects.All;
            }      
     }
}
}
