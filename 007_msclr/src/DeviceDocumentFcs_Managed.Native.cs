using System;

public partial class DeviceDocumentFcs_Managed
{
    public unsafe DeviceDocumentFcs_Managed(string ObjDst, string CodeMark)
    {
        m_pDeviceDocFcs = Module1.DeviceDocumentFcs_Create(ObjDst, CodeMark);
    }

    ~DeviceDocumentFcs_Managed()
    {
        Dispose(false);
    }

    void ReleaseManaged()
    {
        ReleaseUnmanaged();
    }

    unsafe void ReleaseUnmanaged()
    {
        if (m_pDeviceDocFcs != null)
            Module1.DeviceDocumentFcs_Delete(m_pDeviceDocFcs);
        m_pDeviceDocFcs = null;
    }
}
