/*
 * Runs the decrypt side of the main form and builds auth files. Archives matching *.accxess wait
 * in the temp folder and are handled one at a time. decryptfile shows the first one,
 * OnSelectFolderTick asks for an output folder, and StartDecryptWorker builds a group key from the
 * chosen company entry and runs decmagic on a BackgroundWorker. The completed handler reports the
 * result, deletes that archive and calls decryptfile again until temp is empty. State passes
 * between these steps through static fields of USBDEVINFO.variablen such as decrypfirm, decryppp,
 * groupkey, decryptok and maxdecrypt. secauthemail and delemail build an encrypted auth file and
 * offer to mail it or show it in Explorer.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Collections.Generic;
using MetroFramework;
using MetroFramework.Forms;
using System.ComponentModel;
using MetroFramework.Controls;
using System.Security.Principal;
using System.Diagnostics;
using System.Data;
using MySql.Data.MySqlClient;
using AlneViaUpdate;
namespace BrideVex
{
	public partial class MainForm : MetroForm
	{
		/// <summary>
		/// Returns the form to its dashboard view. Application.Exit only asks the message loop to
		/// close, so the rest of this method still runs.
		/// </summary>
		void ShowDashboard(object a, EventArgs e)
			{
			if (USBDEVINFO.variablen.enddbl == "YES")
				{
				Application.Exit();
				}

			Algo.GetAlgorithm algorithm = new Algo.GetAlgorithm();
			// mainformnum is a comma-separated list, and each element is passed as the first
			// argument of algoenc or algodec. Index 11 is read here, so the list needs at least
			// twelve entries.
			string[] numbers = USBDEVINFO.variablen.mainformnum.Split(new char[] { ',' });

			headlineLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "headline1");
			welcomeLabel.Visible = true;
			messageLabel.Visible = false;
			MessageSearchTextBox.Visible = false;
			MessageSearchTextBox.Text = "";
			BackupTile.Visible = true;
			ImportTile.Visible = true;
			RestoreTile.Visible = true;
			messageTile.Visible = true;
			messageTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message");
			if (messageTextBox.Text.Length > 0)
				{
				messageTile.Text = translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message3");


				}

			// An empty message writes nothing, so an existing message.icrmsg from an earlier call
			// is left in cryptpath.
			if (messageTextBox.Text != "")
				{
				System.IO.File.WriteAllText(USBDEVINFO.variablen.cryptpath + "\\message.icrmsg", algorithm.algoenc(numbers[11], messageTextBox.Text, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", ""));
				}

			// The send tile is only changed while FakeGroupListBox has items. Otherwise it keeps
			// its previous visibility. It needs at least two grid rows or a non-empty message.
			if (FakeGroupListBox.Items.Count > 0)
				{
				if (fileGrid.Rows.Count > 1 || messageTextBox.Text.Length > 0)
					{
					sendTile.Visible = true;
					}
				else
					{

						sendTile.Visible = false;
					}
				}

			fileGrid.Visible = true;

			}

		/// <summary>
		/// Builds the payload answer#AUTHCODE#clients#firm#FINISHED,id, where AUTHCODE is
		/// authCodeLabel in upper case. It encrypts the payload with the trimmed upper-cased answer
		/// as the key and writes it to the temp folder. A second algoenc call then takes that temp
		/// file as input and the same file name in the ready folder as output.
		/// </summary>
		public void secauthemail( string answer, string id)
				{
				Algo.GetAlgorithm algorithm = new Algo.GetAlgorithm();
				string[] numbers = USBDEVINFO.variablen.mainformnum.Split(new char[] { ',' });


				IniFile iniFile = new IniFile(USBDEVINFO.variablen.kndpath);
				string encryptedClients = iniFile.ReadIniValue("clients", "0");
				// Index 7 decrypts the clients entry and index 8 decrypts the firm entry. Both are
				// read from section "0" of the kndpath ini file and use the session password.
				string clients = algorithm.algodec(numbers[7], encryptedClients, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");

				string encryptedFirm = iniFile.ReadIniValue("firm", "0");
				string firm = algorithm.algodec(numbers[8], encryptedFirm, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
				if (USBDEVINFO.variablen.usballow != "1")
					{
					// Only fields 0 to 5 are rebuilt, so any fields after the sixth are dropped
					// from clients.
					string[] clientParts = clients.Split(new char[] { ',' });
					clients = clientParts[0] + "," + clientParts[1] + "," + clientParts[2] + "," + clientParts[3] + "," + USBDEVINFO.variablen.clientkdnr + "," + clientParts[5];
					firm = USBDEVINFO.variablen.clientfirm;
					}


				string authContent = algorithm.algoenc(numbers[9], answer+"#"+authCodeLabel.Text.ToUpper()+"#"+clients + "#" + firm + "#FINISHED," + id, answer.ToUpper().Trim(), "SALT_PLACEHOLDER", "", "");
				System.IO.File.WriteAllText(System.IO.Path.GetTempPath() + "\\authfile" + USBDEVINFO.variablen.localkey + ".secauth", authContent);
				// The empty third and fourth string arguments and the two paths make this call
				// work on files rather than on the text argument. Its return value is not used.
				algorithm.algoenc(numbers[10], "", answer.ToUpper().Trim(), "", System.IO.Path.GetTempPath() + "\\authfile" + USBDEVINFO.variablen.localkey + ".secauth", USBDEVINFO.variablen.ready + "\\authfile" + USBDEVINFO.variablen.localkey + ".secauth");

				// Yes opens a mail dialog addressed to recipientTextBox with the ready-folder file
				// attached. No opens Explorer with that file selected. Any other result does
				// neither.
				DialogResult dialogResult = MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_createemail"), "SUCCESS", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, USBDEVINFO.variablen.buttons);
				if (dialogResult == DialogResult.Yes)
					{
					MapiMailMessage mailMessage = new MapiMailMessage();
					string file = USBDEVINFO.variablen.ready + "\\authfile" + USBDEVINFO.variablen.localkey + ".secauth";
					mailMessage.Recipients.Add(recipientTextBox.Text);
					mailMessage.Body = "\n\n------------------------------------------------------------------\n!DROP AUTHFILE INTO THE DROPZONE\n------------------------------------------------------------------";
					mailMessage.Subject = "alneVia® ||| AUTHFILE ";
					mailMessage.Files.Add(file);
					mailMessage.ShowDialog();

					}
				if (dialogResult == DialogResult.No)
					{
					string explorerArgs = "/select, \"" + USBDEVINFO.variablen.ready + "\\authfile" + USBDEVINFO.variablen.localkey + ".secauth" + "\"";
					System.Diagnostics.Process.Start("explorer.exe", explorerArgs);
					}

				// With enddbl set to "YES", the process ends with code 1 only after the user has
				// made the mail or Explorer choice.
				if (USBDEVINFO.variablen.enddbl == "YES")
					{
					System.Environment.Exit(1);
					}

				}

		/// <summary>
		/// Follows the same steps as secauthemail, but the payload ends in "#ACK" and carries no
		/// id. Both methods write the same file name, so the later call overwrites the earlier
		/// file.
		/// </summary>
		public void delemail( string answer)
				{
				Algo.GetAlgorithm algorithm = new Algo.GetAlgorithm();
				string[] numbers = USBDEVINFO.variablen.mainformnum.Split(new char[] { ',' });


				IniFile iniFile = new IniFile(USBDEVINFO.variablen.kndpath);
				string encryptedClients = iniFile.ReadIniValue("clients", "0");
				string clients = algorithm.algodec(numbers[7], encryptedClients, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");

				string encryptedFirm = iniFile.ReadIniValue("firm", "0");
				string firm = algorithm.algodec(numbers[8], encryptedFirm, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", "");
				if (USBDEVINFO.variablen.usballow != "1")
					{
					// clients needs at least six comma-separated fields or this throws; field
					// five is replaced by clientkdnr.
					string[] clientParts = clients.Split(new char[] { ',' });
					clients = clientParts[0] + "," + clientParts[1] + "," + clientParts[2] + "," + clientParts[3] + "," + USBDEVINFO.variablen.clientkdnr + "," + clientParts[5];
					firm = USBDEVINFO.variablen.clientfirm;
					}


				// The key is answer.ToUpper().Trim() while the payload starts with the raw answer.
				// Leading spaces or letter case therefore differ between the two.
				string authContent = algorithm.algoenc(numbers[9], answer + "#" + authCodeLabel.Text.ToUpper() + "#" + clients + "#" + firm + "#ACK" , answer.ToUpper().Trim(), "SALT_PLACEHOLDER", "", "");
				System.IO.File.WriteAllText(System.IO.Path.GetTempPath() + "\\authfile" + USBDEVINFO.variablen.localkey + ".secauth", authContent);
				algorithm.algoenc(numbers[10], "", answer.ToUpper().Trim(), "", System.IO.Path.GetTempPath() + "\\authfile" + USBDEVINFO.variablen.localkey + ".secauth", USBDEVINFO.variablen.ready + "\\authfile" + USBDEVINFO.variablen.localkey + ".secauth");

				DialogResult dialogResult = MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_createemail"), "SUCCESS", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1, USBDEVINFO.variablen.buttons);
				if (dialogResult == DialogResult.Yes)
					{


					MapiMailMessage mailMessage = new MapiMailMessage();
					string file = USBDEVINFO.variablen.ready + "\\authfile" + USBDEVINFO.variablen.localkey + ".secauth";
					mailMessage.Recipients.Add(recipientTextBox.Text);
					mailMessage.Body = "\n\n------------------------------------------------------------------\n!DROP AUTHFILE INTO THE DROPZONE\n------------------------------------------------------------------";
					mailMessage.Subject = "alneVia® ||| AUTHFILE ";
					mailMessage.Files.Add(file);
					mailMessage.ShowDialog();

					}
				if (dialogResult == DialogResult.No)
					{
					string explorerArgs = "/select, \"" + USBDEVINFO.variablen.ready + "\\authfile" + USBDEVINFO.variablen.localkey + ".secauth" + "\"";
					System.Diagnostics.Process.Start("explorer.exe", explorerArgs);
					}

				if (USBDEVINFO.variablen.enddbl == "YES")
					{
					System.Environment.Exit(1);
					}

				}

		/// <summary>
		/// After confirmation this deletes every file in cryptpath except those whose path contains
		/// message.icrmsg, so a saved message survives. Attributes are reset to Normal first so
		/// read-only files can be deleted. Per-file errors are swallowed, so a locked file stays on
		/// disk while the grid is still cleared.
		/// </summary>
		void ClearCryptFolder(object a, EventArgs e)
			{
			DialogResult dialogResult = MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_dropfiles"), "CONFIRM", MessageBoxButtons.YesNo, MessageBoxIcon.Question, USBDEVINFO.variablen.buttons);
			if (dialogResult == DialogResult.Yes)
				{
				// Removing the handler before adding it leaves fileGrid with exactly one
				// Tooltip_MouseHover subscription, however often this runs. RestoreTile loses its
				// handler.
				fileGrid.MouseHover -= new EventHandler(Tooltip_MouseHover);
				fileGrid.MouseHover += new EventHandler(Tooltip_MouseHover);
				RestoreTile.MouseHover -= new EventHandler(Tooltip_MouseHover);
				toolTip1.RemoveAll();

				System.String[] checkfiles = System.IO.Directory.GetFiles(USBDEVINFO.variablen.cryptpath);
				foreach (System.String file in checkfiles)
				{
				try
				{

					if (!file.Contains("message.icrmsg"))
					{
					System.IO.File.SetAttributes(file, System.IO.FileAttributes.Normal);
					System.IO.File.Delete(file);
					}
				}
				catch
				{

				}

				}
				fileGrid.Rows.Clear();
				Dashboardstart();
				}
			}

		void SearchRecipient_Click(object a, EventArgs e)
			{
			Empfängersuche search = new Empfängersuche();
			// Passes the certificate box text to Empfängersuche.FindMyStringEmpf. This handler
			// does nothing with any result.
			search.FindMyStringEmpf(CertificateTextBox.Text);
			}

		void OnSelectFolderTick(object a, EventArgs e)
			{

			// PollTimer is switched off before the modal dialog. decryptfile switches it back on
			// once the next archive is offered.
			PollTimer.Enabled = false;
			var folderDialog = new FolderBrowserDialog();
			folderDialog.Description = translator.ReadIniValueUtf8("DASHBOARD", "timer_select_folder_Tick");
			// On OK the chosen folder is stored in AXdest and the company panel with ZipTile is
			// shown. The decrypt itself starts later from StartDecryptWorker.
			if (folderDialog.ShowDialog() == DialogResult.OK)
				{
				USBDEVINFO.variablen.AXdest = folderDialog.SelectedPath;
				LiveSenderLabel.Left = 317;
				LiveSenderLabel.Top = 132;
				LiveSenderLabel.Visible = true;
				LiveUserLabel.Visible = false;

				LiveStatusLabel.Visible = false;
				LiveTimeLabel.Visible = false;
				label_dashboard_decrypt_encrypt6.Visible = false;
				LivePanel.Visible = true;
				ZipTile.Visible = true;
				LiveStatusPictureBox.Visible = true;
				

				this.Activate();
				}
			else
					{
					// On cancel the first archive in temp is dropped without decrypting. Errors
					// are ignored, including the case of no archive. decryptfile then offers the
					// next archive.
					System.IO.DirectoryInfo tempDir = new System.IO.DirectoryInfo(USBDEVINFO.variablen.temp);
					try
						{
						
						System.IO.FileInfo accessFile = tempDir.GetFiles("*.accxess")[0];
						System.IO.File.SetAttributes(USBDEVINFO.variablen.temp + "\\" + accessFile.Name, System.IO.FileAttributes.Normal);
						System.IO.File.Delete(USBDEVINFO.variablen.temp + "\\" + accessFile.Name);
						}
					catch
						{

						}

					FilePanel.Visible = false;
					// The program ends here only in enddbl mode without endmsg and only once temp
					// holds no files at all.
					if (USBDEVINFO.variablen.enddbl == "YES" && USBDEVINFO.variablen.endmsg != "YES" && tempDir.GetFiles().Length == 0)
						{
						System.Environment.Exit(1);

						}
					decryptfile();

					
					}
			}

		/// <summary>
		/// Collects the group key for the selected company and starts the background decrypt.
		/// SelectedIndex indexes both firmarray and firmpassp. A value of -1 or an index past
		/// either array throws, and firmarray entries need at least three comma-separated fields.
		/// </summary>
		void StartDecryptWorker(object a, EventArgs e)
		 
			{
			EncryptProgressBar.Visible = true;
			DecryptProgressBar.Visible = false;
			EncryptProgressBar.ProgressBarStyle = ProgressBarStyle.Marquee;
			Application.DoEvents();
			idleTimer.Stop();
			LiveListBox.Enabled = false;

			ZipTile.Visible = false;
			LivePanel.Visible = true;
			LiveStatusPictureBox.Visible = false;
			if (!label_dashboard_decrypt_encrypt7.Visible)
				{
				LiveTimeLabel.Left = 317;
				LiveTimeLabel.Top = 132;
				LiveTimeLabel.Visible = true;
				}

			LiveUserLabel.Visible = false;
			LiveStatusLabel.Visible = false;
			LiveSenderLabel.Visible = false;
			label_dashboard_decrypt_encrypt5.Visible = false;
			label_dashboard_decrypt_encrypt6.Visible = false;

			int selectedIndex = LiveListBox.SelectedIndex;

			string firmEntry = USBDEVINFO.variablen.firmarray[selectedIndex];
			string[] firmParts = firmEntry.Split(new char[] { ',' });
			List<string> groups = new List<string>();
			groups.Add(firmParts[1]);
			// Each grouparray entry adds field1|field2. Entries with fewer than three fields throw
			// inside the try and are skipped. Example: firmParts[1] "A" and entry "x,G1,1" give
			// the key "A#G1|1".
			foreach (var group in USBDEVINFO.variablen.grouparray)
				{
				try
					{
					groups.Add(group.Split(new char[] { ',' })[1] + "|" + group.Split(new char[] { ',' })[2]);
					}
				catch
					{

					}
				}

			if (USBDEVINFO.variablen.appstart == "TS")
				{
				// ExecuteQuery returns "OK" on success and leaves its rows in
				// USBDEVINFO.variablen.ds. Only rows whose ALLOW parses to more than 3 are added.
				// A non-numeric ALLOW throws.
				string groupResult = database.ExecuteQuery("Select * from Groups,Rechte_Groups where Rechte_Groups.CLIENTID = '" + EscapeSqlValue(USBDEVINFO.variablen.dbclient) + "'");
				if (groupResult=="OK")
					{
					foreach (DataRow groupRow in USBDEVINFO.variablen.ds.Tables[0].Rows)
							{
							if (Convert.ToInt32(groupRow["ALLOW"].ToString()) > 3)
								{

								// secureAllow stays "0" unless the group is marked secure. In that
								// case it takes the ALLOW of the last row returned by the
								// Secure_Groups query.
								string secureAllow = "0";

								if (groupRow["secure"].ToString() == "1")
									{

									string secureResult = database.ExecuteQuery("Select * from Secure_Groups where Secure_Groups.ALLOW IS NOT NULL and Secure_Groups.CLIENTID = '" + EscapeSqlValue(USBDEVINFO.variablen.dbclient) + "'");
									if (secureResult == "OK")
											{
											foreach (DataRow secureRow in USBDEVINFO.variablen.ds.Tables[0].Rows)
												{
												secureAllow = (secureRow["ALLOW"].ToString());
												}
											}
									}
								groups.Add(groupRow["client"].ToString() + "|" + secureAllow);
								}
							}

					}
				}


			groups.RemoveAll(item => item == null);

				string[] groupArray = groups.ToArray();
				USBDEVINFO.variablen.groupkey = (string.Join("#", groupArray));
				USBDEVINFO.variablen.decrypfirm = firmParts[1] + "," + firmParts[2];
				USBDEVINFO.variablen.decryppp = USBDEVINFO.variablen.firmpassp[selectedIndex];
				// BackgroundWorker captures the current synchronization context when
				// RunWorkerAsync is called. Setting windowContext here lets ProgressChanged and
				// RunWorkerCompleted run on the UI thread.
				SynchronizationContext.SetSynchronizationContext(windowContext);
				decryptWorker = new BackgroundWorker();
				decryptWorker.WorkerReportsProgress = true;
				decryptWorker.ProgressChanged += new ProgressChangedEventHandler(OnWorkerProgressChanged);
				decryptWorker.DoWork += new DoWorkEventHandler(decryptWorker_DoWork);
				decryptWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(decryptWorker_RunWorkerCompleted);
				decryptWorker.RunWorkerAsync();
				EncryptProgressBar.Visible = true;
				Application.DoEvents();
				DecryptProgressBar.Visible = false;
				Application.DoEvents();
			}

		/// <summary>
		/// The first progress report replaces the marquee bar with DecryptProgressBar, and later
		/// reports only set its value. The 100 ms sleep blocks the UI thread on that first switch
		/// only.
		/// </summary>
		void OnWorkerProgressChanged(object a, ProgressChangedEventArgs e)
			{

			if (!DecryptProgressBar.Visible)
				{
				LiveTimeLabel.Left = 317;
				LiveTimeLabel.Top = 132;
				LiveTimeLabel.Visible = true;
				label_dashboard_decrypt_encrypt7.Visible = false;
				EncryptProgressBar.Top = 0;
				EncryptProgressBar.Visible = false;
				Application.DoEvents();
				System.Threading.Thread.Sleep(100);
				DecryptProgressBar.Visible = true;
				DecryptProgressBar.BringToFront();
				Application.DoEvents();
				}
			DecryptProgressBar.Value = e.ProgressPercentage;
			}

		/// <summary>
		/// Shows either the first waiting archive or, when temp is empty, the normal tab view.
		/// currentTime is the number of whole seconds since 1970-01-01 in UTC, cut to an int. It is
		/// stored as TTL below.
		/// </summary>
		public void decryptfile()
		{
				mainTabControl.Visible = false;
				LiveIconPictureBox.Visible = true;
				DecryptFileTile.Visible = false;
				ExportTile.Visible = false;
				LiveMessageSearchTextBox.Text = "";
				DateTime now = DateTime.Now;
				DateTime utcTime = now.ToUniversalTime();
				DateTime epoch = new DateTime(1970, 1, 1);
				var ts = utcTime.Subtract(epoch);
				int currentTime = (int)ts.TotalSeconds;


				// Any file counts here, not only archives. Temp holding other files but no
				// .accxess archive makes the [0] index below throw.
				if (System.IO.Directory.GetFiles(USBDEVINFO.variablen.temp).Length == 0)
				{
				if (USBDEVINFO.variablen.enddbl == "YES" && USBDEVINFO.variablen.endmsg != "YES")
					{
					Application.Exit();
					}
				mainTabControl.Visible = true;
				USBDEVINFO.variablen.decryptfile = null;
				this.Activate();
				}
				else
				{
						if (USBDEVINFO.variablen.appstart == "TS")
							{
							string userResult = database.ExecuteQuery("Select * from Users where LOGINNAME = '" + EscapeSqlValue(USBDEVINFO.variablen.loginname) + "'");
							if (userResult == "OK")
									{
									// A matching user already bound to another computer ends the
									// process after the message. Otherwise each matching row
									// rebinds the login to this PC and refreshes TTL.
									foreach (DataRow row in USBDEVINFO.variablen.ds.Tables[0].Rows)
										{

											if (row["COMPUTER"].ToString() != USBDEVINFO.variablen.loginpc)
												{

												MetroMessageBox.Show(this, USBDEVINFO.variablen.secondsession + "\r\n#LOCK000002", "SECSES0001", MessageBoxButtons.OK, MessageBoxIcon.Hand, USBDEVINFO.variablen.buttons);
												System.Environment.Exit(1);
												}
											database.ExecuteQuery("Update Users set `COMPUTER` = '" + EscapeSqlValue(USBDEVINFO.variablen.loginpc) + "', `TTL`= '" + currentTime + "' where LOGINNAME = '" + EscapeSqlValue(USBDEVINFO.variablen.loginname) + "'");
											}
									}
							}

						Firmenanzeige();

							USBDEVINFO.variablen.tempmsg = null;

							System.IO.DirectoryInfo tempDir = new System.IO.DirectoryInfo(USBDEVINFO.variablen.temp);
						System.IO.FileInfo accessFile = tempDir.GetFiles("*.accxess")[0];
						LiveMessageSearchTextBox.Text = translator.ReadIniValueUtf8("DASHBOARD", "decrypttext1") + accessFile.Name + translator.ReadIniValueUtf8("DASHBOARD", "decrypttext2");
						FilePanel.Width = 920;
						FilePanel.Height = 400;
						FilePanel.Visible = true;
						label_dashboard_decrypt_encrypt5.Visible = false;
						label_dashboard_decrypt_encrypt6.Visible = false;
						FakeGroupPanel.Visible = false;
						sendTile.Visible = false;
						LivePanel.Visible = false;
						LiveStatusPictureBox.Visible = false;

						LiveMessageSearchTextBox.Visible = true;
						LiveStatusLabel.Left = 317;
						LiveStatusLabel.Top = 132;
						LiveStatusLabel.Visible = true;
						LiveUserLabel.Visible = false;
						LiveSenderLabel.Visible = false;
							LiveTimeLabel.Visible = false;

						PollTimer.Enabled = true;
						// -1 keeps the auto-find retry condition in the completed handler false
						// until AutoFindRecipients sets a real upper bound.
						USBDEVINFO.variablen.maxdecrypt = -1;

						}
			}

		/// <summary>
		/// Runs on the worker thread and passes the first archive's name to decmagic with the
		/// company and pass values stored by StartDecryptWorker. The outcome is read from decryptok
		/// in the completed handler, and an exception surfaces there as e.Error.
		/// </summary>
		public  void decryptWorker_DoWork(object sender, DoWorkEventArgs e)
			{
			System.IO.DirectoryInfo tempDir = new System.IO.DirectoryInfo(USBDEVINFO.variablen.temp);
			System.IO.FileInfo accessFile = tempDir.GetFiles("*.accxess")[0];
			decryptor.decmagic(accessFile.Name, USBDEVINFO.variablen.decrypfirm, USBDEVINFO.variablen.decryppp );
			

			}

		/// <summary>
		/// Runs on the UI thread after decmagic. With "find automatically" a failed try goes on with
		/// the next company of the list; otherwise the result is shown, the handled archive leaves
		/// temp and the next one is offered.
		/// </summary>
		void decryptWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
			{
			// Example of the retry: with three companies, maxdecrypt is 2. A failure at index 0
			// moves to 1, and a failure at 1 moves to 2. A failure at 2 stops because 2 < 2 is
			// false.
			bool decrypted = e.Error == null && USBDEVINFO.variablen.decryptok == "1";
			EncryptProgressBar.Visible = false;
			DecryptProgressBar.Visible = false;
			LiveListBox.Enabled = true;
			idleTimer.Start();
			if (!decrypted && USBDEVINFO.variablen.allrecipients == "1" && LiveListBox.SelectedIndex < USBDEVINFO.variablen.maxdecrypt)
				{
				LiveListBox.SelectedIndex++;
				StartDecryptWorker(null, null);
				return;
				}
			// Resets auto-find so the next archive starts with manual company selection.
			USBDEVINFO.variablen.allrecipients = "0";
			label_dashboard_decrypt_encrypt7.Visible = false;
			if (decrypted)
				{
				MetroMessageBox.Show(this, translator.ReadIniValueUtf8("DASHBOARD", "msgBox_decryptok") + USBDEVINFO.variablen.AXdest, "OK", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);
				}
			else
				{
				MetroMessageBox.Show(this, translator.ReadIniValueUtf8("DASHBOARD", "msgBox_decryptfail"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand, USBDEVINFO.variablen.buttons);
				}
			// The archive is deleted whether decryption worked or not. The attributes are cleared
			// first so a read-only file can be removed.
			System.IO.FileInfo[] archives = new System.IO.DirectoryInfo(USBDEVINFO.variablen.temp).GetFiles("*.accxess");
			if (archives.Length > 0)
				{
				System.IO.File.SetAttributes(archives[0].FullName, System.IO.FileAttributes.Normal);
				System.IO.File.Delete(archives[0].FullName);
				}
			LivePanel.Visible = false;
			FilePanel.Visible = false;
			decryptfile();
			}

		/// <summary>
		/// Tries every company of LiveListBox in order, starting at index 0, until one decrypts or
		/// the list ends. The list needs at least one item, or setting SelectedIndex to 0 throws.
		/// </summary>
		void AutoFindRecipients_Click(object a, EventArgs e)
			{
			DialogResult dialogResult = MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_autofind"), "INFO", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, USBDEVINFO.variablen.buttons);

			if (dialogResult == DialogResult.OK)
			{
				USBDEVINFO.variablen.allrecipients = "1";
				LiveListBox.Enabled = false;

				LiveListBox.SelectedIndex = 0;
				LiveListBox.SelectedItem = 0;
				label_dashboard_decrypt_encrypt7.Left = 317;
				label_dashboard_decrypt_encrypt7.Top = 132;
				label_dashboard_decrypt_encrypt7.Visible = true;
				Application.DoEvents();
				// maxdecrypt is the last valid index, so the completed handler never steps past
				// the end of the list.
				USBDEVINFO.variablen.maxdecrypt = LiveListBox.Items.Count - 1;
				LiveStatusPictureBox.Visible = true;
				StartDecryptWorker(null, null);
			}
			}

		/// <summary>
		/// Returns null for null input. Otherwise it escapes the value's ToString form with
		/// MySqlHelper.EscapeString so that it can sit inside the single-quoted literals of the
		/// queries above.
		/// </summary>
		private static string EscapeSqlValue(object value)
			{
			if (value == null)
				{
				return null;
				}
			return MySqlHelper.EscapeString(value.ToString());
			}


		}
}
