using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public partial class DeviceFile_Managed : IDisposable
{
    unsafe CDeviceFile* m_pDeviceFile;

    public unsafe void* GetDeviceFile_Unmanaged()
    {
        void* pRet = m_pDeviceFile;
        return pRet;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsAutoDesk()
    {
        // Native flags count as true only when equal to 1.
        bool bRet = (Module1.anr(m_pDeviceFile) == 1) ? true : false;
        return bRet;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsAutoDeskDLL()
    {
        bool bRet = (Module1.anq(m_pDeviceFile) == 1) ? true : false;
        return bRet;
    }

    /// <summary>
    /// Copies native settings into this wrapper; the argument is the source.
    /// </summary>
    public unsafe void ConvertFromUnmanaged(CDeviceFile* DevFile)
    {
        Module1.ano(m_pDeviceFile, DevFile);
    }

    /// <summary>
    /// Reverse direction: this wrapper's settings are copied into the caller's native object.
    /// </summary>
    public unsafe void ConvertInUnmanaged(CDeviceFile* DevFile)
    {
        Module1.ano(DevFile, m_pDeviceFile);
    }

    /// <summary>
    /// Same copy as ConvertFromUnmanaged, returning this so the assignment can be chained.
    /// </summary>
    public unsafe DeviceFile_Managed op_Assign(CDeviceFile* Device)
    {
        Module1.ano(m_pDeviceFile, Device);
        return this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsShapesFile()
    {
        bool bRet = (Module1.ann(m_pDeviceFile) == 1) ? true : false;
        return bRet;
    }

    public static unsafe string Get_FILE_CXM()
    {
        String st;

        st = new String(Module1.apo());

        return st;
    }

    public static unsafe string Get_FILE_PMU()
    {
        String st;

        st = new String(Module1.apn());

        return st;
    }

    public static unsafe string Get_FILE_LMU()
    {
        String st;

        st = new String(Module1.apm());

        return st;
    }

    public static unsafe string Get_FILE_LAM()
    {
        String st;

        st = new String(Module1.apl());

        return st;
    }

    public static unsafe string Get_DEVICE_MACHINE()
    {
        String st; 

        // Builds a fresh managed string from native constant text on every call.
        st = new String(Module1.agi);

        return st;
    }

    public static unsafe string Get_DEVICE_DOCUMENT_CXM()
    {
        String st;

        st = new String(Module1.agh);

        return st;
    }

    public static unsafe string Get_DEVICE_DOCUMENT_FCS()
    {
        String st;

        st = new String(Module1.agg);

        return st;
    }

    public static unsafe string Get_DEVICE_OBJ_EMBROIDERY()
    {
        String st;

        st = new String(Module1.agf);

        return st;
    }

    public static unsafe string Get_FILE_FCS()
    {
        String st;

        st = new String(Module1.agn);

        return st;
    }

    public static unsafe string Get_OBJ_SHAPES()
    {
        String st;

        st = new String(Module1.agm);

        return st;
    }

    public static unsafe string Get_CODEMARK_FOCUS_SHAPES()
    {
        String st;

        st = new String(Module1.agl);

        return st;
    }

    public static unsafe string Get_ALL_OBJ()
    {
        String st;

        st = new String(Module1.agk);

        return st;
    }

    public static unsafe string Get_OBJ_ALL_SHAPES()
    {
        String st;

        st = new String(Module1.agj);

        return st;
    }

    /// <summary>
    /// These literals must match the machine type names compared in DataFlowManager_Managed, e.g.
    /// "Galva".
    /// </summary>
    public static string Plotter_TP() 
    {
        return "Plotter";
    }

    public static string Galva_TP() 
    {
        return "Galva";
    }

    public static string Bridge_TP()
    {
        return "Bridge";
    }

    /// <summary>
    /// Numeric values may be shared with native code, so existing values must not be renumbered.
    /// </summary>
    public enum Filter_Limitations
    {
        NO_LIMITATIONS = 0,
        ONLY_SHAPES = 1,
        ONLY_SHAPES_WITHOUT_CU7 = 2,
        ONLY_EMBROIDERY = 3,
        ONLY_CXM = 4,
        ONLY_SHAPES_WITHOUT_OLD_CU7 = 5
    }

    private static unsafe void EmpyExportsList()
    {
        Module1.ahv(Module1.apk());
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
