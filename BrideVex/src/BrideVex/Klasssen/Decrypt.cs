using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using BrideVex;
using Algo;
using App.Helpers;

namespace BrideVex.Klasssen
{
	public class Decrypt
	{
		public Decrypt()
		{
		}

		/// <summary>
		/// Opens an archive written by Encrypt.encmagic (default mode) and copies the sender's files and
		/// message.icrmsg (still encrypted as the dashboard saves it) into variablen.AXdest. file is a name in
		/// variablen.temp (or a full path), firm is "company number,passphrase" of the chosen company and
		/// passphrase that company's older passphrases, comma separated. Runs on MainForm.decryptWorker. Afterwards
		/// variablen.decryptok is "1" and decryptsig holds the sender's signature, or decryptok is "0" and
		/// nothing was written: the archive is from another company, uses an unknown passphrase or is not
		/// addressed to variablen.localkey or a group in variablen.groupkey.
		/// </summary>
		public void decmagic(string file, string firm, string passphrase)
		{
			AlneViaUpdate.RandomStringFactory randomStrings = new AlneViaUpdate.RandomStringFactory();
			ZIPRoutinen zip = new ZIPRoutinen();
			GetAlgorithm getAlgorithm = new GetAlgorithm();
			HashHelper md5 = new HashHelper();
			USBDEVINFO.variablen.decryptok = "0";
			USBDEVINFO.variablen.decryptsig = "";
			USBDEVINFO.variablen.tempmsg = null;
			MainForm.decryptWorker.ReportProgress(0);
			// encmagic keys the two outer layers with the company number (its usbkdnr) and the coat with
			// number + passphrase (its localpp), both taken from the sender's entry of the shared company.
			string usbkdnr = firm.Split(',')[0];
			string coatpath = Path.Combine(Path.GetTempPath(), randomStrings.CreateRandomString(10));
			string outerdir = Path.Combine(coatpath, "outer");
			string coatdir = Path.Combine(coatpath, "coat");
			string contentdir = Path.Combine(coatpath, "content");
			Directory.CreateDirectory(outerdir);
			Directory.CreateDirectory(coatdir);
			Directory.CreateDirectory(contentdir);
			try
			{
				// The sender's version (usbec) is only known from WHOAMI inside, so the outer layer uses the lists
				// of the newest version. Each call names the encryptnum index (vv[n]) encmagic used for that layer.
				new Versions.Versioncheck().selversion(USBDEVINFO.variablen.maxvs);
				string[] dn = USBDEVINFO.variablen.decryptnum.Split(',');
				string encryptLockedContent = getAlgorithm.algoenc(dn[0] /* vv[0] */, usbkdnr, USBDEVINFO.variablen.unipassword, "effizienter", "", "");
				getAlgorithm.algodec(dn[1] /* vv[6] */, "", encryptLockedContent, "", Path.Combine(USBDEVINFO.variablen.temp, file), Path.Combine(coatpath, "outer.zip"));
				zip.ExtractALL(outerdir, Path.Combine(coatpath, "outer.zip"));

				// WHOAMI: "version#hint", the hint being the first and last 3 characters of the passphrase hash.
				string[] whoami = getAlgorithm.algodec(dn[2] /* vv[2] */, File.ReadAllText(Path.Combine(outerdir, "WHOAMI")), USBDEVINFO.variablen.unipassword, "effizienter", "", "").Split('#');
				if (new Versions.Versioncheck().selversion(whoami[0]) == "ERROR")
				{
					throw new CryptographicException("unknown version " + whoami[0]);
				}
				dn = USBDEVINFO.variablen.decryptnum.Split(',');
				string localpp = new[] { firm.Split(',')[1] }.Concat((passphrase ?? "").Split(',')).FirstOrDefault(pp => pp != "" && StringHelper.Left(md5.ComputeHash(pp), 3) + StringHelper.Right(md5.ComputeHash(pp), 3) == whoami[1]);
				if (localpp == null)
				{
					throw new CryptographicException("passphrase not known");
				}
				MainForm.decryptWorker.ReportProgress(25);

				string encryptCoat = getAlgorithm.algoenc(dn[4] /* vv[0] */, usbkdnr + localpp, USBDEVINFO.variablen.workpw, USBDEVINFO.variablen.worksalt, "", "");
				getAlgorithm.algodec(dn[6] /* vv[6] */, "", encryptCoat, "", Path.Combine(outerdir, "coat"), Path.Combine(coatpath, "coat.zip"));
				zip.ExtractALL(coatdir, Path.Combine(coatpath, "coat.zip"));

				// key.accxess is sealed with a key made from the MD5 of the still encrypted content file.
				string coat;
				using (var hashAlgorithm = MD5.Create())
				{
					using (var stream = File.OpenRead(Path.Combine(coatdir, "content")))
					{
						coat = getAlgorithm.algoenc(dn[7] /* vv[4] */, usbkdnr + BitConverter.ToString(hashAlgorithm.ComputeHash(stream)).Replace("-", "").ToUpper(), USBDEVINFO.variablen.workpw, USBDEVINFO.variablen.worksalt, "", "");
					}
				}
				getAlgorithm.algodec(dn[8] /* vv[5] */, "", coat, "", Path.Combine(coatdir, "key.accxess"), Path.Combine(coatpath, "key.txt"));
				// "localkey of the sender#customer", customer being the comma list of recipient keys and groups.
				string keytext = getAlgorithm.algodec(dn[9] /* vv[1] */, File.ReadAllText(Path.Combine(coatpath, "key.txt")), USBDEVINFO.variablen.workpw, USBDEVINFO.variablen.worksalt, "", "");
				string[] mine = new[] { USBDEVINFO.variablen.localkey }.Concat((USBDEVINFO.variablen.groupkey ?? "").Split('#').Select(g => g.Split('|')[0])).Select(s => (s ?? "").Trim()).Where(s => s != "").ToArray();
				if (!keytext.Substring(keytext.IndexOf('#') + 1).Split(',').Any(c => mine.Contains(c.Trim(), StringComparer.OrdinalIgnoreCase)))
				{
					throw new CryptographicException("not for this key");
				}
				MainForm.decryptWorker.ReportProgress(50);

				getAlgorithm.algodec(dn[1] /* vv[3] */, "", md5.ComputeHash(keytext), "", Path.Combine(coatdir, "content"), Path.Combine(coatpath, "content.zip"));
				zip.ExtractALL(contentdir, Path.Combine(coatpath, "content.zip"));
				USBDEVINFO.variablen.decryptsig = getAlgorithm.algodec(dn[3] /* vv[2] */, File.ReadAllText(Path.Combine(coatdir, "sig")), USBDEVINFO.variablen.workpw, USBDEVINFO.variablen.worksalt, "", "");
				MainForm.decryptWorker.ReportProgress(75);

				// Everything is checked: only now is the chosen folder written. The sender's saved recipient
				// selection (_temp<hash>.txt), which encmagic packs with the cryptpath files, is left out.
				foreach (FileInfo received in new DirectoryInfo(contentdir).GetFiles())
				{
					if (!Regex.IsMatch(received.Name, "^_temp[0-9A-F]{11}\\.txt$"))
					{
						received.CopyTo(Path.Combine(USBDEVINFO.variablen.AXdest, received.Name), true);
					}
				}
				if (File.Exists(Path.Combine(contentdir, "message.icrmsg")))
				{
					USBDEVINFO.variablen.tempmsg = Path.Combine(USBDEVINFO.variablen.AXdest, "message.icrmsg");
				}
				USBDEVINFO.variablen.decryptok = "1";
				MainForm.decryptWorker.ReportProgress(100);
			}
			catch (CryptographicException)
			{
				// Wrong company, passphrase or recipient: decryptok stays "0" and AXdest is untouched.
			}
			finally
			{
				foreach (string left in Directory.GetFiles(coatpath, "*", SearchOption.AllDirectories)) { File.SetAttributes(left, FileAttributes.Normal); }
				Directory.Delete(coatpath, true);
			}
		}
	}
}
