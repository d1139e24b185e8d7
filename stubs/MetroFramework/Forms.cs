// Stand-in for the MetroFramework UI kit (not served by a package registry here):
// the form base class. It keeps the window's native frame and title bar (the kit paints a
// borderless frame of its own); the kit's form settings are kept and applied where WinForms can.
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Components;
using MetroFramework.Interfaces;

namespace MetroFramework.Forms
{
    public enum MetroFormShadowType { None, Flat, DropShadow, SystemShadow, AeroShadow }
    public enum MetroFormTextAlign { Left, Center, Right }
    public enum MetroFormBorderStyle { None, FixedSingle }

    public class MetroForm : Form, IMetroForm
    {
        private bool _resizable = true;

        public MetroForm()
        {
            // The kit's forms are white and keep 20px round their content (60px at the top for the header).
            BackColor = MetroColors.White;
            Padding = new Padding(20, 60, 20, 20);
            StartPosition = FormStartPosition.CenterScreen;
        }

        public MetroColorStyle Style { get; set; } = MetroColorStyle.Default;
        public MetroThemeStyle Theme { get; set; } = MetroThemeStyle.Default;
        public MetroStyleManager StyleManager { get; set; }

        /// <summary>Kept only: the window manager draws the frame and its shadow.</summary>
        public MetroFormShadowType ShadowType { get; set; } = MetroFormShadowType.Flat;
        public MetroFormTextAlign TextAlign { get; set; } = MetroFormTextAlign.Left;
        public MetroFormBorderStyle BorderStyle { get; set; } = MetroFormBorderStyle.None;
        public bool Movable { get; set; } = true;
        public bool DisplayHeader { get; set; } = true;

        /// <summary>False turns a sizable frame into a fixed one.</summary>
        public bool Resizable
        {
            get => _resizable;
            set
            {
                _resizable = value;
                if (!value && FormBorderStyle == FormBorderStyle.Sizable) FormBorderStyle = FormBorderStyle.FixedSingle;
                else if (value && FormBorderStyle == FormBorderStyle.FixedSingle) FormBorderStyle = FormBorderStyle.Sizable;
            }
        }

        /// <summary>The colour of the form's style (Blue when none is set).</summary>
        public Color StyleColor => MetroColors.Of(StyleManager != null && Style == MetroColorStyle.Default ? StyleManager.Style : Style);
    }
}
