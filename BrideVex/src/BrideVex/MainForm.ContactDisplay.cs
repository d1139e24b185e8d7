/*
 * Fills the main form's contact views from comma-separated client records and drives the
 * three-step contacts screen. Kundenanzeige loads records through ClientRecordLoader. Depending on
 * its mode number, it fills the contacts tree, the dashboard list boxes and the shared arrays in
 * USBDEVINFO.variablen, and returns a count as text. Each ShowContactsStep method sets the
 * headline, the highlighted step label, the tab stops and the enabled boxes, then animates the
 * panels into place. HideStatusLabels switches off the timer and labels those methods turn on. The
 * last two handlers switch masking of the passphrase box on and off.
 */
#region USING_DIRECTIVES

using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Resources;

using MetroFramework;
using MetroFramework.Animation;
using MetroFramework.Controls;

using App.Helpers;

using BrideVex.Properties;

#endregion

namespace BrideVex
{
	public partial class MainForm : MetroFramework.Forms.MetroForm
	{
		/// <summary>
		/// The custarrayc1 slot of a contact in the contacts tree: its index under its company,
		/// then the company's index padded to two digits, so contact 1 of company "2" is slot 102
		/// and contact 11 of company "12" slot 1112 (apart while the companies are below 100).
		/// </summary>
		static string ContactSlot(int contact, string company)
		{
			return Convert.ToString(contact) + company.PadLeft(2, '0');
		}

