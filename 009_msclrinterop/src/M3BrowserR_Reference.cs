using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

namespace msclr.interop
{
  internal class context_node_base
  {
    public static bool _Needs_Context = true;

    public context_node_base()
    {
    }
  }

  internal class marshal_context : IDisposable
  {
    /// <summary>
    /// Holds the objects this context owns; each one is disposed on an explicit Dispose, and
    /// entries that are not IDisposable are simply skipped.
    /// </summary>
    internal readonly LinkedList<object> _clean_up_list = new LinkedList<object>();

    public marshal_context()
    {
    }

    /// <summary>
    /// Walks the list from first to last added and disposes each IDisposable entry; an exception
    /// from one Dispose ends the walk, so later entries are not disposed.
    /// </summary>
    private void CleanUp()
    {
      foreach (object node in this._clean_up_list)
      {
        IDisposable disposable = node as IDisposable;
        if (disposable != null)
        {
          disposable.Dispose();
        }
      }
    }

    /// <summary>
    /// Cleanup happens only on an explicit Dispose. When disposing is false, nothing in the list is
    /// freed.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        this.CleanUp();
      }
    }

    /// <summary>
    /// Empty nested type with no members or behaviour of its own.
    /// </summary>
    public class ContextToken
    {
      public ContextToken()
      {
      }
    }

    public void Dispose()
    {
      // Passing true sends control through the cleanup branch; SuppressFinalize then tells the
      // garbage collector not to run a finalizer for this object, since its owned entries were
      // already disposed.
      this.Dispose(true);
      System.GC.SuppressFinalize(this);
    }
  }

  internal class NativeBufferHandle : context_node_base, IDisposable
  {
    /// <summary>
    /// Raw pointer to a native byte buffer, handed to std_deallocate_sbyte on dispose.
    /// </summary>
    private unsafe sbyte* _ptr;

    private unsafe void FreeBuffer()
    {
      Module1.std_deallocate_sbyte(this._ptr);
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        Module1.std_deallocate_sbyte(this._ptr);
      }
      else
      {
        this.FreeBuffer();
      }
    }

    public void Dispose()
    {
      this.Dispose(true);
      System.GC.SuppressFinalize(this);
    }
  }

  internal class NativeUnicodeString : context_node_base, IDisposable
  {
    /// <summary>
    /// Address of the unmanaged UTF-16 copy of the string, kept so it can be freed later.
    /// </summary>
    private IntPtr _ip;

    /// <summary>
    /// Allocates unmanaged memory, copies the string into it as null-terminated UTF-16 and writes
    /// that address through _to_object; for a null string StringToHGlobalUni returns IntPtr.Zero,
    /// so the caller receives a null pointer.
    /// </summary>
    public unsafe NativeUnicodeString(ushort** _to_object, string _from_object)
    {
      this._ip = Marshal.StringToHGlobalUni(_from_object);
      *_to_object = (ushort*)this._ip.ToPointer();
    }

    private void FreeString()
    {
      // Skips freeing when the allocation produced IntPtr.Zero, the case for a null source string.
      if (this._ip != IntPtr.Zero)
      {
        Marshal.FreeHGlobal(this._ip);
      }
    }

    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      // Frees the string whether disposing is true or false.
      this.FreeString();
    }

    public void Dispose()
    {
      this.Dispose(true);
      System.GC.SuppressFinalize(this);
    }
  }

}

public partial class InfoDataFileEmb_Managed : IDisposable
{
  /// <summary>
  /// Native info object that every property and ExtractInfo forwards to; it must point to a live
  /// object before any member is used.
  /// </summary>
  private unsafe CInfoDataFileEmb* m_pInfo;

  public unsafe bool IsAvailableDimensions
  {
    // Each value property is a direct call into Module1 with no check of its matching IsAvailable
    // flag, so it returns whatever the native getter gives.
    get
    {
      return Module1.is_FlagSizeDim(this.m_pInfo);
    }
  }

  public unsafe bool IsFileInfoOK
  {
    get
    {
      return Module1.is_FlagFileOK(this.m_pInfo);
    }
  }

