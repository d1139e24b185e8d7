/*
 * Decides at startup whether the current Windows user may run the application, and ends the
 * process with a message when a check fails. It first refuses a second instance for the same user,
 * then builds an 8-character token from the account SID, taking it from the domain account when
 * the machine is joined to a domain. In "TS" start mode it reads the server settings from
 * system.ini, derives the database password from the server ID, checks the user's Users row for a
 * lock, domain and token, verifies the box token, records the session, syncs the stored version
 * and compares the licence date with the server's date. All results go through the shared
 * USBDEVINFO.variablen fields, and some branches hand control to VerifyUsbKey or LoadConfiguration
 * instead.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Timers;
using System.Security.Cryptography.X509Certificates;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Net;
using System.Security.Principal;
using System.Runtime.CompilerServices;
using Spire.Pdf;
using Spire.Pdf.Graphics;
using MySql.Data;
using MySql.Data.MySqlClient;
using Ionic.Zip;
using System.Management;
using System.DirectoryServices.ActiveDirectory;
using System.DirectoryServices.AccountManagement;
using MetroFramework;
using MetroFramework.Forms;
using MetroFramework.Controls;
using MetroFramework.Components;
using Image = System.Drawing.Image;
using Application = System.Windows.Forms.Application;
using Brushes = System.Drawing.Brushes;
using Font = System.Drawing.Font;
using Point = System.Drawing.Point;
using System.Globalization;
using App.Helpers;
using AlneViaUpdate;

namespace BrideVex.Forms
{
    public partial class PIN : MetroForm
    {
        /// <summary>
        /// Makes a value fit inside the single-quoted literals of the hand-built MySQL statements
        /// below. A null value becomes an empty string.
        /// </summary>
        private static string EscapeSqlValue(string value)
        {
            return value == null ? "" : MySqlHelper.EscapeString(value);
        }

        /// <summary>
        /// Runs the start-up checks one after another and exits the process on the first hard
        /// failure. Only a few paths end with a normal return: a missing system.ini, an empty
        /// realdb, accepting the USB key offer, or a local version lower than the stored one. Every
        /// other path reaches the licence date check at the end, and a hard failure calls
        /// Environment.Exit(1).
        /// </summary>
        private void VerifyUserAccess()
        {
            // One HashHelper serves every token and password derivation in this method. Each of
            // those loops reads at least 32 characters of its output, so a shorter result would
            // make Substring throw.
            HashHelper iniouse = new HashHelper();
            Database db = new Database();
            // These environment values are the defaults. The domain lookup further down may
            // replace loginname with the account's SamAccountName.
            USBDEVINFO.variablen.loginname = System.Environment.GetEnvironmentVariable("USERNAME");
            USBDEVINFO.variablen.loginpc = System.Environment.GetEnvironmentVariable("COMPUTERNAME");
            USBDEVINFO.variablen.session = System.Environment.GetEnvironmentVariable("SESSIONNAME");
            // Resolves the user name to its local SID, and the SID's string form is hashed.
            // Translate throws if the name cannot be resolved, and nothing here catches that.
            NTAccount f = new NTAccount(USBDEVINFO.variablen.loginname);
            SecurityIdentifier s = (SecurityIdentifier)f.Translate(typeof(SecurityIdentifier));
            string T_AuthToken = iniouse.ComputeHash(Convert.ToString(s));


            string SC = "";
            string CID = "";



            // Takes one character every 4 positions (indexes 0, 4, …, 28), which gives 8
            // characters. For example, a hash of "0123456789abcdef0123456789abcdef" yields
            // "048c048c". This is the workgroup token, and a domain SID may replace it later.
            for (int i = 0; i <= 31; i += 4)
            {
                string chtrstr = T_AuthToken.Substring(i, 1);
                SC += chtrstr;
            }




            USBDEVINFO.variablen.sectoken = SC;




            // Counts the running processes with this image name whose owner is the current user.
            // The running instance counts as one of them when it was started under that name, so a
            // count above 1 means another instance exists.
            int sessioninuse = 0;
            ObjectQuery processQuery = new ObjectQuery("SELECT * FROM Win32_Process WHERE Name = 'alneVia.exe'");
            ManagementObjectSearcher processSearcher = new ManagementObjectSearcher(processQuery);
            ManagementObjectCollection processes = processSearcher.Get();

            foreach (ManagementObject mo in processes)
            {
                string[] OwnerInfo = new string[2];
                // GetOwner fills the array with the owner's user name and domain. Appending ""
                // turns a missing name into an empty string before the case-insensitive
                // comparison.
                mo.InvokeMethod("GetOwner", (object[])OwnerInfo);

                if ((OwnerInfo[0] + "").ToUpper() == USBDEVINFO.variablen.loginname.ToUpper())
                {
                    sessioninuse = sessioninuse + 1;

                }
            }

            if (sessioninuse > 1)
            {
                // Loads the localised texts, including secondsession, before the message is built.
                language();
                try
                {
                    // Any exception from closing the splash screen is swallowed, so the message
                    // still appears when no splash is open. The same pattern recurs before every
                    // message below.
                    SplashForm.CloseForm();
                }
                catch
                {

                }
                MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.secondsession + "\r\n#SES00000001", "!",
                                                    MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);

                // The process ends here, so nothing after this point runs for a duplicate session.
                Environment.Exit(1);
            }


            try
            {
                // Sets the defaults for a machine outside a domain: WDN becomes the workgroup name
                // and domainornotdomain becomes "0". The empty catch means a WMI failure leaves
                // both fields at their earlier values.
                ManagementObjectSearcher software_query2 = new ManagementObjectSearcher("root\\CIMV2", "SELECT * FROM Win32_ComputerSystem");
                foreach (ManagementObject software2 in software_query2.Get())
                {

                    USBDEVINFO.variablen.WDN = software2["Workgroup"].ToString();

        

                    USBDEVINFO.variablen.domainornotdomain = "0";
                    string CPUInfo2 = string.Empty;

                    ManagementObjectSearcher moSearcher = new ManagementObjectSearcher("Select ProcessorID From Win32_processor");
                    ManagementObjectCollection moCollection = moSearcher.Get();


                    foreach (ManagementObject mo in moCollection)
                    {
                        if (CPUInfo2 == "")
                        {
                            // Only the first processor's ID is used, without its first two
                            // characters. The break leaves the loop after that one entry.
                            CPUInfo2 = mo["ProcessorID"].ToString().Substring(2);
                            break;
                        }
                    }


                    // Builds an 8-character token from the CPU hash, using the same index pattern
                    // as the SID token. The result exists only inside this block.
                    string authBASE2 = iniouse.ComputeHash(CPUInfo2);
                    string local_sec_token2 = "";


                    for (int i = 0; i <= 31; i += 4)
                    {
                        string chtrstr = authBASE2.Substring(i, 1);
                        local_sec_token2 += chtrstr;
                    }



                }
            }
            catch
            {

            }




            try
            {




                // GetComputerDomain throws when the machine is not joined to a domain. The empty
                // catch then keeps the workgroup values, the local-SID token and domainornotdomain
                // "0".
                USBDEVINFO.variablen.WDN = Domain.GetComputerDomain().ToString();


                PrincipalContext domainContext = new PrincipalContext(ContextType.Domain);
                // When the domain account is found, its SID replaces the local one as the token
                // source. The login name then becomes the SamAccountName, and the flag "1" marks
                // domain mode for the Users row checks below.
                UserPrincipal user = UserPrincipal.FindByIdentity(domainContext, USBDEVINFO.variablen.loginname);




                if (user != null)
                {
                

                    string OUT4 = iniouse.ComputeHash(Convert.ToString(user.Sid));

                    string SC2 = "";


                    // Same picks as the local token (indexes 0, 4, …, 28), so the domain token is
                    // also 8 characters long.
                    for (int i = 0; i <= 31; i += 4)
                    {
                        string chtrstr = OUT4.Substring(i, 1);
                        SC2 += chtrstr;
                    }





                    USBDEVINFO.variablen.sectoken = SC2;

                    USBDEVINFO.variablen.loginname = user.SamAccountName;
                    USBDEVINFO.variablen.domainornotdomain = "1";








                }
            }
            catch (Exception ex)
            {

            }



            // "STICK" mode only loads the language setting from avalon.ini in curdir here. The
            // later checks on system.ini and the database run only in "TS" mode.
            USBDEVINFO.variablen.appstart = Program.ReadStartMode();
            if (USBDEVINFO.variablen.appstart == "STICK")
            {
                language();

                IniFile avalonIni = new IniFile(USBDEVINFO.variablen.curdir + "\\avalon.ini");




                USBDEVINFO.variablen.keylanguage = avalonIni.ReadIniValue("system", "language");
            }



            string status2 = "0";



            if (USBDEVINFO.variablen.appstart == "TS")
            {
                new Algo.GetAlgorithm();






                // pinnum is expected to be comma-separated. The split array is not used further in
                // this method.
                string[] pins = USBDEVINFO.variablen.pinnum.Split(',');


                status2 = "0";

                // Seconds since 1970-01-01, computed from the current UTC time and truncated to
                // int. This Timestamp is compared with the Users TTL column and later written back
                // into it.
                DateTime date = DateTime.Now;
                DateTime dateUtc = date.ToUniversalTime();
                DateTime datezero = new DateTime(1970, 1, 1);
                TimeSpan timeSpan = (dateUtc - datezero);



                int Timestamp = (int)timeSpan.TotalSeconds;





                // Runs exactly once. The loop exists so that the break after a successful user
                // check can jump straight to the post-check code.
                for (int x = 0; x < 1; x++)
                {
                    language();

                    string[] arrserver = null;
                    string[] arrsid = null;
                    string[] arrdb = null;



                    string outresult = "";

                    // Without system.ini the method returns quietly and none of the "TS" checks
                    // run.
                    if (File.Exists(USBDEVINFO.variablen.InstallPath + "\\system.ini") == false) { return; }
                    using (var fs = new StreamReader(USBDEVINFO.variablen.InstallPath + "\\system.ini", System.Text.Encoding.Default))
                    {
                        fs.ReadLine();
                        fs.ReadLine();
                        fs.ReadLine();
                        fs.ReadLine();
                        fs.ReadLine();
                        fs.ReadLine();
                        fs.ReadLine();
                        fs.ReadLine();
                        fs.ReadLine();
                        fs.ReadLine();
                        fs.ReadLine();
                        fs.ReadLine();
                        fs.ReadLine();
                        fs.ReadLine();
                        fs.ReadLine();
                        fs.ReadLine();
                        fs.ReadLine();
                        string serverx = fs.ReadLine();
                        arrserver = serverx.Split('=');
                        string serverid = fs.ReadLine();
                        arrsid = serverid.Split('=');
                        string dbline = fs.ReadLine();
                        arrdb = dbline.Split('=');
                    }

                    USBDEVINFO.variablen.server = arrserver[1];
                    USBDEVINFO.variablen.serverID = arrsid[1];
                    USBDEVINFO.variablen.realdb = arrdb[1];




                    // An empty server ID means the file is unusable. It is deleted, a new copy of
                    // the executable is started, and this process exits, so the next start runs
                    // without system.ini.
                    if (USBDEVINFO.variablen.serverID == "")
                    {
                        File.Delete(USBDEVINFO.variablen.InstallPath + "\\system.ini");
                        System.Diagnostics.Process.Start(Application.ExecutablePath);
                        Environment.Exit(1);

                    }
                    byte[] aDatagramReq = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x43, 0x6C, 0x00, 0x00, 0x01, 0x00, 0x00, 0x00, 0x25, 0x04 };



                    // Keeps the server ID read from system.ini, so it can be restored after the
                    // broadcast lookup.
                    outresult = USBDEVINFO.variablen.serverID;
                    try
                    {

                        // After the broadcast on port 8097, serverarr is scanned together with
                        // serveridorgarr and serveridarr, which are indexed by the same i. Both
                        // must therefore be at least as long as serverarr.
                        BroadCastSend(aDatagramReq, FinderBroadcastAddress(), 8097);

                        for (int i = 0; i < USBDEVINFO.variablen.serverarr.Count(); ++i)
                        {


                            // On a match, the server address and IDs come from the broadcast
                            // lists, and the database password is derived from the matched
                            // original ID.
                            if (USBDEVINFO.variablen.serverID == USBDEVINFO.variablen.serveridorgarr[i])
                            {
                                USBDEVINFO.variablen.server = USBDEVINFO.variablen.serverarr[i];
                                USBDEVINFO.variablen.serverID = USBDEVINFO.variablen.serveridarr[i];
                                USBDEVINFO.variablen.serverIDORG = USBDEVINFO.variablen.serveridorgarr[i];


                                string authlocal = iniouse.ComputeHash(USBDEVINFO.variablen.serveridorgarr[i]);
                                string tmpid2 = "";
                                // Turns the 32 hex characters into 16 characters, one for each
                                // byte pair. Values above 125 become v/2−2, values below 35 get 35
                                // added, and 59 becomes 60, so every character code ends up
                                // between 35 and 125 and 59 never occurs. Examples: "A4" = 164 →
                                // 80; "1F" = 31 → 66; "3B" = 59 → 60; "7E" = 126 → 61.
                                for (int z = 0; z <= 31; z += 2)
                                {

                                    string tmvaltt = authlocal.Substring(z, 2);


                                    Int32 tmpar2 = int.Parse(tmvaltt, System.Globalization.NumberStyles.AllowHexSpecifier);
                                    if (tmpar2 > 125)
                                    {
                                        tmpar2 = (tmpar2 / 2) - 2;

                                    }

                                    if (tmpar2 < 35)
                                    {
                                        tmpar2 = tmpar2 + 35;

                                    }
                                    if (tmpar2 == 59) { tmpar2 = 60; }


                                    char valdd = (char)tmpar2;
                                    tmpid2 += Convert.ToString(valdd);

                                }

                                // The byte mapping can produce an apostrophe (39, from input 39 or
                                // input 4). Each one is replaced with "8" before the value becomes
                                // dbpassword.
                                tmpid2 = tmpid2.Replace("'", "8");
                                USBDEVINFO.variablen.dbpassword = tmpid2.Trim();
                                USBDEVINFO.variablen.dbpassword = USBDEVINFO.variablen.dbpassword.Replace("'", "8");








                            }


                        }

                    }
                    catch (Exception ex)
                    {
                        // If the broadcast or the scan throws, the IDs go back to the system.ini
                        // value.
                        USBDEVINFO.variablen.serverID = outresult;
                        USBDEVINFO.variablen.serverIDORG = outresult;
                    }






                    // Whatever the scan found, serverID and serverIDORG continue as the system.ini
                    // ID. Only server and dbpassword keep the values set by a match.
                    USBDEVINFO.variablen.serverID = outresult;
                    USBDEVINFO.variablen.serverIDORG = outresult;






                    // No broadcast match set a password, so it is derived the same way from the
                    // system.ini server ID. The database check that follows then decides between
                    // "TS" and "STICK" mode.
                    if (USBDEVINFO.variablen.dbpassword == "" || USBDEVINFO.variablen.dbpassword == null)
                    {

                        string auth = iniouse.ComputeHash(USBDEVINFO.variablen.serverID);
                        string tmpid = "";

                        for (int i = 0; i <= 31; i += 2)
                        {
                            string tmvaltt = auth.Substring(i, 2);

                            Int32 tmpar = int.Parse(tmvaltt, System.Globalization.NumberStyles.AllowHexSpecifier);

                            if (tmpar > 125)
                            {
                                tmpar = (tmpar / 2) - 2;

                            }


                            if (tmpar < 35)
                            {
                                tmpar = tmpar + 35;

                            }
                            if (tmpar == 59) { tmpar = 60; }



                            char valdd = (char)tmpar;
                            tmpid += Convert.ToString(valdd);


                        }

                        tmpid = tmpid.Replace("'", "8");
                        USBDEVINFO.variablen.dbpassword = tmpid.Trim();


                        string dbsessionstring = "";

                        // test if qnap by using the qnap qid


                        try
                        {


                            // Creates a one-column scratch table. Any result other than "OK" is
                            // treated as a failed database connection, and the process exits with
                            // #CONN000001.
                            string statuqnapx = db.ExecuteQuery("CREATE TABLE IF NOT EXISTS qid (qid         VARCHAR(50)   NOT NULL DEFAULT '')");

                            if (statuqnapx != "OK")
                            {

                                try
                                {
                                    SplashForm.CloseForm();
                                }
                                catch
                                {

                                }
                                MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgBox_dberror") + "\n#CONN000001", "!", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                               
                          
                                Environment.Exit(1);
                            }



                            // Loads a server-side file into the scratch table. The code reads
                            // query results from variablen.ds once ExecuteQuery has returned "OK",
                            // and the last row's qid wins. If nothing is read, dbsessionstring
                            // stays empty.
                            db.ExecuteQuery("LOAD DATA INFILE'/etc/config/qnapid' INTO TABLE qid");

                            string statusxb = db.ExecuteQuery("SELECT * from qid");

                            if (statusxb == "OK")
                            {
                                foreach (DataRow row in USBDEVINFO.variablen.ds.Tables[0].Rows)
                                {

                                    dbsessionstring = row["qid"].ToString();
                                }

                            }

                        }
                        catch
                        {

                        }


                        // The scratch table is dropped whether or not the load and select worked.
                        db.ExecuteQuery("DROP TABLE qid");



                        // The mode stays "TS" only when the loaded ID equals the server ID,
                        // ignoring case and surrounding spaces. Otherwise the mode becomes "STICK"
                        // and the "TS" checks below are skipped.
                        if (dbsessionstring.Trim().ToUpper() == USBDEVINFO.variablen.serverID.Trim().ToUpper())
                        {
                            USBDEVINFO.variablen.appstart = "TS";
                        }
                        else
                        {
                            USBDEVINFO.variablen.appstart = "STICK";
                        }

                    }




                    if (USBDEVINFO.variablen.appstart == "TS")
                    {
                        if (USBDEVINFO.variablen.server != "")
                        {


                            IniFile ini2 = new IniFile(USBDEVINFO.variablen.InstallPath + "\\system.ini");
                            // Stores the server address (possibly the one found by the broadcast)
                            // in the CONFIG section, so the next start reads it from system.ini.
                            ini2.WriteIniValue("CONFIG", "SERVER", USBDEVINFO.variablen.server);
                        }

                        if (USBDEVINFO.variablen.server == "")
                        {

                            try
                            {
                                SplashForm.CloseForm();
                            }
                            catch
                            {

                            }




                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgBox_dberror") + "\n#CONN000001", "!", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                      

                            Environment.Exit(1);
                        }

                        // Without a database identifier the user sees #IMQID00001, and
                        // LoadConfiguration is called before the method returns.
                        if (USBDEVINFO.variablen.realdb == "")
                        {

                            try
                            {
                                SplashForm.CloseForm();
                            }
                            catch
                            {

                            }




                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgBox_dberror") + "\n#IMQID00001", "!", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                           
                            LoadConfiguration();
                            return;
                        }

                        // Default database name, kept when no System row matches realdb.
                        USBDEVINFO.variablen.dbname = "bloodbank";






                        // CID is the BOXID of the System row with ID 1; if several rows match, the
                        // last one wins. It is one input to the box token check after the loop.
                        string status4m = db.ExecuteQuery("Select * from System where ID = '1'");
                        if (status4m == "OK")
                        {
                            foreach (DataRow row in USBDEVINFO.variablen.ds.Tables[0].Rows)
                            {

                                CID = row["BOXID"].ToString();
                            }

                        }


                        // The System row whose BOXID equals realdb supplies the database name and
                        // KDNR.
                        string status13 = db.ExecuteQuery("Select * from System where BOXID = '" + EscapeSqlValue(USBDEVINFO.variablen.realdb) + "'");
                        if (status13 == "OK")
                        {
                            foreach (DataRow row in USBDEVINFO.variablen.ds.Tables[0].Rows)
                            {
                                USBDEVINFO.variablen.dbname = row["DBNAME"].ToString();
                                USBDEVINFO.variablen.dbKDNR = row["KDNR"].ToString();

                            }
                        }





                        try
                        {


                            // serverIDCheck and dbAuthID come from the last row of System. An
                            // empty dbAuthID blocks the "TS" path below.
                            string valid11 = db.ExecuteQuery("Select * from System");
                            if (valid11 == "OK")
                            {
                                foreach (DataRow row in USBDEVINFO.variablen.ds.Tables[0].Rows)
                                {
                                    USBDEVINFO.variablen.serverIDCheck = row["BOXID"].ToString();
                                    USBDEVINFO.variablen.dbAuthID = row["SC"].ToString();
                                }
                            }
                        }
                        catch
                        {

                        }





                        if ((USBDEVINFO.variablen.dbAuthID == null || USBDEVINFO.variablen.dbAuthID == ""))
                        {


                            language();
                            List<USBDEVINFO.USBDeviceInfo> results2 = UsbDeviceScanner.GetUsbDrives();

                            // With exactly one USB drive present, the user may switch to "STICK"
                            // mode. VerifyUsbKey then takes over and this method returns.
                            // Declining, or any other drive count, ends with #CONN000002.
                            if (results2.Count == 1)
                            {


                                try
                                {
                                    SplashForm.CloseForm();
                                }
                                catch
                                {

                                }
                                DialogResult msg1 = MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.keyfound, "?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, USBDEVINFO.variablen.buttons);

                                if (msg1 == DialogResult.Yes)
                                {
                                    USBDEVINFO.variablen.appstart = "STICK";
                                    VerifyUsbKey();
                                    return;
                                }
                            }

                            try
                            {
                                SplashForm.CloseForm();
                            }
                            catch
                            {

                            }

                            MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgBox_dberror") + "\n#CONN000002", "!",
                                MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);

                            Environment.Exit(1);
                        }














                        // Looks up the Users row or rows for the login name. Each row is checked
                        // in turn, and any failed check ends the process. A query result other
                        // than "OK" leaves status2 at "0", which later produces #NOTINDB001.
                        string statusx = db.ExecuteQuery("Select * from Users where LOGINNAME = '" + EscapeSqlValue(USBDEVINFO.variablen.loginname) + "'");
                        if (statusx == "OK")
                        {


                            string logincheck = "";
                            string CUSTid = "";



                            foreach (DataRow row in USBDEVINFO.variablen.ds.Tables[0].Rows)
                            {
                                // DOMAIN "9" is replaced, both in the table and in the in-memory
                                // row, by the current mode flag. That lets the domain-mode
                                // comparison below pass on this start.
                                if (row["DOMAIN"].ToString() == "9")
                                {
                                    db.ExecuteQuery("Update Users set DOMAIN = '" + EscapeSqlValue(USBDEVINFO.variablen.domainornotdomain) + "' where LOGINNAME = '" + EscapeSqlValue(USBDEVINFO.variablen.loginname) + "'");

                                    row["DOMAIN"] = USBDEVINFO.variablen.domainornotdomain;
                                }



                                logincheck = row["LOGINNAME"].ToString();
                                CUSTid = row["CUST"].ToString();

                                USBDEVINFO.variablen.keylanguage = row["LANG"].ToString();

                                 // Another computer holds the lock while its TTL is at most 900
                                 // seconds old. Example: a TTL 600 s old gives (900−600)/60+1 = 6
                                 // minutes in the message. TTL must parse as an integer, or
                                 // Convert.ToInt32 throws.
                                 if (row["TTL"].ToString() != "" && row["COMPUTER"].ToString() != USBDEVINFO.variablen.loginpc)
                                {
                                    int Timestampcheck2 = Timestamp - Convert.ToInt32(row["TTL"].ToString());

                                    if (Timestampcheck2 <= 900)
                                    {
                                        language();

                                        try
                                        {
                                            SplashForm.CloseForm();
                                        }
                                        catch
                                        {

                                        }
                                        MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.secondsession + " \r\n#LOCK000002 (" + Convert.ToString(((900 - Timestampcheck2) / 60) + 1) + " min)", "!",
                                                                            MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);

                                        Environment.Exit(1);

                                    }
                                }



                                if (USBDEVINFO.variablen.domainornotdomain == "0")
                                {


                                    // In workgroup mode the row must already hold a token. The
                                    // message shows the current token, which the user can pass on
                                    // to have it stored.
                                    if (row["SECTOKEN"].ToString() == "")
                                    {
                                        language();

                                        try
                                        {
                                            SplashForm.CloseForm();
                                        }
                                        catch
                                        {

                                        }
                                        MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.notoken + USBDEVINFO.variablen.sectoken + "#SES0000002", "!",
                                                                            MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);

                                        Environment.Exit(1);
                                    }

                                }



                                // The row's DOMAIN must equal the current mode flag ("0" or "1"),
                                // and DOMGWNAME must equal the workgroup or domain name in WDN.
                                // Either mismatch exits with #DOM0000001.
                                if (USBDEVINFO.variablen.domainornotdomain != row["DOMAIN"].ToString())
                                {
                                    language();

                                    try
                                    {
                                        SplashForm.CloseForm();
                                    }
                                    catch
                                    {

                                    }
                                    MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.pinlicerror + "\n#DOM0000001\nE " + USBDEVINFO.variablen.domainornotdomain + " " + USBDEVINFO.variablen.WDN, "!",
                                                                        MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);

                                    Environment.Exit(1);

                                }




                                if (USBDEVINFO.variablen.WDN != row["DOMGWNAME"].ToString())
                                {


                                    try
                                    {
                                        SplashForm.CloseForm();
                                    }
                                    catch
                                    {
                                    }
                                    language();

                                    MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.pinlicerror + "\n#DOM0000001\nE " + USBDEVINFO.variablen.domainornotdomain + " " + USBDEVINFO.variablen.WDN, "!",
                                                                       MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);

                                    Environment.Exit(1);
                                }

                                if (USBDEVINFO.variablen.domainornotdomain == "1")
                                {




                                    // In domain mode, "---" in SECTOKEN is a placeholder. The
                                    // current token is then written to the table and to the row,
                                    // so the comparison that follows succeeds and later starts are
                                    // tied to this token.
                                    if (row["SECTOKEN"].ToString() == "---")
                                    {
                                        db.ExecuteQuery("Update Users set SECTOKEN = '" +
                                                                                    EscapeSqlValue(USBDEVINFO.variablen.sectoken) + "' where LOGINNAME = '" +
                                                                                    EscapeSqlValue(USBDEVINFO.variablen.loginname) + "'");

                                        row["SECTOKEN"] = USBDEVINFO.variablen.sectoken;
                                    }

                                    // Any other stored token must match the current one exactly,
                                    // or the process exits with #SES0000003.
                                    if (USBDEVINFO.variablen.sectoken != row["SECTOKEN"].ToString())
                                    {

                                        language();

                                        try
                                        {
                                            SplashForm.CloseForm();
                                        }
                                        catch
                                        {

                                        }

                                        MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.pinlicerror + "\n#SES0000003", "!",
                                                                            MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                                        Environment.Exit(1);
                                    }

                                }


                            }



                            // The user row exists but has no CUST value. The USB key offer is made
                            // first; if it is declined, or there is not exactly one drive, the
                            // process exits with notreg. A later start gets past this step only
                            // once CUST has been filled in.
                            if (logincheck != "" && CUSTid == "")
                            {

                                language();

                                List<USBDEVINFO.USBDeviceInfo> results13 = UsbDeviceScanner.GetUsbDrives();
                                
   

                                try
                                {
                                    SplashForm.CloseForm();
                                }
                                catch
                                {

                                }

                                if (results13.Count == 1)
                                {
                                    DialogResult msg1 = MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.keyfound, "!", MessageBoxButtons.YesNo, MessageBoxIcon.Question, USBDEVINFO.variablen.buttons);

                                    if (msg1 == DialogResult.Yes)
                                    {
                                        USBDEVINFO.variablen.appstart = "STICK";
                                        VerifyUsbKey();
                                        return;
                                    }
                                }
                                MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.notreg, "!", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);


                                Environment.Exit(1);




                            }




                            // The login name is unknown. Unless the USB key is accepted, the user
                            // is inserted with the current mode, WDN, token and a random
                            // 5-character FREEME value, and the process then exits with notreg.
                            if (logincheck == "")
                            {
                                language();

                                List<USBDEVINFO.USBDeviceInfo> results = UsbDeviceScanner.GetUsbDrives();

                                try
                                {
                                    SplashForm.CloseForm();
                                }
                                catch
                                {

                                }

                                if (results.Count == 1)
                                {
                                    DialogResult msg1 = MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.keyfound, "!", MessageBoxButtons.YesNo, MessageBoxIcon.Question, USBDEVINFO.variablen.buttons);

                                    if (msg1 == DialogResult.Yes)
                                    {
                                        USBDEVINFO.variablen.appstart = "STICK";
                                        VerifyUsbKey();
                                        return;
                                    }
                                }



                                AlneViaUpdate.RandomStringFactory guid = new AlneViaUpdate.RandomStringFactory();

                                db.ExecuteQuery("Insert into Users (`LOGINNAME`, `DOMAIN`, `DOMGWNAME`, `SECTOKEN`,  `FREEME`) values ('" +
                                                                                EscapeSqlValue(USBDEVINFO.variablen.loginname) + "', '" + EscapeSqlValue(USBDEVINFO.variablen.domainornotdomain) + "', '" + EscapeSqlValue(USBDEVINFO.variablen.WDN) + "', '" + EscapeSqlValue(USBDEVINFO.variablen.sectoken) + "', '" + guid.CreateRandomString(5) +"')");



                            
                                    MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.notreg, "!", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);

                                    Environment.Exit(1);

                            }


                            // Every row passed, so status2 "1" suppresses the #NOTINDB001 exit,
                            // and the break leaves the single-pass loop.
                            status2 = "1";


                            break;
                        }
                        else
                        {
                            status2 = "0";
                        }
                    }
                }

                if (USBDEVINFO.variablen.appstart == "TS")
                {
                    // status2 is still "0" here when the Users query failed, and also on every
                    // path that skipped the user checks while the mode stayed "TS".
                    if (status2 == "0")
                    {
                        language();

                        try
                        {
                            SplashForm.CloseForm();
                        }
                        catch
                        {

                        }

                        MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgBox_dberror") + "\n#NOTINDB001", "!", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);

                        Environment.Exit(1);
                    }






                    // Re-reads BOXID and SC, so the box check uses the current last row of System.
                    string valid = db.ExecuteQuery("Select * from System");
                    if (valid == "OK")
                    {
                        foreach (DataRow row in USBDEVINFO.variablen.ds.Tables[0].Rows)
                        {
                            USBDEVINFO.variablen.serverIDCheck = row["BOXID"].ToString();
                            USBDEVINFO.variablen.dbAuthID = row["SC"].ToString();
                        }
                    }




                    // The primary box token is built from the hash of CID followed by SC, taking
                    // indexes 0, 5, …, 30 (7 characters). The result must equal serverIDCheck.
                    string local_sec_token2 = "";
                    string authserver = iniouse.ComputeHash(CID + USBDEVINFO.variablen.dbAuthID);
                    for (int i = 0; i <= 31; i += 5)
                    {
                        string chtrstr = authserver.Substring(i, 1);
                        local_sec_token2 += chtrstr;
                    }

                    if (local_sec_token2 != USBDEVINFO.variablen.serverIDCheck)
                    {
                        // Fallback when the primary token does not match: the hash of serverIDORG
                        // at indexes 0, 8, 16 and 24 (4 characters). If this also differs from
                        // serverIDCheck, the process exits with #BOX0000001.
                        string authserver2 = iniouse.ComputeHash(USBDEVINFO.variablen.serverIDORG);
                        local_sec_token2 = "";
                        for (int i = 0; i <= 31; i += 8)
                        {
                            string chtrstr = authserver2.Substring(i, 1);
                            local_sec_token2 += chtrstr;
                        }


                    }

                    if (local_sec_token2 != USBDEVINFO.variablen.serverIDCheck)
                    {

                        try
                        {
                            SplashForm.CloseForm();
                        }
                        catch
                        {

                        }
                        MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.pinlicerror + "\n\n#BOX0000001", "!",
                                                            MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);


                        Environment.Exit(1);
                    }




                    // Records this computer and the current Timestamp on the user's row. Starts on
                    // other computers compare against these values for the 900-second lock.
                    string valid2 = db.ExecuteQuery("Update Users set `COMPUTER` = '" + EscapeSqlValue(USBDEVINFO.variablen.loginpc) + "', `TTL`= '" + Timestamp + "' where LOGINNAME = '" + EscapeSqlValue(USBDEVINFO.variablen.loginname) + "'");
                    // The last Updatefile row supplies the licence date used in the final check,
                    // and also Updateveranddate as "Version,license".
                    string valid3 = db.ExecuteQuery("Select Version,license from Updatefile");
              


                    string a = USBDEVINFO.variablen.Workversion;
                    string b = "";

                    if (valid3 == "OK")
                    {
                        foreach (DataRow row in USBDEVINFO.variablen.ds.Tables[0].Rows)
                        {
                            // b is set to the local Workversion rather than to the row's Version
                            // column, and an empty value becomes "0". If no row is read, b stays
                            // empty.
                            b = USBDEVINFO.variablen.Workversion;

                            USBDEVINFO.variablen.Versiondate = row["license"].ToString();
                            USBDEVINFO.variablen.Updateveranddate = row["Version"].ToString() + "," + row["license"].ToString();

                            if (b.Trim() == "")
                            {
                                b = "0";
                            }
                        }
                    }

                    // Versions are compared after the dots are removed, for example "1.4.2" → 142.
                    // Both strings must then be valid integers for Convert.ToInt32.
                    var a1 = String.Join("", a.Trim().Split('.'));
                    var b1 = String.Join("", b.Trim().Split('.'));

                    if (Convert.ToInt32(a1) > Convert.ToInt32(b1))
                    {





                        // When the local version number is higher, it is written to Updatefile.
                        string valid4 = db.ExecuteQuery("Update Updatefile set Version = '" + a.Trim() + "'");
                    }

                    var a2 = String.Join("", a.Trim().Split('.'));
                    var b2 = String.Join("", b.Trim().Split('.'));

                    // When the local version number is lower, the method returns before the
                    // licence date check.
                    if (Convert.ToInt32(a2) < Convert.ToInt32(b2))
                    {
                        return;
                    }


                }



                // The mode may have switched to "STICK" during the database check above, so the
                // language is loaded from avalon.ini here as well.
                if (USBDEVINFO.variablen.appstart == "STICK")
                {

                    language();

                    IniFile avalonIni = new IniFile(USBDEVINFO.variablen.curdir + "\\avalon.ini");

                    USBDEVINFO.variablen.keylanguage = avalonIni.ReadIniValue("system", "language");

                }



                string serverdate = "";

                // The date comes from the database server, not the local clock, and is formatted
                // as day.month.year.
                string statuxx = db.ExecuteQuery("SELECT date_format(curdate(), '%d.%m.%Y') as date");

                if (statuxx == "OK")
                {
                    foreach (DataRow row in USBDEVINFO.variablen.ds.Tables[0].Rows)
                    {

                        serverdate = row["date"].ToString();
                    }

                } 



                    // Both strings are parsed with DateTime.Parse under the current culture, so
                    // they must be in a form that culture accepts. If the licence date is earlier
                    // than the server date, the process exits with #WV00000005.
                    if (DateTime.Parse(USBDEVINFO.variablen.Versiondate) < DateTime.Parse(serverdate))
                {
                    MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgbox_noexe") +"\n\n#WV00000005", "!",
                                            MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                    Environment.Exit(1);

                }




            }
        }

    }
}
