/*
 * Wraps a native CDeviceEmbMachine and copies its contents to or from another native instance
 * through Module1.aqf. Dispose follows the same split: Dispose(true) releases managed resources
 * and Dispose(false) releases unmanaged ones.
 */
using System;
using System.Runtime.ExceptionServices;

public partial class DeviceEmbMachine_Managed : IDisposable
{
    unsafe CDeviceEmbMachine* m_pDeviceEmbMachine;

    public unsafe void* GetDeviceEmbMachine_Unmanaged()
    {
        return m_pDeviceEmbMachine;
    }

    public unsafe void ConvertFromUnmanaged(CDeviceEmbMachine* DevEmbMachine)
    {
        // Module1.aqf takes the destination first, so this call fills the wrapped machine from the
        // argument.
        Module1.aqf(m_pDeviceEmbMachine, DevEmbMachine);
    }

    public unsafe void ConvertInUnmanaged(CDeviceEmbMachine* DevEmbMachine)
    {
        // The order is reversed here, so the argument is overwritten with the wrapped machine's
        // data.
        Module1.aqf(DevEmbMachine, m_pDeviceEmbMachine);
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
