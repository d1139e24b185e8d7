using System.Drawing;
using System.IO;
using System.Text;

namespace BrideVex.Properties
{
    /// <summary>
    /// The program's resources: the two language texts (DEU.ini, ENG.ini), the console unrar
    /// (the stand-in of stubs/unrar), the updater startme.exe, and the pictures, which are
    /// blank placeholders of the size the forms show them in.
    /// </summary>
    internal static class Resources
    {
        private static byte[] Bytes(string name)
        {
            using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("BrideVex.Properties." + name))
            using (MemoryStream memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }

        private static Bitmap Blank(int width, int height)
        {
            return new Bitmap(width, height);
        }

        internal static string DEU { get { return Encoding.UTF8.GetString(Bytes("DEU.ini")); } }
        internal static string ENG { get { return Encoding.UTF8.GetString(Bytes("ENG.ini")); } }
        internal static byte[] UnRAR { get { return Bytes("unrar.exe"); } }
        internal static byte[] upd { get { return Bytes("startme.exe"); } }

        internal static Bitmap LoginHere { get { return Blank(64, 64); } }
        internal static Bitmap _01_alneVia_Hauptlogo_Neutral { get { return Blank(300, 100); } }
        internal static Bitmap animation_coding { get { return Blank(64, 64); } }
        internal static Bitmap animation_schluessel_raus { get { return Blank(64, 64); } }
        internal static Bitmap animation_schluessel_rein { get { return Blank(64, 64); } }
        internal static Bitmap blue_people { get { return Blank(32, 32); } }
        internal static Bitmap blue_searchgroup { get { return Blank(32, 32); } }
        internal static Bitmap blue_searchgroup_w_bg { get { return Blank(32, 32); } }
        internal static Bitmap dashboard_weisses_haus1 { get { return Blank(32, 32); } }
        internal static Bitmap foxitpdf { get { return Blank(100, 40); } }
        internal static Bitmap haeschen { get { return Blank(32, 32); } }
        internal static Bitmap haeschen_blau { get { return Blank(32, 32); } }
        internal static Bitmap hintergrund { get { return Blank(800, 600); } }
        internal static Bitmap i { get { return Blank(16, 16); } }
        internal static Bitmap ico1 { get { return Blank(16, 16); } }
        internal static Bitmap keyboard { get { return Blank(48, 32); } }
        internal static Bitmap oneway { get { return Blank(32, 32); } }
        internal static Bitmap people_with_back { get { return Blank(32, 32); } }
        internal static Bitmap pin_freischaltung { get { return Blank(64, 64); } }
        internal static Bitmap signa { get { return Blank(200, 60); } }
        internal static Bitmap symbol { get { return Blank(64, 64); } }
    }
}