		/// <summary>
		/// Runs one of seven modes chosen by ccase; any other value does nothing and returns "0".
		/// Records are split on commas and fields 0, 1, 3, 4 and 5 are read by index, so a record
		/// with too few fields throws IndexOutOfRangeException in a mode that reads them. Mode 4
		/// returns the record count; the others return ic.
		/// </summary>
		public string Kundenanzeige(int ccase, string kdnr, string findex)
		{
			string[] custarray;
			
			int clength;

			// ic counts the records handled and is also the write index into custarrayc2 and
			// pdftooltip and the contact part of the custarrayc1 slot, so those arrays must be
			// long enough for every record.
			int ic = 0;
			ClientRecordLoader kddb = new ClientRecordLoader();
			// Mode 1 adds each record as a child of root node findex, labeled with fields 0 and 1,
			// and keeps the full record in custarrayc1. For example, the third record (ic 2) of
			// company "5" goes to slot 205.
			if (ccase == 1) {
				foreach (Object rein in kddb.GetClientEntriesByClient(kdnr))
				{
					// findex must be numeric (below 100, see ContactSlot), and it must also be the
					// key of an existing root node.
					string slot = ContactSlot(ic, findex);
					USBDEVINFO.variablen.custarrayc1[Convert.ToInt32(slot)] = Convert.ToString(rein);
					custarray = (Convert.ToString(rein)).Split(',');
					this.treeView_kontakte_verwalten.Nodes[findex].Nodes.Add(custarray[0] + "," + custarray[1]);
					this.treeView_kontakte_verwalten.Nodes[findex].LastNode.ImageIndex = 1;
					this.treeView_kontakte_verwalten.Nodes[findex].LastNode.SelectedImageIndex = 1;
					ic++;
				}
				// Menus are set on every root node and its direct children, not only on findex, so
				// nodes added by earlier calls are covered as well.
				foreach (TreeNode trnode in this.treeView_kontakte_verwalten.Nodes)
				{
					trnode.ContextMenuStrip = RootNodeMenu;
					foreach (TreeNode cnode in trnode.Nodes)
					{
						if (cnode != trnode) {
							cnode.ContextMenuStrip = ChildNodeMenu;
						}
					}
				}
			}
			
			// Mode 2 rebuilds the team and person lists. listBox_dashboard_personen,
			// listBox_dashboard_fakeclients and custarrayc2 each get one row per record in the
			// same order, so index i refers to the same record in all three. pdftooltip is filled
			// only at the indexes of "AXO" records.
			if (ccase == 2) {
				
				Array.Clear(USBDEVINFO.variablen.custarrayc2, 0, USBDEVINFO.variablen.custarrayc2.Length);
				Array.Clear(USBDEVINFO.variablen.pdftooltip, 0, USBDEVINFO.variablen.pdftooltip.Length);
				this.listBox_dashboard_personen.Items.Clear();
				this.listBox_dashboard_gruppe.Items.Clear();
				this.listBox_dashboard_fakeclients.Items.Clear();
				this.listBox_dashboard_fakegroups.Items.Clear();
				
				 // Field 0 of a grouparray entry is the team name and field 2 its flag; "1" also
				 // selects the team. An entry whose flag is neither "1" nor "0" gets a team item
				 // but no fakegroups row.
				 foreach (string grpstring in USBDEVINFO.variablen.grouparray)
				{
					this.listBox_dashboard_gruppe.Items.Add(new ContactItem("Team " + grpstring.Split(',')[0], Resources.blue_searchgroup, Resources.blue_searchgroup_w_bg, "ZENMEVIO"));
					
					
					if (grpstring.Split(',')[2] == "1") {
						
						this.listBox_dashboard_gruppe.SetSelected(this.listBox_dashboard_gruppe.Items.Count - 1, true);
						
						this.listBox_dashboard_fakegroups.Items.Add(grpstring + ",1");
					}
					
					if (grpstring.Split(',')[2] == "0") {
						
						this.listBox_dashboard_fakegroups.Items.Add(grpstring + ",0");
					}

				}
				
				foreach (Object rein in kddb.GetClientEntries(kdnr))
				{
					// The test sits inside the loop, so usbindex changes only if the client has at
					// least one record.
					if(kdnr.Trim() == USBDEVINFO.variablen.usbkdnrbkp.Trim())
					{
						USBDEVINFO.variablen.usbindex = findex;
					}
					USBDEVINFO.variablen.custarrayc2[Convert.ToInt32(ic)] = Convert.ToString(rein);
					custarray = (Convert.ToString(rein)).Split(',');
					// Entries for which StringHelper.Left of field 3 gives "AXO" get the oneway
					// icon. Other entries are split into teams and persons by "(TEAM)" in field 1.
					if(StringHelper.Left(custarray[3],3) == "AXO")
					{
						if(custarray[0] == "new")
						{
							this.listBox_dashboard_personen.Items.Add(new ContactItem("*NEW*", Resources.oneway, Resources.oneway, "ZENMEVIO"));
							this.listBox_dashboard_personen.ContextMenuStrip = ContactContextMenu;
							// Field 3 is kept with its first three characters removed.
							// ContactContextMenu is attached to the whole list box and is never
							// removed in this mode.
							USBDEVINFO.variablen.pdftooltip[ic] = custarray[3].Remove(0,3);
						}
						else
						{
							this.listBox_dashboard_personen.Items.Add(new ContactItem(custarray[0] + ", " + custarray[1], Resources.oneway, Resources.oneway, "ZENMEVIO"));
							this.listBox_dashboard_personen.ContextMenuStrip = ContactContextMenu;
							USBDEVINFO.variablen.pdftooltip[ic] = custarray[3].Remove(0,3);
						}
					}
					else if (custarray[1].Contains("(TEAM)"))
					{
						
						this.listBox_dashboard_personen.Items.Add(new ContactItem("Team " + custarray[0], Resources.blue_searchgroup, Resources.blue_searchgroup_w_bg, "ZENMEVIO"));
					}
					else
					{
						this.listBox_dashboard_personen.Items.Add(new ContactItem(custarray[0] + ", " + custarray[1], Resources.blue_people, Resources.people_with_back, "ZENMEVIO"));
					}
					
					// Every record adds one row, e.g. "A,B,x,y,42" gives "0,A,B,42".
					this.listBox_dashboard_fakeclients.Items.Add("0," + custarray[0] + "," + custarray[1] + "," + custarray[4]);

					ic++;
				}
				
				// A company must be selected, since SelectedIndex -1 makes the firmarray lookup
				// throw. For a "ONEWAYS" company, the extra "*NEW*" row is counted in ic but has
				// no custarrayc2 entry.
				int companyIndex = this.companyListBox.SelectedIndex;
				string companyEntry = USBDEVINFO.variablen.firmarray[companyIndex];
				if (companyEntry.Split(',')[0] == "ONEWAYS") {
					this.listBox_dashboard_personen.Items.Add(new ContactItem("*NEW*", Resources.oneway, Resources.oneway, "ZENMEVIO"));
					this.listBox_dashboard_fakeclients.Items.Add("0,new,new,new");

					ic++;
				}

			}
			// Mode 3 refills custarrayc2 and sendtoemail in record order, taking field 5 of each
			// record for sendtoemail; it touches no control.
			if (ccase == 3) {
				Array.Clear(USBDEVINFO.variablen.custarrayc2, 0, USBDEVINFO.variablen.custarrayc2.Length);
				USBDEVINFO.variablen.sendtoemail.Clear();
				foreach (Object rein in kddb.GetClientEntries(kdnr))
				{
					USBDEVINFO.variablen.custarrayc2[Convert.ToInt32(ic)] = Convert.ToString(rein);
					custarray = (Convert.ToString(rein)).Split(',');
					USBDEVINFO.variablen.sendtoemail.Add(custarray[5]);
					ic++;
				}
			}
			if (ccase == 4) {
				clength = kddb.GetClientEntries(kdnr).Length;
				return Convert.ToString(clength);
			}
			// Mode 5 rebuilds only the persons list and custarrayc2; it adds no fakeclients rows,
			// tooltips or context menu. Each record gets one item and one slot, so both stay in
			// step.
			if (ccase == 5)
			{

				Array.Clear(USBDEVINFO.variablen.custarrayc2, 0, USBDEVINFO.variablen.custarrayc2.Length);
				this.listBox_dashboard_personen.Items.Clear();
				
				int selectedCount = 0;
				// Items.Clear above also clears the selection, so the count is 0 here and mode 3
				// runs. The loop below then writes the same records into custarrayc2 again from
				// index 0.
				foreach (var item in this.listBox_dashboard_personen.SelectedItems)
				{
					selectedCount++;
				}
				
				
				if (selectedCount == 0)
				{
					Kundenanzeige(3, kdnr, findex);
				}
				
				foreach (Object rein in kddb.GetClientEntries(kdnr))
				{
					custarray = (Convert.ToString(rein)).Split(',');
					// Unlike mode 2, "new" records get the "*NEW*" label in the person branch too.
					if(StringHelper.Left(custarray[3],3) == "AXO")
					{
						if(custarray[0] == "new")
						{
							this.listBox_dashboard_personen.Items.Add(new ContactItem("*NEW*", Resources.oneway, Resources.people_with_back, "ZENMEVIO"));
							USBDEVINFO.variablen.custarrayc2[Convert.ToInt32(ic)] = Convert.ToString(rein);
							ic++;
						}
						else
						{
							this.listBox_dashboard_personen.Items.Add(new ContactItem(custarray[0] + ", " + custarray[1], Resources.oneway, Resources.oneway, "ZENMEVIO"));
							USBDEVINFO.variablen.custarrayc2[Convert.ToInt32(ic)] = Convert.ToString(rein);
							ic++;
						}
					}
					else if (custarray[1].Contains("(TEAM)"))
					{
						this.listBox_dashboard_personen.Items.Add(new ContactItem("Team " + custarray[0], Resources.blue_searchgroup, Resources.blue_searchgroup_w_bg, "ZENMEVIO"));
					USBDEVINFO.variablen.custarrayc2[Convert.ToInt32(ic)] = Convert.ToString(rein);
					ic++;

					}
					else
					{
						if (custarray[0] == "new")
						{
							this.listBox_dashboard_personen.Items.Add(new ContactItem("*NEW*", Resources.blue_people, Resources.people_with_back, "ZENMEVIO"));
							USBDEVINFO.variablen.custarrayc2[Convert.ToInt32(ic)] = Convert.ToString(rein);
							ic++;
						}
						else
						{
							this.listBox_dashboard_personen.Items.Add(new ContactItem(custarray[0] + ", " + custarray[1], Resources.blue_people, Resources.people_with_back, "ZENMEVIO"));
							USBDEVINFO.variablen.custarrayc2[Convert.ToInt32(ic)] = Convert.ToString(rein);
							ic++;
						}
					}
				}
				
				
			}
			// The fakeclients list is not cleared here, so new rows follow any already in it. Team
			// records are written as "0,Team,field0,field4".
			if (ccase == 6)
			{

				Array.Clear(USBDEVINFO.variablen.custarrayc2, 0, USBDEVINFO.variablen.custarrayc2.Length);
				
				foreach (Object rein in kddb.GetClientEntries(kdnr))
				{
					custarray = (Convert.ToString(rein)).Split(',');

					if(StringHelper.Left(custarray[3],3) == "AXO")
					{
						this.listBox_dashboard_fakeclients.Items.Add("0," + custarray[0] + "," + custarray[1] + "," + custarray[4]);
						USBDEVINFO.variablen.custarrayc2[Convert.ToInt32(ic)] = Convert.ToString(rein);
						ic++;
					}
					else if (custarray[1].Contains("(TEAM)"))
					{
						this.listBox_dashboard_fakeclients.Items.Add("0,Team," + custarray[0] + "," + custarray[4]);
						USBDEVINFO.variablen.custarrayc2[Convert.ToInt32(ic)] = Convert.ToString(rein);
						ic++;
					}
					else
					{
						this.listBox_dashboard_fakeclients.Items.Add("0," + custarray[0] + "," + custarray[1] + "," + custarray[4]);
						USBDEVINFO.variablen.custarrayc2[Convert.ToInt32(ic)] = Convert.ToString(rein);
						ic++;
					}
				}
				
			}
			// Mode 7 redoes mode 2's team lists and refills custarrayc2, leaving the person,
			// fakeclients and tooltip data as they are.
			if (ccase == 7)
			{
				
				Array.Clear(USBDEVINFO.variablen.custarrayc2, 0, USBDEVINFO.variablen.custarrayc2.Length);
				this.listBox_dashboard_fakegroups.Items.Clear();
				this.listBox_dashboard_gruppe.Items.Clear();
				foreach (string grpstring in USBDEVINFO.variablen.grouparray)
				{
					this.listBox_dashboard_gruppe.Items.Add(new ContactItem("Team " + grpstring.Split(',')[0], Resources.blue_searchgroup, Resources.blue_searchgroup_w_bg, "ZENMEVIO"));
					
					if (grpstring.Split(',')[2] == "1") {
						
						this.listBox_dashboard_gruppe.SetSelected(this.listBox_dashboard_gruppe.Items.Count - 1, true);
						
						this.listBox_dashboard_fakegroups.Items.Add(grpstring + ",1");
					}
					
					if (grpstring.Split(',')[2] == "0") {
						
						this.listBox_dashboard_fakegroups.Items.Add(grpstring + ",0");
					}
				}

				
				
				foreach (Object rein in kddb.GetClientEntries(kdnr))
				{
					USBDEVINFO.variablen.custarrayc2[Convert.ToInt32(ic)] = Convert.ToString(rein);
					
					ic++;
				}
				
			}


			return Convert.ToString(ic);
		}
		
