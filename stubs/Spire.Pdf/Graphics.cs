// Stand-in for Spire.Pdf (not served by a package registry here), drawn and saved through
// PDFsharp 6.2.4: canvas, images, pens, brushes, colours, fonts and string formats.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using PdfSharp.Drawing;
using PS = PdfSharp.Pdf;

namespace Spire.Pdf.Graphics
{
    /// <summary>Draws on one page. Coordinates are points from the top-left corner inside the margins.</summary>
    public class PdfCanvas
    {
        private readonly PdfPageBase _page;
        private XGraphics _gfx;

        internal PdfCanvas(PdfPageBase page) { _page = page; }

        /// <summary>The page size less its margins.</summary>
        public SizeF ClientSize => new SizeF(
            _page.Size.Width - _page.Margins.Left - _page.Margins.Right,
            _page.Size.Height - _page.Margins.Top - _page.Margins.Bottom);

        internal XGraphics Gfx
        {
            get
            {
                if (_gfx == null)
                {
                    _gfx = XGraphics.FromPdfPage(_page.Inner, XGraphicsPdfPageOptions.Append);
                    _gfx.TranslateTransform(_page.Margins.Left, _page.Margins.Top);
                }
                return _gfx;
            }
        }

        internal void Finish()
        {
            if (_gfx != null)
            {
                _gfx.Dispose();
                _gfx = null;
            }
        }

        // ---- images ----
        public void DrawImage(PdfImage image, float x, float y, float width, float height)
        {
            if (image == null) throw new ArgumentNullException(nameof(image));
            Gfx.DrawImage(image.GetXImage(), x, y, width, height);
        }

        public void DrawImage(PdfImage image, RectangleF rectangle)
            => DrawImage(image, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);

        public void DrawImage(PdfImage image, PointF point, SizeF size)
            => DrawImage(image, point.X, point.Y, size.Width, size.Height);

        /// <summary>Draws the image at its physical size (pixels at its resolution, in points).</summary>
        public void DrawImage(PdfImage image, float x, float y)
            => DrawImage(image, x, y, image.PhysicalDimension.Width, image.PhysicalDimension.Height);

        public void DrawImage(PdfImage image, PointF point) => DrawImage(image, point.X, point.Y);

        // ---- lines and shapes ----
        public void DrawLine(PdfPen pen, PointF point1, PointF point2)
            => DrawLine(pen, point1.X, point1.Y, point2.X, point2.Y);

        public void DrawLine(PdfPen pen, float x1, float y1, float x2, float y2)
            => Gfx.DrawLine(pen.ToXPen(), x1, y1, x2, y2);

        public void DrawRectangle(PdfPen pen, RectangleF rectangle)
            => Gfx.DrawRectangle(pen.ToXPen(), rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);

        public void DrawRectangle(PdfBrush brush, RectangleF rectangle)
            => Gfx.DrawRectangle(brush.ToXBrush(), rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);

        // ---- text ----
        public void DrawString(string s, PdfFontBase font, PdfBrush brush, float x, float y)
            => DrawText(s, font, brush, x, y, null, null);

        public void DrawString(string s, PdfFontBase font, PdfBrush brush, float x, float y, PdfStringFormat format)
            => DrawText(s, font, brush, x, y, null, format);

        public void DrawString(string s, PdfFontBase font, PdfBrush brush, PointF point)
            => DrawText(s, font, brush, point.X, point.Y, null, null);

        public void DrawString(string s, PdfFontBase font, PdfBrush brush, PointF point, PdfStringFormat format)
            => DrawText(s, font, brush, point.X, point.Y, null, format);

        public void DrawString(string s, PdfFontBase font, PdfBrush brush, RectangleF layoutRectangle)
            => DrawText(s, font, brush, layoutRectangle.X, layoutRectangle.Y, layoutRectangle, null);

        public void DrawString(string s, PdfFontBase font, PdfBrush brush, RectangleF layoutRectangle, PdfStringFormat format)
            => DrawText(s, font, brush, layoutRectangle.X, layoutRectangle.Y, layoutRectangle, format);