  public unsafe uint Size
  {
    get
    {
      return Module1.get_Size(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableRealName
  {
    get
    {
      return Module1.is_FlagName(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableBeginCoordinate
  {
    get
    {
      return Module1.is_FlagCoordBeg(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableEndCoordinate
  {
    get
    {
      return Module1.is_FlagCoordEnd(this.m_pInfo);
    }
  }

  public unsafe uint StitchesCount
  {
    get
    {
      return Module1.get_StitchesCount(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableStitchesCount
  {
    get
    {
      return Module1.is_FlagStichCount(this.m_pInfo);
    }
  }

  public unsafe short ColorCount
  {
    get
    {
      return Module1.get_ColorCount(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableColorCount
  {
    get
    {
      return Module1.is_FlagColorCount(this.m_pInfo);
    }
  }

  public unsafe short StopCount
  {
    get
    {
      return Module1.get_StopCount(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableStopCount
  {
    get
    {
      return Module1.is_FlagStopCount(this.m_pInfo);
    }
  }

  public unsafe short ColorChangeCount
  {
    get
    {
      return Module1.get_ColorChangeCount(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableColorChangeCount
  {
    get
    {
      return Module1.is_FlagColorChangeCount(this.m_pInfo);
    }
  }

  public unsafe short TrimCount
  {
    get
    {
      return Module1.get_TrimCount(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableTrimCount
  {
    get
    {
      return Module1.is_FlagTrimCount(this.m_pInfo);
    }
  }

  public unsafe int PailetteCount
  {
    get
    {
      return Module1.get_PailetteCount(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailablePailetteCount
  {
    get
    {
      return Module1.is_FlagPailetteCount(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableCreationDate
  {
    get
    {
      return Module1.is_FlagCreatDate(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableLastWriteDate
  {
    get
    {
      return Module1.is_FlagModDate(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableNote
  {
    get
    {
      return Module1.is_FlagNote(this.m_pInfo);
    }
  }

  public unsafe bool UseApplique
  {
    get
    {
      return Module1.is_UseApplique(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableUseApplique
  {
    get
    {
      return Module1.is_FlagUseApplique(this.m_pInfo);
    }
  }

  public unsafe bool UseChenille
  {
    get
    {
      return Module1.is_UseChenille(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableUseChenille
  {
    get
    {
      return Module1.is_FlagUseChenille(this.m_pInfo);
    }
  }

  public unsafe bool UseBorers
  {
    get
    {
      return Module1.is_UseBorers(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableUseBorers
  {
    get
    {
      return Module1.is_FlagUseBorers(this.m_pInfo);
    }
  }

  public unsafe bool UseKordel
  {
    get
    {
      return Module1.is_UseKordel(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableUseKordel
  {
    get
    {
      return Module1.is_FlagUseKordel(this.m_pInfo);
    }
  }

  public unsafe bool UsePailette
  {
    get
    {
      return Module1.is_UsePailette(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableUsePailette
  {
    get
    {
      return Module1.is_FlagUsePailette(this.m_pInfo);
    }
  }

  public unsafe uint RealStitchCount
  {
    get
    {
      return Module1.get_RealStitchCount(this.m_pInfo);
    }
  }

  public unsafe short StitchLength
  {
    get
    {
      return Module1.get_StitchLength(this.m_pInfo);
    }
  }

  /// <summary>
  /// Reads the native flag through is_FlagStichLen, the same call shape as the other availability
  /// checks.
  /// </summary>
  public unsafe bool IsAvailableRealStitchCount
  {
    get
    {
      return Module1.is_FlagStichLen(this.m_pInfo);
    }
  }

  public unsafe short Language
  {
    get
    {
      return Module1.get_Language(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableLanguage
  {
    get
    {
      return Module1.is_FlagLanguage(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableKey
  {
    get
    {
      return Module1.is_FlagKey(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableClothType
  {
    get
    {
      return Module1.is_FlagClothType(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableCustomer
  {
    get
    {
      return Module1.is_FlagCustomer(this.m_pInfo);
    }
  }

  public unsafe bool IsAvailableCopyright
  {
    get
    {
      return Module1.is_FlagCopyright(this.m_pInfo);
    }
  }

  /// <summary>
  /// The U1 marshalling on the return and the three flags keeps each bool as a single byte at the
  /// native boundary.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  public unsafe bool ExtractInfo([MarshalAs(UnmanagedType.U1)] bool ScanEmbroidery, [MarshalAs(UnmanagedType.U1)] bool BuildRealStitchCount, [MarshalAs(UnmanagedType.U1)] bool GetCoordBegEnd)
  {
    // All three options are passed straight through; the bool result comes from the native call
    // unchanged.
    return Module1.InfoDataFileEmb_ExtractInfo(this.m_pInfo, ScanEmbroidery, BuildRealStitchCount, GetCoordBegEnd);
  }

  [HandleProcessCorruptedStateExceptions]
  protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
  {
    // An explicit Dispose calls Free; the false path calls FreeUnmanaged instead.
    if (bDisposing)
    {
      this.Free();
    }
    else
    {
      this.FreeUnmanaged();
    }
  }

  public void Dispose()
  {
    this.Dispose(true);
    System.GC.SuppressFinalize(this);
  }

  /// <summary>
  /// Plain data holder; strings start as null and the numeric fields as zero until a caller fills
  /// them.
  /// </summary>
  public class FileInfo
  {
    public string Label;
    public string Code;
    public int StitchNumber;
    public string Name;
    public string Ext;
    public string Path;
    public uint Size;

    public FileInfo()
    {
    }
  }
}

/// <summary>
/// The managed struct declares no fields; the fixed size of 12 bytes gives pointers to it the same
/// footprint as the native layout it stands for.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 12)]
[NativeCppClass]
internal struct CSizeFlo
{
  /// <summary>
  /// Copying and resetting are delegated to Module1 and act on the memory behind the pointers, so
  /// both must point to valid CSizeFlo storage.
  /// </summary>
  [SpecialName]
  public static unsafe void CopyValues(CSizeFlo* target, CSizeFlo* source)
  {
    Module1.CSizeFlo_Copy(target, source);
  }

  [SpecialName]
  public static unsafe void Reset(CSizeFlo* size)
  {
    Module1.CSizeFlo_Reset(size);
  }
}

/// <summary>
/// Values are implicit, starting at 0 for OPEN_MILLENNIUM and rising by one in declared order up to
/// 32 for INSERT_EMBROIDERY_STONE, so inserting or reordering members changes the numbers of every
/// later member.
/// </summary>
public enum BrowserOperation
{
  OPEN_MILLENNIUM,
  OPEN_FOCUS,
  OPEN_STONESCAD,
  INSERT_EMBROIDERY_MILLENNIUM,
  INSERT_EMBROIDERY_ARCHIVE,
  INSERT_EMBROIDERY_FOCUS,
  INSERT_EMBROIDERY_IMAGE_FOCUS,
  INSERT_FOCUS,
  INSERT_IMAGE,
  INSERT_FRAME,
  INSERT_MACHINE_FRAME,
  INSERT_MOTIF,
  INSERT_BACKGROUND,
  CONVERT_BACKGROUND,
  EDIT_BACKGROUND,
  INSERT_HPGL,
  INSERT_METAFILE,
  INSERT_METAFILE_WMF,
  INSERT_METAFILE_EMF,
  INSERT_AUTODESK,
  INSERT_SHAPES,
  INSERT_CXM,
  OPENBACKUP_MILLENNIUM,
  OPENBACKUP_FOCUS,
  OPENBACKUP_SCAD,
  INSERT_MOTIF_FOCUS,
  IMPORT_SHAPES,
  IMPORT_EMBROIDERY,
  IMPORT_EMBROIDERY_STONES,
  INSERT_STONES,
  INSERT_SHAPES_SCAD,
  INSERT_SHAPES_STONES,
  INSERT_EMBROIDERY_STONE
}

namespace ShutdownHooks
{
  /// <summary>
  /// Derives from Stack so that handlers are kept in push order and enumerated last-added first.
  /// </summary>
  internal class ModuleUninitializer : System.Collections.Stack
  {
    /// <summary>
    /// Lock shared by AddHandler and the unload callback, so a handler cannot be pushed while the
    /// stack is being run.
    /// </summary>
    private static object _lock;
    internal static ModuleUninitializer _ModuleUninitializer;

    [SecuritySafeCritical]
    internal void AddHandler(EventHandler handler)
    {
      // Set by Monitor.Enter only once the lock is actually held, so the finally block releases it
      // only in that case.
      bool lockTaken = false;
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
        RuntimeHelpers.PrepareConstrainedRegions();
        Monitor.Enter(ModuleUninitializer._lock, ref lockTaken);
        // Prepares the delegate ahead of time so it can be called inside the constrained region at
        // unload.
        RuntimeHelpers.PrepareDelegate(handler);
        base.Push(handler);
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(ModuleUninitializer._lock);
        }
      }
    }

    [SecurityCritical]
    static ModuleUninitializer()
    {
      // The lock is created before the singleton, so it already exists for the first AddHandler
      // call.
      ModuleUninitializer._lock = new object();
      ModuleUninitializer._ModuleUninitializer = new ModuleUninitializer();
    }

    [SecuritySafeCritical]
    private ModuleUninitializer()
    {
      // One handler is attached to both DomainUnload and ProcessExit, so the stored handlers run
      // on whichever event fires.
      EventHandler unloadHandler = new EventHandler(this.SingletonDomainUnload);
      System.AppDomain.CurrentDomain.DomainUnload += unloadHandler;
      System.AppDomain.CurrentDomain.ProcessExit += unloadHandler;
    }

    [SecurityCritical]
    [PrePrepareMethod]
    private void SingletonDomainUnload(object source, EventArgs arguments)
    {
      // Same acquire-in-try, release-in-finally pattern as AddHandler, so the lock is released
      // even if a handler throws.
      bool lockTaken = false;
      RuntimeHelpers.PrepareConstrainedRegions();
      try
      {
        RuntimeHelpers.PrepareConstrainedRegions();
        Monitor.Enter(ModuleUninitializer._lock, ref lockTaken);
        // Stack enumeration yields the newest handler first, so handlers run in reverse order of
        // registration; if one throws, the rest are skipped.
        foreach (EventHandler handler in this)
        {
          handler(source, arguments);
        }
      }
      finally
      {
        if (lockTaken)
        {
          Monitor.Exit(ModuleUninitializer._lock);
        }
      }
    }
  }
}
