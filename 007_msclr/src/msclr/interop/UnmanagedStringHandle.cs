/*
 * Copies a managed string into unmanaged UTF-16 memory and writes the start of that memory to the
 * caller's pointer. It frees the block on disposal, so the native pointer is valid only until
 * then.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace msclr.interop
{
    internal class UnmanagedStringHandle : context_node_base, IDisposable
    {
        IntPtr _ip;

        public unsafe UnmanagedStringHandle(UInt16** _to_object, String _from_object)
        {
            // StringToHGlobalUni allocates a null-terminated copy, and the caller's pointer is set
            // to the start of that copy.
            _ip = Marshal.StringToHGlobalUni(_from_object);
            *_to_object = (UInt16*)_ip.ToPointer();
        }

        void ReleaseManaged()
        {
            ReleaseUnmanaged();
        }

        void ReleaseUnmanaged()
        {
            // A zero handle is skipped, so no free is attempted for a handle that was never
            // allocated.
            if (_ip != IntPtr.Zero)
                Marshal.FreeHGlobal(_ip);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Both branches free the HGlobal block directly.
            if (disposing)
                ReleaseUnmanaged();
            else
                ReleaseUnmanaged();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
