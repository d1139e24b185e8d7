// Stand-in for Spire.Pdf (not served by a package registry here), drawn and saved through
// PDFsharp 6.2.4: the document, its pages and the page sizes the main program calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Spire.Pdf.Annotations;
using Spire.Pdf.Attachments;
using Spire.Pdf.Graphics;
using Spire.Pdf.Security;
using PS = PdfSharp.Pdf;

namespace Spire.Pdf
{
    /// <summary>A PDF document built in memory and written by <see cref="SaveToFile"/>.</summary>
    public class PdfDocument : IDisposable
    {
        internal readonly PS.PdfDocument Inner;
        private readonly List<PdfPageBase> _pages = new List<PdfPageBase>();
        private bool _saved;

        public PdfDocument()
        {
            Internal.FontSetup.Ensure();
            Inner = new PS.PdfDocument();
            Pages = new PdfPageCollection(this);
            DocumentInformation = new PdfDocumentInformation(this);
            Security = new PdfSecurity(this);
            Attachments = new PdfAttachmentCollection(this);
            PageSettings = new PdfPageSettings();
        }

        public PdfPageCollection Pages { get; }
        public PdfDocumentInformation DocumentInformation { get; }
        public PdfSecurity Security { get; }
        /// <summary>Files embedded in the document itself (the catalog's EmbeddedFiles name tree).</summary>
        public PdfAttachmentCollection Attachments { get; }
        /// <summary>Size and margins of the pages added after a change.</summary>
        public PdfPageSettings PageSettings { get; set; }

        internal List<PdfPageBase> PageList => _pages;

        public void SaveToFile(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                SaveToStream(stream);
        }

        public void SaveToStream(Stream stream)
        {
            if (_saved)
                throw new InvalidOperationException("The document was saved already.");
            foreach (var page in _pages)
            {
                page.FinishDrawing();
                (page as PdfNewPage)?.Annotations.WriteToPage();
            }
            Attachments.WriteToDocument();
            Security.ApplyTo(Inner);
            Inner.Save(stream, false);
            _saved = true;
        }

        public void Close()
        {
            foreach (var page in _pages)
                page.FinishDrawing();
            Inner.Dispose();
        }

        public void Dispose() => Close();
    }

    /// <summary>The document's Info dictionary.</summary>
    public class PdfDocumentInformation
    {
        private readonly PdfDocument _doc;
        internal PdfDocumentInformation(PdfDocument doc) { _doc = doc; }

        public string Author { get => _doc.Inner.Info.Author; set => _doc.Inner.Info.Author = value ?? ""; }
        public string Creator { get => _doc.Inner.Info.Creator; set => _doc.Inner.Info.Creator = value ?? ""; }
        public string Title { get => _doc.Inner.Info.Title; set => _doc.Inner.Info.Title = value ?? ""; }
        public string Subject { get => _doc.Inner.Info.Subject; set => _doc.Inner.Info.Subject = value ?? ""; }
        public string Keywords { get => _doc.Inner.Info.Keywords; set => _doc.Inner.Info.Keywords = value ?? ""; }
        /// <summary>Written into the Info dictionary; PDFsharp may add its own name to it.</summary>
        public string Producer { get => _doc.Inner.Info.Elements.GetString("/Producer"); set => _doc.Inner.Info.Elements.SetString("/Producer", value ?? ""); }
        public DateTime CreationDate { get => _doc.Inner.Info.CreationDate; set => _doc.Inner.Info.CreationDate = value; }
    }

    /// <summary>Default size and margins for new pages (points).</summary>
    public class PdfPageSettings
    {
        public SizeF Size { get; set; } = PdfPageSize.A4;
        public PdfMargins Margins { get; set; } = new PdfMargins(40);
    }

    public class PdfPageCollection
    {
        private readonly PdfDocument _doc;
        internal PdfPageCollection(PdfDocument doc) { _doc = doc; }

        public int Count => _doc.PageList.Count;
        public PdfPageBase this[int index] => _doc.PageList[index];

        /// <summary>Adds a page of the document's default size.</summary>
        public PdfPageBase Add() => Add(_doc.PageSettings.Size, _doc.PageSettings.Margins);

        /// <summary>Adds a page of the given size (points) with the document's default margins.</summary>
        public PdfPageBase Add(SizeF size) => Add(size, _doc.PageSettings.Margins);

        public PdfPageBase Add(SizeF size, PdfMargins margins)
        {
            var page = new PdfNewPage(_doc, size, margins ?? new PdfMargins(0));
            _doc.PageList.Add(page);
            return page;
        }
    }

    /// <summary>A page: its canvas draws in points from the top-left corner of the area inside the margins.</summary>
    public abstract class PdfPageBase
    {
        internal readonly PdfDocument Document;
        internal readonly PS.PdfPage Inner;
        internal readonly PdfMargins Margins;
        private PdfCanvas _canvas;

        internal PdfPageBase(PdfDocument doc, SizeF size, PdfMargins margins)
        {
            Document = doc;
            Margins = margins;
            Inner = doc.Inner.AddPage();
            Inner.Width = PdfSharp.Drawing.XUnit.FromPoint(size.Width);
            Inner.Height = PdfSharp.Drawing.XUnit.FromPoint(size.Height);
            Size = size;
        }

        /// <summary>The full page size in points.</summary>
        public SizeF Size { get; }
        public SizeF ActualSize => Size;

        public PdfCanvas Canvas => _canvas ?? (_canvas = new PdfCanvas(this));

        /// <summary>Converts a rectangle in canvas coordinates to PDF user space (origin bottom-left).</summary>
        internal PS.PdfRectangle ToPdfRectangle(RectangleF r)
        {
            double left = Margins.Left + r.X;
            double top = Margins.Top + r.Y;
            double h = Size.Height;
            return new PS.PdfRectangle(new PdfSharp.Drawing.XPoint(left, h - top - r.Height),
                                       new PdfSharp.Drawing.XPoint(left + r.Width, h - top));
        }

        internal void FinishDrawing() => _canvas?.Finish();
    }

    /// <summary>A page made by this document (the type Spire returns from Pages.Add).</summary>
    public class PdfNewPage : PdfPageBase
    {
        internal PdfNewPage(PdfDocument doc, SizeF size, PdfMargins margins) : base(doc, size, margins)
        {
            Annotations = new PdfAnnotationCollection(this);
        }

        public PdfAnnotationCollection Annotations { get; }
    }

    /// <summary>Standard page sizes in points.</summary>
    public sealed class PdfPageSize
    {
        private PdfPageSize() { }
        public static readonly SizeF A3 = new SizeF(842f, 1190f);
        public static readonly SizeF A4 = new SizeF(595f, 842f);
        public static readonly SizeF A5 = new SizeF(420f, 595f);
        public static readonly SizeF A6 = new SizeF(297f, 420f);
        public static readonly SizeF Letter = new SizeF(612f, 792f);
        public static readonly SizeF Legal = new SizeF(612f, 1008f);
    }
}
