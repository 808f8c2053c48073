// Stand-in for the native functions of the main program's engine (C++ half of the wrappers in 007, 009, 018:
// the `<Module>` functions with three-letter names and the ones added for the wrappers' missing members).
// The engine (design-file readers and writers, devices, control panel window) is not here and is not rebuilt:
// these functions keep the native objects in unmanaged memory, answer what the file system can tell, and
// report "not done" for anything that would need a reader, a writer or a device.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

public static unsafe partial class Module1
{
	// Object names of the engine's data flow (sources, destinations, devices).
	public static char* agi = Text("DEVICE_MACHINE");
	public static char* agh = Text("DEVICE_DOCUMENT_CXM");
	public static char* agg = Text("DEVICE_DOCUMENT_FCS");
	public static char* agf = Text("DEVICE_OBJ_EMBROIDERY");
	public static char* agn = Text("FILE_FCS");
	public static char* agm = Text("OBJ_SHAPES");
	public static char* agl = Text("CODEMARK_FOCUS_SHAPES");
	public static char* agk = Text("ALL_OBJ");
	public static char* agj = Text("OBJ_ALL_SHAPES");
	static readonly char* FileCxm = Text("FILE_CXM"), FilePmu = Text("FILE_PMU"), FileLmu = Text("FILE_LMU"), FileLam = Text("FILE_LAM");
	public static char* apo() { return FileCxm; }
	public static char* apn() { return FilePmu; }
	public static char* apm() { return FileLmu; }
	public static char* apl() { return FileLam; }

	// Settings the engine keeps for every instance.
	public static string PathDBM3Configuration, PathDBM3Devices, PathDBM3Threads, LanguageM3Device;

	#region Memory and text
	static readonly List<IntPtr> Strings = new List<IntPtr> { IntPtr.Zero };
	static readonly char* Empty = Text("");
	static readonly NativeFilterList* Exports = New<NativeFilterList>();

	static char* Text(string s) { return (char*)Marshal.StringToHGlobalUni(s); }

	public static T* New<T>() where T : unmanaged
	{
		T* p = (T*)Marshal.AllocHGlobal(Math.Max(sizeof(T), 1));
		Zero(p, sizeof(T));
		return p;
	}

	static void Zero(void* p, int size) { for (int i = 0; i < size; i++) ((byte*)p)[i] = 0; }

	public static void Delete(void* p) { if (p != null) Marshal.FreeHGlobal((IntPtr)p); }

	public static void SetText(ATL.NativeCharBuffer* b, string s)
	{
		Strings.Add((IntPtr)Text(s ?? ""));
		b->Handle = Strings.Count - 1;
	}

	public static char* ant(ATL.NativeCharBuffer* b) { return b->Handle == 0 ? Empty : (char*)Strings[b->Handle]; }
	public static char* GetCStringBuffer(ATL.CStringW* s) { return ant((ATL.NativeCharBuffer*)s); }
	public static string ToStr(ATL.NativeCharBuffer* b) { return new string(ant(b)); }

	static void Copy(void* target, void* source, int size) { Buffer.MemoryCopy(source, target, size, size); }
	public static void alp(void* target, void* source) { Copy(target, source, 12); }
	public static void CSizeFlo_Copy(void* target, void* source) { Copy(target, source, 12); }
	public static void CSizeFloCopyConstruct(void* target, void* source) { Copy(target, source, 12); }
	public static void amh(void* target, void* source) { Copy(target, source, 4); }
	public static void amx(void* target, void* source) { Copy(target, source, 28); }
	public static void ane(void* value) { Zero(value, 12); }
	public static void CSizeFlo_Reset(void* value) { Zero(value, 12); }
	public static void CSizeFloDestruct(void* value) { Zero(value, 12); }
	public static void anu(void* value) { Zero(value, 4); }
	public static void amz(void* value) { Zero(value, 28); }
	public static void all(sbyte* p) { Delete(p); }
	public static void std_deallocate_sbyte(void* p) { Delete(p); }
	#endregion

