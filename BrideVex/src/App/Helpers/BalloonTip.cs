/*
 * Shows a balloon-style Win32 tooltip window that points at the centre of a WinForms control, with
 * an optional title, icon and auto-close delay. The constructor creates one native tooltip window
 * and fills a marshalled tool-info structure. It then drives the window with a fixed sequence of
 * SendMessage calls and frees the unmanaged buffers right after. If a positive duration is given,
 * a one-shot timer calls CloseTip, which sends WM_CLOSE to the stored handle.
 */
#pragma warning disable
using System;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Text;
using System.Data.Sql;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace App.Helpers
{
    class BalloonTip
    {
        /// <summary>
        /// The A-suffixed tooltip messages take ANSI strings, so both text and title are marshalled
        /// as single-byte strings below.
        /// </summary>
        private const uint WS_EX_TOPMOST = 0x00000008;
        private const uint TTS_ALWAYSTIP = 0x01;
        private const uint TTS_NOPREFIX = 0x02;
        private const uint TTS_BALLOON = 0x40;
        private const uint TTS_CLOSE = 0x80;
        private const uint TTM_ADDTOOLA = 0x0404;
        private const uint TTM_UPDATETIPTEXTA = 0x040C;
        private const uint TTM_TRACKACTIVATE = 0x0411;
        private const uint TTM_TRACKPOSITION = 0x0412;
        private const uint TTM_SETMAXTIPWIDTH = 0x0418;
        private const uint TTM_SETTITLEA = 0x0420;
        private const uint WM_CLOSE = 0x0010;

        private IntPtr tooltipHandle;
        private System.Timers.Timer closeTimer = new System.Timers.Timer();
        /// <summary>
        /// This semaphore is taken and never released, so only the first CloseTip call gets through
        /// and every later call returns at once.
        /// </summary>
        private System.Threading.SemaphoreSlim closeLock = new System.Threading.SemaphoreSlim(1);

        public BalloonTip(string text, Control control)
        {
            ShowBalloon("", text, control);
        }

        public BalloonTip(string title, string text, Control control, BalloonIcon icon = BalloonIcon.None, double duration = 0.0, bool focus = false)
        {
            ShowBalloon(title, text, control, icon, duration, focus);
        }

        /// <summary>
        /// Neither constructor passes x or y, so the anchor point is always computed from the
        /// control. Both are Int16 because they are packed into the two 16-bit halves of the
        /// TTM_TRACKPOSITION parameter.
        /// </summary>
        private void ShowBalloon(string title, string text, Control control, BalloonIcon icon = BalloonIcon.None, double duration = 0.0, bool focus = false, Int16 x = 0, Int16 y = 0)
        {
            if (x == 0 && y == 0)
            {
                Rectangle screenRect = control.RectangleToScreen(control.ClientRectangle);
                // These are the screen coordinates of the control's centre: a control at screen
                // left 100 and top 200, sized 80 by 40, gives x = 140 and y = 220.
                x = (short)(screenRect.Left + (control.Width / 2));
                y = (short)(control.RectangleToScreen(control.ClientRectangle).Top + (control.Height / 2));
            }

            //Create the TTTOOLINFO
            ToolInfo toolInfo = new ToolInfo();
            toolInfo.Size = (uint)(Marshal.SizeOf(toolInfo));
            toolInfo.Flags = 32;
            toolInfo.Text = text;
            

            // StructureToPtr also allocates an unmanaged copy of Text, which DestroyStructure
            // releases before the block itself is freed.
            IntPtr toolInfoPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(toolInfo));
            Marshal.StructureToPtr(toolInfo, toolInfoPtr, false);
            // The title goes out as a raw ANSI buffer, so a zero byte is appended to terminate it.
            byte[] titleBytes = Encoding.Default.GetBytes(title); byte[] terminator = new byte[1]; titleBytes = titleBytes.Concat(terminator).ToArray();
            IntPtr titlePtr = Marshal.AllocCoTaskMem(titleBytes.Length);
            Marshal.Copy(titleBytes, 0, titlePtr, titleBytes.Length);

            tooltipHandle = NativeMethods.CreateWindowEx(WS_EX_TOPMOST, "tooltips_class32", "", TTS_CLOSE | TTS_BALLOON | TTS_NOPREFIX | TTS_ALWAYSTIP, 0, 0, 0, 0, (control.Parent ?? control).Handle, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            
            NativeMethods.SendMessage(tooltipHandle, TTM_ADDTOOLA, (IntPtr)0, toolInfoPtr);

            // x goes into the low word and y into the high word: with x = 140 and y = 220 the
            // parameter is 140 | (220 << 16) = 14418060.
            NativeMethods.SendMessage(tooltipHandle, TTM_TRACKPOSITION, (IntPtr)0, (IntPtr)((ushort)x | (ushort)y << 16));
            
            // The icon enum value travels as wParam, and 0 means no icon.
            NativeMethods.SendMessage(tooltipHandle, TTM_SETTITLEA, (IntPtr)((byte)icon), titlePtr);
            
            NativeMethods.SendMessage(tooltipHandle, TTM_SETMAXTIPWIDTH, (IntPtr)0, (IntPtr)500);

            NativeMethods.SendMessage(tooltipHandle, TTM_UPDATETIPTEXTA, (IntPtr)0, toolInfoPtr);
            NativeMethods.SendMessage(tooltipHandle, TTM_TRACKACTIVATE, (IntPtr)1, toolInfoPtr);

            // SendMessage returns only after the tooltip has handled each message, so the buffers
            // can be freed here.
            Marshal.FreeCoTaskMem(titlePtr);
            Marshal.DestroyStructure(toolInfoPtr, typeof(ToolInfo));
            Marshal.FreeCoTaskMem(toolInfoPtr);
            if (focus) { control.Focus(); }
            // The timer is one-shot: it fires once after duration milliseconds. With a duration of
            // 0 or less it never starts, and no timer closes the balloon.
            closeTimer.AutoReset = false;
            closeTimer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerElapsed);
            if (duration > 0.0)
            {
                closeTimer.Interval = duration;
                closeTimer.Start();
            }
        }

        private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e) { CloseTip(); }
        private void OnCloseRequested(object sender, EventArgs e) { CloseTip(); }

        private void CloseTip()
        {
            if (!closeLock.Wait(0))
            {
                return;
            }
            closeTimer.Elapsed -= new System.Timers.ElapsedEventHandler(OnTimerElapsed);
            closeTimer.Close();
            //Remove the tooltip from the currently displayed form
            NativeMethods.SendMessage(tooltipHandle, WM_CLOSE, (IntPtr)0, (IntPtr)0);
        }

        /// <summary>
        /// The sequential layout keeps the native field order, and the Size field set from
        /// Marshal.SizeOf tells the control which layout it is receiving.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct ToolInfo
        {
            public uint Size;
            public uint Flags;
            public IntPtr WindowHandle;
            public IntPtr Id;
            public Rect Area;
            public IntPtr InstanceHandle;
            [MarshalAs(UnmanagedType.LPStr)]
            public string Text;
            public IntPtr Param;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct Rect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        public enum BalloonIcon
        {
            None = 0,
            Info = 1,
            Warning = 2,
            Error = 3
        }
    }
}
