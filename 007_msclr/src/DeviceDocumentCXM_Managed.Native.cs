/*
 * Wraps a native CXM document that this wrapper allocates and frees itself. It exposes the
 * document's thread sequence, used threads, operations and thread consumption through Module1
 * calls.
 */
using System;
using System.Collections.Generic;
using EmbOperation;

public partial class DeviceDocumentCXM_Managed
{
    public unsafe DeviceDocumentCXM_Managed()
    {
        m_pDeviceDocCXM = Module1.New<CDeviceDocumentCXM>();
    }

    ~DeviceDocumentCXM_Managed()
    {
        Dispose(false);
    }

    void ReleaseManaged()
    {
        ReleaseUnmanaged();
    }

    unsafe void ReleaseUnmanaged()
    {
        Module1.Delete(m_pDeviceDocCXM);
        m_pDeviceDocCXM = null;
    }

    /// <summary>
    /// SeqThreads is set only when the document has a thread sequence.
    /// </summary>
    public unsafe void GetSequenceThreads(ref string SeqThreads)
    {
        char* pText = Module1.DeviceDocumentCXM_GetSequenceThreads(m_pDeviceDocCXM);
        if (pText != null)
            SeqThreads = new String(pText);
    }

    public unsafe void GetUsedThreads(ref string ThreadInfo)
    {
        char* pText = Module1.DeviceDocumentCXM_GetUsedThreads(m_pDeviceDocCXM);
        // As with the sequence, a null native result leaves ThreadInfo exactly as the caller
        // passed it.
        if (pText != null)
            ThreadInfo = new String(pText);
    }

    public unsafe List<Thread_Managed> GetUsedThreads()
    {
        return Module1.DeviceDocumentCXM_GetThreadList(m_pDeviceDocCXM);
    }

    /// <summary>
    /// Each native operation is copied into its own wrapper.
    /// </summary>
    public unsafe List<EmbOperation_Managed> GetOperationsList()
    {
        List<EmbOperation_Managed> pRet = new List<EmbOperation_Managed>();

        // OperationsCount is read from the native document on every pass. A count of 0 returns an
        // empty list, never null.
        for (int i = 0; i < m_pDeviceDocCXM->OperationsCount; i++)
        {
            EmbOperation_Managed Operation = new EmbOperation_Managed();
            Operation.ConvertFromUnmanaged(Module1.DeviceDocumentCXM_GetOperation(m_pDeviceDocCXM, i));
            pRet.Add(Operation);
        }

        return pRet;
    }

    public unsafe ThreadConsume_Managed CalcThreadConsume(float ThiknessCloth)
    {
        // ThiknessCloth goes straight to the native calculation with no range check here.
        return Module1.DeviceDocumentCXM_CalcThreadConsume(m_pDeviceDocCXM, ThiknessCloth);
    }
}
