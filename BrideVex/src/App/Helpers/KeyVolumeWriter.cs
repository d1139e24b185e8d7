using System.Management;
using USBDEVINFO;

namespace App.Helpers
{
    /// <summary>
    /// Gives a USB key a new volume serial (the token sync of .boxauth files). The callers name the
    /// key by its drive letter, the first character of variablen.keypath; the key itself is the one
    /// at keypath, whose serial the device layer (here the USB-key stand-in) stores.
    /// </summary>
    public class KeyVolumeWriter
    {
        public void WriteVolumeSerial(char drive, uint serial)
        {
            string key = variablen.keypath != null && variablen.keypath.StartsWith(drive.ToString()) ? variablen.keypath : drive + ":";
            UsbKeyFolders.SetVolumeSerial(key, serial.ToString("X8"));
        }
    }
}
