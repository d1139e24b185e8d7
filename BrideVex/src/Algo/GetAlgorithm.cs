using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Algo
{
    /// <summary>
    /// The ciphers behind the code lists of Versioncheck: "1" AES-256, "3" TripleDES,
    /// "5" Rijndael with 256-bit blocks. Keys come from the password and salt; every result
    /// carries an HMAC, so a wrong password or a changed text throws CryptographicException.
    /// With an empty inFile the second argument is the text (the result is Base64 text);
    /// otherwise inFile is encrypted or decrypted into outFilePath.
    /// </summary>
    public class GetAlgorithm
    {
        private const int MacLength = 16;
        private static readonly Dictionary<string, byte[][]> keyCache = new Dictionary<string, byte[][]>();

        public string algoenc(string id, string password, string securitykey, string salt, string inFile, string outFilePath)
        {
            if (string.IsNullOrEmpty(inFile))
            {
                return Convert.ToBase64String(Transform(id, Encoding.UTF8.GetBytes(password ?? ""), securitykey, salt, true));
            }
            File.WriteAllBytes(outFilePath, Transform(id, File.ReadAllBytes(inFile), securitykey, salt, true));
            return "";
        }

        public string algodec(string id, string password, string securitykey, string salt, string inFile, string outFilePath)
        {
            if (string.IsNullOrEmpty(inFile))
            {
                byte[] data;
                try
                {
                    data = Convert.FromBase64String(password ?? "");
                }
                catch (FormatException e)
                {
                    throw new CryptographicException("not an encrypted text", e);
                }
                return Encoding.UTF8.GetString(Transform(id, data, securitykey, salt, false));
            }
            File.WriteAllBytes(outFilePath, Transform(id, File.ReadAllBytes(inFile), securitykey, salt, false));
            return "";
        }

        private static SymmetricAlgorithm Cipher(string id)
        {
            switch ((id ?? "").Trim())
            {
                case "1": return new AesManaged { KeySize = 256 };
                case "3": return new TripleDESCryptoServiceProvider();
                case "5": return new RijndaelManaged { KeySize = 256, BlockSize = 256 };
                default: throw new ArgumentException("unknown cipher id: " + id);
            }
        }

        private static byte[][] Keys(string id, SymmetricAlgorithm cipher, string securitykey, string salt)
        {
            string cacheKey = id + "\0" + securitykey + "\0" + salt;
            lock (keyCache)
            {
                byte[][] keys;
                if (keyCache.TryGetValue(cacheKey, out keys)) return keys;
                byte[] saltBytes = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("algo" + id + (salt ?? "")));
                using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(securitykey ?? "", saltBytes, 1000))
                {
                    keys = new[] { derive.GetBytes(cipher.KeySize / 8), derive.GetBytes(cipher.BlockSize / 8), derive.GetBytes(32) };
                }
                keyCache[cacheKey] = keys;
                return keys;
            }
        }

        private static byte[] Transform(string id, byte[] data, string securitykey, string salt, bool encrypt)
        {
            using (SymmetricAlgorithm cipher = Cipher(id))
            {
                byte[][] keys = Keys(id, cipher, securitykey, salt);
                cipher.Mode = CipherMode.CBC;
                cipher.Padding = PaddingMode.PKCS7;
                using (HMACSHA256 mac = new HMACSHA256(keys[2]))
                {
                    if (encrypt)
                    {
                        byte[] body;
                        using (ICryptoTransform transform = cipher.CreateEncryptor(keys[0], keys[1]))
                        {
                            body = transform.TransformFinalBlock(data, 0, data.Length);
                        }
                        byte[] result = new byte[body.Length + MacLength];
                        Buffer.BlockCopy(body, 0, result, 0, body.Length);
                        Buffer.BlockCopy(mac.ComputeHash(body), 0, result, body.Length, MacLength);
                        return result;
                    }
                    if (data.Length < MacLength) throw new CryptographicException("data too short");
                    int length = data.Length - MacLength;
                    byte[] expected = mac.ComputeHash(data, 0, length);
                    for (int i = 0; i < MacLength; i++)
                    {
                        if (expected[i] != data[length + i]) throw new CryptographicException("wrong key or damaged data");
                    }
                    using (ICryptoTransform transform = cipher.CreateDecryptor(keys[0], keys[1]))
                    {
                        return transform.TransformFinalBlock(data, 0, length);
                    }
                }
            }
        }
    }
}
