/*
 * Decrypts a device's auth file into a temp file, then applies its records to the customer ini at
 * kndpath and returns "pass,status,am". Key search order: unipassword, then fakestickkey, then the
 * firm key list. The last two step the selected version downward through Versioncheck.selversion.
 * Each successful key is added to a list, and every line of the decrypted file is decrypted with
 * those keys. A line for this device can return early on ACK, or add or update a firm entry and
 * add, blank or keep a client entry. In STICK mode a checksum of the updated ini is stored
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Resources;
using System.IO;
using App.Helpers;
using AlneViaUpdate;

namespace BrideVex.Klasssen
{
    public class AUTH
    {

        public AUTH()
        {

        }


        /// <summary>
        /// Returns "0,ERROR" when the firm key search runs out of versions; if no line is
        /// processed, the three empty fields give ",,".
        /// </summary>
        public String writeauth(string filename, string locsec){ // system freigabe am stick

            HashHelper cp = new HashHelper();

          Algo.GetAlgorithm al = new Algo.GetAlgorithm();
          string pass = "";
        string reqfre = "";
        string am = "";

        string bk = USBDEVINFO.variablen.Version;
        // Version is split on dots, so "3.4" gives minor v = 4 and major vs = 3; a version without
        // a dot makes the index 1 throw.
        int v = System.Convert.ToInt32(bk.Split('.')[1]);
        string bl = USBDEVINFO.variablen.Version;
         int vs = System.Convert.ToInt32(bl.Split('.').First());
        bool vsret = true;
        bool vsback = false;

         string[] unikdnr = null;

        AlneViaUpdate.RandomStringFactory randomStrings = new AlneViaUpdate.RandomStringFactory();
        // The decrypted auth file is written to a 13-character random name in the temp folder, and
        // that file is deleted at the end in STICK mode.
        string tempFileName = randomStrings.CreateRandomString(13);

        List<string> keylist = new List<string>();

        // keylist starts with locsec, and each key that decrypts the file is appended for the line
        // decoding below.
        keylist.Add(locsec);
        try{
            unikdnr = USBDEVINFO.variablen.authcsnum.Split(',');
            // If this decrypts without throwing, neither search loop runs; if it throws, vsret
            // starts the fakestickkey search.
            al.algodec(unikdnr[0], "", USBDEVINFO.variablen.unipassword.ToUpper().Trim(), "", filename, System.IO.Path.GetTempPath() + "\\" + tempFileName);
            keylist.Add(USBDEVINFO.variablen.unipassword.ToUpper().Trim());

            vsret = false;
            vsback = false;
         }
         catch (Exception)
         {
             vsret = true;

         } 


        // Each pass selects version "major.v" and re-splits authcsnum. When v reaches 0, the major
        // is decreased and v is taken from the last dot part of that major's maxvs entry. Once the
        // major reaches 1, the search stops with vsback still true, which hands over to the firm
        // key search.
        while (vsret == true)
        {
            vsret = false;
            vsback = false;
            Versions.Versioncheck vs1 = new Versions.Versioncheck();
            vs1.selversion(USBDEVINFO.variablen.Version.Split('.').First() + "." + v);
            unikdnr = USBDEVINFO.variablen.authcsnum.Split(',');

            try
            {
                al.algodec(unikdnr[0], "", USBDEVINFO.variablen.fakestickkey.ToUpper().Trim(), "", filename, System.IO.Path.GetTempPath() + "\\" + tempFileName);
                keylist.Add(USBDEVINFO.variablen.fakestickkey);
                vsret = false;
                vsback = false;
            }
            catch (Exception)
            {
                vsret = true;
                vsback = true;
                v--;
                if (v == 0)
                {
                    if (vs != 1)
                    {
                        vs--;
                        v = Convert.ToInt32(USBDEVINFO.variablen.maxvs.Split(',')[vs].Split('.').Last());
                    }

                    if (vs == 1)
                    {
                        vsret = false;
                    }
                }
            }
        }


           // v and vs are reset to the current version, so the firm key search starts again from
           // the top.
           bk = USBDEVINFO.variablen.Version;
              v = System.Convert.ToInt32(bk.Split('.')[1]);
              bl = USBDEVINFO.variablen.Version;
               vs = System.Convert.ToInt32(bl.Split('.').First());
        while (vsback == true)
        {

               vsback = false;
              Versions.Versioncheck vs1 = new Versions.Versioncheck();
              vs1.selversion(USBDEVINFO.variablen.Version.Split('.').First() + "." + v);
              unikdnr = USBDEVINFO.variablen.authcsnum.Split(',');

                // File.Delete does not throw when the file is missing, so this is harmless on
                // every pass.
                System.IO.File.Delete(System.IO.Path.GetTempPath() + "\\authfile.secauth");
            try
            {
                  // Only the first entry is tried per version: success breaks out and failure
                  // jumps to the catch. An empty array ends the search with no key added.
                  foreach (string firmv in USBDEVINFO.variablen.firmautharray)
                 {
                      al.algodec(unikdnr[0], "", firmv.ToUpper().Trim(), "", filename, System.IO.Path.GetTempPath() + "\\" + tempFileName);
                      keylist.Add(firmv.ToUpper().Trim());
                     vsback = false;
                     break;
                   } 
            }
            catch (Exception)
            {

                vsback = true;
                v--;
                if (v == 0)
                {
                    if (vs != 1)
                    {
                        vs--;
                        v = Convert.ToInt32(USBDEVINFO.variablen.maxvs.Split(',')[vs].Split('.').Last());
                    }
                    if (vs == 1)
                    {
                        vsback = false;
                        return "0,ERROR";
                        
                    }
                }
            }
 
        }
        // Each non-empty line of the decrypted file is one '#'-separated record.
        foreach (string line in System.IO.File.ReadAllLines(System.IO.Path.GetTempPath() + "\\" + tempFileName))
        {

            string[] authline = null;
            if (line != "")
            {
                // Every key is tried and authline keeps the result of the last key that doesn't
                // throw.
                foreach (string key in keylist)
                {


                    try
                    {
                        authline = al.algodec(unikdnr[1], line, key.Trim(), "SALT_PLACEHOLDER", "", "").Split('#');

                    }
                    catch
                    {

                    }
                }
                   // More than six fields means the firm field held a '#', so fields 3 and 4 are
                   // rejoined and field 5 moves to 4: "d#p#c#f1#f2#ACK#x" gives authline[3] =
                   // "f1#f2" and authline[4] = "ACK".
                   if (authline.Count() > 6)
                   {
                       authline[3] = authline[3] + "#" + authline[4];
                       authline[4] = authline[5];
                     
                   }


                // Fields are the device id, the password, the comma-separated client record (its
                // sixth item is returned as am), the firm record and the request status.
                string requestdevice = authline[0];
                 pass = authline[1];
                string requestclient = authline[2];
                string requestfirm = authline[3];

              string[] clientunikdnrr = requestclient.Split(',');
              am = clientunikdnrr[5];
                string[] clientunikdnrf = requestfirm.Split(',');

                  reqfre = "ERROR";



              // Only the line for this device, compared trimmed and case-insensitively with
              // locsec, changes anything; other lines leave the status "ERROR".
              if(requestdevice.ToUpper().Trim() == locsec.ToUpper().Trim()) //kdnr device
              {
                
                  reqfre =  authline[4];

                  IniFile iwr = new IniFile(USBDEVINFO.variablen.kndpath);
                   string[] DekFirm = null;
                    int svs = 0;

                    // The numeric keys are scanned from 0 up to the ini's line count plus 5.
                    int linenrs = System.IO.File.ReadAllLines(USBDEVINFO.variablen.kndpath).Length;
                   USBDEVINFO.variablen.nonewkdnr = "0";


                   // ACK returns at once, skipping later lines, the ini updates and the checksum.
                   if (reqfre == "ACK")
                   {
                       return pass + "," + reqfre + "," + am;
                   }


                    // #########################################
                    // firmeneintrag check
                    for (int cfirma = 0; cfirma <= linenrs+5; cfirma++)
                    {
                        // svs ends one past the last non-empty firm entry, so entries 0 and 1 give
                        // svs = 2 for a new firm.
                        if (iwr.ReadIniValue("firm", Convert.ToString(cfirma)) != "")
                        {
                            svs = cfirma + 1;

                            string ps = al.algodec(USBDEVINFO.variablen.authcsnum.Split(',')[2], iwr.ReadIniValue("firm", Convert.ToString(cfirma)), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                            string Ds = ps;
                            DekFirm = Ds.Split(',');


                            // Firms are matched on their second comma field, and the stored record
                            // is rewritten only when the request's firm record has exactly four
                            // fields. Each value is paired with an "f"-prefixed key holding its
                            // hash.
                            if (DekFirm[1] == clientunikdnrf[1])
                            {

                                USBDEVINFO.variablen.nonewkdnr = "1";
                                if (Convert.ToString(clientunikdnrf.Count()) == "4")
                                {
                                    string am1 = al.algoenc(USBDEVINFO.variablen.authcsnum.Split(',')[3], authline[3], USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                                    iwr.WriteIniValue("firm", Convert.ToString(cfirma), am1);
                                    iwr.WriteIniValue("firm", "f" + Convert.ToString(cfirma), cp.ComputeHash("SALT_PLACEHOLDER" + am1));


                                }
                                break;

                            }
                        }

                    }
                    // No matching firm was found, so the request's firm record is appended at svs.
                    if (USBDEVINFO.variablen.nonewkdnr != "1")
                    {
                        string am1 = al.algoenc(USBDEVINFO.variablen.authcsnum.Split(',')[3], authline[3], USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                        iwr.WriteIniValue("firm", Convert.ToString(svs), am1);
                        iwr.WriteIniValue("firm", "f" + Convert.ToString(svs), cp.ComputeHash("SALT_PLACEHOLDER" + am1));
                    }

                    // #########################################
                    string[] clientunikdnr = null;

                 
                    USBDEVINFO.variablen.clientkdnr = clientunikdnrf[1];
                    USBDEVINFO.variablen.clientfirm = authline[3];


                    // #########################################
                    // kundeneintrag check

                    string ffexist = "0";

                    // svs is not reset before this loop, so with no client entries the new client
                    // lands at the index left by the firm scan.
                    for (int ccust = 0; ccust <= linenrs+5; ccust++)
                    {
                        if (iwr.ReadIniValue("clients", Convert.ToString(ccust)) != "")
                        {
                            svs = ccust +1;
                           

                            string ps = al.algodec(USBDEVINFO.variablen.authcsnum.Split(',')[4], iwr.ReadIniValue("clients", Convert.ToString(ccust)), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                            string Ds = ps;
                            clientunikdnr = Ds.Split(',');

                            // Clients are matched on their fourth comma field.
                            if (clientunikdnr[3] == clientunikdnrr[3])
                            {
                                if (reqfre == "DEL")
                                {
                                    // A delete overwrites the slot with an encrypted record of
                                    // seven XXX fields plus its "r" hash, so the key stays in the
                                    // ini.
                                    string am1 = al.algoenc(USBDEVINFO.variablen.authcsnum.Split(',')[5], "XXX,XXX,XXX,XXX,XXX,XXX,XXX", USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                                    iwr.WriteIniValue("clients", Convert.ToString(ccust), am1);
                                    iwr.WriteIniValue("clients", "r" + Convert.ToString(ccust), cp.ComputeHash("SALT_PLACEHOLDER" + am1));
                                }

                                ffexist = "1";
                                break;
                            }
                            else
                            {
                                // A blanked slot is reused only if no non-empty entry follows it:
                                // entries 0 = real and 1 = XXX give svs = 1, while 0 = XXX and 1 =
                                // real give svs = 2.
                                if (clientunikdnr[0] == "XXX")
                                {
                                    svs = ccust;
                                }
                            }

                        }
                    }
                    // A client is added only when it was not found and the request is not a
                    // delete.
                    if (ffexist != "1" && reqfre != "DEL")
                    {
                        USBDEVINFO.variablen.toregcustomer = authline[2];
                        string am1 = al.algoenc(USBDEVINFO.variablen.authcsnum.Split(',')[5], USBDEVINFO.variablen.toregcustomer, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                        iwr.WriteIniValue("clients", Convert.ToString(svs), am1);
                        iwr.WriteIniValue("clients", "r" + Convert.ToString(svs), cp.ComputeHash("SALT_PLACEHOLDER" + am1));
                    

                    }

              }



                    
            }





        }

        // #########################################
        if (USBDEVINFO.variablen.appstart == "STICK")
        {
            // The MD5 of the updated customer ini, as uppercase hex without dashes, plus localkey,
            // is hashed and saved as system/chksum. It is then read back into kndchecksum.
            using (var md5h = MD5.Create())
            {
                using (var ss = System.IO.File.OpenRead(USBDEVINFO.variablen.kndpath))
                {
                    IniFile iwr1 = new IniFile(USBDEVINFO.variablen.inipath);
                    iwr1.WriteIniValue("system", "chksum", cp.ComputeHash(BitConverter.ToString(md5h.ComputeHash(ss)).Replace("-", "").ToUpper() + USBDEVINFO.variablen.localkey));
                }
            }

            IniFile ippr = new IniFile(USBDEVINFO.variablen.inipath);
            USBDEVINFO.variablen.kndchecksum = ippr.ReadIniValue("system", "chksum");

            System.IO.File.Delete(System.IO.Path.GetTempPath() + "\\" + tempFileName);
        }

        // The values come from the last processed line, for example pass "abc", status "DEL" and
        // am "X" give "abc,DEL,X".
        return pass + "," + reqfre + "," + am;
        }

    }


}
