using System;
using System.Text;

namespace AlneViaUpdate
{
    class RandomStringFactory
    {
        private const string Characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";
        private static readonly Random random = new Random();

        public string CreateRandomString(int length)
        {
            StringBuilder builder = new StringBuilder(length);
            for (int i = 0; i < length; i++)
            {
                builder.Append(Characters[random.Next(Characters.Length)]);
            }
            return builder.ToString();
        }
    }
}
