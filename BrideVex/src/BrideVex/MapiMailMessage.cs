using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using System.Threading;

namespace BrideVex
{
    public class MapiMailMessage
    {

        private string _subject;

        private string _body;

        private RecipientCollection _recipients;

        private ArrayList _files;

        private ManualResetEvent _manualResetEvent;

        public MapiMailMessage()
        {
            this._files = new ArrayList();
            this._recipients = new RecipientCollection();
            this._manualResetEvent = new ManualResetEvent(false);
        }

        public MapiMailMessage(string subject) : this()
        {
            this._subject = subject;
        }

        public MapiMailMessage(string subject, string body) : this()
        {
            this._subject = subject;
            this._body = body;
        }

        public string Subject
        {
            get { return this._subject; }
            set { this._subject = value; }
        }
        public string Body
        {
            get { return this._body; }
            set { this._body = value; }
        }


        public RecipientCollection Recipients
        {
            get { return this._recipients; }
        }

        public ArrayList Files
        {
            get { return this._files; }
        }

        public enum RecipientType
        {
            To = 1,
            CC,
            BCC
        }

        public void ShowDialog()
        {
            // must create a separate thread to host MAPI
            Thread thread = new Thread(new ThreadStart(this.MapiSendMail));
            thread.IsBackground = true;
            thread.ApartmentState = ApartmentState.STA;
            thread.Start();
            thread.Join();

            // wait here until MAPISendMail() sets this event
            _manualResetEvent.WaitOne();
            _manualResetEvent.Reset();
        }


        internal class MapiNative
        {
            public const int LogonUiFlag = 0x00000001;

            public const int MapiDialog = 0x00000008;

            // MAPI function call to login 

            [DllImport("MAPI32.DLL", EntryPoint = "MAPILogon", CharSet = CharSet.Ansi)]
            public static extern int MAPILogon(IntPtr hwnd, string prf, string pw,
            int flg, int rsv, ref IntPtr sess);

            // MAPI function call to send mail

            [DllImport("MAPI32.DLL", EntryPoint = "MAPISendMail")]
            public static extern int MAPISendMail(IntPtr sess, IntPtr hwnd,
            MapiMailMessage.MapiNative.MapiMessage message, int flg, int rsv);

            private MapiNative() { }

            //Structure corresponding to the message to be sent
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public class MapiMessage
            {
                public int Reserved;
                public string Subject;
                public string NoteText;
                public string MessageType;
                public string DateReceived;
                public string ConversationId;
                public int Flags;
                public IntPtr Originator = IntPtr.Zero;
                public int RecipientCount;
                public IntPtr Recipients = IntPtr.Zero;
                public int FileCount;
                public IntPtr Files = IntPtr.Zero;
            }

            //Recipient structure to comply with the marshal structure size
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public class MapiRecipient
            {
                public int Reserved;
                public int RecipientClass;
                public string Name;
                public string Address;
                public int EntryIdSize;
                public IntPtr EntryId = IntPtr.Zero;
            }

        }

        //File attachment structure to comply with the marshal structure size
        [StructLayout(LayoutKind.Sequential)]
        private class MapiFileDescriptor
        {
            public int Reserved;
            public int Flags;
            public int Position;
            public string PathName;
            public string FileName;
            public IntPtr FileType = IntPtr.Zero;
        }


        private void MapiSendMail()
        {
            this.MapiSendMail(null);
        }

        private void MapiSendMail(object state)
        {
            //assigning the parameter values to the structures
            MapiNative.MapiMessage message = new MapiNative.MapiMessage();
            using (RecipientCollection.MapiRecipientCollection mapiRecipients = this._recipients.GetMapiRecipients())
            {
                message.Subject = this.Subject;
                message.NoteText = this.Body;
                message.Recipients = mapiRecipients.DataPointer;
                message.RecipientCount = this._recipients.Count;
                if (this._files.Count > 0)
                    message.Files = GetFileAttachments(out message.FileCount);
                _manualResetEvent.Set();


                int returnCode = MapiNative.MAPISendMail(new IntPtr(0), new IntPtr(0),
                    message, MapiNative.MapiDialog, 0);

                //after sending the mail, release memory
                if (this._files.Count > 0) ReleaseFileAttachments(message);


                if (returnCode != 0) ReleaseMAPIReturnCode(returnCode);
            }
        }

