using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using Algo;
using App.Helpers;
using AlneViaUpdate;
using BrideVex;
using BrideVex.Klasssen;
using USBDEVINFO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    // The main program's base layer: language texts, USB keys, PIN change, contacts, auth files, mail.
    public class MainProgramBaseTests
    {
        static readonly HashHelper Hash = new HashHelper();

        static string Record(string id, string text)
        {
            return new GetAlgorithm().algoenc(id, text, variablen.password, "SALT_PLACEHOLDER", "", "");
        }

        // kunden.ini with signed entries, and its checksum in avalon.ini as the program keeps it.
        static void WriteContacts(string key, params string[] lines)
        {
            File.WriteAllLines(Path.Combine(key, "kunden.ini"), lines);
            using (MD5 md5 = MD5.Create())
            using (FileStream stream = File.OpenRead(Path.Combine(key, "kunden.ini")))
            {
                new IniFile(variablen.inipath).WriteIniValue("system", "chksum", Hash.ComputeHash(BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToUpper() + variablen.localkey));
            }
            variablen.kndchecksum = new IniFile(variablen.inipath).ReadIniValue("system", "chksum");
        }

        [Fact]
        public void LanguageTextsComeInGermanAndEnglish()
        {
            variablen.keylanguage = "DEU";
            Assert.Contains("Schlüssel", new ManualIniFile().ReadIniValueUtf8("PIN", "msgBox_nokeyfound"));
            variablen.keylanguage = "ENG";
            Assert.Contains("key", new ManualIniFile().ReadIniValueUtf8("PIN", "msgBox_nokeyfound"));
        }

        [Fact]
        public void UsbScannerListsKeysWithAvalonIniOnly()
        {
            string key = TestEnvironment.PlugKey("scan" + Guid.NewGuid().ToString("N").Substring(0, 6), "AX1000000001");
            string other = TestEnvironment.PlugKey("stick" + Guid.NewGuid().ToString("N").Substring(0, 6), "AX1000000002", true);
            File.Delete(Path.Combine(other, "avalon.ini"));

            var drives = UsbDeviceScanner.GetUsbDrives().Select(d => d.Driveletter.TrimEnd('\\', '/')).ToList();

            Assert.Contains(key, drives);
            Assert.DoesNotContain(other, drives);
            Directory.Delete(key, true);
            Directory.Delete(other, true);
        }

        [Fact]
        public void PinChangeNeedsTheOldPinAndASixDigitConfirmedNewOne()
        {
            string key = TestEnvironment.PlugKey("pin" + Guid.NewGuid().ToString("N").Substring(0, 6), "AX2000000001");
            IniFile avalon = new IniFile(variablen.inipath);
            avalon.WriteIniValue("system", "r4", Hash.ComputeHash("PIN_SALT_PLACEHOLDER" + variablen.localkey + "123456"));
            variablen.counter = 0;
            Pinchanger.ChangePin change = new Pinchanger.ChangePin();

            Assert.Equal("5", change.PIN("999999", "654321", "654321"));
            Assert.Equal("2", change.PIN("123456", "1234", "1234"));
            Assert.Equal("4", change.PIN("123456", "654321", "654329"));
            Assert.Equal("3", change.PIN("123456", "654321", "654321"));
            Assert.Equal(Hash.ComputeHash("PIN_SALT_PLACEHOLDER" + variablen.localkey + "654321"), avalon.ReadIniValue("system", "r4"));
            Directory.Delete(key, true);
        }

        [Fact]
        public void ContactsAreReadFromSignedEntriesOnly()
        {
            string key = TestEnvironment.PlugKey("knd" + Guid.NewGuid().ToString("N").Substring(0, 6), "AX3000000001");
            string id = variablen.readclientscsnum.Split(',')[0];
            string good = Record(id, "Muster,Max,1.2.5,AX3000000002,100,max@example.org");
            string forged = Record(id, "Fremd,Fritz,1.2.5,AX3000000003,100,fritz@example.org");
            WriteContacts(key, "[clients]", "0=" + good, "r0=" + Hash.ComputeHash("SALT_PLACEHOLDER" + good), "1=" + forged, "r1=" + Hash.ComputeHash("SALT_PLACEHOLDER" + good));

            string[] entries = new ClientRecordLoader().GetClientEntries("").Cast<string>().ToArray();

            Assert.Equal(new[] { "Muster,Max,1.2.5,AX3000000002,100,max@example.org,0" }, entries);
            Directory.Delete(key, true);
        }

        // An auth file as the partner's program writes it: each line encrypted with the auth code,
        // the whole file encrypted with the same code in upper case.
        static string AuthFile(string code, string line)
        {
            string[] ids = variablen.authcsnum.Split(',');
            string plain = Path.Combine(TestEnvironment.NewFolder(), "auth.txt");
            File.WriteAllText(plain, new GetAlgorithm().algoenc(ids[1], line, code, "SALT_PLACEHOLDER", "", "") + "\r\n");
            string file = Path.Combine(TestEnvironment.NewFolder(), "authfile.secauth");
            new GetAlgorithm().algoenc(ids[0], "", code.ToUpper(), "", plain, file);
            return file;
        }

        [Fact]
        public void PartnerAuthFileAddsTheContactAndOneOfAnotherKeyIsRefused()
        {
            string key = TestEnvironment.PlugKey("auth" + Guid.NewGuid().ToString("N").Substring(0, 6), "AX4000000001");
            variablen.fakestickkey = "AUTHCODEA";
            string[] ids = variablen.authcsnum.Split(',');
            string firm = Record(ids[2], "FirmaA,100,geheim1");
            string own = Record(ids[4], "Muster,Max,1.2.5,AX4000000001,100,max@example.org");
            WriteContacts(key, "[firm]", "0=" + firm, "f0=" + Hash.ComputeHash("SALT_PLACEHOLDER" + firm),
                "[clients]", "0=" + own, "r0=" + Hash.ComputeHash("SALT_PLACEHOLDER" + own));

            string partner = "Beispiel,Hans,1.2.5,AX4000000002,200,hans@example.org";
            string result = new AUTH().writeauth(AuthFile("AUTHCODEA", "AUTHCODEA#pass123#" + partner + "#FirmaB,200,geheim2#START"), "AUTHCODEA");

            Assert.Equal("pass123,START,hans@example.org", result);
            IniFile contacts = new IniFile(variablen.kndpath);
            Assert.Equal(partner, new GetAlgorithm().algodec(ids[4], contacts.ReadIniValue("clients", "1"), variablen.password, "SALT_PLACEHOLDER", "", ""));
            Assert.Equal("FirmaB,200,geheim2", new GetAlgorithm().algodec(ids[2], contacts.ReadIniValue("firm", "1"), variablen.password, "SALT_PLACEHOLDER", "", ""));

            string before = File.ReadAllText(variablen.kndpath);
            Assert.Equal("0,ERROR", new AUTH().writeauth(AuthFile("OTHERCODE", "AUTHCODEA#x#" + partner + "#FirmaC,300,x#START"), "AUTHCODEA"));
            Assert.Equal(before, File.ReadAllText(variablen.kndpath));
            Directory.Delete(key, true);
        }

        [Fact]
        public void MailWithAttachmentLandsInTheOutbox()
        {
            string outbox = TestEnvironment.NewFolder();
            Environment.SetEnvironmentVariable("MAPI_OUTBOX", outbox);
            string attachment = Path.Combine(TestEnvironment.NewFolder(), "archiv.accxess");
            File.WriteAllBytes(attachment, new byte[] { 1, 2, 3, 250 });
            int before = Directory.GetDirectories(outbox).Length;

            MapiMailMessage mail = new MapiMailMessage("Verschlüsselte Dateien", "Hallo");
            mail.Recipients.Add("hans@example.org");
            mail.Files.Add(attachment);
            mail.ShowDialog();

            string[] messages = Directory.GetDirectories(outbox);
            Assert.Equal(before + 1, messages.Length);
            string message = messages.OrderBy(Directory.GetCreationTime).Last();
            string text = File.ReadAllText(Path.Combine(message, "message.txt"));
            Assert.Contains("hans@example.org", text);
            Assert.Contains("Verschlüsselte Dateien", text);
            Assert.Equal(new byte[] { 1, 2, 3, 250 }, File.ReadAllBytes(Path.Combine(message, "archiv.accxess")));
        }
    }
}
