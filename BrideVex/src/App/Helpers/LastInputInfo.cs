using System.Runtime.InteropServices;

namespace App.Helpers
{
    [StructLayout(LayoutKind.Sequential)]
    public struct LastInputInfo
    {
        public uint cbSize;
        public uint dwTime;
    }
}
