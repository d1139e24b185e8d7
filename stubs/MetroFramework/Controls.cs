// Stand-in for the MetroFramework UI kit (not served by a package registry here):
// thin subclasses of the WinForms controls with the members this project calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MetroFramework.Components;
using MetroFramework.Forms;
using MetroFramework.Interfaces;

namespace MetroFramework.Controls
{
    /// <summary>Resolves a control's style and theme: its own, else its style manager's, else its form's, else Blue/Light.</summary>
    internal static class MetroStyle
    {
        internal static MetroColorStyle Resolve(Control c, MetroColorStyle own, MetroStyleManager manager)
        {
            if (own != MetroColorStyle.Default) return own;
            if (manager != null && manager.Style != MetroColorStyle.Default) return manager.Style;
            if (c?.FindForm() is MetroForm f && f.Style != MetroColorStyle.Default) return f.Style;
            return MetroColorStyle.Blue;
        }

        internal static MetroThemeStyle ResolveTheme(Control c, MetroThemeStyle own, MetroStyleManager manager)
        {
            if (own != MetroThemeStyle.Default) return own;
            if (manager != null && manager.Theme != MetroThemeStyle.Default) return manager.Theme;
            if (c?.FindForm() is MetroForm f && f.Theme != MetroThemeStyle.Default) return f.Theme;
            return MetroThemeStyle.Light;
        }

        internal static TextFormatFlags Flags(ContentAlignment a)
        {
            TextFormatFlags f = TextFormatFlags.WordBreak | TextFormatFlags.NoPrefix;
            switch (a)
            {
                case ContentAlignment.TopLeft: return f | TextFormatFlags.Top | TextFormatFlags.Left;
                case ContentAlignment.TopCenter: return f | TextFormatFlags.Top | TextFormatFlags.HorizontalCenter;
                case ContentAlignment.TopRight: return f | TextFormatFlags.Top | TextFormatFlags.Right;
                case ContentAlignment.MiddleLeft: return f | TextFormatFlags.VerticalCenter | TextFormatFlags.Left;
                case ContentAlignment.MiddleCenter: return f | TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter;
                case ContentAlignment.MiddleRight: return f | TextFormatFlags.VerticalCenter | TextFormatFlags.Right;
                case ContentAlignment.BottomLeft: return f | TextFormatFlags.Bottom | TextFormatFlags.Left;
                case ContentAlignment.BottomCenter: return f | TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                default: return f | TextFormatFlags.Bottom | TextFormatFlags.Right;
            }
        }

        /// <summary>Where an image of the given size sits in bounds for an alignment.</summary>
        internal static Point Place(Rectangle bounds, Size size, ContentAlignment a)
        {
            int x, y;
            switch (a)
            {
                case ContentAlignment.TopCenter: case ContentAlignment.MiddleCenter: case ContentAlignment.BottomCenter:
                    x = bounds.Left + (bounds.Width - size.Width) / 2; break;
                case ContentAlignment.TopRight: case ContentAlignment.MiddleRight: case ContentAlignment.BottomRight:
                    x = bounds.Right - size.Width; break;
                default: x = bounds.Left; break;
            }
            switch (a)
            {
                case ContentAlignment.MiddleLeft: case ContentAlignment.MiddleCenter: case ContentAlignment.MiddleRight:
                    y = bounds.Top + (bounds.Height - size.Height) / 2; break;
                case ContentAlignment.BottomLeft: case ContentAlignment.BottomCenter: case ContentAlignment.BottomRight:
                    y = bounds.Bottom - size.Height; break;
                default: y = bounds.Top; break;
            }
            return new Point(x, y);
        }
    }

    /// <summary>A flat coloured tile that acts as a button: it shows its Text and an optional TileImage.
    /// Background: BackColor when UseCustomBackColor, else the style colour; text white unless UseCustomForeColor.</summary>
    [ToolboxItem(true)]
    public class MetroTile : Button, IContainerControl, IMetroControl
    {
        private MetroTileTextSize _textSize = MetroTileTextSize.Medium;
        private MetroTileTextWeight _textWeight = MetroTileTextWeight.Light;
        private Image _tileImage;
        private ContentAlignment _tileImageAlign = ContentAlignment.TopLeft;

        public MetroTile()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            TextAlign = ContentAlignment.BottomLeft;
            base.Font = MetroFonts.TileText(_textSize, _textWeight);
        }

        public MetroColorStyle Style { get; set; } = MetroColorStyle.Default;
        public MetroThemeStyle Theme { get; set; } = MetroThemeStyle.Default;
        public MetroStyleManager StyleManager { get; set; }
        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
        public bool UseStyleColors { get; set; }
        public bool UseSelectable { get; set; }