        /// <summary>
        /// Draws the text line by line ("\r\n" and "\n" break lines). With a format whose WordWrap is not
        /// None, lines are wrapped at the layout rectangle's width, or else at the right edge of the
        /// client area; Character wraps anywhere, Word/WordOnly at spaces.
        /// </summary>
        private void DrawText(string s, PdfFontBase font, PdfBrush brush, float x, float y, RectangleF? rect, PdfStringFormat format)
        {
            if (string.IsNullOrEmpty(s)) return;
            if (font == null) throw new ArgumentNullException(nameof(font));
            if (brush == null) throw new ArgumentNullException(nameof(brush));
            XFont xfont = font.ToXFont();
            XBrush xbrush = brush.ToXBrush();
            var gfx = Gfx;

            double lineHeight = xfont.GetHeight() + (format?.LineSpacing ?? 0f);
            PdfWordWrapType wrap = format?.WordWrap ?? PdfWordWrapType.None;
            double maxWidth = rect.HasValue && rect.Value.Width > 0 ? rect.Value.Width : ClientSize.Width - x;

            var lines = new List<string>();
            foreach (string raw in s.Replace("\r\n", "\n").Replace('\r', '\n').Split('\n'))
            {
                if (wrap == PdfWordWrapType.None || maxWidth <= 0)
                    lines.Add(raw);
                else
                    lines.AddRange(Wrap(gfx, raw, xfont, maxWidth, wrap));
            }
            // Trailing empty lines only move the pen, they draw nothing.
            while (lines.Count > 0 && lines[lines.Count - 1].Length == 0) lines.RemoveAt(lines.Count - 1);

            PdfTextAlignment align = format?.Alignment ?? PdfTextAlignment.Left;
            double cy = y;
            if (rect.HasValue && rect.Value.Height > 0 && format != null)
            {
                double total = lines.Count * lineHeight;
                if (format.LineAlignment == PdfVerticalAlignment.Middle) cy = y + (rect.Value.Height - total) / 2;
                else if (format.LineAlignment == PdfVerticalAlignment.Bottom) cy = y + rect.Value.Height - total;
            }
            foreach (string line in lines)
            {
                if (rect.HasValue && rect.Value.Height > 0 && cy + lineHeight > y + rect.Value.Height + 0.01) break;
                if (line.Length > 0)
                {
                    double lx = x;
                    if (align != PdfTextAlignment.Left && align != PdfTextAlignment.Justify)
                    {
                        double box = rect.HasValue && rect.Value.Width > 0 ? rect.Value.Width : 0;
                        double w = gfx.MeasureString(line, xfont).Width;
                        if (align == PdfTextAlignment.Center) lx = box > 0 ? x + (box - w) / 2 : x - w / 2;
                        else if (align == PdfTextAlignment.Right) lx = box > 0 ? x + box - w : x - w;
                    }
                    gfx.DrawString(line, xfont, xbrush, lx, cy, XStringFormats.TopLeft);
                }
                cy += lineHeight;
            }
        }

        private static IEnumerable<string> Wrap(XGraphics gfx, string line, XFont font, double maxWidth, PdfWordWrapType wrap)
        {
            if (line.Length == 0 || gfx.MeasureString(line, font).Width <= maxWidth)
            {
                yield return line;
                yield break;
            }
            var current = new StringBuilder();
            if (wrap == PdfWordWrapType.Character)
            {
                foreach (char c in line)
                {
                    current.Append(c);
                    if (current.Length > 1 && gfx.MeasureString(current.ToString(), font).Width > maxWidth)
                    {
                        current.Length--;
                        yield return current.ToString();
                        current.Clear();
                        current.Append(c);
                    }
                }
                if (current.Length > 0) yield return current.ToString();
                yield break;
            }
            foreach (string word in line.Split(' '))
            {
                string candidate = current.Length == 0 ? word : current + " " + word;
                if (current.Length > 0 && gfx.MeasureString(candidate, font).Width > maxWidth)
                {
                    yield return current.ToString();
                    current.Clear();
                    current.Append(word);
                }
                else
                {
                    current.Clear();
                    current.Append(candidate);
                }
            }
            if (current.Length > 0) yield return current.ToString();
        }
    }

