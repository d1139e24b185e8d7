using MetroFramework.Forms;

namespace BrideVex
{
    // The layout of the main window: every control of MainForm.cs, where it sits and which handler of
    // the MainForm partial files each event calls. Texts of the translated controls are set by language().
    public partial class MainForm : MetroForm
    {
        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.Components = new System.ComponentModel.Container();
            this.mainTabControl = new MetroFramework.Controls.MetroTabControl();
            this.ContactsTabPage = new MetroFramework.Controls.MetroTabPage();
            this.OptionsTabPage = new MetroFramework.Controls.MetroTabPage();
            this.HelpTabPage = new MetroFramework.Controls.MetroTabPage();
            this.LogoPictureBox = new System.Windows.Forms.PictureBox();
            this.InfoTabPage = new System.Windows.Forms.TabPage();
            this.HeadlineLabel = new System.Windows.Forms.Label();
            this.TitleLabel = new System.Windows.Forms.Label();
            this.CountLabel = new System.Windows.Forms.Label();
            this.SizeLabel = new System.Windows.Forms.Label();
            this.DateLabel = new System.Windows.Forms.Label();
            this.NameLabel = new System.Windows.Forms.Label();
            this.HeaderLabel = new System.Windows.Forms.Label();
            this.DetailsPanel = new System.Windows.Forms.Panel();
            this.ActionTile = new MetroFramework.Controls.MetroTile();
            this.recipientTextBox = new MetroFramework.Controls.MetroTextBox();
            this.SearchLabel = new System.Windows.Forms.Label();
            this.FilterTextBox = new MetroFramework.Controls.MetroTextBox();
            this.ArrowLabel = new System.Windows.Forms.Label();
            this.ContentPanel = new System.Windows.Forms.Panel();
            this.PathLabel = new System.Windows.Forms.Label();
            this.IconPictureBox = new System.Windows.Forms.PictureBox();
            this.ListPanel = new System.Windows.Forms.Panel();
            this.NoteTextBox = new System.Windows.Forms.TextBox();
            this.HintLabel = new System.Windows.Forms.Label();
            this.SubtitleLabel = new System.Windows.Forms.Label();
            this.DetailLabel = new System.Windows.Forms.Label();
            this.ErrorLabel = new System.Windows.Forms.Label();
            this.InfoLabel = new System.Windows.Forms.Label();
            this.MessageLabel = new System.Windows.Forms.Label();
            this.ValueLabel = new System.Windows.Forms.Label();
            this.ItemLabel = new System.Windows.Forms.Label();
            this.CaptionLabel = new System.Windows.Forms.Label();
            this.StateLabel = new System.Windows.Forms.Label();
            this.DescriptionLabel = new System.Windows.Forms.Label();
            this.ProgressLabel = new System.Windows.Forms.Label();
            this.ToolbarPanel = new System.Windows.Forms.Panel();
            this.TimeLabel = new System.Windows.Forms.Label();
            this.TotalLabel = new System.Windows.Forms.Label();
            this.AddressLabel = new System.Windows.Forms.Label();
            this.UserLabel = new System.Windows.Forms.Label();
            this.ServerLabel = new System.Windows.Forms.Label();
            this.PortLabel = new System.Windows.Forms.Label();
            this.KeyLabel = new System.Windows.Forms.Label();
            this.ContactPanel = new System.Windows.Forms.Panel();
            this.GroupPanel = new System.Windows.Forms.Panel();
            this.SendTile = new MetroFramework.Controls.MetroTile();
            this.AttachTile = new MetroFramework.Controls.MetroTile();
            this.OldPinTextBox = new MetroFramework.Controls.MetroTextBox();
            this.OldPinLabel = new System.Windows.Forms.Label();
            this.ConfirmPinTextBox = new MetroFramework.Controls.MetroTextBox();
            this.ConfirmPinLabel = new System.Windows.Forms.Label();
            this.NewPinTextBox = new MetroFramework.Controls.MetroTextBox();
            this.NewPinLabel = new System.Windows.Forms.Label();
            this.BodyPanel = new System.Windows.Forms.Panel();
            this.BodyTextBox = new System.Windows.Forms.TextBox();
            this.AttachmentPanel = new System.Windows.Forms.Panel();
            this.AttachmentLabel = new System.Windows.Forms.Label();
            this.EncryptTile = new MetroFramework.Controls.MetroTile();
            this.EncryptPanel = new System.Windows.Forms.Panel();
            this.EncryptLabel = new System.Windows.Forms.Label();
            this.DecryptTile = new MetroFramework.Controls.MetroTile();
            this.DecryptPanel = new System.Windows.Forms.Panel();
            this.KeyPanel = new System.Windows.Forms.Panel();
            this.KeyTextBox = new System.Windows.Forms.TextBox();
            this.InactiveTile = new MetroFramework.Controls.MetroTile();
            this.IconImageList = new System.Windows.Forms.ImageList(this.Components);
            this.ChildNodeMenu = new System.Windows.Forms.ContextMenuStrip(this.Components);
            this.OpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.DeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.StatusPanel = new System.Windows.Forms.Panel();
            this.StatusTextLabel = new System.Windows.Forms.Label();
            this.ReadyLabel = new System.Windows.Forms.Label();
            this.ConnectionLabel = new System.Windows.Forms.Label();
            this.VersionLabel = new System.Windows.Forms.Label();
            this.CopyrightLabel = new System.Windows.Forms.Label();
            this.welcomeLabel = new System.Windows.Forms.Label();
            this.UpdateLabel = new System.Windows.Forms.Label();
            this.BackupTile = new MetroFramework.Controls.MetroTile();
            this.RestoreTile = new MetroFramework.Controls.MetroTile();
            this.ImportTile = new MetroFramework.Controls.MetroTile();
            this.fileGrid = new System.Windows.Forms.DataGridView();
            this.headlineLabel = new System.Windows.Forms.Label();
            this.GridCountLabel = new System.Windows.Forms.Label();
            this.GridStatusLabel = new System.Windows.Forms.Label();
            this.sizeProgressBar = new MetroFramework.Controls.MetroProgressBar();
            this.UploadTile = new MetroFramework.Controls.MetroTile();
            this.UploadLabel = new System.Windows.Forms.Label();
            this.UploadSizeLabel = new System.Windows.Forms.Label();
            this.UploadPercentLabel = new System.Windows.Forms.Label();
            this.UploadNameLabel = new System.Windows.Forms.Label();
            this.UploadPanel = new System.Windows.Forms.Panel();
            this.SyncLabel = new System.Windows.Forms.Label();
            this.SyncStatusLabel = new System.Windows.Forms.Label();
            this.SyncTimeLabel = new System.Windows.Forms.Label();
            this.SyncPanel = new System.Windows.Forms.Panel();
            this.SyncIconPictureBox = new System.Windows.Forms.PictureBox();
            this.SyncCountLabel = new System.Windows.Forms.Label();
            this.ReceivePanel = new System.Windows.Forms.Panel();
            this.ReceiveTile = new MetroFramework.Controls.MetroTile();
            this.ReceiveLabel = new System.Windows.Forms.Label();
            this.ReceiveCountLabel = new System.Windows.Forms.Label();
            this.ReceiveSenderLabel = new System.Windows.Forms.Label();
            this.ReceiveDateLabel = new System.Windows.Forms.Label();
            this.ReceiveSubjectLabel = new System.Windows.Forms.Label();
            this.ReceiveBodyLabel = new System.Windows.Forms.Label();
            this.ReceiveFlagLabel = new System.Windows.Forms.Label();
            this.ReceiveIconPictureBox = new System.Windows.Forms.PictureBox();
            this.RecipientListPanel = new System.Windows.Forms.Panel();
            this.RecipientListLabel = new System.Windows.Forms.Label();
            this.PersonListLabel = new System.Windows.Forms.Label();
            this.companyListBox = new System.Windows.Forms.ListBox();
            this.GroupListPanel = new System.Windows.Forms.Panel();
            this.GroupListLabel = new System.Windows.Forms.Label();
            this.GroupCountLabel = new System.Windows.Forms.Label();
            this.GroupTile = new MetroFramework.Controls.MetroTile();
            this.FakeGroupPanel = new System.Windows.Forms.Panel();
            this.FakeGroupListBox = new System.Windows.Forms.ListBox();
            this.selectedPersonLabel = new System.Windows.Forms.Label();
            this.ClientPanel = new System.Windows.Forms.Panel();
            this.SaveClientTile = new MetroFramework.Controls.MetroTile();
            this.ClientEmailTextBox = new MetroFramework.Controls.MetroTextBox();
            this.ClientEmailLabel = new System.Windows.Forms.Label();
            this.ClientLastNameTextBox = new MetroFramework.Controls.MetroTextBox();
            this.ClientFirstNameTextBox = new MetroFramework.Controls.MetroTextBox();
            this.ClientLastNameLabel = new System.Windows.Forms.Label();
            this.ClientFirstNameLabel = new System.Windows.Forms.Label();
            this.RefreshTimer = new System.Windows.Forms.Timer(this.Components);
            this.ClockLabel = new System.Windows.Forms.Label();
            this.StatLabel = new System.Windows.Forms.Label();
            this.CountdownLabel = new System.Windows.Forms.Label();
            this.AdminHintLabel1 = new System.Windows.Forms.Label();
            this.RemainingLabel = new System.Windows.Forms.Label();
            this.AdminHintLabel2 = new System.Windows.Forms.Label();
            this.AnimationTimer = new System.Windows.Forms.Timer(this.Components);
            this.FooterLabel = new System.Windows.Forms.Label();
            this.BannerLabel = new System.Windows.Forms.Label();
            this.NoticeLabel = new System.Windows.Forms.Label();
            this.WarningLabel = new System.Windows.Forms.Label();
            this.SuccessLabel = new System.Windows.Forms.Label();
            this.ErrorMessageLabel = new System.Windows.Forms.Label();
            this.BlinkTimer = new System.Windows.Forms.Timer(this.Components);
            this.BlinkLabel = new System.Windows.Forms.Label();
            this.HelpLabel = new System.Windows.Forms.Label();
            this.LinkHintLabel = new System.Windows.Forms.Label();
            this.HeartbeatTimer = new System.Windows.Forms.Timer(this.Components);
            this.LoginPanel = new MetroFramework.Controls.MetroPanel();
            this.ForgotPasswordLink = new System.Windows.Forms.LinkLabel();
            this.RegisterLabel = new System.Windows.Forms.Label();
            this.LoginLabel = new System.Windows.Forms.Label();
            this.LoginStatusLabel = new System.Windows.Forms.Label();
            this.SettingsPanel = new MetroFramework.Controls.MetroPanel();
            this.authCodeLabel = new System.Windows.Forms.Label();
            this.SettingsHintLabel = new System.Windows.Forms.Label();
            this.RootNodeMenu = new System.Windows.Forms.ContextMenuStrip(this.Components);
            this.EditCompanyMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.KeyGroupPanel = new System.Windows.Forms.Panel();
            this.SaveKeyGroupTile = new MetroFramework.Controls.MetroTile();
            this.KeyGroupPassphraseTextBox = new MetroFramework.Controls.MetroTextBox();
            this.KeyGroupPassphraseLabel = new System.Windows.Forms.Label();
            this.KeyGroupNameTextBox = new MetroFramework.Controls.MetroTextBox();
            this.KeyGroupNameLabel = new System.Windows.Forms.Label();
            this.CurrentUserLabel = new System.Windows.Forms.Label();
            this.KeyGroupIconPictureBox = new System.Windows.Forms.PictureBox();
            this.messageTextBox = new MetroFramework.Controls.MetroTextBox();
            this.messageTile = new MetroFramework.Controls.MetroTile();
            this.sendTile = new MetroFramework.Controls.MetroTile();
            this.treeView_kontakte_verwalten = new System.Windows.Forms.TreeView();
            this.NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DateColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SizeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.HeaderIconPanel = new System.Windows.Forms.Panel();
            this.ReplyTextBox = new System.Windows.Forms.TextBox();
            this.ReplyIconPictureBox = new System.Windows.Forms.PictureBox();
            this.captionLabel = new System.Windows.Forms.Label();
            this.ReplyDateLabel = new System.Windows.Forms.Label();
            this.StationIdLabel = new System.Windows.Forms.Label();
            this.ForwardTextBox = new System.Windows.Forms.TextBox();
            this.CancelClientTile = new MetroFramework.Controls.MetroTile();
            this.CancelKeyGroupTile = new MetroFramework.Controls.MetroTile();
            this.PollTimer = new System.Windows.Forms.Timer(this.Components);
            this.MessageSearchTextBox = new MetroFramework.Controls.MetroTextBox();
            this.MessagePanel = new System.Windows.Forms.Panel();
            this.MessageDeleteTile = new MetroFramework.Controls.MetroTile();
            this.MessageMoveTile = new MetroFramework.Controls.MetroTile();
            this.MessageTitleTextBox = new MetroFramework.Controls.MetroTextBox();
            this.MessageTitleLabel = new System.Windows.Forms.Label();
            this.MessageFromTextBox = new MetroFramework.Controls.MetroTextBox();
            this.MessageToTextBox = new MetroFramework.Controls.MetroTextBox();
            this.MessageFromLabel = new System.Windows.Forms.Label();
            this.MessageToLabel = new System.Windows.Forms.Label();
            this.MessageDateLabel = new System.Windows.Forms.Label();
            this.AddressPanel = new System.Windows.Forms.Panel();
            this.AddressTextBox = new System.Windows.Forms.TextBox();
            this.AddressBookLabel = new System.Windows.Forms.Label();
            this.ContactTextBox1 = new MetroFramework.Controls.MetroTextBox();
            this.ServerPortLabel = new System.Windows.Forms.Label();
            this.ContactTextBox2 = new MetroFramework.Controls.MetroTextBox();
            this.UserNameLabel = new System.Windows.Forms.Label();
            this.PasswordHintLabel = new System.Windows.Forms.Label();
            this.CredentialsPanel = new System.Windows.Forms.Panel();
            this.CredentialsTextBox = new System.Windows.Forms.TextBox();
            this.CertificateTextBox = new MetroFramework.Controls.MetroTextBox();
            this.CertificateIconPictureBox = new System.Windows.Forms.PictureBox();
            this.listBox_dashboard_personen = new System.Windows.Forms.ListBox();
            this.listBox_dashboard_fakeclients = new System.Windows.Forms.ListBox();
            this.DownloadProgressBar = new MetroFramework.Controls.MetroProgressBar();
            this.DownloadPanel = new System.Windows.Forms.Panel();
            this.DownloadPathTextBox = new MetroFramework.Controls.MetroTextBox();
            this.DownloadIconPictureBox = new System.Windows.Forms.PictureBox();
            this.DownloadTile = new MetroFramework.Controls.MetroTile();
            this.LockIconPictureBox = new System.Windows.Forms.PictureBox();
            this.LockLabel = new System.Windows.Forms.Label();
            this.LockStatusLabel = new System.Windows.Forms.Label();
            this.LockTimeLabel = new System.Windows.Forms.Label();
            this.LockHintPictureBox = new System.Windows.Forms.PictureBox();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.Components);
            this.TrayIcon = new System.Windows.Forms.NotifyIcon(this.Components);
            this.TrayIconMenu = new System.Windows.Forms.ContextMenuStrip(this.Components);
            this.TrayShowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.TrayExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FileListView = new System.Windows.Forms.ListView();
            this.FileIconImageList = new System.Windows.Forms.ImageList(this.Components);
            this.FileContextMenu = new System.Windows.Forms.ContextMenuStrip(this.Components);
            this.FileOpenMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FileNameLabel = new System.Windows.Forms.Label();
            this.FileSizeLabel = new System.Windows.Forms.Label();
            this.messageLabel = new System.Windows.Forms.Label();
            this.FileFilterTextBox = new System.Windows.Forms.TextBox();
            this.FilePanel = new System.Windows.Forms.Panel();
            this.label_dashboard_filenameicon = new System.Windows.Forms.Label();
            this.EncryptFileTile = new MetroFramework.Controls.MetroTile();
            this.EncryptFileTextBox = new MetroFramework.Controls.MetroTextBox();
            this.DecryptFileTile = new MetroFramework.Controls.MetroTile();
            this.ZipTile = new MetroFramework.Controls.MetroTile();
            this.label_dashboard_decrypt_encrypt5 = new System.Windows.Forms.Label();
            this.LiveMessageLabel = new System.Windows.Forms.Label();
            this.metroTextBox_dnd_livemessage = new MetroFramework.Controls.MetroTextBox();
            this.LiveMessageSearchTextBox = new MetroFramework.Controls.MetroTextBox();
            this.LiveTimeLabel = new System.Windows.Forms.Label();
            this.LiveSenderLabel = new System.Windows.Forms.Label();
            this.LiveStatusLabel = new System.Windows.Forms.Label();
            this.LivePanel = new System.Windows.Forms.Panel();
            this.label_dashboard_decrypt_encrypt6 = new System.Windows.Forms.Label();
            this.LiveListBox = new System.Windows.Forms.ListBox();
            this.LiveCountLabel = new System.Windows.Forms.Label();
            this.LiveUserLabel = new System.Windows.Forms.Label();
            this.LiveIconPictureBox = new System.Windows.Forms.PictureBox();
            this.LiveStatusPictureBox = new System.Windows.Forms.PictureBox();
            this.LiveFilterTextBox = new MetroFramework.Controls.MetroTextBox();
            this.LiveAvatarPictureBox = new System.Windows.Forms.PictureBox();
            this.LiveGroupListBox = new System.Windows.Forms.ListBox();
            this.LiveUserListBox = new System.Windows.Forms.ListBox();
            this.LiveInputPanel = new System.Windows.Forms.Panel();
            this.LiveInputTextBox = new MetroFramework.Controls.MetroTextBox();
            this.LiveInputLabel = new MetroFramework.Controls.MetroLabel();
            this.LiveHintLabel = new System.Windows.Forms.Label();
            this.LiveNoticeLabel = new System.Windows.Forms.Label();
            this.LiveErrorLabel = new System.Windows.Forms.Label();
            this.LiveImagePictureBox = new System.Windows.Forms.PictureBox();
            this.listBox_dashboard_fakegroups = new System.Windows.Forms.ListBox();
            this.listBox_dashboard_gruppe = new System.Windows.Forms.ListBox();
            this.LiveRefreshTimer = new System.Windows.Forms.Timer(this.Components);
            this.LiveSyncTimer = new System.Windows.Forms.Timer(this.Components);
            this.LiveSyncLabel = new System.Windows.Forms.Label();
            this.watchdogCheckBox = new MetroFramework.Controls.MetroCheckBox();
            this.tabPage1_Dashboard = new MetroFramework.Controls.MetroTabPage();
            this.EncryptProgressBar = new MetroFramework.Controls.MetroProgressBar();
            this.DecryptProgressBar = new MetroFramework.Controls.MetroProgressBar();
            this.ExportTile = new MetroFramework.Controls.MetroTile();
            this.label_dashboard_decrypt_encrypt7 = new System.Windows.Forms.Label();
            this.ExportLabel = new System.Windows.Forms.Label();
            this.StatusTimer = new System.Windows.Forms.Timer(this.Components);
            this.ExportPathTextBox = new System.Windows.Forms.TextBox();
            this.ImportPathTextBox = new System.Windows.Forms.TextBox();
            this.HintToolTip = new System.Windows.Forms.ToolTip(this.Components);
            this.EditPanel = new System.Windows.Forms.Panel();
            this.ExportIconPictureBox = new System.Windows.Forms.PictureBox();
            this.ExportNameLabel = new System.Windows.Forms.Label();
            this.ImportPanel = new System.Windows.Forms.Panel();
            this.ImportFileTile = new MetroFramework.Controls.MetroTile();
            this.ImportFolderTile = new MetroFramework.Controls.MetroTile();
            this.ImportSearchTextBox = new MetroFramework.Controls.MetroTextBox();
            this.ImportLabel = new System.Windows.Forms.Label();
            this.BackupPathTextBox = new MetroFramework.Controls.MetroTextBox();
            this.BackupNameTextBox = new MetroFramework.Controls.MetroTextBox();
            this.BackupLabel = new System.Windows.Forms.Label();
            this.BackupStatusLabel = new System.Windows.Forms.Label();
            this.PinTextBox = new MetroFramework.Controls.MetroTextBox();
            this.RestoreLabel = new System.Windows.Forms.Label();
            this.ContactContextMenu = new System.Windows.Forms.ContextMenuStrip(this.Components);
            this.ContactAddMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ContactRemoveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ContactListPanel = new System.Windows.Forms.Panel();
            this.ContactListLabel = new System.Windows.Forms.Label();
            this.ContactIconPictureBox = new System.Windows.Forms.PictureBox();
            this.ContactPhotoPictureBox = new System.Windows.Forms.PictureBox();
            this.ContactStatusPictureBox = new System.Windows.Forms.PictureBox();
            this.label_PDFZIP = new System.Windows.Forms.Label();
            this.ArchivePanel = new System.Windows.Forms.Panel();
            this.ArchiveProgressBar = new MetroFramework.Controls.MetroProgressBar();
            this.ArchiveLabel = new System.Windows.Forms.Label();
            this.ArchiveTile = new MetroFramework.Controls.MetroTile();
            this.ArchiveStatusLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.IconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SyncIconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReceiveIconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.KeyGroupIconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReplyIconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.CertificateIconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.DownloadIconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LockIconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LockHintPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LiveIconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LiveStatusPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LiveAvatarPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.LiveImagePictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExportIconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactIconPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactPhotoPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactStatusPictureBox)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.ContactsTabPage.SuspendLayout();
            this.OptionsTabPage.SuspendLayout();
            this.HelpTabPage.SuspendLayout();
            this.InfoTabPage.SuspendLayout();
            this.DetailsPanel.SuspendLayout();
            this.ContentPanel.SuspendLayout();
            this.ListPanel.SuspendLayout();
            this.ToolbarPanel.SuspendLayout();
            this.ContactPanel.SuspendLayout();
            this.GroupPanel.SuspendLayout();
            this.BodyPanel.SuspendLayout();
            this.AttachmentPanel.SuspendLayout();
            this.EncryptPanel.SuspendLayout();
            this.DecryptPanel.SuspendLayout();
            this.KeyPanel.SuspendLayout();
            this.ChildNodeMenu.SuspendLayout();
            this.StatusPanel.SuspendLayout();
            this.UploadPanel.SuspendLayout();
            this.SyncPanel.SuspendLayout();
            this.ReceivePanel.SuspendLayout();
            this.RecipientListPanel.SuspendLayout();
            this.GroupListPanel.SuspendLayout();
            this.FakeGroupPanel.SuspendLayout();
            this.ClientPanel.SuspendLayout();
            this.LoginPanel.SuspendLayout();
            this.SettingsPanel.SuspendLayout();
            this.RootNodeMenu.SuspendLayout();
            this.KeyGroupPanel.SuspendLayout();
            this.HeaderIconPanel.SuspendLayout();
            this.MessagePanel.SuspendLayout();
            this.AddressPanel.SuspendLayout();
            this.CredentialsPanel.SuspendLayout();
            this.DownloadPanel.SuspendLayout();
            this.TrayIconMenu.SuspendLayout();
            this.FileContextMenu.SuspendLayout();
            this.FilePanel.SuspendLayout();
            this.LivePanel.SuspendLayout();
            this.LiveInputPanel.SuspendLayout();
            this.tabPage1_Dashboard.SuspendLayout();
            this.EditPanel.SuspendLayout();
            this.ImportPanel.SuspendLayout();
            this.ContactContextMenu.SuspendLayout();
            this.ContactListPanel.SuspendLayout();
            this.ArchivePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // IconImageList
            // 
            this.IconImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.IconImageList.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // ChildNodeMenu
            // 
            this.ChildNodeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenMenuItem,
            this.DeleteMenuItem});
            this.ChildNodeMenu.Name = "ChildNodeMenu";
            this.ChildNodeMenu.Size = new System.Drawing.Size(140, 48);
            // 
            // OpenMenuItem
            // 
            this.OpenMenuItem.Name = "OpenMenuItem";
            this.OpenMenuItem.Size = new System.Drawing.Size(139, 22);
            this.OpenMenuItem.Click += new System.EventHandler(this.BeginEditContact);
            // 
            // DeleteMenuItem
            // 
            this.DeleteMenuItem.Name = "DeleteMenuItem";
            this.DeleteMenuItem.Size = new System.Drawing.Size(139, 22);
            this.DeleteMenuItem.Click += new System.EventHandler(this.DeleteContactClicked);
            // 
            // RefreshTimer
            // 
            this.RefreshTimer.Interval = 2000;
            this.RefreshTimer.Tick += new System.EventHandler(this.HideInfoPanel);
            // 
            // AnimationTimer
            // 
            this.AnimationTimer.Interval = 2000;
            this.AnimationTimer.Tick += new System.EventHandler(this.HideStatusLabels);
            // 
            // BlinkTimer
            // 
            this.BlinkTimer.Interval = 2000;
            this.BlinkTimer.Tick += new System.EventHandler(this.OptionsHidden);
            // 
            // HeartbeatTimer
            // 
            this.HeartbeatTimer.Interval = 2000;
            this.HeartbeatTimer.Tick += new System.EventHandler(this.HideHelpPanel);
            // 
            // RootNodeMenu
            // 
            this.RootNodeMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.EditCompanyMenuItem});
            this.RootNodeMenu.Name = "RootNodeMenu";
            this.RootNodeMenu.Size = new System.Drawing.Size(140, 26);
            // 
            // EditCompanyMenuItem
            // 
            this.EditCompanyMenuItem.Name = "EditCompanyMenuItem";
            this.EditCompanyMenuItem.Size = new System.Drawing.Size(139, 22);
            this.EditCompanyMenuItem.Click += new System.EventHandler(this.FirmSelected);
            // 
            // NameColumn
            // 
            this.NameColumn.Name = "NameColumn";
            this.NameColumn.ReadOnly = true;
            this.NameColumn.Width = 250;
            // 
            // DateColumn
            // 
            this.DateColumn.Name = "DateColumn";
            this.DateColumn.ReadOnly = true;
            this.DateColumn.Width = 130;
            // 
            // SizeColumn
            // 
            this.SizeColumn.Name = "SizeColumn";
            this.SizeColumn.ReadOnly = true;
            this.SizeColumn.Width = 90;
            // 
            // PollTimer
            // 
            this.PollTimer.Interval = 500;
            this.PollTimer.Tick += new System.EventHandler(this.OnSelectFolderTick);
            // 
            // TrayIcon
            // 
            this.TrayIcon.ContextMenuStrip = this.TrayIconMenu;
            this.TrayIcon.Text = "alneVia";
            this.TrayIcon.DoubleClick += new System.EventHandler(this.OnTrayIconDoubleClick);
            // 
            // TrayIconMenu
            // 
            this.TrayIconMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TrayShowMenuItem,
            this.TrayExitMenuItem});
            this.TrayIconMenu.Name = "TrayIconMenu";
            this.TrayIconMenu.Size = new System.Drawing.Size(140, 48);
            // 
            // TrayShowMenuItem
            // 
            this.TrayShowMenuItem.Name = "TrayShowMenuItem";
            this.TrayShowMenuItem.Size = new System.Drawing.Size(139, 22);
            this.TrayShowMenuItem.Click += new System.EventHandler(this.OnRestoreMenuClick);
            // 
            // TrayExitMenuItem
            // 
            this.TrayExitMenuItem.Name = "TrayExitMenuItem";
            this.TrayExitMenuItem.Size = new System.Drawing.Size(139, 22);
            this.TrayExitMenuItem.Click += new System.EventHandler(this.OnExitMenuClick);
            // 
            // FileIconImageList
            // 
            this.FileIconImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.FileIconImageList.ImageSize = new System.Drawing.Size(16, 16);
            // 
            // FileContextMenu
            // 
            this.FileContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileOpenMenuItem});
            this.FileContextMenu.Name = "FileContextMenu";
            this.FileContextMenu.Size = new System.Drawing.Size(140, 26);
            // 
            // FileOpenMenuItem
            // 
            this.FileOpenMenuItem.Name = "FileOpenMenuItem";
            this.FileOpenMenuItem.Size = new System.Drawing.Size(139, 22);
            // 
            // LiveRefreshTimer
            // 
            this.LiveRefreshTimer.Interval = 500;
            this.LiveRefreshTimer.Tick += new System.EventHandler(this.OnCreditsRotateTick);
            // 
            // LiveSyncTimer
            // 
            this.LiveSyncTimer.Interval = 4000;
            this.LiveSyncTimer.Tick += new System.EventHandler(this.OnCreditsAdvanceTick);
            // 
            // ContactContextMenu
            // 
            this.ContactContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ContactAddMenuItem,
            this.ContactRemoveMenuItem});
            this.ContactContextMenu.Name = "ContactContextMenu";
            this.ContactContextMenu.Size = new System.Drawing.Size(140, 48);
            // 
            // ContactAddMenuItem
            // 
            this.ContactAddMenuItem.Name = "ContactAddMenuItem";
            this.ContactAddMenuItem.Size = new System.Drawing.Size(139, 22);
            this.ContactAddMenuItem.Text = "Bearbeiten";
            this.ContactAddMenuItem.Click += new System.EventHandler(this.EditClient);
            // 
            // ContactRemoveMenuItem
            // 
            this.ContactRemoveMenuItem.Name = "ContactRemoveMenuItem";
            this.ContactRemoveMenuItem.Size = new System.Drawing.Size(139, 22);
            this.ContactRemoveMenuItem.Text = "Löschen";
            this.ContactRemoveMenuItem.Click += new System.EventHandler(this.DeleteClient);
            // 
            // LogoPictureBox
            // 
            this.LogoPictureBox.Image = global::BrideVex.Properties.Resources._01_alneVia_Hauptlogo_Neutral;
            this.LogoPictureBox.Location = new System.Drawing.Point(20, 8);
            this.LogoPictureBox.Name = "LogoPictureBox";
            this.LogoPictureBox.Size = new System.Drawing.Size(150, 45);
            this.LogoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.LogoPictureBox.TabIndex = 0;
            // 
            // CurrentUserLabel
            // 
            this.CurrentUserLabel.AutoSize = true;
            this.CurrentUserLabel.ForeColor = System.Drawing.Color.FromArgb(23, 135, 192);
            this.CurrentUserLabel.Location = new System.Drawing.Point(760, 35);
            this.CurrentUserLabel.Name = "CurrentUserLabel";
            this.CurrentUserLabel.Size = new System.Drawing.Size(150, 15);
            this.CurrentUserLabel.TabIndex = 1;
            // 
            // StationIdLabel
            // 
            this.StationIdLabel.ForeColor = System.Drawing.Color.Gray;
            this.StationIdLabel.Location = new System.Drawing.Point(20, 602);
            this.StationIdLabel.Name = "StationIdLabel";
            this.StationIdLabel.Size = new System.Drawing.Size(600, 15);
            this.StationIdLabel.TabIndex = 2;
            // 
            // DownloadPanel
            // 
            this.DownloadPanel.Controls.Add(this.DownloadIconPictureBox);
            this.DownloadPanel.Controls.Add(this.DownloadPathTextBox);
            this.DownloadPanel.BackColor = System.Drawing.Color.White;
            this.DownloadPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.DownloadPanel.Location = new System.Drawing.Point(14, 85);
            this.DownloadPanel.Name = "DownloadPanel";
            this.DownloadPanel.Size = new System.Drawing.Size(912, 400);
            this.DownloadPanel.TabIndex = 3;
            this.DownloadPanel.Visible = false;
            // 
            // DownloadIconPictureBox
            // 
            this.DownloadIconPictureBox.Image = global::BrideVex.Properties.Resources.animation_coding;
            this.DownloadIconPictureBox.Location = new System.Drawing.Point(406, 80);
            this.DownloadIconPictureBox.Name = "DownloadIconPictureBox";
            this.DownloadIconPictureBox.Size = new System.Drawing.Size(100, 100);
            this.DownloadIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.DownloadIconPictureBox.TabIndex = 0;
            // 
            // DownloadPathTextBox
            // 
            this.DownloadPathTextBox.Location = new System.Drawing.Point(50, 220);
            this.DownloadPathTextBox.Multiline = true;
            this.DownloadPathTextBox.Name = "DownloadPathTextBox";
            this.DownloadPathTextBox.ReadOnly = true;
            this.DownloadPathTextBox.Size = new System.Drawing.Size(812, 60);
            this.DownloadPathTextBox.TabIndex = 1;
            this.DownloadPathTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.DownloadPathTextBox.UseSelectable = true;
            // 
            // LivePanel
            // 
            this.LivePanel.Controls.Add(this.LiveCountLabel);
            this.LivePanel.Controls.Add(this.LiveListBox);
            this.LivePanel.Controls.Add(this.ZipTile);
            this.LivePanel.Controls.Add(this.LiveStatusPictureBox);
            this.LivePanel.Controls.Add(this.label_dashboard_decrypt_encrypt5);
            this.LivePanel.Controls.Add(this.label_dashboard_decrypt_encrypt6);
            this.LivePanel.Controls.Add(this.LiveUserLabel);
            this.LivePanel.Controls.Add(this.LiveSenderLabel);
            this.LivePanel.Controls.Add(this.LiveTimeLabel);
            this.LivePanel.Controls.Add(this.label_dashboard_decrypt_encrypt7);
            this.LivePanel.Controls.Add(this.EncryptProgressBar);
            this.LivePanel.Controls.Add(this.DecryptProgressBar);
            this.LivePanel.BackColor = System.Drawing.Color.White;
            this.LivePanel.Location = new System.Drawing.Point(20, 190);
            this.LivePanel.Name = "LivePanel";
            this.LivePanel.Size = new System.Drawing.Size(920, 280);
            this.LivePanel.TabIndex = 4;
            this.LivePanel.Visible = false;
            // 
            // LiveCountLabel
            // 
            this.LiveCountLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.LiveCountLabel.Location = new System.Drawing.Point(20, 0);
            this.LiveCountLabel.Name = "LiveCountLabel";
            this.LiveCountLabel.Size = new System.Drawing.Size(280, 20);
            this.LiveCountLabel.TabIndex = 0;
            // 
            // LiveListBox
            // 
            this.LiveListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.LiveListBox.IntegralHeight = false;
            this.LiveListBox.Location = new System.Drawing.Point(20, 22);
            this.LiveListBox.Name = "LiveListBox";
            this.LiveListBox.Size = new System.Drawing.Size(280, 200);
            this.LiveListBox.TabIndex = 1;
            this.LiveListBox.Click += new System.EventHandler(this.StartDecryptWorker);
            this.LiveListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawListItemWithImage);
            this.LiveListBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MeasureListItem);
            // 
            // ZipTile
            // 
            this.ZipTile.Location = new System.Drawing.Point(20, 228);
            this.ZipTile.Name = "ZipTile";
            this.ZipTile.Size = new System.Drawing.Size(200, 45);
            this.ZipTile.TabIndex = 2;
            this.ZipTile.UseSelectable = true;
            this.ZipTile.Visible = false;
            this.ZipTile.Click += new System.EventHandler(this.AutoFindRecipients_Click);
            // 
            // LiveStatusPictureBox
            // 
            this.LiveStatusPictureBox.Image = global::BrideVex.Properties.Resources.animation_coding;
            this.LiveStatusPictureBox.Location = new System.Drawing.Point(230, 228);
            this.LiveStatusPictureBox.Name = "LiveStatusPictureBox";
            this.LiveStatusPictureBox.Size = new System.Drawing.Size(45, 45);
            this.LiveStatusPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.LiveStatusPictureBox.TabIndex = 3;
            this.LiveStatusPictureBox.Visible = false;
            // 
            // label_dashboard_decrypt_encrypt5
            // 
            this.label_dashboard_decrypt_encrypt5.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.label_dashboard_decrypt_encrypt5.Location = new System.Drawing.Point(317, 40);
            this.label_dashboard_decrypt_encrypt5.Name = "label_dashboard_decrypt_encrypt5";
            this.label_dashboard_decrypt_encrypt5.Size = new System.Drawing.Size(580, 25);
            this.label_dashboard_decrypt_encrypt5.TabIndex = 4;
            this.label_dashboard_decrypt_encrypt5.Visible = false;
            // 
            // label_dashboard_decrypt_encrypt6
            // 
            this.label_dashboard_decrypt_encrypt6.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.label_dashboard_decrypt_encrypt6.Location = new System.Drawing.Point(317, 70);
            this.label_dashboard_decrypt_encrypt6.Name = "label_dashboard_decrypt_encrypt6";
            this.label_dashboard_decrypt_encrypt6.Size = new System.Drawing.Size(580, 25);
            this.label_dashboard_decrypt_encrypt6.TabIndex = 5;
            this.label_dashboard_decrypt_encrypt6.Visible = false;
            // 
            // LiveUserLabel
            // 
            this.LiveUserLabel.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.LiveUserLabel.Location = new System.Drawing.Point(317, 132);
            this.LiveUserLabel.Name = "LiveUserLabel";
            this.LiveUserLabel.Size = new System.Drawing.Size(580, 40);
            this.LiveUserLabel.TabIndex = 6;
            this.LiveUserLabel.Visible = false;
            // 
            // LiveSenderLabel
            // 
            this.LiveSenderLabel.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.LiveSenderLabel.Location = new System.Drawing.Point(317, 132);
            this.LiveSenderLabel.Name = "LiveSenderLabel";
            this.LiveSenderLabel.Size = new System.Drawing.Size(580, 40);
            this.LiveSenderLabel.TabIndex = 7;
            this.LiveSenderLabel.Visible = false;
            // 
            // LiveTimeLabel
            // 
            this.LiveTimeLabel.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.LiveTimeLabel.Location = new System.Drawing.Point(317, 132);
            this.LiveTimeLabel.Name = "LiveTimeLabel";
            this.LiveTimeLabel.Size = new System.Drawing.Size(580, 40);
            this.LiveTimeLabel.TabIndex = 8;
            this.LiveTimeLabel.Visible = false;
            // 
            // label_dashboard_decrypt_encrypt7
            // 
            this.label_dashboard_decrypt_encrypt7.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.label_dashboard_decrypt_encrypt7.Location = new System.Drawing.Point(317, 132);
            this.label_dashboard_decrypt_encrypt7.Name = "label_dashboard_decrypt_encrypt7";
            this.label_dashboard_decrypt_encrypt7.Size = new System.Drawing.Size(580, 40);
            this.label_dashboard_decrypt_encrypt7.TabIndex = 9;
            this.label_dashboard_decrypt_encrypt7.Visible = false;
            // 
            // EncryptProgressBar
            // 
            this.EncryptProgressBar.Location = new System.Drawing.Point(317, 190);
            this.EncryptProgressBar.Name = "EncryptProgressBar";
            this.EncryptProgressBar.Size = new System.Drawing.Size(580, 15);
            this.EncryptProgressBar.TabIndex = 10;
            this.EncryptProgressBar.Visible = false;
            // 
            // DecryptProgressBar
            // 
            this.DecryptProgressBar.Location = new System.Drawing.Point(317, 190);
            this.DecryptProgressBar.Name = "DecryptProgressBar";
            this.DecryptProgressBar.Size = new System.Drawing.Size(580, 15);
            this.DecryptProgressBar.TabIndex = 11;
            this.DecryptProgressBar.Visible = false;
            // 
            // FilePanel
            // 
            this.FilePanel.Controls.Add(this.LiveIconPictureBox);
            this.FilePanel.Controls.Add(this.label_dashboard_filenameicon);
            this.FilePanel.Controls.Add(this.LiveMessageSearchTextBox);
            this.FilePanel.Controls.Add(this.LiveStatusLabel);
            this.FilePanel.Controls.Add(this.LiveMessageLabel);
            this.FilePanel.Controls.Add(this.metroTextBox_dnd_livemessage);
            this.FilePanel.Controls.Add(this.LiveAvatarPictureBox);
            this.FilePanel.Controls.Add(this.DecryptFileTile);
            this.FilePanel.Controls.Add(this.ExportTile);
            this.FilePanel.Controls.Add(this.EncryptFileTextBox);
            this.FilePanel.Controls.Add(this.EncryptFileTile);
            this.FilePanel.Controls.Add(this.FileFilterTextBox);
            this.FilePanel.Controls.Add(this.FileSizeLabel);
            this.FilePanel.Controls.Add(this.FileListView);
            this.FilePanel.BackColor = System.Drawing.Color.White;
            this.FilePanel.Location = new System.Drawing.Point(20, 70);
            this.FilePanel.Name = "FilePanel";
            this.FilePanel.Size = new System.Drawing.Size(920, 400);
            this.FilePanel.TabIndex = 5;
            this.FilePanel.Visible = false;
            // 
            // LiveIconPictureBox
            // 
            this.LiveIconPictureBox.Image = global::BrideVex.Properties.Resources.animation_schluessel_rein;
            this.LiveIconPictureBox.Location = new System.Drawing.Point(20, 20);
            this.LiveIconPictureBox.Name = "LiveIconPictureBox";
            this.LiveIconPictureBox.Size = new System.Drawing.Size(64, 64);
            this.LiveIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.LiveIconPictureBox.TabIndex = 0;
            // 
            // label_dashboard_filenameicon
            // 
            this.label_dashboard_filenameicon.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.label_dashboard_filenameicon.Location = new System.Drawing.Point(100, 20);
            this.label_dashboard_filenameicon.Name = "label_dashboard_filenameicon";
            this.label_dashboard_filenameicon.Size = new System.Drawing.Size(300, 20);
            this.label_dashboard_filenameicon.TabIndex = 1;
            // 
            // LiveMessageSearchTextBox
            // 
            this.LiveMessageSearchTextBox.Location = new System.Drawing.Point(100, 45);
            this.LiveMessageSearchTextBox.Multiline = true;
            this.LiveMessageSearchTextBox.Name = "LiveMessageSearchTextBox";
            this.LiveMessageSearchTextBox.ReadOnly = true;
            this.LiveMessageSearchTextBox.Size = new System.Drawing.Size(800, 60);
            this.LiveMessageSearchTextBox.TabIndex = 2;
            this.LiveMessageSearchTextBox.UseSelectable = true;
            this.LiveMessageSearchTextBox.Visible = false;
            // 
            // LiveStatusLabel
            // 
            this.LiveStatusLabel.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.LiveStatusLabel.Location = new System.Drawing.Point(317, 132);
            this.LiveStatusLabel.Name = "LiveStatusLabel";
            this.LiveStatusLabel.Size = new System.Drawing.Size(580, 50);
            this.LiveStatusLabel.TabIndex = 3;
            this.LiveStatusLabel.Visible = false;
            // 
            // LiveMessageLabel
            // 
            this.LiveMessageLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.LiveMessageLabel.Location = new System.Drawing.Point(20, 200);
            this.LiveMessageLabel.Name = "LiveMessageLabel";
            this.LiveMessageLabel.Size = new System.Drawing.Size(280, 20);
            this.LiveMessageLabel.TabIndex = 4;
            this.LiveMessageLabel.Visible = false;
            // 
            // metroTextBox_dnd_livemessage
            // 
            this.metroTextBox_dnd_livemessage.Location = new System.Drawing.Point(20, 225);
            this.metroTextBox_dnd_livemessage.Multiline = true;
            this.metroTextBox_dnd_livemessage.Name = "metroTextBox_dnd_livemessage";
            this.metroTextBox_dnd_livemessage.ReadOnly = true;
            this.metroTextBox_dnd_livemessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.metroTextBox_dnd_livemessage.Size = new System.Drawing.Size(280, 100);
            this.metroTextBox_dnd_livemessage.TabIndex = 5;
            this.metroTextBox_dnd_livemessage.UseSelectable = true;
            this.metroTextBox_dnd_livemessage.Visible = false;
            // 
            // LiveAvatarPictureBox
            // 
            this.LiveAvatarPictureBox.Location = new System.Drawing.Point(20, 120);
            this.LiveAvatarPictureBox.Name = "LiveAvatarPictureBox";
            this.LiveAvatarPictureBox.Size = new System.Drawing.Size(64, 64);
            this.LiveAvatarPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.LiveAvatarPictureBox.TabIndex = 6;
            this.LiveAvatarPictureBox.Visible = false;
            // 
            // DecryptFileTile
            // 
            this.DecryptFileTile.Location = new System.Drawing.Point(317, 330);
            this.DecryptFileTile.Name = "DecryptFileTile";
            this.DecryptFileTile.Size = new System.Drawing.Size(150, 45);
            this.DecryptFileTile.TabIndex = 7;
            this.DecryptFileTile.UseSelectable = true;
            this.DecryptFileTile.Visible = false;
            // 
            // ExportTile
            // 
            this.ExportTile.Location = new System.Drawing.Point(477, 330);
            this.ExportTile.Name = "ExportTile";
            this.ExportTile.Size = new System.Drawing.Size(150, 45);
            this.ExportTile.TabIndex = 8;
            this.ExportTile.UseSelectable = true;
            this.ExportTile.Visible = false;
            // 
            // EncryptFileTextBox
            // 
            this.EncryptFileTextBox.Location = new System.Drawing.Point(317, 250);
            this.EncryptFileTextBox.Name = "EncryptFileTextBox";
            this.EncryptFileTextBox.Size = new System.Drawing.Size(420, 23);
            this.EncryptFileTextBox.TabIndex = 9;
            this.EncryptFileTextBox.UseSelectable = true;
            this.EncryptFileTextBox.Visible = false;
            // 
            // EncryptFileTile
            // 
            this.EncryptFileTile.Location = new System.Drawing.Point(747, 240);
            this.EncryptFileTile.Name = "EncryptFileTile";
            this.EncryptFileTile.Size = new System.Drawing.Size(150, 45);
            this.EncryptFileTile.TabIndex = 10;
            this.EncryptFileTile.UseSelectable = true;
            this.EncryptFileTile.Visible = false;
            // 
            // FileFilterTextBox
            // 
            this.FileFilterTextBox.Location = new System.Drawing.Point(640, 20);
            this.FileFilterTextBox.Name = "FileFilterTextBox";
            this.FileFilterTextBox.Size = new System.Drawing.Size(260, 20);
            this.FileFilterTextBox.TabIndex = 11;
            this.FileFilterTextBox.Visible = false;
            // 
            // FileSizeLabel
            // 
            this.FileSizeLabel.Location = new System.Drawing.Point(420, 20);
            this.FileSizeLabel.Name = "FileSizeLabel";
            this.FileSizeLabel.Size = new System.Drawing.Size(200, 20);
            this.FileSizeLabel.TabIndex = 12;
            this.FileSizeLabel.Visible = false;
            // 
            // FileListView
            // 
            this.FileListView.ContextMenuStrip = this.FileContextMenu;
            this.FileListView.Location = new System.Drawing.Point(640, 45);
            this.FileListView.Name = "FileListView";
            this.FileListView.Size = new System.Drawing.Size(260, 80);
            this.FileListView.SmallImageList = this.FileIconImageList;
            this.FileListView.TabIndex = 13;
            this.FileListView.View = System.Windows.Forms.View.List;
            this.FileListView.Visible = false;
            // 
            // mainTabControl
            // 
            this.mainTabControl.Controls.Add(this.tabPage1_Dashboard);
            this.mainTabControl.Controls.Add(this.ContactsTabPage);
            this.mainTabControl.Controls.Add(this.OptionsTabPage);
            this.mainTabControl.Controls.Add(this.HelpTabPage);
            this.mainTabControl.Controls.Add(this.InfoTabPage);
            this.mainTabControl.Location = new System.Drawing.Point(20, 60);
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.Size = new System.Drawing.Size(920, 540);
            this.mainTabControl.TabIndex = 6;
            this.mainTabControl.UseSelectable = true;
            // 
            // tabPage1_Dashboard
            // 
            this.tabPage1_Dashboard.Controls.Add(this.EditPanel);
            this.tabPage1_Dashboard.Controls.Add(this.ContactListPanel);
            this.tabPage1_Dashboard.Controls.Add(this.MessageSearchTextBox);
            this.tabPage1_Dashboard.Controls.Add(this.messageTextBox);
            this.tabPage1_Dashboard.Controls.Add(this.headlineLabel);
            this.tabPage1_Dashboard.Controls.Add(this.captionLabel);
            this.tabPage1_Dashboard.Controls.Add(this.welcomeLabel);
            this.tabPage1_Dashboard.Controls.Add(this.BackupTile);
            this.tabPage1_Dashboard.Controls.Add(this.RecipientListPanel);
            this.tabPage1_Dashboard.Controls.Add(this.GroupListPanel);
            this.tabPage1_Dashboard.Controls.Add(this.LiveInputPanel);
            this.tabPage1_Dashboard.Controls.Add(this.FakeGroupPanel);
            this.tabPage1_Dashboard.Controls.Add(this.GroupTile);
            this.tabPage1_Dashboard.Controls.Add(this.DownloadTile);
            this.tabPage1_Dashboard.Controls.Add(this.ReplyDateLabel);
            this.tabPage1_Dashboard.Controls.Add(this.messageLabel);
            this.tabPage1_Dashboard.Controls.Add(this.fileGrid);
            this.tabPage1_Dashboard.Controls.Add(this.sizeProgressBar);
            this.tabPage1_Dashboard.Controls.Add(this.GridCountLabel);
            this.tabPage1_Dashboard.Controls.Add(this.GridStatusLabel);
            this.tabPage1_Dashboard.Controls.Add(this.ImportTile);
            this.tabPage1_Dashboard.Controls.Add(this.RestoreTile);
            this.tabPage1_Dashboard.Controls.Add(this.messageTile);
            this.tabPage1_Dashboard.Controls.Add(this.sendTile);
            this.tabPage1_Dashboard.Controls.Add(this.listBox_dashboard_fakeclients);
            this.tabPage1_Dashboard.Controls.Add(this.listBox_dashboard_fakegroups);
            this.tabPage1_Dashboard.Controls.Add(this.LiveGroupListBox);
            this.tabPage1_Dashboard.Controls.Add(this.LiveUserListBox);
            this.tabPage1_Dashboard.BackColor = System.Drawing.Color.White;
            this.tabPage1_Dashboard.Location = new System.Drawing.Point(4, 22);
            this.tabPage1_Dashboard.Name = "tabPage1_Dashboard";
            this.tabPage1_Dashboard.Size = new System.Drawing.Size(912, 504);
            this.tabPage1_Dashboard.TabIndex = 0;
            // 
            // EditPanel
            // 
            this.EditPanel.Controls.Add(this.ExportIconPictureBox);
            this.EditPanel.Controls.Add(this.ExportNameLabel);
            this.EditPanel.Controls.Add(this.ImportPanel);
            this.EditPanel.BackColor = System.Drawing.Color.White;
            this.EditPanel.Location = new System.Drawing.Point(0, 0);
            this.EditPanel.Name = "EditPanel";
            this.EditPanel.Size = new System.Drawing.Size(920, 425);
            this.EditPanel.TabIndex = 0;
            this.EditPanel.Visible = false;
            // 
            // ExportIconPictureBox
            // 
            this.ExportIconPictureBox.Image = global::BrideVex.Properties.Resources.oneway;
            this.ExportIconPictureBox.Location = new System.Drawing.Point(52, 10);
            this.ExportIconPictureBox.Name = "ExportIconPictureBox";
            this.ExportIconPictureBox.Size = new System.Drawing.Size(45, 45);
            this.ExportIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ExportIconPictureBox.TabIndex = 0;
            // 
            // ExportNameLabel
            // 
            this.ExportNameLabel.Font = new System.Drawing.Font("Segoe UI", 16F);
            this.ExportNameLabel.ForeColor = System.Drawing.Color.FromArgb(23, 135, 192);
            this.ExportNameLabel.Location = new System.Drawing.Point(105, 15);
            this.ExportNameLabel.Name = "ExportNameLabel";
            this.ExportNameLabel.Size = new System.Drawing.Size(500, 32);
            this.ExportNameLabel.TabIndex = 1;
            // 
            // ImportPanel
            // 
            this.ImportPanel.Controls.Add(this.BackupStatusLabel);
            this.ImportPanel.Controls.Add(this.BackupPathTextBox);
            this.ImportPanel.Controls.Add(this.BackupLabel);
            this.ImportPanel.Controls.Add(this.BackupNameTextBox);
            this.ImportPanel.Controls.Add(this.ImportLabel);
            this.ImportPanel.Controls.Add(this.ImportSearchTextBox);
            this.ImportPanel.Controls.Add(this.RestoreLabel);
            this.ImportPanel.Controls.Add(this.PinTextBox);
            this.ImportPanel.Controls.Add(this.ImportFileTile);
            this.ImportPanel.Controls.Add(this.ImportFolderTile);
            this.ImportPanel.Location = new System.Drawing.Point(52, 70);
            this.ImportPanel.Name = "ImportPanel";
            this.ImportPanel.Size = new System.Drawing.Size(500, 260);
            this.ImportPanel.TabIndex = 2;
            // 
            // BackupStatusLabel
            // 
            this.BackupStatusLabel.Location = new System.Drawing.Point(0, 3);
            this.BackupStatusLabel.Name = "BackupStatusLabel";
            this.BackupStatusLabel.Size = new System.Drawing.Size(150, 20);
            this.BackupStatusLabel.TabIndex = 0;
            // 
            // BackupPathTextBox
            // 
            this.BackupPathTextBox.Location = new System.Drawing.Point(150, 0);
            this.BackupPathTextBox.Name = "BackupPathTextBox";
            this.BackupPathTextBox.Size = new System.Drawing.Size(300, 23);
            this.BackupPathTextBox.TabIndex = 1;
            this.BackupPathTextBox.UseSelectable = true;
            this.BackupPathTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnOneWayFieldKeyPress);
            // 
            // BackupLabel
            // 
            this.BackupLabel.Location = new System.Drawing.Point(0, 38);
            this.BackupLabel.Name = "BackupLabel";
            this.BackupLabel.Size = new System.Drawing.Size(150, 20);
            this.BackupLabel.TabIndex = 2;
            // 
            // BackupNameTextBox
            // 
            this.BackupNameTextBox.Location = new System.Drawing.Point(150, 35);
            this.BackupNameTextBox.Name = "BackupNameTextBox";
            this.BackupNameTextBox.Size = new System.Drawing.Size(300, 23);
            this.BackupNameTextBox.TabIndex = 3;
            this.BackupNameTextBox.UseSelectable = true;
            this.BackupNameTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnOneWayFieldKeyPress);
            // 
            // ImportLabel
            // 
            this.ImportLabel.Location = new System.Drawing.Point(0, 73);
            this.ImportLabel.Name = "ImportLabel";
            this.ImportLabel.Size = new System.Drawing.Size(150, 20);
            this.ImportLabel.TabIndex = 4;
            // 
            // ImportSearchTextBox
            // 
            this.ImportSearchTextBox.Location = new System.Drawing.Point(150, 70);
            this.ImportSearchTextBox.Name = "ImportSearchTextBox";
            this.ImportSearchTextBox.Size = new System.Drawing.Size(300, 23);
            this.ImportSearchTextBox.TabIndex = 5;
            this.ImportSearchTextBox.UseSelectable = true;
            // 
            // RestoreLabel
            // 
            this.RestoreLabel.Location = new System.Drawing.Point(0, 108);
            this.RestoreLabel.Name = "RestoreLabel";
            this.RestoreLabel.Size = new System.Drawing.Size(150, 20);
            this.RestoreLabel.TabIndex = 6;
            // 
            // PinTextBox
            // 
            this.PinTextBox.Location = new System.Drawing.Point(150, 105);
            this.PinTextBox.Name = "PinTextBox";
            this.PinTextBox.Size = new System.Drawing.Size(300, 23);
            this.PinTextBox.TabIndex = 7;
            this.PinTextBox.UseSelectable = true;
            // 
            // ImportFileTile
            // 
            this.ImportFileTile.Location = new System.Drawing.Point(150, 150);
            this.ImportFileTile.Name = "ImportFileTile";
            this.ImportFileTile.Size = new System.Drawing.Size(145, 45);
            this.ImportFileTile.TabIndex = 8;
            this.ImportFileTile.Text = "OK";
            this.ImportFileTile.UseSelectable = true;
            this.ImportFileTile.Click += new System.EventHandler(this.SaveClient);
            // 
            // ImportFolderTile
            // 
            this.ImportFolderTile.Location = new System.Drawing.Point(305, 150);
            this.ImportFolderTile.Name = "ImportFolderTile";
            this.ImportFolderTile.Size = new System.Drawing.Size(145, 45);
            this.ImportFolderTile.TabIndex = 9;
            this.ImportFolderTile.Text = "X";
            this.ImportFolderTile.UseSelectable = true;
            this.ImportFolderTile.Click += new System.EventHandler(this.OnNewOneWayCancelClick);
            // 
            // ContactListPanel
            // 
            this.ContactListPanel.Controls.Add(this.ContactListLabel);
            this.ContactListPanel.Controls.Add(this.ContactIconPictureBox);
            this.ContactListPanel.Controls.Add(this.ContactPhotoPictureBox);
            this.ContactListPanel.Controls.Add(this.ContactStatusPictureBox);
            this.ContactListPanel.Controls.Add(this.label_PDFZIP);
            this.ContactListPanel.BackColor = System.Drawing.Color.White;
            this.ContactListPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ContactListPanel.Location = new System.Drawing.Point(400, 50);
            this.ContactListPanel.Name = "ContactListPanel";
            this.ContactListPanel.Size = new System.Drawing.Size(490, 280);
            this.ContactListPanel.TabIndex = 1;
            this.ContactListPanel.Visible = false;
            // 
            // ContactListLabel
            // 
            this.ContactListLabel.Font = new System.Drawing.Font("Segoe UI", 11F);
            this.ContactListLabel.Location = new System.Drawing.Point(20, 20);
            this.ContactListLabel.Name = "ContactListLabel";
            this.ContactListLabel.Size = new System.Drawing.Size(440, 25);
            this.ContactListLabel.TabIndex = 0;
            // 
            // ContactIconPictureBox
            // 
            this.ContactIconPictureBox.Image = global::BrideVex.Properties.Resources.oneway;
            this.ContactIconPictureBox.Location = new System.Drawing.Point(20, 60);
            this.ContactIconPictureBox.Name = "ContactIconPictureBox";
            this.ContactIconPictureBox.Size = new System.Drawing.Size(64, 64);
            this.ContactIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ContactIconPictureBox.TabIndex = 1;
            // 
            // ContactPhotoPictureBox
            // 
            this.ContactPhotoPictureBox.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.ContactPhotoPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ContactPhotoPictureBox.Image = global::BrideVex.Properties.Resources.foxitpdf;
            this.ContactPhotoPictureBox.Location = new System.Drawing.Point(120, 60);
            this.ContactPhotoPictureBox.Name = "ContactPhotoPictureBox";
            this.ContactPhotoPictureBox.Size = new System.Drawing.Size(100, 64);
            this.ContactPhotoPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ContactPhotoPictureBox.TabIndex = 2;
            this.ContactPhotoPictureBox.Click += new System.EventHandler(this.HideFormatChoice);
            this.ContactPhotoPictureBox.Click += new System.EventHandler(this.ExportPdf);
            // 
            // ContactStatusPictureBox
            // 
            this.ContactStatusPictureBox.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.ContactStatusPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ContactStatusPictureBox.Location = new System.Drawing.Point(240, 60);
            this.ContactStatusPictureBox.Name = "ContactStatusPictureBox";
            this.ContactStatusPictureBox.Size = new System.Drawing.Size(100, 64);
            this.ContactStatusPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ContactStatusPictureBox.TabIndex = 3;
            this.ContactStatusPictureBox.Click += new System.EventHandler(this.HideFormatChoice);
            this.ContactStatusPictureBox.Click += new System.EventHandler(this.ExportZip);
            // 
            // label_PDFZIP
            // 
            this.label_PDFZIP.Location = new System.Drawing.Point(20, 140);
            this.label_PDFZIP.Name = "label_PDFZIP";
            this.label_PDFZIP.Size = new System.Drawing.Size(440, 25);
            this.label_PDFZIP.TabIndex = 4;
            // 
            // MessageSearchTextBox
            // 
            this.MessageSearchTextBox.Location = new System.Drawing.Point(400, 50);
            this.MessageSearchTextBox.Multiline = true;
            this.MessageSearchTextBox.Name = "MessageSearchTextBox";
            this.MessageSearchTextBox.ReadOnly = true;
            this.MessageSearchTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.MessageSearchTextBox.Size = new System.Drawing.Size(490, 280);
            this.MessageSearchTextBox.TabIndex = 2;
            this.MessageSearchTextBox.UseSelectable = true;
            this.MessageSearchTextBox.Visible = false;
            // 
            // messageTextBox
            // 
            this.messageTextBox.Location = new System.Drawing.Point(400, 50);
            this.messageTextBox.Multiline = true;
            this.messageTextBox.Name = "messageTextBox";
            this.messageTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.messageTextBox.Size = new System.Drawing.Size(490, 280);
            this.messageTextBox.TabIndex = 3;
            this.messageTextBox.UseSelectable = true;
            this.messageTextBox.Visible = false;
            // 
            // headlineLabel
            // 
            this.headlineLabel.Font = new System.Drawing.Font("Segoe UI", 16F);
            this.headlineLabel.ForeColor = System.Drawing.Color.FromArgb(23, 135, 192);
            this.headlineLabel.Location = new System.Drawing.Point(52, 8);
            this.headlineLabel.Name = "headlineLabel";
            this.headlineLabel.Size = new System.Drawing.Size(330, 32);
            this.headlineLabel.TabIndex = 4;
            // 
            // captionLabel
            // 
            this.captionLabel.Location = new System.Drawing.Point(52, 45);
            this.captionLabel.Name = "captionLabel";
            this.captionLabel.Size = new System.Drawing.Size(330, 45);
            this.captionLabel.TabIndex = 5;
            // 
            // welcomeLabel
            // 
            this.welcomeLabel.Location = new System.Drawing.Point(52, 45);
            this.welcomeLabel.Name = "welcomeLabel";
            this.welcomeLabel.Size = new System.Drawing.Size(330, 45);
            this.welcomeLabel.TabIndex = 6;
            this.welcomeLabel.Visible = false;
            // 
            // BackupTile
            // 
            this.BackupTile.Location = new System.Drawing.Point(52, 100);
            this.BackupTile.Name = "BackupTile";
            this.BackupTile.Size = new System.Drawing.Size(160, 45);
            this.BackupTile.TabIndex = 7;
            this.BackupTile.UseSelectable = true;
            this.BackupTile.Click += new System.EventHandler(this.BackToCompanies);
            this.BackupTile.MouseHover += new System.EventHandler(this.Tooltip_MouseHover);
            // 
            // RecipientListPanel
            // 
            this.RecipientListPanel.Controls.Add(this.RecipientListLabel);
            this.RecipientListPanel.Controls.Add(this.PersonListLabel);
            this.RecipientListPanel.Controls.Add(this.LiveFilterTextBox);
            this.RecipientListPanel.Controls.Add(this.companyListBox);
            this.RecipientListPanel.BackColor = System.Drawing.Color.White;
            this.RecipientListPanel.Location = new System.Drawing.Point(52, 160);
            this.RecipientListPanel.Name = "RecipientListPanel";
            this.RecipientListPanel.Size = new System.Drawing.Size(320, 200);
            this.RecipientListPanel.TabIndex = 8;
            // 
            // RecipientListLabel
            // 
            this.RecipientListLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.RecipientListLabel.Location = new System.Drawing.Point(0, 0);
            this.RecipientListLabel.Name = "RecipientListLabel";
            this.RecipientListLabel.Size = new System.Drawing.Size(200, 20);
            this.RecipientListLabel.TabIndex = 0;
            // 
            // PersonListLabel
            // 
            this.PersonListLabel.Location = new System.Drawing.Point(210, 0);
            this.PersonListLabel.Name = "PersonListLabel";
            this.PersonListLabel.Size = new System.Drawing.Size(110, 20);
            this.PersonListLabel.TabIndex = 1;
            // 
            // LiveFilterTextBox
            // 
            this.LiveFilterTextBox.Location = new System.Drawing.Point(0, 22);
            this.LiveFilterTextBox.Name = "LiveFilterTextBox";
            this.LiveFilterTextBox.Size = new System.Drawing.Size(320, 23);
            this.LiveFilterTextBox.TabIndex = 2;
            this.LiveFilterTextBox.UseSelectable = true;
            this.LiveFilterTextBox.TextChanged += new System.EventHandler(this.SearchRecipient);
            this.LiveFilterTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnPersonSearchKeyPress);
            // 
            // companyListBox
            // 
            this.companyListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.companyListBox.IntegralHeight = false;
            this.companyListBox.Location = new System.Drawing.Point(0, 50);
            this.companyListBox.Name = "companyListBox";
            this.companyListBox.Size = new System.Drawing.Size(320, 150);
            this.companyListBox.TabIndex = 3;
            this.companyListBox.Click += new System.EventHandler(this.OnFirmSelectionChanged);
            this.companyListBox.DoubleClick += new System.EventHandler(this.listBox_dashboard_schlüsselgruppe_DoubleClick);
            this.companyListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnCompanyMouseDown);
            this.companyListBox.MouseHover += new System.EventHandler(this.Tooltip_MouseHover);
            this.companyListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawListItemWithImage);
            this.companyListBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MeasureListItem);
            // 
            // GroupListPanel
            // 
            this.GroupListPanel.Controls.Add(this.GroupListLabel);
            this.GroupListPanel.Controls.Add(this.selectedPersonLabel);
            this.GroupListPanel.Controls.Add(this.CertificateTextBox);
            this.GroupListPanel.Controls.Add(this.CertificateIconPictureBox);
            this.GroupListPanel.Controls.Add(this.listBox_dashboard_personen);
            this.GroupListPanel.Controls.Add(this.GroupCountLabel);
            this.GroupListPanel.BackColor = System.Drawing.Color.White;
            this.GroupListPanel.Location = new System.Drawing.Point(52, 160);
            this.GroupListPanel.Name = "GroupListPanel";
            this.GroupListPanel.Size = new System.Drawing.Size(320, 200);
            this.GroupListPanel.TabIndex = 9;
            this.GroupListPanel.Visible = false;
            // 
            // GroupListLabel
            // 
            this.GroupListLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.GroupListLabel.Location = new System.Drawing.Point(0, 0);
            this.GroupListLabel.Name = "GroupListLabel";
            this.GroupListLabel.Size = new System.Drawing.Size(320, 20);
            this.GroupListLabel.TabIndex = 0;
            // 
            // selectedPersonLabel
            // 
            this.selectedPersonLabel.Location = new System.Drawing.Point(0, 180);
            this.selectedPersonLabel.Name = "selectedPersonLabel";
            this.selectedPersonLabel.Size = new System.Drawing.Size(320, 20);
            this.selectedPersonLabel.TabIndex = 1;
            // 
            // CertificateTextBox
            // 
            this.CertificateTextBox.Location = new System.Drawing.Point(0, 22);
            this.CertificateTextBox.Name = "CertificateTextBox";
            this.CertificateTextBox.Size = new System.Drawing.Size(290, 23);
            this.CertificateTextBox.TabIndex = 2;
            this.CertificateTextBox.UseSelectable = true;
            this.CertificateTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnPersonSearchKeyPress);
            // 
            // CertificateIconPictureBox
            // 
            this.CertificateIconPictureBox.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.CertificateIconPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CertificateIconPictureBox.Location = new System.Drawing.Point(295, 22);
            this.CertificateIconPictureBox.Name = "CertificateIconPictureBox";
            this.CertificateIconPictureBox.Size = new System.Drawing.Size(23, 23);
            this.CertificateIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.CertificateIconPictureBox.TabIndex = 3;
            this.CertificateIconPictureBox.Click += new System.EventHandler(this.SearchRecipient_Click);
            // 
            // listBox_dashboard_personen
            // 
            this.listBox_dashboard_personen.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBox_dashboard_personen.IntegralHeight = false;
            this.listBox_dashboard_personen.Location = new System.Drawing.Point(0, 50);
            this.listBox_dashboard_personen.Name = "listBox_dashboard_personen";
            this.listBox_dashboard_personen.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBox_dashboard_personen.Size = new System.Drawing.Size(320, 128);
            this.listBox_dashboard_personen.TabIndex = 4;
            this.listBox_dashboard_personen.Click += new System.EventHandler(this.OnCompanySelectedIndexChanged);
            this.listBox_dashboard_personen.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PersonListMouseDown);
            this.listBox_dashboard_personen.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnPersonListMouseMove);
            this.listBox_dashboard_personen.MouseHover += new System.EventHandler(this.Tooltip_MouseHover);
            this.listBox_dashboard_personen.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawListItemWithImageAlt);
            this.listBox_dashboard_personen.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MeasureListItem);
            // 
            // GroupCountLabel
            // 
            this.GroupCountLabel.Location = new System.Drawing.Point(230, 0);
            this.GroupCountLabel.Name = "GroupCountLabel";
            this.GroupCountLabel.Size = new System.Drawing.Size(90, 20);
            this.GroupCountLabel.TabIndex = 5;
            // 
            // LiveInputPanel
            // 
            this.LiveInputPanel.Controls.Add(this.LiveHintLabel);
            this.LiveInputPanel.Controls.Add(this.LiveInputLabel);
            this.LiveInputPanel.Controls.Add(this.LiveNoticeLabel);
            this.LiveInputPanel.Controls.Add(this.LiveErrorLabel);
            this.LiveInputPanel.Controls.Add(this.LiveInputTextBox);
            this.LiveInputPanel.Controls.Add(this.LiveImagePictureBox);
            this.LiveInputPanel.Controls.Add(this.listBox_dashboard_gruppe);
            this.LiveInputPanel.BackColor = System.Drawing.Color.White;
            this.LiveInputPanel.Location = new System.Drawing.Point(52, 160);
            this.LiveInputPanel.Name = "LiveInputPanel";
            this.LiveInputPanel.Size = new System.Drawing.Size(320, 200);
            this.LiveInputPanel.TabIndex = 10;
            this.LiveInputPanel.Visible = false;
            // 
            // LiveHintLabel
            // 
            this.LiveHintLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.LiveHintLabel.Location = new System.Drawing.Point(0, 0);
            this.LiveHintLabel.Name = "LiveHintLabel";
            this.LiveHintLabel.Size = new System.Drawing.Size(150, 20);
            this.LiveHintLabel.TabIndex = 0;
            // 
            // LiveInputLabel
            // 
            this.LiveInputLabel.Location = new System.Drawing.Point(150, 0);
            this.LiveInputLabel.Name = "LiveInputLabel";
            this.LiveInputLabel.Size = new System.Drawing.Size(100, 20);
            this.LiveInputLabel.TabIndex = 1;
            // 
            // LiveNoticeLabel
            // 
            this.LiveNoticeLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LiveNoticeLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.LiveNoticeLabel.ForeColor = System.Drawing.Color.FromArgb(23, 135, 192);
            this.LiveNoticeLabel.Location = new System.Drawing.Point(260, 0);
            this.LiveNoticeLabel.Name = "LiveNoticeLabel";
            this.LiveNoticeLabel.Size = new System.Drawing.Size(25, 20);
            this.LiveNoticeLabel.TabIndex = 2;
            this.LiveNoticeLabel.Text = "<";
            this.LiveNoticeLabel.Click += new System.EventHandler(this.OnSearchPanelHideClick);
            // 
            // LiveErrorLabel
            // 
            this.LiveErrorLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LiveErrorLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.LiveErrorLabel.ForeColor = System.Drawing.Color.FromArgb(23, 135, 192);
            this.LiveErrorLabel.Location = new System.Drawing.Point(295, 0);
            this.LiveErrorLabel.Name = "LiveErrorLabel";
            this.LiveErrorLabel.Size = new System.Drawing.Size(25, 20);
            this.LiveErrorLabel.TabIndex = 3;
            this.LiveErrorLabel.Text = "X";
            this.LiveErrorLabel.Click += new System.EventHandler(this.OnSearchPanelCloseClick);
            // 
            // LiveInputTextBox
            // 
            this.LiveInputTextBox.Location = new System.Drawing.Point(0, 22);
            this.LiveInputTextBox.Name = "LiveInputTextBox";
            this.LiveInputTextBox.Size = new System.Drawing.Size(290, 23);
            this.LiveInputTextBox.TabIndex = 4;
            this.LiveInputTextBox.UseSelectable = true;
            this.LiveInputTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnGroupSearchKeyPress);
            // 
            // LiveImagePictureBox
            // 
            this.LiveImagePictureBox.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.LiveImagePictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LiveImagePictureBox.Location = new System.Drawing.Point(295, 22);
            this.LiveImagePictureBox.Name = "LiveImagePictureBox";
            this.LiveImagePictureBox.Size = new System.Drawing.Size(23, 23);
            this.LiveImagePictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.LiveImagePictureBox.TabIndex = 5;
            this.LiveImagePictureBox.Click += new System.EventHandler(this.OnGroupSearchClick);
            // 
            // listBox_dashboard_gruppe
            // 
            this.listBox_dashboard_gruppe.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.listBox_dashboard_gruppe.IntegralHeight = false;
            this.listBox_dashboard_gruppe.Location = new System.Drawing.Point(0, 50);
            this.listBox_dashboard_gruppe.Name = "listBox_dashboard_gruppe";
            this.listBox_dashboard_gruppe.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.listBox_dashboard_gruppe.Size = new System.Drawing.Size(320, 150);
            this.listBox_dashboard_gruppe.TabIndex = 6;
            this.listBox_dashboard_gruppe.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnGroupMouseDown);
            this.listBox_dashboard_gruppe.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawListItemWithImageAlt);
            this.listBox_dashboard_gruppe.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MeasureListItem);
            // 
            // FakeGroupPanel
            // 
            this.FakeGroupPanel.Controls.Add(this.FakeGroupListBox);
            this.FakeGroupPanel.Controls.Add(this.ExportLabel);
            this.FakeGroupPanel.BackColor = System.Drawing.Color.White;
            this.FakeGroupPanel.Location = new System.Drawing.Point(52, 160);
            this.FakeGroupPanel.Name = "FakeGroupPanel";
            this.FakeGroupPanel.Size = new System.Drawing.Size(320, 200);
            this.FakeGroupPanel.TabIndex = 11;
            this.FakeGroupPanel.Visible = false;
            // 
            // FakeGroupListBox
            // 
            this.FakeGroupListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.FakeGroupListBox.IntegralHeight = false;
            this.FakeGroupListBox.Location = new System.Drawing.Point(0, 0);
            this.FakeGroupListBox.Name = "FakeGroupListBox";
            this.FakeGroupListBox.Size = new System.Drawing.Size(320, 175);
            this.FakeGroupListBox.TabIndex = 0;
            this.FakeGroupListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.DrawListItemWithImageAlt);
            this.FakeGroupListBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.MeasureListItem);
            // 
            // ExportLabel
            // 
            this.ExportLabel.ForeColor = System.Drawing.Color.Gray;
            this.ExportLabel.Location = new System.Drawing.Point(0, 178);
            this.ExportLabel.Name = "ExportLabel";
            this.ExportLabel.Size = new System.Drawing.Size(320, 20);
            this.ExportLabel.TabIndex = 1;
            this.ExportLabel.Visible = false;
            // 
            // GroupTile
            // 
            this.GroupTile.Location = new System.Drawing.Point(52, 370);
            this.GroupTile.Name = "GroupTile";
            this.GroupTile.Size = new System.Drawing.Size(160, 45);
            this.GroupTile.TabIndex = 12;
            this.GroupTile.UseSelectable = true;
            this.GroupTile.Visible = false;
            this.GroupTile.Click += new System.EventHandler(this.ConfirmRecipients);
            // 
            // DownloadTile
            // 
            this.DownloadTile.Location = new System.Drawing.Point(222, 370);
            this.DownloadTile.Name = "DownloadTile";
            this.DownloadTile.Size = new System.Drawing.Size(150, 45);
            this.DownloadTile.TabIndex = 13;
            this.DownloadTile.UseSelectable = true;
            this.DownloadTile.Visible = false;
            this.DownloadTile.Click += new System.EventHandler(this.ResetPersonSelection);
            // 
            // ReplyDateLabel
            // 
            this.ReplyDateLabel.Location = new System.Drawing.Point(400, 25);
            this.ReplyDateLabel.Name = "ReplyDateLabel";
            this.ReplyDateLabel.Size = new System.Drawing.Size(490, 20);
            this.ReplyDateLabel.TabIndex = 14;
            this.ReplyDateLabel.Visible = false;
            // 
            // messageLabel
            // 
            this.messageLabel.Location = new System.Drawing.Point(400, 25);
            this.messageLabel.Name = "messageLabel";
            this.messageLabel.Size = new System.Drawing.Size(490, 20);
            this.messageLabel.TabIndex = 15;
            this.messageLabel.Visible = false;
            // 
            // fileGrid
            // 
            this.fileGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.NameColumn,
            this.DateColumn,
            this.SizeColumn});
            this.fileGrid.AllowDrop = true;
            this.fileGrid.BackgroundColor = System.Drawing.Color.White;
            this.fileGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.fileGrid.Location = new System.Drawing.Point(400, 50);
            this.fileGrid.Name = "fileGrid";
            this.fileGrid.RowHeadersVisible = false;
            this.fileGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.fileGrid.Size = new System.Drawing.Size(490, 280);
            this.fileGrid.TabIndex = 16;
            this.fileGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FilesGridKeyDown);
            // A click selects the row and takes the keys (Delete), also after a dialog: Mono gives
            // a window no focus back when a dialog closes without a window manager, and a click
            // on a grid only focuses it inside a window that has the focus.
            this.fileGrid.MouseDown += (sender, e) => this.fileGrid.Focus();
            this.fileGrid.MouseHover += new System.EventHandler(this.Tooltip_MouseHover);
            // 
            // sizeProgressBar
            // 
            this.sizeProgressBar.Location = new System.Drawing.Point(400, 335);
            this.sizeProgressBar.Name = "sizeProgressBar";
            this.sizeProgressBar.Size = new System.Drawing.Size(490, 10);
            this.sizeProgressBar.TabIndex = 17;
            // 
            // GridCountLabel
            // 
            this.GridCountLabel.Location = new System.Drawing.Point(400, 350);
            this.GridCountLabel.Name = "GridCountLabel";
            this.GridCountLabel.Size = new System.Drawing.Size(240, 18);
            this.GridCountLabel.TabIndex = 18;
            // 
            // GridStatusLabel
            // 
            this.GridStatusLabel.Location = new System.Drawing.Point(650, 350);
            this.GridStatusLabel.Name = "GridStatusLabel";
            this.GridStatusLabel.Size = new System.Drawing.Size(240, 18);
            this.GridStatusLabel.TabIndex = 19;
            // 
            // ImportTile
            // 
            this.ImportTile.Location = new System.Drawing.Point(400, 375);
            this.ImportTile.Name = "ImportTile";
            this.ImportTile.Size = new System.Drawing.Size(115, 50);
            this.ImportTile.TabIndex = 20;
            this.ImportTile.UseSelectable = true;
            this.ImportTile.Click += new System.EventHandler(this.ImportFiles);
            this.ImportTile.MouseHover += new System.EventHandler(this.Tooltip_MouseHover);
            // 
            // RestoreTile
            // 
            this.RestoreTile.Location = new System.Drawing.Point(520, 375);
            this.RestoreTile.Name = "RestoreTile";
            this.RestoreTile.Size = new System.Drawing.Size(115, 50);
            this.RestoreTile.TabIndex = 21;
            this.RestoreTile.UseSelectable = true;
            this.RestoreTile.Click += new System.EventHandler(this.ClearCryptFolder);
            this.RestoreTile.MouseHover += new System.EventHandler(this.Tooltip_MouseHover);
            // 
            // messageTile
            // 
            this.messageTile.Location = new System.Drawing.Point(640, 375);
            this.messageTile.Name = "messageTile";
            this.messageTile.Size = new System.Drawing.Size(125, 50);
            this.messageTile.TabIndex = 22;
            this.messageTile.UseSelectable = true;
            this.messageTile.Click += new System.EventHandler(this.OnMessageTileClick);
            this.messageTile.MouseHover += new System.EventHandler(this.Tooltip_MouseHover);
            // 
            // sendTile
            // 
            this.sendTile.Location = new System.Drawing.Point(770, 375);
            this.sendTile.Name = "sendTile";
            this.sendTile.Size = new System.Drawing.Size(120, 50);
            this.sendTile.TabIndex = 23;
            this.sendTile.UseSelectable = true;
            this.sendTile.Visible = false;
            this.sendTile.Click += new System.EventHandler(this.CryptNow);
            // 
            // listBox_dashboard_fakeclients
            // 
            this.listBox_dashboard_fakeclients.Location = new System.Drawing.Point(0, 450);
            this.listBox_dashboard_fakeclients.Name = "listBox_dashboard_fakeclients";
            this.listBox_dashboard_fakeclients.Size = new System.Drawing.Size(100, 20);
            this.listBox_dashboard_fakeclients.TabIndex = 24;
            this.listBox_dashboard_fakeclients.Visible = false;
            // 
            // listBox_dashboard_fakegroups
            // 
            this.listBox_dashboard_fakegroups.Location = new System.Drawing.Point(110, 450);
            this.listBox_dashboard_fakegroups.Name = "listBox_dashboard_fakegroups";
            this.listBox_dashboard_fakegroups.Size = new System.Drawing.Size(100, 20);
            this.listBox_dashboard_fakegroups.TabIndex = 25;
            this.listBox_dashboard_fakegroups.Visible = false;
            // 
            // LiveGroupListBox
            // 
            this.LiveGroupListBox.Location = new System.Drawing.Point(220, 450);
            this.LiveGroupListBox.Name = "LiveGroupListBox";
            this.LiveGroupListBox.Size = new System.Drawing.Size(100, 20);
            this.LiveGroupListBox.TabIndex = 26;
            this.LiveGroupListBox.Visible = false;
            // 
            // LiveUserListBox
            // 
            this.LiveUserListBox.Location = new System.Drawing.Point(330, 450);
            this.LiveUserListBox.Name = "LiveUserListBox";
            this.LiveUserListBox.Size = new System.Drawing.Size(100, 20);
            this.LiveUserListBox.TabIndex = 27;
            this.LiveUserListBox.Visible = false;
            // 
            // ContactsTabPage
            // 
            this.ContactsTabPage.Controls.Add(this.HeadlineLabel);
            this.ContactsTabPage.Controls.Add(this.RemainingLabel);
            this.ContactsTabPage.Controls.Add(this.AdminHintLabel1);
            this.ContactsTabPage.Controls.Add(this.AdminHintLabel2);
            this.ContactsTabPage.Controls.Add(this.TitleLabel);
            this.ContactsTabPage.Controls.Add(this.SizeLabel);
            this.ContactsTabPage.Controls.Add(this.CountLabel);
            this.ContactsTabPage.Controls.Add(this.HeaderLabel);
            this.ContactsTabPage.Controls.Add(this.NameLabel);
            this.ContactsTabPage.Controls.Add(this.DateLabel);
            this.ContactsTabPage.Controls.Add(this.ContentPanel);
            this.ContactsTabPage.Controls.Add(this.DetailsPanel);
            this.ContactsTabPage.BackColor = System.Drawing.Color.White;
            this.ContactsTabPage.Location = new System.Drawing.Point(4, 22);
            this.ContactsTabPage.Name = "ContactsTabPage";
            this.ContactsTabPage.Size = new System.Drawing.Size(912, 504);
            this.ContactsTabPage.TabIndex = 1;
            // 
            // HeadlineLabel
            // 
            this.HeadlineLabel.Font = new System.Drawing.Font("Segoe UI", 16F);
            this.HeadlineLabel.ForeColor = System.Drawing.Color.FromArgb(23, 135, 192);
            this.HeadlineLabel.Location = new System.Drawing.Point(50, 5);
            this.HeadlineLabel.Name = "HeadlineLabel";
            this.HeadlineLabel.Size = new System.Drawing.Size(600, 32);
            this.HeadlineLabel.TabIndex = 0;
            // 
            // RemainingLabel
            // 
            this.RemainingLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.RemainingLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.RemainingLabel.Location = new System.Drawing.Point(50, 50);
            this.RemainingLabel.Name = "RemainingLabel";
            this.RemainingLabel.Size = new System.Drawing.Size(290, 40);
            this.RemainingLabel.TabIndex = 1;
            this.RemainingLabel.Visible = false;
            this.RemainingLabel.Click += new System.EventHandler(this.ShowContactsStep1);
            // 
            // AdminHintLabel1
            // 
            this.AdminHintLabel1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.AdminHintLabel1.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.AdminHintLabel1.Location = new System.Drawing.Point(50, 110);
            this.AdminHintLabel1.Name = "AdminHintLabel1";
            this.AdminHintLabel1.Size = new System.Drawing.Size(290, 40);
            this.AdminHintLabel1.TabIndex = 2;
            this.AdminHintLabel1.Visible = false;
            this.AdminHintLabel1.Click += new System.EventHandler(this.ShowContactsStep2);
            // 
            // AdminHintLabel2
            // 
            this.AdminHintLabel2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.AdminHintLabel2.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.AdminHintLabel2.Location = new System.Drawing.Point(50, 170);
            this.AdminHintLabel2.Name = "AdminHintLabel2";
            this.AdminHintLabel2.Size = new System.Drawing.Size(290, 40);
            this.AdminHintLabel2.TabIndex = 3;
            this.AdminHintLabel2.Visible = false;
            this.AdminHintLabel2.Click += new System.EventHandler(this.ShowContactsStep3);
            // 
            // TitleLabel
            // 
            this.TitleLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.TitleLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.TitleLabel.Location = new System.Drawing.Point(50, 50);
            this.TitleLabel.Name = "TitleLabel";
            this.TitleLabel.Size = new System.Drawing.Size(290, 40);
            this.TitleLabel.TabIndex = 4;
            this.TitleLabel.Click += new System.EventHandler(this.ShowContactsStep1);
            // 
            // SizeLabel
            // 
            this.SizeLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SizeLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.SizeLabel.Location = new System.Drawing.Point(50, 110);
            this.SizeLabel.Name = "SizeLabel";
            this.SizeLabel.Size = new System.Drawing.Size(290, 40);
            this.SizeLabel.TabIndex = 5;
            this.SizeLabel.Visible = false;
            this.SizeLabel.Click += new System.EventHandler(this.ShowContactsStep2);
            // 
            // CountLabel
            // 
            this.CountLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CountLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.CountLabel.Location = new System.Drawing.Point(50, 170);
            this.CountLabel.Name = "CountLabel";
            this.CountLabel.Size = new System.Drawing.Size(290, 40);
            this.CountLabel.TabIndex = 6;
            this.CountLabel.Visible = false;
            this.CountLabel.Click += new System.EventHandler(this.ShowContactsStep3);
            // 
            // HeaderLabel
            // 
            this.HeaderLabel.BackColor = System.Drawing.Color.FromArgb(23, 135, 192);
            this.HeaderLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.HeaderLabel.Location = new System.Drawing.Point(350, 50);
            this.HeaderLabel.Name = "HeaderLabel";
            this.HeaderLabel.Size = new System.Drawing.Size(40, 40);
            this.HeaderLabel.TabIndex = 7;
            this.HeaderLabel.Visible = false;
            this.HeaderLabel.Click += new System.EventHandler(this.ShowContactsStep1);
            // 
            // NameLabel
            // 
            this.NameLabel.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.NameLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NameLabel.Location = new System.Drawing.Point(350, 110);
            this.NameLabel.Name = "NameLabel";
            this.NameLabel.Size = new System.Drawing.Size(40, 40);
            this.NameLabel.TabIndex = 8;
            this.NameLabel.Visible = false;
            this.NameLabel.Click += new System.EventHandler(this.ShowContactsStep2);
            // 
            // DateLabel
            // 
            this.DateLabel.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.DateLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DateLabel.Location = new System.Drawing.Point(350, 170);
            this.DateLabel.Name = "DateLabel";
            this.DateLabel.Size = new System.Drawing.Size(40, 40);
            this.DateLabel.TabIndex = 9;
            this.DateLabel.Visible = false;
            this.DateLabel.Click += new System.EventHandler(this.ShowContactsStep3);
            // 
            // ContentPanel
            // 
            this.ContentPanel.Controls.Add(this.PathLabel);
            this.ContentPanel.Controls.Add(this.treeView_kontakte_verwalten);
            this.ContentPanel.Controls.Add(this.ClientPanel);
            this.ContentPanel.Controls.Add(this.KeyGroupPanel);
            this.ContentPanel.Location = new System.Drawing.Point(400, 50);
            this.ContentPanel.Name = "ContentPanel";
            this.ContentPanel.Size = new System.Drawing.Size(482, 330);
            this.ContentPanel.TabIndex = 10;
            // 
            // PathLabel
            // 
            this.PathLabel.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.PathLabel.Location = new System.Drawing.Point(0, 0);
            this.PathLabel.Name = "PathLabel";
            this.PathLabel.Size = new System.Drawing.Size(480, 20);
            this.PathLabel.TabIndex = 0;
            // 
            // treeView_kontakte_verwalten
            // 
            this.treeView_kontakte_verwalten.ImageList = this.IconImageList;
            this.treeView_kontakte_verwalten.Location = new System.Drawing.Point(0, 25);
            this.treeView_kontakte_verwalten.Name = "treeView_kontakte_verwalten";
            this.treeView_kontakte_verwalten.Size = new System.Drawing.Size(480, 209);
            this.treeView_kontakte_verwalten.TabIndex = 1;
            this.treeView_kontakte_verwalten.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TreeViewNodeRightClick);
            this.treeView_kontakte_verwalten.MouseHover += new System.EventHandler(this.Tooltip_MouseHover);
            // 
            // ClientPanel
            // 
            this.ClientPanel.Controls.Add(this.ClientFirstNameLabel);
            this.ClientPanel.Controls.Add(this.ClientLastNameTextBox);
            this.ClientPanel.Controls.Add(this.ClientLastNameLabel);
            this.ClientPanel.Controls.Add(this.ClientFirstNameTextBox);
            this.ClientPanel.Controls.Add(this.ClientEmailLabel);
            this.ClientPanel.Controls.Add(this.ClientEmailTextBox);
            this.ClientPanel.Controls.Add(this.SaveClientTile);
            this.ClientPanel.Controls.Add(this.CancelClientTile);
            this.ClientPanel.Location = new System.Drawing.Point(0, 240);
            this.ClientPanel.Name = "ClientPanel";
            this.ClientPanel.Size = new System.Drawing.Size(482, 0);
            this.ClientPanel.TabIndex = 2;
            // 
            // ClientFirstNameLabel
            // 
            this.ClientFirstNameLabel.Location = new System.Drawing.Point(0, 3);
            this.ClientFirstNameLabel.Name = "ClientFirstNameLabel";
            this.ClientFirstNameLabel.Size = new System.Drawing.Size(150, 20);
            this.ClientFirstNameLabel.TabIndex = 0;
            // 
            // ClientLastNameTextBox
            // 
            this.ClientLastNameTextBox.Location = new System.Drawing.Point(150, 30);
            this.ClientLastNameTextBox.Name = "ClientLastNameTextBox";
            this.ClientLastNameTextBox.Size = new System.Drawing.Size(230, 23);
            this.ClientLastNameTextBox.TabIndex = 1;
            this.ClientLastNameTextBox.UseSelectable = true;
            // 
            // ClientLastNameLabel
            // 
            this.ClientLastNameLabel.Location = new System.Drawing.Point(0, 33);
            this.ClientLastNameLabel.Name = "ClientLastNameLabel";
            this.ClientLastNameLabel.Size = new System.Drawing.Size(150, 20);
            this.ClientLastNameLabel.TabIndex = 2;
            // 
            // ClientFirstNameTextBox
            // 
            this.ClientFirstNameTextBox.Location = new System.Drawing.Point(150, 0);
            this.ClientFirstNameTextBox.Name = "ClientFirstNameTextBox";
            this.ClientFirstNameTextBox.Size = new System.Drawing.Size(230, 23);
            this.ClientFirstNameTextBox.TabIndex = 3;
            this.ClientFirstNameTextBox.UseSelectable = true;
            // 
            // ClientEmailLabel
            // 
            this.ClientEmailLabel.Location = new System.Drawing.Point(0, 63);
            this.ClientEmailLabel.Name = "ClientEmailLabel";
            this.ClientEmailLabel.Size = new System.Drawing.Size(150, 20);
            this.ClientEmailLabel.TabIndex = 4;
            // 
            // ClientEmailTextBox
            // 
            this.ClientEmailTextBox.Location = new System.Drawing.Point(150, 60);
            this.ClientEmailTextBox.Name = "ClientEmailTextBox";
            this.ClientEmailTextBox.Size = new System.Drawing.Size(230, 23);
            this.ClientEmailTextBox.TabIndex = 5;
            this.ClientEmailTextBox.UseSelectable = true;
            // 
            // SaveClientTile
            // 
            this.SaveClientTile.Location = new System.Drawing.Point(390, 0);
            this.SaveClientTile.Name = "SaveClientTile";
            this.SaveClientTile.Size = new System.Drawing.Size(90, 40);
            this.SaveClientTile.TabIndex = 6;
            this.SaveClientTile.UseSelectable = true;
            this.SaveClientTile.Click += new System.EventHandler(this.SaveContactEdit);
            // 
            // CancelClientTile
            // 
            this.CancelClientTile.Location = new System.Drawing.Point(390, 45);
            this.CancelClientTile.Name = "CancelClientTile";
            this.CancelClientTile.Size = new System.Drawing.Size(90, 40);
            this.CancelClientTile.TabIndex = 7;
            this.CancelClientTile.UseSelectable = true;
            this.CancelClientTile.Click += new System.EventHandler(this.CancelEditLinkClicked);
            // 
            // KeyGroupPanel
            // 
            this.KeyGroupPanel.Controls.Add(this.KeyGroupNameLabel);
            this.KeyGroupPanel.Controls.Add(this.KeyGroupNameTextBox);
            this.KeyGroupPanel.Controls.Add(this.KeyGroupPassphraseLabel);
            this.KeyGroupPanel.Controls.Add(this.KeyGroupPassphraseTextBox);
            this.KeyGroupPanel.Controls.Add(this.KeyGroupIconPictureBox);
            this.KeyGroupPanel.Controls.Add(this.CredentialsPanel);
            this.KeyGroupPanel.Controls.Add(this.SaveKeyGroupTile);
            this.KeyGroupPanel.Controls.Add(this.CancelKeyGroupTile);
            this.KeyGroupPanel.Location = new System.Drawing.Point(0, 240);
            this.KeyGroupPanel.Name = "KeyGroupPanel";
            this.KeyGroupPanel.Size = new System.Drawing.Size(482, 0);
            this.KeyGroupPanel.TabIndex = 3;
            // 
            // KeyGroupNameLabel
            // 
            this.KeyGroupNameLabel.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.KeyGroupNameLabel.Location = new System.Drawing.Point(0, 0);
            this.KeyGroupNameLabel.Name = "KeyGroupNameLabel";
            this.KeyGroupNameLabel.Size = new System.Drawing.Size(150, 28);
            this.KeyGroupNameLabel.TabIndex = 0;
            // 
            // KeyGroupNameTextBox
            // 
            this.KeyGroupNameTextBox.Location = new System.Drawing.Point(150, 0);
            this.KeyGroupNameTextBox.Name = "KeyGroupNameTextBox";
            this.KeyGroupNameTextBox.Size = new System.Drawing.Size(200, 23);
            this.KeyGroupNameTextBox.TabIndex = 1;
            this.KeyGroupNameTextBox.UseSelectable = true;
            // 
            // KeyGroupPassphraseLabel
            // 
            this.KeyGroupPassphraseLabel.Font = new System.Drawing.Font("Segoe UI", 8F);
            this.KeyGroupPassphraseLabel.Location = new System.Drawing.Point(0, 30);
            this.KeyGroupPassphraseLabel.Name = "KeyGroupPassphraseLabel";
            this.KeyGroupPassphraseLabel.Size = new System.Drawing.Size(150, 28);
            this.KeyGroupPassphraseLabel.TabIndex = 2;
            // 
            // KeyGroupPassphraseTextBox
            // 
            this.KeyGroupPassphraseTextBox.Location = new System.Drawing.Point(150, 30);
            this.KeyGroupPassphraseTextBox.Name = "KeyGroupPassphraseTextBox";
            this.KeyGroupPassphraseTextBox.Size = new System.Drawing.Size(200, 23);
            this.KeyGroupPassphraseTextBox.TabIndex = 3;
            this.KeyGroupPassphraseTextBox.UseSelectable = true;
            this.KeyGroupPassphraseTextBox.UseSystemPasswordChar = true;
            // 
            // KeyGroupIconPictureBox
            // 
            this.KeyGroupIconPictureBox.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.KeyGroupIconPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.KeyGroupIconPictureBox.Location = new System.Drawing.Point(355, 30);
            this.KeyGroupIconPictureBox.Name = "KeyGroupIconPictureBox";
            this.KeyGroupIconPictureBox.Size = new System.Drawing.Size(23, 23);
            this.KeyGroupIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.KeyGroupIconPictureBox.TabIndex = 4;
            this.KeyGroupIconPictureBox.MouseEnter += new System.EventHandler(this.ShowPassword);
            this.KeyGroupIconPictureBox.MouseLeave += new System.EventHandler(this.HidePassword);
            // 
            // CredentialsPanel
            // 
            this.CredentialsPanel.Controls.Add(this.CredentialsTextBox);
            this.CredentialsPanel.Location = new System.Drawing.Point(0, 58);
            this.CredentialsPanel.Name = "CredentialsPanel";
            this.CredentialsPanel.Size = new System.Drawing.Size(385, 32);
            this.CredentialsPanel.TabIndex = 5;
            // 
            // CredentialsTextBox
            // 
            this.CredentialsTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CredentialsTextBox.Font = new System.Drawing.Font("Segoe UI", 7F);
            this.CredentialsTextBox.Location = new System.Drawing.Point(0, 0);
            this.CredentialsTextBox.Multiline = true;
            this.CredentialsTextBox.Name = "CredentialsTextBox";
            this.CredentialsTextBox.ReadOnly = true;
            this.CredentialsTextBox.Size = new System.Drawing.Size(385, 32);
            this.CredentialsTextBox.TabIndex = 0;
            // 
            // SaveKeyGroupTile
            // 
            this.SaveKeyGroupTile.Location = new System.Drawing.Point(390, 0);
            this.SaveKeyGroupTile.Name = "SaveKeyGroupTile";
            this.SaveKeyGroupTile.Size = new System.Drawing.Size(90, 40);
            this.SaveKeyGroupTile.TabIndex = 6;
            this.SaveKeyGroupTile.UseSelectable = true;
            this.SaveKeyGroupTile.Click += new System.EventHandler(this.SaveFirm);
            // 
            // CancelKeyGroupTile
            // 
            this.CancelKeyGroupTile.Location = new System.Drawing.Point(390, 45);
            this.CancelKeyGroupTile.Name = "CancelKeyGroupTile";
            this.CancelKeyGroupTile.Size = new System.Drawing.Size(90, 40);
            this.CancelKeyGroupTile.TabIndex = 7;
            this.CancelKeyGroupTile.UseSelectable = true;
            this.CancelKeyGroupTile.Click += new System.EventHandler(this.CancelEditMenuClicked);
            // 
            // DetailsPanel
            // 
            this.DetailsPanel.Controls.Add(this.HeaderIconPanel);
            this.DetailsPanel.Controls.Add(this.ServerPortLabel);
            this.DetailsPanel.Controls.Add(this.ContactTextBox1);
            this.DetailsPanel.Controls.Add(this.AddressBookLabel);
            this.DetailsPanel.Controls.Add(this.ContactTextBox2);
            this.DetailsPanel.Controls.Add(this.SearchLabel);
            this.DetailsPanel.Controls.Add(this.recipientTextBox);
            this.DetailsPanel.Controls.Add(this.ArrowLabel);
            this.DetailsPanel.Controls.Add(this.FilterTextBox);
            this.DetailsPanel.Controls.Add(this.ListPanel);
            this.DetailsPanel.Controls.Add(this.ActionTile);
            this.DetailsPanel.Location = new System.Drawing.Point(400, 50);
            this.DetailsPanel.Name = "DetailsPanel";
            this.DetailsPanel.Size = new System.Drawing.Size(485, 0);
            this.DetailsPanel.TabIndex = 11;
            // 
            // HeaderIconPanel
            // 
            this.HeaderIconPanel.Controls.Add(this.ReplyIconPictureBox);
            this.HeaderIconPanel.Controls.Add(this.ReplyTextBox);
            this.HeaderIconPanel.Location = new System.Drawing.Point(280, 28);
            this.HeaderIconPanel.Name = "HeaderIconPanel";
            this.HeaderIconPanel.Size = new System.Drawing.Size(200, 175);
            this.HeaderIconPanel.TabIndex = 0;
            // 
            // ReplyIconPictureBox
            // 
            this.ReplyIconPictureBox.Image = global::BrideVex.Properties.Resources.animation_schluessel_rein;
            this.ReplyIconPictureBox.Location = new System.Drawing.Point(0, 0);
            this.ReplyIconPictureBox.Name = "ReplyIconPictureBox";
            this.ReplyIconPictureBox.Size = new System.Drawing.Size(200, 90);
            this.ReplyIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ReplyIconPictureBox.TabIndex = 0;
            // 
            // ReplyTextBox
            // 
            this.ReplyTextBox.BackColor = System.Drawing.Color.White;
            this.ReplyTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ReplyTextBox.Location = new System.Drawing.Point(0, 95);
            this.ReplyTextBox.Multiline = true;
            this.ReplyTextBox.Name = "ReplyTextBox";
            this.ReplyTextBox.ReadOnly = true;
            this.ReplyTextBox.Size = new System.Drawing.Size(200, 80);
            this.ReplyTextBox.TabIndex = 1;
            // 
            // ServerPortLabel
            // 
            this.ServerPortLabel.Location = new System.Drawing.Point(0, 0);
            this.ServerPortLabel.Name = "ServerPortLabel";
            this.ServerPortLabel.Size = new System.Drawing.Size(270, 18);
            this.ServerPortLabel.TabIndex = 1;
            // 
            // ContactTextBox1
            // 
            this.ContactTextBox1.Location = new System.Drawing.Point(0, 63);
            this.ContactTextBox1.Name = "ContactTextBox1";
            this.ContactTextBox1.Size = new System.Drawing.Size(270, 23);
            this.ContactTextBox1.TabIndex = 2;
            this.ContactTextBox1.UseSelectable = true;
            // 
            // AddressBookLabel
            // 
            this.AddressBookLabel.Location = new System.Drawing.Point(0, 45);
            this.AddressBookLabel.Name = "AddressBookLabel";
            this.AddressBookLabel.Size = new System.Drawing.Size(270, 18);
            this.AddressBookLabel.TabIndex = 3;
            // 
            // ContactTextBox2
            // 
            this.ContactTextBox2.Location = new System.Drawing.Point(0, 18);
            this.ContactTextBox2.Name = "ContactTextBox2";
            this.ContactTextBox2.Size = new System.Drawing.Size(270, 23);
            this.ContactTextBox2.TabIndex = 4;
            this.ContactTextBox2.UseSelectable = true;
            // 
            // SearchLabel
            // 
            this.SearchLabel.Location = new System.Drawing.Point(0, 90);
            this.SearchLabel.Name = "SearchLabel";
            this.SearchLabel.Size = new System.Drawing.Size(270, 18);
            this.SearchLabel.TabIndex = 5;
            // 
            // recipientTextBox
            // 
            this.recipientTextBox.Location = new System.Drawing.Point(0, 108);
            this.recipientTextBox.Name = "recipientTextBox";
            this.recipientTextBox.Size = new System.Drawing.Size(270, 23);
            this.recipientTextBox.TabIndex = 6;
            this.recipientTextBox.UseSelectable = true;
            // 
            // ArrowLabel
            // 
            this.ArrowLabel.Location = new System.Drawing.Point(-300, 160);
            this.ArrowLabel.Name = "ArrowLabel";
            this.ArrowLabel.Size = new System.Drawing.Size(200, 18);
            this.ArrowLabel.TabIndex = 7;
            // 
            // FilterTextBox
            // 
            this.FilterTextBox.Location = new System.Drawing.Point(-300, 180);
            this.FilterTextBox.Name = "FilterTextBox";
            this.FilterTextBox.Size = new System.Drawing.Size(200, 23);
            this.FilterTextBox.TabIndex = 8;
            this.FilterTextBox.UseSelectable = true;
            // 
            // ListPanel
            // 
            this.ListPanel.Controls.Add(this.NoteTextBox);
            this.ListPanel.Location = new System.Drawing.Point(-300, 179);
            this.ListPanel.Name = "ListPanel";
            this.ListPanel.Size = new System.Drawing.Size(200, 130);
            this.ListPanel.TabIndex = 9;
            // 
            // NoteTextBox
            // 
            this.NoteTextBox.BackColor = System.Drawing.Color.White;
            this.NoteTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.NoteTextBox.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.NoteTextBox.Location = new System.Drawing.Point(0, 0);
            this.NoteTextBox.Multiline = true;
            this.NoteTextBox.Name = "NoteTextBox";
            this.NoteTextBox.ReadOnly = true;
            this.NoteTextBox.Size = new System.Drawing.Size(200, 130);
            this.NoteTextBox.TabIndex = 0;
            // 
            // ActionTile
            // 
            this.ActionTile.Location = new System.Drawing.Point(0, 170);
            this.ActionTile.Name = "ActionTile";
            this.ActionTile.Size = new System.Drawing.Size(200, 45);
            this.ActionTile.TabIndex = 10;
            this.ActionTile.UseSelectable = true;
            this.ActionTile.Click += new System.EventHandler(this.SubmitNewCustomer);
            // 
            // OptionsTabPage
            // 
            this.OptionsTabPage.Controls.Add(this.MessagePanel);
            this.OptionsTabPage.Controls.Add(this.ForwardTextBox);
            this.OptionsTabPage.Controls.Add(this.KeyLabel);
            this.OptionsTabPage.Controls.Add(this.ErrorMessageLabel);
            this.OptionsTabPage.Controls.Add(this.SuccessLabel);
            this.OptionsTabPage.Controls.Add(this.WarningLabel);
            this.OptionsTabPage.Controls.Add(this.NoticeLabel);
            this.OptionsTabPage.Controls.Add(this.BannerLabel);
            this.OptionsTabPage.Controls.Add(this.FooterLabel);
            this.OptionsTabPage.Controls.Add(this.MessageLabel);
            this.OptionsTabPage.Controls.Add(this.InfoLabel);
            this.OptionsTabPage.Controls.Add(this.ErrorLabel);
            this.OptionsTabPage.Controls.Add(this.DetailLabel);
            this.OptionsTabPage.Controls.Add(this.SubtitleLabel);
            this.OptionsTabPage.Controls.Add(this.HintLabel);
            this.OptionsTabPage.Controls.Add(this.ValueLabel);
            this.OptionsTabPage.Controls.Add(this.ItemLabel);
            this.OptionsTabPage.Controls.Add(this.ProgressLabel);
            this.OptionsTabPage.Controls.Add(this.DescriptionLabel);
            this.OptionsTabPage.Controls.Add(this.StateLabel);
            this.OptionsTabPage.Controls.Add(this.CaptionLabel);
            this.OptionsTabPage.Controls.Add(this.ToolbarPanel);
            this.OptionsTabPage.Controls.Add(this.ContactPanel);
            this.OptionsTabPage.Controls.Add(this.GroupPanel);
            this.OptionsTabPage.Controls.Add(this.ArchivePanel);
            this.OptionsTabPage.Controls.Add(this.AttachmentPanel);
            this.OptionsTabPage.Controls.Add(this.EncryptPanel);
            this.OptionsTabPage.Controls.Add(this.DecryptPanel);
            this.OptionsTabPage.BackColor = System.Drawing.Color.White;
            this.OptionsTabPage.Location = new System.Drawing.Point(4, 22);
            this.OptionsTabPage.Name = "OptionsTabPage";
            this.OptionsTabPage.Size = new System.Drawing.Size(912, 504);
            this.OptionsTabPage.TabIndex = 2;
            // 
            // MessagePanel
            // 
            this.MessagePanel.Controls.Add(this.MessageToLabel);
            this.MessagePanel.Controls.Add(this.AddressPanel);
            this.MessagePanel.Controls.Add(this.MessageDateLabel);
            this.MessagePanel.Controls.Add(this.MessageToTextBox);
            this.MessagePanel.Controls.Add(this.MessageFromLabel);
            this.MessagePanel.Controls.Add(this.MessageFromTextBox);
            this.MessagePanel.Controls.Add(this.MessageTitleLabel);
            this.MessagePanel.Controls.Add(this.MessageTitleTextBox);
            this.MessagePanel.Controls.Add(this.MessageMoveTile);
            this.MessagePanel.Controls.Add(this.MessageDeleteTile);
            this.MessagePanel.BackColor = System.Drawing.Color.White;
            this.MessagePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.MessagePanel.Location = new System.Drawing.Point(400, 50);
            this.MessagePanel.Name = "MessagePanel";
            this.MessagePanel.Size = new System.Drawing.Size(480, 350);
            this.MessagePanel.TabIndex = 0;
            this.MessagePanel.Visible = false;
            // 
            // MessageToLabel
            // 
            this.MessageToLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.MessageToLabel.Location = new System.Drawing.Point(10, 10);
            this.MessageToLabel.Name = "MessageToLabel";
            this.MessageToLabel.Size = new System.Drawing.Size(460, 25);
            this.MessageToLabel.TabIndex = 0;
            // 
            // AddressPanel
            // 
            this.AddressPanel.Controls.Add(this.AddressTextBox);
            this.AddressPanel.Location = new System.Drawing.Point(10, 40);
            this.AddressPanel.Name = "AddressPanel";
            this.AddressPanel.Size = new System.Drawing.Size(460, 50);
            this.AddressPanel.TabIndex = 1;
            // 
            // AddressTextBox
            // 
            this.AddressTextBox.BackColor = System.Drawing.Color.White;
            this.AddressTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AddressTextBox.Location = new System.Drawing.Point(0, 0);
            this.AddressTextBox.Multiline = true;
            this.AddressTextBox.Name = "AddressTextBox";
            this.AddressTextBox.ReadOnly = true;
            this.AddressTextBox.Size = new System.Drawing.Size(460, 50);
            this.AddressTextBox.TabIndex = 0;
            // 
            // MessageDateLabel
            // 
            this.MessageDateLabel.Location = new System.Drawing.Point(10, 103);
            this.MessageDateLabel.Name = "MessageDateLabel";
            this.MessageDateLabel.Size = new System.Drawing.Size(200, 20);
            this.MessageDateLabel.TabIndex = 2;
            // 
            // MessageToTextBox
            // 
            this.MessageToTextBox.Location = new System.Drawing.Point(210, 100);
            this.MessageToTextBox.Name = "MessageToTextBox";
            this.MessageToTextBox.Size = new System.Drawing.Size(200, 23);
            this.MessageToTextBox.TabIndex = 3;
            this.MessageToTextBox.UseSelectable = true;
            this.MessageToTextBox.TextChanged += new System.EventHandler(this.GenerateCodeOnTextChange);
            // 
            // MessageFromLabel
            // 
            this.MessageFromLabel.Location = new System.Drawing.Point(10, 138);
            this.MessageFromLabel.Name = "MessageFromLabel";
            this.MessageFromLabel.Size = new System.Drawing.Size(200, 20);
            this.MessageFromLabel.TabIndex = 4;
            // 
            // MessageFromTextBox
            // 
            this.MessageFromTextBox.Location = new System.Drawing.Point(210, 135);
            this.MessageFromTextBox.Name = "MessageFromTextBox";
            this.MessageFromTextBox.ReadOnly = true;
            this.MessageFromTextBox.Size = new System.Drawing.Size(200, 23);
            this.MessageFromTextBox.TabIndex = 5;
            this.MessageFromTextBox.UseSelectable = true;
            // 
            // MessageTitleLabel
            // 
            this.MessageTitleLabel.Location = new System.Drawing.Point(10, 173);
            this.MessageTitleLabel.Name = "MessageTitleLabel";
            this.MessageTitleLabel.Size = new System.Drawing.Size(200, 20);
            this.MessageTitleLabel.TabIndex = 6;
            // 
            // MessageTitleTextBox
            // 
            this.MessageTitleTextBox.Location = new System.Drawing.Point(210, 170);
            this.MessageTitleTextBox.Name = "MessageTitleTextBox";
            this.MessageTitleTextBox.Size = new System.Drawing.Size(200, 23);
            this.MessageTitleTextBox.TabIndex = 7;
            this.MessageTitleTextBox.UseSelectable = true;
            // 
            // MessageMoveTile
            // 
            this.MessageMoveTile.Location = new System.Drawing.Point(210, 215);
            this.MessageMoveTile.Name = "MessageMoveTile";
            this.MessageMoveTile.Size = new System.Drawing.Size(125, 45);
            this.MessageMoveTile.TabIndex = 8;
            this.MessageMoveTile.UseSelectable = true;
            this.MessageMoveTile.Click += new System.EventHandler(this.ConfirmRestore);
            // 
            // MessageDeleteTile
            // 
            this.MessageDeleteTile.Location = new System.Drawing.Point(345, 215);
            this.MessageDeleteTile.Name = "MessageDeleteTile";
            this.MessageDeleteTile.Size = new System.Drawing.Size(125, 45);
            this.MessageDeleteTile.TabIndex = 9;
            this.MessageDeleteTile.UseSelectable = true;
            this.MessageDeleteTile.Click += new System.EventHandler(this.HideRecoveryPanel);
            // 
            // ForwardTextBox
            // 
            this.ForwardTextBox.Location = new System.Drawing.Point(600, 200);
            this.ForwardTextBox.Multiline = true;
            this.ForwardTextBox.Name = "ForwardTextBox";
            this.ForwardTextBox.ReadOnly = true;
            this.ForwardTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.ForwardTextBox.Size = new System.Drawing.Size(300, 280);
            this.ForwardTextBox.TabIndex = 1;
            this.ForwardTextBox.Visible = false;
            // 
            // KeyLabel
            // 
            this.KeyLabel.Font = new System.Drawing.Font("Segoe UI", 16F);
            this.KeyLabel.ForeColor = System.Drawing.Color.FromArgb(23, 135, 192);
            this.KeyLabel.Location = new System.Drawing.Point(50, 5);
            this.KeyLabel.Name = "KeyLabel";
            this.KeyLabel.Size = new System.Drawing.Size(600, 32);
            this.KeyLabel.TabIndex = 2;
            // 
            // ErrorMessageLabel
            // 
            this.ErrorMessageLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ErrorMessageLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.ErrorMessageLabel.Location = new System.Drawing.Point(50, 50);
            this.ErrorMessageLabel.Name = "ErrorMessageLabel";
            this.ErrorMessageLabel.Size = new System.Drawing.Size(290, 40);
            this.ErrorMessageLabel.TabIndex = 3;
            this.ErrorMessageLabel.Visible = false;
            this.ErrorMessageLabel.Click += new System.EventHandler(this.OptionsPage1Shown);
            // 
            // SuccessLabel
            // 
            this.SuccessLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SuccessLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.SuccessLabel.Location = new System.Drawing.Point(50, 110);
            this.SuccessLabel.Name = "SuccessLabel";
            this.SuccessLabel.Size = new System.Drawing.Size(290, 40);
            this.SuccessLabel.TabIndex = 4;
            this.SuccessLabel.Visible = false;
            this.SuccessLabel.Click += new System.EventHandler(this.OptionsPage2Shown);
            // 
            // WarningLabel
            // 
            this.WarningLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.WarningLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.WarningLabel.Location = new System.Drawing.Point(50, 170);
            this.WarningLabel.Name = "WarningLabel";
            this.WarningLabel.Size = new System.Drawing.Size(290, 40);
            this.WarningLabel.TabIndex = 5;
            this.WarningLabel.Visible = false;
            this.WarningLabel.Click += new System.EventHandler(this.OptionsPage3Shown);
            // 
            // NoticeLabel
            // 
            this.NoticeLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.NoticeLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.NoticeLabel.Location = new System.Drawing.Point(50, 230);
            this.NoticeLabel.Name = "NoticeLabel";
            this.NoticeLabel.Size = new System.Drawing.Size(290, 40);
            this.NoticeLabel.TabIndex = 6;
            this.NoticeLabel.Visible = false;
            this.NoticeLabel.Click += new System.EventHandler(this.OptionsPage4Shown);
            // 
            // BannerLabel
            // 
            this.BannerLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BannerLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.BannerLabel.Location = new System.Drawing.Point(50, 290);
            this.BannerLabel.Name = "BannerLabel";
            this.BannerLabel.Size = new System.Drawing.Size(290, 40);
            this.BannerLabel.TabIndex = 7;
            this.BannerLabel.Visible = false;
            this.BannerLabel.Click += new System.EventHandler(this.OptionsPage5Shown);
            // 
            // FooterLabel
            // 
            this.FooterLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.FooterLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.FooterLabel.Location = new System.Drawing.Point(50, 350);
            this.FooterLabel.Name = "FooterLabel";
            this.FooterLabel.Size = new System.Drawing.Size(290, 40);
            this.FooterLabel.TabIndex = 8;
            this.FooterLabel.Visible = false;
            this.FooterLabel.Click += new System.EventHandler(this.OptionsPage6Shown);
            // 
            // MessageLabel
            // 
            this.MessageLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MessageLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.MessageLabel.Location = new System.Drawing.Point(50, 50);
            this.MessageLabel.Name = "MessageLabel";
            this.MessageLabel.Size = new System.Drawing.Size(290, 40);
            this.MessageLabel.TabIndex = 9;
            this.MessageLabel.Click += new System.EventHandler(this.OptionsPage1Shown);
            // 
            // InfoLabel
            // 
            this.InfoLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.InfoLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.InfoLabel.Location = new System.Drawing.Point(50, 110);
            this.InfoLabel.Name = "InfoLabel";
            this.InfoLabel.Size = new System.Drawing.Size(290, 40);
            this.InfoLabel.TabIndex = 10;
            this.InfoLabel.Click += new System.EventHandler(this.OptionsPage2Shown);
            // 
            // ErrorLabel
            // 
            this.ErrorLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ErrorLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.ErrorLabel.Location = new System.Drawing.Point(50, 170);
            this.ErrorLabel.Name = "ErrorLabel";
            this.ErrorLabel.Size = new System.Drawing.Size(290, 40);
            this.ErrorLabel.TabIndex = 11;
            this.ErrorLabel.Click += new System.EventHandler(this.OptionsPage3Shown);
            // 
            // DetailLabel
            // 
            this.DetailLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DetailLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.DetailLabel.Location = new System.Drawing.Point(50, 230);
            this.DetailLabel.Name = "DetailLabel";
            this.DetailLabel.Size = new System.Drawing.Size(290, 40);
            this.DetailLabel.TabIndex = 12;
            this.DetailLabel.Click += new System.EventHandler(this.OptionsPage4Shown);
            // 
            // SubtitleLabel
            // 
            this.SubtitleLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SubtitleLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.SubtitleLabel.Location = new System.Drawing.Point(50, 290);
            this.SubtitleLabel.Name = "SubtitleLabel";
            this.SubtitleLabel.Size = new System.Drawing.Size(290, 40);
            this.SubtitleLabel.TabIndex = 13;
            this.SubtitleLabel.Click += new System.EventHandler(this.OptionsPage5Shown);
            // 
            // HintLabel
            // 
            this.HintLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.HintLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.HintLabel.Location = new System.Drawing.Point(50, 350);
            this.HintLabel.Name = "HintLabel";
            this.HintLabel.Size = new System.Drawing.Size(290, 40);
            this.HintLabel.TabIndex = 14;
            this.HintLabel.Click += new System.EventHandler(this.OptionsPage6Shown);
            // 
            // ValueLabel
            // 
            this.ValueLabel.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.ValueLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ValueLabel.Location = new System.Drawing.Point(350, 50);
            this.ValueLabel.Name = "ValueLabel";
            this.ValueLabel.Size = new System.Drawing.Size(40, 40);
            this.ValueLabel.TabIndex = 15;
            this.ValueLabel.Click += new System.EventHandler(this.OptionsPage1Shown);
            // 
            // ItemLabel
            // 
            this.ItemLabel.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.ItemLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ItemLabel.Location = new System.Drawing.Point(350, 110);
            this.ItemLabel.Name = "ItemLabel";
            this.ItemLabel.Size = new System.Drawing.Size(40, 40);
            this.ItemLabel.TabIndex = 16;
            this.ItemLabel.Click += new System.EventHandler(this.OptionsPage2Shown);
            // 
            // ProgressLabel
            // 
            this.ProgressLabel.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.ProgressLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ProgressLabel.Location = new System.Drawing.Point(350, 170);
            this.ProgressLabel.Name = "ProgressLabel";
            this.ProgressLabel.Size = new System.Drawing.Size(40, 40);
            this.ProgressLabel.TabIndex = 17;
            this.ProgressLabel.Click += new System.EventHandler(this.OptionsPage3Shown);
            // 
            // DescriptionLabel
            // 
            this.DescriptionLabel.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.DescriptionLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.DescriptionLabel.Location = new System.Drawing.Point(350, 230);
            this.DescriptionLabel.Name = "DescriptionLabel";
            this.DescriptionLabel.Size = new System.Drawing.Size(40, 40);
            this.DescriptionLabel.TabIndex = 18;
            this.DescriptionLabel.Click += new System.EventHandler(this.OptionsPage4Shown);
            // 
            // StateLabel
            // 
            this.StateLabel.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.StateLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.StateLabel.Location = new System.Drawing.Point(350, 290);
            this.StateLabel.Name = "StateLabel";
            this.StateLabel.Size = new System.Drawing.Size(40, 40);
            this.StateLabel.TabIndex = 19;
            this.StateLabel.Click += new System.EventHandler(this.OptionsPage5Shown);
            // 
            // CaptionLabel
            // 
            this.CaptionLabel.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.CaptionLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CaptionLabel.Location = new System.Drawing.Point(350, 350);
            this.CaptionLabel.Name = "CaptionLabel";
            this.CaptionLabel.Size = new System.Drawing.Size(40, 40);
            this.CaptionLabel.TabIndex = 20;
            this.CaptionLabel.Click += new System.EventHandler(this.OptionsPage6Shown);
            // 
            // ToolbarPanel
            // 
            this.ToolbarPanel.Controls.Add(this.PortLabel);
            this.ToolbarPanel.Controls.Add(this.AddressLabel);
            this.ToolbarPanel.Controls.Add(this.ServerLabel);
            this.ToolbarPanel.Controls.Add(this.TotalLabel);
            this.ToolbarPanel.Controls.Add(this.UserLabel);
            this.ToolbarPanel.Controls.Add(this.TimeLabel);
            this.ToolbarPanel.Location = new System.Drawing.Point(400, 50);
            this.ToolbarPanel.Name = "ToolbarPanel";
            this.ToolbarPanel.Size = new System.Drawing.Size(480, 350);
            this.ToolbarPanel.TabIndex = 21;
            // 
            // PortLabel
            // 
            this.PortLabel.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.PortLabel.Location = new System.Drawing.Point(0, 0);
            this.PortLabel.Name = "PortLabel";
            this.PortLabel.Size = new System.Drawing.Size(480, 22);
            this.PortLabel.TabIndex = 0;
            // 
            // AddressLabel
            // 
            this.AddressLabel.Location = new System.Drawing.Point(0, 24);
            this.AddressLabel.Name = "AddressLabel";
            this.AddressLabel.Size = new System.Drawing.Size(480, 50);
            this.AddressLabel.TabIndex = 1;
            // 
            // ServerLabel
            // 
            this.ServerLabel.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.ServerLabel.Location = new System.Drawing.Point(0, 90);
            this.ServerLabel.Name = "ServerLabel";
            this.ServerLabel.Size = new System.Drawing.Size(480, 22);
            this.ServerLabel.TabIndex = 2;
            // 
            // TotalLabel
            // 
            this.TotalLabel.Location = new System.Drawing.Point(0, 114);
            this.TotalLabel.Name = "TotalLabel";
            this.TotalLabel.Size = new System.Drawing.Size(480, 40);
            this.TotalLabel.TabIndex = 3;
            // 
            // UserLabel
            // 
            this.UserLabel.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Bold);
            this.UserLabel.Location = new System.Drawing.Point(0, 170);
            this.UserLabel.Name = "UserLabel";
            this.UserLabel.Size = new System.Drawing.Size(480, 22);
            this.UserLabel.TabIndex = 4;
            // 
            // TimeLabel
            // 
            this.TimeLabel.Location = new System.Drawing.Point(0, 194);
            this.TimeLabel.Name = "TimeLabel";
            this.TimeLabel.Size = new System.Drawing.Size(480, 40);
            this.TimeLabel.TabIndex = 5;
            // 
            // ContactPanel
            // 
            this.ContactPanel.Controls.Add(this.PasswordHintLabel);
            this.ContactPanel.Controls.Add(this.UserNameLabel);
            this.ContactPanel.Location = new System.Drawing.Point(400, 50);
            this.ContactPanel.Name = "ContactPanel";
            this.ContactPanel.Size = new System.Drawing.Size(480, 0);
            this.ContactPanel.TabIndex = 22;
            // 
            // PasswordHintLabel
            // 
            this.PasswordHintLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.PasswordHintLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.PasswordHintLabel.ForeColor = System.Drawing.Color.FromArgb(23, 135, 192);
            this.PasswordHintLabel.Location = new System.Drawing.Point(0, 10);
            this.PasswordHintLabel.Name = "PasswordHintLabel";
            this.PasswordHintLabel.Size = new System.Drawing.Size(250, 40);
            this.PasswordHintLabel.TabIndex = 0;
            this.PasswordHintLabel.Click += new System.EventHandler(this.ApplyGermanLanguage);
            // 
            // UserNameLabel
            // 
            this.UserNameLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UserNameLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.UserNameLabel.ForeColor = System.Drawing.Color.FromArgb(23, 135, 192);
            this.UserNameLabel.Location = new System.Drawing.Point(0, 60);
            this.UserNameLabel.Name = "UserNameLabel";
            this.UserNameLabel.Size = new System.Drawing.Size(250, 40);
            this.UserNameLabel.TabIndex = 1;
            this.UserNameLabel.Click += new System.EventHandler(this.ApplyEnglishLanguage);
            // 
            // GroupPanel
            // 
            this.GroupPanel.Controls.Add(this.BodyPanel);
            this.GroupPanel.Controls.Add(this.OldPinLabel);
            this.GroupPanel.Controls.Add(this.OldPinTextBox);
            this.GroupPanel.Controls.Add(this.NewPinLabel);
            this.GroupPanel.Controls.Add(this.NewPinTextBox);
            this.GroupPanel.Controls.Add(this.ConfirmPinLabel);
            this.GroupPanel.Controls.Add(this.ConfirmPinTextBox);
            this.GroupPanel.Controls.Add(this.IconPictureBox);
            this.GroupPanel.Controls.Add(this.SendTile);
            this.GroupPanel.Controls.Add(this.AttachTile);
            this.GroupPanel.Location = new System.Drawing.Point(400, 50);
            this.GroupPanel.Name = "GroupPanel";
            this.GroupPanel.Size = new System.Drawing.Size(480, 0);
            this.GroupPanel.TabIndex = 23;
            // 
            // BodyPanel
            // 
            this.BodyPanel.Controls.Add(this.BodyTextBox);
            this.BodyPanel.Location = new System.Drawing.Point(0, 0);
            this.BodyPanel.Name = "BodyPanel";
            this.BodyPanel.Size = new System.Drawing.Size(480, 60);
            this.BodyPanel.TabIndex = 0;
            // 
            // BodyTextBox
            // 
            this.BodyTextBox.BackColor = System.Drawing.Color.White;
            this.BodyTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.BodyTextBox.Location = new System.Drawing.Point(0, 0);
            this.BodyTextBox.Multiline = true;
            this.BodyTextBox.Name = "BodyTextBox";
            this.BodyTextBox.ReadOnly = true;
            this.BodyTextBox.Size = new System.Drawing.Size(480, 60);
            this.BodyTextBox.TabIndex = 0;
            // 
            // OldPinLabel
            // 
            this.OldPinLabel.Location = new System.Drawing.Point(0, 73);
            this.OldPinLabel.Name = "OldPinLabel";
            this.OldPinLabel.Size = new System.Drawing.Size(200, 20);
            this.OldPinLabel.TabIndex = 1;
            // 
            // OldPinTextBox
            // 
            this.OldPinTextBox.Location = new System.Drawing.Point(200, 70);
            this.OldPinTextBox.Name = "OldPinTextBox";
            this.OldPinTextBox.Size = new System.Drawing.Size(200, 23);
            this.OldPinTextBox.TabIndex = 2;
            this.OldPinTextBox.UseSelectable = true;
            this.OldPinTextBox.UseSystemPasswordChar = true;
            // 
            // NewPinLabel
            // 
            this.NewPinLabel.Location = new System.Drawing.Point(0, 108);
            this.NewPinLabel.Name = "NewPinLabel";
            this.NewPinLabel.Size = new System.Drawing.Size(200, 20);
            this.NewPinLabel.TabIndex = 3;
            // 
            // NewPinTextBox
            // 
            this.NewPinTextBox.Location = new System.Drawing.Point(200, 105);
            this.NewPinTextBox.Name = "NewPinTextBox";
            this.NewPinTextBox.Size = new System.Drawing.Size(200, 23);
            this.NewPinTextBox.TabIndex = 4;
            this.NewPinTextBox.UseSelectable = true;
            this.NewPinTextBox.UseSystemPasswordChar = true;
            // 
            // ConfirmPinLabel
            // 
            this.ConfirmPinLabel.Location = new System.Drawing.Point(0, 143);
            this.ConfirmPinLabel.Name = "ConfirmPinLabel";
            this.ConfirmPinLabel.Size = new System.Drawing.Size(200, 20);
            this.ConfirmPinLabel.TabIndex = 5;
            // 
            // ConfirmPinTextBox
            // 
            this.ConfirmPinTextBox.Location = new System.Drawing.Point(200, 140);
            this.ConfirmPinTextBox.Name = "ConfirmPinTextBox";
            this.ConfirmPinTextBox.Size = new System.Drawing.Size(200, 23);
            this.ConfirmPinTextBox.TabIndex = 6;
            this.ConfirmPinTextBox.UseSelectable = true;
            this.ConfirmPinTextBox.UseSystemPasswordChar = true;
            // 
            // IconPictureBox
            // 
            this.IconPictureBox.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.IconPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.IconPictureBox.Image = global::BrideVex.Properties.Resources.keyboard;
            this.IconPictureBox.Location = new System.Drawing.Point(410, 70);
            this.IconPictureBox.Name = "IconPictureBox";
            this.IconPictureBox.Size = new System.Drawing.Size(48, 32);
            this.IconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.IconPictureBox.TabIndex = 7;
            this.IconPictureBox.Click += new System.EventHandler(this.OnOpenKeyboardClick);
            // 
            // SendTile
            // 
            this.SendTile.Location = new System.Drawing.Point(200, 180);
            this.SendTile.Name = "SendTile";
            this.SendTile.Size = new System.Drawing.Size(200, 45);
            this.SendTile.TabIndex = 8;
            this.SendTile.UseSelectable = true;
            this.SendTile.Click += new System.EventHandler(this.ChangePinClick);
            // 
            // AttachTile
            // 
            this.AttachTile.Location = new System.Drawing.Point(200, 180);
            this.AttachTile.Name = "AttachTile";
            this.AttachTile.Size = new System.Drawing.Size(200, 45);
            this.AttachTile.TabIndex = 9;
            this.AttachTile.UseSelectable = true;
            this.AttachTile.Visible = false;
            this.AttachTile.Click += new System.EventHandler(this.ChangePinClick);
            // 
            // ArchivePanel
            // 
            this.ArchivePanel.Controls.Add(this.ArchiveLabel);
            this.ArchivePanel.Controls.Add(this.ArchiveTile);
            this.ArchivePanel.Controls.Add(this.ArchiveProgressBar);
            this.ArchivePanel.Controls.Add(this.ArchiveStatusLabel);
            this.ArchivePanel.Controls.Add(this.UpdateLabel);
            this.ArchivePanel.Location = new System.Drawing.Point(400, 50);
            this.ArchivePanel.Name = "ArchivePanel";
            this.ArchivePanel.Size = new System.Drawing.Size(480, 0);
            this.ArchivePanel.TabIndex = 24;
            // 
            // ArchiveLabel
            // 
            this.ArchiveLabel.Location = new System.Drawing.Point(0, 0);
            this.ArchiveLabel.Name = "ArchiveLabel";
            this.ArchiveLabel.Size = new System.Drawing.Size(480, 60);
            this.ArchiveLabel.TabIndex = 0;
            // 
            // ArchiveTile
            // 
            this.ArchiveTile.Location = new System.Drawing.Point(0, 70);
            this.ArchiveTile.Name = "ArchiveTile";
            this.ArchiveTile.Size = new System.Drawing.Size(200, 45);
            this.ArchiveTile.TabIndex = 1;
            this.ArchiveTile.Text = "Update";
            this.ArchiveTile.UseSelectable = true;
            this.ArchiveTile.Click += new System.EventHandler(this.metroTile_optionen_update_start_Click);
            // 
            // ArchiveProgressBar
            // 
            this.ArchiveProgressBar.Location = new System.Drawing.Point(0, 125);
            this.ArchiveProgressBar.Name = "ArchiveProgressBar";
            this.ArchiveProgressBar.Size = new System.Drawing.Size(480, 15);
            this.ArchiveProgressBar.TabIndex = 2;
            // 
            // ArchiveStatusLabel
            // 
            this.ArchiveStatusLabel.Location = new System.Drawing.Point(0, 145);
            this.ArchiveStatusLabel.Name = "ArchiveStatusLabel";
            this.ArchiveStatusLabel.Size = new System.Drawing.Size(480, 20);
            this.ArchiveStatusLabel.TabIndex = 3;
            // 
            // UpdateLabel
            // 
            this.UpdateLabel.Location = new System.Drawing.Point(0, 170);
            this.UpdateLabel.Name = "UpdateLabel";
            this.UpdateLabel.Size = new System.Drawing.Size(480, 20);
            this.UpdateLabel.TabIndex = 4;
            // 
            // AttachmentPanel
            // 
            this.AttachmentPanel.Controls.Add(this.AttachmentLabel);
            this.AttachmentPanel.Controls.Add(this.EncryptTile);
            this.AttachmentPanel.Location = new System.Drawing.Point(400, 50);
            this.AttachmentPanel.Name = "AttachmentPanel";
            this.AttachmentPanel.Size = new System.Drawing.Size(480, 0);
            this.AttachmentPanel.TabIndex = 25;
            // 
            // AttachmentLabel
            // 
            this.AttachmentLabel.Location = new System.Drawing.Point(0, 0);
            this.AttachmentLabel.Name = "AttachmentLabel";
            this.AttachmentLabel.Size = new System.Drawing.Size(480, 60);
            this.AttachmentLabel.TabIndex = 0;
            // 
            // EncryptTile
            // 
            this.EncryptTile.Location = new System.Drawing.Point(0, 70);
            this.EncryptTile.Name = "EncryptTile";
            this.EncryptTile.Size = new System.Drawing.Size(200, 45);
            this.EncryptTile.TabIndex = 1;
            this.EncryptTile.UseSelectable = true;
            this.EncryptTile.Click += new System.EventHandler(this.CreateBackup);
            // 
            // EncryptPanel
            // 
            this.EncryptPanel.Controls.Add(this.EncryptLabel);
            this.EncryptPanel.Controls.Add(this.DecryptTile);
            this.EncryptPanel.Location = new System.Drawing.Point(400, 50);
            this.EncryptPanel.Name = "EncryptPanel";
            this.EncryptPanel.Size = new System.Drawing.Size(480, 0);
            this.EncryptPanel.TabIndex = 26;
            // 
            // EncryptLabel
            // 
            this.EncryptLabel.Location = new System.Drawing.Point(0, 0);
            this.EncryptLabel.Name = "EncryptLabel";
            this.EncryptLabel.Size = new System.Drawing.Size(480, 60);
            this.EncryptLabel.TabIndex = 0;
            // 
            // DecryptTile
            // 
            this.DecryptTile.Location = new System.Drawing.Point(0, 70);
            this.DecryptTile.Name = "DecryptTile";
            this.DecryptTile.Size = new System.Drawing.Size(200, 45);
            this.DecryptTile.TabIndex = 1;
            this.DecryptTile.UseSelectable = true;
            this.DecryptTile.Click += new System.EventHandler(this.RestoreBackup);
            // 
            // DecryptPanel
            // 
            this.DecryptPanel.Controls.Add(this.KeyPanel);
            this.DecryptPanel.Controls.Add(this.watchdogCheckBox);
            this.DecryptPanel.Controls.Add(this.InactiveTile);
            this.DecryptPanel.Location = new System.Drawing.Point(400, 50);
            this.DecryptPanel.Name = "DecryptPanel";
            this.DecryptPanel.Size = new System.Drawing.Size(480, 0);
            this.DecryptPanel.TabIndex = 27;
            // 
            // KeyPanel
            // 
            this.KeyPanel.Controls.Add(this.KeyTextBox);
            this.KeyPanel.Location = new System.Drawing.Point(0, 0);
            this.KeyPanel.Name = "KeyPanel";
            this.KeyPanel.Size = new System.Drawing.Size(480, 80);
            this.KeyPanel.TabIndex = 0;
            // 
            // KeyTextBox
            // 
            this.KeyTextBox.BackColor = System.Drawing.Color.White;
            this.KeyTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.KeyTextBox.Location = new System.Drawing.Point(0, 0);
            this.KeyTextBox.Multiline = true;
            this.KeyTextBox.Name = "KeyTextBox";
            this.KeyTextBox.ReadOnly = true;
            this.KeyTextBox.Size = new System.Drawing.Size(480, 80);
            this.KeyTextBox.TabIndex = 0;
            // 
            // watchdogCheckBox
            // 
            this.watchdogCheckBox.Location = new System.Drawing.Point(0, 90);
            this.watchdogCheckBox.Name = "watchdogCheckBox";
            this.watchdogCheckBox.Size = new System.Drawing.Size(480, 25);
            this.watchdogCheckBox.TabIndex = 1;
            this.watchdogCheckBox.UseSelectable = true;
            this.watchdogCheckBox.Click += new System.EventHandler(this.OnWatchdogCheckedChanged);
            // 
            // InactiveTile
            // 
            this.InactiveTile.Location = new System.Drawing.Point(0, 130);
            this.InactiveTile.Name = "InactiveTile";
            this.InactiveTile.Size = new System.Drawing.Size(250, 45);
            this.InactiveTile.TabIndex = 2;
            this.InactiveTile.UseSelectable = true;
            this.InactiveTile.Visible = false;
            this.InactiveTile.Click += new System.EventHandler(this.ShowInactiveMessage);
            // 
            // HelpTabPage
            // 
            this.HelpTabPage.Controls.Add(this.ReadyLabel);
            this.HelpTabPage.Controls.Add(this.HelpLabel);
            this.HelpTabPage.Controls.Add(this.BlinkLabel);
            this.HelpTabPage.Controls.Add(this.LinkHintLabel);
            this.HelpTabPage.Controls.Add(this.VersionLabel);
            this.HelpTabPage.Controls.Add(this.ConnectionLabel);
            this.HelpTabPage.Controls.Add(this.CopyrightLabel);
            this.HelpTabPage.Controls.Add(this.ReceiveCountLabel);
            this.HelpTabPage.Controls.Add(this.ReceiveDateLabel);
            this.HelpTabPage.Controls.Add(this.ReceiveSenderLabel);
            this.HelpTabPage.Controls.Add(this.StatusPanel);
            this.HelpTabPage.Controls.Add(this.SyncPanel);
            this.HelpTabPage.Controls.Add(this.ReceivePanel);
            this.HelpTabPage.BackColor = System.Drawing.Color.White;
            this.HelpTabPage.Location = new System.Drawing.Point(4, 22);
            this.HelpTabPage.Name = "HelpTabPage";
            this.HelpTabPage.Size = new System.Drawing.Size(912, 504);
            this.HelpTabPage.TabIndex = 3;
            // 
            // ReadyLabel
            // 
            this.ReadyLabel.Font = new System.Drawing.Font("Segoe UI", 16F);
            this.ReadyLabel.ForeColor = System.Drawing.Color.FromArgb(23, 135, 192);
            this.ReadyLabel.Location = new System.Drawing.Point(50, 5);
            this.ReadyLabel.Name = "ReadyLabel";
            this.ReadyLabel.Size = new System.Drawing.Size(600, 32);
            this.ReadyLabel.TabIndex = 0;
            // 
            // HelpLabel
            // 
            this.HelpLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.HelpLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.HelpLabel.Location = new System.Drawing.Point(50, 50);
            this.HelpLabel.Name = "HelpLabel";
            this.HelpLabel.Size = new System.Drawing.Size(290, 40);
            this.HelpLabel.TabIndex = 1;
            this.HelpLabel.Visible = false;
            this.HelpLabel.Click += new System.EventHandler(this.ShowHelpPageOne);
            // 
            // BlinkLabel
            // 
            this.BlinkLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.BlinkLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.BlinkLabel.Location = new System.Drawing.Point(50, 110);
            this.BlinkLabel.Name = "BlinkLabel";
            this.BlinkLabel.Size = new System.Drawing.Size(290, 40);
            this.BlinkLabel.TabIndex = 2;
            this.BlinkLabel.Visible = false;
            this.BlinkLabel.Click += new System.EventHandler(this.ShowHelpPageTwo);
            // 
            // LinkHintLabel
            // 
            this.LinkHintLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LinkHintLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.LinkHintLabel.Location = new System.Drawing.Point(50, 170);
            this.LinkHintLabel.Name = "LinkHintLabel";
            this.LinkHintLabel.Size = new System.Drawing.Size(290, 40);
            this.LinkHintLabel.TabIndex = 3;
            this.LinkHintLabel.Visible = false;
            this.LinkHintLabel.Click += new System.EventHandler(this.ShowHelpPanel);
            // 
            // VersionLabel
            // 
            this.VersionLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.VersionLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.VersionLabel.Location = new System.Drawing.Point(50, 50);
            this.VersionLabel.Name = "VersionLabel";
            this.VersionLabel.Size = new System.Drawing.Size(290, 40);
            this.VersionLabel.TabIndex = 4;
            this.VersionLabel.Click += new System.EventHandler(this.ShowHelpPageOne);
            // 
            // ConnectionLabel
            // 
            this.ConnectionLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ConnectionLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.ConnectionLabel.Location = new System.Drawing.Point(50, 110);
            this.ConnectionLabel.Name = "ConnectionLabel";
            this.ConnectionLabel.Size = new System.Drawing.Size(290, 40);
            this.ConnectionLabel.TabIndex = 5;
            this.ConnectionLabel.Click += new System.EventHandler(this.ShowHelpPageTwo);
            // 
            // CopyrightLabel
            // 
            this.CopyrightLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CopyrightLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.CopyrightLabel.Location = new System.Drawing.Point(50, 170);
            this.CopyrightLabel.Name = "CopyrightLabel";
            this.CopyrightLabel.Size = new System.Drawing.Size(290, 40);
            this.CopyrightLabel.TabIndex = 6;
            this.CopyrightLabel.Click += new System.EventHandler(this.ShowHelpPanel);
            // 
            // ReceiveCountLabel
            // 
            this.ReceiveCountLabel.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.ReceiveCountLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ReceiveCountLabel.Location = new System.Drawing.Point(350, 50);
            this.ReceiveCountLabel.Name = "ReceiveCountLabel";
            this.ReceiveCountLabel.Size = new System.Drawing.Size(40, 40);
            this.ReceiveCountLabel.TabIndex = 7;
            this.ReceiveCountLabel.Click += new System.EventHandler(this.ShowHelpPageOne);
            // 
            // ReceiveDateLabel
            // 
            this.ReceiveDateLabel.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.ReceiveDateLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ReceiveDateLabel.Location = new System.Drawing.Point(350, 110);
            this.ReceiveDateLabel.Name = "ReceiveDateLabel";
            this.ReceiveDateLabel.Size = new System.Drawing.Size(40, 40);
            this.ReceiveDateLabel.TabIndex = 8;
            this.ReceiveDateLabel.Click += new System.EventHandler(this.ShowHelpPageTwo);
            // 
            // ReceiveSenderLabel
            // 
            this.ReceiveSenderLabel.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.ReceiveSenderLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ReceiveSenderLabel.Location = new System.Drawing.Point(350, 170);
            this.ReceiveSenderLabel.Name = "ReceiveSenderLabel";
            this.ReceiveSenderLabel.Size = new System.Drawing.Size(40, 40);
            this.ReceiveSenderLabel.TabIndex = 9;
            this.ReceiveSenderLabel.Click += new System.EventHandler(this.ShowHelpPanel);
            // 
            // StatusPanel
            // 
            this.StatusPanel.Controls.Add(this.StatusTextLabel);
            this.StatusPanel.Controls.Add(this.UploadTile);
            this.StatusPanel.Location = new System.Drawing.Point(400, 50);
            this.StatusPanel.Name = "StatusPanel";
            this.StatusPanel.Size = new System.Drawing.Size(480, 0);
            this.StatusPanel.TabIndex = 10;
            // 
            // StatusTextLabel
            // 
            this.StatusTextLabel.Location = new System.Drawing.Point(0, 0);
            this.StatusTextLabel.Name = "StatusTextLabel";
            this.StatusTextLabel.Size = new System.Drawing.Size(480, 60);
            this.StatusTextLabel.TabIndex = 0;
            // 
            // UploadTile
            // 
            this.UploadTile.Location = new System.Drawing.Point(0, 70);
            this.UploadTile.Name = "UploadTile";
            this.UploadTile.Size = new System.Drawing.Size(200, 45);
            this.UploadTile.TabIndex = 1;
            this.UploadTile.UseSelectable = true;
            this.UploadTile.Click += new System.EventHandler(this.OpenManual);
            // 
            // SyncPanel
            // 
            this.SyncPanel.Controls.Add(this.SyncCountLabel);
            this.SyncPanel.Controls.Add(this.ImportPathTextBox);
            this.SyncPanel.Controls.Add(this.ExportPathTextBox);
            this.SyncPanel.Controls.Add(this.SyncIconPictureBox);
            this.SyncPanel.Location = new System.Drawing.Point(400, 50);
            this.SyncPanel.Name = "SyncPanel";
            this.SyncPanel.Size = new System.Drawing.Size(480, 0);
            this.SyncPanel.TabIndex = 11;
            // 
            // SyncCountLabel
            // 
            this.SyncCountLabel.Location = new System.Drawing.Point(0, 0);
            this.SyncCountLabel.Name = "SyncCountLabel";
            this.SyncCountLabel.Size = new System.Drawing.Size(480, 40);
            this.SyncCountLabel.TabIndex = 0;
            // 
            // ImportPathTextBox
            // 
            this.ImportPathTextBox.BackColor = System.Drawing.Color.White;
            this.ImportPathTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ImportPathTextBox.Location = new System.Drawing.Point(0, 50);
            this.ImportPathTextBox.Name = "ImportPathTextBox";
            this.ImportPathTextBox.ReadOnly = true;
            this.ImportPathTextBox.Size = new System.Drawing.Size(300, 20);
            this.ImportPathTextBox.TabIndex = 1;
            // 
            // ExportPathTextBox
            // 
            this.ExportPathTextBox.BackColor = System.Drawing.Color.White;
            this.ExportPathTextBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.ExportPathTextBox.Location = new System.Drawing.Point(0, 80);
            this.ExportPathTextBox.Name = "ExportPathTextBox";
            this.ExportPathTextBox.ReadOnly = true;
            this.ExportPathTextBox.Size = new System.Drawing.Size(300, 20);
            this.ExportPathTextBox.TabIndex = 2;
            // 
            // SyncIconPictureBox
            // 
            this.SyncIconPictureBox.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.SyncIconPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.SyncIconPictureBox.Location = new System.Drawing.Point(310, 78);
            this.SyncIconPictureBox.Name = "SyncIconPictureBox";
            this.SyncIconPictureBox.Size = new System.Drawing.Size(23, 23);
            this.SyncIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.SyncIconPictureBox.TabIndex = 3;
            this.SyncIconPictureBox.Click += new System.EventHandler(this.SendSupportMail);
            // 
            // ReceivePanel
            // 
            this.ReceivePanel.Controls.Add(this.ReceiveLabel);
            this.ReceivePanel.Controls.Add(this.ReceiveTile);
            this.ReceivePanel.Controls.Add(this.ReceiveIconPictureBox);
            this.ReceivePanel.Controls.Add(this.DownloadProgressBar);
            this.ReceivePanel.Location = new System.Drawing.Point(400, 50);
            this.ReceivePanel.Name = "ReceivePanel";
            this.ReceivePanel.Size = new System.Drawing.Size(480, 0);
            this.ReceivePanel.TabIndex = 12;
            // 
            // ReceiveLabel
            // 
            this.ReceiveLabel.Location = new System.Drawing.Point(0, 0);
            this.ReceiveLabel.Name = "ReceiveLabel";
            this.ReceiveLabel.Size = new System.Drawing.Size(480, 60);
            this.ReceiveLabel.TabIndex = 0;
            // 
            // ReceiveTile
            // 
            this.ReceiveTile.Location = new System.Drawing.Point(0, 70);
            this.ReceiveTile.Name = "ReceiveTile";
            this.ReceiveTile.Size = new System.Drawing.Size(200, 45);
            this.ReceiveTile.TabIndex = 1;
            this.ReceiveTile.UseSelectable = true;
            this.ReceiveTile.Click += new System.EventHandler(this.StartRemoteSupport);
            // 
            // ReceiveIconPictureBox
            // 
            this.ReceiveIconPictureBox.Location = new System.Drawing.Point(420, 70);
            this.ReceiveIconPictureBox.Name = "ReceiveIconPictureBox";
            this.ReceiveIconPictureBox.Size = new System.Drawing.Size(48, 48);
            this.ReceiveIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.ReceiveIconPictureBox.TabIndex = 2;
            // 
            // DownloadProgressBar
            // 
            this.DownloadProgressBar.Location = new System.Drawing.Point(0, 125);
            this.DownloadProgressBar.Name = "DownloadProgressBar";
            this.DownloadProgressBar.Size = new System.Drawing.Size(480, 10);
            this.DownloadProgressBar.TabIndex = 3;
            // 
            // InfoTabPage
            // 
            this.InfoTabPage.Controls.Add(this.UploadNameLabel);
            this.InfoTabPage.Controls.Add(this.StatLabel);
            this.InfoTabPage.Controls.Add(this.ClockLabel);
            this.InfoTabPage.Controls.Add(this.CountdownLabel);
            this.InfoTabPage.Controls.Add(this.UploadSizeLabel);
            this.InfoTabPage.Controls.Add(this.UploadLabel);
            this.InfoTabPage.Controls.Add(this.UploadPercentLabel);
            this.InfoTabPage.Controls.Add(this.ReceiveFlagLabel);
            this.InfoTabPage.Controls.Add(this.ReceiveBodyLabel);
            this.InfoTabPage.Controls.Add(this.ReceiveSubjectLabel);
            this.InfoTabPage.Controls.Add(this.UploadPanel);
            this.InfoTabPage.Controls.Add(this.SettingsPanel);
            this.InfoTabPage.Controls.Add(this.LoginPanel);
            this.InfoTabPage.BackColor = System.Drawing.Color.White;
            this.InfoTabPage.Location = new System.Drawing.Point(4, 22);
            this.InfoTabPage.Name = "InfoTabPage";
            this.InfoTabPage.Size = new System.Drawing.Size(912, 504);
            this.InfoTabPage.TabIndex = 4;
            // 
            // UploadNameLabel
            // 
            this.UploadNameLabel.Font = new System.Drawing.Font("Segoe UI", 16F);
            this.UploadNameLabel.ForeColor = System.Drawing.Color.FromArgb(23, 135, 192);
            this.UploadNameLabel.Location = new System.Drawing.Point(50, 5);
            this.UploadNameLabel.Name = "UploadNameLabel";
            this.UploadNameLabel.Size = new System.Drawing.Size(600, 32);
            this.UploadNameLabel.TabIndex = 0;
            // 
            // StatLabel
            // 
            this.StatLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.StatLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.StatLabel.Location = new System.Drawing.Point(50, 50);
            this.StatLabel.Name = "StatLabel";
            this.StatLabel.Size = new System.Drawing.Size(290, 40);
            this.StatLabel.TabIndex = 1;
            this.StatLabel.Visible = false;
            this.StatLabel.Click += new System.EventHandler(this.ShowInfoPanel);
            // 
            // ClockLabel
            // 
            this.ClockLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ClockLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.ClockLabel.Location = new System.Drawing.Point(50, 110);
            this.ClockLabel.Name = "ClockLabel";
            this.ClockLabel.Size = new System.Drawing.Size(290, 40);
            this.ClockLabel.TabIndex = 2;
            this.ClockLabel.Visible = false;
            this.ClockLabel.Click += new System.EventHandler(this.ShowInfoHeadline2Panel);
            // 
            // CountdownLabel
            // 
            this.CountdownLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.CountdownLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.CountdownLabel.Location = new System.Drawing.Point(50, 170);
            this.CountdownLabel.Name = "CountdownLabel";
            this.CountdownLabel.Size = new System.Drawing.Size(290, 40);
            this.CountdownLabel.TabIndex = 3;
            this.CountdownLabel.Visible = false;
            this.CountdownLabel.Click += new System.EventHandler(this.ShowCreditsPanel);
            // 
            // UploadSizeLabel
            // 
            this.UploadSizeLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UploadSizeLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.UploadSizeLabel.Location = new System.Drawing.Point(50, 50);
            this.UploadSizeLabel.Name = "UploadSizeLabel";
            this.UploadSizeLabel.Size = new System.Drawing.Size(290, 40);
            this.UploadSizeLabel.TabIndex = 4;
            this.UploadSizeLabel.Click += new System.EventHandler(this.ShowInfoPanel);
            // 
            // UploadLabel
            // 
            this.UploadLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UploadLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.UploadLabel.Location = new System.Drawing.Point(50, 110);
            this.UploadLabel.Name = "UploadLabel";
            this.UploadLabel.Size = new System.Drawing.Size(290, 40);
            this.UploadLabel.TabIndex = 5;
            this.UploadLabel.Click += new System.EventHandler(this.ShowInfoHeadline2Panel);
            // 
            // UploadPercentLabel
            // 
            this.UploadPercentLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.UploadPercentLabel.Font = new System.Drawing.Font("Segoe UI", 12F);
            this.UploadPercentLabel.Location = new System.Drawing.Point(50, 170);
            this.UploadPercentLabel.Name = "UploadPercentLabel";
            this.UploadPercentLabel.Size = new System.Drawing.Size(290, 40);
            this.UploadPercentLabel.TabIndex = 6;
            this.UploadPercentLabel.Click += new System.EventHandler(this.ShowCreditsPanel);
            // 
            // ReceiveFlagLabel
            // 
            this.ReceiveFlagLabel.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.ReceiveFlagLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ReceiveFlagLabel.Location = new System.Drawing.Point(350, 50);
            this.ReceiveFlagLabel.Name = "ReceiveFlagLabel";
            this.ReceiveFlagLabel.Size = new System.Drawing.Size(40, 40);
            this.ReceiveFlagLabel.TabIndex = 7;
            this.ReceiveFlagLabel.Click += new System.EventHandler(this.ShowInfoPanel);
            // 
            // ReceiveBodyLabel
            // 
            this.ReceiveBodyLabel.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.ReceiveBodyLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ReceiveBodyLabel.Location = new System.Drawing.Point(350, 110);
            this.ReceiveBodyLabel.Name = "ReceiveBodyLabel";
            this.ReceiveBodyLabel.Size = new System.Drawing.Size(40, 40);
            this.ReceiveBodyLabel.TabIndex = 8;
            this.ReceiveBodyLabel.Click += new System.EventHandler(this.ShowInfoHeadline2Panel);
            // 
            // ReceiveSubjectLabel
            // 
            this.ReceiveSubjectLabel.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.ReceiveSubjectLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.ReceiveSubjectLabel.Location = new System.Drawing.Point(350, 170);
            this.ReceiveSubjectLabel.Name = "ReceiveSubjectLabel";
            this.ReceiveSubjectLabel.Size = new System.Drawing.Size(40, 40);
            this.ReceiveSubjectLabel.TabIndex = 9;
            this.ReceiveSubjectLabel.Click += new System.EventHandler(this.ShowCreditsPanel);
            // 
            // UploadPanel
            // 
            this.UploadPanel.Controls.Add(this.SyncLabel);
            this.UploadPanel.Controls.Add(this.SyncTimeLabel);
            this.UploadPanel.Controls.Add(this.FileNameLabel);
            this.UploadPanel.Controls.Add(this.SyncStatusLabel);
            this.UploadPanel.Location = new System.Drawing.Point(400, 50);
            this.UploadPanel.Name = "UploadPanel";
            this.UploadPanel.Size = new System.Drawing.Size(480, 0);
            this.UploadPanel.TabIndex = 10;
            // 
            // SyncLabel
            // 
            this.SyncLabel.Location = new System.Drawing.Point(0, 0);
            this.SyncLabel.Name = "SyncLabel";
            this.SyncLabel.Size = new System.Drawing.Size(480, 60);
            this.SyncLabel.TabIndex = 0;
            // 
            // SyncTimeLabel
            // 
            this.SyncTimeLabel.Location = new System.Drawing.Point(0, 70);
            this.SyncTimeLabel.Name = "SyncTimeLabel";
            this.SyncTimeLabel.Size = new System.Drawing.Size(480, 20);
            this.SyncTimeLabel.TabIndex = 1;
            // 
            // FileNameLabel
            // 
            this.FileNameLabel.Location = new System.Drawing.Point(0, 95);
            this.FileNameLabel.Name = "FileNameLabel";
            this.FileNameLabel.Size = new System.Drawing.Size(480, 20);
            this.FileNameLabel.TabIndex = 2;
            // 
            // SyncStatusLabel
            // 
            this.SyncStatusLabel.Location = new System.Drawing.Point(0, 120);
            this.SyncStatusLabel.Name = "SyncStatusLabel";
            this.SyncStatusLabel.Size = new System.Drawing.Size(480, 20);
            this.SyncStatusLabel.TabIndex = 3;
            // 
            // SettingsPanel
            // 
            this.SettingsPanel.Controls.Add(this.SettingsHintLabel);
            this.SettingsPanel.Controls.Add(this.authCodeLabel);
            this.SettingsPanel.Location = new System.Drawing.Point(400, 50);
            this.SettingsPanel.Name = "SettingsPanel";
            this.SettingsPanel.Size = new System.Drawing.Size(480, 0);
            this.SettingsPanel.TabIndex = 11;
            // 
            // SettingsHintLabel
            // 
            this.SettingsHintLabel.Location = new System.Drawing.Point(0, 0);
            this.SettingsHintLabel.Name = "SettingsHintLabel";
            this.SettingsHintLabel.Size = new System.Drawing.Size(480, 60);
            this.SettingsHintLabel.TabIndex = 0;
            // 
            // authCodeLabel
            // 
            this.authCodeLabel.Font = new System.Drawing.Font("Segoe UI", 20F, System.Drawing.FontStyle.Bold);
            this.authCodeLabel.ForeColor = System.Drawing.Color.FromArgb(23, 135, 192);
            this.authCodeLabel.Location = new System.Drawing.Point(0, 70);
            this.authCodeLabel.Name = "authCodeLabel";
            this.authCodeLabel.Size = new System.Drawing.Size(300, 40);
            this.authCodeLabel.TabIndex = 1;
            // 
            // LoginPanel
            // 
            this.LoginPanel.Controls.Add(this.LoginStatusLabel);
            this.LoginPanel.Controls.Add(this.LiveSyncLabel);
            this.LoginPanel.Controls.Add(this.LoginLabel);
            this.LoginPanel.Controls.Add(this.LockIconPictureBox);
            this.LoginPanel.Controls.Add(this.LockLabel);
            this.LoginPanel.Controls.Add(this.LockHintPictureBox);
            this.LoginPanel.Controls.Add(this.LockStatusLabel);
            this.LoginPanel.Controls.Add(this.LockTimeLabel);
            this.LoginPanel.Controls.Add(this.ForgotPasswordLink);
            this.LoginPanel.Controls.Add(this.RegisterLabel);
            this.LoginPanel.Location = new System.Drawing.Point(400, 50);
            this.LoginPanel.Name = "LoginPanel";
            this.LoginPanel.Size = new System.Drawing.Size(480, 0);
            this.LoginPanel.TabIndex = 12;
            // 
            // LoginStatusLabel
            // 
            this.LoginStatusLabel.Location = new System.Drawing.Point(0, 0);
            this.LoginStatusLabel.Name = "LoginStatusLabel";
            this.LoginStatusLabel.Size = new System.Drawing.Size(480, 20);
            this.LoginStatusLabel.TabIndex = 0;
            // 
            // LiveSyncLabel
            // 
            this.LiveSyncLabel.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.LiveSyncLabel.Location = new System.Drawing.Point(0, 30);
            this.LiveSyncLabel.Name = "LiveSyncLabel";
            this.LiveSyncLabel.Size = new System.Drawing.Size(480, 25);
            this.LiveSyncLabel.TabIndex = 1;
            // 
            // LoginLabel
            // 
            this.LoginLabel.Location = new System.Drawing.Point(0, 60);
            this.LoginLabel.Name = "LoginLabel";
            this.LoginLabel.Size = new System.Drawing.Size(480, 80);
            this.LoginLabel.TabIndex = 2;
            // 
            // LockIconPictureBox
            // 
            this.LockIconPictureBox.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.LockIconPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LockIconPictureBox.Location = new System.Drawing.Point(0, 150);
            this.LockIconPictureBox.Name = "LockIconPictureBox";
            this.LockIconPictureBox.Size = new System.Drawing.Size(32, 32);
            this.LockIconPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.LockIconPictureBox.TabIndex = 3;
            this.LockIconPictureBox.Click += new System.EventHandler(this.OpenTeamViewerWebsite);
            // 
            // LockLabel
            // 
            this.LockLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LockLabel.ForeColor = System.Drawing.Color.FromArgb(23, 135, 192);
            this.LockLabel.Location = new System.Drawing.Point(40, 157);
            this.LockLabel.Name = "LockLabel";
            this.LockLabel.Size = new System.Drawing.Size(250, 20);
            this.LockLabel.TabIndex = 4;
            this.LockLabel.Text = "www.teamviewer.com";
            this.LockLabel.Click += new System.EventHandler(this.OpenTeamViewerWebsiteAlt);
            // 
            // LockHintPictureBox
            // 
            this.LockHintPictureBox.BackColor = System.Drawing.Color.FromArgb(190, 222, 236);
            this.LockHintPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LockHintPictureBox.Location = new System.Drawing.Point(0, 190);
            this.LockHintPictureBox.Name = "LockHintPictureBox";
            this.LockHintPictureBox.Size = new System.Drawing.Size(32, 32);
            this.LockHintPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.LockHintPictureBox.TabIndex = 5;
            this.LockHintPictureBox.Click += new System.EventHandler(this.OpenRarLabSite);
            // 
            // LockStatusLabel
            // 
            this.LockStatusLabel.Cursor = System.Windows.Forms.Cursors.Hand;
            this.LockStatusLabel.ForeColor = System.Drawing.Color.FromArgb(23, 135, 192);
            this.LockStatusLabel.Location = new System.Drawing.Point(40, 197);
            this.LockStatusLabel.Name = "LockStatusLabel";
            this.LockStatusLabel.Size = new System.Drawing.Size(250, 20);
            this.LockStatusLabel.TabIndex = 6;
            this.LockStatusLabel.Text = "www.rarlab.com";
            this.LockStatusLabel.Click += new System.EventHandler(this.OpenRarLabSiteAlt);
            // 
            // LockTimeLabel
            // 
            this.LockTimeLabel.Location = new System.Drawing.Point(0, 230);
            this.LockTimeLabel.Name = "LockTimeLabel";
            this.LockTimeLabel.Size = new System.Drawing.Size(480, 20);
            this.LockTimeLabel.TabIndex = 7;
            // 
            // ForgotPasswordLink
            // 
            this.ForgotPasswordLink.Location = new System.Drawing.Point(0, 260);
            this.ForgotPasswordLink.Name = "ForgotPasswordLink";
            this.ForgotPasswordLink.Size = new System.Drawing.Size(300, 20);
            this.ForgotPasswordLink.TabIndex = 8;
            this.ForgotPasswordLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.OpenAlneViaLink);
            // 
            // RegisterLabel
            // 
            this.RegisterLabel.Location = new System.Drawing.Point(0, 290);
            this.RegisterLabel.Name = "RegisterLabel";
            this.RegisterLabel.Size = new System.Drawing.Size(480, 20);
            this.RegisterLabel.TabIndex = 9;
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(960, 620);
            this.Controls.Add(this.LogoPictureBox);
            this.Controls.Add(this.CurrentUserLabel);
            this.Controls.Add(this.StationIdLabel);
            this.Controls.Add(this.DownloadPanel);
            this.Controls.Add(this.LivePanel);
            this.Controls.Add(this.FilePanel);
            this.Controls.Add(this.mainTabControl);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.Resizable = false;
            this.Text = "alneVia";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnEditKeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.LogoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.IconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SyncIconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReceiveIconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.KeyGroupIconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ReplyIconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.CertificateIconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.DownloadIconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LockIconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LockHintPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LiveIconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LiveStatusPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LiveAvatarPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.LiveImagePictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ExportIconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactIconPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactPhotoPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ContactStatusPictureBox)).EndInit();
            this.ArchivePanel.ResumeLayout(false);
            this.ArchivePanel.PerformLayout();
            this.ContactListPanel.ResumeLayout(false);
            this.ContactListPanel.PerformLayout();
            this.ContactContextMenu.ResumeLayout(false);
            this.ImportPanel.ResumeLayout(false);
            this.ImportPanel.PerformLayout();
            this.EditPanel.ResumeLayout(false);
            this.EditPanel.PerformLayout();
            this.tabPage1_Dashboard.ResumeLayout(false);
            this.tabPage1_Dashboard.PerformLayout();
            this.LiveInputPanel.ResumeLayout(false);
            this.LiveInputPanel.PerformLayout();
            this.LivePanel.ResumeLayout(false);
            this.LivePanel.PerformLayout();
            this.FilePanel.ResumeLayout(false);
            this.FilePanel.PerformLayout();
            this.FileContextMenu.ResumeLayout(false);
            this.TrayIconMenu.ResumeLayout(false);
            this.DownloadPanel.ResumeLayout(false);
            this.DownloadPanel.PerformLayout();
            this.CredentialsPanel.ResumeLayout(false);
            this.CredentialsPanel.PerformLayout();
            this.AddressPanel.ResumeLayout(false);
            this.AddressPanel.PerformLayout();
            this.MessagePanel.ResumeLayout(false);
            this.MessagePanel.PerformLayout();
            this.HeaderIconPanel.ResumeLayout(false);
            this.HeaderIconPanel.PerformLayout();
            this.KeyGroupPanel.ResumeLayout(false);
            this.KeyGroupPanel.PerformLayout();
            this.RootNodeMenu.ResumeLayout(false);
            this.SettingsPanel.ResumeLayout(false);
            this.SettingsPanel.PerformLayout();
            this.LoginPanel.ResumeLayout(false);
            this.LoginPanel.PerformLayout();
            this.ClientPanel.ResumeLayout(false);
            this.ClientPanel.PerformLayout();
            this.FakeGroupPanel.ResumeLayout(false);
            this.FakeGroupPanel.PerformLayout();
            this.GroupListPanel.ResumeLayout(false);
            this.GroupListPanel.PerformLayout();
            this.RecipientListPanel.ResumeLayout(false);
            this.RecipientListPanel.PerformLayout();
            this.ReceivePanel.ResumeLayout(false);
            this.ReceivePanel.PerformLayout();
            this.SyncPanel.ResumeLayout(false);
            this.SyncPanel.PerformLayout();
            this.UploadPanel.ResumeLayout(false);
            this.UploadPanel.PerformLayout();
            this.StatusPanel.ResumeLayout(false);
            this.StatusPanel.PerformLayout();
            this.ChildNodeMenu.ResumeLayout(false);
            this.KeyPanel.ResumeLayout(false);
            this.KeyPanel.PerformLayout();
            this.DecryptPanel.ResumeLayout(false);
            this.DecryptPanel.PerformLayout();
            this.EncryptPanel.ResumeLayout(false);
            this.EncryptPanel.PerformLayout();
            this.AttachmentPanel.ResumeLayout(false);
            this.AttachmentPanel.PerformLayout();
            this.BodyPanel.ResumeLayout(false);
            this.BodyPanel.PerformLayout();
            this.GroupPanel.ResumeLayout(false);
            this.GroupPanel.PerformLayout();
            this.ContactPanel.ResumeLayout(false);
            this.ContactPanel.PerformLayout();
            this.ToolbarPanel.ResumeLayout(false);
            this.ToolbarPanel.PerformLayout();
            this.ListPanel.ResumeLayout(false);
            this.ListPanel.PerformLayout();
            this.ContentPanel.ResumeLayout(false);
            this.ContentPanel.PerformLayout();
            this.DetailsPanel.ResumeLayout(false);
            this.DetailsPanel.PerformLayout();
            this.InfoTabPage.ResumeLayout(false);
            this.InfoTabPage.PerformLayout();
            this.HelpTabPage.ResumeLayout(false);
            this.HelpTabPage.PerformLayout();
            this.OptionsTabPage.ResumeLayout(false);
            this.OptionsTabPage.PerformLayout();
            this.ContactsTabPage.ResumeLayout(false);
            this.ContactsTabPage.PerformLayout();
            this.mainTabControl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
