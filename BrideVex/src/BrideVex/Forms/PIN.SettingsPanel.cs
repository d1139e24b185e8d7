/*
 * Gives the PIN form a hidden settings view for the server address, ID and IMQID, which are kept
 * in system.ini under the install path. The view opens through a Shift+Alt+B shortcut or through
 * LoadConfiguration; both read the three values from fixed lines of the file and disable PIN
 * entry. OnSaveClick writes the file again with the same fixed layout, so writer and readers have
 * to change together. The writer also checks the IMQID against the database and then restarts the
 * application. Timer handlers count down to a forced exit or retry the enter action, and a key
 * filter limits what the IMQID box accepts.
 */
using App.Helpers;
using MetroFramework;
using MetroFramework.Forms;
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using USBDEVINFO;

namespace BrideVex.Forms
{
    public partial class PIN : MetroForm
    {
        /// <summary>
        /// Returns true unconditionally, so any check built on it lets input through.
        /// </summary>
        private bool IsInputAllowed()
        {
            return true;
        }

        /// <summary>
        /// Overrides without changing anything: every key goes to the base form, so Tab, Enter and
        /// Escape keep their default dialog handling.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            return base.ProcessDialogKey(keyData);
        }

        /// <summary>
        /// Draws two passes over the control's bounds, each a white frame and then a frame in color
        /// at alpha 50. The first pass is offset 3 with pen width 5 and size +5, the second offset
        /// 2 with pen width 4 and size +4.
        /// </summary>
        private void DrawControlGlow(Control control, Color color)
        {
            // Draws straight onto the form's window handle outside a Paint handler, so a later
            // repaint of the form paints over the frames.
            Graphics formGraphics = Graphics.FromHwnd(this.Handle);
            int borderWidth = 0;
            int pass = 1;
            int lineWidth = 3;
            while (pass < 3)
            {
                borderWidth = lineWidth;
                Pen pen = new Pen(Color.FromArgb(255, Color.White), lineWidth + 2);
                Rectangle bounds = control.Bounds;
                // The compound assignments change only the local copy of the Rectangle struct, and
                // control.Bounds stays as it was; for a control at (10,10,100,20) the first pass
                // draws at (7,7,105,25) and the second at (8,8,104,24).
                bounds = new Rectangle(bounds.X -= borderWidth, bounds.Y -= borderWidth, bounds.Width += (borderWidth + 2), bounds.Height += (borderWidth + 2));
                formGraphics.DrawRectangle(pen, bounds);
                pen.Dispose();
                borderWidth = lineWidth;
                // The colored pen goes on after the white one with the same rectangle and width,
                // so the alpha-50 color blends over white instead of over the form background.
                Pen pen2 = new Pen(Color.FromArgb(50, color), lineWidth + 2);
                Rectangle glowBounds = control.Bounds;
                glowBounds = new Rectangle(glowBounds.X -= borderWidth, glowBounds.Y -= borderWidth, glowBounds.Width += (borderWidth + 2), glowBounds.Height += (borderWidth + 2));
                formGraphics.DrawRectangle(pen2, glowBounds);
                pen2.Dispose();
                pass++;
                lineWidth--;
            }
            formGraphics.Dispose();
        }

