/*
 * Wraps a native code manager built from a devices database file. Both the finalizer path and
 * ReleaseUnmanaged free it through Module1.Delete.
 */
using System;

namespace CodeManager_Managed_
{
    public partial class CodeManager_Managed
    {
        public unsafe CodeManager_Managed(string DatabaseDevicesFile)
        {
            m_pCodeManager = Module1.CodeManager_Create(DatabaseDevicesFile);
        }

        ~CodeManager_Managed()
        {
            Dispose(false);
        }

        void ReleaseManaged()
        {
            ReleaseUnmanaged();
        }

        unsafe void ReleaseUnmanaged()
        {
            Module1.Delete(m_pCodeManager);
            // Clearing the field means no address of the freed native object is left behind.
            m_pCodeManager = null;
        }
    }
}