	#region Devices, formats and data flow
	/// <summary>Points the engine at its resource DLL: the stand-in has no resources.</summary>
	public static void SetResourceHandleDLLM3Device() { }

	/// <summary>The control panel holds the engine's own file formats; its devices come from the devices
	/// database, which the stand-in does not read, so it has no machines and no device options.</summary>
	public static CIODevicesControlPanel* IODevicesControlPanel_Create(string DatabaseDevicesFile)
	{
		CIODevicesControlPanel* IO = New<CIODevicesControlPanel>();
		SetText(&IO->DatabaseDevicesFile, DatabaseDevicesFile);
		AddFormat(&IO->Formats, FilePmu, "Embroideries Files", "pmu", 0);
		AddFormat(&IO->Formats, FileLmu, "Embroideries Files", "lmu", 0);
		return IO;
	}

	static void AddFormat(NativeFilterList* List, char* OpName, string Description, string Extension, int Shapes)
	{
		CDeviceFile* f = New<CDeviceFile>();
		SetText(&f->OpName, new string(OpName));
		SetText(&f->Description, Description);
		SetText(&f->Extension, Extension);
		f->Shapes = Shapes;
		CDeviceFile** Items = (CDeviceFile**)Marshal.AllocHGlobal((List->Count + 1) * sizeof(CDeviceFile*));
		for (int i = 0; i < List->Count; i++)
			Items[i] = List->Items[i];
		Items[List->Count] = f;
		Delete(List->Items);
		List->Items = Items;
		List->Count++;
	}

	public static void IODevicesControlPanel_Delete(CIODevicesControlPanel* IO)
	{
		for (int i = 0; i < IO->Formats.Count; i++)
			Delete(IO->Formats.Items[i]);
		Delete(IO->Formats.Items);
		Delete(IO->DeviceOption);
		Delete(IO->Plotter);
		Delete(IO->Galvo);
		Delete(IO);
	}

	/// <summary>Shows the control panel window: there is none in the stand-in.</summary>
	public static int anw(CIODevicesControlPanel* IO, int Parent) { return 0; }

	public static NativeFilterList* apk() { return Exports; }
	public static void ahv(NativeFilterList* List) { List->Count = 0; }

	public static CDataFlowManager* DataFlowManager_Create(CIODevicesControlPanel* IO)
	{
		CDataFlowManager* p = New<CDataFlowManager>();
		p->IO = IO;
		return p;
	}

	public static CDeviceEmbMachine* DataFlowManager_GetEmbMachine(CDataFlowManager* p, string Machine) { return null; }

	/// <summary>Moves a design from a source (file format) to a destination (file, device or document);
	/// the stand-in has no readers or writers, so nothing is transferred.</summary>
	public static bool DataFlowManager_Transfer(CDataFlowManager* p, string ObjSrc, string PathSrc, string ObjDst, string PathDst, void* DocDst, bool ShowMessages) { return false; }

	public static bool DataFlowManager_Export(CDataFlowManager* p, void* Document, string FileName, string ObjSrc, string ObjDst, bool ShowMessages) { return false; }

	public static CGalvaLaserDescription* alu(CDeviceGalvaLaserMachine* m) { return &m->Description; }
	public static CLaserDescription* alt(CDeviceLaserMachine* m) { return &m->Description; }

	public static int ann(CDeviceFile* f) { return f->Shapes; }
	public static int anr(CDeviceFile* f) { return f->AutoDesk; }
	public static int anq(CDeviceFile* f) { return f->AutoDeskDLL; }
	public static void ano(CDeviceFile* target, CDeviceFile* source) { *target = *source; }
	public static void aqf(CDeviceEmbMachine* target, CDeviceEmbMachine* source) { *target = *source; }

	public static CDocFocus* aml(CDeviceDocumentFcs* d) { return d->DocFocus; }
	public static void ame(CDocFocus* d) { }
	public static void amd(CDocFocus* d) { }
	public static void amc(CDocFocus* d) { }

