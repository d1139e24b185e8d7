// Stand-in for Spire.Pdf (not served by a package registry here), drawn and saved through
// PDFsharp 6.2.4: password protection (AES-256 for Key256Bit) and permissions.
using System;
using PS = PdfSharp.Pdf;

namespace Spire.Pdf.Security
{
    /// <summary>What a reader may do when the document is opened with the user (open) password.</summary>
    [Flags]
    public enum PdfPermissionsFlags
    {
        None = 0,
        Default = 0,
        Print = 4,
        EditContent = 8,
        CopyContent = 16,
        EditAnnotations = 32,
        FillFields = 256,
        AccessibilityCopyContent = 512,
        AssembleDocument = 1024,
        FullQualityPrint = 2048
    }

    public enum PdfEncryptionKeySize
    {
        /// <summary>RC4, 40 bits.</summary>
        Key40Bit = 1,
        /// <summary>RC4, 128 bits.</summary>
        Key128Bit = 2,
        /// <summary>AES, 256 bits (PDF 2.0 security handler, revision 6).</summary>
        Key256Bit = 3
    }

    /// <summary>The document's security settings, applied when the document is saved.</summary>
    public class PdfSecurity
    {
        private readonly PdfDocument _doc;
        internal PdfSecurity(PdfDocument doc) { _doc = doc; }

        public string UserPassword { get; set; }
        public string OwnerPassword { get; set; }
        public PdfPermissionsFlags Permissions { get; set; } = PdfPermissionsFlags.Print | PdfPermissionsFlags.EditContent
            | PdfPermissionsFlags.CopyContent | PdfPermissionsFlags.EditAnnotations | PdfPermissionsFlags.FillFields
            | PdfPermissionsFlags.AccessibilityCopyContent | PdfPermissionsFlags.AssembleDocument | PdfPermissionsFlags.FullQualityPrint;
        public PdfEncryptionKeySize KeySize { get; set; } = PdfEncryptionKeySize.Key128Bit;

        /// <summary>Protects the document with an open password; every permission stays granted.</summary>
        public void Encrypt(string openPassword)
        {
            UserPassword = openPassword;
        }

        /// <summary>
        /// Protects the document: <paramref name="openPassword"/> opens it with <paramref name="permissions"/>,
        /// <paramref name="permissionPassword"/> opens it with every right.
        /// </summary>
        public void Encrypt(string openPassword, string permissionPassword, PdfPermissionsFlags permissions, PdfEncryptionKeySize keySize)
        {
            UserPassword = openPassword;
            OwnerPassword = permissionPassword;
            Permissions = permissions;
            KeySize = keySize;
        }

        internal bool IsSet => !string.IsNullOrEmpty(UserPassword) || !string.IsNullOrEmpty(OwnerPassword);

        internal void ApplyTo(PS.PdfDocument doc)
        {
            if (!IsSet) return;
            var s = doc.SecuritySettings;
            s.UserPassword = UserPassword ?? "";
            // PDFsharp uses the user password as owner password when none is given.
            s.OwnerPassword = OwnerPassword ?? "";
            s.PermitPrint = (Permissions & PdfPermissionsFlags.Print) != 0;
            s.PermitModifyDocument = (Permissions & PdfPermissionsFlags.EditContent) != 0;
            s.PermitExtractContent = (Permissions & PdfPermissionsFlags.CopyContent) != 0;
            s.PermitAnnotations = (Permissions & PdfPermissionsFlags.EditAnnotations) != 0;
            s.PermitFormsFill = (Permissions & PdfPermissionsFlags.FillFields) != 0;
            s.PermitAssembleDocument = (Permissions & PdfPermissionsFlags.AssembleDocument) != 0;
            s.PermitFullQualityPrint = (Permissions & PdfPermissionsFlags.FullQualityPrint) != 0;
            switch (KeySize)
            {
                case PdfEncryptionKeySize.Key40Bit: doc.SecurityHandler.SetEncryptionToV1(); break;
                case PdfEncryptionKeySize.Key128Bit: doc.SecurityHandler.SetEncryptionToV2With128Bits(); break;
                default: doc.SecurityHandler.SetEncryptionToV5(true); break;
            }
        }
    }
}
