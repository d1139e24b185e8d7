/*
 * Drives a two-step registration form: the user first picks a Client or Master option, then fills
 * a matching set of fields that the same controls are rearranged to show. The constructor loads
 * all visible text and message strings from the language INI file and hides the step-two controls.
 * Weiter animates the option controls off the form and lays out the chosen field set, and the back
 * tile reverses this. Absenden validates the fields and posts a hash to the server. On a matching
 * reply it writes encrypted license values to the settings INI, rebuilds the customer file, stores
 * a checksum of it and restarts the application.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MetroFramework;
using MySql.Data.MySqlClient;
using Ciphering;
using System.Security.Cryptography;
using MetroFramework.Forms;
using Algo;
using System.Linq;
using App.Helpers;
using AlneViaUpdate;


namespace BrideVex.Forms
{
    public partial class REG : MetroForm
    {

        #region Initialize

        /// <summary>
        /// Reader for the language INI file, shared by language() and the layout methods, which
        /// read captions from the REG, REGDESIGN, CLIENTREG and MASTERREG sections.
        /// </summary>
        private ManualIniFile langfile = new ManualIniFile();

        /// <summary>
        /// Order matters: the designer controls must exist before language() sets their text, and
        /// hideControls() runs last so only the option controls are visible when the form first
        /// shows.
        /// </summary>
        public REG()
        {
            InitializeComponent();
            // Also fills the message strings in USBDEVINFO.variablen that the validation and
            // result boxes in metroTile_absenden_Click show, so it has to run before any submit.
            this.language();
            this.Load += new System.EventHandler(this.REG_Load);
            
            hideControls();
        }

        #endregion

        #region Language

        /// <summary>
        /// Reads every caption of this form from the language file. The header label gets the local
        /// key appended in parentheses, for example "Registrierung (ABC123)" when localkey is
        /// "ABC123".
        /// </summary>
        public void language()
        {
            this.metroLabel_Register.Text = this.langfile.ReadIniValueUtf8("REG", "metroLabel_Register") + " (" + USBDEVINFO.variablen.localkey + ")";
            this.metroTile_hilfe.Text = this.langfile.ReadIniValueUtf8("REG", "metroTile_hilfe");
            this.metroTile_weiter.Text = this.langfile.ReadIniValueUtf8("REG", "metroTile_weiter");
            this.metroTile_absenden.Text = this.langfile.ReadIniValueUtf8("REG", "metroTile_absenden");
            this.metroLabel_registration.Text = this.langfile.ReadIniValueUtf8("REG", "metroLabel_registration");
            this.metroLabel_clientKey.Text = this.langfile.ReadIniValueUtf8("REG", "metroLabel_clientKey");
            this.metroLabel_masterKey.Text = this.langfile.ReadIniValueUtf8("REG", "metroLabel_masterKey");
            this.metroLabel_reg_online.Text = this.langfile.ReadIniValueUtf8("REG", "metroLabel_reg_online");
            this.metroTile_zuruck_zur_Auswahl.Text = this.langfile.ReadIniValueUtf8("REG", "metroTile_zuruck_zur_Auswahl");

            // These values are not shown here; they are stored in shared fields and later used as
            // the text of error and success message boxes.
            USBDEVINFO.variablen.nooption = this.langfile.ReadIniValueUtf8("REG", "msgBox_nooption");
            USBDEVINFO.variablen.emailIncorrect = this.langfile.ReadIniValueUtf8("REG", "msgBox_emailIncorrect");
            USBDEVINFO.variablen.fnameIncorrect = this.langfile.ReadIniValueUtf8("REG", "msgBox_fnameIncorrect");
            USBDEVINFO.variablen.lnameIncorrect = this.langfile.ReadIniValueUtf8("REG", "msgBox_lnameIncorrect");
            USBDEVINFO.variablen.hidIncorrect = this.langfile.ReadIniValueUtf8("REG", "msgBox_hidIncorrect");
            USBDEVINFO.variablen.groupnameIncorrect = this.langfile.ReadIniValueUtf8("REG", "msgBox_groupnameIncorrect");
            USBDEVINFO.variablen.okkdnrIncorrect = this.langfile.ReadIniValueUtf8("REG", "msgBox_okkdnrIncorrect");
            USBDEVINFO.variablen.toShort = this.langfile.ReadIniValueUtf8("REG", "msgBox_toShort");
            USBDEVINFO.variablen.noMatch = this.langfile.ReadIniValueUtf8("REG", "msgBox_noMatch");
            USBDEVINFO.variablen.regsuccess = this.langfile.ReadIniValueUtf8("REG", "msgBox_regsuccess");
            USBDEVINFO.variablen.regsuccess2 = this.langfile.ReadIniValueUtf8("REG", "msgBox_regsuccess2");
            USBDEVINFO.variablen.regerror = this.langfile.ReadIniValueUtf8("REG", "msgBox_regerror");

            // Field labels come from a separate REGDESIGN section; they stay hidden until
            // designRegclient or designRegmaster shows them.
            this.metroLabel_Vorname.Text = this.langfile.ReadIniValueUtf8("REGDESIGN", "metroLabel_Vorname");
            this.metroLabel_Nachname.Text = this.langfile.ReadIniValueUtf8("REGDESIGN", "metroLabel_Nachname");
            this.metroLabel_Email.Text = this.langfile.ReadIniValueUtf8("REGDESIGN", "metroLabel_Email");
            this.metroLabel_hardwareID.Text = this.langfile.ReadIniValueUtf8("REGDESIGN", "metroLabel_hardwareID");
            this.metroLabel_Schluesselgruppenname.Text = this.langfile.ReadIniValueUtf8("REGDESIGN", "metroLabel_Schluesselgruppenname");
            this.metroLabel_Passphrase.Text = this.langfile.ReadIniValueUtf8("REGDESIGN", "metroLabel_Passphrase");
            this.metroLabel_Kundennummer.Text = this.langfile.ReadIniValueUtf8("REGDESIGN", "metroLabel_Kundennummer");
            this.metroLabel_gemeinsam_Passphrase.Text = this.langfile.ReadIniValueUtf8("REGDESIGN", "metroLabel_gemeinsam_Passphrase");
            this.metroLabel_passwort_wiederholen.Text = this.langfile.ReadIniValueUtf8("REGDESIGN", "metroLabel_passwort_wiederholen");
        }

        #endregion

        #region TabEnter
        /// <summary>
        /// Activates the form and sends Tab then Shift+Tab, moving focus forward one control and
        /// straight back again.
        /// </summary>
        private void REG_Load(object sender, System.EventArgs e)
        {
            this.Activate();
            SendKeys.Send("{TAB}");
            SendKeys.Send("+{TAB}");
            
            //Hack for tabstops
            this.metroRadioButton_clientkey.TabStop = true;
            // Re-enables tab stops on the option radio buttons; metroTile_weiter_Click turns them
            // off once they have moved off the form and the back tile turns them on again.
            this.metroRadioButton_MasterKey.TabStop = true;

        }
        #endregion

        #region changeMask

        /// <summary>
        /// Returns the form to the option step: hides every step-two label, text box, tile and info
        /// icon and empties the customer number box. In the client flow that box is never shown
        /// again, so its text stays empty when the submit hash is built.
        /// </summary>
        private void hideControls()
        {
            this.metroTextBoxKundennummer.Text = "";
            // Restores the step-one description, because both design methods replace it with the
            // step-two text.
            this.metroLabel_registration.Text = langfile.ReadIniValueUtf8("REG", "metroLabel_registration");

            this.metroLabel_Vorname.Hide();
            this.metroLabel_Nachname.Hide();
            this.metroLabel_Email.Hide();
            this.metroLabel_hardwareID.Hide();
            this.metroLabel_Passphrase.Hide();
            this.metroLabel_Kundennummer.Hide();
            this.metroLabel_gemeinsam_Passphrase.Hide();
            this.metroLabel_passwort_wiederholen.Hide();
            this.metroLabel_Schluesselgruppenname.Hide();

            this.metroTextBox_Vorname.Hide();
            this.metroTextBox_Nachname.Hide();
            this.metroTextBox_Email.Hide();
            this.metroTextBox_HarwareID.Hide();
            this.metroTextBox_Passphrase.Hide();
            this.metroTextBox_GemeinsaPassphrase.Hide();
            this.metroTextBoxKundennummer.Hide();
            this.metroTextBox_Passwort_wiederholen.Hide();
            this.metroTextBox_Gruppenname.Hide();

            this.metroTile_absenden.Hide();

            this.metroTile_zuruck_zur_Auswahl.Hide();

            this.metroLabel_reg_online.Hide();
            
            this.pictureBox_i1.Hide();
            this.pictureBox_i2.Hide();
            this.pictureBox_i3.Hide();
            this.label_i1.Hide();
            this.label_i2.Hide();
            this.label_i3.Hide();
            this.pictureBox_i4.Hide();
            this.label_i4.Hide();                               

        }

        /// <summary>
        /// Slides the five option-step controls to x = 1000, which is past the fixed 920-pixel
        /// client width, so they leave the visible area instead of being hidden.
        /// </summary>
        private void hideregselect()
        {
            MetroFramework.Animation.MoveAnimation moveClientLabel = new MetroFramework.Animation.MoveAnimation();
            MetroFramework.Animation.MoveAnimation moveClientRadio = new MetroFramework.Animation.MoveAnimation();
            MetroFramework.Animation.MoveAnimation moveMasterLabel = new MetroFramework.Animation.MoveAnimation();
            MetroFramework.Animation.MoveAnimation moveMasterRadio = new MetroFramework.Animation.MoveAnimation();
            MetroFramework.Animation.MoveAnimation moveWeiter = new MetroFramework.Animation.MoveAnimation();

            moveClientLabel.Start(this.metroLabel_clientKey, new System.Drawing.Point(1000, 160), MetroFramework.Animation.TransitionType.Linear, 30);
            moveClientRadio.Start(this.metroRadioButton_clientkey, new System.Drawing.Point(1000, 160), MetroFramework.Animation.TransitionType.Linear, 30);
            moveMasterLabel.Start(this.metroLabel_masterKey, new System.Drawing.Point(1000, 160), MetroFramework.Animation.TransitionType.Linear, 30);
            moveMasterRadio.Start(this.metroRadioButton_MasterKey, new System.Drawing.Point(1000, 160), MetroFramework.Animation.TransitionType.Linear, 30);
            moveWeiter.Start(this.metroTile_weiter, new System.Drawing.Point(1000, 160), MetroFramework.Animation.TransitionType.Linear, 30);
        }

        /// <summary>
        /// Moves the option-step controls back to the same positions the designer gives them,
        /// undoing hideregselect().
        /// </summary>
        private void designregselect()
        {
            MetroFramework.Animation.MoveAnimation moveClientLabel = new MetroFramework.Animation.MoveAnimation();
            MetroFramework.Animation.MoveAnimation moveClientRadio = new MetroFramework.Animation.MoveAnimation();
            MetroFramework.Animation.MoveAnimation moveMasterLabel = new MetroFramework.Animation.MoveAnimation();
            MetroFramework.Animation.MoveAnimation moveMasterRadio = new MetroFramework.Animation.MoveAnimation();
            MetroFramework.Animation.MoveAnimation moveWeiter = new MetroFramework.Animation.MoveAnimation();

            moveClientLabel.Start(this.metroLabel_clientKey, new System.Drawing.Point(177, 162), MetroFramework.Animation.TransitionType.Linear, 30);
            moveClientRadio.Start(this.metroRadioButton_clientkey, new System.Drawing.Point(160, 140), MetroFramework.Animation.TransitionType.Linear, 30);
            moveMasterLabel.Start(this.metroLabel_masterKey, new System.Drawing.Point(177, 212), MetroFramework.Animation.TransitionType.Linear, 30);
            moveMasterRadio.Start(this.metroRadioButton_MasterKey, new System.Drawing.Point(160, 190), MetroFramework.Animation.TransitionType.Linear, 30);
            moveWeiter.Start(this.metroTile_weiter, new System.Drawing.Point(160, 250), MetroFramework.Animation.TransitionType.Linear, 30);
        }

        /// <summary>
        /// Lays out the client field set as label/text-box pairs 50 pixels apart, starting at y =
        /// 120 (label) and y = 140 (box): first name, last name, email, hardware ID, group name and
        /// passphrase. The tiles sit on the next row at y = 420.
        /// </summary>
        private void designRegclient()
        {
            this.metroLabel_registration.Text = langfile.ReadIniValueUtf8("REG", "metroLabel_registration_step2");

            this.metroLabel_Vorname.Location = new System.Drawing.Point(160, 120);
            this.metroLabel_Vorname.Show();
            this.metroTextBox_Vorname.Location = new System.Drawing.Point(160, 140);
            this.metroTextBox_Vorname.Show();
            // Each box is cleared as it is shown, so a second pass through the option step starts
            // with empty fields.
            this.metroTextBox_Vorname.Clear();

            this.metroLabel_Nachname.Location = new System.Drawing.Point(160, 170);
            this.metroLabel_Nachname.Show();
            this.metroTextBox_Nachname.Location = new System.Drawing.Point(160, 190);
            this.metroTextBox_Nachname.Show();
            this.metroTextBox_Nachname.Clear();

            this.metroLabel_Email.Location = new System.Drawing.Point(160, 220);
            this.metroLabel_Email.Show();
            this.metroTextBox_Email.Location = new System.Drawing.Point(160, 240);
            this.metroTextBox_Email.Show();
            this.metroTextBox_Email.Clear();

            this.metroLabel_hardwareID.Location = new System.Drawing.Point(160, 270);
            this.metroLabel_hardwareID.Show();
            this.metroTextBox_HarwareID.Location = new System.Drawing.Point(160, 290);
            this.metroTextBox_HarwareID.Show();
            this.metroTextBox_HarwareID.Clear();

            this.metroLabel_Schluesselgruppenname.Location = new System.Drawing.Point(160, 320);
            this.metroLabel_Schluesselgruppenname.Show();
            this.metroTextBox_Gruppenname.Location = new System.Drawing.Point(160, 340);
            this.metroTextBox_Gruppenname.Show();
            this.metroTextBox_Gruppenname.Clear();
            
            this.metroLabel_Passphrase.Location = new System.Drawing.Point(160, 370);
            this.metroLabel_Passphrase.Show();
            this.metroTextBox_Passphrase.Location = new System.Drawing.Point(160, 390);
            this.metroTextBox_Passphrase.Show();
            this.metroTextBox_Passphrase.Clear();

            this.metroTile_absenden.Location = new System.Drawing.Point(160, 420);
            this.metroTile_absenden.Show();
            this.metroTile_zuruck_zur_Auswahl.Location = new System.Drawing.Point(315, 420);
            this.metroTile_zuruck_zur_Auswahl.Show();
            this.metroLabel_reg_online.Location = new System.Drawing.Point(465, 420);
            this.metroLabel_reg_online.Show();
            // The four info icons and their labels use the same positions in both field sets; only
            // the label texts differ, coming from CLIENTREG here and MASTERREG in
            // designRegmaster().
            this.pictureBox_i1.Location = new System.Drawing.Point(470, 135);
            this.pictureBox_i2.Location = new System.Drawing.Point(470, 285);
            this.pictureBox_i3.Location = new System.Drawing.Point(470, 335);
            this.pictureBox_i4.Location = new System.Drawing.Point(470, 385);
            this.pictureBox_i1.Show();
            this.pictureBox_i2.Show();
            this.pictureBox_i3.Show();
            this.pictureBox_i4.Show();


            this.label_i1.Location = new System.Drawing.Point(500, 140);
            this.label_i2.Location = new System.Drawing.Point(500, 290);
            this.label_i3.Location = new System.Drawing.Point(500, 340);
            this.label_i4.Location = new System.Drawing.Point(500, 390);
            this.label_i1.Text = langfile.ReadIniValueUtf8("CLIENTREG", "label_i1");
            this.label_i2.Text = langfile.ReadIniValueUtf8("CLIENTREG", "label_i2");
            this.label_i3.Text = langfile.ReadIniValueUtf8("CLIENTREG", "label_i3");
            this.label_i4.Text = langfile.ReadIniValueUtf8("CLIENTREG", "label_i4");
            this.label_i1.Show();
            this.label_i2.Show();
            this.label_i3.Show();
            this.label_i4.Show();
        }

        /// <summary>
        /// Lays out the master field set with the same 50-pixel rhythm as the client set. It shows
        /// customer number instead of hardware ID, plus the shared passphrase and its repeat box,
        /// so the tiles move down one row to y = 470.
        /// </summary>
        private void designRegmaster()
        {
            this.metroLabel_registration.Text = langfile.ReadIniValueUtf8("REG", "metroLabel_registration_step2");


            this.metroLabel_Vorname.Location = new System.Drawing.Point(160, 120);
            this.metroLabel_Vorname.Show();
            this.metroTextBox_Vorname.Location = new System.Drawing.Point(160, 140);
            this.metroTextBox_Vorname.Show();
            this.metroTextBox_Vorname.Clear();

            this.metroLabel_Nachname.Location = new System.Drawing.Point(160, 170);
            this.metroLabel_Nachname.Show();
            this.metroTextBox_Nachname.Location = new System.Drawing.Point(160, 190);
            this.metroTextBox_Nachname.Show();
            this.metroTextBox_Nachname.Clear();

            this.metroLabel_Email.Location = new System.Drawing.Point(160, 220);
            this.metroLabel_Email.Show();
            this.metroTextBox_Email.Location = new System.Drawing.Point(160, 240);
            this.metroTextBox_Email.Show();
            this.metroTextBox_Email.Clear();

            // The master layout shows the customer number box that hideControls() emptied; it is
            // cleared again here before input.
            this.metroLabel_Kundennummer.Location = new System.Drawing.Point(160, 270);
            this.metroLabel_Kundennummer.Show();
            this.metroTextBoxKundennummer.Location = new System.Drawing.Point(160, 290);
            this.metroTextBoxKundennummer.Show();
            this.metroTextBoxKundennummer.Clear();

            this.metroLabel_Schluesselgruppenname.Location = new System.Drawing.Point(160, 320);
            this.metroLabel_Schluesselgruppenname.Show();
            this.metroTextBox_Gruppenname.Location = new System.Drawing.Point(160, 340);
            this.metroTextBox_Gruppenname.Show();
            this.metroTextBox_Gruppenname.Clear();

            this.metroLabel_gemeinsam_Passphrase.Location = new System.Drawing.Point(160, 370);
            this.metroLabel_gemeinsam_Passphrase.Show();
            this.metroTextBox_GemeinsaPassphrase.Location = new System.Drawing.Point(160, 390);
            this.metroTextBox_GemeinsaPassphrase.Show();
            this.metroTextBox_GemeinsaPassphrase.Clear();

            // The repeat box exists only in the master flow; metroTile_absenden_Click compares it
            // with the shared passphrase.
            this.metroLabel_passwort_wiederholen.Location = new System.Drawing.Point(160, 420);
            this.metroLabel_passwort_wiederholen.Show();
            this.metroTextBox_Passwort_wiederholen.Location = new System.Drawing.Point(160, 440);
            this.metroTextBox_Passwort_wiederholen.Show();
            this.metroTextBox_Passwort_wiederholen.Clear();

            this.metroTile_absenden.Location = new System.Drawing.Point(160, 470);
            this.metroTile_absenden.Show();

            this.metroTile_zuruck_zur_Auswahl.Location = new System.Drawing.Point(315, 470);
            this.metroTile_zuruck_zur_Auswahl.Show();
            this.metroLabel_reg_online.Location = new System.Drawing.Point(465, 470);
            this.metroLabel_reg_online.Show();
            this.pictureBox_i1.Location = new System.Drawing.Point(470, 135);
            this.pictureBox_i2.Location = new System.Drawing.Point(470, 285);
            this.pictureBox_i3.Location = new System.Drawing.Point(470, 335);
            this.pictureBox_i4.Location = new System.Drawing.Point(470, 385);
            this.pictureBox_i1.Show();
            this.pictureBox_i2.Show();
            this.pictureBox_i3.Show();
            this.pictureBox_i4.Show();


            this.label_i1.Location = new System.Drawing.Point(500, 140);
            this.label_i2.Location = new System.Drawing.Point(500, 290);
            this.label_i3.Location = new System.Drawing.Point(500, 340);
            this.label_i4.Location = new System.Drawing.Point(500, 390);
            this.label_i1.Text = langfile.ReadIniValueUtf8("MASTERREG", "label_i1");
            this.label_i2.Text = langfile.ReadIniValueUtf8("MASTERREG", "label_i2");
            this.label_i3.Text = langfile.ReadIniValueUtf8("MASTERREG", "label_i3");
            this.label_i4.Text = langfile.ReadIniValueUtf8("MASTERREG", "label_i4");
            this.label_i1.Show();
            this.label_i2.Show();
            this.label_i3.Show();
            this.label_i4.Show();
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Advances from the option step to the field step for whichever radio button is checked;
        /// with neither checked it only shows the no-option message.
        /// </summary>
        private void metroTile_weiter_Click(object sender, EventArgs e)
        {
            // Paints a white frame around the control that had focus, drawing over any coloured
            // frame that changeControlColor left there.
            this.changeControlColor(this.ActiveControl, System.Drawing.Color.FromArgb(255,255,255));
            //Hack for tabstops
            this.metroRadioButton_clientkey.TabStop = false;
            // The radio buttons are now off-screen, so they are taken out of the tab order to keep
            // Tab inside the visible fields.
            this.metroRadioButton_MasterKey.TabStop = false;

            // The radio buttons are mutually exclusive, so at most one of these two branches runs.
            if (this.metroRadioButton_clientkey.Checked)
            {
                hideregselect();
                
                designRegclient();
            }
            if (this.metroRadioButton_MasterKey.Checked)
            {
                hideregselect();
                
                designRegmaster();
            }

            if (!this.metroRadioButton_clientkey.Checked && !this.metroRadioButton_MasterKey.Checked)
            {
                MetroMessageBox.Show(this, USBDEVINFO.variablen.nooption, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
            }

            // Puts the cursor into the first-name box, which is the first field of both layouts.
            this.metroTextBox_Vorname.Focus();
            this.metroTextBox_Vorname.Select();
        }

        /// <summary>
        /// Goes back from the field step to the option step: hides all step-two controls, animates
        /// the option controls back and restores their tab stops.
        /// </summary>
        private void metroTile_zuruck_zur_Auswahl_Click(object sender, EventArgs e)
        {
            this.changeControlColor(this.ActiveControl, System.Drawing.Color.FromArgb(255,255,255));
           
            hideControls();
            
            designregselect();
            //Hack for tabstops
            this.metroRadioButton_clientkey.TabStop = true;
            this.metroRadioButton_MasterKey.TabStop = true;
        }

        /// <summary>
        /// Validates the visible fields, asks the server to confirm the registration, and on a
        /// matching reply writes the encrypted license data and restarts the application. Any
        /// failed check shows its message from USBDEVINFO.variablen and returns before anything is
        /// written.
        /// </summary>
        private void metroTile_absenden_Click(object sender, EventArgs e)
        {
            CipherUtility ci = new CipherUtility();
            HashHelper s = new HashHelper();
            WebPoster wsi = new WebPoster();
            GetAlgorithm algoHelper = new GetAlgorithm();
            // LicIni and settingsIni both point at inipath, so the license entries and the
            // checksum entry go to the same file. combinedIni points at the customer file
            // (kndpath).
            IniFile LicIni = new IniFile(USBDEVINFO.variablen.inipath);
            IniFile settingsIni = new IniFile(USBDEVINFO.variablen.inipath);
            IniFile combinedIni = new IniFile(USBDEVINFO.variablen.kndpath);
            // The comma-separated regnum values are used by position: elements 0 to 3 are passed
            // as the first argument of algoenc for the different entries, so regnum needs at least
            // four parts.
            string[] monks = USBDEVINFO.variablen.regnum.Split(new char[] { ',' });

            string client = "";
            string key = "";
            string client60 = "";
            string Hash = "";
            string Hash2 = "";
            string[] verify;

            // Shared checks run first in this order: first name, last name and group name must not
            // be blank or whitespace only.
            if (string.IsNullOrWhiteSpace(this.metroTextBox_Vorname.Text))
            {
                MetroMessageBox.Show(this, USBDEVINFO.variablen.fnameIncorrect, "!", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                return;
            }

            if (string.IsNullOrWhiteSpace(this.metroTextBox_Nachname.Text))
            {
                MetroMessageBox.Show(this, USBDEVINFO.variablen.lnameIncorrect, "!", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                return;
            }

            if (string.IsNullOrWhiteSpace(this.metroTextBox_Gruppenname.Text))
            {
                MetroMessageBox.Show(this, USBDEVINFO.variablen.groupnameIncorrect, "!", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                return;
            }

            // The email check only requires at least one '@': "a@b" splits into two parts and
            // passes, and "name" gives one part and fails. Text before or after the '@' is not
            // checked.
            string[] email = this.metroTextBox_Email.Text.Split(new char[] { '@' });
            if (email.Count() < 2)
            {
                MetroMessageBox.Show(this, USBDEVINFO.variablen.emailIncorrect, "!", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                return;
            }
                        
            // Master: client code "1", the key is this machine's local key and the stored
            // passphrase is the shared one.
            if (this.metroRadioButton_MasterKey.Checked == true)
            {
                client = "1";
                
                key = USBDEVINFO.variablen.localkey;
                client60 = this.metroTextBox_GemeinsaPassphrase.Text;
                int len1 = this.metroTextBox_GemeinsaPassphrase.Text.Length;
                int len2 = this.metroTextBox_Passwort_wiederholen.Text.Length;

                // The master flow then requires a customer number, a shared passphrase of at least
                // 6 characters and an exact repeat. With MaxLength 16 the accepted length is 6 to
                // 16.
                if (string.IsNullOrWhiteSpace(this.metroTextBoxKundennummer.Text))
                {
                    MetroMessageBox.Show(this, USBDEVINFO.variablen.okkdnrIncorrect, "!", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                    return;
                }

                if (len1 < 6)
                {
                    MetroMessageBox.Show(this, USBDEVINFO.variablen.toShort, "!", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                    return;
                }

                if (this.metroTextBox_GemeinsaPassphrase.Text != this.metroTextBox_Passwort_wiederholen.Text)
                {
                    MetroMessageBox.Show(this, USBDEVINFO.variablen.noMatch, "!", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                    return;
                }
            }

            // Client: code "2", the key is the hardware ID typed by the user and the stored
            // passphrase is the group passphrase, which also needs at least 6 characters.
            if (this.metroRadioButton_clientkey.Checked == true)
            {
                client = "2";
                key = this.metroTextBox_HarwareID.Text;
                client60 = this.metroTextBox_Passphrase.Text;

                if (string.IsNullOrWhiteSpace(this.metroTextBox_HarwareID.Text))
                {
                    MetroMessageBox.Show(this, USBDEVINFO.variablen.hidIncorrect, "!", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                    return;
                }

                if (this.metroTextBox_Passphrase.Text.Count() < 6)
                {
                    MetroMessageBox.Show(this, USBDEVINFO.variablen.toShort, "!", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                    return;
                }
            }

            // Builds the verification input from the fixed prefix, client code, local key, key
            // serial and the customer number up to its first '-'. For example "12345-01"
            // contributes "12345", and an empty box contributes nothing.
            string verifyme = "SALT_PLACEHOLDER" + client + USBDEVINFO.variablen.localkey + USBDEVINFO.variablen.keyserial + this.metroTextBoxKundennummer.Text.Trim().Split(new char[] { '-' })[0];
            // Hash is sent to the server upper-cased. Hash2 is a second hash of it, used only to
            // check the reply.
            Hash = s.ComputeHash(verifyme).ToUpper();
            Hash2 = s.ComputeHash(Hash);
            // Keeps 5 characters starting 20 from the end. For a 32-character string that is
            // indexes 12 to 16, and for 64 characters it is indexes 44 to 48. The hash string must
            // be at least 20 characters long.
            Hash2 = Hash2.Substring(Hash2.Length - 20, 5);
            try
            {
                // Posts the hash, the key and the trimmed customer number to ctest.php and splits
                // the reply on commas into positional fields.
                verify = wsi.PostData(USBDEVINFO.variablen.httpurl + "/ctest.php", "verify=" + Hash + "&master=" + key + "&kdnr=" + this.metroTextBoxKundennummer.Text.Trim()).Split(new char[] { ',' });
            }
            catch
            {
                // If the post throws, the method returns without any message and without writing
                // anything.
                return;
            }

            // Success needs at least six reply fields, "OK" in the first, and the fifth field
            // equal to the 5-character Hash2 after trimming and ignoring case. A reply with the
            // right status but a different check value takes the error path.
            if (verify.Length > 5 && verify[0] == "OK" && Hash2.ToUpper().Trim() == verify[4].ToUpper().Trim())
            {
                // The sixth reply field must contain at least two '*'-separated parts, because
                // both are written to the SP entry.
                string[] split2 = verify[5].Split(new char[] { '*' });
                if (split2.Length < 2)
                {
                    MetroMessageBox.Show(this, USBDEVINFO.variablen.regerror, "!", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                    return;
                }
                string storestring;
                string storestring2;
                string storestring3;

                // The license status record is client code, local key, reply field 1 and hashes of
                // the key serial and volume number, joined with commas.
                storestring = client + "," + USBDEVINFO.variablen.localkey + "," + verify[1] + "," + s.ComputeHash(USBDEVINFO.variablen.keyserial) + "," + s.ComputeHash(USBDEVINFO.variablen.volumenr);
                
                // All license entries are passed through algoenc with the shared password, except
                // VInfo, which uses the local key as that argument.
                LicIni.WriteIniValue("license", "status", algoHelper.algoenc(monks[0], storestring, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", ""));

                storestring2 = algoHelper.algoenc(monks[0], USBDEVINFO.variablen.Workversion + "," + verify[3], USBDEVINFO.variablen.localkey, "SALT_PLACEHOLDER", "", "");
                LicIni.WriteIniValue("license", "VInfo", storestring2);

                // Stores the first two '*' parts from reply field 5 and, under a different regnum
                // element, the key chosen by the master or client branch.
                LicIni.WriteIniValue("license", "SP", algoHelper.algoenc(monks[0], split2[0] + "," + split2[1], USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", ""));
                LicIni.WriteIniValue("license", "master", algoHelper.algoenc(monks[1], key, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", ""));

                //checksum generation for kdn file
                File.Delete(USBDEVINFO.variablen.kndpath);

                // The customer file has just been deleted, so after the next writes it holds only
                // the clients and firm entries. Each entry is followed by a companion hash of the
                // fixed prefix plus the encrypted value (r0, f0).
                storestring3 = algoHelper.algoenc(monks[2], this.metroTextBox_Nachname.Text + "," + this.metroTextBox_Vorname.Text + "," + USBDEVINFO.variablen.Version + "," + USBDEVINFO.variablen.localkey + "," + verify[1] + "," + this.metroTextBox_Email.Text, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                combinedIni.WriteIniValue("clients", "0", storestring3);
                combinedIni.WriteIniValue("clients", "r0", s.ComputeHash("SALT_PLACEHOLDER" + storestring3));
                                                
                // The firm record carries the group name, reply field 1 and the passphrase chosen
                // earlier (shared for master, group passphrase for client).
                storestring3 = algoHelper.algoenc(monks[3], this.metroTextBox_Gruppenname.Text + "," + verify[1] + "," + client60, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                combinedIni.WriteIniValue("firm", "0", storestring3);
                combinedIni.WriteIniValue("firm", "f0", s.ComputeHash("SALT_PLACEHOLDER" + storestring3));
                                
                // Must come after the last write to the customer file: it hashes the file's
                // current bytes. Any later change to that file would no longer match the stored
                // chksum.
                using (MD5 md5 = MD5.Create())
                using (FileStream stream = File.OpenRead(USBDEVINFO.variablen.kndpath))
                {
                    // MD5 gives 16 bytes, which BitConverter turns into "AB-CD-…"; with the dashes
                    // removed this is 32 upper-case hex characters. The local key is appended
                    // before the final hash is stored under system/chksum.
                    settingsIni.WriteIniValue("system", "chksum", s.ComputeHash(BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToUpper() + USBDEVINFO.variablen.localkey));
                }

                // The success text wraps reply field 2 between the two success strings.
                // Application.Restart then ends this run, so nothing after it in this form
                // executes.
                MetroMessageBox.Show(this, USBDEVINFO.variablen.regsuccess + verify[2] + USBDEVINFO.variablen.regsuccess2, "!", MessageBoxButtons.OK, MessageBoxIcon.Information, USBDEVINFO.variablen.buttons);
                Application.Restart();
            }
            else
            {
                // Both branches currently show the same registration error text, whether the
                // server said "NOTOK" or the check value did not match.
                if (verify[0] == "NOTOK")
                {
                    MetroMessageBox.Show(this, USBDEVINFO.variablen.regerror , "!", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                }
                else
                {
                    MetroMessageBox.Show(this, USBDEVINFO.variablen.regerror, "!", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                }                
            }
        }

        #endregion

        #region others

        /// <summary>
        /// Passes every key straight to the base dialog-key handling, so Tab, Enter and arrow keys
        /// behave as MetroForm defines.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Draws a frame around a control directly on the form's window. Nothing is stored and this
        /// is not done in a Paint handler, so the next repaint of that area removes it.
        /// </summary>
        private void changeControlColor(System.Windows.Forms.Control control, System.Drawing.Color color)
        {
            System.Drawing.Graphics x = System.Drawing.Graphics.FromHwnd(this.Handle);

            int borderWidth = 0; //your textbox padding + your border with
            int radius = 1;
            // The loop runs twice (radius 1 and 2), with line width 3 and then 2. Each pass draws
            // an opaque white frame and then one in the given colour at alpha 50 over it.
            int linewidth = 3;
            while (radius < 3)
            {
                borderWidth = linewidth; //your textbox padding + your border width
                System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.FromArgb(255, System.Drawing.Color.White), linewidth + 2);
                System.Drawing.Rectangle border = control.Bounds;
                // Grows the control bounds by the line width on the left and top and by width + 2
                // on the right and bottom. For bounds (160,140,300,20) and width 3 this gives
                // (157,137,305,25) drawn with a 5-pixel pen.
                border = new System.Drawing.Rectangle(border.X -= borderWidth, border.Y -= borderWidth, border.Width += borderWidth + 2, border.Height += borderWidth + 2);
                
                x.DrawRectangle(p, border);
                p.Dispose();

                borderWidth = linewidth; //your textbox padding + your border width
                System.Drawing.Pen p2 = new System.Drawing.Pen(System.Drawing.Color.FromArgb(50, color), linewidth + 2);
                System.Drawing.Rectangle border2 = control.Bounds;
                border2 = new System.Drawing.Rectangle(border2.X -= borderWidth, border2.Y -= borderWidth, border2.Width += borderWidth + 2, border2.Height += borderWidth + 2);

                x.DrawRectangle(p2, border2);
                p2.Dispose();
                radius++;
                linewidth--;
            }
            // The Graphics object comes from the window handle and is released here. Each pen is
            // disposed right after use inside the loop.
            x.Dispose();
        }



        #endregion


        /// <summary>
        /// Key filter for most text boxes. Enter (char 13) submits the form, and only letters,
        /// digits, backspace (8), space (32) and hyphen (45) are let through.
        /// </summary>
        private void metroTextBox_Vorname_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(13))
            {
                metroTile_absenden_Click(sender, e);
            }
            // Enter is not in the allowed set, so after the submit call it is still marked handled
            // and never reaches the text box.
            e.Handled = !char.IsLetterOrDigit(e.KeyChar) && e.KeyChar != Convert.ToChar(8) && e.KeyChar != Convert.ToChar(32) && e.KeyChar !=  Convert.ToChar(45);
        }

        /// <summary>
        /// Used by the two option radio buttons despite its name. Enter acts like the Weiter tile,
        /// and the filter is the same as above minus the hyphen.
        /// </summary>
        private void metroTextBox_Nachname_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(13))
            {
                metroTile_weiter_Click(sender, e);
            }
            e.Handled = !char.IsLetterOrDigit(e.KeyChar) && e.KeyChar != Convert.ToChar(8) && e.KeyChar != Convert.ToChar(32);
        }

        /// <summary>
        /// The email box gets no character filter, so '@' and '.' can be typed. Enter submits just
        /// like in the other fields.
        /// </summary>
        private void metroTextBox_Email_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == Convert.ToChar(13))
            {
                metroTile_absenden_Click(sender, e);
            }
        }

        /// <summary>
        /// Picking Client empties the hardware ID box so the user types the master's ID.
        /// designRegclient also clears it when the fields are shown.
        /// </summary>
        private void metroRadioButton_clientkey_CheckedChanged(object sender, EventArgs e)
        {
            this.metroTextBox_HarwareID.Text = "";
        }

        /// <summary>
        /// Picking Master fills the hardware ID box with this machine's local key. The master
        /// submit path takes the key from the same shared value directly.
        /// </summary>
        private void metroRadioButton_MasterKey_CheckedChanged(object sender, EventArgs e)
        {

            this.metroTextBox_HarwareID.Text = USBDEVINFO.variablen.localkey;
        }

        /// <summary>
        /// The keyboard icon launches osk.exe, the Windows on-screen keyboard, as a separate
        /// process each time it is clicked.
        /// </summary>
        private void pictureBox2_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process showkeyboard = new System.Diagnostics.Process();
            showkeyboard.StartInfo = new System.Diagnostics.ProcessStartInfo("osk.exe");
            showkeyboard.Start();
        }

        private void metroTile_hilfe_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process help = new System.Diagnostics.Process();
            // Builds the manual path from the key path, a fixed "manual" folder and the
            // handbuchload name plus ".chm", and opens it maximized through the shell's file
            // association.
            help.StartInfo.FileName = USBDEVINFO.variablen.keypath + "\\manual\\" + USBDEVINFO.variablen.handbuchload + ".chm";
            help.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;
            help.Start();
        }
    }

}
