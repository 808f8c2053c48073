/*
 * Exposes statistics and actions of a native focus document attached to a CDeviceDocumentFcs. Each
 * member first calls Module1.aml to get the document's CDocFocus pointer. When that pointer is
 * null, numeric getters return 0, string getters return null and actions do nothing. Otherwise the
 * value is read at a fixed byte offset from 140 to 176, or the pointer is passed to a Module1
 * routine. Offsets alternate between float and int fields, so a wrong read type returns garbage
 * instead of failing.
 */
using System;
using System.Runtime.ExceptionServices;

using ATL;

public partial class DeviceDocumentFcs_Managed : IDisposable
{
    unsafe CDeviceDocumentFcs* m_pDeviceDocFcs;

    public unsafe void* GetDeviceDocumentFcs_Unmanaged()
    {
        return m_pDeviceDocFcs;
    }

    public unsafe float GetCutLength()
    {
        float fRet = 0f;

        // Module1.aml is called twice, once for the null check and once to use the result, so it
        // must return the same pointer both times.
        if (Module1.aml(m_pDeviceDocFcs) != null)
        {
            CDocFocus* DocFocus = Module1.aml(m_pDeviceDocFcs);
            // The cut length is a float at byte 140, and its percent follows as an int at byte
            // 144.
            fRet = *(float*)((byte*)DocFocus + 140);
        }
        
        return fRet;
    }

    public unsafe int GetCutPercent()
    {
        int iRet = 0;

        if (Module1.aml(m_pDeviceDocFcs) != null)
        {
            CDocFocus* DocFocus = Module1.aml(m_pDeviceDocFcs);
            // Byte 144 is read as an int, not a float.
            iRet = *(int*)((byte*)DocFocus + 144);
        }

        return iRet;
    }

    public unsafe float GetEngraveLength()
    {
        float fRet = 0f;

        if (Module1.aml(m_pDeviceDocFcs) != null)
        {
            CDocFocus* DocFocus = Module1.aml(m_pDeviceDocFcs);
            fRet = *(float*)((byte*)DocFocus + 148);
        }

        return fRet;
    }

    public unsafe int GetEngravePercent()
    {
        int iRet = 0;

        if (Module1.aml(m_pDeviceDocFcs) != null)
        {
            CDocFocus* DocFocus = Module1.aml(m_pDeviceDocFcs);
            iRet = *(int*)((byte*)DocFocus + 152);
        }

        return iRet;
   }

    public unsafe float GetJumpLength()
    {
        float fRet = 0f;

        if (Module1.aml(m_pDeviceDocFcs) != null)
        {
            CDocFocus* DocFocus = Module1.aml(m_pDeviceDocFcs);
            // The jump length is at byte 156 and its percent follows at byte 160, the same
            // length-then-percent pattern used for cut and engrave.
            fRet = *(float*)((byte*)DocFocus + 156);
        }

        return fRet;
    }

    public unsafe int GetJumpPercent()
    {
        int iRet = 0;

        if (Module1.aml(m_pDeviceDocFcs) != null)
        {
            CDocFocus* DocFocus = Module1.aml(m_pDeviceDocFcs);
            iRet = *(int*)((byte*)DocFocus + 160);
        }

        return iRet;
    }

    public unsafe float GetPathLength()
    {
        float fRet = 0f;

        if (Module1.aml(m_pDeviceDocFcs) != null)
        {
            CDocFocus* DocFocus = Module1.aml(m_pDeviceDocFcs);
            // The path length is a float at byte 164, just before the coverage rate int at byte
            // 168.
            fRet = *(float*)((byte*)DocFocus + 164);
        }

        return fRet;
    }

    public unsafe int GetCoverageRate()
    {
        int iRet = 0;

        if (Module1.aml(m_pDeviceDocFcs) != null)
        {
            CDocFocus* DocFocus = Module1.aml(m_pDeviceDocFcs);
            iRet = *(int*)((byte*)DocFocus + 168);
        }

        return iRet;
    }

    public unsafe string GetNote()
    {
        string strRet;

        if (Module1.aml(m_pDeviceDocFcs) != null)
        {
            CDocFocus* DocFocus = Module1.aml(m_pDeviceDocFcs);
            // Byte 172 holds a character buffer, which Module1.ant turns into a null-terminated
            // pointer that the String constructor copies.
            strRet = new String(Module1.ant((NativeCharBuffer*)((byte*)DocFocus + 172)));
        }
        else
            strRet = null;

        return strRet;
    }

    public unsafe string GetProgrVersion()
    {
        string strRet;

        if (Module1.aml(m_pDeviceDocFcs) != null)
        {
            CDocFocus* DocFocus = Module1.aml(m_pDeviceDocFcs);
            // Uses the same buffer conversion as GetNote, but with the buffer at byte 176.
            strRet = new String(Module1.ant((NativeCharBuffer*)((byte*)DocFocus + 176)));
        }
        else
            strRet = null;

        return strRet;
    }

    /// <summary>
    /// Module1.ame runs in place on the focus document. When no focus document exists, the call is
    /// skipped silently.
    /// </summary>
    public unsafe void DataExportOrganize() 
    {
        if (Module1.aml(m_pDeviceDocFcs) != null)
        {
            Module1.ame(Module1.aml(m_pDeviceDocFcs));
        }
    }

    /// <summary>
    /// Module1.amd runs on the focus document, and the call is skipped when aml returns null.
    /// </summary>
    public unsafe void DataExportOptimization()
    {
        if (Module1.aml(m_pDeviceDocFcs) != null)
        {
            Module1.amd(Module1.aml(m_pDeviceDocFcs));
        }
    }

    /// <summary>
    /// Module1.amc runs on the focus document, and the call is skipped when aml returns null.
    /// </summary>
    public unsafe void ExpandShapesToSameLevel()
    {
        if (Module1.aml(m_pDeviceDocFcs) != null)
        {
            Module1.amc(Module1.aml(m_pDeviceDocFcs));
        }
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
