/*
 * Checks an unlock code typed by the user against a code derived from the hardware key, then
 * writes the unlocked state and restarts the application. A shared mode flag,
 * USBDEVINFO.variablen.appstart, selects the path. In "TS" mode the seed comes from the user's
 * database row, and a match resets PIN, freeme and ERRLOG there. In "STICK" mode the seed comes
 * from an HTTP post, and a match rewrites the r1–r9 values, possibly the license status and the
 * knd file checksum in INI files. The constructor must run language() first, because the click
 * handler reads the message texts that language() stores in shared variables.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Windows.Forms;
using App.Helpers;
using AlneViaUpdate;

namespace BrideVex.Forms
{
    public partial class Freischaltung : MetroFramework.Forms.MetroForm
    {
        #region OnScreen-Tastatur

        /// <summary>
        /// Holds the osk.exe process started by pictureBox2_Click.
        /// </summary>
        private Process keyboardProcess = null;

        [DllImport("user32.dll")]
        private static extern int FindWindow(string className, string windowText);

        [DllImport("User32.DLL")]
        public static extern bool PostMessage(int hWnd, int Msg, int wParam, int lParam);
        /// <summary>
        /// Déclare un convenient User Message WM_USER de  1024
        /// </summary>
        public const Int32 WM_USER = 0x400;
        /// <summary>
        /// Déclare un message private WM_CSKEYBOARD (WM_USER + 200)
        /// </summary>
        public const Int32 WM_CSKEYBOARD = WM_USER + 200;
        /// <summary>
        /// Déclare un message private WM_CSKEYBOARDMOVE (WM_USER + 201)
        /// </summary>
        public const Int32 WM_CSKEYBOARDMOVE = WM_USER + 201;
        /// <summary>
        /// Déclare un message private WM_CSKEYBOARDRESIZE (WM_USER + 205)
        /// </summary>
        public const Int32 WM_CSKEYBOARDRESIZE = WM_USER + 205;

        /// <summary>
        /// Posts four messages, without waiting for them to be handled, to the handle that
        /// FindWindow returns: WM_CSKEYBOARD with wParam 1 and then 2, a move with 0,0, and a
        /// resize with 600,300. It runs before osk.exe is started.
        /// </summary>
        private void Position_Change()
        {
            int handle = FindWindow("", "");

            PostMessage(handle, WM_CSKEYBOARD, 1, 0);

            PostMessage(handle, WM_CSKEYBOARD, 2, 0);

            PostMessage(handle, WM_CSKEYBOARDMOVE, 0, 0);
            PostMessage(handle, WM_CSKEYBOARDRESIZE, 600, 300);
        }
        #endregion
        
        public Freischaltung()
        {
            InitializeComponent();
            language();
            // Runs after language(), so this label's text is always the hardware ID. It is the
            // same localkey that both unlock paths hash.
            this.metroLabel_freischaltung.Text = "HardwareID: " + USBDEVINFO.variablen.localkey;
        }
        Database mysql = new Database();
        WebPoster httppost = new WebPoster();
        ManualIniFile register = new ManualIniFile();
        LabelFitter fitter = new LabelFitter();
        HashHelper combine = new HashHelper();
        Algo.GetAlgorithm getalgo = new Algo.GetAlgorithm();
        /// <summary>
        /// This field initializer runs before the constructor body, so freemenum is split once,
        /// when the form is built; activeMethods[0] is later the first argument to algoenc.
        /// </summary>
        String[] activeMethods = USBDEVINFO.variablen.freemenum.Split(',');
        /// <summary>
        /// Loads the message texts that metroTile_BT_OK_Click shows into shared variables. In "TS"
        /// or "STICK" mode it also sets the help, hint and online labels from the mode's INI keys.
        /// For any other appstart value, the controls keep their designer texts.
        /// </summary>
        public void language()
        {
            USBDEVINFO.variablen.dberror = register.ReadIniValueUtf8("PIN", "msgBox_dberror");
            USBDEVINFO.variablen.unlocksuc = register.ReadIniValueUtf8("Freischaltung", "msgBox_unlocksuc");
            USBDEVINFO.variablen.unlockfail = register.ReadIniValueUtf8("Freischaltung", "msgBox_unlockfail");
            //key/stick
            if (USBDEVINFO.variablen.appstart == "TS")
            {
                this.metroTile_help.Text = register.ReadIniValueUtf8("PIN", "metroTile_help");
                // setFontSizeForControl is passed both the text and the label, so the label's font
                // size is set to fit that text rather than taken from the designer.
                fitter.setFontSizeForControl(register.ReadIniValueUtf8("Freischaltung", "label_freischaltungts"), this.label_freischaltung);
                this.metroLabel_freischaltung_online.Text = register.ReadIniValueUtf8("Freischaltung", "metroLabel_freischaltung_onlinets");

            }

            if (USBDEVINFO.variablen.appstart == "STICK")
            {
                this.metroTile_help.Text = register.ReadIniValueUtf8("PIN", "metroTile_help");
                fitter.setFontSizeForControl(register.ReadIniValueUtf8("Freischaltung", "label_freischaltung"), this.label_freischaltung);
                this.metroLabel_freischaltung_online.Text = register.ReadIniValueUtf8("Freischaltung", "metroLabel_freischaltung_online");
            }
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            Position_Change();
            // The handle to the started keyboard is kept in keyboardProcess, and the form never
            // waits on it.
            keyboardProcess = System.Diagnostics.Process.Start("osk.exe");
        }

        private void metroTile_help_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process hilfe = new System.Diagnostics.Process();
            // Builds the manual path, e.g. keypath "E:" and handbuchload "de" give
            // "E:\manual\de.chm". Dispose after Start releases only this Process object, not the
            // opened help window.
            hilfe.StartInfo.FileName = USBDEVINFO.variablen.keypath + "\\manual\\" + USBDEVINFO.variablen.handbuchload + ".chm";
            hilfe.StartInfo.WindowStyle = ProcessWindowStyle.Maximized;
            hilfe.Start();
            hilfe.Dispose();
        }

        /// <summary>
        /// The unlock check runs only when appstart is "TS" or "STICK"; for any other value a click
        /// does nothing. Every failure ends the process with Environment.Exit(1); every success
        /// closes the form and restarts the application.
        /// </summary>
        private void metroTile_BT_OK_Click(object sender, EventArgs e)
        {
            // Holds the seed hashed together with localkey: the FREEME column in TS mode, the
            // server reply in STICK mode.
            string fremence = "";
            //SecuryMail_M
            if (USBDEVINFO.variablen.appstart == "TS")
            {
                // dbID is escaped before it is put into the query, and a null dbID becomes an
                // empty string.
                string errcounter = mysql.ExecuteQuery("Select * from Users where ID = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(USBDEVINFO.variablen.dbID ?? "") + "'");
                if (errcounter == "OK")
                {
                    // If several rows come back, the last row's FREEME wins; if none come back,
                    // fremence stays empty and is still hashed.
                    foreach (DataRow row in USBDEVINFO.variablen.ds.Tables[0].Rows)
                    {
                        fremence = row["FREEME"].ToString();
                    }
                }
                else
                {
                    MetroFramework.MetroMessageBox.Show(this, register.ReadIniValueUtf8("PIN", "msgBox_dberror"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, USBDEVINFO.variablen.buttons);
                    Environment.Exit(1);
                }
                // Only localkey is uppercased here; FREEME is used as stored.
                var pin_call = combine.ComputeHash(USBDEVINFO.variablen.localkey.ToUpper() + fremence);
                // The expected code is the first three plus the last three characters of the hash.
                // If Left and Right return that many characters, the TS code has 6 characters and
                // the STICK code has 10, which is the text box's MaxLength.
                String chars = StringHelper.Left(pin_call, 3) + StringHelper.Right(pin_call, 3);
                // Both sides are uppercased, so the code is not case-sensitive.
                if (chars.ToUpper() == this.textBox_freischaltung.Text.ToUpper())
                {
                    // On a match, the PIN is set to the hash of the salt, localkey and "000000",
                    // freeme to the accepted code, and ERRLOG to 0, all in one update on the same
                    // ID.
                    string errorcounter = mysql.ExecuteQuery("Update Users set PIN = '" + combine.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + "000000") + "', freeme = '" + chars + "', ERRLOG = '0' where ID = '" + MySql.Data.MySqlClient.MySqlHelper.EscapeString(USBDEVINFO.variablen.dbID ?? "") + "'");
                    if (errorcounter == "OK")
                    {
                        MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.unlocksuc, "CODE OK", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
                        this.Close();
                        // The restart runs the application again from the start.
                        Application.Restart();
                    }
                    else
                    {
                        MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.dberror, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, USBDEVINFO.variablen.buttons);
                        Environment.Exit(1);
                    }
                }
                else
                {
                    MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.unlockfail, "CODE ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand, USBDEVINFO.variablen.buttons);
                    Environment.Exit(1);
                }
            }
            
            //STICK
            if (USBDEVINFO.variablen.appstart == "STICK")
            {
                // This handle on the main INI file is used only for the license status write.
                var teststatus = new IniFile(USBDEVINFO.variablen.inipath);

                // The reply from actime.php with "verify=d" is the seed.
                fremence = httppost.PostData(USBDEVINFO.variablen.httpurl + "/actime.php", "verify=d");
                // A null reply returns quietly and leaves the form open, even before the INI file
                // check below.
                if (fremence == null)
                {
                    return;
                }

                // A missing INI file ends the process with code #LIC0000002 before any code is
                // checked.
                if (!File.Exists(USBDEVINFO.variablen.inipath))
                {
                    MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.pinlicerror + "\n\n" + "#LIC0000002", "!", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                    Environment.Exit(1);
                }
                // Unlike the TS branch, the seed is uppercased before hashing.
                var pin_call = combine.ComputeHash(USBDEVINFO.variablen.localkey.ToUpper() + fremence.ToUpper());
                string chars = StringHelper.Left(pin_call, 5) + StringHelper.Right(pin_call, 5);
                // An empty reply (no connection) or the server's "NOTOK" is no seed: every code is refused.
                if (fremence != "" && fremence != "NOTOK" && chars.ToUpper() == this.textBox_freischaltung.Text.ToUpper())
                {
                    // Random is seeded by time, so r.Next(10000) gives a different value from 0 to
                    // 9999 for each entry.
                    Random r = new Random();
                    var Ini2 = new IniFile(USBDEVINFO.variablen.inipath);
                    Ini2.WriteIniValue("system", "r1", combine.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + r.Next(10000)));
                    Ini2.WriteIniValue("system", "r2", combine.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + r.Next(10000)));
                    Ini2.WriteIniValue("system", "r3", combine.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + r.Next(10000)));
                    // r4 alone uses the fixed suffix "000000", the same expression the TS branch
                    // writes as the PIN.
                    Ini2.WriteIniValue("system", "r4", combine.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + "000000"));
                    Ini2.WriteIniValue("system", "r5", combine.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + r.Next(10000)));
                    Ini2.WriteIniValue("system", "r6", combine.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + r.Next(10000)));
                    Ini2.WriteIniValue("system", "r7", combine.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + r.Next(10000)));
                    Ini2.WriteIniValue("system", "r8", combine.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + r.Next(10000)));
                    Ini2.WriteIniValue("system", "r9", combine.ComputeHash("SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + r.Next(10000)));
                    // The status is rewritten only when the first license field is not empty. It
                    // needs licensesplit elements 0–3, and the fifth part becomes the hash of
                    // volumenr.
                    if (USBDEVINFO.variablen.licensesplit[0] != "")
                    {
                        teststatus.WriteIniValue("license", "status", getalgo.algoenc(activeMethods[0], USBDEVINFO.variablen.licensesplit[0] + ","
                                + USBDEVINFO.variablen.licensesplit[1] + ","
                                + USBDEVINFO.variablen.licensesplit[2] + ","
                                + USBDEVINFO.variablen.licensesplit[3] + ","
                                + combine.ComputeHash(USBDEVINFO.variablen.volumenr), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", ""));
                    }

                    // Each value is volumenr read as hex minus 1 to 5, written back as uppercase
                    // hex with no leading zeros. For example, "0A1B" is 2587; minus 1 is 2586,
                    // which gives "A1A". A volumenr that is not valid hex makes Convert throw
                    // here, outside the try.
                    uint bedr = Convert.ToUInt32(USBDEVINFO.variablen.volumenr, 16) - 1;
                    uint bedr2 = Convert.ToUInt32(USBDEVINFO.variablen.volumenr, 16) - 2;
                    uint bedr3 = Convert.ToUInt32(USBDEVINFO.variablen.volumenr, 16) - 3;
                    uint bedr4 = Convert.ToUInt32(USBDEVINFO.variablen.volumenr, 16) - 4;
                    uint bedrminus = Convert.ToUInt32(USBDEVINFO.variablen.volumenr, 16) - 5;
                    uint bedrpminus = Convert.ToUInt32(USBDEVINFO.variablen.volumenr, 16) - 5;
                    string bedr1 = string.Format("{0:X}", bedr);
                    string bedr11 = string.Format("{0:X}", bedr2);
                    string bedr111 = string.Format("{0:X}", bedr3);
                    string bedr1111 = string.Format("{0:X}", bedr4);
                    string bedr11111 = string.Format("{0:X}", bedrminus);
                    string bedr111111 = string.Format("{0:X}", bedrpminus);
                    // The knd file is rebuilt only when licensesplit[4] matches none of the hashes
                    // of volumenr or of its values minus 1 to 5, and licensesplit[0] has more than
                    // one character.
                    if (USBDEVINFO.variablen.licensesplit[0].Length > 1 && USBDEVINFO.variablen.licensesplit[4] != combine.ComputeHash(USBDEVINFO.variablen.volumenr)
                        && USBDEVINFO.variablen.licensesplit[4] != combine.ComputeHash(bedr1) && USBDEVINFO.variablen.licensesplit[4] != combine.ComputeHash(bedr11)
                        && USBDEVINFO.variablen.licensesplit[4] != combine.ComputeHash(bedr111) && USBDEVINFO.variablen.licensesplit[4] != combine.ComputeHash(bedr1111)
                        && USBDEVINFO.variablen.licensesplit[4] != combine.ComputeHash(bedr11111) && USBDEVINFO.variablen.licensesplit[4] != combine.ComputeHash(bedr111111))
                    {
                        try
                        {
                            var kndini2 = new IniFile(USBDEVINFO.variablen.kndpath);
                            string clients = kndini2.ReadIniValue("clients", "0");
                            string clientsr = kndini2.ReadIniValue("clients", "r0");
                            string firm = kndini2.ReadIniValue("firm", "0");
                            string firmf = kndini2.ReadIniValue("firm", "f0");
                            // The four values are read first, because deleting the file drops
                            // every other key; only these four are written back.
                            File.Delete(USBDEVINFO.variablen.kndpath);
                            kndini2.WriteIniValue("clients", "0", clients);
                            kndini2.WriteIniValue("clients", "r0", clientsr);
                            kndini2.WriteIniValue("firm", "0", firm);
                            kndini2.WriteIniValue("firm", "f0", firmf);

                            // File.OpenRead needs the rewritten file; if it is missing, or any
                            // step in the try throws, the catch shows #LIC0000005 and exits.
                            using (var FileSTM = MD5.Create())
                            using (var FSTM = File.OpenRead(USBDEVINFO.variablen.kndpath))
                            {
                                var IniVer5 = new IniFile(USBDEVINFO.variablen.inipath);
                                // The MD5 of the knd file becomes uppercase hex without dashes and
                                // has localkey appended; that string is hashed again and stored as
                                // system/chksum.
                                IniVer5.WriteIniValue("system", "chksum", combine.ComputeHash((BitConverter.ToString(FileSTM.ComputeHash(FSTM)).Replace("-", "").ToUpper()) + USBDEVINFO.variablen.localkey));
                            }
                            var IniVer = new IniFile(USBDEVINFO.variablen.inipath);
                            // kndchecksum is read back from the file, so the shared value matches
                            // what was just stored.
                            USBDEVINFO.variablen.kndchecksum = IniVer.ReadIniValue("system", "chksum");
                        }
                        catch
                        {
                            MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.pinlicerror + "\n\n" + "#LIC0000005 (" + USBDEVINFO.variablen.licensesplit[1] + "|" + USBDEVINFO.variablen.localkey + ")", "!", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                            Environment.Exit(1);
                        }
                    }
                    // Success is reported whether or not the knd file was rebuilt.
                    MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.unlocksuc, "CODE OK", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
                    this.Close();
                    Application.Restart();
                }
                else
                {
                    // A wrong code, an empty reply or "NOTOK" all end here with exit code 1.
                    MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.unlockfail, "CODE ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand, USBDEVINFO.variablen.buttons);
                    Environment.Exit(1);
                }
            }
        }
    }
}
