/*
 * Encrypts and decrypts strings with a Rijndael cipher in CBC mode. The key is derived from a pass
 * phrase and salt by PasswordDeriveBytes, and the IV is the ASCII bytes of a string. Encrypt turns
 * UTF-8 text into Base64 cipher text, and Decrypt reverses that. Both calls must get the same pass
 * phrase, salt, hash name, iteration count, IV string and key size, or decryption throws or
 * returns wrong text.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;


namespace App.Helpers
{
    internal class PasswordCipher
    {
        public PasswordCipher()
        {

        }

        /// <summary>
        /// keySize is in bits and the key gets keySize/8 bytes, so 256 gives a 32-byte key. Null
        /// and empty input both return an empty string, so the two can't be told apart after a
        /// round trip.
        /// </summary>
        public static string Encrypt(string plainText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize)
        {
            if (string.IsNullOrEmpty(plainText))
            {
                return "";
            }

            byte[] ivBytes = Encoding.ASCII.GetBytes(initVector);
            byte[] saltBytes = Encoding.ASCII.GetBytes(saltValue);
            byte[] plainBytes = Encoding.UTF8.GetBytes(plainText);

            // The derivation is deterministic for identical inputs, which is what lets Decrypt
            // rebuild the same key.
            PasswordDeriveBytes derived = new PasswordDeriveBytes(passPhrase, saltBytes, hashAlgorithm, passwordIterations);
            byte[] keyBytes = derived.GetBytes(keySize / 8);

            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.Mode = CipherMode.CBC;

            byte[] cipherBytes = null;
            using (ICryptoTransform encryptor = rijndael.CreateEncryptor(keyBytes, ivBytes))
            {
                using (MemoryStream output = new MemoryStream())
                {
                    using (CryptoStream crypto = new CryptoStream(output, encryptor, CryptoStreamMode.Write))
                    {
                        crypto.Write(plainBytes, 0, plainBytes.Length);
                        // FlushFinalBlock pads and writes the last block; with the default PKCS7
                        // padding, 5 plaintext bytes become 16 cipher bytes, which encode to 24
                        // Base64 characters.
                        crypto.FlushFinalBlock();
                        // The buffer is copied after the final block is flushed and before the
                        // streams are closed.
                        cipherBytes = output.ToArray();
                        output.Close();
                        crypto.Close();
                    }
                }
            }
            rijndael.Clear();

            return Convert.ToBase64String(cipherBytes);
        }

        /// <summary>
        /// keySize defaults to 256 here, while Encrypt has no default, so text encrypted with
        /// another size must be decrypted with that size passed in explicitly.
        /// </summary>
        public static string Decrypt(string cipherText, string passPhrase, string saltValue, string hashAlgorithm, int passwordIterations, string initVector, int keySize = 256)
        {
            if (string.IsNullOrEmpty(cipherText))
            {
                return "";
            }

            byte[] ivBytes = Encoding.ASCII.GetBytes(initVector);
            byte[] saltBytes = Encoding.ASCII.GetBytes(saltValue);
            byte[] cipherBytes = Convert.FromBase64String(cipherText);

            PasswordDeriveBytes derived = new PasswordDeriveBytes(passPhrase, saltBytes, hashAlgorithm, passwordIterations);
            byte[] keyBytes = derived.GetBytes(keySize / 8);

            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.Mode = CipherMode.CBC;

            // Padded plaintext is never longer than the cipher text, so this buffer always has
            // enough room.
            byte[] plainBytes = new byte[cipherBytes.Length];
            int readCount = 0;
            using (ICryptoTransform decryptor = rijndael.CreateDecryptor(keyBytes, ivBytes))
            {
                using (MemoryStream input = new MemoryStream(cipherBytes))
                {
                    using (CryptoStream crypto = new CryptoStream(input, decryptor, CryptoStreamMode.Read))
                    {
                        int chunk;
                        // A single Read may return fewer bytes than asked, so reading repeats
                        // until it returns 0; a wrong key or IV usually shows up here as a
                        // CryptographicException from the padding check.
                        while ((chunk = crypto.Read(plainBytes, readCount, plainBytes.Length - readCount)) > 0)
                        {
                            readCount += chunk;
                        }
                        input.Close();
                        crypto.Close();
                    }
                }
            }
            rijndael.Clear();

            // Only the readCount bytes actually produced are decoded, which drops the unused tail
            // of the buffer.
            return Encoding.UTF8.GetString(plainBytes, 0, readCount);
        }
    }
}
