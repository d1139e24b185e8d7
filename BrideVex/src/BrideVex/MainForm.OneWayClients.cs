/*
 * Manages one-way client records in a database: saving new or edited entries, opening them for
 * editing, deleting them and starting exports, plus an update check and a brief inactive notice.
 * State is shared through USBDEVINFO.variablen. PersonListMouseDown stores the clicked row in
 * oweindex, EditClient sets oweedit to 1 and fills the edit fields from custarrayc2, and
 * SaveClient reads both to choose between updating and inserting. Each query goes through
 * database.ExecuteQuery, and rows are read from USBDEVINFO.variablen.ds after it returns "OK".
 * Writes to the Unused table switch dbname to "bloodbank" and then restore it.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Security.Cryptography;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Management;
using System.Linq;
using App.Helpers;
using AlneViaUpdate;

namespace BrideVex
{
	public partial class MainForm : MetroFramework.Forms.MetroForm
	{
		#region OneWayClients

		/// <summary>
		/// Components is disposed only on an explicit dispose and only when it was created;
		/// base.Dispose runs in every case so the form's own resources are released.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && Components != null) {
				Components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Null becomes an empty string before escaping, so callers can pass DataRow values or text
		/// fields directly; every value concatenated into the queries below goes through here.
		/// </summary>
		private static string SqlEscape(string value)
		{
			return MySql.Data.MySqlClient.MySqlHelper.EscapeString(value ?? "");
		}

		/// <summary>
		/// Saves the edit panel's fields, either updating the entry chosen in EditClient (oweedit
		/// == 1) or creating a new client and user, then refreshes the list.
		/// </summary>
		void SaveClient(object sender, EventArgs e)
		{
			int a = USBDEVINFO.variablen.oweindex;
			string c = "";
			string[] d = null;
			string mailadr = ImportSearchTextBox.Text;
			string[] adrsplit;

			// The later check adrsplit.Count() > 1 needs at least one '@': "a@b" splits into 2
			// parts and passes, "ab" gives 1 and the save is refused.
			adrsplit = mailadr.Split('@');

			if (USBDEVINFO.variablen.oweedit == 1) {
				// An entry is a comma list: fields 0 and 1 form the login name, which is stored as
				// "field0,field1,2"; field 3 holds the PIN after a three-character prefix; field 5
				// is the address.
				d = USBDEVINFO.variablen.custarrayc2[a].ToString().Split(',');

				string res;
				string clientQueryStatus;
				string keyList;

				// Finds the user, then its Clients row, decrypts CLIENT with the first key from
				// readclientscsnum and takes field 3 as onewayid; if several rows match, the last
				// one wins.
				res = database.ExecuteQuery("Select * from Users where Users.LOGINNAME = '" + SqlEscape(d[0]) + "," + SqlEscape(d[1]) + ",2'");
				if (res == "OK") {
					foreach (DataRow userRow in USBDEVINFO.variablen.ds.Tables[0].Rows) {
						clientQueryStatus = database.ExecuteQuery("Select * from Clients where Clients.ID = '" + SqlEscape(userRow["CLIENTS"].ToString()) + "'");
						if (clientQueryStatus == "OK") {
							foreach (DataRow clientRow in USBDEVINFO.variablen.ds.Tables[0].Rows) {
								keyList = USBDEVINFO.variablen.readclientscsnum;
								string[] keys = keyList.Split(',');

								string decryptedClient;

								decryptedClient = algorithm.algodec(keys[0], clientRow["CLIENT"].ToString(), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");

								USBDEVINFO.variablen.onewayid = decryptedClient.Split(',')[3];
							}
						}
					}
				}
			}
			// All four fields must be non-empty and the address must contain '@'; otherwise
			// msgBox_checkit is shown and nothing is written.
			if (BackupNameTextBox.Text != "" && PinTextBox.Text != "" && BackupPathTextBox.Text != "" && ImportSearchTextBox.Text != "" && adrsplit.Count() > 1) {
				string res;

				// SC comes from the last row of System. A non-OK result or any exception shows an
				// error and ends the process with exit code 1.
				res = database.ExecuteQuery("Select * from System");

				try {
					if (res == "OK") {
						foreach (DataRow rwo in USBDEVINFO.variablen.ds.Tables[0].Rows) {
							c = rwo["SC"].ToString();
						}
					} else {
						MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.dberror + "#DB00000001", "ERROR1", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
						Environment.Exit(1);
					}
				} catch {
					MetroFramework.MetroMessageBox.Show(this, USBDEVINFO.variablen.dberror + "#DB00000002", "ERROR2", MessageBoxButtons.OK, MessageBoxIcon.Warning, USBDEVINFO.variablen.buttons);
					Environment.Exit(1);
				}
				Random tbsc = new Random();
				AlneViaUpdate.RandomStringFactory helper = new AlneViaUpdate.RandomStringFactory();
				string cryto;
				// Joins SC, the trimmed onewayid, dbKDNR, a hash of SC and a hash of a random
				// number from 0 to 9999, so the encrypted text differs between saves; it is stored
				// as Users.CUST only for new entries.
				cryto = c + "," + USBDEVINFO.variablen.onewayid.Trim() + "," + USBDEVINFO.variablen.dbKDNR + "," + encoder.ComputeHash(c) + "," + encoder.ComputeHash((tbsc.Next(10000)).ToString());
				string daten = algorithm.algoenc(ConfigEntries[22], cryto, USBDEVINFO.variablen.password, "YOUR_SALT_HERE", "", "");

				// Six comma fields (path, name, Version, onewayid, dbKDNR, address) are encrypted
				// as Clients.CLIENT; index 3 is where SaveClient and DeleteClient read onewayid
				// after decrypting.
				string user = BackupPathTextBox.Text.Trim() + "," + BackupNameTextBox.Text.Trim() + "," + USBDEVINFO.variablen.Version + "," + USBDEVINFO.variablen.onewayid.Trim() + "," + USBDEVINFO.variablen.dbKDNR + "," + ImportSearchTextBox.Text.Trim();
				string userdaten = algorithm.algoenc(ConfigEntries[29], user, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");

				string dbsfirma = USBDEVINFO.variablen.dbname;

				// The Unused update runs against "bloodbank". It marks rows whose STICKS starts
				// with onewayid with FLAG 1 and this server's serverIDCheck, and then the company
				// database name is restored.
				USBDEVINFO.variablen.dbname = "bloodbank";

				database.ExecuteQuery("update Unused set Unused.FLAG = '1', Unused.KDID = '" + SqlEscape(USBDEVINFO.variablen.serverIDCheck) + "' where Unused.STICKS like '" + SqlEscape(USBDEVINFO.variablen.onewayid.Trim()) + "%'");

				USBDEVINFO.variablen.dbname = dbsfirma;

				if (USBDEVINFO.variablen.oweedit == 1) {
					// oweedit is cleared first, so the next save counts as new unless EditClient
					// runs again.
					USBDEVINFO.variablen.oweedit = 0;
					string id = "";
					int computereditor = 0;
					// setpin defaults to the stored PIN without its prefix. When the field
					// differs, Yes adopts the typed PIN and No keeps the stored one.
					string setpin = d[3].Substring(3);
					if (d[3].Substring(3) != PinTextBox.Text) {
						DialogResult answer = MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_chpwd"), "CONFIRM", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, USBDEVINFO.variablen.buttons);
						if (answer == System.Windows.Forms.DialogResult.Yes) {
							setpin = PinTextBox.Text;
						}
						if (answer == System.Windows.Forms.DialogResult.No) {
							setpin = d[3].Substring(3);
						}
					}

					res = database.ExecuteQuery("Select * from Users where Users.LOGINNAME = '" + SqlEscape(d[0]) + "," + SqlEscape(d[1]) + ",2'");
					if (res == "OK") {
						foreach (DataRow rwo in USBDEVINFO.variablen.ds.Tables[0].Rows) {

							id = rwo["CLIENTS"].ToString();
							// An unparseable COMPUTER value is ignored, leaving computereditor at
							// its previous value (0 for the first row).
							try {
								computereditor = Convert.ToInt32(rwo["COMPUTER"].ToString());
							} catch {
							}

							// Changing the address counts as an edit. Once lockedit is 10 or more
							// the change is refused, the form is reset and nothing is written;
							// otherwise computereditor rises by one and is saved to
							// Users.COMPUTER.
							if (ImportSearchTextBox.Text.Trim() != d[5]) {
								if (USBDEVINFO.variablen.lockedit >= 10) {
									MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_editor"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
									EditPanel.Visible = false;
									GroupListPanel.Visible = true;

									ImportSearchTextBox.Text = "";
									BackupPathTextBox.Text = "";
									PinTextBox.Text = "";
									BackupNameTextBox.Text = "";

									return;
								}
								computereditor += 1;
							}
						}
					}

					// The client row and its user are both matched by id, the CLIENTS value of the
					// last user row read above.
					database.ExecuteQuery("Update Clients set CLIENT = '" + SqlEscape(userdaten) + "' where ID = '" + SqlEscape(id) + "'");

					// Update an existing user
					database.ExecuteQuery("Update Users set COMPUTER = '" + computereditor + "', LOGINNAME = '" + SqlEscape(BackupPathTextBox.Text.Trim()) + "," + SqlEscape(BackupNameTextBox.Text.Trim()) + ",2', PIN = '" + SqlEscape(setpin) + "' where CLIENTS = '" + SqlEscape(id) + "'");
				} else {
					// The new client's ID is found by selecting on the exact encrypted text just
					// inserted, and the Users row links to it through CLIENTS.
					string newclientid = "";

					// create new client rec
					database.ExecuteQuery("Insert into  Clients (`CLIENT`) values ('" + SqlEscape(userdaten) + "')");

					res = database.ExecuteQuery("Select * from Clients where CLIENT = '" + SqlEscape(userdaten) + "'");
					if (res == "OK") {
						foreach (DataRow rwo in USBDEVINFO.variablen.ds.Tables[0].Rows) {
							newclientid = rwo["ID"].ToString();

							// Create User

							database.ExecuteQuery("Insert into Users (`DOMAIN`,`LOGINNAME`,`CUST`,`COMPANY`,`CLIENTS`,`PIN`,`DOMGWNAME`,`SECTOKEN`,`FREEME`) values ('9','" + SqlEscape(BackupPathTextBox.Text) + "," + SqlEscape(BackupNameTextBox.Text) + ",2','" + SqlEscape(daten) + "','1','" + SqlEscape(rwo["ID"].ToString()) + "','" + SqlEscape(PinTextBox.Text) + "','','---','" + SqlEscape(helper.CreateRandomString(5)) + "')");

						}
					}
					// get all ids and add rec
					res = database.ExecuteQuery("Select * from Users where LOGINNAME NOT LIKE '%,2'");

					if (res == "OK") {
						foreach (DataRow rwo in USBDEVINFO.variablen.ds.Tables[0].Rows) {
							database.ExecuteQuery("Insert into Rechte_Clients (`CLIENTID`,`RECIPIENTID`,`ALLOW`) values ('" + SqlEscape(rwo["CLIENTS"].ToString()) + "','" + SqlEscape(newclientid) + "','1')");
						}
					}


				}
				// Both branches end by redrawing the list for the selected company and resetting
				// the edit panel.
				int index;
				index = companyListBox.SelectedIndex;
				Kundenanzeige(2, "ONEWAYS", Convert.ToString(index));

				EditPanel.Visible = false;
				GroupListPanel.Visible = true;

				ImportSearchTextBox.Text = "";
				BackupPathTextBox.Text = "";
				PinTextBox.Text = "";
				BackupNameTextBox.Text = "";

			} else {
				MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_checkit"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
			}
		}

		/// <summary>
		/// Prepares the edit panel for the entry at oweindex and sets oweedit to 1 for SaveClient.
		/// onewayid is cleared so SaveClient decrypts it again from the database.
		/// </summary>
		void EditClient(object sender, EventArgs e)
		{
			TabOff tabOff = new TabOff();
			// Tab stops are turned off across the form, and only the four edit fields are turned
			// back on.
			tabOff.DisableTabStop(this);
			int index;
			index = USBDEVINFO.variablen.oweindex;
			USBDEVINFO.variablen.oweedit = 1;
			USBDEVINFO.variablen.onewayid = "";
			string[] details = USBDEVINFO.variablen.custarrayc2[index].ToString().Split(',');

			EditPanel.Width = 920;
			EditPanel.Height = 425;
			ImportSearchTextBox.TabStop = true;
			BackupPathTextBox.TabStop = true;
			PinTextBox.TabStop = true;
			BackupNameTextBox.TabStop = true;

			ImportSearchTextBox.Text = details[5];
			BackupPathTextBox.Text = details[0];
			// Drops the three-character prefix of field 3, so that field must hold at least three
			// characters.
			PinTextBox.Text = details[3].Substring(3);
			BackupNameTextBox.Text = details[1];

			EditPanel.Visible = true;
			GroupListPanel.Visible = false;
		}

		void PersonListMouseDown(object sender, MouseEventArgs e)
		{
			// The index is stored on any button press; IndexFromPoint returns -1 on empty space,
			// and a right-click there hides both menu items.
			USBDEVINFO.variablen.oweindex = listBox_dashboard_personen.IndexFromPoint(e.X, e.Y);
			if (e.Button == System.Windows.Forms.MouseButtons.Right) {
				ContactContextMenu.Items[0].Visible = true;
				ContactContextMenu.Items[1].Visible = true;

				if (USBDEVINFO.variablen.oweindex < 0) {
					ContactContextMenu.Items[0].Visible = false;
					ContactContextMenu.Items[1].Visible = false;
					return;
				}

				// The same index is used in listBox_dashboard_fakeclients; when that entry's
				// second field is "new", both menu items stay hidden.
				string[] details = listBox_dashboard_fakeclients.Items[USBDEVINFO.variablen.oweindex].ToString().Split(',');
				if (details[1] == "new") {
					ContactContextMenu.Items[0].Visible = false;
					ContactContextMenu.Items[1].Visible = false;
				}
			}
		}
		/// <summary>
		/// After confirmation, finds the entry's user and client, releases the Unused rows for its
		/// decrypted id, deletes both records and refreshes the list.
		/// </summary>
		void DeleteClient(object sender, EventArgs e)
		{
			DialogResult answer = MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_delow"), "CONFIRM", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1, USBDEVINFO.variablen.buttons);
			if (answer == System.Windows.Forms.DialogResult.Yes) {
				int index = USBDEVINFO.variablen.oweindex;
				string[] delclient = USBDEVINFO.variablen.custarrayc2[index].ToString().Split(',');

				string res;
				res = database.ExecuteQuery("Select * from Users where Users.LOGINNAME = '" + SqlEscape(delclient[0]) + "," + SqlEscape(delclient[1]) + ",2'");
				if (res == "OK") {
					foreach (DataRow userRow in USBDEVINFO.variablen.ds.Tables[0].Rows) {
						string clientQueryStatus = database.ExecuteQuery("Select * from Clients where Clients.ID = '" + SqlEscape(userRow["CLIENTS"].ToString()) + "'");
						if (clientQueryStatus == "OK") {
							foreach (DataRow clientRow in USBDEVINFO.variablen.ds.Tables[0].Rows) {
								string keyList = USBDEVINFO.variablen.readclientscsnum;
								string[] keys = keyList.Split(',');

								string decryptedClient = algorithm.algodec(keys[0], clientRow["CLIENT"].ToString(), USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
								string[] clientFields = decryptedClient.Split(',');

								string dbsfirma = USBDEVINFO.variablen.dbname;
								USBDEVINFO.variablen.dbname = "bloodbank";
								// Unlike SaveClient's prefix match, STICKS must equal field 3
								// exactly; the row gets FLAG 0 and an empty KDID.
								database.ExecuteQuery("Update Unused set FLAG = '0', KDID = '' where Unused.STICKS = '" + SqlEscape(clientFields[3]) + "'");
								USBDEVINFO.variablen.dbname = dbsfirma;
								database.ExecuteQuery("delete from Clients where Clients.ID = '" + SqlEscape(userRow["CLIENTS"].ToString()) + "'");
								database.ExecuteQuery("Delete from Users where Users.LOGINNAME = '" + SqlEscape(delclient[0]) + "," + SqlEscape(delclient[1]) + ",2'");


								int companyIndex = companyListBox.SelectedIndex;
								Kundenanzeige(2, "ONEWAYS", Convert.ToString(companyIndex));
							}
						}
					}
				}
			}
		}

		void ExportPdf(object sender, EventArgs e)
		{
			// Sets the export format in ziporpdf, then calls StartOneWayExport.
			USBDEVINFO.variablen.ziporpdf = "PDF";
			StartOneWayExport();
		}

		void ExportZip(object sender, EventArgs e)
		{
			USBDEVINFO.variablen.ziporpdf = "ZIP";
			StartOneWayExport();
		}

		/// <summary>
		/// Asks the update server whether a newer version exists and, on confirmation, downloads it
		/// into a new temporary folder.
		/// </summary>
		void CheckForUpdates(object sender, EventArgs e)
		{
			WebPoster des = new WebPoster();
			HashHelper computerName = new HashHelper();
			string actualversion = USBDEVINFO.variablen.Workversion;


			string daten;

			// The auth hash covers a fixed prefix, the first license part, localkey, keyserial and
			// usbkdnr, and is posted along with the current version.
			daten = computerName.ComputeHash("YOUR_SALT_HERE" + USBDEVINFO.variablen.licensesplit[0] + USBDEVINFO.variablen.localkey + USBDEVINFO.variablen.keyserial + USBDEVINFO.variablen.usbkdnr);

			string upd = des.PostData(USBDEVINFO.variablen.httpurl + "/imqupdate.php", "version=" + actualversion + "&auth=valterel&daten=" + daten);
			// The reply is a comma list: "yes" with field 1 as the new version and field 2 stored
			// alongside it; "SAME" means no update; "NOTALLOWED" shows field 2 after the expiry
			// text.
			string[] updsplit = upd.Split(',');
			if (updsplit[0] == "yes") {
				DialogResult answer = MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_updstart1") + updsplit[1] + translator.ReadIniValueUtf8("MAINFORM", "msgBox_updstart2"), "CONFIRM", MessageBoxButtons.YesNo, MessageBoxIcon.Question, USBDEVINFO.variablen.buttons);
				if (answer == System.Windows.Forms.DialogResult.Yes) {
					USBDEVINFO.variablen.Updateveranddate = updsplit[1] + "," + updsplit[2];

					// START UPDATE
					AlneViaUpdate.RandomStringFactory helper = new AlneViaUpdate.RandomStringFactory();

					mainTabControl.Enabled = false;
					ArchivePanel.Visible = true;
					ArchiveProgressBar.Visible = true;
					ArchiveProgressBar.Enabled = true;

					// Only the major version is requested: for "3.2.1" the text after '.' is
					// dropped, giving "V3". The downloaded text is shown in ForwardTextBox.
					string getsource = USBDEVINFO.variablen.updurl + "/download.php?txt=V" + updsplit[1].Split('.')[0];

					var myUri = new Uri(getsource);
					WebRequest myWebRequest = WebRequest.Create(myUri);
					WebResponse myWebResponse = myWebRequest.GetResponse();
					Stream streamResponse = myWebResponse.GetResponseStream();
					StreamReader sreader = new StreamReader(streamResponse, System.Text.Encoding.Default);
					string strResponse = sreader.ReadToEnd();
					sreader.Close();
					myWebResponse.Close();
					ForwardTextBox.Text = strResponse;

					ForwardTextBox.Visible = true;

					string unrarexepath;
					// A random ten-character folder under the temp path holds unrar.exe from
					// resources and the downloaded update.exe; its path is kept in updatetemppath.
					string randompath = helper.CreateRandomString(10);
					USBDEVINFO.variablen.updatetemppath = Path.GetTempPath() + randompath;
					Directory.CreateDirectory(USBDEVINFO.variablen.updatetemppath);

					unrarexepath = USBDEVINFO.variablen.updatetemppath + "\\unrar.exe";
					System.IO.File.WriteAllBytes(unrarexepath, BrideVex.Properties.Resources.UnRAR);

					DownloadFile(USBDEVINFO.variablen.updurl + "/download.php?version=" + updsplit[1], USBDEVINFO.variablen.updatetemppath + "\\update.exe");
				}
			}

			if (updsplit[0] == "SAME") {
				MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_noupdate"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
			}
			if (updsplit[0] == "NOTALLOWED") {
				MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_expired") + updsplit[2], "EXPIRED", MessageBoxButtons.OK, MessageBoxIcon.Error, USBDEVINFO.variablen.buttons);
			}
		}

		/// <summary>
		/// Shows a notice for 1200 ms, then hides InactiveTile, clears PWDREAD and deletes the DPW
		/// registry subtree for the current user.
		/// </summary>
		void ShowInactiveMessage(object sender, EventArgs e)
		{
			Label inactiveLabel = new Label();
			this.Controls.Add(inactiveLabel);
			inactiveLabel.Visible = true;
			inactiveLabel.Show();
			inactiveLabel.BringToFront();
			inactiveLabel.Parent = this;
			inactiveLabel.Font = new Font("Segoe UI", 12, FontStyle.Bold);

			inactiveLabel.ForeColor = Color.White;
			inactiveLabel.BackColor = Color.FromArgb(71, 164, 71);
			inactiveLabel.Text = translator.ReadIniValueUtf8("MAINFORM", "msgBox__ainactive");
			inactiveLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

			inactiveLabel.Width = 480;
			inactiveLabel.Height = 55;
			inactiveLabel.Location = new System.Drawing.Point(405, 205);

			// DoEvents lets the label paint before Sleep blocks the UI thread.
			Application.DoEvents();
			System.Threading.Thread.Sleep(1200);

			inactiveLabel.Hide();
			this.Controls.Remove(inactiveLabel);

			InactiveTile.Visible = false;
			USBDEVINFO.variablen.PWDREAD = "";
			// The single-argument DeleteSubKeyTree throws if the subkey does not exist.
			Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree("Software\\alneVia\\DPW");

		}

		#endregion
	}
}
