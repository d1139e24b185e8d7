using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.DirectoryServices.AccountManagement;
using Microsoft.Win32;
using System.Net;
using System.Threading;
using System.Management;
using System.Diagnostics;
using System.Security.Cryptography;
using Ionic.Zip;
using System.Security.AccessControl;
using MySql.Data.MySqlClient;
using Spire.Pdf;
using Spire.Pdf.Graphics;
using System.Drawing.Imaging;
using MetroFramework;
using MetroFramework.Forms;
using MetroFramework.Controls;
using MetroFramework.Components;

namespace BrideVex {
	public partial class MainForm : MetroForm
	{

		//DLL's und Extern für Keyboard Shortcuts
		[DllImport("user32.dll", EntryPoint = "FindWindow")]
		private static extern Int32 FindWindow(String lpClassName, String lpWindowName);
		/// <summary>
		/// Message numbers from WM_USER (0x0400) upward are free for private use. Lower numbers
		/// belong to the system and must not be reused here.
		/// </summary>
		public const Int32 WM_USER = 0x0400;
		/// <summary>
		/// 0x0400 + 192 = 0x04C0 (1216). The receiving window must decode exactly these numbers, so
		/// change them only together with the receiver.
		/// </summary>
		public const Int32 WM_CSKEYBOARD = WM_USER + 192;
		/// <summary>
		/// 1216 + 1 = 1217.
		/// </summary>
		public const Int32 WM_CSKEYBOARDMOVE = WM_CSKEYBOARD + 1;
		/// <summary>
		/// 1216 + 5 = 1221. The gap to the move message is kept, so the two never collide.
		/// </summary>
		public const Int32 WM_CSKEYBOARDRESIZE = WM_CSKEYBOARD + 5;
		/// <summary>
		/// PostMessage queues the message and returns without waiting for it to be handled. True
		/// only means the message was queued, not that it was acted on, and false means posting
		/// failed.
		/// </summary>
		[DllImport("User32.DLL")]
		public static extern Boolean PostMessage(Int32 hWnd, Int32 Msg, Int32 wParam, Int32 lParam);


		///////////////////////////////////////////////////////////////////////////////////////////

		

		private const int DefaultRetryCount = 5;
		/// <summary>
		/// Height in pixels of the image drawn at the left of an owner-drawn list item.
		/// </summary>
		private const float ListItemImageHeight = 15f;




		Process keyboardProcess = new Process();
		/// <summary>
		/// Stays null until it is assigned, so any use before then throws NullReferenceException.
		/// </summary>
		Dolinay.DriveDetector UsbDriveDetector;


		/////// Core Workers
		public static System.ComponentModel.BackgroundWorker worker;
		/// <summary>
		/// These workers are static, so every MainForm instance shares the same four. A second form
		/// that assigns them replaces the first form's workers. Calling RunWorkerAsync while IsBusy
		/// is true throws InvalidOperationException, so check IsBusy before restarting one.
		/// </summary>
		public static System.ComponentModel.BackgroundWorker decryptWorker;
		public static System.ComponentModel.BackgroundWorker worker3;
		/// <summary>
		/// DoWork runs on a pool thread. Controls may only be updated from ProgressChanged,
		/// RunWorkerCompleted or through Invoke, never from DoWork itself.
		/// </summary>
		public static System.ComponentModel.BackgroundWorker AnimationWorker;

		/// <summary>
		/// A WebClient runs one request at a time. Starting another while one is still in progress
		/// throws NotSupportedException, so either wait for completion or use a separate client for
		/// parallel transfers.
		/// </summary>
		System.Net.WebClient DownloadClient;


		/// <summary>
		/// The tip fields start as empty strings rather than null, so they can be concatenated or
		/// shown before anything is assigned.
		/// </summary>
		public string tiptitle = "";
		public string tiptext = "";
		public string tippart = "";


		public bool buttonpressed = false;