    /// <summary>An image to draw; its pixels are kept as PNG and handed to PDFsharp.</summary>
    public class PdfImage
    {
        private readonly byte[] _png;
        private XImage _ximage;

        private PdfImage(Image image)
        {
            Width = image.Width;
            Height = image.Height;
            float dpiX = image.HorizontalResolution > 0 ? image.HorizontalResolution : 96f;
            float dpiY = image.VerticalResolution > 0 ? image.VerticalResolution : 96f;
            PhysicalDimension = new SizeF(Width * 72f / dpiX, Height * 72f / dpiY);
            using (var bmp = new Bitmap(image))
            using (var ms = new MemoryStream())
            {
                bmp.Save(ms, ImageFormat.Png);
                _png = ms.ToArray();
            }
        }

        /// <summary>Width in pixels.</summary>
        public int Width { get; }
        /// <summary>Height in pixels.</summary>
        public int Height { get; }
        /// <summary>Size in points at the image's resolution.</summary>
        public SizeF PhysicalDimension { get; }

        public static PdfImage FromImage(Image image)
        {
            if (image == null) throw new ArgumentNullException(nameof(image));
            return new PdfImage(image);
        }

        /// <summary>Loads any image file System.Drawing can read, whatever its extension.</summary>
        public static PdfImage FromFile(string path)
        {
            byte[] bytes = File.ReadAllBytes(path);
            return FromStream(new MemoryStream(bytes));
        }

        public static PdfImage FromStream(Stream stream)
        {
            using (var img = Image.FromStream(stream))
                return new PdfImage(img);
        }

        internal XImage GetXImage()
        {
            // The stream stays open: PDFsharp may read it when the page is written.
            return _ximage ?? (_ximage = XImage.FromStream(new MemoryStream(_png, false)));
        }
    }

    /// <summary>Page margins in points.</summary>
    public class PdfMargins
    {
        public PdfMargins() { }
        public PdfMargins(float margin) { Left = Top = Right = Bottom = margin; }
        public PdfMargins(float leftRight, float topBottom) { Left = Right = leftRight; Top = Bottom = topBottom; }
        public PdfMargins(float left, float top, float right, float bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public float Left { get; set; }
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
        public float All { set { Left = Top = Right = Bottom = value; } }
    }

    /// <summary>An RGB colour (0-255 a channel).</summary>
    public struct PdfRGBColor
    {
        public PdfRGBColor(byte red, byte green, byte blue) { R = red; G = green; B = blue; }
        public PdfRGBColor(Color color) { R = color.R; G = color.G; B = color.B; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public static PdfRGBColor Empty => default(PdfRGBColor);
        public static implicit operator PdfRGBColor(Color color) => new PdfRGBColor(color);
        public static implicit operator Color(PdfRGBColor color) => Color.FromArgb(color.R, color.G, color.B);
        internal XColor ToXColor() => XColor.FromArgb(R, G, B);
    }

    public abstract class PdfBrush
    {
        internal abstract XBrush ToXBrush();
    }

    public class PdfSolidBrush : PdfBrush
    {
        public PdfSolidBrush(PdfRGBColor color) { Color = color; }
        public PdfSolidBrush(Color color) { Color = color; }
        public PdfRGBColor Color { get; set; }
        internal override XBrush ToXBrush() => new XSolidBrush(Color.ToXColor());
    }

