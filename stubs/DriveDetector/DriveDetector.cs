// Stand-in for Dolinay's DriveDetector (namespace Dolinay), which on Windows raises DeviceArrived /
// DeviceRemoved when a USB drive is plugged in or pulled out. Here a USB key is a sub-folder of the
// folder named by the environment variable USBKEY_ROOT (default /tmp/usbkeys); its files are the
// key's files and an optional ".usbkey" file holds its identity (see UsbKeyFolders.cs in the
// System.Management stand-in, whose UsbKeyFolders.Keys() lists the keys). Folders starting with
// '.' are not keys.
//
// The folder is polled once a second. Keys present when the detector is made raise nothing. For
// each key folder that appears DeviceArrived is raised, for each that goes DeviceRemoved, with
// e.Drive = the folder's full path + "\" (the shape of Windows' "E:\"). Made on a thread that runs
// WinForms (a control exists there), the poll is a System.Windows.Forms.Timer, so handlers run on
// that UI thread and may touch controls; otherwise a thread-pool timer raises the events. A poll
// that comes while a handler is still running (e.g. inside Application.DoEvents) is skipped, and
// the change is reported by the next poll after the handler returns.
//
// The original's query-remove hooks are not modelled (the code uses none). Dispose() stops
// nothing: as with the original, whose hidden window keeps receiving device broadcasts, events
// keep coming after Dispose — MainForm.UsbDrives.cs disposes the detector in OnDriveRemoved and then
// attaches DeviceArrived again.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows.Forms;

namespace Dolinay
{
    public delegate void DriveDetectorEventHandler(object sender, DriveDetectorEventArgs e);

    public class DriveDetectorEventArgs : EventArgs
    {
        /// <summary>The key's drive: its folder's full path followed by "\".</summary>
        public string Drive = "";
    }

    public class DriveDetector : IDisposable
    {
        const int PollMilliseconds = 1000;

        public event DriveDetectorEventHandler DeviceArrived;
        public event DriveDetectorEventHandler DeviceRemoved;

        HashSet<string> known;
        readonly object gate = new object();
        bool busy;
        readonly System.Windows.Forms.Timer uiTimer;
        readonly System.Threading.Timer poolTimer;

        public DriveDetector()
        {
            known = new HashSet<string>(UsbKeyFolders.Keys(), StringComparer.Ordinal);
            if (SynchronizationContext.Current is WindowsFormsSynchronizationContext)
            {
                uiTimer = new System.Windows.Forms.Timer { Interval = PollMilliseconds };
                uiTimer.Tick += (s, e) => Poll();
                uiTimer.Start();
            }
            else
            {
                poolTimer = new System.Threading.Timer(_ => Poll(), null, PollMilliseconds, PollMilliseconds);
            }
        }

        void Poll()
        {
            lock (gate)
            {
                if (busy) return;
                busy = true;
            }
            try
            {
                var now = new HashSet<string>(UsbKeyFolders.Keys(), StringComparer.Ordinal);
                string[] gone = known.Where(d => !now.Contains(d)).OrderBy(d => d, StringComparer.Ordinal).ToArray();
                string[] came = now.Where(d => !known.Contains(d)).OrderBy(d => d, StringComparer.Ordinal).ToArray();
                known = now;
                foreach (string d in gone) Raise(DeviceRemoved, d);
                foreach (string d in came) Raise(DeviceArrived, d);
            }
            catch (Exception ex) when (ex is System.IO.IOException || ex is UnauthorizedAccessException)
            {
                // the keys folder is being changed; try again at the next poll
            }
            finally
            {
                lock (gate) busy = false;
            }
        }

        void Raise(DriveDetectorEventHandler handler, string drive)
        {
            if (handler != null) handler(this, new DriveDetectorEventArgs { Drive = drive + "\\" });
        }

        public void Dispose() { }
    }
}
