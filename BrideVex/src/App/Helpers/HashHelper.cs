using System.Security.Cryptography;
using System.Text;

namespace App.Helpers
{
    /// <summary>
    /// The program's one text hash (checksums, signatures, PIN and unlock codes): the MD5 of the
    /// UTF-8 text as 32 upper-case hex digits.
    /// </summary>
    public class HashHelper
    {
        public string ComputeHash(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder hex = new StringBuilder(32);
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? "")))
                {
                    hex.Append(b.ToString("X2"));
                }
                return hex.ToString();
            }
        }
    }
}
