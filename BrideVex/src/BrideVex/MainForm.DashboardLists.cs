/*
 * Handles the dashboard's company, person and group list events, the one-way creation prompt, the
 * credits rotation and the search-field key filters. Each visible list has a hidden "fake" list
 * holding comma-separated records with a "0"/"1" selection flag, and the handlers keep these flags
 * matched to the visible selection. Shared state lives in USBDEVINFO.variablen: firmarray for
 * company records, usbkdnr and localpp for the active company, and credits and creditstext for the
 * rotation. Company selection reloads the lists through Kundenanzeige with a mode number.
 * OnCreditsRotateTick and OnCreditsAdvanceTick pass control back and forth by switching
 * LiveRefreshTimer and LiveSyncTimer.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Data;
using MetroFramework.Animation;
using App.Helpers;

namespace BrideVex
{
public partial class MainForm : MetroFramework.Forms.MetroForm
    {
		/// <summary>Refreshes the person and group lists for the selected company, or starts one-way creation from the *NEW* row.</summary>
		private void OnCompanySelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			// oweindex is read from shared state, not from this list's selection, so the one-way
			// checks below and the later branches all work on the row stored there; -1 takes the
			// no-selection branch further down.
			int index = USBDEVINFO.variablen.oweindex;//nimmt sich der einzelnen Index heraus
        	int companyIndex = companyListBox.SelectedIndex;//Index der Firma

        	try
        	{
        		// A firmarray entry is comma-separated: field 0 "ONEWAYS" marks the one-way
        		// company, field 1 is handed to Kundenanzeige and usbkdnr, and field 2 becomes
        		// localpp. Any exception in this whole one-way check is caught below and ignored,
        		// and the normal list refresh runs instead.
        		if (USBDEVINFO.variablen.firmarray[companyIndex].Split(',')[0] == "ONEWAYS")
        		{
        			// Field 1 of a fakeclients record is "new" only on the creation row, so
        			// picking any other person skips the prompt.
        			if (listBox_dashboard_fakeclients.Items[index].ToString().Split(',')[1] == "new")
        			{
    					//User fragen ob denn wirklich oneways erstellt werden sollen
    					DialogResult dialogResult = MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_createnewoneway"), "QUESTION", MessageBoxButtons.YesNo, MessageBoxIcon.Question, USBDEVINFO.variablen.buttons);
    					if (dialogResult == DialogResult.Yes)
    					{
							// The edit panel is sized and shown, and its four text boxes become
							// tab stops, before the stock check; if no stick is left, the panel is
							// hidden again.
							EditPanel.Width = 920;
							EditPanel.Height = 425;
							EditPanel.Visible = true;
							ImportSearchTextBox.TabStop = true;
							BackupPathTextBox.TabStop = true;
							PinTextBox.TabStop = true;
							BackupNameTextBox.TabStop = true;
							GroupListPanel.Visible = false;

		        			//User prüfen ob denn noch oneways im USB-Stick vorhanden sind
		    				string saveDBname = USBDEVINFO.variablen.dbname;
		        			// The query must run against "bloodbank", so the previous dbname is
		        			// saved and written back on both ways out of this block.
		        			USBDEVINFO.variablen.dbname = "bloodbank";
		        			// The query returns one row holding the count of unused sticks whose
		        			// name starts with "AXO" and whose FLAG is '0', plus the first such
		        			// stick in ascending order. Results come back through variablen.ds,
		        			// not through the return value, which only reports "OK".
		        			string queryStatus = database.ExecuteQuery("Select COUNT(*) AS anzahl,STICKS from Unused where STICKS like 'AXO%' and FLAG = '0' ORDER BY STICKS ASC LIMIT 1");
		        			if (queryStatus == "OK")
		       		 		{
		               			foreach (DataRow dataRow in USBDEVINFO.variablen.ds.Tables[0].Rows)
		               			{
		               				// A count of "0" means no stick is left. The user is told, the
		               				// panels are switched back and the method returns before any
		               				// list is touched.
		               				if (dataRow["anzahl"].ToString() == "0")
									{
										MetroFramework.MetroMessageBox.Show(this, translator.ReadIniValueUtf8("MAINFORM", "msgBox_noonewayleft"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand, USBDEVINFO.variablen.buttons);
										EditPanel.Visible = false;
										GroupListPanel.Visible = true;
										listBox_dashboard_personen.SetSelected(index, false);
										USBDEVINFO.variablen.dbname = saveDBname;
										return;
									}
		                    		else
		                    		{
		                    			//aktive onewayids
			            				USBDEVINFO.variablen.onewayid = dataRow["STICKS"].ToString();
		                    			
		                    		}
		                		}
		       		 		}
						USBDEVINFO.variablen.dbname = saveDBname;
						listBox_dashboard_personen.SetSelected(index, false);
						// Returning here keeps the list-refresh logic below from acting on the
						// "new" row.
						return;//damit die Aktion nach dem Erstellen nicht noch ausgefuehrt wird
					}
					else
					{
						// Declining the prompt restores the group panel and deselects the row
						// without reloading anything.
						EditPanel.Visible = false;
						GroupListPanel.Visible = true;
						listBox_dashboard_personen.SetSelected(index, false);
						return;
					}
					}
        		}
        	}
        	catch{}
			
			// CertificateTextBox is filled from LiveFilterTextBox in OnCompanyMouseDown, so this
			// runs only when a filter was typed and exactly one person is selected.
			if (listBox_dashboard_personen.SelectedItems.Count == 1 && CertificateTextBox.Text != "")
            {
            	for (int iy = 0; iy < index+2; iy++)
            	{
    				// Removing from the last comma found before the final character drops the
    				// trailing field. Example: "0,Anna,1" gives "0,Anna". The same entry is added
    				// index+2 times, so index 0 adds two copies.
    				LiveUserListBox.Items.Add(listBox_dashboard_fakeclients.Items[index].ToString().Remove(listBox_dashboard_fakeclients.Items[index].ToString().Remove(listBox_dashboard_fakeclients.Items[index].ToString().Length - 1).LastIndexOf(',')));
                }
            }
            
					// The group counter is reset before any of the three branches reloads the
					// lists.
					USBDEVINFO.variablen.group = 0;//wieder loeschen
					if (index != -1 && LiveUserListBox.Items.Count > 0)
            		{
            			var userlist = new List<string>();//leere Liste angelegt
						// Each selected person index is used as a position in LiveUserListBox, so
						// that list must hold at least as many entries as the highest selected
						// index.
						foreach (var selectedIndex in listBox_dashboard_personen.SelectedIndices)
						{
							companyIndex = companyListBox.SelectedIndex;//Index der Firma
	                        this.ActiveControl = null;//TabStop AUS damit das mit dem alten FocusSystem richtig ausgelöst werden kann
		                	int i = Convert.ToInt32(selectedIndex);
					        // Remove(0,2) drops the "0," or "1," flag prefix and keeps the name
					        // for matching. Example: "0,Anna" gives "Anna".
					        userlist.Add(LiveUserListBox.Items[i].ToString().Remove(0,2));
					    }
					    string[] companyFields = USBDEVINFO.variablen.firmarray[companyIndex].Split(',');

						// Unless usballow is "1", the selected company's fields 1 and 2 become the
						// active usbkdnr and localpp. The same guard comes back in every branch
						// and in OnCompanyMouseDown.
						if (USBDEVINFO.variablen.usballow != "1")
			    		{
			    			USBDEVINFO.variablen.usbkdnr = companyFields[1];
			    			USBDEVINFO.variablen.localpp = companyFields[2];
			    		}
						Kundenanzeige(5,companyFields[1],Convert.ToString(companyIndex));
                    	foreach (var name in userlist)
                    	{
                        	for (int i = 0; i < listBox_dashboard_fakeclients.Items.Count; i++)
                        	{
                           		// Each fakeclients record is cut after its last comma, so the
                           		// trailing field is left out, and searched for the name
                           		// case-insensitively. Example: "0,Anna,1" is checked as "0,Anna,".
                           		// A partial match also counts, so "Ann" selects "Anna" and
                           		// "Hanna".
                           		if (listBox_dashboard_fakeclients.Items[i].ToString().Remove(listBox_dashboard_fakeclients.Items[i].ToString().Remove(listBox_dashboard_fakeclients.Items[i].ToString().Length - 1).LastIndexOf(',')+1).IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                           		{
                                    listBox_dashboard_personen.SetSelected(i, true);
                                    // Matched rows are selected in the visible list, and their
                                    // hidden record gets the "1" flag in place of its first two
                                    // characters.
                                    listBox_dashboard_fakeclients.Items[i] = "1" + "," + listBox_dashboard_fakeclients.Items[i].ToString().Remove(0,2);
                           		}
                        	}
                    	}
                	}
					//Prüft ob ein Item oben ausgewählt wurde aber nix eingetragen wurde
					else if (index != -1 && LiveUserListBox.Items.Count == 0)
					{
            			// With a selected row but no live entries, every person flag is first
            			// cleared to "0" and then set again only for the rows still selected.
            			for (int ix = 0; ix < listBox_dashboard_fakeclients.Items.Count; ix++)
                		{
                    		listBox_dashboard_fakeclients.Items[ix] = "0" + "," + listBox_dashboard_fakeclients.Items[ix].ToString().Remove(0, 2);
                		}

                		//Zählt raus ob eine Gruppe in der fakegruppes (0,1) mit 1 ist dann unselect
						companyIndex = companyListBox.SelectedIndex;//Index der Firma
			                        this.ActiveControl = null;//TabStop AUS damit das mit dem alten FocusSystem richtig ausgelöst werden kann
			                        // fakegroups is emptied before Kundenanzeige mode 7 runs, so
			                        // the group comparison below sees only the records that call
			                        // writes.
			                        listBox_dashboard_fakegroups.Items.Clear();
			                        string[] companyFields = USBDEVINFO.variablen.firmarray[companyIndex].Split(',');
									if (USBDEVINFO.variablen.usballow != "1")
						    		{
						    			USBDEVINFO.variablen.usbkdnr = companyFields[1];
						    			USBDEVINFO.variablen.localpp = companyFields[2];
						    		}
									Kundenanzeige(7,companyFields[1],Convert.ToString(companyIndex));
					for (int selectedPos = 0; selectedPos < listBox_dashboard_personen.SelectedIndices.Count; selectedPos++)
					{
						var personIndex = listBox_dashboard_personen.SelectedIndices[selectedPos];

                        listBox_dashboard_fakeclients.Items[personIndex] = "1" + "," + listBox_dashboard_fakeclients.Items[personIndex].ToString().Remove(0, 2);

						for (int g = 0; g < listBox_dashboard_fakegroups.Items.Count; g++)
						{
							// A group is dropped when its field 0 equals field 1 of the selected
							// person's record. It is removed from both the hidden and the visible
							// group list at the same position g, which keeps the two lists
							// aligned.
							if (listBox_dashboard_fakegroups.Items[g].ToString().Split(',')[0] == listBox_dashboard_fakeclients.Items[personIndex].ToString().Split(',')[1])
							{
								listBox_dashboard_fakegroups.Items.Remove(listBox_dashboard_fakegroups.Items[g]);
								listBox_dashboard_gruppe.SetSelected(g, false);
								listBox_dashboard_gruppe.Items.RemoveAt(g);//entfernt um wieder in der Lage zu sein so auszuwählen wie zuvor.
							}
						}
					}
				}
					//Prüft ob nix ausgewählt und nix eingetragen wurde
					else if (index == -1 && LiveUserListBox.Items.Count == 0)
					{
			            companyIndex = companyListBox.SelectedIndex;//Index der Firma
			                        this.ActiveControl = null;//TabStop AUS damit das mit dem alten FocusSystem richtig ausgelöst werden kann
			                        // With nothing selected and no live entries, the person list
			                        // is cleared and reloaded through modes 5 and 2, and then all
			                        // person flags are reset to "0".
			                        listBox_dashboard_personen.Items.Clear();
			                        string[] companyFields = USBDEVINFO.variablen.firmarray[companyIndex].Split(',');
									if (USBDEVINFO.variablen.usballow != "1")
						    		{
						    			USBDEVINFO.variablen.usbkdnr = companyFields[1];
						    			USBDEVINFO.variablen.localpp = companyFields[2];
						    		}
									Kundenanzeige(5,companyFields[1],Convert.ToString(companyIndex));
									Kundenanzeige(2,companyFields[1],Convert.ToString(companyIndex));
									for (int ix = 0; ix < listBox_dashboard_fakeclients.Items.Count; ix++)
			                		{
			                    		listBox_dashboard_fakeclients.Items[ix] = "0" + "," + listBox_dashboard_fakeclients.Items[ix].ToString().Remove(0, 2);
			                		}
                    }
                    // The filter copy and the live entries are cleared on every path that reaches
                    // here, so the next selection starts empty.
                    CertificateTextBox.Text = "";
                    LiveUserListBox.Items.Clear();
					// Group lists are kept only while the selected company is the one stored in
					// usbindex; an empty usbindex always clears them.
					if (USBDEVINFO.variablen.usbindex == "" || companyIndex != Convert.ToInt32(USBDEVINFO.variablen.usbindex))
                    {
                    	listBox_dashboard_gruppe.Items.Clear();
                    	listBox_dashboard_fakegroups.Items.Clear();
                    }
            return;
        }
        
        /// <summary>Panel onewaynachfragen nicht anzeigen</summary>
        private void OnCompanyMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        	// Detaching the hover handler here stops the company tooltip handler from firing while
        	// the user is clicking in the list.
        	companyListBox.MouseHover -= new System.EventHandler(Tooltip_MouseHover);
        	// The typed filter is moved into CertificateTextBox, where
        	// OnCompanySelectedIndexChanged and the search below read it, and the filter box is
        	// emptied.
        	CertificateTextBox.Text = LiveFilterTextBox.Text;
        	LiveFilterTextBox.Text = "";
            toolTip1.RemoveAll();
			LiveInputPanel.Visible = false;
			GroupListPanel.BringToFront();
			GroupTile.Visible = true;
			DownloadTile.Visible = false;
			LiveInputPanel.Top = 160;
			LiveInputPanel.Left = 52;
			GroupListPanel.Top = 160;
			GroupListPanel.Left = 52;
			GroupListPanel.Visible = true;
			// IndexFromPoint returns ListBox.NoMatches for a click below the last entry, and the
			// method stops there after the panels have already been switched.
			int index = companyListBox.IndexFromPoint(e.Location);//liest den User index am
			if (index == ListBox.NoMatches)
				return;
			companyListBox.SetSelected(index, true);//fokusiert einen Eintrag aus der liste
			companyListBox.SelectedIndex = index;
			string[] companyFields = USBDEVINFO.variablen.firmarray[index].Split(',');
			if (USBDEVINFO.variablen.usballow != "1")
    		{
    			USBDEVINFO.variablen.usbkdnr = companyFields[1];
    			USBDEVINFO.variablen.localpp = companyFields[2];
    		}
			// The label shows the person-count text from personas for the clicked company. Texts
			// longer than 10 characters are cut to 10 with "..." appended, so "Engineering Team"
			// becomes "Engineerin...".
			selectedPersonLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_ausgewaehlte_personen") + " (" + personas[index] + ")";
            //Wenn die Personennamen zu lang sind dann wird der rest einfach abgeschnitten da der rest rein irrelevant ist
			if(personas[index].Length > 10){
				selectedPersonLabel.Text = translator.ReadIniValueUtf8("DASHBOARD", "label_dashboard_ausgewaehlte_personen") + " (" + StringHelper.Left(personas[index], 10) + "...)";
			}
			// The person list is reloaded with mode 2 only when nothing is selected or a different
			// company than oldindex was clicked, which keeps an existing selection when the same
			// company is clicked again.
			if (listBox_dashboard_personen.SelectedItems.Count == 0 || USBDEVINFO.variablen.oldindex != index)
			{
				Kundenanzeige(2,companyFields[1],Convert.ToString(index));
			}
			var recipientSearch = new Empfängersuche();
			// The search runs only on a non-empty filter, so an empty box leaves the reloaded list
			// unfiltered.
			if (CertificateTextBox.Text != "")//nur wenn auch text da ist
				recipientSearch.FindMyStringEmpf(CertificateTextBox.Text);
        }
        
        /// <summary>Suchpanel ausblenden</summary>
        private void OnSearchPanelHideClick(object sender, System.EventArgs e)
        {
            // Hiding the search panel brings the group list back without touching the person
            // selection, unlike the close handler below.
            LiveInputPanel.Visible = false;
            GroupListPanel.Visible = true;
        }
        
        /// <summary>Suchpanel nicht anzeigen</summary>
        private void OnSearchPanelCloseClick(object sender, System.EventArgs e)
        {
			LiveInputPanel.Visible = false;
            this.ActiveControl = null;//TabStop AUS damit das mit dem alten FocusSystem richtig ausgelöst werden kann
            // Passing null sender and args calls the reset handler directly; the close action
            // therefore also clears the person selection.
            ResetPersonSelection(null, null);
        }
        
        /// <summary>macht die Personenliste durchsuchbar mit der Methode Empfängersuche</summary>
        private void OnGroupSearchClick(object sender, System.EventArgs e)
        {
			var recipientSearch = new Empfängersuche();
			// The search text is taken as it stands; the group key filter only limits which
			// characters can be typed.
			recipientSearch.FindMyStringEmpf(LiveInputTextBox.Text);
        }
		/// <summary>
		/// Collapses whitespace and keeps the first wordCount words. Example: "a  b c" with 2 gives
		/// "a b". A wordCount of zero or less gives "", and a larger count keeps every word.
		/// </summary>
		private static string TruncateWords(string text, int wordCount)
		{
			// An empty separator array splits on whitespace and drops empty entries. The pieces
			// are joined with single spaces.
			return string.Join(" ", TruncateWords(text.Split(new char[0], StringSplitOptions.RemoveEmptyEntries), wordCount));
		}

		/// <summary>
		/// Take stops at the end of the array, so asking for more words than exist returns all of
		/// them without an error.
		/// </summary>
		private static string[] TruncateWords(string[] words, int wordCount)
		{
			return words.Take(wordCount).ToArray();
		}

        /// <summary>schaltet die Auswahl einer Gruppe um</summary>
        private void OnGroupMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
			//STD
        	if (LiveInputTextBox.Text == "" && listBox_dashboard_gruppe.IndexFromPoint(e.Location) != ListBox.NoMatches)
	        {
	            //Abschalten oder lasen
                if (listBox_dashboard_fakegroups.Items[listBox_dashboard_gruppe.IndexFromPoint(e.Location)].ToString().Split(',').Last() == "1")
                {
                  	// Without a search term, the clicked group's flag is toggled. Cutting the last
                  	// two characters and appending ",0" or ",1" assumes the flag is one character.
                  	// Example: "Red,5,x,1" becomes "Red,5,x,0".
                  	listBox_dashboard_fakegroups.Items[listBox_dashboard_gruppe.IndexFromPoint(e.Location)] = listBox_dashboard_fakegroups.Items[listBox_dashboard_gruppe.IndexFromPoint(e.Location)].ToString().Substring(0, listBox_dashboard_fakegroups.Items[listBox_dashboard_gruppe.IndexFromPoint(e.Location)].ToString().Length - 2) + ",0";
                }
                else
                {
                   	listBox_dashboard_fakegroups.Items[listBox_dashboard_gruppe.IndexFromPoint(e.Location)] = listBox_dashboard_fakegroups.Items[listBox_dashboard_gruppe.IndexFromPoint(e.Location)].ToString().Substring(0, listBox_dashboard_fakegroups.Items[listBox_dashboard_gruppe.IndexFromPoint(e.Location)].ToString().Length - 2) + ",1";
                }
	        }
			//search
        	if (LiveInputTextBox.Text != "")
        	{
				this.ActiveControl = null;//TabStop AUS damit das mit dem alten FocusSystem richtig ausgelöst werden kann
	            // In search mode the clicked position is a position in the filtered list shown
	            // before the click, so it is read before the list is rebuilt.
	            int selectedGroupIndex = listBox_dashboard_gruppe.IndexFromPoint(e.Location);
	            int searchIndex = -1;
	            // The visible group list is rebuilt from every hidden record, and each row's
	            // selection is restored from field 3, which is the flag field for four-field
	            // records.
	            listBox_dashboard_gruppe.Items.Clear();
	
	            for (int i = 0; i < listBox_dashboard_fakegroups.Items.Count; i++)
	            {
	            	listBox_dashboard_gruppe.Items.Add(new ContactItem("Team " + listBox_dashboard_fakegroups.Items[i].ToString().Split(',')[0], Properties.Resources.blue_searchgroup, Properties.Resources.blue_searchgroup_w_bg, "ZENMEVIO"));
	                if (listBox_dashboard_fakegroups.Items[i].ToString().Split(',')[3] == "1")
	                {
	                	listBox_dashboard_gruppe.SetSelected(i, true);
	                }
	                // searchIndex counts the matching groups in order. When that count reaches the
	                // clicked position, that group's flag is toggled. Example: with filter "te"
	                // and groups Alpha, Team, Test, clicking row 1 toggles Test.
	                if (listBox_dashboard_fakegroups.Items[i].ToString().Split(',')[0].IndexOf(LiveInputTextBox.Text, StringComparison.OrdinalIgnoreCase) >= 0 && LiveInputTextBox.Text.Length != 0)
	                {
	                    searchIndex++;
	                    if (searchIndex == selectedGroupIndex)
	                    {
	                        if (listBox_dashboard_fakegroups.Items[i].ToString().Split(',').Last() == "1")
	                        {
	                            listBox_dashboard_fakegroups.Items[i] = listBox_dashboard_fakegroups.Items[i].ToString().Substring(0, listBox_dashboard_fakegroups.Items[i].ToString().Length - 2) + ",0";
	                            listBox_dashboard_gruppe.SetSelected(i, false);
	                        }
	                        else
	                        {
	                           	listBox_dashboard_fakegroups.Items[i] = listBox_dashboard_fakegroups.Items[i].ToString().Substring(0, listBox_dashboard_fakegroups.Items[i].ToString().Length - 2) + ",1";
	                        	listBox_dashboard_gruppe.SetSelected(i, true);
	                        }
	                    }
	                }
	            }
	            // Clearing the search term returns the list to the plain mode for the next click.
	            LiveInputTextBox.Text = "";
    		}
        }

        /// <summary>zeigt den aktuellen Credit an</summary>
        private void OnCreditsRotateTick(object sender, System.EventArgs e)
        {
			// Both timers are stopped here. LiveSyncTimer is restarted only while currentCredit <
			// lastCredit, so the rotation ends on entry lastCredit.
			LiveRefreshTimer.Enabled = false;
			LiveSyncTimer.Enabled = false;
			// credits holds "lastCredit,currentCredit". Example: "2,0" shows entries 0, 1 and 2, so
			// creditstext needs at least lastCredit+1 ';'-separated entries, each with three '#'
			// fields.
			int currentCredit = Convert.ToInt32(USBDEVINFO.variablen.credits.Split(',')[1]);
			int lastCredit = Convert.ToInt32(USBDEVINFO.variablen.credits.Split(',')[0]);
			LoginLabel.Text = "";
			// The body text is fields 1 and 2 of the current entry, separated by a blank line.
			LoginLabel.Text = USBDEVINFO.variablen.creditstext.Split(';')[currentCredit].Split('#')[1] + "\r\n\r\n" + USBDEVINFO.variablen.creditstext.Split(';')[currentCredit].Split('#')[2];
			// The heading is replaced and faded in only when it differs from the one shown, so
			// consecutive entries with the same heading keep it steady.
			if (USBDEVINFO.variablen.creditstext.Split(';')[currentCredit].Split('#')[0].Trim() != LiveSyncLabel.Text.Trim())
			{
				LiveSyncLabel.ForeColor = Color.White;
				LiveSyncLabel.Text = USBDEVINFO.variablen.creditstext.Split(';')[currentCredit].Split('#')[0];
			var headingFade = new MetroFramework.Animation.ColorBlendAnimation();
			headingFade.Start(LiveSyncLabel, "ForeColor", Color.FromArgb(0, 135, 191), 10);
			}
			var bodyFade = new MetroFramework.Animation.ColorBlendAnimation();
			// The body fades to the accent color on every tick, after OnCreditsAdvanceTick faded
			// it to white.
			bodyFade.Start(LoginLabel, "ForeColor", Color.FromArgb(0, 135, 191), 10);
			if (currentCredit < lastCredit)
				LiveSyncTimer.Enabled = true;
        }
		
        /// <summary>
        /// Fades the body to white, advances currentCredit by one and starts LiveRefreshTimer.
        /// </summary>
        private void OnCreditsAdvanceTick(object sender, System.EventArgs e)
        {
			// Both values are read before credits is rewritten below, so lastCredit is carried
			// over unchanged.
			int currentCredit = Convert.ToInt32(USBDEVINFO.variablen.credits.Split(',')[1]);
			int lastCredit = Convert.ToInt32(USBDEVINFO.variablen.credits.Split(',')[0]);
			LiveSyncTimer.Enabled = false;
			// The switch from LiveSyncTimer to LiveRefreshTimer hands control back to the display
			// step. The body fades out with 5 as the last argument, against 10 for the fade-in.
			LiveRefreshTimer.Enabled = true;
			var bodyFadeOut = new MetroFramework.Animation.ColorBlendAnimation();
			bodyFadeOut.Start(LoginLabel, "ForeColor", Color.White, 5);
			// Writing back currentCredit+1 makes the next display show the following entry.
			// Example: "2,0" becomes "2,1".
			USBDEVINFO.variablen.credits = lastCredit + "," + (currentCredit + 1).ToString();
        }

		//Alle Textboxen bekommen Sonderzeichen entfernt
		private void OnPersonSearchKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Setting Handled suppresses every key other than letters, digits, backspace and
            // space. char.IsLetterOrDigit also accepts non-ASCII letters such as umlauts.
            e.Handled = !(char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == (char)Keys.Back || e.KeyChar == (char)Keys.Space);
        }

        /// <summary>
        /// Same filter as the person search field, applied to the group search field.
        /// </summary>
        private void OnGroupSearchKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = !(char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == (char)Keys.Back || e.KeyChar == (char)Keys.Space);
        }

        /// <summary>
        /// Same filter again, applied to the one-way creation fields.
        /// </summary>
        private void OnOneWayFieldKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            e.Handled = !(char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == (char)Keys.Back || e.KeyChar == (char)Keys.Space);
        }

        private void OnPersonListMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // output stays empty unless Alt is held over the one-way company, so any other case
            // sets an empty tooltip.
            string output = "";

            try
            {
                int companyIndex = companyListBox.SelectedIndex; // company
                int index = listBox_dashboard_personen.IndexFromPoint(e.Location);// index of the persona

                if ((Control.ModifierKeys & Keys.Alt) != 0)
                {              
                    if (USBDEVINFO.variablen.firmarray[companyIndex].Split(',')[0] == "ONEWAYS")
                    {          
                        // An entry in pdftooltipsearch takes precedence over pdftooltip at the
                        // same row index; both arrays are indexed by the row under the mouse.
                        if (USBDEVINFO.variablen.pdftooltipsearch[index] != null)
                        {
                            output = "PW: " + USBDEVINFO.variablen.pdftooltipsearch[index];
                        }
                        else
                        {
                            output = "PW: " + USBDEVINFO.variablen.pdftooltip[index];
                        }
                    }
                }
                
                // An initial delay of 1 makes the tooltip appear almost at once while the mouse
                // moves.
                HintToolTip.InitialDelay = 1;

        		// The tooltip is set only when the text changes, so moving within one row does not
        		// reset it on every mouse event.
        		if (HintToolTip.GetToolTip(listBox_dashboard_personen) != output)
        		{        			
			        HintToolTip.SetToolTip(listBox_dashboard_personen, output);
        		}
            }
            catch { }

        }

        /// <summary>Hides the one-way creation panel and empties its fields.</summary>
        private void OnNewOneWayCancelClick(object sender, System.EventArgs e)
        {
            var tabOff = new TabOff();
            // DisableTabStop is called with the whole form after the creation path switched tab
            // stops on for the four fields.
            tabOff.DisableTabStop(this);
            EditPanel.Visible = false;
            GroupListPanel.Visible = true;
            // The four fields are emptied so that the next one-way creation starts blank.
            ImportSearchTextBox.Text = "";
            BackupPathTextBox.Text = "";
            PinTextBox.Text = "";
            BackupNameTextBox.Text = "";    
        }
	}
}