	public static CDeviceDocumentFcs* DeviceDocumentFcs_Create(string ObjDst, string CodeMark)
	{
		CDeviceDocumentFcs* d = New<CDeviceDocumentFcs>();
		SetText(&d->ObjDst, ObjDst);
		SetText(&d->CodeMark, CodeMark);
		return d;
	}

	public static void DeviceDocumentFcs_Delete(CDeviceDocumentFcs* d) { Delete(d->DocFocus); Delete(d); }

	/// <summary>The stand-in reads no design, so a document has no shapes, no laser frame, type or powers table,
	/// and nothing to draw.</summary>
	public static System.Drawing.RectangleF DeviceDocumentFcs_GetArea(CDeviceDocumentFcs* d) { return System.Drawing.RectangleF.Empty; }
	public static System.Drawing.SizeF DeviceDocumentFcs_GetLaserFrameSize(CDeviceDocumentFcs* d) { return System.Drawing.SizeF.Empty; }
	public static string DeviceDocumentFcs_GetLaserType(CDeviceDocumentFcs* d) { return string.Empty; }
	public static void DeviceDocumentFcs_GetDataPowersTable(CDeviceDocumentFcs* d, int Index, ref uint Color, ref int Power, ref bool Cutting, ref uint Limit, ref string Notes) { }
	public static bool DeviceDocumentFcs_CreateFileBmp(CDeviceDocumentFcs* d, float ScaleX, float ScaleY, string FilePath, bool ShapeStart) { return false; }

	public static CCodeManager* CodeManager_Create(string DatabaseFile)
	{
		CCodeManager* c = New<CCodeManager>();
		SetText(&c->DatabaseFile, DatabaseFile);
		return c;
	}

	public static char* DeviceDocumentCXM_GetSequenceThreads(CDeviceDocumentCXM* d) { return null; }
	public static char* DeviceDocumentCXM_GetUsedThreads(CDeviceDocumentCXM* d) { return null; }
	public static List<Thread_Managed> DeviceDocumentCXM_GetThreadList(CDeviceDocumentCXM* d) { return null; }
	public static CEmbOperation* DeviceDocumentCXM_GetOperation(CDeviceDocumentCXM* d, int Index) { return null; }
	public static ThreadConsume_Managed DeviceDocumentCXM_CalcThreadConsume(CDeviceDocumentCXM* d, float ThiknessCloth) { return null; }
	#endregion

	#region Design data
	public static void CEmbOperationAssign(CEmbOperation* target, CEmbOperation* source) { *target = *source; }

	/// <summary>Reads the CXM header; without a reader, nothing is read.</summary>
	public static bool FileCXM_Read(string FileName, void* Target) { return false; }

	public static CInfoDataFileEmb* InfoDataFileEmb_Create(string FilePath, string FileType)
	{
		CInfoDataFileEmb* p = New<CInfoDataFileEmb>();
		SetText(&p->FilePath, FilePath);
		SetText(&p->FileType, FileType);
		InfoDataFileEmb_ExtractInfo(p, false, false, false);
		return p;
	}

	/// <summary>Fills what the file system tells of the file, which is OK when it can be read and its type is
	/// known; the design's own data needs a reader, so its flags stay unset.</summary>
	public static bool InfoDataFileEmb_ExtractInfo(CInfoDataFileEmb* p, bool ScanEmbroidery, bool BuildRealStitchCount, bool GetCoordBegEnd)
	{
		try
		{
			FileInfo fi = new FileInfo(ToStr(&p->FilePath));
			using (fi.OpenRead()) { }
			p->Size = (uint)fi.Length;
			p->CreationDate = fi.CreationTime.ToBinary();
			p->LastWriteDate = fi.LastWriteTime.ToBinary();
			p->FlagCreatDate = p->FlagModDate = 1;
			p->FlagFileOK = p->FileType.Handle != 0 && ToStr(&p->FileType).Length > 0 ? 1 : 0;
		}
		catch (Exception)
		{
			p->FlagFileOK = 0;
		}
		return p->FlagFileOK == 1;
	}