    /// <summary>Ready-made solid brushes.</summary>
    public sealed class PdfBrushes
    {
        private PdfBrushes() { }
        public static PdfBrush Black => new PdfSolidBrush(System.Drawing.Color.Black);
        public static PdfBrush White => new PdfSolidBrush(System.Drawing.Color.White);
        public static PdfBrush Red => new PdfSolidBrush(System.Drawing.Color.Red);
        public static PdfBrush Green => new PdfSolidBrush(System.Drawing.Color.Green);
        public static PdfBrush Blue => new PdfSolidBrush(System.Drawing.Color.Blue);
        public static PdfBrush Gray => new PdfSolidBrush(System.Drawing.Color.Gray);
        public static PdfBrush LightGray => new PdfSolidBrush(System.Drawing.Color.LightGray);
        public static PdfBrush DarkGray => new PdfSolidBrush(System.Drawing.Color.DarkGray);
    }

    public enum PdfDashStyle { Solid = 0, Dash = 1, Dot = 2, DashDot = 3, DashDotDot = 4, Custom = 5, None = 6 }

    /// <summary>A pen; a dash pattern is in units of the pen width, as in Spire and GDI+.</summary>
    public class PdfPen
    {
        public PdfPen(PdfBrush brush) : this(brush, 1f) { }
        public PdfPen(PdfBrush brush, float width)
        {
            Brush = brush ?? throw new ArgumentNullException(nameof(brush));
            Width = width;
        }
        public PdfPen(PdfRGBColor color) : this(new PdfSolidBrush(color), 1f) { }
        public PdfPen(PdfRGBColor color, float width) : this(new PdfSolidBrush(color), width) { }
        public PdfPen(Color color) : this(new PdfSolidBrush(color), 1f) { }
        public PdfPen(Color color, float width) : this(new PdfSolidBrush(color), width) { }

        public PdfBrush Brush { get; set; }
        public float Width { get; set; }
        public PdfDashStyle DashStyle { get; set; } = PdfDashStyle.Solid;
        public float[] DashPattern { get; set; }
        public float DashOffset { get; set; }

        public PdfRGBColor Color
        {
            get => (Brush as PdfSolidBrush)?.Color ?? new PdfRGBColor(0, 0, 0);
            set => Brush = new PdfSolidBrush(value);
        }

        internal XPen ToXPen()
        {
            var pen = new XPen(Color.ToXColor(), Width);
            if (DashStyle != PdfDashStyle.Solid && DashStyle != PdfDashStyle.None && DashPattern != null && DashPattern.Length > 0)
            {
                var pattern = new double[DashPattern.Length];
                for (int i = 0; i < pattern.Length; i++) pattern[i] = DashPattern[i];
                pen.DashStyle = XDashStyle.Custom;
                pen.DashPattern = pattern;
                pen.DashOffset = DashOffset;
            }
            else
            {
                switch (DashStyle)
                {
                    case PdfDashStyle.Dash: pen.DashStyle = XDashStyle.Dash; break;
                    case PdfDashStyle.Dot: pen.DashStyle = XDashStyle.Dot; break;
                    case PdfDashStyle.DashDot: pen.DashStyle = XDashStyle.DashDot; break;
                    case PdfDashStyle.DashDotDot: pen.DashStyle = XDashStyle.DashDotDot; break;
                    default: pen.DashStyle = XDashStyle.Solid; break;
                }
            }
            return pen;
        }
    }

    public enum PdfFontFamily { Courier = 0, Helvetica = 1, TimesRoman = 2, Symbol = 3, ZapfDingbats = 4 }

    [Flags]
    public enum PdfFontStyle { Regular = 0, Bold = 1, Italic = 2, Underline = 4, Strikeout = 8 }

    public abstract class PdfFontBase
    {
        protected PdfFontBase(float size, PdfFontStyle style) { Size = size; Style = style; }
        public float Size { get; }
        public PdfFontStyle Style { get; }
        public bool Bold => (Style & PdfFontStyle.Bold) != 0;
        public bool Italic => (Style & PdfFontStyle.Italic) != 0;
        /// <summary>The line height in points.</summary>
        public float Height => (float)ToXFont().GetHeight();
        internal abstract string FamilyName { get; }

