/*
 * Drives the dashboard's recipient selection. Firmenanzeige rebuilds the company controls and the
 * shared USBDEVINFO.variablen arrays from the loader's entries. BackToCompanies and the group
 * double-click handler switch between the person and group panels and load data through
 * Kundenanzeige. ConfirmRecipients turns the selected persons and groups into the encryption and
 * send lists. The index of companyListBox is used directly as a slot into firmarray and personas,
 * so Firmenanzeige must have filled those arrays before any handler reads them. A per-user temp
 * file under cryptpath holds the current selection; ResetPersonSelection deletes it, and
 * ConfirmRecipients deletes and rewrites it.
 */
using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Windows.Forms;

namespace BrideVex
{
	public partial class MainForm : MetroForm
	{
		/// <summary>
		/// Returns to the company view and reloads it. The selected index is read first because
		/// Firmenanzeige clears companyListBox; it is assigned back afterwards. The message text is
		/// encrypted to message.icrmsg before the panels are switched.
		/// </summary>
		private void BackToCompanies(object sender, EventArgs e)
		{
			// Does nothing while either list panel is visible, so the handler only acts when both
			// are hidden.
			if (this.GroupListPanel.Visible || this.RecipientListPanel.Visible)
			{
				return;
			}
			this.ExportLabel.Visible = false;
			this.RecipientListPanel.Top = 160;
			this.RecipientListPanel.Left = 52;
			this.BackupTile.MouseHover -= new EventHandler(this.Tooltip_MouseHover);
			this.toolTip1.RemoveAll();
			int selectedIndex = this.companyListBox.SelectedIndex;
			this.listBox_dashboard_personen.SelectionMode = SelectionMode.MultiSimple;
			// The ONEWAYS marker in usbkdnr is put back to the value in usbkdnrbkp before listing,
			// since Firmenanzeige compares entries against usbkdnr.
			if (USBDEVINFO.variablen.usbkdnr == "ONEWAYS")
			{
				USBDEVINFO.variablen.usbkdnr = USBDEVINFO.variablen.usbkdnrbkp;
			}
			this.Firmenanzeige();
			this.companyListBox.SelectedIndex = selectedIndex;
			if (this.companyListBox.SelectedIndex != -1)
			{
				this.companyListBox.SetSelected(selectedIndex, true);
				// Company entries are comma-separated: field 1 is the value compared against
				// usbkdnr and passed to Kundenanzeige, and field 2 goes into localpp. Unless
				// usballow is "1", selecting a company overwrites both globals.
				string[] firmFields = USBDEVINFO.variablen.firmarray[selectedIndex].Split(',');
				if (USBDEVINFO.variablen.usballow != "1")
				{
					USBDEVINFO.variablen.usbkdnr = firmFields[1];
					USBDEVINFO.variablen.localpp = firmFields[2];
				}
				// Kundenanzeige mode 6 runs only when listBox_dashboard_fakeclients is empty. With
				// no company selected, it gets an empty key and slot "0".
				if (this.listBox_dashboard_fakeclients.Items.Count == 0)
				{
					this.Kundenanzeige(6, firmFields[1], Convert.ToString(selectedIndex));
				}
			}
			else
			{
				this.Kundenanzeige(6, "", "0");
			}
			Algo.GetAlgorithm getAlgorithm = new Algo.GetAlgorithm();
			// mainformnum is a comma list of algorithm ids. Items 12 and 13 pick the algorithm for
			// the two writes below, so the list needs at least 14 items.
			string[] algorithmIds = USBDEVINFO.variablen.mainformnum.Split(',');
			this.messageTile.Text = this.translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message");
			// A non-empty message is written encrypted with the session password, and the tile
			// caption switches to the second text.
			if (this.messageTextBox.Text.Length > 0)
			{
				File.WriteAllText(USBDEVINFO.variablen.cryptpath + "\\message.icrmsg", getAlgorithm.algoenc(algorithmIds[12], this.messageTextBox.Text, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", ""));
				this.messageTile.Text = this.translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message3");
			}
			this.welcomeLabel.Visible = false;
			this.ReplyDateLabel.Visible = false;
			this.captionLabel.Visible = true;
			this.headlineLabel.Text = this.translator.ReadIniValueUtf8("DASHBOARD", "headline1");
			// With persons already selected, the group panel comes next; otherwise the person
			// panel is shown.
			if (this.listBox_dashboard_personen.SelectedItems.Count > 0)
			{
				this.RecipientListPanel.Visible = false;
				this.GroupListPanel.Visible = true;
				this.GroupTile.Visible = true;
				this.DownloadTile.Visible = false;
			}
			else
			{
				this.RecipientListPanel.Visible = true;
				this.GroupListPanel.Visible = false;
				this.GroupTile.Visible = false;
				this.DownloadTile.Visible = false;
			}
			// While the editor is open, the message file is written again with algorithm 13,
			// replacing the earlier write, and the editor is hidden.
			if (this.messageTextBox.Visible)
			{
				File.WriteAllText(USBDEVINFO.variablen.cryptpath + "\\message.icrmsg", getAlgorithm.algoenc(algorithmIds[13], this.messageTextBox.Text, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", ""));
				this.ReplyDateLabel.Visible = false;
				this.messageTextBox.Visible = false;
			}
			// owid, the one-way list, exists only in server mode (TS); with a key the user comes back to
			// the companies, or to the persons of the company already chosen.
			bool serverMode = USBDEVINFO.variablen.appstart == "TS";
			if (serverMode)
			{
				this.companyListBox.SelectedIndex = USBDEVINFO.variablen.owid;
			}
			// In server mode with no person selected, the group double-click handler runs directly
			// for the company at owid.
			if (serverMode && this.listBox_dashboard_personen.SelectedItems.Count <= 0)
			{
				this.listBox_dashboard_schlüsselgruppe_DoubleClick(null, null);
			}
		}

		/// <summary>
		/// Shows the group panel at the same fixed position used for the person panel, then loads
		/// the groups of the selected company through Kundenanzeige mode 2. The panel becomes
		/// visible even with no company selected; only the loading is skipped.
		/// </summary>
		public void listBox_dashboard_schlüsselgruppe_DoubleClick(object sender, EventArgs e)
		{
			this.companyListBox.MouseHover -= new EventHandler(this.Tooltip_MouseHover);
			this.toolTip1.RemoveAll();
			this.GroupListPanel.Visible = true;
			this.GroupListPanel.BringToFront();
			this.GroupTile.Visible = true;
			this.DownloadTile.Visible = false;
			this.GroupListPanel.Left = 52;
			this.GroupListPanel.Top = 160;
			int selectedIndex = this.companyListBox.SelectedIndex;
			if (selectedIndex < 0)
			{
				return;
			}
			string[] firmFields = USBDEVINFO.variablen.firmarray[selectedIndex].Split(',');
			if (USBDEVINFO.variablen.usballow != "1")
			{
				USBDEVINFO.variablen.usbkdnr = firmFields[1];
				USBDEVINFO.variablen.localpp = firmFields[2];
			}
			// The label shows the company name from personas. Names longer than 10 characters go
			// through StringHelper.Left with 10 and get "..." appended; for example, a
			// 14-character name is shortened.
			this.selectedPersonLabel.Text = this.translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_ausgewaehlte_personen") + " (" + this.personas[selectedIndex] + ")";
			if (this.personas[selectedIndex].Length > 10)
			{
				this.selectedPersonLabel.Text = this.translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_ausgewaehlte_personen") + " (" + App.Helpers.StringHelper.Left(this.personas[selectedIndex], 10) + "...)";
			}
			this.Kundenanzeige(2, firmFields[1], Convert.ToString(selectedIndex));
		}

		/// <summary>
		/// Clears the filter and certificate fields and shows the person panel again. The index
		/// read first is also kept in oldindex and is assigned back after the text boxes are
		/// cleared.
		/// </summary>
		private void ResetPersonSelection(object sender, EventArgs e)
		{
			int selectedIndex = this.companyListBox.SelectedIndex;
			USBDEVINFO.variablen.oldindex = this.companyListBox.SelectedIndex;
			this.LiveFilterTextBox.Text = "";
			this.CertificateTextBox.Text = "";
			this.companyListBox.SelectedIndex = selectedIndex;
			App.Helpers.HashHelper hashHelper = new App.Helpers.HashHelper();
			this.RecipientListPanel.Visible = true;
			this.GroupListPanel.Visible = false;
			this.GroupTile.Visible = false;
			this.DownloadTile.Visible = false;
			this.sendTile.Visible = false;
			// Deletes the per-user selection file. Its name uses 11 characters from position 5 of
			// the hash of loginname plus localkey, so the same user and key always give the same
			// file. File.Delete does not throw when the file is absent.
			File.Delete(USBDEVINFO.variablen.cryptpath + "\\_temp" + hashHelper.ComputeHash(USBDEVINFO.variablen.loginname + USBDEVINFO.variablen.localkey).Substring(5, 11) + ".txt");
		}

		/// <summary>
		/// Either moves from the group panel to the live input panel, or builds the recipient lists
		/// from the selected persons and groups.
		/// </summary>
		private void ConfirmRecipients(object sender, EventArgs e)
		{
			// Without selected persons, any selected groups are dropped. Groups are therefore only
			// added alongside persons.
			if (this.listBox_dashboard_personen.SelectedItems.Count == 0)
			{
				this.listBox_dashboard_gruppe.SelectedItems.Clear();
			}
			// The live input panel opens only from the group panel, when groups exist and persons
			// are selected. In that case the recipient lists are left untouched.
			if (this.GroupListPanel.Visible && this.listBox_dashboard_fakegroups.Items.Count > 0 && this.listBox_dashboard_personen.SelectedItems.Count > 0)
			{
				this.GroupListPanel.Visible = false;
				this.LiveInputPanel.Top = 160;
				this.LiveInputPanel.Left = 52;
				this.LiveInputPanel.Visible = true;
				this.LiveInputPanel.BringToFront();
			}
			else
			{
				this.LiveInputPanel.Visible = false;
				App.Helpers.HashHelper hashHelper = new App.Helpers.HashHelper();
				this.listBox_dashboard_personen.MouseHover -= new EventHandler(this.Tooltip_MouseHover);
				this.toolTip1.RemoveAll();
				this.welcomeLabel.Visible = true;
				this.captionLabel.Visible = false;
				this.FakeGroupListBox.Items.Clear();
				// Every run rebuilds the lists from scratch. encryptver starts with the program's
				// own Version, so it holds one item more than the selected persons.
				USBDEVINFO.variablen.sendtoemail.Clear();
				USBDEVINFO.variablen.selectetcust.Clear();
				USBDEVINFO.variablen.encryptver.Clear();
				USBDEVINFO.variablen.encryptcust.Clear();
				USBDEVINFO.variablen.encrypfirm = "";
				USBDEVINFO.variablen.encryptver.Add(USBDEVINFO.variablen.Version.Trim());
				File.Delete(USBDEVINFO.variablen.cryptpath + "\\_temp" + hashHelper.ComputeHash(USBDEVINFO.variablen.loginname + USBDEVINFO.variablen.localkey).Substring(5, 11) + ".txt");
				string[] clientFields = null;
				foreach (int personIndex in this.listBox_dashboard_personen.SelectedIndices)
				{
					USBDEVINFO.variablen.groupkey = "";
					// Person records in custarrayc2 are comma-separated. Fields 0 and 1 form the
					// shown name, field 2 goes to encryptver and field 3 to encryptcust. Field 4
					// holds the firm with an optional value after "#", and field 5 goes to
					// sendtoemail.
					clientFields = USBDEVINFO.variablen.custarrayc2[personIndex].Split(',');
					// A field 3 starting with AXO marks a one-way entry. For it, encryptcust gets
					// the pdftooltip text at that index, then ";" and fields 1 and 0, instead of
					// field 3.
					if (App.Helpers.StringHelper.Left(clientFields[3], 3) == "AXO")
					{
						this.FakeGroupListBox.Items.Add(new App.Helpers.ContactItem(clientFields[0] + ", " + clientFields[1], Properties.Resources.oneway, Properties.Resources.oneway, "ZENMEVIO"));
						USBDEVINFO.variablen.encryptcust.Add(USBDEVINFO.variablen.pdftooltip[personIndex] + ";" + clientFields[1] + " " + clientFields[0]);
					}
					else
					{
						// Checks the text inside the last parentheses of field 1. For example,
						// "Sales (TEAM)" yields TEAM and is shown as a team, while "Smith" yields
						// "Smith".
						if (clientFields[1].Split('(').Last().Split(')')[0] != "TEAM")
						{
							this.FakeGroupListBox.Items.Add(new App.Helpers.ContactItem(clientFields[0] + ", " + clientFields[1], Properties.Resources.people_with_back, Properties.Resources.people_with_back, "ZENMEVIO"));
							USBDEVINFO.variablen.encryptcust.Add(clientFields[3]);
						}
						else
						{
							this.FakeGroupListBox.Items.Add(new App.Helpers.ContactItem("Team " + clientFields[0], Properties.Resources.blue_searchgroup_w_bg, Properties.Resources.blue_searchgroup_w_bg, "ZENMEVIO"));
							USBDEVINFO.variablen.encryptcust.Add(clientFields[3]);
						}
					}
					USBDEVINFO.variablen.encryptver.Add(clientFields[2].Trim());
					// encrypfirm is overwritten on each pass, so it ends up holding the firm of
					// the last selected person.
					USBDEVINFO.variablen.encrypfirm = clientFields[4].Split('#')[0];
					// selectetcust records "company,person" index pairs; groups add "G,index"
					// below. The whole list is written to the temp file.
					USBDEVINFO.variablen.selectetcust.Add(this.companyListBox.SelectedIndex + "," + personIndex);
					USBDEVINFO.variablen.sendtoemail.Add(clientFields[5]);
				}
				if (this.listBox_dashboard_gruppe.SelectedIndex != -1)
				{
					foreach (int groupIndex in this.listBox_dashboard_gruppe.SelectedIndices)
					{
						this.ExportLabel.Visible = true;
						// groupIndex indexes listBox_dashboard_fakegroups, so that list must stay
						// parallel to listBox_dashboard_gruppe; the trailing "*" marks entries
						// taken from the group list.
						this.FakeGroupListBox.Items.Add(new App.Helpers.ContactItem("Team " + this.listBox_dashboard_fakegroups.Items[groupIndex].ToString().Split(',')[0] + "*", Properties.Resources.blue_searchgroup_w_bg, Properties.Resources.blue_searchgroup_w_bg, "ZENMEVIO"));
						USBDEVINFO.variablen.encryptcust.Add(this.listBox_dashboard_fakegroups.Items[groupIndex].ToString().Split(',')[1]);
						USBDEVINFO.variablen.selectetcust.Add("G," + groupIndex);
					}
				}
				// Because the Delete above runs first, AppendAllLines leaves the file holding only
				// this selection.
				File.AppendAllLines(USBDEVINFO.variablen.cryptpath + "\\_temp" + hashHelper.ComputeHash(USBDEVINFO.variablen.loginname + USBDEVINFO.variablen.localkey).Substring(5, 11) + ".txt", USBDEVINFO.variablen.selectetcust);
				this.RecipientListPanel.Visible = false;
				this.GroupListPanel.Visible = false;
				this.GroupTile.Visible = false;
				this.DownloadTile.Visible = false;
				// groupkey is cleared for each person in the loop and set here only from the last
				// person's field 4 after "#". For example, "Firm#K1" gives K1.
				if (clientFields != null)
				{
					if (clientFields[4].Split('#').Length > 1)
					{
						USBDEVINFO.variablen.groupkey = clientFields[4].Split('#')[1];
					}
				}
				if (this.FakeGroupListBox.Items.Count > 0)
				{
					// Send is offered only when there are recipients and something to send: more
					// than one row in fileGrid, or a message.
					if (this.fileGrid.Rows.Count > 1 || this.messageTextBox.Text.Length > 0)
					{
						this.sendTile.Visible = true;
					}
					else
					{
						this.sendTile.Visible = false;
					}
					this.FakeGroupPanel.Visible = true;
				}
				else
				{
					this.FakeGroupPanel.Visible = false;
					this.sendTile.Visible = false;
					// With no recipients, the selection file is removed again.
					File.Delete(USBDEVINFO.variablen.cryptpath + "\\_temp" + hashHelper.ComputeHash(USBDEVINFO.variablen.loginname + USBDEVINFO.variablen.localkey).Substring(5, 11) + ".txt");
				}
				// Makes the summary list display-only.
				this.FakeGroupListBox.SelectionMode = SelectionMode.None;
			}
		}

		/// <summary>
		/// Refills the company controls and the slot arrays from the loader's entries. For each
		/// entry, it calls Kundenanzeige mode 4 to decide whether to list it, and mode 1 for each
		/// entry it lists. Only firmarray is cleared first; firmpassp and personas are just
		/// overwritten at the slots used.
		/// </summary>
		public void Firmenanzeige()
		{
			Array.Clear(USBDEVINFO.variablen.firmarray, 0, USBDEVINFO.variablen.firmarray.Length);
			// firmautharray gets room for every entry again (the end of the last listing trimmed it).
			Array.Resize<string>(ref USBDEVINFO.variablen.firmautharray, USBDEVINFO.variablen.firmarray.Length);
			this.LiveGroupListBox.Items.Clear();
			this.treeView_kontakte_verwalten.Nodes.Clear();
			this.companyListBox.Items.Clear();
			this.LiveListBox.Items.Clear();
			string[] firmFields = null;
			string slot = "0";
			string displayResult = "X";
			App.Helpers.ClientRecordLoader loader = new App.Helpers.ClientRecordLoader();
			int entryCount = 0;
			foreach (object entry in loader.GetFirmEntries())
			{
				// firmarray and firmpassp are indexed by slot, which advances only when an entry
				// is displayed, so a hidden entry's slot is overwritten by the next entry;
				// firmautharray uses entryCount, which counts every entry.
				USBDEVINFO.variablen.firmarray[Convert.ToInt32(slot)] = Convert.ToString(entry);
				firmFields = Convert.ToString(entry).Split(',');
				// The passphrase history is looked up by field 1 before any ONEWAYS replacement,
				// so it uses the stored value, as firmautharray does.
				string passphrases = loader.GetPassphraseHistory(firmFields[1]);
				USBDEVINFO.variablen.firmpassp[Convert.ToInt32(slot)] = passphrases;
				USBDEVINFO.variablen.firmautharray[entryCount] = firmFields[1];
				entryCount++;
				// ONEWAYS entries are listed under the current usbkdnr, so they pass the usbkdnr
				// test below whenever Kundenanzeige returns "0".
				if (firmFields[1] == "ONEWAYS")
				{
					firmFields[1] = USBDEVINFO.variablen.usbkdnr;
				}
				displayResult = this.Kundenanzeige(4, firmFields[1], slot);
				// An entry for which Kundenanzeige(4) returns "0" is listed only when field 1
				// matches usbkdnr. It takes a slot like every listed entry, so companyListBox
				// lists it too: its positions are the slots of firmarray and personas.
				if (firmFields[0] != "#TOREG#" && displayResult == "0" && firmFields[1] == USBDEVINFO.variablen.usbkdnr)
				{
					this.companyListBox.Items.Add(new App.Helpers.ContactItem(firmFields[0], Properties.Resources.haeschen, Properties.Resources.haeschen_blau, "ZENMEVIO"));
					this.LiveListBox.Items.Add(new App.Helpers.ContactItem(firmFields[0], Properties.Resources.haeschen, Properties.Resources.haeschen_blau, "ZENMEVIO"));
					this.treeView_kontakte_verwalten.Nodes.Add(slot, firmFields[0]);
					this.LiveGroupListBox.Items.Add(firmFields[0] + "," + firmFields[1]);
					this.personas[Convert.ToInt32(slot)] = firmFields[0];
					// Nodes are keyed by the counter string, so this finds the node just added,
					// before slot advances.
					this.treeView_kontakte_verwalten.Nodes[slot].ImageIndex = 0;
					this.Kundenanzeige(1, firmFields[1], slot);
					slot = Convert.ToString(Convert.ToInt32(slot) + 1);
				}
				// Field 0 of #TOREG# is never listed, and any result other than "0" lists the
				// entry regardless of usbkdnr. The two conditions exclude each other, so an entry
				// is added at most once.
				if (firmFields[0] != "#TOREG#" && displayResult != "0")
				{
					this.companyListBox.Items.Add(new App.Helpers.ContactItem(firmFields[0], Properties.Resources.haeschen, Properties.Resources.haeschen_blau, "ZENMEVIO"));
					this.LiveListBox.Items.Add(new App.Helpers.ContactItem(firmFields[0], Properties.Resources.haeschen, Properties.Resources.haeschen_blau, "ZENMEVIO"));
					this.treeView_kontakte_verwalten.Nodes.Add(slot, firmFields[0]);
					this.LiveGroupListBox.Items.Add(firmFields[0] + "," + firmFields[1]);
					this.personas[Convert.ToInt32(slot)] = firmFields[0];
					this.treeView_kontakte_verwalten.Nodes[slot].ImageIndex = 0;
					this.Kundenanzeige(1, firmFields[1], slot);
					slot = Convert.ToString(Convert.ToInt32(slot) + 1);
				}
			}
			// Trims firmautharray to one slot past the last entry written, e.g. 3 entries give
			// length 4.
			Array.Resize<string>(ref USBDEVINFO.variablen.firmautharray, entryCount + 1);
		}
	}
}
