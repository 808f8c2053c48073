/*
 * Owns a native byte pointer and releases it through Module1.all on either disposal path. As a
 * context_node_base, it can be kept in a marshal_context cleanup list and freed when that context
 * is disposed.
 */
using System;
using System.Runtime.ExceptionServices;

namespace msclr.interop
{
    internal class NativeMemoryHandle : context_node_base, IDisposable
    {
        unsafe sbyte* _ptr;

        unsafe void ReleaseManaged()
        {
            // Both release paths make the same call, so an explicit Dispose and the Dispose(false)
            // path release memory the same way.
            Module1.all(_ptr);
        }

        unsafe void ReleaseUnmanaged()
        {
            Module1.all(_ptr);
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                ReleaseManaged();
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
