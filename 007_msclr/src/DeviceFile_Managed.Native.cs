using System;
using DataFlowManagerManaged;

public partial class DeviceFile_Managed
{
    public unsafe DeviceFile_Managed()
    {
        m_pDeviceFile = Module1.New<CDeviceFile>();
    }

    ~DeviceFile_Managed()
    {
        Dispose(false);
    }

    void ReleaseManaged()
    {
        ReleaseUnmanaged();
    }

    unsafe void ReleaseUnmanaged()
    {
        Module1.Delete(m_pDeviceFile);
        m_pDeviceFile = null;
    }

    public unsafe bool CanWrite()
    {
        return m_pDeviceFile->CanWrite == 1;
    }

    public unsafe string GetOpName()
    {
        return new String(Module1.ant(&m_pDeviceFile->OpName));
    }

    public static unsafe bool ExporttoFile(DataFlowManager_Managed DataFlowManager, string FileName, string ObjSrc, string CodeMark, bool ShowMessages)
    {
        return Module1.DataFlowManager_Export((CDataFlowManager*)DataFlowManager.GetDataFlowManager_Unmanaged(), null, FileName, ObjSrc, CodeMark, null, ShowMessages);
    }

    public static unsafe bool ExporttoShapesFile(DeviceDocumentFcs_Managed DevFCS, DataFlowManager_Managed DataFlowManager, string FileName)
    {
        return Module1.DataFlowManager_Export((CDataFlowManager*)DataFlowManager.GetDataFlowManager_Unmanaged(), DevFCS.GetDeviceDocumentFcs_Unmanaged(), FileName, Get_DEVICE_DOCUMENT_FCS(), Get_OBJ_SHAPES(), null, true);
    }

    public static unsafe bool ExporttoCXMFile(DeviceDocumentFcs_Managed DevFCS, DataFlowManager_Managed DataFlowManager, string FileName)
    {
        return Module1.DataFlowManager_Export((CDataFlowManager*)DataFlowManager.GetDataFlowManager_Unmanaged(), DevFCS.GetDeviceDocumentFcs_Unmanaged(), FileName, Get_DEVICE_DOCUMENT_FCS(), Get_FILE_CXM(), null, true);
    }

    public static unsafe bool ExporttoEmbMachine(DataFlowManager_Managed DataFlowManager, string FileName)
    {
        return Module1.DataFlowManager_Export((CDataFlowManager*)DataFlowManager.GetDataFlowManager_Unmanaged(), null, FileName, null, Get_DEVICE_MACHINE(), null, true);
    }

    public static unsafe bool ExporttoLaserMachine(DataFlowManager_Managed DataFlowManager, string FileName, DataPowersTable_Managed DataPowersTable, string MachineType)
    {
        return Module1.DataFlowManager_Export((CDataFlowManager*)DataFlowManager.GetDataFlowManager_Unmanaged(), null, FileName, null, MachineType, null, true);
    }
}
