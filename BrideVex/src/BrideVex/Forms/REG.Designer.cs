namespace BrideVex.Forms
{
    partial class REG
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(REG));
            this.metroTile_hilfe = new MetroFramework.Controls.MetroTile();
            this.metroRadioButton_clientkey = new MetroFramework.Controls.MetroRadioButton();
            this.metroRadioButton_MasterKey = new MetroFramework.Controls.MetroRadioButton();
            this.metroTile_weiter = new MetroFramework.Controls.MetroTile();
            this.metroLabel_Register = new MetroFramework.Controls.MetroLabel();
            this.metroLabel_registration = new MetroFramework.Controls.MetroLabel();
            this.metroLabel_clientKey = new MetroFramework.Controls.MetroLabel();
            this.metroLabel_masterKey = new MetroFramework.Controls.MetroLabel();
            this.metroTextBox_Vorname = new MetroFramework.Controls.MetroTextBox();
            this.metroTextBox_Nachname = new MetroFramework.Controls.MetroTextBox();
            this.metroTextBox_Email = new MetroFramework.Controls.MetroTextBox();
            this.metroTextBox_HarwareID = new MetroFramework.Controls.MetroTextBox();
            this.metroTextBox_Passphrase = new MetroFramework.Controls.MetroTextBox();
            this.metroTextBox_Passwort_wiederholen = new MetroFramework.Controls.MetroTextBox();
            this.metroTextBox_GemeinsaPassphrase = new MetroFramework.Controls.MetroTextBox();
            this.metroTextBoxKundennummer = new MetroFramework.Controls.MetroTextBox();
            this.metroLabel_Vorname = new MetroFramework.Controls.MetroLabel();
            this.metroLabel_passwort_wiederholen = new MetroFramework.Controls.MetroLabel();
            this.metroLabel_gemeinsam_Passphrase = new MetroFramework.Controls.MetroLabel();
            this.metroLabel_Kundennummer = new MetroFramework.Controls.MetroLabel();
            this.metroLabel_Passphrase = new MetroFramework.Controls.MetroLabel();
            this.metroLabel_hardwareID = new MetroFramework.Controls.MetroLabel();
            this.metroLabel_Email = new MetroFramework.Controls.MetroLabel();
            this.metroLabel_Nachname = new MetroFramework.Controls.MetroLabel();
            this.metroTile_absenden = new MetroFramework.Controls.MetroTile();
            this.pictureBox_i3 = new System.Windows.Forms.PictureBox();
            this.pictureBox_i2 = new System.Windows.Forms.PictureBox();
            this.pictureBox_i1 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox_symbol = new System.Windows.Forms.PictureBox();
            this.pictureBox_hintergrunf = new System.Windows.Forms.PictureBox();
            this.label_i1 = new System.Windows.Forms.Label();
            this.label_i2 = new System.Windows.Forms.Label();
            this.label_i3 = new System.Windows.Forms.Label();
            this.metroTile_zuruck_zur_Auswahl = new MetroFramework.Controls.MetroTile();
            this.metroLabel_Schluesselgruppenname = new MetroFramework.Controls.MetroLabel();
            this.metroTextBox_Gruppenname = new MetroFramework.Controls.MetroTextBox();
            this.pictureBox_i4 = new System.Windows.Forms.PictureBox();
            this.label_i4 = new System.Windows.Forms.Label();
            this.metroLabel_reg_online = new MetroFramework.Controls.MetroLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_i3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_i2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_i1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_symbol)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_hintergrunf)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_i4)).BeginInit();
            this.SuspendLayout();
            // 
            // metroTile_hilfe
            // 
            this.metroTile_hilfe.ActiveControl = null;
            this.metroTile_hilfe.Location = new System.Drawing.Point(20, 20);
            this.metroTile_hilfe.Name = "metroTile_hilfe";
            this.metroTile_hilfe.Size = new System.Drawing.Size(50, 30);
            this.metroTile_hilfe.TabIndex = 4;
            this.metroTile_hilfe.TabStop = false;
            this.metroTile_hilfe.Text = "Hilfe";
            this.metroTile_hilfe.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.metroTile_hilfe.TileImage = global::BrideVex.Properties.Resources.dashboard_weisses_haus1;
            this.metroTile_hilfe.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Regular;
            this.metroTile_hilfe.UseSelectable = true;
            this.metroTile_hilfe.Click += new System.EventHandler(this.metroTile_hilfe_Click);
            // 
            // metroRadioButton_clientkey
            // 
            this.metroRadioButton_clientkey.AutoSize = true;
            this.metroRadioButton_clientkey.FontSize = MetroFramework.MetroCheckBoxSize.Medium;
            this.metroRadioButton_clientkey.FontWeight = MetroFramework.MetroCheckBoxWeight.Bold;
            this.metroRadioButton_clientkey.ForeColor = System.Drawing.Color.FromArgb(68, 167, 208);
            this.metroRadioButton_clientkey.Location = new System.Drawing.Point(160, 140);
            this.metroRadioButton_clientkey.Name = "metroRadioButton_clientkey";
            this.metroRadioButton_clientkey.Size = new System.Drawing.Size(63, 19);
            this.metroRadioButton_clientkey.TabIndex = 1;
            this.metroRadioButton_clientkey.TabStop = true;
            this.metroRadioButton_clientkey.Text = "Client";
            this.metroRadioButton_clientkey.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.metroRadioButton_clientkey.UseCustomForeColor = true;
            this.metroRadioButton_clientkey.UseSelectable = true;
            this.metroRadioButton_clientkey.CheckedChanged += new System.EventHandler(this.metroRadioButton_clientkey_CheckedChanged);
            this.metroRadioButton_clientkey.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.metroTextBox_Nachname_KeyPress);
            // 
            // metroRadioButton_MasterKey
            // 
            this.metroRadioButton_MasterKey.AutoSize = true;
            this.metroRadioButton_MasterKey.FontSize = MetroFramework.MetroCheckBoxSize.Medium;
            this.metroRadioButton_MasterKey.FontWeight = MetroFramework.MetroCheckBoxWeight.Bold;
            this.metroRadioButton_MasterKey.ForeColor = System.Drawing.Color.Firebrick;
            this.metroRadioButton_MasterKey.Location = new System.Drawing.Point(160, 190);
            this.metroRadioButton_MasterKey.Name = "metroRadioButton_MasterKey";
            this.metroRadioButton_MasterKey.Size = new System.Drawing.Size(71, 19);
            this.metroRadioButton_MasterKey.TabIndex = 2;
            this.metroRadioButton_MasterKey.TabStop = true;
            this.metroRadioButton_MasterKey.Text = "Master";
            this.metroRadioButton_MasterKey.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.metroRadioButton_MasterKey.UseCustomForeColor = true;
            this.metroRadioButton_MasterKey.UseSelectable = true;
            this.metroRadioButton_MasterKey.CheckedChanged += new System.EventHandler(this.metroRadioButton_MasterKey_CheckedChanged);
            this.metroRadioButton_MasterKey.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.metroTextBox_Nachname_KeyPress);
            // 
            // metroTile_weiter
            // 
            this.metroTile_weiter.ActiveControl = null;
            this.metroTile_weiter.BackColor = System.Drawing.Color.Firebrick;
            this.metroTile_weiter.Location = new System.Drawing.Point(160, 250);
            this.metroTile_weiter.Name = "metroTile_weiter";
            this.metroTile_weiter.Size = new System.Drawing.Size(60, 30);
            this.metroTile_weiter.TabIndex = 3;
            this.metroTile_weiter.TabStop = false;
            this.metroTile_weiter.Text = "Weiter";
            this.metroTile_weiter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.metroTile_weiter.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Regular;
            this.metroTile_weiter.UseCustomBackColor = true;
            this.metroTile_weiter.UseSelectable = true;
            this.metroTile_weiter.Click += new System.EventHandler(this.metroTile_weiter_Click);
            // 
            // metroLabel_Register
            // 
            this.metroLabel_Register.AutoSize = true;
            this.metroLabel_Register.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.metroLabel_Register.ForeColor = System.Drawing.Color.FromArgb(68, 167, 208);
            this.metroLabel_Register.Location = new System.Drawing.Point(220, 32);
            this.metroLabel_Register.Name = "metroLabel_Register";
            this.metroLabel_Register.Size = new System.Drawing.Size(99, 19);
            this.metroLabel_Register.TabIndex = 8;
            this.metroLabel_Register.Text = "Registrierung";
            this.metroLabel_Register.UseCustomForeColor = true;
            // 
            // metroLabel_registration
            // 
            this.metroLabel_registration.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel_registration.Location = new System.Drawing.Point(220, 53);
            this.metroLabel_registration.Name = "metroLabel_registration";
            this.metroLabel_registration.Size = new System.Drawing.Size(568, 44);
            this.metroLabel_registration.TabIndex = 9;
            this.metroLabel_registration.Text = "metroLabel1";
            // 
            // metroLabel_clientKey
            // 
            this.metroLabel_clientKey.AutoSize = true;
            this.metroLabel_clientKey.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel_clientKey.Location = new System.Drawing.Point(177, 162);
            this.metroLabel_clientKey.Name = "metroLabel_clientKey";
            this.metroLabel_clientKey.Size = new System.Drawing.Size(86, 19);
            this.metroLabel_clientKey.TabIndex = 10;
            this.metroLabel_clientKey.Text = "metroLabel1";
            // 
            // metroLabel_masterKey
            // 
            this.metroLabel_masterKey.AutoSize = true;
            this.metroLabel_masterKey.FontWeight = MetroFramework.MetroLabelWeight.Regular;
            this.metroLabel_masterKey.Location = new System.Drawing.Point(177, 212);
            this.metroLabel_masterKey.Name = "metroLabel_masterKey";
            this.metroLabel_masterKey.Size = new System.Drawing.Size(86, 19);
            this.metroLabel_masterKey.TabIndex = 11;
            this.metroLabel_masterKey.Text = "metroLabel2";
            // 
            // metroTextBox_Vorname
            // 
            this.metroTextBox_Vorname.Lines = new string[0];
            this.metroTextBox_Vorname.Location = new System.Drawing.Point(360, 114);
            this.metroTextBox_Vorname.MaxLength = 25;
            this.metroTextBox_Vorname.Name = "metroTextBox_Vorname";
            this.metroTextBox_Vorname.PasswordChar = '\0';
            this.metroTextBox_Vorname.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.metroTextBox_Vorname.SelectedText = "";
            this.metroTextBox_Vorname.Size = new System.Drawing.Size(300, 20);
            this.metroTextBox_Vorname.TabIndex = 5;
            this.metroTextBox_Vorname.UseCustomBackColor = true;
            this.metroTextBox_Vorname.UseSelectable = true;
            this.metroTextBox_Vorname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.metroTextBox_Vorname_KeyPress);
            // 
            // metroTextBox_Nachname
            // 
            this.metroTextBox_Nachname.Lines = new string[0];
            this.metroTextBox_Nachname.Location = new System.Drawing.Point(360, 140);
            this.metroTextBox_Nachname.MaxLength = 25;
            this.metroTextBox_Nachname.Name = "metroTextBox_Nachname";
            this.metroTextBox_Nachname.PasswordChar = '\0';
            this.metroTextBox_Nachname.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.metroTextBox_Nachname.SelectedText = "";
            this.metroTextBox_Nachname.Size = new System.Drawing.Size(300, 20);
            this.metroTextBox_Nachname.TabIndex = 6;
            this.metroTextBox_Nachname.UseCustomBackColor = true;
            this.metroTextBox_Nachname.UseSelectable = true;
            this.metroTextBox_Nachname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.metroTextBox_Vorname_KeyPress);
            // 
            // metroTextBox_Email
            // 
            this.metroTextBox_Email.Lines = new string[0];
            this.metroTextBox_Email.Location = new System.Drawing.Point(360, 166);
            this.metroTextBox_Email.MaxLength = 50;
            this.metroTextBox_Email.Name = "metroTextBox_Email";
            this.metroTextBox_Email.PasswordChar = '\0';
            this.metroTextBox_Email.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.metroTextBox_Email.SelectedText = "";
            this.metroTextBox_Email.Size = new System.Drawing.Size(300, 20);
            this.metroTextBox_Email.TabIndex = 7;
            this.metroTextBox_Email.UseCustomBackColor = true;
            this.metroTextBox_Email.UseSelectable = true;
            this.metroTextBox_Email.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.metroTextBox_Email_KeyPress);
            // 
            // metroTextBox_HarwareID
            // 
            this.metroTextBox_HarwareID.Lines = new string[0];
            this.metroTextBox_HarwareID.Location = new System.Drawing.Point(360, 192);
            this.metroTextBox_HarwareID.MaxLength = 20;
            this.metroTextBox_HarwareID.Name = "metroTextBox_HarwareID";
            this.metroTextBox_HarwareID.PasswordChar = '\0';
            this.metroTextBox_HarwareID.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.metroTextBox_HarwareID.SelectedText = "";
            this.metroTextBox_HarwareID.Size = new System.Drawing.Size(300, 20);
            this.metroTextBox_HarwareID.TabIndex = 8;
            this.metroTextBox_HarwareID.UseCustomBackColor = true;
            this.metroTextBox_HarwareID.UseSelectable = true;
            this.metroTextBox_HarwareID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.metroTextBox_Vorname_KeyPress);
            // 
            // metroTextBox_Passphrase
            // 
            this.metroTextBox_Passphrase.Lines = new string[0];
            this.metroTextBox_Passphrase.Location = new System.Drawing.Point(360, 244);
            this.metroTextBox_Passphrase.MaxLength = 16;
            this.metroTextBox_Passphrase.Name = "metroTextBox_Passphrase";
            this.metroTextBox_Passphrase.PasswordChar = '●';
            this.metroTextBox_Passphrase.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.metroTextBox_Passphrase.SelectedText = "";
            this.metroTextBox_Passphrase.Size = new System.Drawing.Size(300, 20);
            this.metroTextBox_Passphrase.TabIndex = 11;
            this.metroTextBox_Passphrase.UseCustomBackColor = true;
            this.metroTextBox_Passphrase.UseSelectable = true;
            this.metroTextBox_Passphrase.UseSystemPasswordChar = true;
            this.metroTextBox_Passphrase.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.metroTextBox_Vorname_KeyPress);
            // 
            // metroTextBox_Passwort_wiederholen
            // 
            this.metroTextBox_Passwort_wiederholen.Lines = new string[0];
            this.metroTextBox_Passwort_wiederholen.Location = new System.Drawing.Point(360, 322);
            this.metroTextBox_Passwort_wiederholen.MaxLength = 16;
            this.metroTextBox_Passwort_wiederholen.Name = "metroTextBox_Passwort_wiederholen";
            this.metroTextBox_Passwort_wiederholen.PasswordChar = '●';
            this.metroTextBox_Passwort_wiederholen.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.metroTextBox_Passwort_wiederholen.SelectedText = "";
            this.metroTextBox_Passwort_wiederholen.Size = new System.Drawing.Size(300, 20);
            this.metroTextBox_Passwort_wiederholen.TabIndex = 13;
            this.metroTextBox_Passwort_wiederholen.UseCustomBackColor = true;
            this.metroTextBox_Passwort_wiederholen.UseSelectable = true;
            this.metroTextBox_Passwort_wiederholen.UseSystemPasswordChar = true;
            this.metroTextBox_Passwort_wiederholen.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.metroTextBox_Vorname_KeyPress);
            // 
            // metroTextBox_GemeinsaPassphrase
            // 
            this.metroTextBox_GemeinsaPassphrase.Lines = new string[0];
            this.metroTextBox_GemeinsaPassphrase.Location = new System.Drawing.Point(360, 296);
            this.metroTextBox_GemeinsaPassphrase.MaxLength = 16;
            this.metroTextBox_GemeinsaPassphrase.Name = "metroTextBox_GemeinsaPassphrase";
            this.metroTextBox_GemeinsaPassphrase.PasswordChar = '●';
            this.metroTextBox_GemeinsaPassphrase.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.metroTextBox_GemeinsaPassphrase.SelectedText = "";
            this.metroTextBox_GemeinsaPassphrase.Size = new System.Drawing.Size(300, 20);
            this.metroTextBox_GemeinsaPassphrase.TabIndex = 12;
            this.metroTextBox_GemeinsaPassphrase.UseCustomBackColor = true;
            this.metroTextBox_GemeinsaPassphrase.UseSelectable = true;
            this.metroTextBox_GemeinsaPassphrase.UseSystemPasswordChar = true;
            this.metroTextBox_GemeinsaPassphrase.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.metroTextBox_Vorname_KeyPress);
            // 
            // metroTextBoxKundennummer
            // 
            this.metroTextBoxKundennummer.Lines = new string[0];
            this.metroTextBoxKundennummer.Location = new System.Drawing.Point(360, 270);
            this.metroTextBoxKundennummer.MaxLength = 10;
            this.metroTextBoxKundennummer.Name = "metroTextBoxKundennummer";
            this.metroTextBoxKundennummer.PasswordChar = '\0';
            this.metroTextBoxKundennummer.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.metroTextBoxKundennummer.SelectedText = "";
            this.metroTextBoxKundennummer.Size = new System.Drawing.Size(300, 20);
            this.metroTextBoxKundennummer.TabIndex = 9;
            this.metroTextBoxKundennummer.UseCustomBackColor = true;
            this.metroTextBoxKundennummer.UseSelectable = true;
            this.metroTextBoxKundennummer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.metroTextBox_Vorname_KeyPress);
            // 
            // metroLabel_Vorname
            // 
            this.metroLabel_Vorname.AutoSize = true;
            this.metroLabel_Vorname.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.metroLabel_Vorname.ForeColor = System.Drawing.Color.FromArgb(0, 135, 191);
            this.metroLabel_Vorname.Location = new System.Drawing.Point(680, 115);
            this.metroLabel_Vorname.Name = "metroLabel_Vorname";
            this.metroLabel_Vorname.Size = new System.Drawing.Size(70, 19);
            this.metroLabel_Vorname.TabIndex = 20;
            this.metroLabel_Vorname.Text = "Vorname";
            this.metroLabel_Vorname.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.metroLabel_Vorname.UseCustomForeColor = true;
            // 
            // metroLabel_passwort_wiederholen
            // 
            this.metroLabel_passwort_wiederholen.AutoSize = true;
            this.metroLabel_passwort_wiederholen.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.metroLabel_passwort_wiederholen.ForeColor = System.Drawing.Color.FromArgb(0, 135, 191);
            this.metroLabel_passwort_wiederholen.Location = new System.Drawing.Point(680, 322);
            this.metroLabel_passwort_wiederholen.Name = "metroLabel_passwort_wiederholen";
            this.metroLabel_passwort_wiederholen.Size = new System.Drawing.Size(156, 19);
            this.metroLabel_passwort_wiederholen.TabIndex = 21;
            this.metroLabel_passwort_wiederholen.Text = "Passwort wiederholen";
            this.metroLabel_passwort_wiederholen.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.metroLabel_passwort_wiederholen.UseCustomForeColor = true;
            // 
            // metroLabel_gemeinsam_Passphrase
            // 
            this.metroLabel_gemeinsam_Passphrase.AutoSize = true;
            this.metroLabel_gemeinsam_Passphrase.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.metroLabel_gemeinsam_Passphrase.ForeColor = System.Drawing.Color.FromArgb(0, 135, 191);
            this.metroLabel_gemeinsam_Passphrase.Location = new System.Drawing.Point(680, 296);
            this.metroLabel_gemeinsam_Passphrase.Name = "metroLabel_gemeinsam_Passphrase";
            this.metroLabel_gemeinsam_Passphrase.Size = new System.Drawing.Size(287, 19);
            this.metroLabel_gemeinsam_Passphrase.TabIndex = 22;
            this.metroLabel_gemeinsam_Passphrase.Text = "Gemeinsames Schlüsselgruppen-Passwort";
            this.metroLabel_gemeinsam_Passphrase.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.metroLabel_gemeinsam_Passphrase.UseCustomForeColor = true;
            // 
            // metroLabel_Kundennummer
            // 
            this.metroLabel_Kundennummer.AutoSize = true;
            this.metroLabel_Kundennummer.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.metroLabel_Kundennummer.ForeColor = System.Drawing.Color.FromArgb(0, 135, 191);
            this.metroLabel_Kundennummer.Location = new System.Drawing.Point(680, 270);
            this.metroLabel_Kundennummer.Name = "metroLabel_Kundennummer";
            this.metroLabel_Kundennummer.Size = new System.Drawing.Size(194, 19);
            this.metroLabel_Kundennummer.TabIndex = 23;
            this.metroLabel_Kundennummer.Text = "alneVia® Kundennummer";
            this.metroLabel_Kundennummer.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.metroLabel_Kundennummer.UseCustomForeColor = true;
            // 
            // metroLabel_Passphrase
            // 
            this.metroLabel_Passphrase.AutoSize = true;
            this.metroLabel_Passphrase.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.metroLabel_Passphrase.ForeColor = System.Drawing.Color.FromArgb(0, 135, 191);
            this.metroLabel_Passphrase.Location = new System.Drawing.Point(680, 244);
            this.metroLabel_Passphrase.Name = "metroLabel_Passphrase";
            this.metroLabel_Passphrase.Size = new System.Drawing.Size(191, 19);
            this.metroLabel_Passphrase.TabIndex = 24;
            this.metroLabel_Passphrase.Text = "Schlüsselgruppen-Passwort";
            this.metroLabel_Passphrase.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.metroLabel_Passphrase.UseCustomForeColor = true;
            // 
            // metroLabel_hardwareID
            // 
            this.metroLabel_hardwareID.AutoSize = true;
            this.metroLabel_hardwareID.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.metroLabel_hardwareID.ForeColor = System.Drawing.Color.FromArgb(0, 135, 191);
            this.metroLabel_hardwareID.Location = new System.Drawing.Point(680, 192);
            this.metroLabel_hardwareID.Name = "metroLabel_hardwareID";
            this.metroLabel_hardwareID.Size = new System.Drawing.Size(201, 19);
            this.metroLabel_hardwareID.TabIndex = 25;
            this.metroLabel_hardwareID.Text = "Hardware ID des Masterkeys";
            this.metroLabel_hardwareID.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.metroLabel_hardwareID.UseCustomForeColor = true;
            // 
            // metroLabel_Email
            // 
            this.metroLabel_Email.AutoSize = true;
            this.metroLabel_Email.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.metroLabel_Email.ForeColor = System.Drawing.Color.FromArgb(0, 135, 191);
            this.metroLabel_Email.Location = new System.Drawing.Point(680, 167);
            this.metroLabel_Email.Name = "metroLabel_Email";
            this.metroLabel_Email.Size = new System.Drawing.Size(108, 19);
            this.metroLabel_Email.TabIndex = 26;
            this.metroLabel_Email.Text = "E-Mail Adresse";
            this.metroLabel_Email.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.metroLabel_Email.UseCustomForeColor = true;
            // 
            // metroLabel_Nachname
            // 
            this.metroLabel_Nachname.AutoSize = true;
            this.metroLabel_Nachname.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.metroLabel_Nachname.ForeColor = System.Drawing.Color.FromArgb(0, 135, 191);
            this.metroLabel_Nachname.Location = new System.Drawing.Point(680, 141);
            this.metroLabel_Nachname.Name = "metroLabel_Nachname";
            this.metroLabel_Nachname.Size = new System.Drawing.Size(80, 19);
            this.metroLabel_Nachname.TabIndex = 27;
            this.metroLabel_Nachname.Text = "Nachname";
            this.metroLabel_Nachname.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.metroLabel_Nachname.UseCustomForeColor = true;
            // 
            // metroTile_absenden
            // 
            this.metroTile_absenden.ActiveControl = null;
            this.metroTile_absenden.BackColor = System.Drawing.Color.Firebrick;
            this.metroTile_absenden.Location = new System.Drawing.Point(360, 349);
            this.metroTile_absenden.Name = "metroTile_absenden";
            this.metroTile_absenden.Size = new System.Drawing.Size(145, 30);
            this.metroTile_absenden.TabIndex = 14;
            this.metroTile_absenden.TabStop = false;
            this.metroTile_absenden.Text = "absenden";
            this.metroTile_absenden.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.metroTile_absenden.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Regular;
            this.metroTile_absenden.UseCustomBackColor = true;
            this.metroTile_absenden.UseSelectable = true;
            this.metroTile_absenden.Click += new System.EventHandler(this.metroTile_absenden_Click);
            // 
            // pictureBox_i3
            // 
            this.pictureBox_i3.Image = global::BrideVex.Properties.Resources.i;
            this.pictureBox_i3.Location = new System.Drawing.Point(705, 378);
            this.pictureBox_i3.Name = "pictureBox_i3";
            this.pictureBox_i3.Size = new System.Drawing.Size(24, 26);
            this.pictureBox_i3.TabIndex = 31;
            this.pictureBox_i3.TabStop = false;
            // 
            // pictureBox_i2
            // 
            this.pictureBox_i2.Image = global::BrideVex.Properties.Resources.i;
            this.pictureBox_i2.Location = new System.Drawing.Point(636, 423);
            this.pictureBox_i2.Name = "pictureBox_i2";
            this.pictureBox_i2.Size = new System.Drawing.Size(24, 26);
            this.pictureBox_i2.TabIndex = 30;
            this.pictureBox_i2.TabStop = false;
            // 
            // pictureBox_i1
            // 
            this.pictureBox_i1.Image = global::BrideVex.Properties.Resources.i;
            this.pictureBox_i1.Location = new System.Drawing.Point(557, 403);
            this.pictureBox_i1.Name = "pictureBox_i1";
            this.pictureBox_i1.Size = new System.Drawing.Size(24, 26);
            this.pictureBox_i1.TabIndex = 29;
            this.pictureBox_i1.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(0, 135, 191);
            this.pictureBox1.Location = new System.Drawing.Point(160, 100);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(630, 4);
            this.pictureBox1.TabIndex = 7;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = global::BrideVex.Properties.Resources.keyboard;
            this.pictureBox2.Location = new System.Drawing.Point(0, 550);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(40, 30);
            this.pictureBox2.TabIndex = 3;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
            // 
            // pictureBox_symbol
            // 
            this.pictureBox_symbol.Image = global::BrideVex.Properties.Resources.symbol;
            this.pictureBox_symbol.Location = new System.Drawing.Point(160, 53);
            this.pictureBox_symbol.Name = "pictureBox_symbol";
            this.pictureBox_symbol.Size = new System.Drawing.Size(40, 40);
            this.pictureBox_symbol.TabIndex = 2;
            this.pictureBox_symbol.TabStop = false;
            // 
            // pictureBox_hintergrunf
            // 
            this.pictureBox_hintergrunf.Image = global::BrideVex.Properties.Resources.hintergrund;
            this.pictureBox_hintergrunf.Location = new System.Drawing.Point(0, 500);
            this.pictureBox_hintergrunf.Name = "pictureBox_hintergrunf";
            this.pictureBox_hintergrunf.Size = new System.Drawing.Size(920, 80);
            this.pictureBox_hintergrunf.TabIndex = 0;
            this.pictureBox_hintergrunf.TabStop = false;
            // 
            // label_i1
            // 
            this.label_i1.AutoSize = true;
            this.label_i1.Location = new System.Drawing.Point(119, 378);
            this.label_i1.Name = "label_i1";
            this.label_i1.Size = new System.Drawing.Size(35, 13);
            this.label_i1.TabIndex = 32;
            this.label_i1.Text = "label1";
            // 
            // label_i2
            // 
            this.label_i2.AutoSize = true;
            this.label_i2.Location = new System.Drawing.Point(119, 391);
            this.label_i2.Name = "label_i2";
            this.label_i2.Size = new System.Drawing.Size(35, 13);
            this.label_i2.TabIndex = 33;
            this.label_i2.Text = "label2";
            // 
            // label_i3
            // 
            this.label_i3.AutoSize = true;
            this.label_i3.Location = new System.Drawing.Point(119, 403);
            this.label_i3.Name = "label_i3";
            this.label_i3.Size = new System.Drawing.Size(35, 13);
            this.label_i3.TabIndex = 34;
            this.label_i3.Text = "label3";
            // 
            // metroTile_zuruck_zur_Auswahl
            // 
            this.metroTile_zuruck_zur_Auswahl.ActiveControl = null;
            this.metroTile_zuruck_zur_Auswahl.Location = new System.Drawing.Point(220, 423);
            this.metroTile_zuruck_zur_Auswahl.Name = "metroTile_zuruck_zur_Auswahl";
            this.metroTile_zuruck_zur_Auswahl.Size = new System.Drawing.Size(145, 30);
            this.metroTile_zuruck_zur_Auswahl.TabIndex = 15;
            this.metroTile_zuruck_zur_Auswahl.TabStop = false;
            this.metroTile_zuruck_zur_Auswahl.Text = "zurück zur Auswahl";
            this.metroTile_zuruck_zur_Auswahl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.metroTile_zuruck_zur_Auswahl.TileTextFontWeight = MetroFramework.MetroTileTextWeight.Regular;
            this.metroTile_zuruck_zur_Auswahl.UseSelectable = true;
            this.metroTile_zuruck_zur_Auswahl.Click += new System.EventHandler(this.metroTile_zuruck_zur_Auswahl_Click);
            // 
            // metroLabel_Schluesselgruppenname
            // 
            this.metroLabel_Schluesselgruppenname.AutoSize = true;
            this.metroLabel_Schluesselgruppenname.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.metroLabel_Schluesselgruppenname.ForeColor = System.Drawing.Color.FromArgb(0, 135, 191);
            this.metroLabel_Schluesselgruppenname.Location = new System.Drawing.Point(680, 218);
            this.metroLabel_Schluesselgruppenname.Name = "metroLabel_Schluesselgruppenname";
            this.metroLabel_Schluesselgruppenname.Size = new System.Drawing.Size(171, 19);
            this.metroLabel_Schluesselgruppenname.TabIndex = 37;
            this.metroLabel_Schluesselgruppenname.Text = "Schlüsselgruppen-Name";
            this.metroLabel_Schluesselgruppenname.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.metroLabel_Schluesselgruppenname.UseCustomForeColor = true;
            // 
            // metroTextBox_Gruppenname
            // 
            this.metroTextBox_Gruppenname.Lines = new string[0];
            this.metroTextBox_Gruppenname.Location = new System.Drawing.Point(360, 218);
            this.metroTextBox_Gruppenname.MaxLength = 30;
            this.metroTextBox_Gruppenname.Name = "metroTextBox_Gruppenname";
            this.metroTextBox_Gruppenname.PasswordChar = '\0';
            this.metroTextBox_Gruppenname.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.metroTextBox_Gruppenname.SelectedText = "";
            this.metroTextBox_Gruppenname.Size = new System.Drawing.Size(300, 20);
            this.metroTextBox_Gruppenname.TabIndex = 10;
            this.metroTextBox_Gruppenname.UseCustomBackColor = true;
            this.metroTextBox_Gruppenname.UseSelectable = true;
            this.metroTextBox_Gruppenname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.metroTextBox_Vorname_KeyPress);
            // 
            // pictureBox_i4
            // 
            this.pictureBox_i4.Image = global::BrideVex.Properties.Resources.i;
            this.pictureBox_i4.Location = new System.Drawing.Point(791, 378);
            this.pictureBox_i4.Name = "pictureBox_i4";
            this.pictureBox_i4.Size = new System.Drawing.Size(24, 26);
            this.pictureBox_i4.TabIndex = 38;
            this.pictureBox_i4.TabStop = false;
            // 
            // label_i4
            // 
            this.label_i4.AutoSize = true;
            this.label_i4.Location = new System.Drawing.Point(119, 416);
            this.label_i4.Name = "label_i4";
            this.label_i4.Size = new System.Drawing.Size(35, 13);
            this.label_i4.TabIndex = 39;
            this.label_i4.Text = "label4";
            // 
            // metroLabel_reg_online
            // 
            this.metroLabel_reg_online.FontSize = MetroFramework.MetroLabelSize.Small;
            this.metroLabel_reg_online.FontWeight = MetroFramework.MetroLabelWeight.Bold;
            this.metroLabel_reg_online.ForeColor = System.Drawing.Color.Red;
            this.metroLabel_reg_online.Location = new System.Drawing.Point(576, 464);
            this.metroLabel_reg_online.Name = "metroLabel_reg_online";
            this.metroLabel_reg_online.Size = new System.Drawing.Size(344, 33);
            this.metroLabel_reg_online.TabIndex = 40;
            this.metroLabel_reg_online.Text = "Für Diesen Vorgang muss eine Onlineverbindung bestehen !";
            this.metroLabel_reg_online.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.metroLabel_reg_online.UseCustomForeColor = true;
            // 
            // REG
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(920, 580);
            this.Controls.Add(this.metroLabel_reg_online);
            this.Controls.Add(this.label_i4);
            this.Controls.Add(this.pictureBox_i4);
            this.Controls.Add(this.metroLabel_Schluesselgruppenname);
            this.Controls.Add(this.metroTextBox_Gruppenname);
            this.Controls.Add(this.metroTile_zuruck_zur_Auswahl);
            this.Controls.Add(this.label_i3);
            this.Controls.Add(this.label_i2);
            this.Controls.Add(this.label_i1);
            this.Controls.Add(this.pictureBox_i3);
            this.Controls.Add(this.pictureBox_i2);
            this.Controls.Add(this.pictureBox_i1);
            this.Controls.Add(this.metroTile_absenden);
            this.Controls.Add(this.metroLabel_Nachname);
            this.Controls.Add(this.metroLabel_Email);
            this.Controls.Add(this.metroLabel_hardwareID);
            this.Controls.Add(this.metroLabel_Passphrase);
            this.Controls.Add(this.metroLabel_Kundennummer);
            this.Controls.Add(this.metroLabel_gemeinsam_Passphrase);
            this.Controls.Add(this.metroLabel_passwort_wiederholen);
            this.Controls.Add(this.metroLabel_Vorname);
            this.Controls.Add(this.metroTextBoxKundennummer);
            this.Controls.Add(this.metroTextBox_GemeinsaPassphrase);
            this.Controls.Add(this.metroTextBox_Passwort_wiederholen);
            this.Controls.Add(this.metroTextBox_Passphrase);
            this.Controls.Add(this.metroTextBox_HarwareID);
            this.Controls.Add(this.metroTextBox_Email);
            this.Controls.Add(this.metroTextBox_Nachname);
            this.Controls.Add(this.metroTextBox_Vorname);
            this.Controls.Add(this.metroLabel_masterKey);
            this.Controls.Add(this.metroLabel_clientKey);
            this.Controls.Add(this.metroLabel_registration);
            this.Controls.Add(this.metroLabel_Register);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.metroTile_weiter);
            this.Controls.Add(this.metroRadioButton_MasterKey);
            this.Controls.Add(this.metroRadioButton_clientkey);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox_symbol);
            this.Controls.Add(this.metroTile_hilfe);
            this.Controls.Add(this.pictureBox_hintergrunf);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(920, 580);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(920, 580);
            this.Name = "REG";
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.DropShadow;
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_i3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_i2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_i1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_symbol)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_hintergrunf)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_i4)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox_hintergrunf;
        private MetroFramework.Controls.MetroTile metroTile_hilfe;
        private System.Windows.Forms.PictureBox pictureBox_symbol;
        private System.Windows.Forms.PictureBox pictureBox2;
        private MetroFramework.Controls.MetroRadioButton metroRadioButton_clientkey;
        private MetroFramework.Controls.MetroRadioButton metroRadioButton_MasterKey;
        private MetroFramework.Controls.MetroTile metroTile_weiter;
        private System.Windows.Forms.PictureBox pictureBox1;
        private MetroFramework.Controls.MetroLabel metroLabel_Register;
        private MetroFramework.Controls.MetroLabel metroLabel_registration;
        private MetroFramework.Controls.MetroLabel metroLabel_clientKey;
        private MetroFramework.Controls.MetroLabel metroLabel_masterKey;
        private MetroFramework.Controls.MetroTextBox metroTextBox_Vorname;
        private MetroFramework.Controls.MetroTextBox metroTextBox_Nachname;
        private MetroFramework.Controls.MetroTextBox metroTextBox_Email;
        private MetroFramework.Controls.MetroTextBox metroTextBox_HarwareID;
        private MetroFramework.Controls.MetroTextBox metroTextBox_Passphrase;
        private MetroFramework.Controls.MetroTextBox metroTextBox_Passwort_wiederholen;
        private MetroFramework.Controls.MetroTextBox metroTextBox_GemeinsaPassphrase;
        private MetroFramework.Controls.MetroTextBox metroTextBoxKundennummer;
        private MetroFramework.Controls.MetroLabel metroLabel_Vorname;
        private MetroFramework.Controls.MetroLabel metroLabel_passwort_wiederholen;
        private MetroFramework.Controls.MetroLabel metroLabel_gemeinsam_Passphrase;
        private MetroFramework.Controls.MetroLabel metroLabel_Kundennummer;
        private MetroFramework.Controls.MetroLabel metroLabel_Passphrase;
        private MetroFramework.Controls.MetroLabel metroLabel_hardwareID;
        private MetroFramework.Controls.MetroLabel metroLabel_Email;
        private MetroFramework.Controls.MetroLabel metroLabel_Nachname;
        private MetroFramework.Controls.MetroTile metroTile_absenden;
        private System.Windows.Forms.PictureBox pictureBox_i1;
        private System.Windows.Forms.PictureBox pictureBox_i2;
        private System.Windows.Forms.PictureBox pictureBox_i3;
        private System.Windows.Forms.Label label_i1;
        private System.Windows.Forms.Label label_i2;
        private System.Windows.Forms.Label label_i3;
        private MetroFramework.Controls.MetroTile metroTile_zuruck_zur_Auswahl;
        private MetroFramework.Controls.MetroLabel metroLabel_Schluesselgruppenname;
        private MetroFramework.Controls.MetroTextBox metroTextBox_Gruppenname;
        private System.Windows.Forms.PictureBox pictureBox_i4;
        private System.Windows.Forms.Label label_i4;
        private MetroFramework.Controls.MetroLabel metroLabel_reg_online;
    }
}
