/*
 * Reads and writes string values in one INI file, whose path is fixed at construction, through the
 * Win32 private-profile functions in kernel32, with no caching.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace AlneViaUpdate
{
    class IniFile
    {
        public IniFile(string iniPath)
        {
            this.fileName = iniPath;
        }
        public string ReadIniValue(string section, string key)
        {
            StringBuilder value = new StringBuilder(255);
            // A missing key or section returns the empty default, and a value longer than the
            // 255-character buffer comes back cut short.
            GetPrivateProfileString(section, key, "", value, 255, this.fileName);
            return value.ToString();
        }
        public string fileName;
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        private static extern long WritePrivateProfileString(string section, string key, string value, string filePath);
        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returnedValue, int size, string filePath);
        public void WriteIniValue(string section, string key, string value)
        {
            WritePrivateProfileString(section, key, value, this.fileName);
        }
    }
}
