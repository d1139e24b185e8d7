/*
 * Packages the files staged in the crypt folder for delivery and writes the results into the ready
 * folder, using the static settings on USBDEVINFO.variablen and reporting progress through
 * MainForm.worker. When firma is "ONEWAYS" and the mode is "PDF" or "ZIP", each comma-separated
 * recipient gets a password-protected PDF with embedded attachments, or a protected ZIP with a
 * signature image and text. Otherwise a single layered container is built by zipping and
 * encrypting several times, with cipher choices taken from encryptnum. Each branch empties the
 * ready folder first and appends every output path to sendtoarchiv. It then resets localkey,
 * groupkey and noemail and deletes the files left in the crypt folder.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Security.Cryptography;
using BrideVex;
using BrideVex.Properties;
using Algo;
using App.Helpers;
using System.Security.Principal;
using Microsoft.VisualBasic;
using System.IO.Compression;
using System.Threading;
using System.Net.NetworkInformation;
using System.Management;
using System.Globalization;
using System.Linq;
using Spire.Pdf;
using Spire.Pdf.Attachments;
using Spire.Pdf.Annotations;
using Spire.Pdf.Graphics;

namespace BrideVex.Klasssen
{
	/// <summary>
	/// Has no fields; encmagic reads and writes the static USBDEVINFO.variablen settings instead,
	/// so its inputs and outputs are folder paths and names held there.
	/// </summary>
	public class Encrypt
	{
		public Encrypt()
		{
		}
	/// <summary>
	/// In the ONEWAYS branches, customer is a comma-separated list of "password;name" entries. In
	/// the layered branch it is one value, hashed together with the local key to form the content
	/// key. The method blocks its thread with fixed sleeps of two to three seconds and reports
	/// progress 0, 25, 50, 75 and 100 along the way.
	/// </summary>
	public void encmagic(string firma, string customer)
		{
			ManualIniFile veri1 = new ManualIniFile();
			DateTime systemTime = DateTime.UtcNow;
			AlneViaUpdate.RandomStringFactory rndz1 = new AlneViaUpdate.RandomStringFactory();
			ZIPRoutinen zip = new ZIPRoutinen();
			GetAlgorithm getAlgorithm = new GetAlgorithm();
            HashHelper md5 = new HashHelper();
            string coat;
            // Four separate random names. seedpw names the temporary work folder of the layered
            // branch and is also the PDF owner password. seedpw2 to seedpw4 name the intermediate
            // zip files inside that folder.
            string seedpw = rndz1.CreateRandomString(10);
            string seedpw2 = rndz1.CreateRandomString(10);
            string seedpw3 = rndz1.CreateRandomString(10);
            string seedpw4 = rndz1.CreateRandomString(10);
            // An empty encryptver gives a null Min, so Split throws before any folder is touched. The
            // cipher lists are chosen by major.minor of the lowest version ("1.2.5" uses "1.2").
            string usbec = string.Join(".", System.Linq.Enumerable.Min(USBDEVINFO.variablen.encryptver).Split('.').Take(2));
            MainForm.worker.ReportProgress(0);
            // Only files directly in the ready folder are removed, and any file that fails to
            // delete is kept without an error. Subfolders stay.
            DirectoryInfo readytodel = new DirectoryInfo(USBDEVINFO.variablen.ready);
            foreach (FileInfo fileToDelete1 in readytodel.GetFiles())
            {
                try 
                {
                    fileToDelete1.Delete(); 
                }
                catch 
                { 
                
                }
            }

            // ONEWAYS returns early only for mode "PDF" or "ZIP". ONEWAYS with any other mode
            // falls through to the layered container below, like every other firma value.
            if (firma == "ONEWAYS")
            {
                if (USBDEVINFO.variablen.ziporpdf == "PDF")
                {
                    // Each entry must contain ';'. Part 0 becomes the open password and part 1 the
                    // name suffix. An entry without ';' makes Split(';')[1] throw.
                    string[] sendtosplit = customer.Split(',');
                    string sendto;
                    string archiveBaseName;
                    // Keeps only the text before the first '.', so "Report.v2.pdf" gives "Report".
                    // This base is restored into archivname after the loop.
                    archiveBaseName = USBDEVINFO.variablen.archivname.Split('.')[0];
                    for (int cc = 0; cc < sendtosplit.Length; cc++)
                    {
                        sendto = sendtosplit[cc];
                        DirectoryInfo toarchived = new DirectoryInfo(USBDEVINFO.variablen.cryptpath);
                        // The signature has the form "(localkey)#user#(time UTC)". It uses a
                        // 12-hour clock with AM/PM from the en-US culture, and the same UTC time
                        // is used for every recipient of this call.
                        USBDEVINFO.variablen.decryptsig = "(" + USBDEVINFO.variablen.localkey + ")#" + USBDEVINFO.variablen.currentuser + "#(" + systemTime.ToString("yyyy'/'MM'/'dd hh:mm:ss tt UTC", new CultureInfo("en-US")) + ")";
                        string decryptText2 = veri1.ReadIniValueUtf8("DASHBOARD", "decrypttext3") + USBDEVINFO.variablen.decryptsig;
                        string[] decryptArray2 = USBDEVINFO.variablen.decryptsig.Split('#');
                        // When the parenthesized key part is longer than 30 characters, the user
                        // part is cut to its first 30 characters with "..." added. The INI prefix
                        // stays in front either way.
                        if (decryptArray2[0].Length > 30)
                        {
                            decryptText2 = veri1.ReadIniValueUtf8("DASHBOARD", "decrypttext3") + decryptArray2[0] + "#" + StringHelper.Left(decryptArray2[1], 30) + "...#" + decryptArray2[2];
                        }
                        // For base "Report" and entry "pw1;north", the file becomes
                        // "Report(NORTH).pdf". Each recipient overwrites archivname in turn.
                        USBDEVINFO.variablen.archivname = archiveBaseName + "(" + sendto.Split(';')[1].ToUpper() + ").pdf";
                        // Splitting on '#' turns the prefixed signature into the lines drawn
                        // below. Segment 0 carries the INI text and the key, segment 1 the user,
                        // and segment 2 the time.
                        string[] decrypttext = decryptText2.Split('#');
                        Bitmap sig1 = new Bitmap(Resources.signa);
                        Graphics g = Graphics.FromImage(sig1);
                        System.Drawing.Font f1 = new System.Drawing.Font("Segoe UI", 12, FontStyle.Bold);
                        System.Drawing.Font f2 = new System.Drawing.Font("Segoe UI", 10, FontStyle.Bold);
                        float x1 = 65; // added the padding 65px in x direction
                        float y1 = 10; // added the padding 10px in y direction
                        using (g)
                        {
                            using (f1)
                            {
                                for (int i1 = 0; i1 < decrypttext.Length; i1++)
                                {
                                    if (i1 == 0)
                                    {
                                        g.DrawString(decrypttext[i1], f1, Brushes.Black, x1, y1);
                                        y1 = y1 + 10;
                                    }
                                    else
                                    {
                                        g.DrawString(decrypttext[i1], f2, Brushes.Black, x1, y1);
                                    }
                                    x1 = x1 + g.MeasureString(decrypttext[i1], f1).Width;
                                    y1 = y1 + 14;
                                    x1 = 65;
                                }
                            }

                        }

                        //generate doc
                        PdfDocument doc = new PdfDocument();
                        // Author gets segment 1, the user name, which may be truncated. Producer
                        // gets segment 0 with the INI prefix.
                        doc.DocumentInformation.Author = decrypttext[1];
                        doc.DocumentInformation.Creator = "alneVia GmbH & Co. KG - TMT";
                        doc.DocumentInformation.Title = USBDEVINFO.variablen.archivname.Split('.')[0];
                        doc.DocumentInformation.Producer = "alneVia® Client " + decrypttext[0];
                        PdfPageBase page = doc.Pages.Add(PdfPageSize.A5);

                        //Create PdfTextLayout and set the type to onepage
                        PdfTextLayout textLayout = new PdfTextLayout();
                        textLayout.Layout = PdfLayoutType.OnePage;
                        PdfImage img1 = null;

                        PdfImage img2 = null;
                        float imgwidth2 = (float)1;
                        float imgheight2 = (float)1;
                        // A logo.ok file in the install folder replaces the top logo. The
                        // bottom-right logo is always the built-in resource, so img2 is set the
                        // same way in both arms.
                        if (File.Exists(USBDEVINFO.variablen.InstallPath + "\\logo.ok"))
                        {
                            img1 = PdfImage.FromFile(USBDEVINFO.variablen.InstallPath + "\\logo.ok");
                            img2 = PdfImage.FromImage(Resources._01_alneVia_Hauptlogo_Neutral);
                            imgwidth2 = img2.Width / 4;
                            imgheight2 = img2.Height / 4;
                        }
                        else
                        {
                            img1 = PdfImage.FromImage(Resources._01_alneVia_Hauptlogo_Neutral);
                            img2 = PdfImage.FromImage(Resources._01_alneVia_Hauptlogo_Neutral);
                            imgwidth2 = img2.Width / 4;
                            imgheight2 = img2.Height / 4;
                        }
                        PdfImage img3 = PdfImage.FromImage(sig1);
                        PdfImage img4 = PdfImage.FromImage(Resources.foxitpdf);
                        int numbofatt = 0;//anzahl der anhange
                        // Images are shrunk for the A5 page: logos to a quarter, the signature to
                        // a third and the footer badge to an eighth of their pixel size.
                        float imgwidth = img1.Width / 4;
                        float imgheight = img1.Height / 4;
                        float imgwidth3 = img3.Width / 3;
                        float imgheight3 = img3.Height / 3;
                        float imgwidth4 = img4.Width / 8;
                        float imgheight4 = img4.Height / 8;
                        // Centers by halving the free width; x2 is computed but the bottom-right
                        // logo is later placed from the right edge instead.
                        float x = (page.Canvas.ClientSize.Width - imgwidth) / 2;
                        float x2 = (page.Canvas.ClientSize.Width - imgwidth2) / 2;
                        float x3 = (page.Canvas.ClientSize.Width - imgwidth3) / 2;
                        float y = 0;
                        page.Canvas.DrawImage(img1, x, y, imgwidth, imgheight);
                        // The signature sits 10 units under the top logo. The following steps of
                        // 40 and 10 leave room for it before the dashed separator.
                        y = y + 10 + imgheight;
                        page.Canvas.DrawImage(img3, x3, y, imgwidth3, imgheight3);
                        x = 0;
                        y += 40;

                        PdfStringFormat format = new PdfStringFormat();
                        format.WordWrap = PdfWordWrapType.Character;
                        x = 0;
                        y += 10;
                        //draw a dash line
                        PdfPen pen = new PdfPen(PdfBrushes.Black, (float)0.5d);
                        pen.DashStyle = PdfDashStyle.Dash;
                        pen.DashPattern = new float[] { 10, 10, 10, 10 };
                        page.Canvas.DrawLine(pen, new PointF(0, y), new PointF(page.Canvas.ClientSize.Width, y));
                        x = 0;
                        y += 10;
                        page.Canvas.DrawString("Anhänge/Attachments:\r\n", new PdfFont(PdfFontFamily.Helvetica, 6), new PdfSolidBrush(new PdfRGBColor(0, 0, 0)), x, y, format);
                        x = 0;
                        y += 10;
                        string foldername = rndz1.CreateRandomString(10);

                        string folderpath = Path.GetTempPath() + foldername;
                        Directory.CreateDirectory(folderpath);
                        // Every file in the crypt folder becomes an attachment, except
                        // message.icrmsg. The message text is drawn further down instead.
                        foreach (FileInfo attachment in toarchived.GetFiles())
                        {
                            PointF point = new PointF(x, y);
                            SizeF size = new SizeF(8, 16);
                            RectangleF bounds = new RectangleF(point, size);

                            if (attachment.Name != "message.icrmsg")
                            {
                                // Reads the whole file into memory and embeds the bytes in a
                                // paperclip annotation. Only the small icon rectangle of 8 by 16
                                // at the current position is clickable.
                                byte[] pdfAttachment = File.ReadAllBytes(USBDEVINFO.variablen.cryptpath + "\\" + attachment.Name);
                                PdfAttachmentAnnotation annote = new PdfAttachmentAnnotation(bounds, attachment.Name, pdfAttachment);
                                annote.Color = Color.Black; //set the color
                                annote.Flags = PdfAnnotationFlags.ReadOnly; //set the flag
                                annote.Icon = PdfAttachmentIcon.Paperclip; //set the icon
                                annote.Text = attachment.Name; //set Contents
                                ((PdfNewPage) page).Annotations.Add(annote);
                                x += 20;
                                numbofatt++;
                                // Icons step 20 units to the right. After 15 icons the row wraps,
                                // so the 16th starts at x 0 and 30 units lower, and the counter
                                // starts over.
                                if (numbofatt == 15)
                                {
                                    y += 30;
                                    x = 0;
                                    numbofatt = 0;
                                }

                            }
                        }
                        //draw a dash line
                        x = 0;
                        // The closing separator sits 30 below the last icon row, so a partly
                        // filled row still gets its own space.
                        y += 30;
                        PdfPen pen1 = new PdfPen(PdfBrushes.Black, (float)0.5d);
                        pen1.DashStyle = PdfDashStyle.Dash;
                        pen1.DashPattern = new float[] { 10, 10, 10, 10 };
                        page.Canvas.DrawLine(pen1, new PointF(0, y), new PointF(page.Canvas.ClientSize.Width, y));
                        MainForm.worker.ReportProgress(50);
                        Thread.Sleep(2000);
                        MainForm.worker.ReportProgress(75);
                        x = 0;
                        y += 10;
                        PdfStringFormat format1 = new PdfStringFormat();
                        format1.WordWrap = PdfWordWrapType.Character;
                        page.Canvas.DrawString("Nachricht/Message:\r\n\r\n", new PdfFont(PdfFontFamily.Helvetica, 6), new PdfSolidBrush(new PdfRGBColor(0, 0, 0)), x, y, format1);
                        //frei verfugbarer Text
                        x = 0;
                        y += 10;
                        // The free message uses character-level wrapping in a 5 pt font. Text that
                        // runs past the page bottom is not moved to another page, since only one
                        // page is added.
                        page.Canvas.DrawString(USBDEVINFO.variablen.messagestring, new PdfFont(PdfFontFamily.Helvetica, 5), new PdfSolidBrush(new PdfRGBColor(0, 0, 0)), x, y, format1);

                        //Draw Image with uri
                        PointF position1 = new PointF(0, (page.Canvas.ClientSize.Height) - 35);
                        RectangleF valbounds = new RectangleF(position1, new SizeF(imgwidth4, imgheight4));
                        PdfUriAnnotation valadder = new PdfUriAnnotation(valbounds, "https://www.foxitsoftware.com/");
                        valadder.Border = new PdfAnnotationBorder(0);

                        PointF position2 = new PointF(page.Canvas.ClientSize.Width - imgwidth2, (page.Canvas.ClientSize.Height) - 40);
                        RectangleF valbounds1 = new RectangleF(position2, new SizeF(imgwidth2, imgheight2));
                        PdfUriAnnotation valadder1 = new PdfUriAnnotation(valbounds1, "https://www.vendor.example/");
                        valadder1.Border = new PdfAnnotationBorder(0);

                        valadder.Color = new PdfRGBColor(255, 255, 255);
                        valadder1.Color = new PdfRGBColor(255, 255, 255);

                        page.Canvas.DrawImage(img4, valbounds);
                        page.Canvas.DrawImage(img2, valbounds1);
                        ((PdfNewPage) page).Annotations.Add(valadder);
                        ((PdfNewPage) page).Annotations.Add(valadder1);
                        page.Canvas.DrawString("Benutzen Sie Foxit Reader für die beste Darstellung!\r\nUse Foxit Reader for best view!",
                        new PdfFont(PdfFontFamily.Helvetica, 3, PdfFontStyle.Bold | PdfFontStyle.Italic), new PdfSolidBrush(new PdfRGBColor(0, 0, 0)), 5,
                        page.Canvas.ClientSize.Height - 12);
                        page.Canvas.DrawString("(C) 2014 -" + System.DateTime.Now.Year.ToString()
                            + " by alneVia GmbH & Co. KG",
                        new PdfFont(PdfFontFamily.Helvetica, 3, PdfFontStyle.Bold | PdfFontStyle.Italic), new PdfSolidBrush(new PdfRGBColor(0, 0, 0)), page.Canvas.ClientSize.Width - 70,
                        page.Canvas.ClientSize.Height - 12);

                        //save pdf
                        doc.Security.Encrypt(sendto.Split(';')[0], seedpw, Spire.Pdf.Security.PdfPermissionsFlags.None, Spire.Pdf.Security.PdfEncryptionKeySize.Key256Bit);
                        // Saves into the ready folder under the per-recipient name, so repeated
                        // names within one customer list overwrite each other.
                        doc.SaveToFile(USBDEVINFO.variablen.ready + "\\" + USBDEVINFO.variablen.archivname);
                        doc.Close();
                        sig1.Dispose();
                        f2.Dispose();
                        Directory.Delete(folderpath);

                        //attachments of added
                        USBDEVINFO.variablen.sendtoarchiv = USBDEVINFO.variablen.sendtoarchiv + "," + USBDEVINFO.variablen.ready + "\\" + USBDEVINFO.variablen.archivname;
                        // Per-recipient resets of localkey, groupkey and noemail happen inside the
                        // loop. Later recipients therefore see localkeyorg rather than any key set
                        // before the call.
                        USBDEVINFO.variablen.localkey = USBDEVINFO.variablen.localkeyorg;
                        USBDEVINFO.variablen.groupkey = "";
                        USBDEVINFO.variablen.noemail = "0";
                    }

                    DirectoryInfo theDirectory44 = new DirectoryInfo(USBDEVINFO.variablen.cryptpath);
                    // Attributes are reset before deleting, so read-only files in the crypt folder
                    // can be removed. Unlike the ready-folder cleanup, a failed delete here
                    // throws.
                    foreach (FileInfo fileToReset6 in theDirectory44.GetFiles()) { File.SetAttributes(fileToReset6.FullName, FileAttributes.Normal); }
                    foreach (FileInfo fileToRemove in theDirectory44.GetFiles())
                    {
                        fileToRemove.Delete();
                    }
                    System.Threading.Thread.Sleep(3000);
                    MainForm.worker.ReportProgress(100);
                    // archivname is set to the base name without its extension, and the message
                    // and mode are cleared for the next run.
                    USBDEVINFO.variablen.archivname = archiveBaseName;
                    USBDEVINFO.variablen.messagestring = "";
                    USBDEVINFO.variablen.ziporpdf = "";
                    return;
                }
                else
                {
                    if (USBDEVINFO.variablen.ziporpdf == "ZIP")
                    {
                        if (!string.IsNullOrEmpty(USBDEVINFO.variablen.messagestring))
                        {
                            // message.txt is written into the crypt folder, so it goes into every
                            // recipient's ZIP and is deleted with the other staged files
                            // afterwards.
                            File.WriteAllText(USBDEVINFO.variablen.cryptpath + "\\message.txt", USBDEVINFO.variablen.messagestring);
                        }
                        string[] sendtosplit = customer.Split(',');
                        string sendto;
                        string archiveBaseName;
                        archiveBaseName = USBDEVINFO.variablen.archivname.Split('.')[0];

                        for (int cc = 0; cc < sendtosplit.Length; cc++)
                        {
                            MainForm.worker.ReportProgress(25);
                            sendto = sendtosplit[cc];

                            // Same naming as the PDF branch, but with ".zip": base "Report" and
                            // entry "pw1;north" give "Report(NORTH).zip".
                            USBDEVINFO.variablen.archivname = archiveBaseName + "(" + sendto.Split(';')[1].ToUpper() + ").zip";
                            DirectoryInfo toarchived = new DirectoryInfo(USBDEVINFO.variablen.cryptpath);

                            USBDEVINFO.variablen.decryptsig = "(" + USBDEVINFO.variablen.localkey + ")#" + USBDEVINFO.variablen.currentuser + "#(" + systemTime.ToString("yyyy'/'MM'/'dd hh:mm:ss tt UTC", new CultureInfo("en-US")) + ")";
                            string decryptText = veri1.ReadIniValueUtf8("DASHBOARD", "decrypttext3") + USBDEVINFO.variablen.decryptsig;
                            string[] decryptArray = USBDEVINFO.variablen.decryptsig.Split('#');
                            if (decryptArray[0].Length > 30)
                            {
                                decryptText = veri1.ReadIniValueUtf8("DASHBOARD", "decrypttext3") + decryptArray[0] + "#" + StringHelper.Left(decryptArray[1], 30) + "...#" + decryptArray[2];
                            }
                            string[] decrypttext = decryptText.Split('#');
                            string sigtext = "";
                            Bitmap sig1 = new Bitmap(Resources.signa);
                            Graphics g = Graphics.FromImage(sig1);
                            System.Drawing.Font f1 = new System.Drawing.Font("Segoe UI", 12, FontStyle.Bold);
                            System.Drawing.Font f2 = new System.Drawing.Font("Segoe UI", 10, FontStyle.Bold);
                            float x1 = 65; // added the padding 65px in x direction
                            float y1 = 10;  // added the padding 10px in y direction
                            using (g)
                            {
                                using (f1)
                                {
                                    for (int i1 = 0; i1 < decrypttext.Length; i1++)
                                    {
                                        if (i1 == 0)
                                        {
                                            g.DrawString(decrypttext[i1], f1, Brushes.Black, x1, y1);
                                            y1 = y1 + 10;
                                        }
                                        else
                                        {
                                            g.DrawString(decrypttext[i1], f2, Brushes.Black, x1, y1);
                                        }
                                        x1 = x1 + g.MeasureString(decrypttext[i1], f1).Width;
                                        y1 = y1 + 14;
                                        x1 = 65;
                                        // sigtext collects the same lines drawn on the bitmap,
                                        // each ending in CRLF, for the plain-text block passed
                                        // with the archive.
                                        sigtext = sigtext + decrypttext[i1] + "\r\n";
                                    }
                                }

                            }

                            // sig.bmp is written into the folder passed to CreatePDFZip and is
                            // overwritten for each recipient, through a stream: GDI+ does not map
                            // the backslash path as file I/O does.
                            using (FileStream sigfile = File.Create(USBDEVINFO.variablen.cryptpath + "\\sig.bmp"))
                            {
                                sig1.Save(sigfile, System.Drawing.Imaging.ImageFormat.Bmp);
                            }
                            sig1.Dispose();
                            f2.Dispose();

                            string pdftext = "Archivname: "
                            + USBDEVINFO.variablen.archivname.Split('.')[0]
                            + "\r\n\r\n______________________________\r\n"
                            + sigtext
                            + "______________________________\r\n"
                            + "(C) 2014 -"
                            + System.DateTime.Now.Year.ToString()
                            + " by alneVia GmbH & Co. KG";
                            MainForm.worker.ReportProgress(75);
                            // Passes the target path, the crypt folder as the source, the
                            // recipient password (part 0) and the text block. The crypt folder
                            // still contains sig.bmp and any message.txt at this point.
                            zip.CreatePDFZip(USBDEVINFO.variablen.ready + "\\"
                            + USBDEVINFO.variablen.archivname, USBDEVINFO.variablen.cryptpath,
                            sendto.Split(';')[0], pdftext);

                            //attachments of added
                            USBDEVINFO.variablen.sendtoarchiv = USBDEVINFO.variablen.sendtoarchiv + "," + USBDEVINFO.variablen.ready + "\\" + USBDEVINFO.variablen.archivname;
                            USBDEVINFO.variablen.localkey = USBDEVINFO.variablen.localkeyorg;
                            USBDEVINFO.variablen.groupkey = "";
                            USBDEVINFO.variablen.noemail = "0";

                        }

                        DirectoryInfo theDirectory44 = new DirectoryInfo(USBDEVINFO.variablen.cryptpath);
                        // Runs after all recipients, so every archive has been built before the
                        // staged files, sig.bmp and message.txt are removed.
                        foreach (FileInfo fileToReset6 in theDirectory44.GetFiles()) { File.SetAttributes(fileToReset6.FullName, FileAttributes.Normal); }
                        foreach (FileInfo fileToRemove in theDirectory44.GetFiles())
                        {
                            fileToRemove.Delete();
                        }
                        System.Threading.Thread.Sleep(2000);
                        MainForm.worker.ReportProgress(100);

                        USBDEVINFO.variablen.archivname = archiveBaseName;
                        USBDEVINFO.variablen.messagestring = "";
                        USBDEVINFO.variablen.ziporpdf = "";
                        return;
                    }
                }
           
            }

            Versions.Versioncheck ver1 = new Versions.Versioncheck();
            // The cipher set is picked by the major.minor key in usbec. On "ERROR" the method
            // returns with the ready folder already emptied and the staged files still in place.
            string v = ver1.selversion(usbec);
            if (v == "ERROR")
            {
                return;
            }
            // The list must hold at least seven entries, since positions 0 to 6 pick the cipher
            // for each layer below.
            string[] vv = USBDEVINFO.variablen.encryptnum.Split(',');
            // The content key is the hash of "localkey#customer", so the same files packed for
            // another customer value get a different key.
            string password = md5.ComputeHash(USBDEVINFO.variablen.localkey + "#" + customer);
            // Empty inFile and outFilePath make algoenc work on the password string and return
            // text. These two results become keys for the middle and outer layers.
            string encryptCoat = getAlgorithm.algoenc(vv[0], password: USBDEVINFO.variablen.usbkdnr + USBDEVINFO.variablen.localpp, securitykey: USBDEVINFO.variablen.workpw, salt: USBDEVINFO.variablen.worksalt, inFile: "", outFilePath: "");
            // The outer key uses only usbkdnr, unipassword and a fixed salt, without localpp or
            // workpw.
            string encryptLockedContent = getAlgorithm.algoenc(vv[0], password: USBDEVINFO.variablen.usbkdnr, securitykey: USBDEVINFO.variablen.unipassword, salt: "effizienter", inFile: "", outFilePath: "");

            // The work folder is named after the random seedpw under the temp path and holds all
            // intermediate files of this branch.
            string coatpath = Path.GetTempPath() + "\\" + seedpw + "";
            if (!Directory.Exists(coatpath))
            {
                Directory.CreateDirectory(coatpath);
            }

            //erstmal temp aufraumn :)
            DirectoryInfo tempcrypdir = new DirectoryInfo((USBDEVINFO.variablen.cryptpath));
            // Subfolders of the crypt folder are deleted recursively before zipping, so only its
            // top-level files end up in the content archive.
            foreach (DirectoryInfo dir in tempcrypdir.GetDirectories())
            {
                dir.Delete(true);
            }

            //unilocked key.file
            File.WriteAllText((coatpath + "\\key.accxess"), getAlgorithm.algoenc(vv[1], (USBDEVINFO.variablen.localkey + "#" + customer), securitykey: USBDEVINFO.variablen.workpw, salt: USBDEVINFO.variablen.worksalt, inFile: "", outFilePath: ""));

            //unilocked version.file
            File.WriteAllText((coatpath + "\\v"), getAlgorithm.algoenc(vv[2], (USBDEVINFO.variablen.Version + "#" + USBDEVINFO.variablen.localkey + "," + USBDEVINFO.variablen.Version), securitykey: USBDEVINFO.variablen.workpw, salt: USBDEVINFO.variablen.worksalt, inFile: "", outFilePath: ""));

            //unilocked sig.file
            File.WriteAllText((coatpath + "\\sig"), getAlgorithm.algoenc(vv[2], ("("
            + USBDEVINFO.variablen.localkey + ")#" + USBDEVINFO.variablen.currentuser + "#(" + systemTime.ToString("yyyy'/'MM'/'dd hh:mm:ss tt UTC", new CultureInfo("en-US")) + ")"), securitykey: USBDEVINFO.variablen.workpw, salt: USBDEVINFO.variablen.worksalt, inFile: "", outFilePath: ""));

            //create content
            zip.CreateZipFilewith((coatpath + "\\" + seedpw2), USBDEVINFO.variablen.cryptpath);

            // In file mode the return value is ignored. The plaintext zip of the crypt folder is
            // encrypted into "content" with the hashed content key, then the plaintext copy is
            // deleted.
            getAlgorithm.algoenc(vv[3], password: "", securitykey: password, salt: "",
            inFile: coatpath + "\\" + seedpw2, outFilePath: coatpath + "\\content");

            File.Delete(coatpath + "\\" + seedpw2);
            MainForm.worker.ReportProgress(25);
            using (var hashAlgorithm = MD5.Create())
            {
                using (var stream = File.OpenRead((coatpath + "\\content")))
                {
                    // The MD5 of the encrypted content is written as uppercase hex without dashes;
                    // for example, bytes 0A 1B give "0A1B". This value is joined to usbkdnr, so
                    // the key that wraps key.accxess depends on the exact bytes of content.
                    coat = getAlgorithm.algoenc(vv[4], password: USBDEVINFO.variablen.usbkdnr + BitConverter.ToString(hashAlgorithm.ComputeHash(stream)).Replace("-", "").ToUpper(), securitykey: USBDEVINFO.variablen.workpw, salt: USBDEVINFO.variablen.worksalt, inFile: "", outFilePath: "");

                }
            }

            // The file is renamed first so that input and output get different paths; the
            // encrypted result then takes the original name.
            File.Move((coatpath + "\\key.accxess"), (coatpath + "\\key.accxesstemp"));
            getAlgorithm.algoenc(vv[5], password: "", securitykey: coat, salt: "",
            inFile: (coatpath + "\\key.accxesstemp"), outFilePath: (coatpath + "\\key.accxess"));

            File.Delete(coatpath + "\\key.accxesstemp");

            MainForm.worker.ReportProgress(50);


            //pack all together
            zip.CreateZipFilewith((coatpath + "\\" + seedpw3), (coatpath));

            //crypt all together
            getAlgorithm.algoenc(vv[6], password: "", securitykey: encryptCoat, salt: "",
            inFile: (coatpath + "\\" + seedpw3), outFilePath: (coatpath + "\\coat"));

            // Removing the middle files leaves only "coat" in the work folder before WHOAMI is
            // added.
            File.Delete(coatpath + "\\" + seedpw3);
            File.Delete(coatpath + "\\content");
            File.Delete(coatpath + "\\key.accxess");
            File.Delete(coatpath + "\\sig");
            File.Delete(coatpath + "\\v");
            // WHOAMI holds usbec, then '#', then the first three and last three characters of the
            // hash of localpp. It is keyed like the outer layer with unipassword and the same
            // fixed salt.
            File.WriteAllText((coatpath + "\\WHOAMI"), getAlgorithm.algoenc(vv[2], (usbec + "#" + StringHelper.Left(md5.ComputeHash(USBDEVINFO.variablen.localpp), 3) + StringHelper.Right(md5.ComputeHash(USBDEVINFO.variablen.localpp), 3)), securitykey: USBDEVINFO.variablen.unipassword, salt: "effizienter", inFile: "", outFilePath: ""));

            MainForm.worker.ReportProgress(75);
            //pack all in coatfile!
            zip.CreateZipFilewith((coatpath + "\\" + seedpw4), (coatpath));

            //encrypt all in coatfile!
            getAlgorithm.algoenc(vv[6], password: "", securitykey: encryptLockedContent, salt: "",
             inFile: (coatpath + "\\" + seedpw4), outFilePath: (USBDEVINFO.variablen.ready + "\\" + USBDEVINFO.variablen.archivname));

            USBDEVINFO.variablen.sendtoarchiv = USBDEVINFO.variablen.sendtoarchiv + "," + USBDEVINFO.variablen.ready + "\\" + USBDEVINFO.variablen.archivname;
            // Deleting the work folder recursively also removes the seedpw4 zip, which is not
            // deleted on its own.
            Directory.Delete(coatpath, true);

            DirectoryInfo theDirectory4 = new DirectoryInfo(USBDEVINFO.variablen.cryptpath);
            // The same state resets as in the ONEWAYS branches. Here archivname and messagestring
            // are left unchanged.
            USBDEVINFO.variablen.localkey = USBDEVINFO.variablen.localkeyorg;
            USBDEVINFO.variablen.groupkey = "";
            USBDEVINFO.variablen.noemail = "0";
            // Staged files are cleared only after the container is written; if any layer throws
            // first, they stay in the crypt folder.
            foreach (FileInfo fileToReset5 in theDirectory4.GetFiles()) { File.SetAttributes(fileToReset5.FullName, FileAttributes.Normal); }
            foreach (FileInfo fileToRemove in theDirectory4.GetFiles())
            {
                fileToRemove.Delete();
            }
            System.Threading.Thread.Sleep(3000);
            MainForm.worker.ReportProgress(100);
        }
	}
}
