/*
 * Wraps a native CIODevicesControlPanel. It creates the panel through Module1 and exposes the
 * format list that sits inline at byte 680 as a managed list of DeviceFile_Managed. The list is
 * filled again from native memory on each request.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public partial class IODevicesControlPanel_Managed : IDisposable
{
    List<DeviceFile_Managed> m_FileFormats;
    unsafe CIODevicesControlPanel* m_pIODevPanel;

    public unsafe CIODevicesControlPanel* GetControlPanel_Unmanaged()
    {
        return m_pIODevPanel;
    }

    public unsafe List<DeviceFile_Managed> GetFileFormats()
    {
        NativeFilterList* PTemp = (NativeFilterList*)((byte*)m_pIODevPanel + 680);

        // The conversion refills m_FileFormats, so the caller gets the same list object, now
        // holding the current native formats.
        ConvertFileFormatsInUnmanaged(PTemp);
        return m_FileFormats;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool Create()
    {
        // Passes 0 as the second argument, and returns true only when the native result is exactly
        // 1.
        return Module1.anw(m_pIODevPanel, 0) == 1;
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
