using App.Helpers;
using System;
using System.Linq;
using Algo;
using System.IO;
using System.Security.Cryptography;
using USBDEVINFO;
using System.DirectoryServices;
using Versions;
using AlneViaUpdate;

namespace BrideVex.Klasssen
{
    public class REAUTH
    {
        public REAUTH() { }

        public string writereauth(string filename)
        {
            HashHelper rc4 = new HashHelper();
            GetAlgorithm aes = new GetAlgorithm();
            string activeversion = variablen.Version;
            int i = Convert.ToInt32(activeversion.Split('.').Last());
            bool again = true;

            string[] spl2 = { };
            while (again)
            {
                again = false;
                Versions.Versioncheck selversion = new Versions.Versioncheck();
                selversion.selversion("1." + i);
                spl2 = variablen.reauthcsnum.Split(',');
                i--;
                try
                {
                    aes.algodec(spl2[0], "", variablen.workpw, "", filename, Path.GetTempPath() + "\\" + "authfile.secauth");
                }
                catch (Exception ex) { again = true; if (i == 1) { again = false; return "0,ERROR"; } }
            }
            string readtext;
            readtext = File.ReadAllText(Path.GetTempPath() + "\\" + "authfile.secauth");
            string readtextdec;
            readtextdec = aes.algodec(spl2[1], readtext, variablen.password, "SALT_PLACEHOLDER", "", "");
            string[] boss = readtextdec.Split('#');

            string works1 = boss[0];
            string works2 = boss[1];

            IniFile knd = new IniFile(variablen.kndpath);

            int clientnr = System.IO.File.ReadAllLines(variablen.kndpath).Length;

            variablen.nonewkdnr = "0";
            string[] client = { };
            for (int clintsubst = 0; clintsubst <= (clientnr + 5); clintsubst++)
            {
                if (knd.ReadIniValue("clients", Convert.ToString(clintsubst)) != "")
                {
                    string return2 = aes.algodec(spl2[2], knd.ReadIniValue("clients", Convert.ToString(clintsubst)), variablen.password, "SALT_PLACEHOLDER", "", "");

                    string clien = return2;
                    client = clien.Split(',');

                    if (client[3] == works1)
                    {
                        variablen.toregcustomer = client[0] + "," + client[1] + "," + client[2] + "," + works2 + "," + client[4] + "," + client[5];
                        string moveclient = aes.algoenc(spl2[3], variablen.toregcustomer, variablen.password, "SALT_PLACEHOLDER", "", "");

                        knd.WriteIniValue("clients", Convert.ToString(clintsubst), moveclient);
                        knd.WriteIniValue("clients", "r" + Convert.ToString(clintsubst), rc4.ComputeHash(("SALT_PLACEHOLDER" + moveclient)));

                        IniFile reauthcheck = new IniFile(variablen.inipath);

                        string checkrea = aes.algodec(spl2[4], reauthcheck.ReadIniValue("license", "master"), variablen.password, "SALT_PLACEHOLDER", "", "");

                        if (checkrea == works1)
                        {
                            reauthcheck.WriteIniValue("license", "master", aes.algoenc(spl2[4], works2, variablen.password, "SALT_PLACEHOLDER", "", ""));
                        }
                        else {  break; }

                        break;

                    }
                }
            }

            using (var md5 = MD5.Create())
            {
                using (var stream = File.OpenRead(variablen.kndpath))
                {
                    IniFile chkini = new IniFile(variablen.inipath);
                    chkini.WriteIniValue("system", "chksum", rc4.ComputeHash((BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToUpper() + variablen.localkey)));
                }
            }

            IniFile chkini2 = new IniFile(variablen.inipath);
            variablen.kndchecksum = chkini2.ReadIniValue("system", "chksum");

            File.Delete(Path.GetTempPath() + "\\" + "authfile.secauth");


            return "0,FINISHED";
        }
    }
}
