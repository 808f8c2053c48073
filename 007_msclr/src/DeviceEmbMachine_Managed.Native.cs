/*
 * Wraps a native embroidery machine record that it allocates, and reports that record's write flag
 * and operation name.
 */
using System;

public partial class DeviceEmbMachine_Managed
{
    public unsafe DeviceEmbMachine_Managed()
    {
        m_pDeviceEmbMachine = Module1.New<CDeviceEmbMachine>();
    }

    ~DeviceEmbMachine_Managed()
    {
        Dispose(false);
    }

    void ReleaseManaged()
    {
        ReleaseUnmanaged();
    }

    unsafe void ReleaseUnmanaged()
    {
        Module1.Delete(m_pDeviceEmbMachine);
        m_pDeviceEmbMachine = null;
    }

    public unsafe bool CanWrite()
    {
        // Only a native flag of exactly 1 counts as writable.
        return m_pDeviceEmbMachine->CanWrite == 1;
    }

    public unsafe string GetOpName()
    {
        return new String(Module1.ant(&m_pDeviceEmbMachine->OpName));
    }
}