        internal XFont ToXFont()
        {
            var style = XFontStyleEx.Regular;
            if ((Style & PdfFontStyle.Bold) != 0) style |= XFontStyleEx.Bold;
            if ((Style & PdfFontStyle.Italic) != 0) style |= XFontStyleEx.Italic;
            if ((Style & PdfFontStyle.Underline) != 0) style |= XFontStyleEx.Underline;
            if ((Style & PdfFontStyle.Strikeout) != 0) style |= XFontStyleEx.Strikeout;
            return new XFont(FamilyName, Size, style, new XPdfFontOptions(PS.PdfFontEncoding.Unicode));
        }

        public SizeF MeasureString(string text)
        {
            var xfont = ToXFont();
            double width = 0;
            var lines = (text ?? "").Replace("\r\n", "\n").Split('\n');
            using (var probe = XGraphics.CreateMeasureContext(new XSize(10000, 10000), XGraphicsUnit.Point, XPageDirection.Downwards))
                foreach (var l in lines) width = Math.Max(width, probe.MeasureString(l, xfont).Width);
            return new SizeF((float)width, (float)(xfont.GetHeight() * lines.Length));
        }
    }

    /// <summary>One of the 14 standard PDF fonts; drawn with a matching TrueType face (see the font setup).</summary>
    public class PdfFont : PdfFontBase
    {
        public PdfFont(PdfFontFamily fontFamily, float size) : this(fontFamily, size, PdfFontStyle.Regular) { }
        public PdfFont(PdfFontFamily fontFamily, float size, PdfFontStyle style) : base(size, style) { FontFamily = fontFamily; }
        public PdfFontFamily FontFamily { get; }
        internal override string FamilyName
        {
            get
            {
                switch (FontFamily)
                {
                    case PdfFontFamily.Courier: return "Courier";
                    case PdfFontFamily.TimesRoman: return "Times";
                    default: return "Helvetica";
                }
            }
        }
    }

    /// <summary>A font given by a System.Drawing font's family, size and style.</summary>
    public class PdfTrueTypeFont : PdfFontBase
    {
        private readonly string _family;
        public PdfTrueTypeFont(Font font) : this(font, true) { }
        public PdfTrueTypeFont(Font font, bool unicode)
            : base(font.SizeInPoints, (font.Bold ? PdfFontStyle.Bold : 0) | (font.Italic ? PdfFontStyle.Italic : 0))
        {
            _family = font.FontFamily.Name;
        }
        internal override string FamilyName => _family;
    }

    public enum PdfTextAlignment { Left = 0, Center = 1, Right = 2, Justify = 3 }
    public enum PdfVerticalAlignment { Top = 0, Middle = 1, Bottom = 2 }
    public enum PdfWordWrapType { None = 0, Word = 1, WordOnly = 2, Character = 3 }

    public class PdfStringFormat
    {
        public PdfStringFormat() { }
        public PdfStringFormat(PdfTextAlignment alignment) { Alignment = alignment; }
        public PdfStringFormat(PdfTextAlignment alignment, PdfVerticalAlignment lineAlignment) { Alignment = alignment; LineAlignment = lineAlignment; }
        public PdfTextAlignment Alignment { get; set; } = PdfTextAlignment.Left;
        public PdfVerticalAlignment LineAlignment { get; set; } = PdfVerticalAlignment.Top;
        public PdfWordWrapType WordWrap { get; set; } = PdfWordWrapType.Word;
        /// <summary>Extra space between lines, in points.</summary>
        public float LineSpacing { get; set; }
    }

    public enum PdfLayoutType { Paginate = 0, OnePage = 1 }
    public enum PdfLayoutBreakType { FitPage = 0, FitElement = 1, FitColumnsToPage = 2 }

    /// <summary>Layout settings; this stand-in draws every element on one page, so they are kept only.</summary>
    public class PdfTextLayout
    {
        public PdfTextLayout() { }
        public PdfLayoutType Layout { get; set; } = PdfLayoutType.Paginate;
        public PdfLayoutBreakType Break { get; set; } = PdfLayoutBreakType.FitPage;
    }
}
