/*
 * Builds, edits and unpacks zip archives with DotNetZip, and reports failure through the shared
 * flag USBDEVINFO.variablen.ziperror instead of by exception or return value. Each method opens
 * one archive in a using block, lets entry names fall back to UTF-8, sets its options, then saves
 * or extracts. Every method returns null. On failure the flag is set to "1", and every method
 * except CreatePDFZip also shows a message box. Nothing here resets the flag.
 */
using Ionic.Crc;
using Ionic.Zip;
using Ionic.Zlib;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace BrideVex.Klasssen
{
    public class ZIPRoutinen
    {
        public ZIPRoutinen()
        {

        }


        /// <summary>
        /// Packs the contents of DirectoryPfad into an AES-256 encrypted archive at Speicherpfad
        /// with the given password and comment, then drops selected entries before saving.
        /// </summary>
        public string CreatePDFZip(string Speicherpfad, string DirectoryPfad, string passwort, string comment)
        {


            try
            {


                using (var zipFile = new ZipFile(Speicherpfad))
                {
                    zipFile.CompressionLevel = CompressionLevel.BestCompression;
                    zipFile.AlternateEncoding = Encoding.UTF8;
                    zipFile.AlternateEncodingUsage = ZipOption.AsNecessary;
                    // Encryption and password are set before AddDirectory because DotNetZip
                    // applies them to entries added afterwards.
                    zipFile.Encryption = EncryptionAlgorithm.WinZipAes256;
                    zipFile.Password = passwort;
                    zipFile.Comment = comment;
                    zipFile.AddDirectory(DirectoryPfad);


                    try
                    {
                        // flenge is -1 when message.txt is absent, so only an existing empty file
                        // is removed: a 0-byte file is dropped, while a 12-byte file is kept.
                        long flenge = File.Exists(DirectoryPfad + @"\message.txt") ? new System.IO.FileInfo(DirectoryPfad + @"\message.txt").Length : -1;

                        if (flenge == 0)
                        {
                            zipFile.RemoveEntry(@"message.txt");
                        }

                        // RemoveEntry throws when the name is not in the archive, and the catch
                        // absorbs that. Because message.txt is handled first, a missing
                        // message.icrmsg never prevents its removal. Both names are matched at the
                        // archive's top level.
                        zipFile.RemoveEntry(@"message.icrmsg");
                    }
                    catch
                    {

                    }

                    // -1 turns off DotNetZip's parallel deflate, so each entry is compressed on a
                    // single thread.
                    zipFile.ParallelDeflateThreshold = -1;
                    zipFile.Save();
                }
            }
            catch (Exception)
            {
                // No message is shown here, so callers learn of the failure only through ziperror.
                USBDEVINFO.variablen.ziperror = "1";
            }

            return null;
        }


        public string CreateZipFile(string Speicherpfad, string DirectoryPfad)
        {

            try
            {
                using (var zipFile = new ZipFile(Speicherpfad))
                {
                    zipFile.CompressionLevel = CompressionLevel.BestCompression;
                    zipFile.AlternateEncoding = Encoding.UTF8;
                    zipFile.AlternateEncodingUsage = ZipOption.AsNecessary;
                    zipFile.AddDirectory(DirectoryPfad);
                    zipFile.ParallelDeflateThreshold = -1;
                    zipFile.Save();
                }
            }
            catch (Exception)
            {
                MetroFramework.MetroMessageBox.Show(Form.ActiveForm, USBDEVINFO.variablen.zipma + "\n\n#UNREADABLE1", "CRYPT-ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, USBDEVINFO.variablen.buttons);


                USBDEVINFO.variablen.ziperror = "1";
            }

            return null;
        }

        /// <summary>
        /// Opens the archive at Speicherpfad, removes its key.accxess entry and saves it back. The
        /// ZipFile constructor reads an existing file at that path. If the file or the entry is
        /// absent, RemoveEntry throws into the catch below.
        /// </summary>
        public string CreateZipFilepw(string Speicherpfad, string DirectoryPfad, string passwort)
        {

            try
            {
                using (var zipFile = new ZipFile(Speicherpfad))
                {
                    zipFile.CompressionLevel = CompressionLevel.BestCompression;
                    zipFile.AlternateEncoding = Encoding.UTF8;
                    zipFile.AlternateEncodingUsage = ZipOption.AsNecessary;
                    zipFile.Password = passwort;
                    zipFile.RemoveEntry(@"key.accxess");


                    zipFile.ParallelDeflateThreshold = -1;
                    zipFile.Save();
                }
            }
            catch (Exception)
            {
                MetroFramework.MetroMessageBox.Show(Form.ActiveForm, USBDEVINFO.variablen.zipma + "\n\n#UNREADABLE2", "CRYPT-ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, USBDEVINFO.variablen.buttons);


                USBDEVINFO.variablen.ziperror = "1";
            }

            return null;
        }


        /// <summary>
        /// Performs the same steps as CreateZipFile, producing an unencrypted archive of
        /// DirectoryPfad's contents at Speicherpfad.
        /// </summary>
        public string CreateZipFilewith(string Speicherpfad, string DirectoryPfad)
        {

            try
            {
                using (var zipFile = new ZipFile(Speicherpfad))
                {
                    zipFile.CompressionLevel = CompressionLevel.BestCompression;
                    zipFile.AlternateEncoding = Encoding.UTF8;
                    zipFile.AlternateEncodingUsage = ZipOption.AsNecessary;
                    zipFile.AddDirectory(DirectoryPfad);

                    zipFile.ParallelDeflateThreshold = -1;
                    zipFile.Save();
                }
            }
            catch (Exception)
            {
                MetroFramework.MetroMessageBox.Show(Form.ActiveForm, USBDEVINFO.variablen.zipma + "\n\n#UNREADABLE3", "CRYPT-ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, USBDEVINFO.variablen.buttons);


                USBDEVINFO.variablen.ziperror = "1";
            }

            return null;
        }


        public string ExtractALL(string ZielPfad, string ZipZuEnpacken)
        {
            try
            {
                // ZipFile.Read needs an existing, readable archive, and a missing or damaged file
                // lands in the catch.
                using (var zipFile = ZipFile.Read(ZipZuEnpacken))
                {
                    zipFile.AlternateEncoding = Encoding.UTF8;
                    zipFile.AlternateEncodingUsage = ZipOption.AsNecessary;
                    // Files already present under ZielPfad are replaced without any prompt.
                    zipFile.ExtractExistingFile = ExtractExistingFileAction.OverwriteSilently;
                    zipFile.ExtractAll(ZielPfad);
                }
            }


            catch (Exception)
            {



                MetroFramework.MetroMessageBox.Show(Form.ActiveForm, USBDEVINFO.variablen.unzipma + "\n\n#UNREADABLE", "DECRYPT-ERROR", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, USBDEVINFO.variablen.buttons);
                USBDEVINFO.variablen.ziperror = "1";
            }

            return null;
        }


    }
}
