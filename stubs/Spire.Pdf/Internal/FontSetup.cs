// Stand-in for Spire.Pdf (not served by a package registry here), drawn and saved through
// PDFsharp 6.2.4: the font resolver. PDFsharp has no fonts of its own; the standard PDF fonts
// (Helvetica, Times, Courier) are drawn with TrueType faces found on this machine:
// Liberation (metric twins of Helvetica/Times/Courier, Debian fonts-liberation2) when present,
// else DejaVu (Debian fonts-dejavu-core), else Windows' Arial/Times New Roman/Courier New.
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Fonts;

namespace Spire.Pdf.Internal
{
    internal static class FontSetup
    {
        private static readonly object Gate = new object();
        private static bool _done;

        internal static void Ensure()
        {
            lock (Gate)
            {
                if (_done) return;
                _done = true;
                try
                {
                    if (GlobalFontSettings.FontResolver == null)
                        GlobalFontSettings.FontResolver = new FileFontResolver();
                }
                catch (InvalidOperationException)
                {
                    // Someone else set up PDFsharp's fonts already: keep theirs.
                }
            }
        }
    }

    internal sealed class FileFontResolver : IFontResolver
    {
        private enum Kind { Sans, Serif, Mono }

        // Candidate files per kind and face (regular, bold, italic, bold italic), best first.
        private static readonly Dictionary<Kind, string[][]> Candidates = new Dictionary<Kind, string[][]>
        {
            [Kind.Sans] = new[]
            {
                new[] { "LiberationSans-Regular.ttf", "DejaVuSans.ttf", "arial.ttf" },
                new[] { "LiberationSans-Bold.ttf", "DejaVuSans-Bold.ttf", "arialbd.ttf" },
                new[] { "LiberationSans-Italic.ttf", "DejaVuSans-Oblique.ttf", "ariali.ttf" },
                new[] { "LiberationSans-BoldItalic.ttf", "DejaVuSans-BoldOblique.ttf", "arialbi.ttf" },
            },
            [Kind.Serif] = new[]
            {
                new[] { "LiberationSerif-Regular.ttf", "DejaVuSerif.ttf", "times.ttf" },
                new[] { "LiberationSerif-Bold.ttf", "DejaVuSerif-Bold.ttf", "timesbd.ttf" },
                new[] { "LiberationSerif-Italic.ttf", "DejaVuSerif-Italic.ttf", "timesi.ttf" },
                new[] { "LiberationSerif-BoldItalic.ttf", "DejaVuSerif-BoldItalic.ttf", "timesbi.ttf" },
            },
            [Kind.Mono] = new[]
            {
                new[] { "LiberationMono-Regular.ttf", "DejaVuSansMono.ttf", "cour.ttf" },
                new[] { "LiberationMono-Bold.ttf", "DejaVuSansMono-Bold.ttf", "courbd.ttf" },
                new[] { "LiberationMono-Italic.ttf", "DejaVuSansMono-Oblique.ttf", "couri.ttf" },
                new[] { "LiberationMono-BoldItalic.ttf", "DejaVuSansMono-BoldOblique.ttf", "courbi.ttf" },
            },
        };

        private static readonly Lazy<Dictionary<string, string>> FontFiles = new Lazy<Dictionary<string, string>>(IndexFontFiles);
        private readonly Dictionary<string, byte[]> _cache = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

        /// <summary>File name (lower case) to full path of every .ttf under the font folders.</summary>
        private static Dictionary<string, string> IndexFontFiles()
        {
            var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var roots = new List<string> { "/usr/share/fonts", "/usr/local/share/fonts" };
            string home = Environment.GetEnvironmentVariable("HOME");
            if (!string.IsNullOrEmpty(home)) roots.Add(Path.Combine(home, ".fonts"));
            string windir = Environment.GetEnvironmentVariable("WINDIR");
            if (!string.IsNullOrEmpty(windir)) roots.Add(Path.Combine(windir, "Fonts"));
            foreach (string root in roots)
            {
                if (!Directory.Exists(root)) continue;
                try
                {
                    foreach (string f in Directory.GetFiles(root, "*.ttf", SearchOption.AllDirectories))
                    {
                        string name = Path.GetFileName(f);
                        if (!map.ContainsKey(name)) map[name] = f;
                    }
                }
                catch (Exception)
                {
                    // An unreadable folder only means fewer fonts.
                }
            }
            return map;
        }

        private static Kind KindOf(string family)
        {
            string f = (family ?? "").ToLowerInvariant();
            if (f.Contains("courier") || f.Contains("mono") || f.Contains("consol")) return Kind.Mono;
            if (f.Contains("times") || f.Contains("serif") && !f.Contains("sans") || f.Contains("georgia")) return Kind.Serif;
            return Kind.Sans;
        }

        private static string Find(Kind kind, int face)
        {
            foreach (string name in Candidates[kind][face])
                if (FontFiles.Value.TryGetValue(name, out string path)) return path;
            return null;
        }

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
        {
            Kind kind = KindOf(familyName);
            int face = (isBold ? 1 : 0) + (isItalic ? 2 : 0);
            string path = Find(kind, face);
            if (path != null) return new FontResolverInfo(path);
            // No such face: take the regular one of the kind (or any sans) and let PDFsharp simulate the style.
            path = Find(kind, 0) ?? Find(Kind.Sans, 0);
            if (path == null)
                throw new InvalidOperationException("No TrueType font found for '" + familyName +
                    "': install Liberation or DejaVu fonts (Debian: fonts-liberation2 or fonts-dejavu-core).");
            return new FontResolverInfo(path, isBold, isItalic);
        }

        public byte[] GetFont(string faceName)
        {
            lock (_cache)
            {
                if (!_cache.TryGetValue(faceName, out byte[] bytes))
                {
                    bytes = File.ReadAllBytes(faceName);
                    _cache[faceName] = bytes;
                }
                return bytes;
            }
        }
    }
}
