/*
 * Encrypts a string to Base64 text, and back, with any symmetric algorithm picked by the type
 * parameter. The key and IV both come from one PBKDF2 stream built from the password and salt.
 * Decrypt recovers the text only with the same algorithm type, password and salt, because both
 * methods draw identical bytes in the same order.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace Ciphering
{
    public class CipherUtility
    {
        public CipherUtility()
        { }


        public static string Encrypt<T>(string value, string password, string salt) where T : SymmetricAlgorithm, new()
        {
            DeriveBytes deriveBytes = new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes(salt));
            SymmetricAlgorithm algorithm = new T();
            // KeySize and BlockSize are in bits, so shifting right by 3 gives bytes: a 256-bit key
            // takes 32 bytes. The IV is taken from the following bytes, so the key must be read
            // first.
            byte[] key = deriveBytes.GetBytes(algorithm.KeySize >> 3);
            byte[] iv = deriveBytes.GetBytes(algorithm.BlockSize >> 3);
            ICryptoTransform transform = algorithm.CreateEncryptor(key, iv);
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Write))
                {
                    using (StreamWriter writer = new StreamWriter(cryptoStream, Encoding.UTF8))
                    {
                        writer.Write(value);
                    }
                }
                // The inner usings have ended by now, and disposing them flushed the final padded
                // block, so ToArray returns the complete ciphertext.
                return Convert.ToBase64String(memoryStream.ToArray());
            }
        }

        public static string Decrypt<T>(string text, string password, string salt) where T : SymmetricAlgorithm, new()
        {
            DeriveBytes deriveBytes = new Rfc2898DeriveBytes(password, Encoding.UTF8.GetBytes(salt));
            SymmetricAlgorithm algorithm = new T();
            byte[] key = deriveBytes.GetBytes(algorithm.KeySize >> 3);
            byte[] iv = deriveBytes.GetBytes(algorithm.BlockSize >> 3);
            ICryptoTransform transform = algorithm.CreateDecryptor(key, iv);
            // The input must be valid Base64, or FromBase64String throws a FormatException before
            // any decryption.
            using (MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(text)))
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, transform, CryptoStreamMode.Read))
                {
                    using (StreamReader reader = new StreamReader(cryptoStream, Encoding.UTF8))
                    { return reader.ReadToEnd(); }
                }
            };
        }
    }
}
