using System;
using System.Collections.Generic;

public partial class IODevicesControlPanel_Managed
{
    public unsafe IODevicesControlPanel_Managed(string DatabaseDevicesFile)
    {
        m_pIODevPanel = Module1.IODevicesControlPanel_Create(DatabaseDevicesFile);
    }

    /// <summary>The panel with the program's device options and its laser, galvo, bridge and embroidery-laser tables;
    /// the native stand-in reads no devices database or table, so it is the panel of the devices file alone.</summary>
    public unsafe IODevicesControlPanel_Managed(string DatabaseDevicesFile, DeviceOption DevicesOption, string DataLasersTable,
        string DataGalvaLasersTable, string DataBridgesTable, string DataEmbroideryLasersTable, bool CodeManagerInit)
        : this(DatabaseDevicesFile)
    {
    }

    ~IODevicesControlPanel_Managed()
    {
        Dispose(false);
    }

    void ReleaseManaged()
    {
        if (m_FileFormats != null)
            m_FileFormats.ForEach(DevFile => DevFile.Dispose());
        ReleaseUnmanaged();
    }

    unsafe void ReleaseUnmanaged()
    {
        if (m_pIODevPanel != null)
            Module1.IODevicesControlPanel_Delete(m_pIODevPanel);
        m_pIODevPanel = null;
    }

    /// <summary>
    /// Refills m_FileFormats (the same list object) with a copy of each native format.
    /// </summary>
    private unsafe void ConvertFileFormatsInUnmanaged(NativeFilterList* PFormats)
    {
        if (m_FileFormats == null)
            m_FileFormats = new List<DeviceFile_Managed>();
        m_FileFormats.Clear();

        for (int i = 0; i < PFormats->Count; i++)
        {
            DeviceFile_Managed DevFile = new DeviceFile_Managed();
            DevFile.ConvertFromUnmanaged(PFormats->Items[i]);
            m_FileFormats.Add(DevFile);
        }
    }
}
