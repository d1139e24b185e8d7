using System.Drawing;
using System.Windows.Forms;

namespace App.Helpers
{
    /// <summary>Sets a control's text and shrinks its font until the text fits the control.</summary>
    public class LabelFitter
    {
        public void setFontSizeForControl(string text, Control control)
        {
            control.Text = text;
            Font font = control.Font;
            using (Graphics graphics = control.CreateGraphics())
            {
                while (font.Size > 6)
                {
                    SizeF needed = graphics.MeasureString(text, font, control.Width);
                    if (needed.Height <= control.Height) break;
                    font = new Font(font.FontFamily, font.Size - 0.5f, font.Style);
                }
            }
            control.Font = font;
        }
    }
}
