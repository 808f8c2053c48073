// Stand-in for the native classes of the main program's engine (C++ half of the wrappers in 007, 009, 018),
// which is not in the repository. A whole engine is not rebuilt: these structs only give the wrappers
// memory of the layout they read at fixed offsets, plus the few fields the stand-in functions in Module1 use.
using System.Runtime.InteropServices;

namespace ATL
{
	/// <summary>Native text buffer: a handle into Module1's string table (0 = empty); 4 bytes as the offsets expect.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	public struct NativeCharBuffer { public int Handle; }

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	public struct CStringW { public int Handle; }
}

[StructLayout(LayoutKind.Explicit, Size = 56)]
public unsafe struct CDataFlowManager { [FieldOffset(44)] public CIODevicesControlPanel* IO; }

/// <summary>Read by the wrappers at 116 (device options), 388 (plotter), 452 (galvo), 680 (file formats).</summary>
[StructLayout(LayoutKind.Explicit, Size = 700)]
public unsafe struct CIODevicesControlPanel
{
	[FieldOffset(0)] public ATL.NativeCharBuffer DatabaseDevicesFile;
	[FieldOffset(116)] public CM3DeviceOption* DeviceOption;
	[FieldOffset(388)] public CDeviceLaserMachine* Plotter;
	[FieldOffset(452)] public CDeviceGalvaLaserMachine* Galvo;
	[FieldOffset(680)] public NativeFilterList Formats;
}

[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeFilterList
{
	[FieldOffset(0)] public int Count;
	[FieldOffset(8)] public CDeviceFile** Items;
}

[StructLayout(LayoutKind.Explicit, Size = 76)]
public struct CM3DeviceOption
{
	[FieldOffset(44)] public int Plotter;
	[FieldOffset(52)] public int Galva;
	[FieldOffset(72)] public int Bridge;
}

[StructLayout(LayoutKind.Explicit, Size = 208)]
public struct CLaserDescription { [FieldOffset(4)] public ATL.NativeCharBuffer Name; }

[StructLayout(LayoutKind.Explicit, Size = 208)]
public struct CGalvaLaserDescription { [FieldOffset(4)] public ATL.NativeCharBuffer Name; [FieldOffset(204)] public float MarkSpeed; }

public struct CDeviceLaserMachine { public CLaserDescription Description; }

public struct CDeviceGalvaLaserMachine { public CGalvaLaserDescription Description; }

public struct CDeviceFile
{
	public ATL.NativeCharBuffer OpName, Description, Extension;
	public int Shapes, AutoDesk, AutoDeskDLL, CanWrite;
}

public struct CDeviceEmbMachine { public ATL.NativeCharBuffer OpName; public int CanWrite; }

/// <summary>A design read into the engine; the stand-in reads none, so it stays empty.</summary>
public struct CDeviceDocumentCXM { public int OperationsCount; }

public unsafe struct CDeviceDocumentFcs { public CDocFocus* DocFocus; public ATL.NativeCharBuffer ObjDst, CodeMark; }

/// <summary>Statistics at 140..168, note and version text at 172 and 176.</summary>
[StructLayout(LayoutKind.Sequential, Size = 180)]
public struct CDocFocus { }

public struct CCodeManager { public ATL.NativeCharBuffer DatabaseFile; }

/// <summary>Background colour (0x00BBGGRR) at 212.</summary>
[StructLayout(LayoutKind.Explicit, Size = 216)]
public struct CDataEmbroidery { [FieldOffset(212)] public uint BackgroundColor; }

/// <summary>Colour 4, function 8, comment 12, needle 16, stops 20, sequins 24.</summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
public struct CEmbOperation { }

/// <summary>Summary of a design file: what the stand-in can learn from the file system.</summary>
public struct CInfoDataFileEmb
{
	public ATL.NativeCharBuffer FilePath, FileType, RealName;
	public int FlagFileOK, FlagName, FlagCreatDate, FlagModDate;
	public uint Size;
	public long CreationDate, LastWriteDate;
}
