// Stand-in for the MetroFramework UI kit (not served by a package registry here):
// MetroMessageBox.Show in the forms this project calls - the kit's customised overloads end in
// a string (variablen.buttons). Shows a real WinForms MessageBox and returns its result.
using System;
using System.Windows.Forms;

namespace MetroFramework
{
    /// <summary>What a message box was asked to show (for <see cref="MetroMessageBox.Responder"/>).</summary>
    public sealed class MetroMessageBoxRequest
    {
        public IWin32Window Owner { get; internal set; }
        public string Text { get; internal set; }
        public string Caption { get; internal set; }
        public MessageBoxButtons Buttons { get; internal set; }
        public MessageBoxIcon Icon { get; internal set; }
        public MessageBoxDefaultButton DefaultButton { get; internal set; }
        /// <summary>The last string argument of the call (the project passes variablen.buttons).</summary>
        public string ButtonTexts { get; internal set; }
    }

    public static class MetroMessageBox
    {
        /// <summary>
        /// When set, it answers instead of a shown box (for tests and unattended runs); the box is not shown.
        /// </summary>
        public static Func<MetroMessageBoxRequest, DialogResult> Responder { get; set; }

        public static DialogResult Show(IWin32Window owner, string message)
            => Show(owner, message, "", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);

        public static DialogResult Show(IWin32Window owner, string message, string title)
            => Show(owner, message, title, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);

        public static DialogResult Show(IWin32Window owner, string message, string title, MessageBoxButtons buttons)
            => Show(owner, message, title, buttons, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, null);

        public static DialogResult Show(IWin32Window owner, string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
            => Show(owner, message, title, buttons, icon, MessageBoxDefaultButton.Button1, null);

        public static DialogResult Show(IWin32Window owner, string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
            => Show(owner, message, title, buttons, icon, defaultButton, null);

        /// <summary>The project's common form: owner, text, title, buttons, icon and a string (variablen.buttons).</summary>
        public static DialogResult Show(IWin32Window owner, string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon, string buttonTexts)
            => Show(owner, message, title, buttons, icon, MessageBoxDefaultButton.Button1, buttonTexts);

        /// <summary>
        /// Shows the box. The trailing string is accepted as the kit's custom button captions; a WinForms box
        /// cannot relabel its buttons, so they keep the system's captions.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string message, string title, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton, string buttonTexts)
        {
            var responder = Responder;
            if (responder != null)
            {
                return responder(new MetroMessageBoxRequest
                {
                    Owner = owner, Text = message, Caption = title, Buttons = buttons, Icon = icon,
                    DefaultButton = defaultButton, ButtonTexts = buttonTexts
                });
            }

            Control ownerControl = owner as Control;
            if (ownerControl != null && (ownerControl.IsDisposed || ownerControl.Disposing || !ownerControl.IsHandleCreated))
            {
                owner = null;
                ownerControl = null;
            }
            // Called from a worker thread with a form as owner: show it on the form's thread.
            if (ownerControl != null && ownerControl.InvokeRequired)
            {
                try
                {
                    return (DialogResult)ownerControl.Invoke(new Func<DialogResult>(() =>
                        MessageBox.Show(ownerControl, message ?? "", title ?? "", buttons, icon, defaultButton)));
                }
                catch (ObjectDisposedException) { owner = null; }
                catch (InvalidOperationException) { owner = null; }
                return MessageBox.Show(message ?? "", title ?? "", buttons, icon, defaultButton);
            }
            return owner != null
                ? MessageBox.Show(owner, message ?? "", title ?? "", buttons, icon, defaultButton)
                : MessageBox.Show(message ?? "", title ?? "", buttons, icon, defaultButton);
        }
    }
}