		private void OnEmptyEvent(object sender, EventArgs e)
		{
		}
		
		/// <summary>
		/// Shows headline kontakte_headline1, plus the admin hints when usballow is "1". The dark
		/// blue marks the current step label and the other two get light blue. ContentPanel grows
		/// to 482×330 while DetailsPanel shrinks to height 0.
		/// </summary>
		private void ShowContactsStep1(object sender, EventArgs e)
		{
			this.HeadlineLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "kontakte_headline1");
			this.RemainingLabel.Visible = true;
			if (USBDEVINFO.variablen.usballow == "1") {
				this.AdminHintLabel1.Visible = true;
				this.AdminHintLabel2.Visible = true;
			}
			this.AnimationTimer.Enabled = true;
			this.HeaderLabel.BackColor = Color.FromArgb(23, 135, 192);
			this.NameLabel.BackColor = Color.FromArgb(190, 222, 236);
			this.DateLabel.BackColor = Color.FromArgb(190, 222, 236);
			
			ExpandAnimation expandContent = new ExpandAnimation();
			ExpandAnimation collapseDetails = new ExpandAnimation();
			Size contentSize = new Size(482, 330);
			Size detailsSize = new Size(482, 0);
			expandContent.Start(this.ContentPanel, contentSize, TransitionType.Linear, 30);
			collapseDetails.Start(this.DetailsPanel, detailsSize, TransitionType.Linear, 30);
		}
		
