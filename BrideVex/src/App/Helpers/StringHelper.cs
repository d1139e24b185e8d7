namespace App.Helpers
{
    public static class StringHelper
    {
        /// <summary>The first n characters of s (all of s when it is shorter).</summary>
        public static string Left(string s, int n)
        {
            if (s == null) return "";
            return s.Length <= n ? s : s.Substring(0, n);
        }

        /// <summary>The last n characters of s (all of s when it is shorter).</summary>
        public static string Right(string s, int n)
        {
            if (s == null) return "";
            return s.Length <= n ? s : s.Substring(s.Length - n);
        }

        /// <summary>The key's series prefix: the first n characters of its key id, upper case.</summary>
        public static string aeskeysperren(string key, int n)
        {
            return Left(key, n).ToUpperInvariant();
        }
    }
}