        /// <summary>The tile's focus target (the kit's tile is a container control).</summary>
        public Control ActiveControl { get; set; }
        public bool ActivateControl(Control ctrl)
        {
            ActiveControl = ctrl;
            return true;
        }

        public int TileCount { get; set; }
        public bool PaintTileCount { get; set; } = true;
        public bool UseTileImage { get; set; }

        public Image TileImage
        {
            get => _tileImage;
            set { _tileImage = value; if (value != null) UseTileImage = true; Invalidate(); }
        }

        public ContentAlignment TileImageAlign
        {
            get => _tileImageAlign;
            set { _tileImageAlign = value; Invalidate(); }
        }

        public MetroTileTextSize TileTextFontSize
        {
            get => _textSize;
            set { _textSize = value; base.Font = MetroFonts.TileText(_textSize, _textWeight); Invalidate(); }
        }

        public MetroTileTextWeight TileTextFontWeight
        {
            get => _textWeight;
            set { _textWeight = value; base.Font = MetroFonts.TileText(_textSize, _textWeight); Invalidate(); }
        }

        /// <summary>The colour the tile is painted with.</summary>
        public Color EffectiveBackColor => UseCustomBackColor ? BackColor : MetroColors.Of(MetroStyle.Resolve(this, Style, StyleManager));

        protected override void OnPaint(PaintEventArgs e)
        {
            Color back = EffectiveBackColor;
            if (!Enabled) back = ControlPaint.Light(back, 0.6f);
            Color fore = UseCustomForeColor ? ForeColor : MetroColors.White;
            if (!Enabled) fore = ControlPaint.LightLight(fore);
            e.Graphics.Clear(back.A == 255 ? back : Color.FromArgb(255, back));

            Rectangle inner = new Rectangle(3, 3, Math.Max(0, Width - 6), Math.Max(0, Height - 6));
            if (_tileImage != null && UseTileImage)
            {
                Size sz = _tileImage.Size;
                if (sz.Width > inner.Width || sz.Height > inner.Height)
                {
                    float k = Math.Min((float)inner.Width / Math.Max(1, sz.Width), (float)inner.Height / Math.Max(1, sz.Height));
                    sz = new Size(Math.Max(1, (int)(sz.Width * k)), Math.Max(1, (int)(sz.Height * k)));
                }
                Point p = MetroStyle.Place(inner, sz, _tileImageAlign);
                e.Graphics.DrawImage(_tileImage, new Rectangle(p, sz));
            }
            if (!string.IsNullOrEmpty(Text))
                TextRenderer.DrawText(e.Graphics, Text, Font, inner, fore, MetroStyle.Flags(TextAlign));
            if (TileCount > 0 && PaintTileCount)
                TextRenderer.DrawText(e.Graphics, TileCount.ToString(), MetroFonts.DefaultBold(14f), inner, fore,
                    TextFormatFlags.Top | TextFormatFlags.Right | TextFormatFlags.NoPrefix);
            if (Focused && UseSelectable)
                ControlPaint.DrawFocusRectangle(e.Graphics, new Rectangle(1, 1, Width - 2, Height - 2), fore, back);
        }

