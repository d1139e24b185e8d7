using Algo;

namespace App.Helpers
{
    /// <summary>
    /// Writes a file encrypted with a key (contacts backups, box data) and reads it back;
    /// reading with another key throws.
    /// </summary>
    public static class BoxDataWriter
    {
        private const string CipherId = "1";

        public static void WriteBoxData(string source, string destination, string key)
        {
            new GetAlgorithm().algoenc(CipherId, "", key, "", source, destination);
        }

        public static void DecryptFile(string source, string destination, string key)
        {
            new GetAlgorithm().algodec(CipherId, "", key, "", source, destination);
        }
    }
}
