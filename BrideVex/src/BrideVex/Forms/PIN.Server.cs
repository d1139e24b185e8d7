// Server mode ("TS") parts of the PIN form: finding the box on the network (BroadCastSend) and
// the PIN login against the Users table (TSBetrieb).
//
// Box finder (UDP, called by VerifyUserAccess, PIN.UserAccess.cs, with port 8097)
// ----------------------------------------------------------------------
// Request: the 16-byte finder packet the caller passes (PIN.UserAccess.cs:
//          00 00 00 00 00 00 43 6C 00 00 01 00 00 00 25 04), sent once as one datagram to
//          address:port from an unbound local port (0.0.0.0:any), broadcast allowed.
// Answer:  one datagram per box, sent back to the sender's address and port within
//          FinderAnswerTime (2 s). Layout:
//            bytes 0..15  the request packet, echoed unchanged (answers that do not start with
//                         the request are not finder answers and are ignored)
//            bytes 16..   UTF-8 text  "<BOXID>"  or  "<BOXID>;<SHOWNID>"
//                         (trailing NUL, CR, LF and spaces are ignored)
//          BOXID    the box id exactly as the box holds it (/etc/config/qnapid) and as the user
//                   typed it in the server settings (system.ini "ID="); VerifyUserAccess compares
//                   it case-sensitively with that ID and derives the database password from it.
//          SHOWNID  the id the box shows for itself; without it, BOXID is used.
//          The box's address is the answer's source address (its remote endpoint), not a field.
//          Example answer from 127.0.0.1: <16 request bytes> "Q123ABC"
// Result:  variablen.serverarr[i] = source IP (text), serveridorgarr[i] = BOXID,
//          serveridarr[i] = SHOWNID. The three arrays are replaced on every call by arrays exactly
//          as long as the number of distinct answers (same IP and BOXID count once, at most 100),
//          so the caller's loop over serverarr.Count() stays inside serveridorgarr. No answer,
//          no network or no finder address leaves them empty; the caller then keeps the SERVER of
//          system.ini.
//
// Setting: the environment variable ALNEVIA_BROADCAST names the address the finder packet goes
//          to (an IPv4/IPv6 address or a host name; default 255.255.255.255, the address the code
//          names). FinderBroadcastAddress() reads it; a value that cannot be resolved sends
//          nothing.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using App.Helpers;
using AlneViaUpdate;
using MetroFramework;
using USBDEVINFO;

namespace BrideVex.Forms
{
    public partial class PIN : MetroFramework.Forms.MetroForm
    {
        /// <summary>How long BroadCastSend collects answers after sending, in milliseconds.</summary>
        private const int FinderAnswerTime = 2000;

        /// <summary>Wrong PIN entries in a row after which a server-mode user is locked.</summary>
        private const int TsMaxPinTries = 3;

        /// <summary>
        /// The salt of Users.PIN = ComputeHash(salt + localkey + PIN), the same as
        /// Pinchanger.ChangePin checks and writes in server mode.
        /// </summary>
        private const string TsPinSalt = "PIN_SALT_PLACEHOLDER";

