using System;
using System.Runtime.InteropServices;
using App.Helpers;

namespace BrideVex.Klasssen
{
    public class timeout
    {
        [DllImport("User32.dll", EntryPoint = "GetLastInputInfo")]
        private static extern bool GetLastInputInfo(ref LastInputInfo plii);

        [DllImport("Kernel32.dll", EntryPoint = "GetLastError")]
        private static extern uint GetLastError();

        public timeout() { }

        public static uint GetIdleTime()
        {

            LastInputInfo lastInput = new LastInputInfo();
            lastInput.cbSize = (uint)Marshal.SizeOf(lastInput);
            GetLastInputInfo(ref lastInput);

            return ((uint)Environment.TickCount - lastInput.dwTime);
        }

        public static long GetLastInputTime()
        {
            LastInputInfo lastInput = new LastInputInfo();
            lastInput.cbSize = (uint)Marshal.SizeOf(lastInput);
            if (!GetLastInputInfo(ref lastInput))
            {
                throw new Exception(GetLastError().ToString());
            }
            return lastInput.dwTime;
        }

    }

}
