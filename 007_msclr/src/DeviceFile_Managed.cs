/*
 * Wraps a native CDeviceFile, answers yes-or-no questions about it through Module1 calls, and
 * copies its contents between native instances. Static getters turn native constant character
 * strings into managed strings, and the machine-type getters return the literals that other
 * wrappers compare against ignoring case. Each bool is marshalled as one byte and is true only
 * when the native result equals exactly 1.
 */
using System;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

public partial class DeviceFile_Managed : IDisposable
{
    unsafe CDeviceFile* m_pDeviceFile;

    public unsafe void* GetDeviceFile_Unmanaged()
    {
        return m_pDeviceFile;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsAutoDesk()
    {
        // Any native result other than 1, including other non-zero values, gives false.
        return Module1.anr(m_pDeviceFile) == 1;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsAutoDeskDLL()
    {
        return Module1.anq(m_pDeviceFile) == 1;
    }

    /// <summary>
    /// Module1.ano copies from its second argument into its first, so this method loads the wrapped
    /// file from the argument.
    /// </summary>
    public unsafe void ConvertFromUnmanaged(CDeviceFile* DevFile)
    {
        Module1.ano(m_pDeviceFile, DevFile);
    }

    /// <summary>
    /// Reverses the copy, writing the wrapped file into the argument.
    /// </summary>
    public unsafe void ConvertInUnmanaged(CDeviceFile* DevFile)
    {
        Module1.ano(DevFile, m_pDeviceFile);
    }

    /// <summary>
    /// Copies in the same direction as ConvertFromUnmanaged, then returns this instance so
    /// assignments can be chained.
    /// </summary>
    public unsafe DeviceFile_Managed op_Assign(CDeviceFile* Device)
    {
        Module1.ano(m_pDeviceFile, Device);
        return this;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsShapesFile()
    {
        return Module1.ann(m_pDeviceFile) == 1;
    }

    public static unsafe string Get_FILE_CXM()
    {
        // Each call builds a new managed string copied from the null-terminated native text.
        return new String(Module1.apo());
    }

    public static unsafe string Get_FILE_PMU()
    {
        return new String(Module1.apn());
    }

    public static unsafe string Get_FILE_LMU()
    {
        return new String(Module1.apm());
    }

    public static unsafe string Get_FILE_LAM()
    {
        return new String(Module1.apl());
    }

    public static unsafe string Get_DEVICE_MACHINE()
    {
        // These getters read static native fields directly instead of calling a function.
        return new String(Module1.agi);
    }

    public static unsafe string Get_DEVICE_DOCUMENT_CXM()
    {
        return new String(Module1.agh);
    }

    public static unsafe string Get_DEVICE_DOCUMENT_FCS()
    {
        return new String(Module1.agg);
    }

    public static unsafe string Get_DEVICE_OBJ_EMBROIDERY()
    {
        return new String(Module1.agf);
    }

    public static unsafe string Get_FILE_FCS()
    {
        return new String(Module1.agn);
    }

    public static unsafe string Get_OBJ_SHAPES()
    {
        return new String(Module1.agm);
    }

    public static unsafe string Get_CODEMARK_FOCUS_SHAPES()
    {
        return new String(Module1.agl);
    }

    public static unsafe string Get_ALL_OBJ()
    {
        return new String(Module1.agk);
    }

    public static unsafe string Get_OBJ_ALL_SHAPES()
    {
        return new String(Module1.agj);
    }

    /// <summary>
    /// DataFlowManager_Managed compares these literals against "Plotter" and "Galva" ignoring case.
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
    /// Gives named numeric values from 0 to 5 for ways of limiting which file formats apply.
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
        // Passes the list returned by Module1.apk to Module1.ahv. Because the method is private
        // and static, it touches no instance state.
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