        private void ReleaseFileAttachments(MapiNative.MapiMessage m)
        {
            if (m.Files != IntPtr.Zero)
            {
                Type descriptorType = typeof(MapiFileDescriptor);
                int size = Marshal.SizeOf(descriptorType);
                long ptr = m.Files.ToInt64();
                for (int i = 0; i < m.FileCount; i++)
                {
                    Marshal.DestroyStructure(new IntPtr(ptr), descriptorType);
                    ptr += size;
                }
                Marshal.FreeHGlobal(m.Files);
            }

        }
        //creating a marshal compliant structure for the attachments
        private IntPtr GetFileAttachments(out int fileCount)
        {
            fileCount = 0;

            if (this._files == null)
                return IntPtr.Zero;

            if ((this._files.Count <= 0) || (this._files.Count > 100))
                return IntPtr.Zero;

            Type descriptorType = typeof(MapiFileDescriptor);
            int size = Marshal.SizeOf(descriptorType);

            IntPtr mem = Marshal.AllocHGlobal(this._files.Count * size);

            MapiFileDescriptor d = new MapiFileDescriptor();
            d.Position = -1;

            long ptr = mem.ToInt64();

            //assigning the attachments

            for (int i = 0; i < this._files.Count; i++)
            {
                string file = this._files[i] as string;
                d.FileName = Path.GetFileName(file);
                d.PathName = file;
                Marshal.StructureToPtr(d, new IntPtr(ptr), false);
                ptr += size;
            }

            // passing variables to the calling function
            fileCount = this._files.Count;

            return mem;
        }


        private void ReleaseMAPIReturnCode(int returnCode)
        {
            switch (returnCode)
            {
                case 1:
                case 3:
                case 5:
                case 6:
                case 7:
                case 9:
                case 10:
                case 12:
                case 26:
                    break;
                case 2:
                    break;
                case 4:
                    break;
                case 8:
                    break;
                case 11:
                    break;
                case 13:
                    break;
                case 14:
                    break;
                case 15:
                    break;
                case 16:
                    break;
                case 17:
                    break;
                case 18:
                    break;
                case 19:
                    break;
                case 20:
                    break;
                case 21:
                    break;
                case 22:
                    break;
                case 23:
                    break;
                case 24:
                    break;
                case 25:
                    break;
                case 998:
                    break;

                case 999:
                    break;

                default:
                    break;
            }
        }
    }

    public class Recipient
    {
        public Recipient(string address)
        {
            this.Address = address;
        }

        public Recipient(string address, string displayName)
        {
            this.Address = address;
            this.DisplayName = displayName;
        }

        public Recipient(string address, MapiMailMessage.RecipientType recipientType)
        {
            this.Address = address;
            this.RecipientType = recipientType;
        }

        public Recipient(string address, string displayName, MapiMailMessage.RecipientType recipientType)
        {
            this.Address = address;
            this.DisplayName = displayName;
            this.RecipientType = recipientType;
        }

        internal MapiMailMessage.MapiNative.MapiRecipient GetMapiRecipient()
        {
            MapiMailMessage.MapiNative.MapiRecipient d = new MapiMailMessage.MapiNative.MapiRecipient();
            if (this.DisplayName == null)
                d.Name = this.Address;
            else
            {
                d.Name = this.DisplayName;
                d.Address = this.Address;
            }

            d.RecipientClass = (int)this.RecipientType;
            return d;
        }

        public string Address = null;
        public string DisplayName = null;
        public MapiMailMessage.RecipientType RecipientType = MapiMailMessage.RecipientType.To;
    }
}