        /// <summary>
        /// The address the box finder packet goes to: the environment variable ALNEVIA_BROADCAST
        /// (an address or a host name), else the limited broadcast 255.255.255.255. Returns null
        /// when the variable is set but names nothing that resolves, so nothing is sent.
        /// </summary>
        private static IPAddress FinderBroadcastAddress()
        {
            string setting = Environment.GetEnvironmentVariable("ALNEVIA_BROADCAST");
            if (string.IsNullOrWhiteSpace(setting))
            {
                return IPAddress.Broadcast;
            }

            IPAddress address;
            if (IPAddress.TryParse(setting.Trim(), out address))
            {
                return address;
            }

            try
            {
                IPAddress[] found = Dns.GetHostAddresses(setting.Trim());
                IPAddress v4 = found.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
                return v4 ?? found.FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Sends the box finder packet to address:port by UDP and collects the answers for
        /// FinderAnswerTime into variablen.serverarr / serveridarr / serveridorgarr (format at the
        /// top of this file). Network errors end the collection; what was collected is kept.
        /// </summary>
        private void BroadCastSend(byte[] packet, IPAddress address, int port)
        {
            List<string> servers = new List<string>();
            List<string> shownIds = new List<string>();
            List<string> boxIds = new List<string>();

            if (packet != null && address != null)
            {
                try
                {
                    using (UdpClient finder = new UdpClient(new IPEndPoint(address.AddressFamily == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0)))
                    {
                        finder.EnableBroadcast = true;
                        finder.Send(packet, packet.Length, new IPEndPoint(address, port));

                        DateTime end = DateTime.UtcNow.AddMilliseconds(FinderAnswerTime);
                        while (servers.Count < 100)
                        {
                            int left = (int)(end - DateTime.UtcNow).TotalMilliseconds;
                            if (left <= 0 || !finder.Client.Poll(left * 1000, SelectMode.SelectRead))
                            {
                                break;
                            }

                            IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
                            byte[] answer;
                            try
                            {
                                answer = finder.Receive(ref from);
                            }
                            catch (SocketException ex)
                            {
                                // Windows reports an ICMP "port unreachable" of the request as a
                                // reset on the next receive; other boxes may still answer.
                                if (ex.SocketErrorCode == SocketError.ConnectionReset || ex.SocketErrorCode == SocketError.ConnectionRefused)
                                {
                                    continue;
                                }
                                break;
                            }

                            string[] ids = ReadFinderAnswer(packet, answer);
                            if (ids == null)
                            {
                                continue;
                            }

                            string ip = from.Address.IsIPv4MappedToIPv6 ? from.Address.MapToIPv4().ToString() : from.Address.ToString();
                            bool known = false;
                            for (int i = 0; i < servers.Count; i++)
                            {
                                if (servers[i] == ip && boxIds[i] == ids[0])
                                {
                                    known = true;
                                }
                            }
                            if (!known)
                            {
                                servers.Add(ip);
                                boxIds.Add(ids[0]);
                                shownIds.Add(ids[1]);
                            }
                        }
                    }
                }
                catch (SocketException)
                {
                    // No route for the broadcast, no network: no box answers.
                }
                catch (ObjectDisposedException)
                {
                }
            }

            variablen.serverarr = servers.ToArray();
            variablen.serveridarr = shownIds.ToArray();
            variablen.serveridorgarr = boxIds.ToArray();
        }

        /// <summary>
        /// { BOXID, SHOWNID } of one finder answer, or null when the datagram is not an answer to
        /// request (see the top of this file).
        /// </summary>
        private static string[] ReadFinderAnswer(byte[] request, byte[] answer)
        {
            if (answer == null || answer.Length <= request.Length)
            {
                return null;
            }
            for (int i = 0; i < request.Length; i++)
            {
                if (answer[i] != request[i])
                {
                    return null;
                }
            }

            string text = Encoding.UTF8.GetString(answer, request.Length, answer.Length - request.Length).Trim('\0', '\r', '\n', ' ');
            string[] fields = text.Split(';');
            string boxId = fields[0].Trim();
            if (boxId == "")
            {
                return null;
            }
            string shownId = fields.Length > 1 && fields[1].Trim() != "" ? fields[1].Trim() : boxId;
            return new string[] { boxId, shownId };
        }

        /// <summary>
        /// Server-mode login, run by ProcessEnterAction on Enter or the login tile. Reads the
        /// Users row of the logged-in Windows user and the user's own Clients record (its stick id
        /// is this user's localkey). Not registered (no CUST, no own record) → REG; locked
        /// (ERRLOG at TsMaxPinTries or more) → Freischaltung; the typed PIN checked against
        /// Users.PIN: right → ERRLOG back to 0, the main window's variablen filled and the main
        /// window started; wrong → ERRLOG + 1, and the try that reaches TsMaxPinTries locks and
        /// ends the program (the next start offers Freischaltung).
        /// </summary>
        private void TSBetrieb()
        {
            Database db = new Database();
            HashHelper hashHelper = new HashHelper();

            string userId = "";
            string clientId = "";
            string cust = "";
            string storedPin = "";
            int errlog = 0;
            bool found = false;

            string status = db.ExecuteQuery("Select * from Users where LOGINNAME = '" + EscapeSqlValue(variablen.loginname) + "'");
            if (status != "OK")
            {
                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgBox_dberror") + "\r\n#PIN0000002", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, variablen.buttons);
                Environment.Exit(1);
            }
            foreach (DataRow row in variablen.ds.Tables[0].Rows)
            {
                found = true;
                userId = row["ID"].ToString();
                clientId = row["CLIENTS"].ToString().Trim();
                cust = row["CUST"].ToString().Trim();
                storedPin = row["PIN"].ToString().Trim();
                // An empty (NULL) ERRLOG counts as no wrong try.
                if (!int.TryParse(row["ERRLOG"].ToString().Trim(), out errlog))
                {
                    errlog = 0;
                }
            }
            if (!found)
            {
                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgBox_dberror") + "\n#NOTINDB001", "!", MessageBoxButtons.OK, MessageBoxIcon.Warning, variablen.buttons);
                Environment.Exit(1);
            }

            variablen.dbID = userId;
            variablen.dbclient = clientId;

            string[] ownRecord = ReadOwnClientRecord(db, clientId);

            // Not registered: the administrator has not finished this user (no CUST, no own
            // contact record with a stick id).
            if (cust == "" || ownRecord == null)
            {
                StartFormThread(ThreadProcReg);
                this.Close();
                return;
            }

            variablen.localkey = ownRecord[3].Trim();
            variablen.localkeyorg = variablen.localkey;

            if (errlog >= TsMaxPinTries)
            {
                StartFormThread(ThreadProcFreischaltung);
                this.Close();
                return;
            }

            string typedPin = pinTextBox.Text;
            if (typedPin == "")
            {
                pinTextBox.Focus();
                return;
            }

            bool pinOk = storedPin != "" && string.Equals(storedPin, hashHelper.ComputeHash(TsPinSalt + variablen.localkey + typedPin), StringComparison.OrdinalIgnoreCase);

            if (pinOk)
            {
                if (errlog != 0)
                {
                    status = db.ExecuteQuery("Update Users set ERRLOG = '0' where ID = '" + EscapeSqlValue(variablen.dbID) + "'");
                    if (status != "OK")
                    {
                        MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgBox_dberror") + "\r\n#PIN0000003", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, variablen.buttons);
                        Environment.Exit(1);
                    }
                }
                variablen.counter = 0;

                PrepareServerSession(db, ownRecord);

                StartMainFormThread();
                this.Close();
                return;
            }

            int tries = errlog + 1;
            status = db.ExecuteQuery("Update Users set ERRLOG = '" + tries + "' where ID = '" + EscapeSqlValue(variablen.dbID) + "'");
            if (status != "OK")
            {
                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgBox_dberror") + "\r\n#PIN0000003", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, variablen.buttons);
                Environment.Exit(1);
            }

            pinTextBox.Text = "";

            if (tries >= TsMaxPinTries)
            {
                // Locked in the database; the form counts down and ends as in key mode.
                pinTextBox.Enabled = false;
                loginTile.Enabled = false;
                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgBox_pinlockedts"), "LOCKED", MessageBoxButtons.OK, MessageBoxIcon.Hand, variablen.buttons);
                remainingAttempts = 3;
                lockTimer.Start();
                return;
            }

            MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgBox_wrongpin") + " " + (TsMaxPinTries - tries), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, variablen.buttons);
            pinTextBox.Focus();
        }

        /// <summary>
        /// The logged-in user's own contact record (Clients row Users.CLIENTS), decrypted as
        /// ClientRecordLoader reads Clients.CLIENT: last name, first name, version, stick id,
        /// customer no., e-mail. Null when there is no such record or it has no stick id. A
        /// database error or a record that cannot be read ends the program with a message.
        /// </summary>
        private string[] ReadOwnClientRecord(Database db, string clientId)
        {
            if (clientId == "")
            {
                return null;
            }

            string status = db.ExecuteQuery("Select * from Clients where ID = '" + EscapeSqlValue(clientId) + "'");
            if (status != "OK")
            {
                MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgBox_dberror") + "\r\n#PIN0000002", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, variablen.buttons);
                Environment.Exit(1);
            }

            string encrypted = "";
            foreach (DataRow row in variablen.ds.Tables[0].Rows)
            {
                encrypted = row["CLIENT"].ToString();
            }
            // ClientRecordLoader skips records of 6 characters or less as empty.
            if (encrypted.Length <= 6)
            {
                return null;
            }

            string[] fields = null;
            try
            {
                string[] codes = variablen.readclientscsnum.Split(',');
                string plain = new Algo.GetAlgorithm().algodec(codes[0], encrypted, variablen.password, "SALT_PLACEHOLDER", "", "");
                fields = plain.Split(',');
            }
            catch (Exception)
            {
                fields = null;
            }
            if (fields == null || fields.Length < 5)
            {
                MetroMessageBox.Show(this, variablen.pinlicerror + "\n\n#PIN0000004", "!", MessageBoxButtons.OK, MessageBoxIcon.Warning, variablen.buttons);
                Environment.Exit(1);
            }

            if (fields[3].Trim() == "")
            {
                return null;
            }
            return fields;
        }

        /// <summary>
        /// Fills what the main window reads after a server-mode login (the key-mode login takes
        /// the same values from the key): customer number, own name and e-mail, the own company's
        /// name and passphrase, flags, and the working folders under the user folder.
        /// </summary>
        private void PrepareServerSession(Database db, string[] ownRecord)
        {
            // Customer number of this box (System.KDNR, read by VerifyUserAccess), else the one in
            // the own record; companies chosen later replace usbkdnr, usbkdnrbkp restores it.
            variablen.usbkdnr = string.IsNullOrEmpty(variablen.dbKDNR) ? ownRecord[4].Trim() : variablen.dbKDNR.Trim();
            variablen.usbkdnrbkp = variablen.usbkdnr;
            // "last name,first name" as the key's own contact row gives it.
            variablen.currentuser = ownRecord[0] + "," + ownRecord[1];
            variablen.memail = ownRecord.Length > 5 ? ownRecord[5] : "";

            variablen.localpp = "";
            if (variablen.firmname == null)
            {
                variablen.firmname = "";
            }
            try
            {
                string status = db.ExecuteQuery("Select * from Rechte_Company,Company where Rechte_Company.ALLOW = '1' and Rechte_Company.CLIENTID = '" + EscapeSqlValue(variablen.dbclient) + "'");
                if (status == "OK")
                {
                    string[] codes = variablen.readclientscsnum.Split(',');
                    Algo.GetAlgorithm algo = new Algo.GetAlgorithm();
                    foreach (DataRow row in variablen.ds.Tables[0].Rows)
                    {
                        if (row["ID"].ToString() != row["FIRMID"].ToString())
                        {
                            continue;
                        }
                        // FIRM: name, customer no., passphrase.
                        string[] firm = algo.algodec(codes[0], row["FIRM"].ToString(), variablen.password, "SALT_PLACEHOLDER", "", "").Split(',');
                        if (firm.Length > 2 && firm[1] == variablen.usbkdnr)
                        {
                            variablen.firmname = firm[0];
                            variablen.localpp = firm[2];
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Without the own company the passphrase stays empty until a company is chosen.
            }
            variablen.localppbkp = variablen.localpp;

            // A server user is no master key: no contacts by key, no authentication files.
            variablen.usballow = "0";
            // No licence from a key in server mode.
            for (int i = 0; i < variablen.licensesplit.Length; i++)
            {
                if (variablen.licensesplit[i] == null)
                {
                    variablen.licensesplit[i] = "";
                }
            }

            if (string.IsNullOrEmpty(variablen.UserPath))
            {
                variablen.UserPath = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile) + "\\alneVia\\";
            }
            Directory.CreateDirectory(variablen.UserPath);

            if (variablen.supporter == null)
            {
                variablen.supporter = ",";
            }

            // Working folders of this Windows user (on a terminal server each user has their own).
            PrepareWorkingFolders();
        }

        /// <summary>Runs a form's Application.Run body on its own STA thread.</summary>
        private static void StartFormThread(ThreadStart formBody)
        {
            Thread t = new Thread(formBody);
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
        }
    }
}
