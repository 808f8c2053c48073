using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using DataFlowManagerManaged;

public partial class InfoDataFileEmb_Managed
{
  /// <summary>
  /// The file type is the engine's own type for its extensions, else the operation name of the
  /// data flow manager's format with that extension (null when none has it).
  /// </summary>
  public unsafe InfoDataFileEmb_Managed(string FileName, DataFlowManager_Managed DataFlowManager)
  {
    string Type = RecognizeFileType(Path.GetExtension(FileName));
    if (Type == null && DataFlowManager != null)
    {
      DeviceFile_Managed DevFile = DataFlowManager.GetFileFormatFromPath(FileName);
      if (DevFile != null)
        Type = DevFile.GetOpName();
    }
    this.m_pInfo = Module1.InfoDataFileEmb_Create(FileName, Type);
  }

  ~InfoDataFileEmb_Managed()
  {
    this.Dispose(false);
  }

  private void Free()
  {
    this.FreeUnmanaged();
  }

  private unsafe void FreeUnmanaged()
  {
    Module1.InfoDataFileEmb_Delete(this.m_pInfo);
    this.m_pInfo = null;
  }

  /// <summary>
  /// The engine's type for an extension given with or without its dot, in any case; null for
  /// other extensions.
  /// </summary>
  public static string RecognizeFileType(string FileExt)
  {
    switch ((FileExt ?? string.Empty).TrimStart('.').ToUpperInvariant())
    {
      case "CXM": return DeviceFile_Managed.Get_FILE_CXM();
      case "PMU": return DeviceFile_Managed.Get_FILE_PMU();
      case "LMU": return DeviceFile_Managed.Get_FILE_LMU();
      case "LAM": return DeviceFile_Managed.Get_FILE_LAM();
      case "FCS": return DeviceFile_Managed.Get_FILE_FCS();
      default: return null;
    }
  }

  /// <summary>
  /// Fills name, extension (without dot), folder and size of an existing file; false when the
  /// file is missing or cannot be read.
  /// </summary>
  public static bool LoadFileInfo(string FilePath, ref FileInfo File_Info)
  {
    try
    {
      System.IO.FileInfo Info = new System.IO.FileInfo(FilePath);
      if (!Info.Exists)
        return false;
      if (File_Info == null)
        File_Info = new FileInfo();
      File_Info.Name = Path.GetFileNameWithoutExtension(Info.Name);
      File_Info.Ext = Info.Extension.TrimStart('.');
      File_Info.Path = Info.DirectoryName;
      File_Info.Size = (uint)Info.Length;
      return true;
    }
    catch (Exception)
    {
      return false;
    }
  }

  public static bool GetSequenceThreads(string FileName, ref string SeqThreads)
  {
    return Module1.InfoDataFileEmb_ReadThreads(FileName, true, ref SeqThreads);
  }

  public static bool GetUsedThreads(string FileName, ref string ThreadInfo)
  {
    return Module1.InfoDataFileEmb_ReadThreads(FileName, false, ref ThreadInfo);
  }

  public static bool GetThreadsConsume(string FileName, float ThiknessCloth, ref ThreadConsume_Managed ThreadConsume)
  {
    return Module1.InfoDataFileEmb_ReadThreadsConsume(FileName, ThiknessCloth, ref ThreadConsume);
  }

  public unsafe string FileType
  {
    get { return new string(Module1.get_FileType(this.m_pInfo)); }
  }

  public unsafe string RealName
  {
    get { return new string(Module1.get_RealName(this.m_pInfo)); }
  }

  public unsafe SizeF Dimensions
  {
    get { return Module1.get_Dimensions(this.m_pInfo); }
  }

  public unsafe PointF BeginCoordinate
  {
    get { return Module1.get_BeginCoordinate(this.m_pInfo); }
  }

  public unsafe PointF EndCoordinate
  {
    get { return Module1.get_EndCoordinate(this.m_pInfo); }
  }

  public unsafe DateTime CreationDate
  {
    get { return Module1.get_CreationDate(this.m_pInfo); }
  }

  public unsafe DateTime LastWriteDate
  {
    get { return Module1.get_LastWriteDate(this.m_pInfo); }
  }

  public unsafe string Note
  {
    get { return new string(Module1.get_Note(this.m_pInfo)); }
  }

  public unsafe string ClothType
  {
    get { return new string(Module1.get_ClothType(this.m_pInfo)); }
  }

  public unsafe string Customer
  {
    get { return new string(Module1.get_Customer(this.m_pInfo)); }
  }

  public unsafe string Copyright
  {
    get { return new string(Module1.get_Copyright(this.m_pInfo)); }
  }
}