        protected override void OnEnabledChanged(EventArgs e) { base.OnEnabledChanged(e); Invalidate(); }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
    }

    /// <summary>A label whose font follows FontSize/FontWeight (Segoe UI 12/14/18 px, light/regular/bold).</summary>
    public class MetroLabel : Label, IMetroControl
    {
        private MetroLabelSize _size = MetroLabelSize.Medium;
        private MetroLabelWeight _weight = MetroLabelWeight.Light;

        public MetroLabel()
        {
            base.Font = MetroFonts.Label(_size, _weight);
            // Metro labels draw in the theme's text colour, not in the colour inherited from the form.
            base.ForeColor = MetroColors.ThemeFore(MetroThemeStyle.Light);
        }

        public MetroColorStyle Style { get; set; } = MetroColorStyle.Default;
        public MetroThemeStyle Theme { get; set; } = MetroThemeStyle.Default;
        public MetroStyleManager StyleManager { get; set; }
        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
        public bool UseSelectable { get; set; }
        public MetroLabelMode LabelMode { get; set; }
        public bool WrapToLine { get; set; }

        private bool _useStyleColors;
        /// <summary>Draws the text in the style colour.</summary>
        public bool UseStyleColors
        {
            get => _useStyleColors;
            set { _useStyleColors = value; if (value) base.ForeColor = MetroColors.Of(MetroStyle.Resolve(this, Style, StyleManager)); }
        }

        public MetroLabelSize FontSize
        {
            get => _size;
            set { _size = value; base.Font = MetroFonts.Label(_size, _weight); }
        }

        public MetroLabelWeight FontWeight
        {
            get => _weight;
            set { _weight = value; base.Font = MetroFonts.Label(_size, _weight); }
        }
    }

    /// <summary>A text box; every TextBox member is its own. PromptText/WaterMark are kept, not drawn.</summary>
    public class MetroTextBox : TextBox, IMetroControl
    {
        private MetroTextBoxSize _size = MetroTextBoxSize.Small;
        private MetroTextBoxWeight _weight = MetroTextBoxWeight.Regular;

        public MetroTextBox()
        {
            base.Font = MetroFonts.TextBox(_size, _weight);
            CustomButton = new MetroTextButton { Visible = false };
        }

        public MetroColorStyle Style { get; set; } = MetroColorStyle.Default;
        public MetroThemeStyle Theme { get; set; } = MetroThemeStyle.Default;
        public MetroStyleManager StyleManager { get; set; }
        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
        public bool UseStyleColors { get; set; }
        public bool UseSelectable { get; set; }

        public string PromptText { get; set; } = "";
        public string WaterMark { get => PromptText; set => PromptText = value; }
        public Color WaterMarkColor { get; set; } = Color.FromArgb(109, 109, 109);
        public Font WaterMarkFont { get; set; } = MetroFonts.Default(12f);

        public bool ShowButton { get; set; }
        public bool ShowClearButton { get; set; }
        public bool DisplayIcon { get; set; }
        public Image Icon { get; set; }
        public bool IconRight { get; set; }
        public MetroTextButton CustomButton { get; }

        public event EventHandler ButtonClick;
        public event EventHandler ClearClicked;

        protected void OnButtonClick(EventArgs e) => ButtonClick?.Invoke(this, e);
        protected void OnClearClicked(EventArgs e) => ClearClicked?.Invoke(this, e);

        public MetroTextBoxSize FontSize
        {
            get => _size;
            set { _size = value; base.Font = MetroFonts.TextBox(_size, _weight); }
        }

        public MetroTextBoxWeight FontWeight
        {
            get => _weight;
            set { _weight = value; base.Font = MetroFonts.TextBox(_size, _weight); }
        }

        /// <summary>The button the kit's text box can show at its right edge.</summary>
        public class MetroTextButton : Button, IMetroControl
        {
            public MetroColorStyle Style { get; set; }
            public MetroThemeStyle Theme { get; set; }
            public MetroStyleManager StyleManager { get; set; }
            public bool UseCustomBackColor { get; set; }
            public bool UseCustomForeColor { get; set; }
            public bool UseStyleColors { get; set; }
            public bool UseSelectable { get; set; }
        }
    }

    /// <summary>A tab control with the kit's style properties.</summary>
    public class MetroTabControl : TabControl, IMetroControl
    {
        private MetroTabControlSize _size = MetroTabControlSize.Medium;
        private MetroTabControlWeight _weight = MetroTabControlWeight.Light;

        public MetroTabControl() { base.Font = MetroFonts.TabControl(_size, _weight); }

        public MetroColorStyle Style { get; set; } = MetroColorStyle.Default;
        public MetroThemeStyle Theme { get; set; } = MetroThemeStyle.Default;
        public MetroStyleManager StyleManager { get; set; }
        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
        public bool UseStyleColors { get; set; }
        public bool UseSelectable { get; set; }
        public ContentAlignment TextAlign { get; set; } = ContentAlignment.MiddleLeft;

        public MetroTabControlSize FontSize
        {
            get => _size;
            set { _size = value; base.Font = MetroFonts.TabControl(_size, _weight); }
        }

        public MetroTabControlWeight FontWeight
        {
            get => _weight;
            set { _weight = value; base.Font = MetroFonts.TabControl(_size, _weight); }
        }
    }

    /// <summary>A tab page with the kit's style and scroll bar properties (the scroll bar ones are kept only).</summary>
    public class MetroTabPage : TabPage, IMetroControl
    {
        public MetroTabPage() { }
        public MetroTabPage(string text) : base(text) { }

        public MetroColorStyle Style { get; set; } = MetroColorStyle.Default;
        public MetroThemeStyle Theme { get; set; } = MetroThemeStyle.Default;
        public MetroStyleManager StyleManager { get; set; }
        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
        public bool UseStyleColors { get; set; }
        public bool UseSelectable { get; set; }

        public bool HorizontalScrollbar { get; set; }
        public bool HorizontalScrollbarBarColor { get; set; } = true;
        public bool HorizontalScrollbarHighlightOnWheel { get; set; }
        public int HorizontalScrollbarSize { get; set; } = 10;
        public bool VerticalScrollbar { get; set; }
        public bool VerticalScrollbarBarColor { get; set; } = true;
        public bool VerticalScrollbarHighlightOnWheel { get; set; }
        public int VerticalScrollbarSize { get; set; } = 10;
    }

    /// <summary>A panel with the kit's style and scroll bar properties (the scroll bar ones are kept only).</summary>
    public class MetroPanel : Panel, IMetroControl
    {
        public MetroColorStyle Style { get; set; } = MetroColorStyle.Default;
        public MetroThemeStyle Theme { get; set; } = MetroThemeStyle.Default;
        public MetroStyleManager StyleManager { get; set; }
        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
        public bool UseStyleColors { get; set; }
        public bool UseSelectable { get; set; }

        public bool HorizontalScrollbar { get; set; }
        public bool HorizontalScrollbarBarColor { get; set; } = true;
        public bool HorizontalScrollbarHighlightOnWheel { get; set; }
        public int HorizontalScrollbarSize { get; set; } = 10;
        public bool VerticalScrollbar { get; set; }
        public bool VerticalScrollbarBarColor { get; set; } = true;
        public bool VerticalScrollbarHighlightOnWheel { get; set; }
        public int VerticalScrollbarSize { get; set; } = 10;
    }

    /// <summary>A check box whose font follows FontSize/FontWeight.</summary>
    public class MetroCheckBox : CheckBox, IMetroControl
    {
        private MetroCheckBoxSize _size = MetroCheckBoxSize.Small;
        private MetroCheckBoxWeight _weight = MetroCheckBoxWeight.Regular;

        public MetroCheckBox() { base.Font = MetroFonts.CheckBox(_size, _weight); }

        public MetroColorStyle Style { get; set; } = MetroColorStyle.Default;
        public MetroThemeStyle Theme { get; set; } = MetroThemeStyle.Default;
        public MetroStyleManager StyleManager { get; set; }
        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
        public bool UseStyleColors { get; set; }
        public bool UseSelectable { get; set; }
        public bool DisplayStatus { get; set; } = true;

        public MetroCheckBoxSize FontSize
        {
            get => _size;
            set { _size = value; base.Font = MetroFonts.CheckBox(_size, _weight); }
        }

        public MetroCheckBoxWeight FontWeight
        {
            get => _weight;
            set { _weight = value; base.Font = MetroFonts.CheckBox(_size, _weight); }
        }
    }

    /// <summary>A radio button whose font follows FontSize/FontWeight.</summary>
    public class MetroRadioButton : RadioButton, IMetroControl
    {
        private MetroCheckBoxSize _size = MetroCheckBoxSize.Small;
        private MetroCheckBoxWeight _weight = MetroCheckBoxWeight.Regular;

        public MetroRadioButton() { base.Font = MetroFonts.CheckBox(_size, _weight); }

        public MetroColorStyle Style { get; set; } = MetroColorStyle.Default;
        public MetroThemeStyle Theme { get; set; } = MetroThemeStyle.Default;
        public MetroStyleManager StyleManager { get; set; }
        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
        public bool UseStyleColors { get; set; }
        public bool UseSelectable { get; set; }

        public MetroCheckBoxSize FontSize
        {
            get => _size;
            set { _size = value; base.Font = MetroFonts.CheckBox(_size, _weight); }
        }

        public MetroCheckBoxWeight FontWeight
        {
            get => _weight;
            set { _weight = value; base.Font = MetroFonts.CheckBox(_size, _weight); }
        }
    }

    /// <summary>A progress bar. As in the kit, Style is the colour style and ProgressBarStyle the WinForms bar style.</summary>
    public class MetroProgressBar : ProgressBar, IMetroControl
    {
        /// <summary>The colour style (hides ProgressBar.Style, which is <see cref="ProgressBarStyle"/> here).</summary>
        public new MetroColorStyle Style { get; set; } = MetroColorStyle.Default;
        public MetroThemeStyle Theme { get; set; } = MetroThemeStyle.Default;
        public MetroStyleManager StyleManager { get; set; }
        public bool UseCustomBackColor { get; set; }
        public bool UseCustomForeColor { get; set; }
        public bool UseStyleColors { get; set; }
        public bool UseSelectable { get; set; }

        /// <summary>Blocks, Continuous or Marquee (the WinForms ProgressBar.Style).</summary>
        public ProgressBarStyle ProgressBarStyle
        {
            get => base.Style;
            set => base.Style = value;
        }

        public MetroProgressBarSize FontSize { get; set; } = MetroProgressBarSize.Medium;
        public MetroProgressBarWeight FontWeight { get; set; } = MetroProgressBarWeight.Light;
        public bool HideProgressText { get; set; } = true;
        public ContentAlignment TextAlign { get; set; } = ContentAlignment.MiddleRight;
    }
}
