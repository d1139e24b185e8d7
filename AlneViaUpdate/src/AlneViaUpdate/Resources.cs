using System;
using System.Drawing;
using System.IO;

namespace AlneViaUpdate
{
    class Resources
    {
        // The update server's address; the environment variable ALNEVIA_UPDATE_SERVER points it elsewhere.
        public static string UpdateServer
        {
            get { return Environment.GetEnvironmentVariable("ALNEVIA_UPDATE_SERVER") ?? "https://www.update-server.example"; }
        }

        public static byte[] UnrarBinary
        {
            get
            {
                using (Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("AlneViaUpdate.unrar.exe"))
                using (MemoryStream memory = new MemoryStream())
                {
                    stream.CopyTo(memory);
                    return memory.ToArray();
                }
            }
        }

        // Blank placeholder for the window's background picture.
        public static Image BackgroundImage
        {
            get { return new Bitmap(1, 1); }
        }
    }
}
