/*
 * Builds the lists of client records, firm records and passphrase history. The lists are read from
 * a database when USBDEVINFO.variablen.appstart is "TS" and from the INI file at
 * USBDEVINFO.variablen.kndpath when it is "STICK"; any other mode returns null. Stored values are
 * passed through algo.algodec and split into comma fields, and each returned record gets a
 * position number appended as its last comma field. Database rows are read from the shared
 * USBDEVINFO.variablen.ds right after con.ExecuteQuery returns "OK". The client loaders also
 * rebuild the shared USBDEVINFO.variablen.grouparray, every path resets
 * USBDEVINFO.variablen.custnr to 0, and any INI read first checks the file against a stored
 * checksum and exits on mismatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using MetroFramework;
using Ciphering;
using System.Data;
using System.Security.AccessControl;
using AlneViaUpdate;


namespace App.Helpers
{
    /// <summary>
    /// Keeps only helper instances as fields; every other input and output besides the return
    /// values goes through the static USBDEVINFO.variablen.
    /// </summary>
    class ClientRecordLoader
    {
        /// <summary>
        /// String hashing helper used for two checks: the INI file checksum, and the companion hash
        /// that each INI record must match before it is accepted.
        /// </summary>
        HashHelper md5 = new HashHelper();
        CipherUtility CU = new CipherUtility();
        /// <summary>
        /// Supplies algodec, which every loader uses to turn a stored value into a comma-separated
        /// record; its first argument is always arr[0], the first comma field of a settings string
        /// from USBDEVINFO.variablen.
        /// </summary>
        Algo.GetAlgorithm algo = new Algo.GetAlgorithm();

        /// <summary>
        /// Read here only for the database error message text that is shown before the process
        /// exits.
        /// </summary>
        ManualIniFile manualIni = new ManualIniFile();
        /// <summary>
        /// ExecuteQuery returns "OK" on success, and the code then reads that query's rows from
        /// USBDEVINFO.variablen.ds.Tables[0].
        /// </summary>
        Database con = new Database();

        /// <summary>
        /// Returns the client records visible to the current client as a string array typed as
        /// Array, filtered by usbkdnr. An empty usbkdnr keeps every record, "ONEWAYS" selects
        /// entries for the one-way identity, and any other value keeps records whose field 4 equals
        /// it. Callers get null when appstart is neither "TS" nor "STICK".
        /// </summary>
        public Array GetClientEntries(string usbkdnr)
        {

            // Only arr[0] is used, as the first argument to algodec.
            string write = USBDEVINFO.variablen.readclientscsnum;
            string[] arr = write.Split(',');
            string readarray;
            string[] dbclients = new string[0];


            string id;
  
            string temp;
            string temp2;
          
            string clientEntry;
            int i = 0;

            string ifallow;



            // TS mode starts with 10 slots. After each decoded row the array is resized to i + 1,
            // so its length follows the number of decoded rows plus one spare slot.
            if (USBDEVINFO.variablen.appstart == "TS")
            {
                //read clients from db

                dbclients = new string[10];
               
                id = "";
                
                temp = "";
             
                clientEntry = "";
                i = 0;
                // lockedit is summed from Users.COMPUTER values below, so it must start at 0 on
                // every call.
                USBDEVINFO.variablen.lockedit = 0;

                USBDEVINFO.variablen.custnr = 0;


                // Each Rechte_Clients row with ALLOW = '1' for this client names a RECIPIENTID,
                // and that Clients row is loaded next. If this query fails, the error box is shown
                // and the process exits with code 1.
                temp = con.ExecuteQuery("Select * from Rechte_Clients where Rechte_Clients.ALLOW = '1' and  Rechte_Clients.CLIENTID = '" + SqlText(USBDEVINFO.variablen.dbclient) + "'");

                //execute SELECT query
                if (temp == "OK")
                {
                    foreach (DataRow myRow3 in USBDEVINFO.variablen.ds.Tables[0].Rows)
                    {
                        // Looks up the client record that the current permission row points to.
                        temp = con.ExecuteQuery("Select * from Clients where ID = '" + SqlText(myRow3["RECIPIENTID"].ToString()) + "'");

                        //execute SELECT query
                        if (temp == "OK")
                        {
                            foreach (DataRow myRow in USBDEVINFO.variablen.ds.Tables[0].Rows)
                            {
                                // Decodes only CLIENT values longer than six characters on rows
                                // whose ID matches the permission's RECIPIENTID. In the decoded
                                // record, field 3 is tested for an "AXO" prefix and field 4 is
                                // compared with usbkdnr.
                                if (myRow["CLIENT"].ToString().Length > 6 && myRow3["ALLOW"].ToString() == "1" && myRow["ID"].ToString() == myRow3["RECIPIENTID"].ToString())
                                {
                                    // Decodes the stored CLIENT with the session password; the
                                    // split below expects at least five comma fields.
                                    clientEntry = algo.algodec(arr[0], myRow["CLIENT"].ToString(), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");

                                    readarray = clientEntry;
                                    string[] nbox2 = readarray.Split(',');

                                    // For a ONEWAYS request, AXO-prefixed entries are rewritten to
                                    // the one-way form, while other entries pass only if their
                                    // field 4 is literally "ONEWAYS".
                                    if (usbkdnr == "ONEWAYS")
                                    {
                                        // Enters for an entry whose field 4 is the current USB
                                        // number, or for any AXO entry when the global
                                        // USBDEVINFO.variablen.usbkdnr is itself "ONEWAYS".
                                        // Non-AXO entries fall through to the check further down.
                                        if (nbox2[4] == USBDEVINFO.variablen.usbkdnr || (StringHelper.Left(nbox2[3], 3) == "AXO" && "ONEWAYS" == USBDEVINFO.variablen.usbkdnr))
                                        {
                                            if (StringHelper.Left(nbox2[3], 3) == "AXO")
                                            {
                                                string pin = "";
                                                // Fetches the users tied to this recipient. The PIN
                                                // of the last row read is kept, and each numeric
                                                // COMPUTER value is added to lockedit; non-numeric
                                                // values are skipped by the empty catch. Example:
                                                // COMPUTER values 2, 3 and "x" add 5.
                                                temp2 = con.ExecuteQuery("Select COMPUTER,PIN from Users where CLIENTS = '" + SqlText(myRow3["RECIPIENTID"].ToString()) + "'");
                                                if (temp2 == "OK")
                                                {
                                                    foreach (DataRow myRow24 in USBDEVINFO.variablen.ds.Tables[0].Rows)
                                                    {
                                                        pin = myRow24["PIN"].ToString();

                                                        try
                                                        {
                                                            USBDEVINFO.variablen.lockedit += Convert.ToInt32(myRow24["COMPUTER"].ToString());
                                                        }
                                                        catch
                                                        {

                                                        }

                                                    }
                                                }

                                                // String.Replace rewrites every occurrence of the
                                                // text anywhere in the record. Example:
                                                // "a,b,c,AXO1,K7" with PIN 4321 first becomes
                                                // "a,b,c,AXO1,ONEWAYS", then
                                                // "a,b,c,AXO4321,ONEWAYS".
                                                clientEntry = clientEntry.Replace(nbox2[4], "ONEWAYS");
                                                clientEntry = clientEntry.Replace(nbox2[3], "AXO" + pin);
                                                dbclients[i] = clientEntry;
                                               
                                            }
                                        }
                                        // Non-AXO entries are kept under ONEWAYS only when their
                                        // field 4 equals the requested value.
                                        if (nbox2[4] == usbkdnr && StringHelper.Left(nbox2[3], 3) != "AXO")
                                        {
                                            dbclients[i] = clientEntry;
                                           
                                        }
                                            
                                    }
                                    else
                                    {
                                        // For a specific USB number, only non-AXO entries whose
                                        // field 4 matches are kept.
                                        if (nbox2[4] == usbkdnr && StringHelper.Left(nbox2[3], 3) != "AXO")
                                        {
                                            dbclients[i] = clientEntry;

                                           
                                        }

                                        // An empty filter keeps every decoded entry. AXO entries
                                        // of the current USB number first get "ONEWAYS" in place
                                        // of their field 4 text.
                                        if (usbkdnr == "")
                                        {
                                            if (nbox2[4] == USBDEVINFO.variablen.usbkdnr && StringHelper.Left(nbox2[3], 3) == "AXO")
                                            {
                                                clientEntry = clientEntry.Replace(nbox2[4], "ONEWAYS");
                                            }
                                            dbclients[i] = clientEntry;

                                          
                                        }
                                    }

                                    // Advances for every decoded row, even one that stored
                                    // nothing. That leaves a null slot, which RemoveAll drops at
                                    // the end; the resize keeps a free slot at index i.
                                    i++;
                                    Array.Resize(ref dbclients, i + 1);

                                }
                            }
                        }
                    }
                }
                else
                {
                    // A failed permission query is fatal: the message text comes from manualIni
                    // and the process ends with exit code 1.
                    MetroFramework.MetroMessageBox.Show(Form.ActiveForm, manualIni.ReadIniValueUtf8("PIN", "msgBox_dberror"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                    Environment.Exit(1);
                }


     
                // Rebuilds grouparray from this client's group permissions. Clear runs only when
                // the query succeeds, so on failure the previous contents stay.
                temp2 = con.ExecuteQuery("Select * from Groups,Rechte_Groups where Rechte_Groups.CLIENTID = '" + SqlText(USBDEVINFO.variablen.dbclient) + "'");

                //execute SELECT query
                if (temp2 == "OK")
                {
                    USBDEVINFO.variablen.grouparray.Clear();

                    foreach (DataRow myRow3 in USBDEVINFO.variablen.ds.Tables[0].Rows)
                    {
                        // Convert.ToInt32 needs ALLOW to be numeric. Only joined rows with a
                        // positive ALLOW and ID equal to GROUPID are listed. ALLOW 3 or 5 sets the
                        // third field to "1", so ALLOW 3 gives "name,client,1" and ALLOW 2 gives
                        // "name,client,0".
                        if (Convert.ToInt32(myRow3["ALLOW"].ToString()) > 0 && myRow3["ID"].ToString() == myRow3["GROUPID"].ToString())
                        {
                            ifallow = "0";
                            if (myRow3["ALLOW"].ToString() == "3" || myRow3["ALLOW"].ToString() == "5")
                            {
                                ifallow = "1";
                            }

                            id = myRow3["clientid"].ToString();
                           
                            temp = myRow3["name"].ToString();
                            temp2 = myRow3["client"].ToString();
                            
                            USBDEVINFO.variablen.grouparray.Add(temp.ToString() + "," + temp2.ToString() + "," + ifallow.ToString());
                        }
                    }
                }

                //reading group,if client is in group!
                temp2 = con.ExecuteQuery("Select * from Groups where Groups.clients LIKE '%," + SqlText(USBDEVINFO.variablen.dbclient) + ",%' or Groups.clients LIKE '%," + SqlText(USBDEVINFO.variablen.dbclient) + "' or Groups.clients LIKE '" + SqlText(USBDEVINFO.variablen.dbclient) + ",%' or Groups.clients = '" + SqlText(USBDEVINFO.variablen.dbclient) + "'");


                //execute SELECT query
                if (temp2 == "OK")
                {
                    // The membership query just above finds the client in a comma-separated
                    // Groups.clients list: in the middle, at the end, at the start, or as the only
                    // member. For client 7 it matches "3,7,9", "3,7", "7,9" and "7", but not
                    // "3,17".
                    foreach (DataRow myRow3 in USBDEVINFO.variablen.ds.Tables[0].Rows)
                    {
                        id = myRow3["clientid"].ToString();


                        // For each such group, loads the allowed client records granted to the
                        // group's own clientid; a row is kept only where the joined ID equals
                        // CLIENTID.
                        temp = con.ExecuteQuery("Select * from Clients,Rechte_Clients where Rechte_Clients.ALLOW = '1' and Rechte_Clients.CLIENTID = '" + SqlText(id) + "'");



                        if (temp == "OK")
                        {
                            foreach (DataRow myRow2 in USBDEVINFO.variablen.ds.Tables[0].Rows)
                            {
                                if (myRow2["ALLOW"].ToString() == "1" && myRow2["ID"].ToString() == myRow2["CLIENTID"].ToString())
                                {
                                    clientEntry = algo.algodec(arr[0], myRow2["CLIENT"].ToString(), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");


                                    readarray = clientEntry;
                                    string[] nbox2 = readarray.Split(',');

                                    // Same selection as the direct-client pass, except that under
                                    // ONEWAYS an AXO entry is only relabelled. There is no PIN
                                    // lookup, and it applies only when field 4 is the current USB
                                    // number.
                                    if (usbkdnr == "ONEWAYS" && nbox2[4] == USBDEVINFO.variablen.usbkdnr && StringHelper.Left(nbox2[3], 3) == "AXO")
                                    {
                                        clientEntry = clientEntry.Replace(nbox2[4], "ONEWAYS");
                                        dbclients[i] = clientEntry;

                                        
                                    }
                                    if (nbox2[4] == usbkdnr && StringHelper.Left(nbox2[3], 3) != "AXO")
                                    {
                                        dbclients[i] = clientEntry;

                                       
                                    }
                                    if (usbkdnr == "")
                                    {
                                        if (nbox2[4] == USBDEVINFO.variablen.usbkdnr && StringHelper.Left(nbox2[3], 3) == "AXO")
                                        {
                                            clientEntry = clientEntry.Replace(nbox2[4], "ONEWAYS");
                                        }
                                        dbclients[i] = clientEntry;

                                        

                                    }

                                    // Shares the counter i with the first pass, so group-derived
                                    // entries are appended after the direct ones.
                                    i++;
                                    Array.Resize(ref dbclients, i + 1);
                                }
                            }

                        }
                    }
                }
                else
                {
                    // Unlike the group-rights query, a failed membership query ends the process.
                    MetroFramework.MetroMessageBox.Show(Form.ActiveForm, manualIni.ReadIniValueUtf8("PIN", "msgBox_dberror"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                    Environment.Exit(1);
                }
                // The delegate captures count and increments it per element, so records are
                // numbered in their order after deduplication and before sorting.
                int count = 0;
                // Distinct keeps the first copy of a record reached both directly and through a
                // group; RemoveAll then drops the null slots. Example: ["b", null, "a", "b"]
                // becomes ["b", "a"], then ["b,0", "a,1"], then sorts to ["a,1", "b,0"].
                List<string> result = dbclients.Distinct().ToList();
                result.RemoveAll(string.IsNullOrEmpty);
                dbclients = result.ToArray();
                dbclients = Array.ConvertAll(dbclients, delegate(string s) { return s + "," + count++; });
                // Array.Sort uses the default string comparison, so the record text sets the order
                // and the appended number keeps each record's position from before the sort.
                Array.Sort(dbclients);





                return dbclients;
            }


            // STICK mode reads records from the INI file at kndpath, and the checksum test must
            // pass before anything is read.
            if (USBDEVINFO.variablen.appstart == "STICK")
            {
                // Starts with 1000 slots, but each accepted entry resizes the array to ikdn + 1.
                // Its final length is therefore one past the last accepted key, or 1000 nulls if
                // none was accepted.
                string[] nbox2 = new string[1000];

                //in case of file modification
                using (MD5 md52 = MD5.Create())
                {
                    using (FileStream stream2 = File.OpenRead(USBDEVINFO.variablen.kndpath))
                    {
                        // Hashes the file bytes and formats the hash as uppercase hex without
                        // dashes. It then appends localkey, hashes that string with HashHelper and
                        // compares the result with kndchecksum. Any change to the file without a
                        // matching checksum hides the form, shows the error and exits with code 1.
                        if (USBDEVINFO.variablen.kndchecksum != md5.ComputeHash(BitConverter.ToString(md52.ComputeHash(stream2)).Replace("-", "").ToUpper() + USBDEVINFO.variablen.localkey))
                        {
                            Form.ActiveForm.Visible = false;
                            MetroFramework.MetroMessageBox.Show(Form.ActiveForm, USBDEVINFO.variablen.kdninimsg, "INI-ERROR1", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                            Environment.Exit(1);
                        }
                    }
                }


                // The line count bounds the key scan: keys 0 through newread + 2 are tried. A
                // 10-line file probes keys "0" to "12", and any higher-numbered key is never read.
                int newread = File.ReadAllLines(USBDEVINFO.variablen.kndpath).Length;
                IniFile myreader = new IniFile(USBDEVINFO.variablen.kndpath);
                new IniFile(USBDEVINFO.variablen.kndpath + "lala");

                USBDEVINFO.variablen.custnr = 0;

                for (int ikdn = 0; ikdn <= newread + 2; ikdn++)
                {

                    // An entry counts only if its value is non-empty and the key "r" plus the same
                    // number holds the helper hash of the fixed salt string followed by that
                    // value. Entries that fail either test are skipped without notice.
                    if (myreader.ReadIniValue("clients", Convert.ToString(ikdn)) != "" && myreader.ReadIniValue("clients", "r" + Convert.ToString(ikdn)) == md5.ComputeHash("SALT_PLACEHOLDER" + myreader.ReadIniValue("clients", Convert.ToString(ikdn))))
                    {
                        temp = algo.algodec(arr[0], myreader.ReadIniValue("clients", Convert.ToString(ikdn)), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                        
                        readarray = temp;
                        string[] nbox = readarray.Split(',');
                        // Resizing before storing keeps index ikdn valid, and keys that are
                        // missing, rejected or filtered out leave null slots. Example: accepted
                        // keys 0 and 3 give a length-4 array with slots 1 and 2 null.
                        Array.Resize(ref nbox2, ikdn + 1);

                        // A record is kept when its field 4 equals usbkdnr, or always when usbkdnr
                        // is empty. The appended number is the INI key, not a running count.
                        if (nbox[4] == usbkdnr)
                        {
                            nbox2[ikdn] = temp + "," + ikdn;
                        
                        }

                        if (usbkdnr == "")
                        {
                            nbox2[ikdn] = temp + "," + ikdn;
                            
                        }
                    }
                }

                // Drops the null slots before sorting.
                List<string> result = nbox2.ToList();
                result.RemoveAll(string.IsNullOrEmpty);
                nbox2 = result.ToArray();
                Array.Sort(nbox2);

                // Clears grouparray in every case here, then refills it from the "groups" section
                // using the same key range and companion-hash rule with the "g" prefix.
                USBDEVINFO.variablen.grouparray.Clear();

                for (int ikdn = 0; ikdn <= newread + 2; ikdn++)
                {
                    if (myreader.ReadIniValue("groups", Convert.ToString(ikdn)) != "" && myreader.ReadIniValue("groups", "g" + Convert.ToString(ikdn)) == md5.ComputeHash("SALT_PLACEHOLDER" + myreader.ReadIniValue("groups", Convert.ToString(ikdn))))
                    {
                        string groupkdn = "";
                        string clientlist = "";
                        
                        temp = algo.algodec(arr[0], myreader.ReadIniValue("groups", Convert.ToString(ikdn)), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                        

                        // Group records use '#' as separator and must have at least five fields.
                        // Fields 0 and 1 are stored, and field 4 equal to "1" sets the third
                        // grouparray field to "1".
                        string[] list_read = temp.Split('#');

                        string customergroup = "0";

                        if (list_read[4] == "1")
                        {
                            customergroup = "1";
                        }

                        groupkdn = list_read[0];
                        clientlist = list_read[1];


                        // Uses the same three-field comma shape as the TS branch's grouparray
                        // entries.
                        USBDEVINFO.variablen.grouparray.Add(groupkdn + "," + clientlist + "," + customergroup);
                    }

                }

                return nbox2;
            }

            // Reached only when appstart is neither "TS" nor "STICK".
            return null;
        }

        /// <summary>
        /// Variant of GetClientEntries that accepts every Clients row reached through a permission
        /// whose CLIENTID equals dbclient, instead of checking the row's ID against RECIPIENTID. It
        /// handles ONEWAYS for AXO entries by relabelling only, with no PIN lookup or lockedit
        /// update. The group handling and the STICK branch follow GetClientEntries.
        /// </summary>
        public Array GetClientEntriesByClient(string usbkdnr)
        {
            string write = USBDEVINFO.variablen.readclientscsnum;
            string[] arr = write.Split(',');
            string readarray;
            string[] dbclients = new string[0];

            string id;
            string temp;
            string temp2;
            string clientEntry;
            int i = 0;

            string ifallow;


            // TS mode runs the same two passes as GetClientEntries, sharing the counter i across
            // them.
            if (USBDEVINFO.variablen.appstart == "TS")
            {
                //read clients from db

                dbclients = new string[10];

                id = "";
                temp = "";
                clientEntry = "";
                i = 0;

                // Unlike GetClientEntries, lockedit is not reset here.
                USBDEVINFO.variablen.custnr = 0;


                temp = con.ExecuteQuery("Select * from Rechte_Clients where Rechte_Clients.ALLOW = '1' and Rechte_Clients.CLIENTID = '" + SqlText(USBDEVINFO.variablen.dbclient) + "'");

                //execute SELECT query
                if (temp == "OK")
                {
                    foreach (DataRow myRow3 in USBDEVINFO.variablen.ds.Tables[0].Rows)
                    {
                        temp = con.ExecuteQuery("Select * from Clients where ID = '" + SqlText(myRow3["RECIPIENTID"].ToString()) + "'");

                        //execute SELECT query
                        if (temp == "OK")
                        {
                            foreach (DataRow myRow in USBDEVINFO.variablen.ds.Tables[0].Rows)
                            {
                                // Compares the permission's CLIENTID with dbclient, which the
                                // query already filtered on. Any Clients row longer than six
                                // characters reached this way is therefore decoded.
                                if (myRow["CLIENT"].ToString().Length > 6 && myRow3["ALLOW"].ToString() == "1" && myRow3["CLIENTID"].ToString() == USBDEVINFO.variablen.dbclient)
                                {
                                    clientEntry = algo.algodec(arr[0], myRow["CLIENT"].ToString(), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");

                                    readarray = clientEntry;
                                    string[] nbox2 = readarray.Split(',');

                                    // Three separate checks may each write slot i. The
                                    // empty-filter check runs last, so when usbkdnr is "" every
                                    // decoded entry is stored.
                                    if (usbkdnr == "ONEWAYS" && nbox2[4] == USBDEVINFO.variablen.usbkdnr && StringHelper.Left(nbox2[3], 3) == "AXO")
                                    {
                                        clientEntry = clientEntry.Replace(nbox2[4], "ONEWAYS");
                                        dbclients[i] = clientEntry;
                                    }
                                    if (nbox2[4] == usbkdnr && StringHelper.Left(nbox2[3], 3) != "AXO")
                                    {
                                        dbclients[i] = clientEntry;
                                    }
                                    if (usbkdnr == "")
                                    {
                                        if (nbox2[4] == USBDEVINFO.variablen.usbkdnr && StringHelper.Left(nbox2[3], 3) == "AXO")
                                        {
                                            clientEntry = clientEntry.Replace(nbox2[4], "ONEWAYS");
                                        }
                                        dbclients[i] = clientEntry;
                                    }

                                    // Counts every decoded row; the unused null slots are removed
                                    // after deduplication.
                                    i++;
                                    Array.Resize(ref dbclients, i + 1);
                                }
                            }
                        }
                    }
                }
                else
                {
                    MetroFramework.MetroMessageBox.Show(Form.ActiveForm, manualIni.ReadIniValueUtf8("PIN", "msgBox_dberror"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                    Environment.Exit(1);
                }


                // Same group-rights query as in GetClientEntries; grouparray is left as it was if
                // the query fails.
                temp2 = con.ExecuteQuery("Select * from Groups,Rechte_Groups where Rechte_Groups.CLIENTID = '" + SqlText(USBDEVINFO.variablen.dbclient) + "'");

                //execute SELECT query
                if (temp2 == "OK")
                {
                    USBDEVINFO.variablen.grouparray.Clear();

                    foreach (DataRow myRow3 in USBDEVINFO.variablen.ds.Tables[0].Rows)
                    {
                        if (Convert.ToInt32(myRow3["ALLOW"].ToString()) > 0 && myRow3["ID"].ToString() == myRow3["GROUPID"].ToString())
                        {
                            ifallow = "0";
                            if (myRow3["ALLOW"].ToString() == "3" || myRow3["ALLOW"].ToString() == "5")
                            {
                                ifallow = "1";
                            }

                            id = myRow3["clientid"].ToString();

                            temp = myRow3["name"].ToString();
                            temp2 = myRow3["client"].ToString();

                            USBDEVINFO.variablen.grouparray.Add(temp + "," + temp2 + "," + ifallow);
                        }
                    }
                }

                //reading group,if client is in group!
                temp2 = con.ExecuteQuery("Select * from Groups where Groups.clients LIKE '%," + SqlText(USBDEVINFO.variablen.dbclient) + ",%' or Groups.clients LIKE '%," + SqlText(USBDEVINFO.variablen.dbclient) + "' or Groups.clients LIKE '" + SqlText(USBDEVINFO.variablen.dbclient) + ",%' or Groups.clients = '" + SqlText(USBDEVINFO.variablen.dbclient) + "'");

                //execute SELECT query
                if (temp2 == "OK")
                {
                    // Membership pass as in GetClientEntries: each matching group's allowed
                    // clients are decoded and filtered by usbkdnr, and a failed membership query
                    // exits.
                    foreach (DataRow myRow3 in USBDEVINFO.variablen.ds.Tables[0].Rows)
                    {
                        id = myRow3["clientid"].ToString();

                        temp = con.ExecuteQuery("Select * from Clients,Rechte_Clients where Rechte_Clients.ALLOW = '1' and Rechte_Clients.CLIENTID = '" + SqlText(id) + "'");

                        if (temp == "OK")
                        {
                            foreach (DataRow myRow2 in USBDEVINFO.variablen.ds.Tables[0].Rows)
                            {
                                if (myRow2["ALLOW"].ToString() == "1" && myRow2["ID"].ToString() == myRow2["CLIENTID"].ToString())
                                {
                                    clientEntry = algo.algodec(arr[0], myRow2["CLIENT"].ToString(), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");

                                    readarray = clientEntry;
                                    string[] nbox2 = readarray.Split(',');

                                    if (usbkdnr == "ONEWAYS" && nbox2[4] == USBDEVINFO.variablen.usbkdnr && StringHelper.Left(nbox2[3], 3) == "AXO")
                                    {
                                        clientEntry = clientEntry.Replace(nbox2[4], "ONEWAYS");
                                        dbclients[i] = clientEntry;
                                    }
                                    if (nbox2[4] == usbkdnr && StringHelper.Left(nbox2[3], 3) != "AXO")
                                    {
                                        dbclients[i] = clientEntry;
                                    }
                                    if (usbkdnr == "")
                                    {
                                        if (nbox2[4] == USBDEVINFO.variablen.usbkdnr && StringHelper.Left(nbox2[3], 3) == "AXO")
                                        {
                                            clientEntry = clientEntry.Replace(nbox2[4], "ONEWAYS");
                                        }
                                        dbclients[i] = clientEntry;
                                    }

                                    i++;
                                    Array.Resize(ref dbclients, i + 1);
                                }
                            }
                        }
                    }
                }
                else
                {
                    MetroFramework.MetroMessageBox.Show(Form.ActiveForm, manualIni.ReadIniValueUtf8("PIN", "msgBox_dberror"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                    Environment.Exit(1);
                }
                // Deduplicates, drops nulls, numbers and sorts the records the same way as
                // GetClientEntries.
                int count = 0;
                List<string> result = dbclients.Distinct().ToList();
                result.RemoveAll(string.IsNullOrEmpty);
                dbclients = result.ToArray();
                dbclients = Array.ConvertAll(dbclients, delegate(string s) { return s + "," + count++; });
                Array.Sort(dbclients);

                return dbclients;
            }


            // The STICK path matches GetClientEntries apart from the error caption.
            if (USBDEVINFO.variablen.appstart == "STICK")
            {
                string[] nbox2 = new string[1000];

                //in case of file modification
                using (MD5 md52 = MD5.Create())
                {
                    using (FileStream stream2 = File.OpenRead(USBDEVINFO.variablen.kndpath))
                    {
                        // Same checksum test over the file bytes plus localkey; a mismatch ends
                        // the process.
                        if (USBDEVINFO.variablen.kndchecksum != md5.ComputeHash(BitConverter.ToString(md52.ComputeHash(stream2)).Replace("-", "").ToUpper() + USBDEVINFO.variablen.localkey))
                        {
                            Form.ActiveForm.Visible = false;
                            MetroFramework.MetroMessageBox.Show(Form.ActiveForm, USBDEVINFO.variablen.kdninimsg, "INI-ERROR2", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                            Environment.Exit(1);
                        }
                    }
                }

                int newread = File.ReadAllLines(USBDEVINFO.variablen.kndpath).Length;
                IniFile myreader = new IniFile(USBDEVINFO.variablen.kndpath);

                USBDEVINFO.variablen.custnr = 0;

                // Same key scan from 0 to newread + 2 with the "r" companion-hash rule; each kept
                // record gets its INI key appended.
                for (int ikdn = 0; ikdn <= newread + 2; ikdn++)
                {
                    if (myreader.ReadIniValue("clients", Convert.ToString(ikdn)) != "" && myreader.ReadIniValue("clients", "r" + Convert.ToString(ikdn)) == md5.ComputeHash("SALT_PLACEHOLDER" + myreader.ReadIniValue("clients", Convert.ToString(ikdn))))
                    {
                        temp = algo.algodec(arr[0], myreader.ReadIniValue("clients", Convert.ToString(ikdn)), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");

                        readarray = temp;
                        string[] nbox = readarray.Split(',');
                        Array.Resize(ref nbox2, ikdn + 1);

                        if (nbox[4] == usbkdnr)
                        {
                            nbox2[ikdn] = temp + "," + ikdn;
                        }

                        if (usbkdnr == "")
                        {
                            nbox2[ikdn] = temp + "," + ikdn;
                        }
                    }
                }

                List<string> result = nbox2.ToList();
                result.RemoveAll(string.IsNullOrEmpty);
                nbox2 = result.ToArray();
                Array.Sort(nbox2);

                // Rebuilds grouparray from the groups section as GetClientEntries does.
                USBDEVINFO.variablen.grouparray.Clear();

                for (int ikdn = 0; ikdn <= newread + 2; ikdn++)
                {
                    if (myreader.ReadIniValue("groups", Convert.ToString(ikdn)) != "" && myreader.ReadIniValue("groups", "g" + Convert.ToString(ikdn)) == md5.ComputeHash("SALT_PLACEHOLDER" + myreader.ReadIniValue("groups", Convert.ToString(ikdn))))
                    {
                        string groupkdn = "";
                        string clientlist = "";

                        temp = algo.algodec(arr[0], myreader.ReadIniValue("groups", Convert.ToString(ikdn)), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");

                        string[] list_read = temp.Split('#');

                        string customergroup = "0";

                        if (list_read[4] == "1")
                        {
                            customergroup = "1";
                        }

                        groupkdn = list_read[0];
                        clientlist = list_read[1];

                        USBDEVINFO.variablen.grouparray.Add(groupkdn + "," + clientlist + "," + customergroup);
                    }
                }

                return nbox2;
            }

            // Null for unknown modes.
            return null;
        }

        /// <summary>
        /// Returns firm records as a string array typed as Array, each with its position appended.
        /// In TS mode the list starts with the synthetic entry "ONEWAYS,ONEWAYS,ONEWAYS,0" and
        /// continues with firms permitted to dbclient, deduplicated by their field 1. In STICK mode
        /// it holds each valid "firm" entry of the INI file, sorted.
        /// </summary>
        public Array GetFirmEntries()
        {
            string write = USBDEVINFO.variablen.readclientscsnum;
            string[] arr = write.Split(',');
            string readarray;
            string acc_readarray;

            string alreadyListed;
            string temp;
        
            string clientEntry;

            int i2 = 0;


            string[] acc_arr;
            string[] acc_arr2;
            string temp3;


            // acc_arr holds the returned records and acc_arr2 holds the matching field 1 values
            // used to detect duplicates. Both grow by one for each accepted firm.
            if (USBDEVINFO.variablen.appstart == "TS")
            {
                acc_arr = new string[1];

                acc_arr2 = new string[1];

                acc_arr[0] = "";

                acc_arr2[0] = "";
               
                i2 = 0;

              
                Array.Resize(ref acc_arr2, i2 + 1);
                Array.Resize(ref acc_arr, i2 + 1);
                // Seeds slot 0 with the ONEWAYS entry. Its field 1 "ONEWAYS" also keeps any firm
                // with that field 1 value out of the list.
                acc_arr2[i2] = "ONEWAYS";
                acc_arr[i2] = "ONEWAYS,ONEWAYS,ONEWAYS," + i2;


                i2++;

                // owid records the index of the ONEWAYS entry, which is 0 here.
                USBDEVINFO.variablen.owid = i2 - 1;


                USBDEVINFO.variablen.custnr = 0;


                temp = con.ExecuteQuery("Select * from Rechte_Clients where Rechte_Clients.ALLOW = '1' and Rechte_Clients.CLIENTID = '" + SqlText(USBDEVINFO.variablen.dbclient) + "'");

                //execute SELECT query
                if (temp == "OK")
                {
                    foreach (DataRow myRow3 in USBDEVINFO.variablen.ds.Tables[0].Rows)
                    {
                        temp3 = con.ExecuteQuery("Select * from Clients where ID = '" + SqlText(myRow3["RECIPIENTID"].ToString()) + "'");

                        //execute SELECT query
                        if (temp3 == "OK")
                        {
                            foreach (DataRow myRow in USBDEVINFO.variablen.ds.Tables[0].Rows)
                            {
                                if (myRow["CLIENT"].ToString().Length > 6 && myRow3["ALLOW"].ToString() == "1" && myRow3["CLIENTID"].ToString() == USBDEVINFO.variablen.dbclient)
                                {
                                    clientEntry = algo.algodec(arr[0], myRow["CLIENT"].ToString(), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                                    readarray = clientEntry;
                                    string[] nbox2 = readarray.Split(',');
                                }
                            }
                        }
                    }
                }


                // Joined company rows are kept when ALLOW is "1", the row's ID equals FIRMID and
                // CLIENTID equals dbclient.
                temp3 = con.ExecuteQuery("Select * from Rechte_Company,Company where Rechte_Company.ALLOW = '1' and Rechte_Company.CLIENTID = '" + SqlText(USBDEVINFO.variablen.dbclient) + "'");

                //execute SELECT query
                if (temp3 == "OK")
                {
                    foreach (DataRow myRow3x in USBDEVINFO.variablen.ds.Tables[0].Rows)
                    {
                        alreadyListed = "0";

                        if (myRow3x["ALLOW"].ToString() == "1" && myRow3x["ID"].ToString() == myRow3x["FIRMID"].ToString() && myRow3x["CLIENTID"].ToString() == USBDEVINFO.variablen.dbclient)
                        {
                            // Decodes the FIRM column; field 1 of the result is the deduplication
                            // key.
                            temp = algo.algodec(arr[0], myRow3x["FIRM"].ToString(), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");


                            acc_readarray = temp;
                            string[] firmbox = acc_readarray.Split(',');

                            //check if firm is already listed
                            foreach (string s in acc_arr2)
                            {
                                // Any earlier firm, or the ONEWAYS seed, with the same field 1
                                // marks this one as already listed. Example: firms "x,F1,..." and
                                // then "y,F1,..." keep only the first.
                                if (s == firmbox[1])
                                {
                                    alreadyListed = "1";
                                }
                            }

                            if (alreadyListed == "0")
                            {

                                // Grows both arrays together so index i2 stays aligned; the
                                // appended i2 is the record's position in the returned list.
                                Array.Resize(ref acc_arr2, i2 + 1);
                                Array.Resize(ref acc_arr, i2 + 1);
                                acc_arr2[i2] = firmbox[1];

                                acc_arr[i2] = acc_readarray + "," + i2;
                            
                              

                                i2++;
                            }




                        }
                    }
                }
                else
                {
                    // A failed firm query is fatal, as in the client loaders.
                    MetroFramework.MetroMessageBox.Show(Form.ActiveForm, manualIni.ReadIniValueUtf8("PIN", "msgBox_dberror"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                    Environment.Exit(1);
                }
                // TS mode does not sort, so the ONEWAYS entry stays first and the firms keep query
                // order.
                List<string> result = acc_arr.ToList();
                result.RemoveAll(string.IsNullOrEmpty);
                acc_arr = result.ToArray();


                return acc_arr;
            }

            // STICK mode runs the checksum test, then reads the "firm" section using the "f"
            // companion-hash rule.
            if (USBDEVINFO.variablen.appstart == "STICK")
            {
                //in case of file modification
                using (MD5 md52 = MD5.Create())
                {
                    using (FileStream stream2 = File.OpenRead(USBDEVINFO.variablen.kndpath))
                    {
                        if (USBDEVINFO.variablen.kndchecksum != md5.ComputeHash(BitConverter.ToString(md52.ComputeHash(stream2)).Replace("-", "").ToUpper() + USBDEVINFO.variablen.localkey))
                        {
                            Form.ActiveForm.Visible = false;
                            MetroFramework.MetroMessageBox.Show(Form.ActiveForm, USBDEVINFO.variablen.kdninimsg, "INI-ERROR3", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                            Environment.Exit(1);
                        }
                    }
                }
                int newread = File.ReadAllLines(USBDEVINFO.variablen.kndpath).Length;
                // Sized to the file's line count. Entries are stored at their INI key index, so
                // each accepted key must be below that count.
                acc_arr = new string[newread];
                IniFile myreader = new IniFile(USBDEVINFO.variablen.kndpath);

                USBDEVINFO.variablen.custnr = 0;

                for (int iknd = 0; iknd <= newread + 2; iknd++)
                {

                    if (myreader.ReadIniValue("firm", Convert.ToString(iknd)) != "" && myreader.ReadIniValue("firm", "f" + Convert.ToString(iknd)) == md5.ComputeHash("SALT_PLACEHOLDER" + myreader.ReadIniValue("firm", Convert.ToString(iknd))))
                    {
                        temp = algo.algodec(arr[0], myreader.ReadIniValue("firm", Convert.ToString(iknd)), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
                        
                        readarray = temp;
                        string[] nbox = readarray.Split(',');

                        // Stores the decoded record with its INI key appended.
                        acc_arr[iknd] = temp + "," + iknd;
                    }
                }
                // Removes the empty slots, then sorts by record text.
                List<string> result = acc_arr.ToList();
                result.RemoveAll(string.IsNullOrEmpty);
                acc_arr = result.ToArray();

                Array.Sort(acc_arr);
                return acc_arr;
            }

            return null;
        }

        /// <summary>
        /// Returns one firm's passphrase history as a single comma-joined string, or null for
        /// unknown modes. An empty history gives an empty string.
        /// </summary>
        public string GetPassphraseHistory(string clifirmid)
        {
            // Takes the first algodec argument from encryptnum, whereas the other loaders use
            // readclientscsnum.
            string write = USBDEVINFO.variablen.encryptnum;
            string[] arr = write.Split(',');
          
            string readarray;

            string dbppstring;

           
            string temp;
          
            int i2 = 0;

            string[] passphrases = new string[0];

            if (USBDEVINFO.variablen.appstart == "TS")
            {
                passphrases = new string[1];
              
                i2 = 0;



                USBDEVINFO.variablen.custnr = 0;

                // Every Pp_History row of the firm contributes its pp column in query order; TS
                // mode applies no decoding.
                temp = con.ExecuteQuery("Select * from Pp_History where Pp_History.CompanyID ='" + SqlText(clifirmid) + "'");

                //execute SELECT query
                if (temp == "OK")
                {
                    foreach (DataRow myRow3 in USBDEVINFO.variablen.ds.Tables[0].Rows)
                    {
                        // Grows by one per row. The initial single null slot is replaced by the
                        // first row, or removed below if no row exists.
                        Array.Resize(ref passphrases, i2 + 1);
                        passphrases[i2] = myRow3["pp"].ToString();
                        i2++;
                    }
                }
                else
                {
                    // A failed history query is fatal.
                    MetroFramework.MetroMessageBox.Show(Form.ActiveForm, manualIni.ReadIniValueUtf8("PIN", "msgBox_dberror"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
                    Environment.Exit(1);
                }

                List<string> result = passphrases.ToList();
                result.RemoveAll(string.IsNullOrEmpty);
                passphrases = result.ToArray();


                // TS results are joined unsorted: rows "p2" then "p1" give "p2,p1".
                dbppstring = string.Join(",", passphrases);
                return dbppstring;
            }

            // STICK mode reads the PPHISTORY section after the checksum test. These entries have
            // no companion hash and are decoded with localkey rather than the session password.
            if (USBDEVINFO.variablen.appstart == "STICK")
            {
                //in case of file modification
                using (MD5 md52 = MD5.Create())
                {
                    using (FileStream stream2 = File.OpenRead(USBDEVINFO.variablen.kndpath))
                    {
                        if (USBDEVINFO.variablen.kndchecksum != md5.ComputeHash(BitConverter.ToString(md52.ComputeHash(stream2)).Replace("-", "").ToUpper() + USBDEVINFO.variablen.localkey))
                        {
                            Form.ActiveForm.Visible = false;
                            MetroFramework.MetroMessageBox.Show(Form.ActiveForm, USBDEVINFO.variablen.kdninimsg, "INI-ERROR4", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
                            Environment.Exit(1);
                        }
                    }
                }

                int newread = File.ReadAllLines(USBDEVINFO.variablen.kndpath).Length;
                // Sized to the line count; passphrases are stored at their INI key index.
                passphrases = new string[newread];
                IniFile myreader = new IniFile(USBDEVINFO.variablen.kndpath);

                USBDEVINFO.variablen.custnr = 0;

                for (int iknd = 0; iknd <= newread + 2; iknd++)
                {

                    if (myreader.ReadIniValue("PPHISTORY", Convert.ToString(iknd)) != "")
                    {
                        // Each entry decodes to comma fields: field 1 is compared with clifirmid,
                        // and field 0 is the passphrase that is kept.
                        string who = algo.algodec(arr[0], myreader.ReadIniValue("PPHISTORY", Convert.ToString(iknd)), USBDEVINFO.variablen.localkey, "SALT_PLACEHOLDER", "", "");
                        string[] whob = who.Split(',');
                        if (whob[1] == clifirmid)
                        {
                            temp = algo.algodec(arr[0], myreader.ReadIniValue("PPHISTORY", Convert.ToString(iknd)), USBDEVINFO.variablen.localkey, "SALT_PLACEHOLDER", "", "");


                            readarray = temp;
                            string[] nbox = readarray.Split(',');

                            passphrases[iknd] = nbox[0];
                        }

                    }
                }

                List<string> result = passphrases.ToList();
                result.RemoveAll(string.IsNullOrEmpty);
                passphrases = result.ToArray();
               
                // Unlike TS mode, STICK results are sorted before joining, so entries "p2" and
                // "p1" give "p1,p2".
                Array.Sort(passphrases);
                    
                dbppstring = string.Join(",", passphrases);

                return dbppstring;
            }
            return null;
        }

        /// <summary>
        /// Escapes a value for placement inside a single-quoted SQL literal, doubling backslashes
        /// first and then single quotes; null becomes "". Example: O'Neil\x becomes O''Neil\\x.
        /// Every query in this class passes its variable parts through here.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