		private System.ComponentModel.IContainer Components;
		private MetroTabControl mainTabControl;
		private MetroTabPage ContactsTabPage;
		private MetroTabPage OptionsTabPage;
		private MetroTabPage HelpTabPage;
		private PictureBox LogoPictureBox;
		private TabPage InfoTabPage;
		private Label HeadlineLabel;
		private Label TitleLabel;
		private Label CountLabel;
		private Label SizeLabel;
		private Label DateLabel;
		private Label NameLabel;
		private Label HeaderLabel;
		private Panel DetailsPanel;
		private MetroTile ActionTile;
		private MetroTextBox recipientTextBox;
		private Label SearchLabel;
		private MetroTextBox FilterTextBox;
		private Label ArrowLabel;
		private Panel ContentPanel;
		private Label PathLabel;
		private PictureBox IconPictureBox;
		private Panel ListPanel;
		private TextBox NoteTextBox;
		private Label HintLabel;
		private Label SubtitleLabel;
		private Label DetailLabel;
		private Label ErrorLabel;
		private Label InfoLabel;
		private Label MessageLabel;
		private Label ValueLabel;
		private Label ItemLabel;
		private Label CaptionLabel;
		private Label StateLabel;
		private Label DescriptionLabel;
		private Label ProgressLabel;
		private Panel ToolbarPanel;
		private Label TimeLabel;
		private Label TotalLabel;
		private Label AddressLabel;
		private Label UserLabel;
		private Label ServerLabel;
		private Label PortLabel;
		private Label KeyLabel;
		private Panel ContactPanel;
		private Panel GroupPanel;
		private MetroTile SendTile;
		private MetroTile AttachTile;
		private MetroTextBox OldPinTextBox;
		private Label OldPinLabel;
		private MetroTextBox ConfirmPinTextBox;
		private Label ConfirmPinLabel;
		private MetroTextBox NewPinTextBox;
		private Label NewPinLabel;
		private Panel BodyPanel;
		private TextBox BodyTextBox;
		private Panel AttachmentPanel;
		private Label AttachmentLabel;
		private MetroTile EncryptTile;
		private Panel EncryptPanel;
		private Label EncryptLabel;
		private MetroTile DecryptTile;
		private Panel DecryptPanel;
		private Panel KeyPanel;
		private TextBox KeyTextBox;
		private MetroTile InactiveTile;
		private ImageList IconImageList;
		private ContextMenuStrip ChildNodeMenu;
		private ToolStripMenuItem OpenMenuItem;
		private ToolStripMenuItem DeleteMenuItem;
		private Panel StatusPanel;
		private Label StatusTextLabel;
		private Label ReadyLabel;
		private Label ConnectionLabel;
		private Label VersionLabel;
		private Label CopyrightLabel;
		private Label welcomeLabel;
		private Label UpdateLabel;
		private MetroTile BackupTile;
		private MetroTile RestoreTile;
		private MetroTile ImportTile;
		private DataGridView fileGrid;
		private Label headlineLabel;
		private Label GridCountLabel;
		private Label GridStatusLabel;
		private MetroProgressBar sizeProgressBar;
		private MetroTile UploadTile;
		private Label UploadLabel;
		private Label UploadSizeLabel;
		private Label UploadPercentLabel;
		private Label UploadNameLabel;
		private Panel UploadPanel;
		private Label SyncLabel;
		private Label SyncStatusLabel;
		private Label SyncTimeLabel;
		private Panel SyncPanel;
		private PictureBox SyncIconPictureBox;
		private Label SyncCountLabel;
		private Panel ReceivePanel;
		private MetroTile ReceiveTile;
		private Label ReceiveLabel;
		private Label ReceiveCountLabel;
		private Label ReceiveSenderLabel;
		private Label ReceiveDateLabel;
		private Label ReceiveSubjectLabel;
		private Label ReceiveBodyLabel;
		private Label ReceiveFlagLabel;
		private PictureBox ReceiveIconPictureBox;
		private Panel RecipientListPanel;
		private Label RecipientListLabel;
		private Label PersonListLabel;
		private ListBox companyListBox;
		private Panel GroupListPanel;
		private Label GroupListLabel;
		private Label GroupCountLabel;
		private MetroTile GroupTile;
		private Panel FakeGroupPanel;
		private ListBox FakeGroupListBox;
		private Label selectedPersonLabel;
		private Panel ClientPanel;
		private MetroTile SaveClientTile;
		private MetroTextBox ClientEmailTextBox;
		private Label ClientEmailLabel;
		private MetroTextBox ClientLastNameTextBox;
		private MetroTextBox ClientFirstNameTextBox;
		private Label ClientLastNameLabel;
		private Label ClientFirstNameLabel;
		/// <summary>
		/// Fully qualified because System.Threading is also imported, and a bare Timer would be
		/// ambiguous with System.Threading.Timer. Windows Forms timers tick on the UI thread, so
		/// their handlers may touch controls directly, but any slow work inside a tick freezes the
		/// window until it returns.
		/// </summary>
		private System.Windows.Forms.Timer RefreshTimer;
		private Label ClockLabel;
		private Label StatLabel;
		private Label CountdownLabel;
		private Label AdminHintLabel1;
		private Label RemainingLabel;
		private Label AdminHintLabel2;
		private System.Windows.Forms.Timer AnimationTimer;
		private Label FooterLabel;
		private Label BannerLabel;
		private Label NoticeLabel;
		private Label WarningLabel;
		private Label SuccessLabel;
		private Label ErrorMessageLabel;
		private System.Windows.Forms.Timer BlinkTimer;
		private Label BlinkLabel;
		private Label HelpLabel;
		private Label LinkHintLabel;
		private System.Windows.Forms.Timer HeartbeatTimer;
		private MetroPanel LoginPanel;
		private LinkLabel ForgotPasswordLink;
		private Label RegisterLabel;
		private Label LoginLabel;
		private Label LoginStatusLabel;
		private MetroPanel SettingsPanel;
		private Label authCodeLabel;
		private Label SettingsHintLabel;
		private ContextMenuStrip RootNodeMenu;
		private ToolStripMenuItem EditCompanyMenuItem;
		private Panel KeyGroupPanel;
		private MetroTile SaveKeyGroupTile;
		private MetroTextBox KeyGroupPassphraseTextBox;
		private Label KeyGroupPassphraseLabel;
		private MetroTextBox KeyGroupNameTextBox;
		private Label KeyGroupNameLabel;
		private Label CurrentUserLabel;
		private PictureBox KeyGroupIconPictureBox;
		private MetroTextBox messageTextBox;
		private MetroTile messageTile;
		private MetroTile sendTile;
		/// <summary>
		/// Public so that code outside this form can reach the control. Callers on another thread
		/// must go through Invoke, because Windows Forms controls may only be used on the thread
		/// that created them.
		/// </summary>
		public TreeView treeView_kontakte_verwalten;
		private DataGridViewTextBoxColumn NameColumn;
		private DataGridViewTextBoxColumn DateColumn;
		private DataGridViewTextBoxColumn SizeColumn;
		private Panel HeaderIconPanel;
		private TextBox ReplyTextBox;
		private PictureBox ReplyIconPictureBox;
		private Label captionLabel;
		private Label ReplyDateLabel;
		private Label StationIdLabel;
		private TextBox ForwardTextBox;
		private MetroTile CancelClientTile;
		private MetroTile CancelKeyGroupTile;
		private System.Windows.Forms.Timer PollTimer;
		private MetroTextBox MessageSearchTextBox;
		private Panel MessagePanel;
		private MetroTile MessageDeleteTile;
		private MetroTile MessageMoveTile;
		private MetroTextBox MessageTitleTextBox;
		private Label MessageTitleLabel;
		private MetroTextBox MessageFromTextBox;
		private MetroTextBox MessageToTextBox;
		private Label MessageFromLabel;
		private Label MessageToLabel;
		private Label MessageDateLabel;
		private Panel AddressPanel;
		private TextBox AddressTextBox;
		private Label AddressBookLabel;
		private MetroTextBox ContactTextBox1;
		private Label ServerPortLabel;
		private MetroTextBox ContactTextBox2;
		private Label UserNameLabel;
		private Label PasswordHintLabel;
		private Panel CredentialsPanel;
		private TextBox CredentialsTextBox;
		private MetroTextBox CertificateTextBox;
		private PictureBox CertificateIconPictureBox;
		/// <summary>
		/// The same thread rule applies to these public list boxes. Items changed from a worker
		/// thread must be marshalled to the UI thread.
		/// </summary>
		public ListBox listBox_dashboard_personen;
		public ListBox listBox_dashboard_fakeclients;
		private MetroProgressBar DownloadProgressBar;
		private Panel DownloadPanel;
		private MetroTextBox DownloadPathTextBox;
		private PictureBox DownloadIconPictureBox;
		private MetroTile DownloadTile;
		private PictureBox LockIconPictureBox;
		private Label LockLabel;
		private Label LockStatusLabel;
		private Label LockTimeLabel;
		private PictureBox LockHintPictureBox;
		public ToolTip toolTip1;
		private NotifyIcon TrayIcon;
		private ContextMenuStrip TrayIconMenu;
		private ToolStripMenuItem TrayShowMenuItem;
		private ToolStripMenuItem TrayExitMenuItem;
		private ListView FileListView;
		private ImageList FileIconImageList;
		private ContextMenuStrip FileContextMenu;
		private ToolStripMenuItem FileOpenMenuItem;
		private Label FileNameLabel;
		private Label FileSizeLabel;
		private Label messageLabel;
		private TextBox FileFilterTextBox;
		private Panel FilePanel;
		/// <summary>
		/// These public labels follow the same UI-thread rule as the public list boxes.
		/// </summary>
		public Label label_dashboard_filenameicon;
		private MetroTile EncryptFileTile;
		private MetroTextBox EncryptFileTextBox;
		private MetroTile DecryptFileTile;
		private MetroTile ZipTile;
		public Label label_dashboard_decrypt_encrypt5;
		private Label LiveMessageLabel;
		public MetroTextBox metroTextBox_dnd_livemessage;
		private MetroTextBox LiveMessageSearchTextBox;
		private Label LiveTimeLabel;
		private Label LiveSenderLabel;
		private Label LiveStatusLabel;
		private Panel LivePanel;
		public Label label_dashboard_decrypt_encrypt6;
		private ListBox LiveListBox;
		private Label LiveCountLabel;
		private Label LiveUserLabel;
		private PictureBox LiveIconPictureBox;
		private PictureBox LiveStatusPictureBox;
		private MetroTextBox LiveFilterTextBox;
		private PictureBox LiveAvatarPictureBox;
		private ListBox LiveGroupListBox;
		private ListBox LiveUserListBox;
		private Panel LiveInputPanel;
		private MetroTextBox LiveInputTextBox;
		private MetroLabel LiveInputLabel;
		private Label LiveHintLabel;
		private Label LiveNoticeLabel;
		private Label LiveErrorLabel;
		private PictureBox LiveImagePictureBox;
		public ListBox listBox_dashboard_fakegroups;
		public ListBox listBox_dashboard_gruppe;
		private System.Windows.Forms.Timer LiveRefreshTimer;
		private System.Windows.Forms.Timer LiveSyncTimer;
		private Label LiveSyncLabel;
		private MetroCheckBox watchdogCheckBox;
		public MetroTabPage tabPage1_Dashboard;
		private MetroProgressBar EncryptProgressBar;
		private MetroProgressBar DecryptProgressBar;
		private MetroTile ExportTile;
		public Label label_dashboard_decrypt_encrypt7;
		private Label ExportLabel;
		private System.Windows.Forms.Timer StatusTimer;
		private TextBox ExportPathTextBox;
		private TextBox ImportPathTextBox;
		private ToolTip HintToolTip;
		private Panel EditPanel;
		private PictureBox ExportIconPictureBox;
		private Label ExportNameLabel;
		private Panel ImportPanel;
		private MetroTile ImportFileTile;
		private MetroTile ImportFolderTile;
		private MetroTextBox ImportSearchTextBox;
		private Label ImportLabel;
		private MetroTextBox BackupPathTextBox;
		private MetroTextBox BackupNameTextBox;
		private Label BackupLabel;
		private Label BackupStatusLabel;
		private MetroTextBox PinTextBox;
		private Label RestoreLabel;
		private ContextMenuStrip ContactContextMenu;
		private ToolStripMenuItem ContactAddMenuItem;
		private ToolStripMenuItem ContactRemoveMenuItem;
		private Panel ContactListPanel;
		private Label ContactListLabel;
		private PictureBox ContactIconPictureBox;
		private PictureBox ContactPhotoPictureBox;
		private PictureBox ContactStatusPictureBox;
		public Label label_PDFZIP;
		private Panel ArchivePanel;
		private MetroProgressBar ArchiveProgressBar;
		private Label ArchiveLabel;
		private MetroTile ArchiveTile;
		private Label ArchiveStatusLabel;

	}
}
