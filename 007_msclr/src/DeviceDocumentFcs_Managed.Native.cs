using System;

public partial class DeviceDocumentFcs_Managed
{
    public unsafe DeviceDocumentFcs_Managed(string ObjDst, string CodeMark)
    {
        m_pDeviceDocFcs = Module1.DeviceDocumentFcs_Create(ObjDst, CodeMark);
    }

    /// <summary>Bounds of the document's shapes.</summary>
    public unsafe System.Drawing.RectangleF GetArea()
    {
        return Module1.DeviceDocumentFcs_GetArea(m_pDeviceDocFcs);
    }

    /// <summary>Size of the laser frame the document was made for.</summary>
    public unsafe System.Drawing.SizeF GetLaserFrameSize()
    {
        return Module1.DeviceDocumentFcs_GetLaserFrameSize(m_pDeviceDocFcs);
    }

    /// <summary>Laser type of the document (DeviceFile_Managed.Plotter_TP(), Galva_TP(), Bridge_TP()).</summary>
    public unsafe string GetLaserType()
    {
        return Module1.DeviceDocumentFcs_GetLaserType(m_pDeviceDocFcs);
    }

    /// <summary>Entry Index of the document's powers table: colour, power, cutting, speed limit, notes.</summary>
    public unsafe void GetDataPowersTable(int Index, ref uint Color, ref int Power, ref bool Cutting, ref uint Limit, ref string Notes)
    {
        Module1.DeviceDocumentFcs_GetDataPowersTable(m_pDeviceDocFcs, Index, ref Color, ref Power, ref Cutting, ref Limit, ref Notes);
    }

    /// <summary>Draws the document into a bitmap file at the given scale; false when it can't.</summary>
    public unsafe bool CreateFileBmp(float ScaleX, float ScaleY, string FilePath, bool ShapeStart)
    {
        return Module1.DeviceDocumentFcs_CreateFileBmp(m_pDeviceDocFcs, ScaleX, ScaleY, FilePath, ShapeStart);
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
