/*
 * Wraps a native CCodeManager pointer behind IDisposable. Dispose(true) releases the managed side,
 * the Dispose(false) path releases the unmanaged side, and finalization is suppressed after an
 * explicit Dispose.
 */
using System;
using System.Runtime.ExceptionServices;

namespace CodeManager_Managed_
{
    public partial class CodeManager_Managed : IDisposable
    {
        unsafe CCodeManager* m_pCodeManager;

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