        private void OnSetupKeyDown(object sender, KeyEventArgs e)
        {
            // KeyData has to equal exactly this combination, so Ctrl+Shift+Alt+B or plain Alt+B
            // does not open the settings view.
            if (e.KeyData == (Keys.Shift | Keys.Alt | Keys.B))
            {

                LabelFitter fitter = new LabelFitter();
                fitter.setFontSizeForControl(translator.ReadIniValueUtf8("PIN", "label_correct"), messageLabel);
                
                changeIpPanel.Visible = true;
                saveTile.Visible = true;

                // PIN entry and login stay disabled while the settings view is open, so only save
                // can continue from here.
                pinTextBox.Enabled = false;
                loginTile.Enabled = false;
                
                // With no system.ini yet (key mode as installed) the fields stay empty.
                String[] login = { "", "" };

                String[] pass = { "", "" };

                String[] showmetopin = { "", "" };


                if (File.Exists(variablen.InstallPath + @"\system.ini"))
                using (var reader = new StreamReader(variablen.InstallPath + @"\system.ini", Encoding.ASCII))
                {
                    // The 17 skipped lines are the header, divider, thirteen hash lines, divider
                    // and the [CONFIG] marker that OnSaveClick writes; adding or removing a line
                    // there moves SERVER, ID and IMQID away from where both readers expect them.
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();
                    reader.ReadLine();


                    String weitelease = reader.ReadLine();
                    // Split on '=' puts the value at index 1: "SERVER=host" gives
                    // ["SERVER","host"], and "SERVER=" gives ["SERVER",""], so an empty entry
                    // fills the box with an empty string.
                    login = weitelease.Split('=');

                    String wert1spl = reader.ReadLine();
                    pass = wert1spl.Split('=');

                    String wert2spl = reader.ReadLine();
                    showmetopin = wert2spl.Split('=');
                }

                // The SERVER line fills serverTextBox, the ID line fills idTextBox and the IMQID
                // line fills fourthPinBox.
                idTextBox.Text = pass[1];
                serverTextBox.Text = login[1];
                fourthPinBox.Text = showmetopin[1];

                serverTextBox.Focus();
                serverTextBox.Select();
            }
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            
            Random rnd = new Random();
            HashHelper lic = new HashHelper();
            
            String pc = String.Empty;

            try
            {
                // Takes the ProcessorID of the first processor that WMI returns and stops there;
                // any exception is swallowed and pc stays the empty string.
                ManagementObjectSearcher seria = new ManagementObjectSearcher("Select ProcessorID From Win32_processor");
                ManagementObjectCollection coll = seria.Get();
                foreach (ManagementObject info in coll)
                {
                    if (pc == "")
                    {
                        pc = info["ProcessorID"].ToString().Substring(2, info["ProcessorID"].ToString().Length);
                        break;
                    }
                }
            }
            catch
            {
            }

            // An empty server field writes a file whose CONFIG values are all blank, then closes
            // the form and restarts, without any database check.
            if (serverTextBox.Text == "") 
            {

                string configfile = variablen.InstallPath + @"\system.ini";

                string[] data = new string[] {
                            "        ALNEVIA COMPUTER LICENSE",
                            "----------------------------------------",
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash(variablen.loginpc + variablen.WDN +"STICK"),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "----------------------------------------",
                            "[CONFIG]",
                            "SERVER=",
                            "ID=",
                            "IMQID=",
                            "----------------------------------------",
                            };

                File.WriteAllLines(configfile, data, Encoding.ASCII);
                this.Close();
                Application.Restart();

                return;
            }

            if (serverTextBox.Text != "")
            {
                Database sqlQuery = new Database();

                // The IMQID is uppercased and has backslashes doubled and single quotes doubled
                // before it goes into the literal, so O'B becomes O''B.
                string checkbox = sqlQuery.ExecuteQuery("Select BOXID from System where BOXID = '" + fourthPinBox.Text.ToUpper().Replace("\\", "\\\\").Replace("'", "''") + "'");

                // The IMQID is rejected, with nothing written, only when the query returns "OK"
                // and the first table of variablen.ds has no rows; any other result goes on to
                // write the file.
                if (checkbox == "OK" && variablen.ds.Tables[0].Rows.Count < 1)
                {

                    try
                    {
                        // The splash form may already be closed, so any exception from closing it
                        // is ignored before the message box is shown.
                        SplashForm.CloseForm();
                    }
                    catch { }

                    MetroMessageBox.Show(this, translator.ReadIniValueUtf8("PIN", "msgBox_imqid"), "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Warning, variablen.buttons);
                    return;
                }


                string configfile = variablen.InstallPath + @"\system.ini";

                // Same 21-line layout as the blank branch, so the 17-line skip in the readers
                // still finds SERVER, ID and IMQID; ID and IMQID are stored uppercased and SERVER
                // as typed.
                string[] data = new string[] {
                            "        ALNEVIA COMPUTER LICENSE",
                            "----------------------------------------",
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash(variablen.loginpc + variablen.WDN +"TS"),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "    " + lic.ComputeHash("A" + rnd.Next(10000)),
                            "----------------------------------------",
                            "[CONFIG]",
                            "SERVER=" + serverTextBox.Text,
                            "ID=" + idTextBox.Text.ToUpper(),
                            "IMQID=" + fourthPinBox.Text.ToUpper(),
                            "----------------------------------------",
                            };

                File.WriteAllLines(configfile, data, Encoding.ASCII);
                
                // Restarts the application, then ends this process with exit code 1.
                Application.Restart();
                Environment.Exit(1);
            }
        }

        /// <summary>
        /// Opens the same settings view as the Shift+Alt+B shortcut, but expects system.ini to
        /// exist, because the StreamReader is opened without a File.Exists check.
        /// </summary>
        private void LoadConfiguration()
        {

            try
            {
                SplashForm.CloseForm();
            }
            catch { }

            // language and VerifyUserAccess run before the file is read, and splash-close failures
            // are ignored as in the save path.
            language();
            String[] login = null;

            String[] pass = null;

            String[] showmetopin = null;

            VerifyUserAccess();

            using (var reader = new StreamReader(variablen.InstallPath + @"\system.ini", Encoding.ASCII))
            {
                reader.ReadLine();
                reader.ReadLine();
                reader.ReadLine();
                reader.ReadLine();
                reader.ReadLine();
                reader.ReadLine();
                reader.ReadLine();
                reader.ReadLine();
                reader.ReadLine();
                reader.ReadLine();
                reader.ReadLine();
                reader.ReadLine();
                reader.ReadLine();
                reader.ReadLine();
                reader.ReadLine();
                reader.ReadLine();
                reader.ReadLine();

                String weitelease = reader.ReadLine();
                login = weitelease.Split('=');

                String wert1spl = reader.ReadLine();
                pass = wert1spl.Split('=');

                String wert2spl = reader.ReadLine();
                showmetopin = wert2spl.Split('=');
            }

            // Only the SERVER line is checked for a '=' before index 1 is read; if that line has
            // no '=', the three boxes keep their current text.
            if (login.Count() > 1)
            {
                idTextBox.Text = pass[1];
                serverTextBox.Text = login[1];
                fourthPinBox.Text = showmetopin[1];
            }

            LabelFitter fitter = new LabelFitter();
            fitter.setFontSizeForControl(translator.ReadIniValueUtf8("PIN", "label_correct"), messageLabel);

            changeIpPanel.Visible = true;
            saveTile.Visible = true;

            pinTextBox.Enabled = false;
            loginTile.Enabled = false;

            serverTextBox.Focus();
            serverTextBox.Select();
           

        }

        private void OnLockTimerTick(object sender, EventArgs e)
        {
            // Each tick uses up one attempt: from 3, the first tick leaves 2 and changes nothing,
            // the next leaves 1 and shows LOCKING!, and the third reaches 0 and exits.
            remainingAttempts--;

            if (remainingAttempts == 0)
            {
                lockTimer.Stop();
                // Blocks the UI thread for three seconds before the process ends with exit code 1.
                Thread.Sleep(3 * 1000);
                Environment.Exit(1);
            }

            if (remainingAttempts < 2)
            {
                countDownLabel.Text = "LOCKING!";
                return;
            }
        }


        private void OnImqIdKeyPress(object sender, KeyPressEventArgs e)
        {
            // Setting Handled to true drops the key, so only letters, digits, Backspace and Space
            // reach the IMQID box; '-' or '.' is dropped.
            e.Handled = !char.IsLetterOrDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back && e.KeyChar != (char)Keys.Space;
        }

        private void OnRetryTimerTick(object sender, EventArgs e)
        {
            // The timer is disabled before the call, so each start of the timer leads to one
            // retry; ProcessEnterAction gets null for both sender and arguments.
            autoCloseTimer.Enabled = false;
            ProcessEnterAction(null, null);
        }
        
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit Dispose call and not from a
            // finalizer; the base form is disposed in both cases.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
