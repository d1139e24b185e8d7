using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using MetroFramework;
using App.Helpers;
using AlneViaUpdate;
using USBDEVINFO;

namespace BrideVex.Forms
{
    public partial class PIN : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Key-mode login (ProcessEnterAction, Enter or the login tile). The constructor has found
        /// the key (VerifyUsbKey), so keypath, inipath, kndpath, keyserial, volumenr and localkey
        /// are set. A locked key opens Freischaltung, a wrong PIN counts down the tries, a right
        /// PIN on a key with no valid licence opens REG, a licence bound to another volume ends
        /// the program, and otherwise the main window starts. Each next window runs on its own STA
        /// thread; this form then closes, which ends Application.Run(new PIN()) in Main while the
        /// new (foreground) thread keeps the process alive until its window closes.
        /// </summary>
        private void VerifyLicenseAndPin()
        {
            new Versions.Versioncheck().selversion(variablen.maxvs);
            string[] regarr = variablen.regnum.Split(',');
            HashHelper hash = new HashHelper();
            Algo.GetAlgorithm algo = new Algo.GetAlgorithm();
            IniFile avalon = new IniFile(variablen.inipath);

            // [license] status as REG writes it: "client,localkey,kdnr,hash(keyserial),
            // hash(volumenr)". It counts only when it decrypts and names this key; otherwise
            // licensesplit holds empty fields, so Freischaltung leaves status alone.
            variablen.licensesplit = new string[] { "", "", "", "", "" };
            try
            {
                string[] status = algo.algodec(regarr[0], avalon.ReadIniValue("license", "status"), variablen.password, "SALT_PLACEHOLDER", "", "").Split(',');
                if (status.Length > 4 && status[1] == variablen.localkey && status[3] == hash.ComputeHash(variablen.keyserial))
                {
                    variablen.licensesplit = status;
                }
            }
            catch (CryptographicException)
            {
            }

            string storedPin = avalon.ReadIniValue("system", "r4");
            if (storedPin == hash.ComputeHash("LOCK_VALUE_PLACEHOLDER"))
            {
                OpenNextWindow(ThreadProcFreischaltung);
                return;
            }
            if (storedPin == "")
            {
                MetroMessageBox.Show(this, variablen.pinlicerror + "\n\n#LIC0000001", "LICENSE-ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, variablen.buttons);
                Environment.Exit(1);
            }
            if (storedPin != hash.ComputeHash("PIN_SALT_PLACEHOLDER" + variablen.localkey + pinTextBox.Text))
            {
                CountWrongPin(avalon, hash);
                return;
            }

            if (variablen.licensesplit[0] == "")
            {
                OpenNextWindow(ThreadProcReg);
                return;
            }
            // The volume serial or one of the five below it, as Freischaltung accepts them.
            bool volumeOk = variablen.licensesplit[4] == hash.ComputeHash(variablen.volumenr);
            uint volume;
            if (uint.TryParse(variablen.volumenr, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out volume))
            {
                for (uint i = 1; i <= 5; i++)
                {
                    volumeOk |= variablen.licensesplit[4] == hash.ComputeHash(string.Format("{0:X}", unchecked(volume - i)));
                }
            }
            if (!volumeOk)
            {
                MetroMessageBox.Show(this, variablen.pinlicerror + "\n\n#LIC0000003", "LICENSE-ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, variablen.buttons);
                Environment.Exit(1);
            }

            // Own contact "Nachname,Vorname,Version,localkey,kdnr,Email" and own company
            // "Gruppenname,kdnr,passphrase", both as REG writes them.
            IniFile kunden = new IniFile(variablen.kndpath);
            string[] client = null;
            string[] firm = null;
            try
            {
                client = algo.algodec(regarr[2], kunden.ReadIniValue("clients", "0"), variablen.password, "SALT_PLACEHOLDER", "", "").Split(',');
                firm = algo.algodec(regarr[3], kunden.ReadIniValue("firm", "0"), variablen.password, "SALT_PLACEHOLDER", "", "").Split(',');
            }
            catch (CryptographicException)
            {
            }
            if (client == null || firm == null || client.Length < 6 || firm.Length < 3)
            {
                MetroMessageBox.Show(this, variablen.kdninimsg + "\n\n#LIC0000004", "INI-ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, variablen.buttons);
                Environment.Exit(1);
            }
            variablen.currentuser = client[0] + "," + client[1];
            variablen.usbkdnr = client[4];
            variablen.usbkdnrbkp = client[4];
            variablen.memail = client[5];
            variablen.firmname = firm[0];
            variablen.localpp = firm[2];
            variablen.usballow = variablen.licensesplit[0];
            variablen.kndchecksum = avalon.ReadIniValue("system", "chksum");
            variablen.keylanguage = avalon.ReadIniValue("system", "language");
            variablen.dbID = "";

            // [license] SP: the support contact (two fields) REG stores from the registration reply.
            try
            {
                variablen.supporter = algo.algodec(regarr[0], avalon.ReadIniValue("license", "SP"), variablen.password, "SALT_PLACEHOLDER", "", "");
            }
            catch (CryptographicException)
            {
            }
            if (variablen.supporter == null || !variablen.supporter.Contains(","))
            {
                variablen.supporter = ",";
            }
            // [license] VInfo: "version,date" (REG, update); the date is shown on the info page.
            try
            {
                string[] vinfo = algo.algodec(variablen.pinnum.Split(',')[0], avalon.ReadIniValue("license", "VInfo"), variablen.localkey, "SALT_PLACEHOLDER", "", "").Split(',');
                DateTime date;
                if (vinfo.Length > 1 && DateTime.TryParse(vinfo[1], new CultureInfo("de"), DateTimeStyles.None, out date))
                {
                    variablen.Versiondate = vinfo[1];
                }
            }
            catch (CryptographicException)
            {
            }

            PrepareWorkingFolders();

            StartMainFormThread();
            Close();
        }

        /// <summary>
        /// Working folders in the user's folder (key and server mode): cryptpath (files and message
        /// of the package being made), emailpath (a message handed in from outside, with icopy\ for
        /// its files), ready (finished archives) and temp (packages being opened); and the watchdog.
        /// </summary>
        private static void PrepareWorkingFolders()
        {
            variablen.cryptpath = variablen.UserPath + "crypt";
            variablen.emailpath = variablen.UserPath + "email\\";
            variablen.ready = variablen.UserPath + "ready";
            variablen.temp = variablen.UserPath + "temp";
            Directory.CreateDirectory(variablen.cryptpath);
            Directory.CreateDirectory(variablen.emailpath + "icopy");
            Directory.CreateDirectory(variablen.ready);
            Directory.CreateDirectory(variablen.temp);
            variablen.watchdog = new IniFile(variablen.UserPath + "lock.ini").ReadIniValue("LOCK", "watchdog");
        }

        /// <summary>
        /// A wrong PIN uses up one of the tries in remainingAttempts. The last one locks the key as
        /// ChangePinClick (code 6) does, and OnLockTimerTick then takes the count from 1 to 0 and
        /// ends the program.
        /// </summary>
        private void CountWrongPin(IniFile avalon, HashHelper hash)
        {
            pinTextBox.Text = "";
            if (remainingAttempts > 1)
            {
                remainingAttempts--;
                countDownLabel.Text = translator.ReadIniValueUtf8("PIN", "msgBox_wrongpin") + " " + remainingAttempts;
                MetroMessageBox.Show(this, countDownLabel.Text, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, variablen.buttons);
                pinTextBox.Focus();
                return;
            }

            Random random = new Random();
            for (int i = 1; i <= 9; i++)
            {
                avalon.WriteIniValue("system", "r" + i, i == 4 ? hash.ComputeHash("LOCK_VALUE_PLACEHOLDER") : hash.ComputeHash("SALT_PLACEHOLDER" + variablen.localkey + random.Next(10000)));
            }
            pinTextBox.Enabled = false;
            loginTile.Enabled = false;
            countDownLabel.Text = "LOCKING!";
            MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_pinlocked"), "LOCKED", MessageBoxButtons.OK, MessageBoxIcon.Hand, variablen.buttons);
            lockTimer.Start();
        }

        /// <summary>
        /// Runs REG or Freischaltung on a new STA thread, as StartMainFormThread does for the main
        /// window, and closes this form.
        /// </summary>
        private void OpenNextWindow(ThreadStart form)
        {
            Thread t = new Thread(form);
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            Close();
        }
    }
}
