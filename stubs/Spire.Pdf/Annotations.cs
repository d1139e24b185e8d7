// Stand-in for Spire.Pdf (not served by a package registry here), drawn and saved through
// PDFsharp 6.2.4: page annotations - file attachments (the file really embedded) and web links.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Spire.Pdf.Graphics;
using PS = PdfSharp.Pdf;
using PSA = PdfSharp.Pdf.Annotations;

namespace Spire.Pdf.Annotations
{
    [Flags]
    public enum PdfAnnotationFlags
    {
        Default = 0,
        Invisible = 1,
        Hidden = 2,
        Print = 4,
        NoZoom = 8,
        NoRotate = 16,
        NoView = 32,
        ReadOnly = 64,
        Locked = 128,
        ToggleNoView = 256
    }

    public enum PdfAttachmentIcon { PushPin = 0, Graph = 1, Paperclip = 2, Tag = 3 }

    /// <summary>The annotation's border: [horizontal radius, vertical radius, width].</summary>
    public class PdfAnnotationBorder
    {
        public PdfAnnotationBorder() : this(1f) { }
        public PdfAnnotationBorder(float borderWidth) : this(borderWidth, 0f, 0f) { }
        public PdfAnnotationBorder(float borderWidth, float horizontalRadius, float verticalRadius)
        {
            Width = borderWidth;
            HorizontalRadius = horizontalRadius;
            VerticalRadius = verticalRadius;
        }
        public float Width { get; set; }
        public float HorizontalRadius { get; set; }
        public float VerticalRadius { get; set; }
    }

    /// <summary>Base of the annotations; Bounds are canvas coordinates (points, top-left, inside the margins).</summary>
    public abstract class PdfAnnotation
    {
        protected PdfAnnotation(RectangleF bounds) { Bounds = bounds; }

        public RectangleF Bounds { get; set; }
        public PdfRGBColor Color { get; set; } = new PdfRGBColor(0, 0, 0);
        /// <summary>The annotation's Contents text.</summary>
        public string Text { get; set; }
        public string Author { get; set; }
        public string Subject { get; set; }
        public PdfAnnotationFlags Flags { get; set; } = PdfAnnotationFlags.Default;
        public PdfAnnotationBorder Border { get; set; }

        internal abstract PSA.PdfAnnotation Build(PdfNewPage page);

        /// <summary>Copies the common entries onto the PDFsharp annotation.</summary>
        internal void ApplyCommon(PdfNewPage page, PSA.PdfAnnotation target)
        {
            target.Rectangle = page.ToPdfRectangle(Bounds);
            target.Color = Color.ToXColor();
            if (!string.IsNullOrEmpty(Text)) target.Contents = Text;
            if (!string.IsNullOrEmpty(Author)) target.Title = Author;
            if (!string.IsNullOrEmpty(Subject)) target.Subject = Subject;
            if (Flags != PdfAnnotationFlags.Default) target.Flags = (PSA.PdfAnnotationFlags)(int)Flags;
            if (Border != null)
            {
                target.Elements["/Border"] = new PS.PdfArray(page.Document.Inner,
                    new PS.PdfReal(Border.HorizontalRadius), new PS.PdfReal(Border.VerticalRadius), new PS.PdfReal(Border.Width));
            }
        }
    }

    /// <summary>A paperclip-style icon on the page that carries an embedded file.</summary>
    public class PdfAttachmentAnnotation : PdfAnnotation
    {
        public PdfAttachmentAnnotation(RectangleF rectangle) : base(rectangle) { }

        public PdfAttachmentAnnotation(RectangleF rectangle, string fileName) : base(rectangle)
        {
            FileName = Path.GetFileName(fileName);
            Data = File.ReadAllBytes(fileName);
        }

        public PdfAttachmentAnnotation(RectangleF rectangle, string fileName, byte[] data) : base(rectangle)
        {
            FileName = fileName;
            Data = data;
        }

        public PdfAttachmentAnnotation(RectangleF rectangle, string fileName, Stream stream) : base(rectangle)
        {
            FileName = fileName;
            using (var ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                Data = ms.ToArray();
            }
        }

        public string FileName { get; set; }
        public byte[] Data { get; set; }
        public PdfAttachmentIcon Icon { get; set; } = PdfAttachmentIcon.PushPin;

        internal override PSA.PdfAnnotation Build(PdfNewPage page)
        {
            var doc = page.Document.Inner;
            var annot = new FileAttachmentAnnotation(doc);
            ApplyCommon(page, annot);
            annot.Elements.SetName("/Subtype", "/FileAttachment");
            annot.Elements.SetName("/Name", "/" + Icon);
            var fileSpec = Attachments.EmbeddedFiles.CreateFileSpecification(doc, FileName ?? "attachment", Data ?? new byte[0], Text);
            annot.Elements["/FS"] = fileSpec.Reference;
            return annot;
        }

        /// <summary>PDFsharp has no file attachment annotation class: this is a plain annotation dictionary.</summary>
        private sealed class FileAttachmentAnnotation : PSA.PdfAnnotation
        {
            public FileAttachmentAnnotation(PS.PdfDocument document) : base(document) { }
        }
    }

    /// <summary>A rectangle on the page that opens a web address.</summary>
    public class PdfUriAnnotation : PdfAnnotation
    {
        public PdfUriAnnotation(RectangleF rectangle) : base(rectangle) { }
        public PdfUriAnnotation(RectangleF rectangle, string uri) : base(rectangle) { Uri = uri; }

        public string Uri { get; set; }

        internal override PSA.PdfAnnotation Build(PdfNewPage page)
        {
            var link = PSA.PdfLinkAnnotation.CreateWebLink(page.ToPdfRectangle(Bounds), Uri ?? "");
            ApplyCommon(page, link);
            return link;
        }
    }

    /// <summary>The annotations of one page; they are written into the page when the document is saved.</summary>
    public class PdfAnnotationCollection
    {
        private readonly PdfNewPage _page;
        private readonly List<PdfAnnotation> _items = new List<PdfAnnotation>();
        private int _written;

        internal PdfAnnotationCollection(PdfNewPage page) { _page = page; }

        public int Count => _items.Count;
        public PdfAnnotation this[int index] => _items[index];

        public int Add(PdfAnnotation annotation)
        {
            if (annotation == null) throw new ArgumentNullException(nameof(annotation));
            _items.Add(annotation);
            return _items.Count - 1;
        }

        public void Remove(PdfAnnotation annotation)
        {
            int i = _items.IndexOf(annotation);
            if (i >= _written) _items.RemoveAt(i);
        }

        internal void WriteToPage()
        {
            for (; _written < _items.Count; _written++)
                _page.Inner.Annotations.Add(_items[_written].Build(_page));
        }
    }
}