		/// <summary>
		/// Step 2 highlights NameLabel and swaps the panels: DetailsPanel grows to 485×320 and
		/// ContentPanel shrinks to height 0. The arrow, filter box and list panel move to x -300,
		/// left of their parent's visible area.
		/// </summary>
		private void ShowContactsStep2(object sender, EventArgs e)
		{
			this.HeadlineLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "kontakte_headline2");
			this.RemainingLabel.Visible = true;
			if (USBDEVINFO.variablen.usballow == "1") {
				this.AdminHintLabel1.Visible = true;
				this.AdminHintLabel2.Visible = true;
			}
			this.FilterTextBox.Text = "";
			this.FilterTextBox.Enabled = false;
			this.AnimationTimer.Enabled = true;
			
			// After DisableTabStop has run on the whole form, the boxes below set their own TabStop
			// values.
			TabOff taboff = new TabOff();
			taboff.DisableTabStop(this);
			
			// After these toggles, both contact boxes, recipientTextBox and ActionTile end up
			// disabled; only the white backgrounds and the TabStop values remain from this block.
			this.ContactTextBox2.Enabled = true;
			this.ContactTextBox1.Enabled = true;
			this.ContactTextBox1.Enabled = false;
			this.ContactTextBox2.BackColor = Color.White;
			this.ContactTextBox1.BackColor = Color.White;
			this.ContactTextBox2.TabStop = true;
			this.ContactTextBox1.TabStop = true;
			this.recipientTextBox.TabStop = true;
			this.ContactTextBox2.Enabled = false;
			this.ContactTextBox1.Enabled = false;
			this.recipientTextBox.Enabled = false;
			this.ActionTile.Enabled = false;
			this.ContactTextBox2.Focus();
			this.ContactTextBox2.Select();
			
