// Stand-in for Spire.Pdf (not served by a package registry here), drawn and saved through
// PDFsharp 6.2.4: files embedded in the document (the catalog's EmbeddedFiles name tree).
using System;
using System.Collections.Generic;
using System.IO;
using PS = PdfSharp.Pdf;
using PSAdv = PdfSharp.Pdf.Advanced;

namespace Spire.Pdf.Attachments
{
    /// <summary>A file embedded in the document.</summary>
    public class PdfAttachment
    {
        /// <summary>Embeds the file at <paramref name="fileName"/> under its file name.</summary>
        public PdfAttachment(string fileName)
        {
            FileName = Path.GetFileName(fileName);
            Data = File.ReadAllBytes(fileName);
        }

        public PdfAttachment(string fileName, byte[] data)
        {
            FileName = fileName;
            Data = data;
        }

        public PdfAttachment(string fileName, Stream stream)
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
        public string Description { get; set; }
        public string MimeType { get; set; }
    }

    /// <summary>The document's embedded files; written into the document when it is saved.</summary>
    public class PdfAttachmentCollection
    {
        private readonly PdfDocument _doc;
        private readonly List<PdfAttachment> _items = new List<PdfAttachment>();
        private int _written;

        internal PdfAttachmentCollection(PdfDocument doc) { _doc = doc; }

        public int Count => _items.Count;
        public PdfAttachment this[int index] => _items[index];

        public int Add(PdfAttachment attachment)
        {
            if (attachment == null) throw new ArgumentNullException(nameof(attachment));
            _items.Add(attachment);
            return _items.Count - 1;
        }

        internal void WriteToDocument()
        {
            for (; _written < _items.Count; _written++)
            {
                var a = _items[_written];
                // PDFsharp reads the stream when the document is written, so it stays open.
                _doc.Inner.AddEmbeddedFile(a.FileName ?? "attachment", new MemoryStream(a.Data ?? new byte[0], false));
            }
        }
    }

    /// <summary>Builds an embedded file stream and the file specification that refers to it.</summary>
    internal static class EmbeddedFiles
    {
        internal static PSAdv.PdfFileSpecification CreateFileSpecification(PS.PdfDocument doc, string name, byte[] data, string description)
        {
            // The file specification puts the stream into the document's object table itself.
            var fileStream = new PSAdv.PdfEmbeddedFileStream(doc, new MemoryStream(data, false));
            var spec = new PSAdv.PdfFileSpecification(doc, fileStream, name);
            if (!string.IsNullOrEmpty(description)) spec.Elements.SetString("/Desc", description);
            if (spec.Reference == null) doc.Internals.AddObject(spec);
            return spec;
        }
    }
}
