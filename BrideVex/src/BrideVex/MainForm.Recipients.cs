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
		private void BackToCompanies(object sender, EventArgs e)
		{
			if (this.GroupListPanel.Visible || this.RecipientListPanel.Visible)
			{
				return;
			}
			this.ExportLabel.Visible = false;
			this.RecipientListPanel.Top = 160;
			this.RecipientListPanel.Left = 52;
			this.BackupTile.MouseHover -= new EventHandler(this.Tooltip_MouseHover);
			this.toolTip1.RemoveAll();
			// Firmenanzeige clears companyListBox, so the index is read first and set again
			// afterwards; it must still fall within the rebuilt list, or setting it throws.
			int selectedIndex = this.companyListBox.SelectedIndex;
			this.listBox_dashboard_personen.SelectionMode = SelectionMode.MultiSimple;
			bool flag = USBDEVINFO.variablen.usbkdnr == "ONEWAYS";
			if (flag)
			{
				USBDEVINFO.variablen.usbkdnr = USBDEVINFO.variablen.usbkdnrbkp;
			}
			this.Firmenanzeige();
			this.companyListBox.SelectedIndex = selectedIndex;
			bool flag2 = this.companyListBox.SelectedIndex != -1;
			if (flag2)
			{
				this.companyListBox.SetSelected(selectedIndex, true);
				// firmarray entries are comma-separated and need at least three fields; when
				// usballow is "1", usbkdnr and localpp keep their current values.
				string text = USBDEVINFO.variablen.firmarray[selectedIndex];
				char[] separator = new char[]
				{
					','
				};
				string[] array = text.Split(separator);
				bool flag3 = USBDEVINFO.variablen.usballow != "1";
				if (flag3)
				{
					USBDEVINFO.variablen.usbkdnr = array[1];
					USBDEVINFO.variablen.localpp = array[2];
				}
				bool flag4 = this.listBox_dashboard_fakeclients.Items.Count == 0;
				if (flag4)
				{
					this.Kundenanzeige(6, array[1], Convert.ToString(selectedIndex));
				}
			}
			else
			{
				this.Kundenanzeige(6, "", "0");
			}
			Algo.GetAlgorithm getAlgorithm = new Algo.GetAlgorithm();
			string text2 = USBDEVINFO.variablen.mainformnum;
			char[] separator2 = new char[]
			{
				','
			};
			// mainformnum must hold at least 14 comma-separated fields, since fields 12 and 13 are
			// read.
			string[] array2 = text2.Split(separator2);
			this.messageTile.Text = this.translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message");
			bool flag5 = this.messageTextBox.Text.Length > 0;
			if (flag5)
			{
				File.WriteAllText(USBDEVINFO.variablen.cryptpath + "\\message.icrmsg", getAlgorithm.algoenc(array2[12], this.messageTextBox.Text, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", ""));
				this.messageTile.Text = this.translator.ReadIniValueUtf8("DASHBOARD", "metroTile_dashboard_message3");
			}
			this.welcomeLabel.Visible = false;
			this.ReplyDateLabel.Visible = false;
			this.captionLabel.Visible = true;
			this.headlineLabel.Text = this.translator.ReadIniValueUtf8("DASHBOARD", "headline1");
			bool flag6 = this.listBox_dashboard_personen.SelectedItems.Count > 0;
			if (flag6)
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
			bool visible = this.messageTextBox.Visible;
			if (visible)
			{
				// A visible text box rewrites message.icrmsg using field 13, overwriting the file
				// written above with field 12, even when the text is empty.
				File.WriteAllText(USBDEVINFO.variablen.cryptpath + "\\message.icrmsg", getAlgorithm.algoenc(array2[13], this.messageTextBox.Text, USBDEVINFO.variablen.password, "SALT_PLACEHOLDER", "", ""));
				this.ReplyDateLabel.Visible = false;
				this.messageTextBox.Visible = false;
			}
			// owid, the one-way list, exists only in server mode (TS); with a key the user comes back to
			// the companies, or to the persons of the company already chosen.
			bool flag8 = USBDEVINFO.variablen.appstart == "TS";
			if (flag8)
			{
				this.companyListBox.SelectedIndex = USBDEVINFO.variablen.owid;
			}
			bool flag7 = flag8 && this.listBox_dashboard_personen.SelectedItems.Count <= 0;
			if (flag7)
			{
				// With no person selected, the group panel is opened through the double-click
				// handler, which ignores its sender and arguments.
				this.listBox_dashboard_schlüsselgruppe_DoubleClick(null, null);
			}
		}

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
			// The panel is already shown when no company is selected; only the label and customer
			// reload are skipped.
			int selectedIndex = this.companyListBox.SelectedIndex;
			if (selectedIndex < 0)
			{
				return;
			}
			string text = USBDEVINFO.variablen.firmarray[selectedIndex];
			char[] separator = new char[]
			{
				','
			};
			string[] array = text.Split(separator);
			bool flag = USBDEVINFO.variablen.usballow != "1";
			if (flag)
			{
				USBDEVINFO.variablen.usbkdnr = array[1];
				USBDEVINFO.variablen.localpp = array[2];
			}
			this.selectedPersonLabel.Text = this.translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_ausgewaehlte_personen") + " (" + this.personas[selectedIndex] + ")";
			// Names over 10 characters are cut, e.g. "Alpha Beta Ltd" shows as "(Alpha Beta...)".
			bool flag2 = this.personas[selectedIndex].Length > 10;
			if (flag2)
			{
				this.selectedPersonLabel.Text = this.translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_ausgewaehlte_personen") + " (" + App.Helpers.StringHelper.Left(this.personas[selectedIndex], 10) + "...)";
			}
			this.Kundenanzeige(2, array[1], Convert.ToString(selectedIndex));
		}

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
			// Same file name as in ConfirmRecipients: 11 characters from offset 5 of the hash, so
			// the hash string needs at least 16 characters.
			File.Delete(USBDEVINFO.variablen.cryptpath + "\\_temp" + hashHelper.ComputeHash(USBDEVINFO.variablen.loginname + USBDEVINFO.variablen.localkey).Substring(5, 11) + ".txt");
		}

		private void ConfirmRecipients(object sender, EventArgs e)
		{
			bool flag = this.listBox_dashboard_personen.SelectedItems.Count == 0;
			if (flag)
			{
				this.listBox_dashboard_gruppe.SelectedItems.Clear();
			}
			// With groups available and people chosen on the group panel, this step only moves to
			// the live input panel; the recipient lists are built on a later confirm.
			bool flag2 = this.GroupListPanel.Visible && this.listBox_dashboard_fakegroups.Items.Count > 0 && this.listBox_dashboard_personen.SelectedItems.Count > 0;
			if (flag2)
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
				USBDEVINFO.variablen.sendtoemail.Clear();
				USBDEVINFO.variablen.selectetcust.Clear();
				USBDEVINFO.variablen.encryptver.Clear();
				USBDEVINFO.variablen.encryptcust.Clear();
				USBDEVINFO.variablen.encrypfirm = "";
				// encryptver starts with the own version, so it holds one more entry than there
				// are selected people.
				USBDEVINFO.variablen.encryptver.Add(Convert.ToString(USBDEVINFO.variablen.Version.Trim()));
				// Deleted before appending below, since AppendAllLines would otherwise add to an
				// earlier selection.
				File.Delete(USBDEVINFO.variablen.cryptpath + "\\_temp" + hashHelper.ComputeHash(USBDEVINFO.variablen.loginname + USBDEVINFO.variablen.localkey).Substring(5, 11) + ".txt");
				string[] array = null;
				foreach (int num in this.listBox_dashboard_personen.SelectedIndices)
				{
					// groupkey is reset only inside this loop, so with no person selected it keeps
					// its previous value.
					USBDEVINFO.variablen.groupkey = "";
					// custarrayc2 records need at least six comma-separated fields; when field 3
					// starts with "AXO", the pdftooltip entry plus the name is stored instead of
					// field 3.
					string text = USBDEVINFO.variablen.custarrayc2[num];
					char[] separator = new char[]
					{
						','
					};
					array = text.Split(separator);
					bool flag3 = App.Helpers.StringHelper.Left(array[3], 3) == "AXO";
					if (flag3)
					{
						this.FakeGroupListBox.Items.Add(new App.Helpers.ContactItem(array[0] + ", " + array[1], Properties.Resources.oneway, Properties.Resources.oneway, "ZENMEVIO"));
						USBDEVINFO.variablen.encryptcust.Add(string.Concat(new string[]
						{
							USBDEVINFO.variablen.pdftooltip[num],
							";",
							array[1],
							" ",
							array[0]
						}));
					}
					else
					{
						string text2 = array[1];
						char[] separator2 = new char[]
						{
							'('
						};
						// Takes the text after the last '(' up to ')', e.g. "Sales (TEAM)" gives
						// "TEAM"; a field without parentheses is compared whole.
						string text3 = text2.Split(separator2).Last<string>();
						char[] separator3 = new char[]
						{
							')'
						};
						bool flag4 = text3.Split(separator3)[0] != "TEAM";
						if (flag4)
						{
							this.FakeGroupListBox.Items.Add(new App.Helpers.ContactItem(array[0] + ", " + array[1], Properties.Resources.people_with_back, Properties.Resources.people_with_back, "ZENMEVIO"));
							USBDEVINFO.variablen.encryptcust.Add(array[3]);
						}
						else
						{
							this.FakeGroupListBox.Items.Add(new App.Helpers.ContactItem("Team " + array[0], Properties.Resources.blue_searchgroup_w_bg, Properties.Resources.blue_searchgroup_w_bg, "ZENMEVIO"));
							USBDEVINFO.variablen.encryptcust.Add(array[3]);
						}
					}
					USBDEVINFO.variablen.encryptver.Add(Convert.ToString(array[2].Trim()));
					string text4 = array[4];
					char[] separator4 = new char[]
					{
						'#'
					};
					// Overwritten on each pass, so the last selected person decides encrypfirm;
					// likewise groupkey below comes only from that person's field 4 after '#'.
					USBDEVINFO.variablen.encrypfirm = text4.Split(separator4)[0];
					// People are recorded as "company,index" and groups as "G,index"; these lines
					// make up the temp file.
					USBDEVINFO.variablen.selectetcust.Add(this.companyListBox.SelectedIndex + "," + num);
					USBDEVINFO.variablen.sendtoemail.Add(array[5]);
				}
				bool flag5 = this.listBox_dashboard_gruppe.SelectedIndex != -1;
				if (flag5)
				{
					foreach (int num2 in this.listBox_dashboard_gruppe.SelectedIndices)
					{
						this.ExportLabel.Visible = true;
						ListBox.ObjectCollection items = this.FakeGroupListBox.Items;
						string text5 = "Team ";
						// num2 indexes listBox_dashboard_fakegroups, so that list must stay
						// parallel to listBox_dashboard_gruppe; the trailing "*" marks entries
						// taken from the group list.
						string text6 = this.listBox_dashboard_fakegroups.Items[num2].ToString();
						char[] separator5 = new char[]
						{
							','
						};
						items.Add(new App.Helpers.ContactItem(text5 + text6.Split(separator5)[0] + "*", Properties.Resources.blue_searchgroup_w_bg, Properties.Resources.blue_searchgroup_w_bg, "ZENMEVIO"));
						List<string> list = USBDEVINFO.variablen.encryptcust;
						string text7 = this.listBox_dashboard_fakegroups.Items[num2].ToString();
						char[] separator6 = new char[]
						{
							','
						};
						list.Add(Convert.ToString(text7.Split(separator6)[1]));
						USBDEVINFO.variablen.selectetcust.Add("G," + num2);
					}
				}
				File.AppendAllLines(USBDEVINFO.variablen.cryptpath + "\\_temp" + hashHelper.ComputeHash(USBDEVINFO.variablen.loginname + USBDEVINFO.variablen.localkey).Substring(5, 11) + ".txt", USBDEVINFO.variablen.selectetcust);
				this.RecipientListPanel.Visible = false;
				this.GroupListPanel.Visible = false;
				this.GroupTile.Visible = false;
				this.DownloadTile.Visible = false;
				bool flag6 = array != null;
				if (flag6)
				{
					string text8 = array[4];
					char[] separator7 = new char[]
					{
						'#'
					};
					bool flag7 = text8.Split(separator7).Count<string>() > 1;
					if (flag7)
					{
						string text9 = array[4];
						char[] separator8 = new char[]
						{
							'#'
						};
						USBDEVINFO.variablen.groupkey = text9.Split(separator8)[1];
					}
				}
				bool flag8 = this.FakeGroupListBox.Items.Count > 0;
				if (flag8)
				{
					bool flag9 = this.fileGrid.Rows.Count > 1 || this.messageTextBox.Text.Length > 0;
					if (flag9)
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
					// With no recipients, the file just written is removed.
					File.Delete(USBDEVINFO.variablen.cryptpath + "\\_temp" + hashHelper.ComputeHash(USBDEVINFO.variablen.loginname + USBDEVINFO.variablen.localkey).Substring(5, 11) + ".txt");
				}
				// The summary list is display-only.
				this.FakeGroupListBox.SelectionMode = SelectionMode.None;
			}
		}

		public void Firmenanzeige()
		{
			Array.Clear(USBDEVINFO.variablen.firmarray, 0, USBDEVINFO.variablen.firmarray.Length);
			// firmautharray gets room for every entry again (the end of the last listing trimmed it).
			Array.Resize<string>(ref USBDEVINFO.variablen.firmautharray, USBDEVINFO.variablen.firmarray.Length);
			this.LiveGroupListBox.Items.Clear();
			this.treeView_kontakte_verwalten.Nodes.Clear();
			this.companyListBox.Items.Clear();
			this.LiveListBox.Items.Clear();
			string[] array = null;
			string text = "0";
			string displayResult = "X";
			App.Helpers.ClientRecordLoader loader = new App.Helpers.ClientRecordLoader();
			int num = 0;
			foreach (object current in loader.GetFirmEntries())
			{
				// firmarray and firmpassp are indexed by text, which advances only when an entry
				// is displayed, so a hidden entry's slot is overwritten by the next entry;
				// firmautharray uses num, which counts every entry.
				USBDEVINFO.variablen.firmarray[Convert.ToInt32(text)] = Convert.ToString(current);
				string text2 = Convert.ToString(current);
				char[] separator = new char[]
				{
					','
				};
				array = text2.Split(separator);
				string value = loader.GetPaymentHistory(array[1]);
				USBDEVINFO.variablen.firmpassp[Convert.ToInt32(text)] = Convert.ToString(value);
				// firmautharray keeps field 1 as read, before "ONEWAYS" is replaced by usbkdnr
				// below.
				USBDEVINFO.variablen.firmautharray[num] = array[1];
				num++;
				bool flag = array[1] == "ONEWAYS";
				if (flag)
				{
					array[1] = USBDEVINFO.variablen.usbkdnr;
				}
				displayResult = this.Kundenanzeige(4, array[1], text);
				// An entry for which Kundenanzeige(4) returns "0" is listed only when field 1
				// matches usbkdnr. It takes a slot like every listed entry, so companyListBox
				// lists it too: its positions are the slots of firmarray and personas.
				bool flag2 = array[0] != "#TOREG#" && displayResult == "0" && array[1] == USBDEVINFO.variablen.usbkdnr;
				if (flag2)
				{
					this.companyListBox.Items.Add(new App.Helpers.ContactItem(array[0], Properties.Resources.haeschen, Properties.Resources.haeschen_blau, "ZENMEVIO"));
					this.LiveListBox.Items.Add(new App.Helpers.ContactItem(array[0], Properties.Resources.haeschen, Properties.Resources.haeschen_blau, "ZENMEVIO"));
					this.treeView_kontakte_verwalten.Nodes.Add(text, array[0]);
					this.LiveGroupListBox.Items.Add(array[0] + "," + array[1]);
					this.personas[Convert.ToInt32(text)] = array[0];
					// Nodes are keyed by the counter string, so this finds the node just added,
					// before text advances.
					this.treeView_kontakte_verwalten.Nodes[text].ImageIndex = 0;
					this.Kundenanzeige(1, array[1], text);
					text = Convert.ToString(Convert.ToInt32(text) + 1);
				}
				bool flag3 = array[0] != "#TOREG#" && displayResult != "0";
				if (flag3)
				{
					this.companyListBox.Items.Add(new App.Helpers.ContactItem(array[0], Properties.Resources.haeschen, Properties.Resources.haeschen_blau, "ZENMEVIO"));
					this.LiveListBox.Items.Add(new App.Helpers.ContactItem(array[0], Properties.Resources.haeschen, Properties.Resources.haeschen_blau, "ZENMEVIO"));
					this.treeView_kontakte_verwalten.Nodes.Add(text, array[0]);
					this.LiveGroupListBox.Items.Add(array[0] + "," + array[1]);
					this.personas[Convert.ToInt32(text)] = array[0];
					this.treeView_kontakte_verwalten.Nodes[text].ImageIndex = 0;
					this.Kundenanzeige(1, array[1], text);
					text = Convert.ToString(Convert.ToInt32(text) + 1);
				}
			}
			// Trims firmautharray to one slot past the last entry written, e.g. 3 entries give
			// length 4.
			Array.Resize<string>(ref USBDEVINFO.variablen.firmautharray, num + Convert.ToInt32("1"));
		}
	}
}
