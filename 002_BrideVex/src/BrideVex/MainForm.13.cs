namespace BrideVex
{
    using System.Security.Cryptography;
    using System.Windows.Forms;
    using System.Resources;
    using MetroFramework;
    using MetroFramework.Animation;
    using MetroFramework.Controls;
    using USBDEVINFO;
    using App.Helpers;

    public partial class MainForm : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Supplies message box and label text, looked up by section and key.
        /// </summary>
        private ManualIniFile translator;

        private HashHelper encoder;

    }
}