			this.HeaderLabel.BackColor = Color.FromArgb(190, 222, 236);
			this.NameLabel.BackColor = Color.FromArgb(23, 135, 192);
			this.DateLabel.BackColor = Color.FromArgb(190, 222, 236);
			
			ExpandAnimation expandDetails = new ExpandAnimation();
			ExpandAnimation collapseContent = new ExpandAnimation();
			MoveAnimation moveTile = new MoveAnimation();
			MoveAnimation moveArrow = new MoveAnimation();
			MoveAnimation moveFilter = new MoveAnimation();
			MoveAnimation moveList = new MoveAnimation();
			MoveAnimation moveHeaderIcon = new MoveAnimation();
			Size detailsSize = new Size(485, 320);
			Size contentSize = new Size(482, 0);
			Point tilePos = new Point(0, 170);
			Point arrowPos = new Point(-300, 160);
			Point filterPos = new Point(-300, 180);
			Point listPos = new Point(-300, 179);
			Point headerIconPos = new Point(280, 28);
			expandDetails.Start(this.DetailsPanel, detailsSize, TransitionType.Linear, 30);
			collapseContent.Start(this.ContentPanel, contentSize, TransitionType.Linear, 30);
			moveTile.Start(this.ActionTile, tilePos, TransitionType.Linear, 30);
			moveArrow.Start(this.ArrowLabel, arrowPos, TransitionType.Linear, 20);
			moveFilter.Start(this.FilterTextBox, filterPos, TransitionType.Linear, 20);
			moveList.Start(this.ListPanel, listPos, TransitionType.Linear, 30);
			moveHeaderIcon.Start(this.HeaderIconPanel, headerIconPos, TransitionType.Linear, 30);
		}
		
		/// <summary>
		/// Step 3 greys out and disables both contact boxes, enables the recipient box, filter box
		/// and ActionTile, and gives DateLabel the highlight. The panel sizes match step 2, while
		/// the arrow, filter and list come back to x -3, 0 and 280.
		/// </summary>
		private void ShowContactsStep3(object sender, EventArgs e)
		{
			this.HeadlineLabel.Text = translator.ReadIniValueUtf8("KONTAKTE", "kontakte_headline3");
			this.RemainingLabel.Visible = true;
			if (USBDEVINFO.variablen.usballow == "1") {
				this.AdminHintLabel1.Visible = true;
				this.AdminHintLabel2.Visible = true;
			}
			this.AnimationTimer.Enabled = true;
			
			TabOff taboff = new TabOff();
			taboff.DisableTabStop(this);
			
			this.ContactTextBox2.Enabled = false;
			this.ContactTextBox1.Enabled = false;
			this.ContactTextBox2.BackColor = Color.LightGray;
			this.ContactTextBox1.BackColor = Color.LightGray;
			this.ContactTextBox2.TabStop = false;
			this.ContactTextBox1.TabStop = false;
			this.recipientTextBox.TabStop = true;
			this.FilterTextBox.TabStop = true;
			this.recipientTextBox.Enabled = true;
			this.FilterTextBox.Enabled = true;
			this.ActionTile.Enabled = true;
			this.recipientTextBox.Focus();
			this.recipientTextBox.Select();
			
			this.HeaderLabel.BackColor = Color.FromArgb(190, 222, 236);
			this.NameLabel.BackColor = Color.FromArgb(190, 222, 236);
			this.DateLabel.BackColor = Color.FromArgb(23, 135, 192);
			
			ExpandAnimation expandDetails = new ExpandAnimation();
			ExpandAnimation collapseContent = new ExpandAnimation();
			MoveAnimation moveTile = new MoveAnimation();
			MoveAnimation moveArrow = new MoveAnimation();
			MoveAnimation moveFilter = new MoveAnimation();
			MoveAnimation moveList = new MoveAnimation();
			MoveAnimation moveHeaderIcon = new MoveAnimation();
			Size detailsSize = new Size(485, 320);
			Size contentSize = new Size(482, 0);
			Point tilePos = new Point(0, 220);
			Point arrowPos = new Point(-3, 160);
			Point filterPos = new Point(0, 180);
			Point listPos = new Point(280, 179);
			Point headerIconPos = new Point(700, 28);
			expandDetails.Start(this.DetailsPanel, detailsSize, TransitionType.Linear, 30);
			collapseContent.Start(this.ContentPanel, contentSize, TransitionType.Linear, 30);
			moveTile.Start(this.ActionTile, tilePos, TransitionType.Linear, 30);
			moveArrow.Start(this.ArrowLabel, arrowPos, TransitionType.Linear, 20);
			moveFilter.Start(this.FilterTextBox, filterPos, TransitionType.Linear, 20);
			moveList.Start(this.ListPanel, listPos, TransitionType.Linear, 30);
			moveHeaderIcon.Start(this.HeaderIconPanel, headerIconPos, TransitionType.Linear, 30);
		}
		
		/// <summary>
		/// Stops AnimationTimer and hides the labels the step methods show, whether or not they are
		/// visible.
		/// </summary>
		private void HideStatusLabels(object sender, EventArgs e)
		{
			this.AnimationTimer.Enabled = false;
			this.RemainingLabel.Visible = false;
			this.AdminHintLabel1.Visible = false;
			this.AdminHintLabel2.Visible = false;
		}
		
		/// <summary>
		/// With UseSystemPasswordChar off and PasswordChar set to '\0', the passphrase is shown
		/// unmasked.
		/// </summary>
		private void ShowPassword(object sender, EventArgs e)
		{
			this.KeyGroupPassphraseTextBox.UseSystemPasswordChar = false;
			this.KeyGroupPassphraseTextBox.PasswordChar = '\0';
			this.KeyGroupPassphraseTextBox.Text = this.KeyGroupPassphraseTextBox.Text;
		}
		
		/// <summary>
		/// Masks the passphrase again through UseSystemPasswordChar and leaves PasswordChar
		/// unchanged.
		/// </summary>
		private void HidePassword(object sender, EventArgs e)
		{
			this.KeyGroupPassphraseTextBox.UseSystemPasswordChar = true;
			this.KeyGroupPassphraseTextBox.Text = this.KeyGroupPassphraseTextBox.Text;
		}
	}
}
