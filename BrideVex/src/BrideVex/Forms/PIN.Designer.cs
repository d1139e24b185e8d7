using System;
using System.Windows.Forms;
using App.Helpers;
using USBDEVINFO;

namespace BrideVex.Forms
{
    partial class PIN
    {
        private ManualIniFile translator;
        private int remainingAttempts = 3;

        public PIN()
        {
            InitializeComponent();
            translator = new ManualIniFile();
            language();
            CheckInstallation();
            VerifyUserAccess();
            if (variablen.appstart == "STICK")
            {
                VerifyUsbKey();
            }
            language();
            FocusPinBox();
        }

        private void language()
        {
            translator = new ManualIniFile();
            this.Text = "alneVia";
            this.promptLabel.Text = translator.ReadIniValueUtf8("PIN", "label_pin");
            this.loginTile.Text = translator.ReadIniValueUtf8("PIN", "metroTile_login");
            this.hidePinCheckBox.Text = translator.ReadIniValueUtf8("PIN", "checkBox_hidepin");
            this.serverLabel.Text = translator.ReadIniValueUtf8("PIN", "label_server");
            this.idLabel.Text = translator.ReadIniValueUtf8("PIN", "label_id");
            this.imqIdLabel.Text = translator.ReadIniValueUtf8("PIN", "label_imqid");
            this.saveTile.Text = translator.ReadIniValueUtf8("PIN", "metroTile_save");
            this.toolTip1.SetToolTip(this.helpPictureBox, translator.ReadIniValueUtf8("PIN", "metroTile_help"));
            variablen.secondsession = translator.ReadIniValueUtf8("PIN", "msgBox_secondsession");
            variablen.pinlicerror = translator.ReadIniValueUtf8("PIN", "msgBox_pinlicerror");
            variablen.keyfound = translator.ReadIniValueUtf8("PIN", "msgBox_keyfound");
            variablen.notreg = translator.ReadIniValueUtf8("PIN", "msgBox_notreg");
            variablen.notoken = translator.ReadIniValueUtf8("PIN", "msgBox_notoken");
            variablen.nokeyfound = translator.ReadIniValueUtf8("PIN", "msgBox_nokeyfound");
            variablen.morethanonekeyfound = translator.ReadIniValueUtf8("PIN", "msgBox_morethanonekeyfound");
            variablen.noexefound = translator.ReadIniValueUtf8("PIN", "msgBox_noexefound");
            variablen.noinstall1 = translator.ReadIniValueUtf8("PIN", "msgBox_noinstall1");
            variablen.noinstall2 = translator.ReadIniValueUtf8("PIN", "msgBox_noinstall2");
            variablen.setupnotfound = translator.ReadIniValueUtf8("PIN", "msgBox_setupnotfound");
            variablen.kdninimsg = translator.ReadIniValueUtf8("PIN", "msgBox_kdninimsg");
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.iconPictureBox = new System.Windows.Forms.PictureBox();
            this.keyboardPictureBox = new System.Windows.Forms.PictureBox();
            this.helpPictureBox = new System.Windows.Forms.PictureBox();
            this.promptLabel = new MetroFramework.Controls.MetroLabel();
            this.pinTextBox = new System.Windows.Forms.TextBox();
            this.hidePinCheckBox = new MetroFramework.Controls.MetroCheckBox();
            this.loginTile = new MetroFramework.Controls.MetroTile();
            this.countDownLabel = new MetroFramework.Controls.MetroLabel();
            this.changeIpPanel = new MetroFramework.Controls.MetroPanel();
            this.messageLabel = new System.Windows.Forms.Label();
            this.serverLabel = new MetroFramework.Controls.MetroLabel();
            this.serverTextBox = new MetroFramework.Controls.MetroTextBox();
            this.idLabel = new MetroFramework.Controls.MetroLabel();
            this.idTextBox = new MetroFramework.Controls.MetroTextBox();
            this.imqIdLabel = new MetroFramework.Controls.MetroLabel();
            this.fourthPinBox = new MetroFramework.Controls.MetroTextBox();
            this.saveTile = new MetroFramework.Controls.MetroTile();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.iconImages = new System.Windows.Forms.ImageList(this.components);
            this.lockTimer = new System.Windows.Forms.Timer(this.components);
            this.autoCloseTimer = new System.Windows.Forms.Timer(this.components);
            this.changeIpPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // iconPictureBox
            // 
            this.iconPictureBox.Image = global::BrideVex.Properties.Resources.symbol;
            this.iconPictureBox.Location = new System.Drawing.Point(23, 70);
            this.iconPictureBox.Name = "iconPictureBox";
            this.iconPictureBox.Size = new System.Drawing.Size(64, 64);
            // 
            // keyboardPictureBox
            // 
            this.keyboardPictureBox.Image = global::BrideVex.Properties.Resources.keyboard;
            this.keyboardPictureBox.Location = new System.Drawing.Point(331, 112);
            this.keyboardPictureBox.Name = "keyboardPictureBox";
            this.keyboardPictureBox.Size = new System.Drawing.Size(48, 32);
            this.keyboardPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.keyboardPictureBox.Click += new System.EventHandler(this.OnKeyboardButtonClick);
            // 
            // helpPictureBox
            // 
            this.helpPictureBox.Image = global::BrideVex.Properties.Resources.i;
            this.helpPictureBox.Location = new System.Drawing.Point(363, 70);
            this.helpPictureBox.Name = "helpPictureBox";
            this.helpPictureBox.Size = new System.Drawing.Size(16, 16);
            // 
            // promptLabel
            // 
            this.promptLabel.Location = new System.Drawing.Point(100, 80);
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.Size = new System.Drawing.Size(225, 23);
            // 
            // pinTextBox
            // 
            this.pinTextBox.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.pinTextBox.Location = new System.Drawing.Point(100, 112);
            this.pinTextBox.Name = "pinTextBox";
            this.pinTextBox.PasswordChar = '●';
            this.pinTextBox.Size = new System.Drawing.Size(225, 29);
            this.pinTextBox.TabIndex = 0;
            // 
            // hidePinCheckBox
            // 
            this.hidePinCheckBox.Location = new System.Drawing.Point(100, 150);
            this.hidePinCheckBox.Name = "hidePinCheckBox";
            this.hidePinCheckBox.Size = new System.Drawing.Size(225, 20);
            this.hidePinCheckBox.Visible = false;
            // 
            // loginTile
            // 
            this.loginTile.Location = new System.Drawing.Point(100, 180);
            this.loginTile.Name = "loginTile";
            this.loginTile.Size = new System.Drawing.Size(225, 40);
            this.loginTile.TabIndex = 1;
            this.loginTile.Click += new System.EventHandler(this.ProcessEnterAction);
            // 
            // countDownLabel
            // 
            this.countDownLabel.Location = new System.Drawing.Point(100, 224);
            this.countDownLabel.Name = "countDownLabel";
            this.countDownLabel.Size = new System.Drawing.Size(225, 36);
            // 
            // changeIpPanel
            // 
            this.changeIpPanel.Controls.Add(this.messageLabel);
            this.changeIpPanel.Controls.Add(this.serverLabel);
            this.changeIpPanel.Controls.Add(this.serverTextBox);
            this.changeIpPanel.Controls.Add(this.idLabel);
            this.changeIpPanel.Controls.Add(this.idTextBox);
            this.changeIpPanel.Controls.Add(this.imqIdLabel);
            this.changeIpPanel.Controls.Add(this.fourthPinBox);
            this.changeIpPanel.Controls.Add(this.saveTile);
            this.changeIpPanel.Location = new System.Drawing.Point(23, 260);
            this.changeIpPanel.Name = "changeIpPanel";
            this.changeIpPanel.Size = new System.Drawing.Size(356, 210);
            this.changeIpPanel.Visible = false;
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(3, 3);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(350, 40);
            // 
            // serverLabel
            // 
            this.serverLabel.Location = new System.Drawing.Point(3, 50);
            this.serverLabel.Name = "serverLabel";
            this.serverLabel.Size = new System.Drawing.Size(90, 23);
            // 
            // serverTextBox
            // 
            this.serverTextBox.Location = new System.Drawing.Point(100, 50);
            this.serverTextBox.Name = "serverTextBox";
            this.serverTextBox.Size = new System.Drawing.Size(250, 23);
            this.serverTextBox.TabIndex = 2;
            // 
            // idLabel
            // 
            this.idLabel.Location = new System.Drawing.Point(3, 80);
            this.idLabel.Name = "idLabel";
            this.idLabel.Size = new System.Drawing.Size(90, 23);
            // 
            // idTextBox
            // 
            this.idTextBox.Location = new System.Drawing.Point(100, 80);
            this.idTextBox.Name = "idTextBox";
            this.idTextBox.Size = new System.Drawing.Size(250, 23);
            this.idTextBox.TabIndex = 3;
            // 
            // imqIdLabel
            // 
            this.imqIdLabel.Location = new System.Drawing.Point(3, 110);
            this.imqIdLabel.Name = "imqIdLabel";
            this.imqIdLabel.Size = new System.Drawing.Size(90, 23);
            // 
            // fourthPinBox
            // 
            this.fourthPinBox.Location = new System.Drawing.Point(100, 110);
            this.fourthPinBox.Name = "fourthPinBox";
            this.fourthPinBox.Size = new System.Drawing.Size(250, 23);
            this.fourthPinBox.TabIndex = 4;
            this.fourthPinBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnImqIdKeyPress);
            // 
            // saveTile
            // 
            this.saveTile.Location = new System.Drawing.Point(100, 145);
            this.saveTile.Name = "saveTile";
            this.saveTile.Size = new System.Drawing.Size(250, 40);
            this.saveTile.TabIndex = 5;
            this.saveTile.Visible = false;
            this.saveTile.Click += new System.EventHandler(this.OnSaveClick);
            // 
            // lockTimer
            // 
            this.lockTimer.Interval = 1000;
            this.lockTimer.Tick += new System.EventHandler(this.OnLockTimerTick);
            // 
            // autoCloseTimer
            // 
            this.autoCloseTimer.Interval = 500;
            this.autoCloseTimer.Tick += new System.EventHandler(this.OnRetryTimerTick);
            // 
            // PIN
            // 
            this.ClientSize = new System.Drawing.Size(400, 490);
            this.Controls.Add(this.iconPictureBox);
            this.Controls.Add(this.keyboardPictureBox);
            this.Controls.Add(this.helpPictureBox);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.pinTextBox);
            this.Controls.Add(this.hidePinCheckBox);
            this.Controls.Add(this.loginTile);
            this.Controls.Add(this.countDownLabel);
            this.Controls.Add(this.changeIpPanel);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "PIN";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Shown += new System.EventHandler(this.OnFormShown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnSetupKeyDown);
            this.changeIpPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