	// Thread data read straight from a new-format CXM file: needs the CXM reader.
	public static bool InfoDataFileEmb_ReadThreads(string FilePath, bool Sequence, ref string Threads) { return false; }
	public static bool InfoDataFileEmb_ReadThreadsConsume(string FilePath, float ThiknessCloth, ref ThreadConsume_Managed Consume) { return false; }
	public static void InfoDataFileEmb_Delete(CInfoDataFileEmb* p) { Delete(p); }

	public static bool is_FlagFileOK(CInfoDataFileEmb* p) { return p->FlagFileOK == 1; }
	public static bool is_FlagName(CInfoDataFileEmb* p) { return p->FlagName == 1; }
	public static bool is_FlagCreatDate(CInfoDataFileEmb* p) { return p->FlagCreatDate == 1; }
	public static bool is_FlagModDate(CInfoDataFileEmb* p) { return p->FlagModDate == 1; }
	public static uint get_Size(CInfoDataFileEmb* p) { return p->Size; }
	public static DateTime get_CreationDate(CInfoDataFileEmb* p) { return DateTime.FromBinary(p->CreationDate); }
	public static DateTime get_LastWriteDate(CInfoDataFileEmb* p) { return DateTime.FromBinary(p->LastWriteDate); }
	public static char* get_FileType(CInfoDataFileEmb* p) { return ant(&p->FileType); }
	public static char* get_RealName(CInfoDataFileEmb* p) { return ant(&p->RealName); }

	// The design's own data: unknown without a reader.
	public static bool is_FlagSizeDim(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagCoordBeg(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagCoordEnd(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagStichCount(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagColorCount(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagStopCount(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagColorChangeCount(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagTrimCount(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagPailetteCount(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagNote(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagUseApplique(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagUseChenille(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagUseBorers(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagUseKordel(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagUsePailette(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagStichLen(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagLanguage(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagKey(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagClothType(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagCustomer(CInfoDataFileEmb* p) { return false; }
	public static bool is_FlagCopyright(CInfoDataFileEmb* p) { return false; }
	public static bool is_UseApplique(CInfoDataFileEmb* p) { return false; }
	public static bool is_UseChenille(CInfoDataFileEmb* p) { return false; }
	public static bool is_UseBorers(CInfoDataFileEmb* p) { return false; }
	public static bool is_UseKordel(CInfoDataFileEmb* p) { return false; }
	public static bool is_UsePailette(CInfoDataFileEmb* p) { return false; }
	public static uint get_StitchesCount(CInfoDataFileEmb* p) { return 0; }
	public static uint get_RealStitchCount(CInfoDataFileEmb* p) { return 0; }
	public static short get_ColorCount(CInfoDataFileEmb* p) { return 0; }
	public static short get_StopCount(CInfoDataFileEmb* p) { return 0; }
	public static short get_ColorChangeCount(CInfoDataFileEmb* p) { return 0; }
	public static short get_TrimCount(CInfoDataFileEmb* p) { return 0; }
	public static short get_StitchLength(CInfoDataFileEmb* p) { return 0; }
	public static short get_Language(CInfoDataFileEmb* p) { return 0; }
	public static int get_PailetteCount(CInfoDataFileEmb* p) { return 0; }
	public static SizeF get_Dimensions(CInfoDataFileEmb* p) { return SizeF.Empty; }
	public static PointF get_BeginCoordinate(CInfoDataFileEmb* p) { return PointF.Empty; }
	public static PointF get_EndCoordinate(CInfoDataFileEmb* p) { return PointF.Empty; }
	public static char* get_Note(CInfoDataFileEmb* p) { return Empty; }
	public static char* get_ClothType(CInfoDataFileEmb* p) { return Empty; }
	public static char* get_Customer(CInfoDataFileEmb* p) { return Empty; }
	public static char* get_Copyright(CInfoDataFileEmb* p) { return Empty; }
	#endregion
}
