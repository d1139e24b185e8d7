/*
 * Holds the native imports, constants and fields of a MetroFramework PIN form. There are imports
 * to find a window by class and title, post a message to it and bring it to the foreground, plus
 * custom message numbers built on WM_USER. It also keeps a Process field, three public tip
 * strings, and the form's controls and timers.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace BrideVex.Forms
{
    public partial class PIN : MetroFramework.Forms.MetroForm
    {

        /// <summary>
        /// The handle comes back as an int so it can be passed straight to PostMessage and
        /// SetForegroundWindow, whose hWnd parameters are also int.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int FindWindow(string cClassName, string cWindowName);

        /// <summary>
        /// PostMessage queues the message and returns without waiting for the target window to
        /// handle it.
        /// </summary>
        [DllImport("User32.DLL")]
        public static extern bool PostMessage(int hWnd, int Msg, int wParam,
            int lParam);

        [DllImport("User32.dll", SetLastError = false)]
        private static extern long SetForegroundWindow(int hWnd);

        /// <summary>
        /// Message numbers below WM_USER are reserved by the system; numbers from here up are free
        /// for private use.
        /// </summary>
        public const int WM_USER = 0x400;

        /// <summary>
        /// 0x400 + 0xC0 gives 0x4C0; the next two constants are 0x4C1 and 0x4C5.
        /// </summary>
        public const int WM_CSKEYBOARD = WM_USER + 0xC0;
        public const int WM_CSKEYBOARDMOVE = WM_USER + 0xC1;
        public const int WM_CSKEYBOARDRESIZE = WM_USER + 0xC5;


        System.Diagnostics.Process keyboardProcess;


        public string tiptitle;
        public string tiptext;
        public string tippart;


        private System.Windows.Forms.Timer lockTimer;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox pinTextBox;
        private MetroFramework.Controls.MetroTile loginTile;
        private System.Windows.Forms.PictureBox iconPictureBox;
        private System.Windows.Forms.PictureBox keyboardPictureBox;
        private System.Windows.Forms.PictureBox helpPictureBox;
        private System.Windows.Forms.Label messageLabel;
        private MetroFramework.Controls.MetroPanel changeIpPanel;
        private MetroFramework.Controls.MetroLabel idLabel;
        private MetroFramework.Controls.MetroLabel serverLabel;
        private MetroFramework.Controls.MetroLabel promptLabel;
        private MetroFramework.Controls.MetroTextBox idTextBox;
        private MetroFramework.Controls.MetroTextBox serverTextBox;
        private MetroFramework.Controls.MetroTile saveTile;
        /// <summary>
        /// Unlike the other controls, this ToolTip is public, so code outside the form can reach
        /// it.
        /// </summary>
        public System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.NotifyIcon trayIcon;
        private System.Windows.Forms.ImageList iconImages;
        private MetroFramework.Controls.MetroTextBox fourthPinBox;
        private MetroFramework.Controls.MetroLabel imqIdLabel;
        private MetroFramework.Controls.MetroLabel countDownLabel;
        private MetroFramework.Controls.MetroCheckBox hidePinCheckBox;
        private System.Windows.Forms.Timer autoCloseTimer;
    }
}
