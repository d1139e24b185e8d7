// Stand-in for the MetroFramework UI kit (not served by a package registry here):
// the kit's style enums and the colours and fonts they stand for.
using System.Drawing;

namespace MetroFramework
{
    public enum MetroColorStyle { Default, Black, White, Silver, Blue, Green, Lime, Teal, Orange, Brown, Pink, Magenta, Purple, Red, Yellow }
    public enum MetroThemeStyle { Default, Light, Dark }

    public enum MetroLabelSize { Small, Medium, Tall }
    public enum MetroLabelWeight { Light, Regular, Bold }
    public enum MetroLabelMode { Default, Selectable }
    public enum MetroTileTextSize { Small, Medium, Tall }
    public enum MetroTileTextWeight { Light, Regular, Bold }
    public enum MetroCheckBoxSize { Small, Medium, Tall }
    public enum MetroCheckBoxWeight { Light, Regular, Bold }
    public enum MetroTextBoxSize { Small, Medium, Tall }
    public enum MetroTextBoxWeight { Light, Regular, Bold }
    public enum MetroProgressBarSize { Small, Medium, Tall }
    public enum MetroProgressBarWeight { Light, Regular, Bold }
    public enum MetroTabControlSize { Small, Medium, Tall }
    public enum MetroTabControlWeight { Light, Regular, Bold }

    /// <summary>The colours of the kit's styles and themes.</summary>
    public static class MetroColors
    {
        public static Color Black => Color.FromArgb(0, 0, 0);
        public static Color White => Color.FromArgb(255, 255, 255);
        public static Color Silver => Color.FromArgb(85, 85, 85);
        public static Color Blue => Color.FromArgb(0, 174, 219);
        public static Color Green => Color.FromArgb(0, 177, 89);
        public static Color Lime => Color.FromArgb(142, 188, 0);
        public static Color Teal => Color.FromArgb(0, 170, 173);
        public static Color Orange => Color.FromArgb(243, 119, 53);
        public static Color Brown => Color.FromArgb(165, 81, 0);
        public static Color Pink => Color.FromArgb(231, 113, 189);
        public static Color Magenta => Color.FromArgb(255, 0, 148);
        public static Color Purple => Color.FromArgb(124, 65, 153);
        public static Color Red => Color.FromArgb(209, 17, 65);
        public static Color Yellow => Color.FromArgb(255, 196, 37);

        /// <summary>The colour of a style; Default is Blue.</summary>
        public static Color Of(MetroColorStyle style)
        {
            switch (style)
            {
                case MetroColorStyle.Black: return Black;
                case MetroColorStyle.White: return White;
                case MetroColorStyle.Silver: return Silver;
                case MetroColorStyle.Green: return Green;
                case MetroColorStyle.Lime: return Lime;
                case MetroColorStyle.Teal: return Teal;
                case MetroColorStyle.Orange: return Orange;
                case MetroColorStyle.Brown: return Brown;
                case MetroColorStyle.Pink: return Pink;
                case MetroColorStyle.Magenta: return Magenta;
                case MetroColorStyle.Purple: return Purple;
                case MetroColorStyle.Red: return Red;
                case MetroColorStyle.Yellow: return Yellow;
                default: return Blue;
            }
        }

        internal static Color ThemeBack(MetroThemeStyle theme) => theme == MetroThemeStyle.Dark ? Color.FromArgb(17, 17, 17) : White;
        internal static Color ThemeFore(MetroThemeStyle theme) => theme == MetroThemeStyle.Dark ? Color.FromArgb(170, 170, 170) : Black;
    }

    /// <summary>The kit's fonts: Segoe UI in pixel sizes (12/14/18 for small/medium/tall).</summary>
    public static class MetroFonts
    {
        public static Font Default(float size) => new Font("Segoe UI", size, FontStyle.Regular, GraphicsUnit.Pixel);
        public static Font DefaultLight(float size) => new Font("Segoe UI Light", size, FontStyle.Regular, GraphicsUnit.Pixel);
        public static Font DefaultBold(float size) => new Font("Segoe UI", size, FontStyle.Bold, GraphicsUnit.Pixel);

        internal static Font Get(int size, int weight, float small = 12f, float medium = 14f, float tall = 18f)
        {
            float px = size == 0 ? small : size == 2 ? tall : medium;
            return weight == 0 ? DefaultLight(px) : weight == 2 ? DefaultBold(px) : Default(px);
        }

        public static Font Label(MetroLabelSize size, MetroLabelWeight weight) => Get((int)size, (int)weight);
        public static Font TileText(MetroTileTextSize size, MetroTileTextWeight weight) => Get((int)size, (int)weight, 10f, 12f, 16f);
        public static Font CheckBox(MetroCheckBoxSize size, MetroCheckBoxWeight weight) => Get((int)size, (int)weight);
        public static Font TextBox(MetroTextBoxSize size, MetroTextBoxWeight weight) => Get((int)size, (int)weight);
        public static Font ProgressBar(MetroProgressBarSize size, MetroProgressBarWeight weight) => Get((int)size, (int)weight);
        public static Font TabControl(MetroTabControlSize size, MetroTabControlWeight weight) => Get((int)size, (int)weight);
    }
}
