/*
 * Changes a user's PIN after checking the old one. Shared state in USBDEVINFO.variablen picks the
 * store: a MySQL Users row for appstart "TS", or an ini file for "STICK". PIN returns a status
 * string: "1" no PIN stored, "2" new PIN shorter than six characters, "4" new PIN and repetition
 * differ, "3" changed, "5" old PIN wrong, "6" old PIN wrong with the failure limit reached, and
 * "ERROR" for any other start mode. Checks run in that order: stored PIN, old PIN, length,
 * repetition. Stored PINs are hashes of a fixed prefix, the local key and the PIN, and database
 * failures show a message and end the process with exit code 1.
 */
#pragma warning disable
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.Sql;
using App.Helpers;
using MySql.Data.MySqlClient;
using System.Security.Cryptography;
using MetroFramework;
using AlneViaUpdate;

namespace Pinchanger
{
    public class ChangePin
    {
        public ChangePin()
        {

        }

        /// <summary>
        /// oldpin is compared by hash, and newpinwdh is the repetition, which must equal newpin
        /// exactly, case included.
        /// </summary>
        public string PIN(string oldpin, string newpin, string newpinwdh)
        {
            HashHelper hashHelper = new HashHelper();
            Database database = new Database();
            ManualIniFile manualIni = new ManualIniFile();
            string pin = "";
            int errorlog = 0;

            #region Vom Server
            if (USBDEVINFO.variablen.appstart == "TS")
            {
                // On "OK" the rows are read from the shared DataSet ds, not from buff. If several
                // rows come back, the last row's PIN and ERRLOG win, and an unparsable ERRLOG
                // leaves errorlog at 0.
                string buff = database.ExecuteQuery("Select * from Users where ID = '" + MySqlHelper.EscapeString(USBDEVINFO.variablen.dbID) + "'");
                if (buff == "OK")
                {
                    foreach (DataRow zeile in USBDEVINFO.variablen.ds.Tables[0].Rows)
                    {
                        pin = zeile["PIN"].ToString();
                        int.TryParse(zeile["ERRLOG"].ToString(), out errorlog);
                    }
                }
                else
                {
                    MetroMessageBox.Show(Form.ActiveForm, manualIni.ReadIniValueUtf8("PIN", "msgBox_dberror") + "\r\n#PIN0000001", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, USBDEVINFO.variablen.buttons);
                    // Exit(1) ends the process, so nothing after this line runs on a database
                    // error.
                    System.Environment.Exit(1);
                }
                if (pin == "")
                {
                    return "1";
                }
                else
                {
                    // The old PIN is hashed the same way the stored value was produced, and the
                    // two strings are compared.
                    if (pin == hashHelper.ComputeHash("PIN_SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + oldpin))
                    {
                        #region UpdatePin
                        // Length is checked before the repetition, so a short PIN that also
                        // mismatches reports "2".
                        if (newpin.Length >= 6)
                        {
                            if (newpin == newpinwdh)
                            {
                                // The same statement that stores the new hash also resets ERRLOG
                                // to 0.
                                buff = database.ExecuteQuery("Update Users set PIN = '" + hashHelper.ComputeHash("PIN_SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + newpin) + "', ERRLOG = '0' where ID = '" + MySqlHelper.EscapeString(USBDEVINFO.variablen.dbID) + "'");
                                if (buff != "OK")
                                {
                                    MetroMessageBox.Show(Form.ActiveForm, manualIni.ReadIniValueUtf8("PIN", "msgBox_dberror") + "\r\n#PIN0000001", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, USBDEVINFO.variablen.buttons);
                                    System.Environment.Exit(1);
                                }
                                return "3";
                            }
                            else
                            {
                                return "4";
                            }
                        }
                        else
                        {
                            return "2";
                        }
                        #endregion
                    }
                    else
                    {
                        // The shared counter is incremented and written as ERRLOG, replacing the
                        // stored value rather than adding to it.
                        USBDEVINFO.variablen.counter++;
                        buff = database.ExecuteQuery("Update Users set ERRLOG = '" + USBDEVINFO.variablen.counter + "' where ID = '" + MySqlHelper.EscapeString(USBDEVINFO.variablen.dbID) + "'");
                        if (buff != "OK")
                        {
                            MetroMessageBox.Show(Form.ActiveForm, manualIni.ReadIniValueUtf8("PIN", "msgBox_dberror") + "\r\n#PIN0000001", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, USBDEVINFO.variablen.buttons);
                            System.Environment.Exit(1);
                        }
                        // The decision uses errorlog as read before this attempt, not the new
                        // counter: a row holding ERRLOG 5 yields "6", and one holding 4 yields
                        // "5".
                        if (errorlog == 5)
                        {
                            return "6";
                        }
                        else
                        {
                            return "5";
                        }
                    }
                }
            }
            #endregion

            #region Vom Stick
            else if (USBDEVINFO.variablen.appstart == "STICK")
            {
                IniFile ini = new IniFile(USBDEVINFO.variablen.inipath);

                // On the stick, the PIN hash lives in key r4 of section system, and an empty value
                // there means no PIN is set.
                pin = ini.ReadIniValue("system", "r4");
                if (pin == "")
                {
                    return "1";
                }
                else
                {
                    if (pin == hashHelper.ComputeHash("PIN_SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + oldpin))
                    {
                        #region UpdatePin
                        if (newpin.Length >= 6)
                        {
                            if (newpin == newpinwdh)
                            {
                                // All nine keys r1 to r9 are rewritten. r4 gets the new PIN hash,
                                // and the other eight get hashes of random numbers from 0 to 9999
                                // in the same format, so every key changes on each successful
                                // change.
                                System.Random random = new System.Random();
                                IniFile ini2 = new IniFile(USBDEVINFO.variablen.inipath);
                                ini2.WriteIniValue("system", "r1", hashHelper.ComputeHash("PIN_SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + random.Next(10000)));
                                ini2.WriteIniValue("system", "r2", hashHelper.ComputeHash("PIN_SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + random.Next(10000)));
                                ini2.WriteIniValue("system", "r3", hashHelper.ComputeHash("PIN_SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + random.Next(10000)));
                                ini2.WriteIniValue("system", "r4", hashHelper.ComputeHash("PIN_SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + newpin));
                                ini2.WriteIniValue("system", "r5", hashHelper.ComputeHash("PIN_SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + random.Next(10000)));
                                ini2.WriteIniValue("system", "r6", hashHelper.ComputeHash("PIN_SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + random.Next(10000)));
                                ini2.WriteIniValue("system", "r7", hashHelper.ComputeHash("PIN_SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + random.Next(10000)));
                                ini2.WriteIniValue("system", "r8", hashHelper.ComputeHash("PIN_SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + random.Next(10000)));
                                ini2.WriteIniValue("system", "r9", hashHelper.ComputeHash("PIN_SALT_PLACEHOLDER" + USBDEVINFO.variablen.localkey + random.Next(10000)));
                                return "3";
                            }
                            else
                            {
                                return "4";
                            }
                        }
                        else
                        {
                            return "2";
                        }
                        #endregion
                    }
                    else
                    {
                        // Nothing is written to the ini here; only the in-memory counter grows.
                        // "6" comes back only when the counter equals exactly 5, so a later wrong
                        // attempt reports "5" again.
                        USBDEVINFO.variablen.counter++;
                        if (USBDEVINFO.variablen.counter == 5)
                        {
                            return "6";
                        }
                        else
                        {
                            return "5";
                        }
                    }
                }
            }
            #endregion

            else
            {
                // Any appstart other than "TS" or "STICK", including null, ends here.
                return "ERROR";
            }
        }
    }
}
