/*
 * Holds a native CDeviceDocumentCXM pointer and hands it out raw to callers. Dispose(true)
 * releases managed resources, the Dispose(false) path releases unmanaged ones, and finalization is
 * suppressed afterward.
 */
using System;
using System.Runtime.ExceptionServices;

public partial class DeviceDocumentCXM_Managed : IDisposable
{
    unsafe CDeviceDocumentCXM* m_pDeviceDocCXM;

    public unsafe void* GetDeviceDocumentCXM_Unmanaged()
    {
        return m_pDeviceDocCXM;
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
