/*
 * Picks a language text resource from the UI culture or from the stored key language, and reads
 * and writes INI values through the Win32 private-profile functions. The constructor and
 * ReadIniValueUtf8 make the same choice. Each writes the chosen resource text to a temp file,
 * hands that path to IniFile and updates the shared manual name in variablen. ReadIniValue and
 * WriteIniValue work on iniPath instead, so iniPath must be set, through SetIniPath or directly,
 * before either is used.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

using USBDEVINFO;
using BrideVex.Properties;
using AlneViaUpdate;

namespace App.Helpers
{
    class ManualIniFile
    {
      
        public string iniPath;
         
        [DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
        static extern long WritePrivateProfileString
        (string section, string key, string value, string filePath);

        [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
        private static extern int GetPrivateProfileString(string section,
            string key, string defaultValue, StringBuilder retVal, int size, string filePath);


        public ManualIniFile()
        {
            // An explicit key language of DEU or ENG is checked after the culture switch and
            // overrides the culture's choice; any other value, null included, leaves that choice
            // as it is.
            string Lang = variablen.keylanguage;
        
            string languageText = "";

            string culture = System.Globalization.CultureInfo.CurrentCulture.Name;

            switch (culture)
            {
                case "en-EN":
                    languageText = Resources.ENG;
                    variablen.keysize = 256;
                    variablen.handbuchload = "manual_eng";
                    break;
                case "de-DE":
                    languageText = Resources.DEU;
                    variablen.keysize = 256;
                    variablen.handbuchload = "manual_ger";
                    break;
                default:
                    languageText = Resources.ENG;
                    variablen.keysize = 256;
                    variablen.handbuchload = "manual_eng";
                    break;
            }

            // Throws ArgumentOutOfRangeException when the culture name is shorter than two
            // characters, such as the invariant culture's empty name. A culture whose prefix is ar
            // ends the process with exit code 1 before any temp file is written.
            string languagePrefix = culture.Substring(0, 2);
            switch (languagePrefix)
            {
                case "ar":
                    System.Environment.Exit(1);
                    break;
                default:
                    break;
            }

            if (Lang == "DEU")
            {
                languageText = Resources.DEU;
                variablen.handbuchload = "manual_ger";
            }

            if (Lang == "ENG")
            {
                languageText = Resources.ENG;
                variablen.handbuchload = "manual_eng";
            }

            // The resource text goes into a fresh temp file so that IniFile can be given a path,
            // and that file is deleted straight after construction.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, languageText);
            IniFile iniFile = new IniFile(file);
            File.Delete(file);
           

        }


        public string SetIniPath(string path)
        {
            // weist der Variablen DateiPfad den Wert des Parameters Path zu
            iniPath = path;
            // Always returns null, so the caller gets nothing back beyond the stored path.
            return null;
        }

        // Diese Funktion liest  Schlüssel aus der angegebenen INI-Datei. 
        public string ReadIniValue(string section, string key)
        {
            StringBuilder buffer = new StringBuilder(255);
            // GetPrivateProfileString copies at most 254 characters plus a terminator, so longer
            // values come back cut, and a missing key yields the empty default. Each -- in the
            // stored value becomes a line break, so a--b reads as two lines.
            GetPrivateProfileString(section, key, "", buffer, 255, iniPath);
            string s = buffer.ToString();
            s = s.Replace("--", Environment.NewLine);
            return s;
        }

        public void WriteIniValue(string section, string key, string value)
        {
            WritePrivateProfileString(section, key, value, iniPath);
        }


        public string ReadIniValueUtf8(string section,  string key)
        {
            string Lang = variablen.keylanguage;
           
            string languageText = "";

            string culture = System.Globalization.CultureInfo.CurrentCulture.Name;

            switch (culture)
            {
                case "en-EN":
                    languageText = Resources.ENG;
                    variablen.handbuchload = "manual_eng";
                    break;
                case "de-DE":
                    languageText = Resources.DEU;
                    variablen.handbuchload = "manual_ger";
                    break;
                default:
                    languageText = Resources.ENG;
                    variablen.handbuchload = "manual_eng";
                    break;
            }

            if (Lang == "DEU")
            {
                languageText = Resources.DEU;
                variablen.handbuchload = "manual_ger";
            }

            if (Lang == "ENG")
            {
                languageText = Resources.ENG;
                variablen.handbuchload = "manual_eng";
            }

            // Unlike the constructor, the temp file stays on disk until the value has been read,
            // and keysize is not touched.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, languageText);
            IniFile iniFile = new IniFile(file);
            
            string text = iniFile.ReadIniValue(section, key);

            // Here *** marks line breaks, not the -- used by ReadIniValue.
            text = text.Replace("***", Environment.NewLine);
            // Turns the string back into bytes with the system default encoding and decodes those
            // bytes as UTF-8. When the default is Windows-1252 and UTF-8 text was read one byte
            // per character, this repairs it: ü stored as C3 BC reads as Ã¼, which maps back to C3
            // BC and decodes to ü.
            byte[] bytes = System.Text.Encoding.Default.GetBytes(text);
            text = System.Text.Encoding.UTF8.GetString(bytes);


            File.Delete(file);
           
            return text;
            
        }   

    }
}
