/*
 * Keeps the buffer last handed to the native engine pinned until the next one is asked for.
 */
using System;
using System.Runtime.InteropServices;

namespace SoldeVik.TelroDor.Internal
{
    internal sealed class HandleSource
    {
        private GCHandle handle;

        public IntPtr Pin(byte[] buffer)
        {
            Free();
            if (buffer == null)
            {
                return IntPtr.Zero;
            }
            handle = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            return handle.AddrOfPinnedObject();
        }

        public void Free()
        {
            if (handle.IsAllocated)
            {
                handle.Free();
            }
        }
    }
}
