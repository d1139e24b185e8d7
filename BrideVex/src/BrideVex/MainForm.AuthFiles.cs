/*
 * Handles authorization packages dropped onto the main form, plus two dashboard actions.
 * decryptargfile picks a branch by the file's last extension. For secauth and reauth it hands the
 * file to AUTH or REAUTH and acts on the comma-separated status they return. For boxauth it
 * decrypts the package with a local key, checks its status record against this stick, rewrites
 * license, volume serial, customer file and checksum, then restarts; for accxess it copies the
 * package for decryptfile. authemail builds and offers to mail the encrypted reply for a START
 * answer, while FilesGridKeyDown and OnMessageTileClick keep the pending files and message in
 * cryptpath that decide whether the send tile shows.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows.Forms;
using App.Helpers;
using Algo;
using Ciphering;
using MetroFramework;
using MetroFramework.Forms;
using AlneViaUpdate;

namespace BrideVex
{
	public partial class MainForm : MetroForm
	{
		/// <summary>
		/// Shows the file panel first, then dispatches on the text after the last dot, so
		/// "a.b.secauth" counts as secauth, while a name with no dot yields the whole path as its
		/// extension and matches no branch.
		/// </summary>
		public void decryptargfile(string filename) {
			GetAlgorithm g = new GetAlgorithm();
			string[] cvalue = USBDEVINFO.variablen.mainformnum.Split(',');
			mainTabControl.SelectedIndex = 0;
			metroTextBox_dnd_livemessage.Visible = false;
			LiveMessageLabel.Visible = false;
			LiveMessageSearchTextBox.Visible = false;
			MessageSearchTextBox.Visible = false;
			FilePanel.Visible = true;
			string[] fileEnd = filename.Split('.');
			string[] pathParts = filename.Split('\\');
			string selectPackage = pathParts.Last();
			string packageEnding = fileEnd.Last();
			// Every branch reads antwort[1], so any status string must hold at least two
			// comma-separated fields.
			string[] antwort = null;
			if(packageEnding == "secauth"){
				// Terminal-server starts (appstart "TS") refuse authorization files and return
				// before the file is read.
				if(USBDEVINFO.variablen.appstart == "TS"){
					MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_authts"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
					return;
				}
				MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_auth"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
				// Any exception from AUTH becomes "0,ERROR", so the ERROR branch below reports it
				// instead of the exception reaching the caller.
				try{
					BrideVex.Klasssen.AUTH Auth = new BrideVex.Klasssen.AUTH();
					antwort = Auth.writeauth(filename, authCodeLabel.Text).Split(',');
				}catch{
					antwort = "0,ERROR".Split(',');
				}
				// These are separate ifs, not else-ifs, so only the ones matching antwort[1] run;
				// START and DEL carry the recipient in field 2 and pass field 0 to the mail
				// helper.
				if (antwort[1] == "START"){
					Firmenanzeige();
					recipientTextBox.Text = antwort[2];
					authemail(antwort[0]);
				}
				// ALLOC packs its data into field 1, e.g. "7,ALLOC|K1|R" calls
				// secauthemail("7","K1") and sets recipient R.
				if (antwort[1].Split('|')[0] == "ALLOC"){
					Firmenanzeige();
					recipientTextBox.Text = antwort[1].Split('|')[2];
					secauthemail(antwort[0], antwort[1].Split('|')[1]);
				}
				if (antwort[1] == "DEL"){
					Firmenanzeige();
					recipientTextBox.Text = antwort[2];
					delemail(antwort[0]);
				}
				if (antwort[1] == "ERROR"){
					MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_autherr"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand, USBDEVINFO.variablen.buttons);
				}
				if (antwort[1] == "FINISHED"){
					MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_authsuc"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
					Firmenanzeige();
				}
				if (antwort[1] == "ACK"){
					MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_authsuc"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
					Firmenanzeige();
				}
				// With enddbl set to "YES" the process exits with code 1 after any secauth result.
				if(USBDEVINFO.variablen.enddbl == "YES"){
					Environment.Exit(1);
				}
			}
			if(packageEnding == "boxauth"){
				// Box packages are accepted only when running from the stick; other start modes
				// get the TS message.
				if(USBDEVINFO.variablen.appstart == "STICK"){
					IniFile setup = new IniFile(USBDEVINFO.variablen.inipath);
					// An empty boxclient entry in the setup ini falls back to the session's local
					// key.
					string localkey = setup.ReadIniValue("system", "boxclient");
					if(localkey == ""){
						localkey = USBDEVINFO.variablen.localkey;
					}
					KeyVolumeWriter volumeWriter = new KeyVolumeWriter();
					AlneViaUpdate.RandomStringFactory nameGenerator = new AlneViaUpdate.RandomStringFactory();
					string endfile = nameGenerator.CreateRandomString(16);
					DateTime dt = DateTime.Now;
					DateTime testd = dt.ToUniversalTime();
					DateTime testd2 = new DateTime(1970, 1, 1);
					int nowtimems = (int)testd.Subtract(testd2).TotalSeconds;
					string ersterversuch = "0";
					try{
						// The package is decrypted into a randomly named temp file; any failure
						// flags a second attempt.
						g.algodec(cvalue[10],"","CIPHER_SALT_PLACEHOLDER"+localkey,"", filename,Path.GetTempPath()+"\\"+endfile);
					}catch{
						ersterversuch = "1";
					}
					if(ersterversuch == "1"){
						try{
							// The retry key is the first dot-separated segment of the full path,
							// e.g. "D:\in\K9.boxauth" gives "D:\in\K9"; failing again shows the
							// box message and returns.
							localkey = fileEnd.First().Trim();
							g.algodec(cvalue[10],"","CIPHER_SALT_PLACEHOLDER"+localkey,"", filename, Path.GetTempPath()+"\\"+endfile);
						}catch{
							MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_boxauthts"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
							return;
						}
					}
					IniFile datastart = new IniFile(Path.GetTempPath() + "\\" + endfile);
					// The status entry decrypts to a comma-separated record whose fields 0 to 4
					// are read below, so it needs at least five.
					string[] aempfanger = g.algodec(cvalue[0], datastart.ReadIniValue("system", "status"), USBDEVINFO.variablen.password, "CIPHER_SALT_PLACEHOLDER", "","").Split(',');
					string tokenname_old = datastart.ReadIniValue("system", "tokenname");
					string newserial = datastart.ReadIniValue("system", "volserial");
					// A blank volserial in the package falls back to the current volume number.
					if(datastart.ReadIniValue("system", "volserial").Trim() == "") {
						newserial = USBDEVINFO.variablen.volumenr.Trim();
					}
					// Proceeds only if field 1 is this local key, field 3 matches the hash of a
					// fixed marker, field 4 differs from the current volume and the package's
					// serial equals the current volume; otherwise the box message is shown.
					if(aempfanger[1] == USBDEVINFO.variablen.localkey && aempfanger[3] == encoder.ComputeHash("mideVanBoxClient1") && aempfanger[4].Trim() != USBDEVINFO.variablen.volumenr.Trim() && newserial.Trim() == USBDEVINFO.variablen.volumenr.Trim()){
						// An empty field 4 takes newserial, which by the check above equals the
						// current volume number.
						if(aempfanger[4] == "") {
							aempfanger[4] = newserial;
						}
						// Field 4 is parsed as hexadecimal, so a non-hex value throws here; the
						// serial goes to the drive whose letter starts keypath.
						UInt32 serial = Convert.ToUInt32(aempfanger[4], 16);
						volumeWriter.WriteVolumeSerial(Convert.ToChar(USBDEVINFO.variablen.keypath.Substring(0, 1)), serial); 
						// The record is re-encrypted with field 3 replaced by the hash of
						// keyserial and field 4 by the hash of the serial text, then stored under
						// license with the old token name.
						string newantwort = g.algoenc(cvalue[0], aempfanger[0]+","+aempfanger[1]+","+aempfanger[2]+","+encoder.ComputeHash(USBDEVINFO.variablen.keyserial)+","+encoder.ComputeHash(aempfanger[4]), USBDEVINFO.variablen.password, "CIPHER_SALT_PLACEHOLDER", "","");
						setup.WriteIniValue("license", "status", newantwort);
						setup.WriteIniValue("license", "tokenname", tokenname_old);
						string newsynctime = g.algodec(cvalue[2], datastart.ReadIniValue("system", "sync"), USBDEVINFO.variablen.password, "CIPHER_SALT_PLACEHOLDER", "","");
						int datasetsync = Convert.ToInt32(newsynctime);
						// The sync stamp must be less than 518400 seconds (six days) older than
						// now; otherwise the method ends silently after the license entries were
						// already written.
						if((nowtimems - datasetsync) < 518400){
							// boxdata is created only when absent; an existing file is kept.
							if(!File.Exists(USBDEVINFO.variablen.keypath + "\\boxdata")){
								string bd64 = USBDEVINFO.variablen.usbkdnrbkp + USBDEVINFO.variablen.localkey + "";
								string encpass = CipherUtility.Encrypt<TripleDESCryptoServiceProvider>(bd64, USBDEVINFO.variablen.password, "CIPHER_SALT_PLACEHOLDER");
								BoxDataWriter.WriteBoxData(USBDEVINFO.variablen.keypath + "\\kunden.ini", USBDEVINFO.variablen.keypath + "\\boxdata", encpass);
							}
							// The copy to kndpath keeps every line of the decrypted file after the
							// fifth.
							int lines = File.ReadAllLines(Path.GetTempPath() + "\\" + endfile).Length;	
							string line = null;	
							int linecounter = 0;	
							using (StreamReader file = new StreamReader(Path.GetTempPath()+ "\\" + endfile)){
								using (StreamWriter kdnrfile = new StreamWriter(USBDEVINFO.variablen.kndpath)){
									while ((line = file.ReadLine()) != null){
										linecounter++;
										if (linecounter != 1 && linecounter != 2 && linecounter != 3 && linecounter != 4 && linecounter != 5 && linecounter != (lines + 1)){
											kdnrfile.WriteLine(line);
										}
									}
								}
							}
							// The checksum is MD5 of the new customer file as uppercase hex
							// without dashes, plus the local key, hashed again by encoder and
							// stored as system/chksum.
							using(MD5 md5 = MD5.Create()){
								using (var stream = File.OpenRead(USBDEVINFO.variablen.kndpath)){
									IniFile chksumini = new IniFile(USBDEVINFO.variablen.inipath);
									chksumini.WriteIniValue("system", "chksum", encoder.ComputeHash((BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToUpper())+ USBDEVINFO.variablen.localkey));
								}
							}
							IniFile endinitest = new IniFile(USBDEVINFO.variablen.inipath);
							// Reading it back keeps the in-memory checksum equal to the value now
							// in the ini.
							USBDEVINFO.variablen.kndchecksum = endinitest.ReadIniValue("system", "chksum");
							MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_boxauthsuc"), "SUCCESS", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);						
							// A new instance starts before this one exits, so the restarted app
							// loads the updated ini and files.
							Process.Start(Application.ExecutablePath);
							Application.Exit();
						}
					}else{
						MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_boxauthts"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
						return;
					}
				}else{
					MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_authts"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
					return;
				}	
			}
			// reauth follows the secauth pattern with REAUTH, but only ERROR and FINISHED are
			// handled; other answers show nothing.
			if(packageEnding == "reauth"){
				if(USBDEVINFO.variablen.appstart == "TS"){
					MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_authts"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
					return;
				}
				MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_auth"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
				try{
					BrideVex.Klasssen.REAUTH Reauth = new BrideVex.Klasssen.REAUTH();
					antwort = Reauth.writereauth(filename).Split(',');
				}catch{
					antwort = "0,ERROR".Split(',');
				}
				if (antwort[1] == "ERROR"){
					MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_autherr"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand, USBDEVINFO.variablen.buttons);
				}
				if (antwort[1] == "FINISHED"){
					MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgbox_authmaster"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
					Firmenanzeige();
				}
				if(USBDEVINFO.variablen.enddbl == "YES"){
					Environment.Exit(1);
				}
			}
			if (packageEnding == "accxess"){
				// The package is copied into the temp folder under its own name, overwriting an
				// earlier copy, before decryptfile runs.
				File.Copy(filename, USBDEVINFO.variablen.temp+"\\"+selectPackage, true);
				decryptfile();
			}
		}
		/// <summary>
		/// Delete removes the files named in selected, non-empty first-column cells from cryptpath,
		/// then recounts the folder size in KiB.
		/// </summary>
		void FilesGridKeyDown(object sender, KeyEventArgs e) {
			if (e.KeyCode == Keys.Delete){
				foreach (DataGridViewCell cell in fileGrid.SelectedCells){
					if (cell.Selected && cell.ColumnIndex == 0 && Convert.ToString(cell.Value) != ""){
						File.Delete(USBDEVINFO.variablen.cryptpath + "\\" + cell.Value);
					}
				}
				USBDEVINFO.variablen.maxpack = 0;
				sizeProgressBar.Value = 0;
				DirectoryInfo di = new DirectoryInfo(USBDEVINFO.variablen.cryptpath);
				foreach (FileInfo file in di.GetFiles()){
					// Each file adds Length / 1024 with integer division, so a 1500-byte file
					// counts 1 and files under 1024 bytes count 0.
					sizeProgressBar.Value = sizeProgressBar.Value + Convert.ToInt32(file.Length / 1024);
					USBDEVINFO.variablen.maxpack = USBDEVINFO.variablen.maxpack + Convert.ToInt32(file.Length / 1024);
				}
				// 51200 KiB is 50 MiB; if the total drops to or below it while email was blocked
				// (noemail "1"), the user is told first, then the flag is cleared.
				if (USBDEVINFO.variablen.maxpack <= 51200 && USBDEVINFO.variablen.noemail == "1"){
					MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_maxsizeemailback"), "INFO", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
				}
				if (USBDEVINFO.variablen.maxpack <= 51200) {
					USBDEVINFO.variablen.noemail = "0";
				}
				// The send tile needs a selected person and either more than two grid rows or
				// message text.
				if (listBox_dashboard_personen.SelectedItems.Count > 0){
					if (fileGrid.Rows.Count > 2 || messageTextBox.Text.Length > 0){
						sendTile.Visible = true;
					}else{
						sendTile.Visible = false;
					}
				}
			}
		}
		/// <summary>
		/// The tile acts as a toggle keyed on its caption and the editor's visibility: the message4
		/// caption returns to the dashboard, a hidden editor opens, and a visible editor is saved
		/// and closed.
		/// </summary>
		void OnMessageTileClick(object sender, EventArgs e) {
			ImportTile.Visible = false;
			RestoreTile.Visible = false;
			messageTile.BringToFront();
			messageTextBox.BringToFront();
			messageTile.MouseHover -= Tooltip_MouseHover;
			toolTip1.RemoveAll();
			GetAlgorithm algorithm = new GetAlgorithm();
			string[] numbers = USBDEVINFO.variablen.mainformnum.Split(',');
			if (messageTile.Text == translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message4")){
				if(USBDEVINFO.variablen.enddbl == "YES"){
					Environment.Exit(1);
				}
				ShowDashboard(null, null);
				return;
			}
			// Opening hides the lists and import/restore tiles, places the editor at 400,50 and
			// focuses it.
			if (!messageTextBox.Visible){
				RecipientListPanel.Visible = false;
				GroupListPanel.Visible = false;
				GroupTile.Visible = false;
				ImportTile.Visible = false;
				RestoreTile.Visible = false;
				messageTextBox.Visible = true;
				welcomeLabel.Visible = false;
				ReplyDateLabel.Visible = true;
				captionLabel.Visible = false;
				sendTile.Visible = false;
				messageTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message2");
				messageTextBox.Left = 400;
				messageTextBox.Top = 50;
				headlineLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "headline2");
				messageTextBox.Focus();
				messageTextBox.Select();
				return;
			}
			if (messageTextBox.Visible){
				// The text is saved encrypted to message.icrmsg on every close, even when empty;
				// the steps below delete it again for an empty message.
				File.WriteAllText(USBDEVINFO.variablen.cryptpath + "\\message.icrmsg", algorithm.algoenc(numbers[5], messageTextBox.Text, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "","")); 
				if (FakeGroupListBox.Items.Count > 0){
					// With group entries present, send shows for more than one grid row or
					// non-empty text.
					if (fileGrid.Rows.Count > 1 || messageTextBox.Text.Length > 0){
						sendTile.Visible = true;
					}else{
						sendTile.Visible = false;
						File.Delete(USBDEVINFO.variablen.cryptpath + "\\message.icrmsg");
					}
				}
				ImportTile.Visible = true;
				RestoreTile.Visible = true;
				welcomeLabel.Visible = true;
				ReplyDateLabel.Visible = false;
				messageTextBox.Visible = false;
				messageTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message");
				// A non-empty message keeps the file and switches the caption to message3.
				if (messageTextBox.Text.Length > 0){
					messageTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message3");
				}else{
					File.Delete(USBDEVINFO.variablen.cryptpath + "\\message.icrmsg");
				}
				headlineLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "headline1");
			}
		}
		/// <summary>
		/// Builds the reply for a START answer; answer is part of the payload and, upper-cased and
		/// trimmed, also the encryption password.
		/// </summary>
		public void authemail(string answer) {
			GetAlgorithm algorithm = new GetAlgorithm();
			string[] numbers = USBDEVINFO.variablen.mainformnum.Split(',');
			IniFile iniFile = new IniFile(USBDEVINFO.variablen.kndpath);
			string encryptedClients = iniFile.ReadIniValue("clients", "0");
			string clients = algorithm.algodec(numbers[7], encryptedClients, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "","");
			string encryptedFirm = iniFile.ReadIniValue("firm", "0");
			string firm = algorithm.algodec(numbers[8], encryptedFirm, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "","");
			// Unless usballow is "1", the first four client fields are kept, the fifth becomes
			// clientkdnr and firm becomes clientfirm, so clients must hold at least four fields.
			if(USBDEVINFO.variablen.usballow != "1"){
				string[] details = clients.Split(',');
				clients = details[0]+","+details[1]+","+details[2]+","+details[3] + "," + USBDEVINFO.variablen.clientkdnr;
				firm = USBDEVINFO.variablen.clientfirm;
			}
			// The payload is answer#CODE#clients#firm#FINISHED with the auth code upper-cased,
			// e.g. "7#AB12#...#FINISHED".
			string authContent = algorithm.algoenc(numbers[9], answer+"#"+authCodeLabel.Text.ToUpper()+"#"+clients+"#"+firm+"#FINISHED", answer.ToUpper().Trim(), "SALT_PLACEHOLDER", "","");
			File.WriteAllText(Path.GetTempPath() + "\\authfile"+USBDEVINFO.variablen.localkey+".secauth", authContent);
			// The temp secauth file is encrypted again into the ready folder under the same name,
			// and that copy is what gets mailed or shown.
			algorithm.algoenc(numbers[10], "", answer.ToUpper().Trim(), "", Path.GetTempPath() + "\\authfile" +USBDEVINFO.variablen.localkey+".secauth", USBDEVINFO.variablen.ready + "\\authfile" + USBDEVINFO.variablen.localkey +".secauth");
			// Yes opens a MAPI mail to the recipientTextBox address with the file attached; No
			// opens Explorer with the file selected.
			DialogResult dialog = MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_createemail"), "SUCCESS", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, USBDEVINFO.variablen.buttons);
			if (dialog == DialogResult.Yes){
				MapiMailMessage email = new MapiMailMessage();
				string file = USBDEVINFO.variablen.ready + "\\authfile" +USBDEVINFO.variablen.localkey +".secauth";
				email.Recipients.Add(recipientTextBox.Text);
				email.Body = "\n\n------------------------------------------------------------------\n!DROP AUTHFILE INTO THE DROPZONE\n------------------------------------------------------------------";
				email.Subject = "alneVia® ||| AUTHFILE ";
				email.Files.Add(file);
				email.ShowDialog();
			}
			if (dialog == DialogResult.No){
				string explorerArgs = "/select, \"" + USBDEVINFO.variablen.ready +"\\authfile" + USBDEVINFO.variablen.localkey +".secauth\"";
				Process.Start("explorer.exe", explorerArgs);
			}
			// enddbl "YES" ends the process after either choice.
			if(USBDEVINFO.variablen.enddbl == "YES"){
				Environment.Exit(1);
			}
		}
	}
}
