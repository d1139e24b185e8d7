using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace BrideVex
{
    /// <summary>The recipients of a MapiMailMessage, and their native MAPI array.</summary>
    public class RecipientCollection
    {
        private readonly List<Recipient> recipients = new List<Recipient>();

        public int Count
        {
            get { return recipients.Count; }
        }

        public void Add(string address)
        {
            recipients.Add(new Recipient(address));
        }

        internal MapiRecipientCollection GetMapiRecipients()
        {
            return new MapiRecipientCollection(recipients);
        }

        /// <summary>The recipients marshalled as one native array of MapiRecipient structs.</summary>
        internal class MapiRecipientCollection : IDisposable
        {
            private readonly int count;
            private readonly int size = Marshal.SizeOf(typeof(MapiMailMessage.MapiNative.MapiRecipient));

            public IntPtr DataPointer { get; private set; }

            public MapiRecipientCollection(List<Recipient> recipients)
            {
                count = recipients.Count;
                if (count == 0) return;
                DataPointer = Marshal.AllocHGlobal(size * count);
                for (int i = 0; i < count; i++)
                {
                    Marshal.StructureToPtr(recipients[i].GetMapiRecipient(), DataPointer + i * size, false);
                }
            }

            public void Dispose()
            {
                if (DataPointer == IntPtr.Zero) return;
                for (int i = 0; i < count; i++)
                {
                    Marshal.DestroyStructure(DataPointer + i * size, typeof(MapiMailMessage.MapiNative.MapiRecipient));
                }
                Marshal.FreeHGlobal(DataPointer);
                DataPointer = IntPtr.Zero;
            }
        }
    }
}
