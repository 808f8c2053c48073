// Plain stand-in of the native functions of the MFC main program that 016_CAESApp's Module1 calls (the
// <Module> functions with three-letter names, MFC/ATL/CRT helpers and the user32 calls): Module1 derives from
// NativeMainProgram, so it calls them as the mixed-mode program did. The program is not rebuilt: native objects
// live in memory below 2 GB (the functions keep pointers in 32-bit slots), texts in a table, messages sent or
// posted to a window are kept in Messages, and access rights (eti) are only those the host granted. The functions
// that no job here needs (window layout, property pages, undo lists, archives...) do nothing and answer 0 or null.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;

/// <summary>An argument of a native function: the decompiled calls pass either a pointer or its 32-bit value.</summary>
public unsafe struct NativeArg
{
	public readonly long Value;
	NativeArg(long value) { Value = value; }
	public static implicit operator NativeArg(void* p) { return new NativeArg((long)p); }
	public static implicit operator NativeArg(int i) { return new NativeArg(i); }
	public static implicit operator NativeArg(uint i) { return new NativeArg(i); }
	public static implicit operator NativeArg(double d) { return new NativeArg((long)d); }
	public static implicit operator NativeArg(bool b) { return new NativeArg(b ? 1 : 0); }
	public static implicit operator NativeArg(ushort i) { return new NativeArg(i); }
	public static implicit operator NativeArg(CTool.TOOL e) { return new NativeArg((int)e); }
	public static implicit operator NativeArg(CStateBar.PUNCH_STATE e) { return new NativeArg((int)e); }
	public static implicit operator NativeArg(CUIManager.DEVELOP_TP e) { return new NativeArg((int)e); }
	public static implicit operator NativeArg(CEmbDoc.TIPO_RICALCOLO e) { return new NativeArg((int)e); }
	public static implicit operator NativeArg(CEmbIconList.ACTION e) { return new NativeArg((int)e); }
	public static implicit operator NativeArg(CEmbObjectEntity.PAC_TP e) { return new NativeArg((int)e); }
	public static implicit operator NativeArg(CEmbObjectShape.INTERNALTYPE e) { return new NativeArg((int)e); }
	public int Int { get { return (int)Value; } }
	public void* Ptr { get { return (void*)Value; } }
}

public unsafe class NativeMainProgram
{
	/// <summary>The MFC application object (AfxGetModuleState()->m_pCurrentWinApp, read at byte 4).</summary>
	[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CAESApp { }

	#region Memory, texts, messages
	static byte* arena, arenaEnd;
	[DllImport("libc")] static extern IntPtr mmap(IntPtr addr, UIntPtr length, int prot, int flags, int fd, IntPtr offset);

	/// <summary>Zeroed native memory below 2 GB (mmap MAP_32BIT), so that 32-bit slots can hold its address.</summary>
	public static void* Alloc(int size)
	{
		size = (size + 15) & ~15;
		if (arena == null || arena + size > arenaEnd)
		{
			const int chunk = 16 << 20;
			arena = (byte*)mmap(IntPtr.Zero, (UIntPtr)chunk, 3, 0x02 | 0x20 | 0x40, -1, IntPtr.Zero);
			if ((long)arena == -1) throw new OutOfMemoryException("mmap MAP_32BIT");
			arenaEnd = arena + chunk;
		}
		byte* p = arena;
		arena += size;
		return p;
	}
	public static T* New<T>() where T : unmanaged { return (T*)Alloc(sizeof(T)); }

	static readonly List<IntPtr> texts = new List<IntPtr> { Marshal.StringToHGlobalUni("") };
	/// <summary>A native string holding s.</summary>
	public static ATL.v* NewString(string s)
	{
		ATL.v* v = New<ATL.v>();
		texts.Add(Marshal.StringToHGlobalUni(s ?? ""));
		v->Handle = texts.Count - 1;
		return v;
	}
	public static char* dzk(NativeArg s) { return (char*)texts[((ATL.v*)s.Ptr)->Handle]; }

	/// <summary>A message sent or posted to a window.</summary>
	public struct Message { public int Window; public uint Msg; public uint WParam; public int LParam; public bool Posted; }
	public static readonly List<Message> Messages = new List<Message>();

	/// <summary>Access rights the host granted (eti answers 1 for them, else 0).</summary>
	public static readonly HashSet<int> GrantedRights = new HashSet<int>();

	/// <summary>The module state: the application object at byte 4.</summary>
	public static readonly int* ModuleState = (int*)Alloc(64);
	/// <summary>AfxGetMainWnd: the main frame's window object.</summary>
	public static CWnd* MainWnd;
	/// <summary>The frame's active design view (GetActiveView).</summary>
	public static readonly CEmbView* ActiveView = New<CEmbView>();
	/// <summary>Commands the work state allows (eso).</summary>
	public static readonly HashSet<uint> AllowedCommands = new HashSet<uint>();
	/// <summary>Ribbon element names of command ids.</summary>
	public static readonly Dictionary<uint, string> CommandNames = new Dictionary<uint, string>();

	/// <summary>The program's own handler of a delegate map entry: Module1's function with the native target.</summary>
	public static void CallModule(string name, IntPtr target, object sender, object e)
	{
		Type module = null;
		foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			if (a.GetName().Name == "CAESApp") module = a.GetType("Module1");
		MethodInfo m = module == null ? null : module.GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
		if (m != null) m.Invoke(null, new object[] { target, sender, e });
	}
	#endregion

	#region Functions
	/// <summary>Random thresholds of the licence hints (RAND_MAX + 1: rand() always falls below).</summary>
	public static int cgg = 32768, cgd = 32768;
	/// <summary>Registered by cqp to run at exit.</summary>
	public static void cqq() { }
	/// <summary>
	/// The memory comes zeroed from the arena and is never handed back, since delete below does
	/// nothing. C++ operator new gives uninitialised memory, and delete frees it.
	/// </summary>
	public static void* @new(NativeArg size) { return Alloc(size.Int); }
	public static void delete(NativeArg p) { }
	public static CWnd* AfxGetMainWnd() { return MainWnd; }
	public static int AfxGetModuleState() { return (int)ModuleState; }
	/// <summary>
	/// These three throw .NET exceptions named after the MFC ones, where MFC throws
	/// CArchiveException, CInvalidArgException or CNotSupportedException objects.
	/// </summary>
	public static void AfxThrowArchiveException(NativeArg cause, NativeArg fileName) { throw new System.IO.IOException("CArchiveException " + cause.Int); }
	public static void AfxThrowInvalidArgException() { throw new ArgumentException("CInvalidArgException"); }
	public static void AfxThrowNotSupportedException() { throw new NotSupportedException("CNotSupportedException"); }
	/// <summary>
	/// BringWindowToTop, SetForegroundWindow and UpdateWindow do nothing and answer 0, which user32
	/// uses for failure.
	/// </summary>
	public static int BringWindowToTop(NativeArg a0) { return 0; }
	public static CEmbView* GetActiveView() { return ActiveView; }
	/// <summary>
	/// The RECT is left untouched and the answer is 0, while user32 fills it with the client area
	/// and answers nonzero on success.
	/// </summary>
	public static int GetClientRect(NativeArg a0, NativeArg a1) { return 0; }
	public static int InvalidateRect(NativeArg hWnd, NativeArg rect, NativeArg erase) { return 1; }
	public static int IsWindowVisible(NativeArg a0) { return 0; }
	public static int PostMessageA(NativeArg hWnd, NativeArg msg, NativeArg wParam, NativeArg lParam) { Messages.Add(new Message { Window = hWnd.Int, Msg = (uint)msg.Int, WParam = (uint)wParam.Int, LParam = lParam.Int, Posted = true }); return 1; }
	public static int RegCloseKey(NativeArg a0) { return 0; }
	/// <summary>
	/// The message is only recorded in Messages; no window procedure handles it. The answer is
	/// always 0, where user32 returns what the window procedure gave back.
	/// </summary>
	public static int SendMessageA(NativeArg hWnd, NativeArg msg, NativeArg wParam, NativeArg lParam) { Messages.Add(new Message { Window = hWnd.Int, Msg = (uint)msg.Int, WParam = (uint)wParam.Int, LParam = lParam.Int }); return 0; }
	public static int SetForegroundWindow(NativeArg a0) { return 0; }
	public static int UpdateWindow(NativeArg a0) { return 0; }
	/// <summary>
	/// f is never registered or called and 0 is returned, while the CRT registers f to run at exit
	/// and returns 0 on success.
	/// </summary>
	public static int _atexit_m(delegate*<void> f) { return 0; }
	/// <summary>
	/// Always answers 0 and writes nothing through the pointer, while the CRT returns the current
	/// time and also stores it there when the pointer is not null.
	/// </summary>
	public static int _time64(NativeArg a0) { return 0; }
	/// <summary>The ribbon element of command id (the program's resource strings; the host fills CommandNames).</summary>
	public static ATL.v* ciq(NativeArg view, NativeArg id) { string name; return NewString(CommandNames.TryGetValue((uint)id.Int, out name) ? name : ""); }
	public static AFX_MSGMAP* cmh() { return null; }
	public static AFX_MSGMAP* cog() { return null; }
	public static int cpe(NativeArg a0, NativeArg a1, NativeArg a2, NativeArg a3) { return 0; }
	public static int cry(NativeArg a0, NativeArg a1, NativeArg a2) { return 0; }
	public static int crz(NativeArg a0, NativeArg a1, NativeArg a2) { return 0; }
	public static AFX_MSGMAP* csn() { return null; }
	public static CEmbDoc* cst(NativeArg frame) { return null; }
	public static CEmbView* csu(NativeArg frame) { return null; }
	public static int cxo(NativeArg a0) { return 0; }
	public static int cza(NativeArg a0, NativeArg a1) { return 0; }
	public static int czy(NativeArg a0, NativeArg a1, NativeArg a2, NativeArg a3) { return 0; }
	public static int dkk(NativeArg a0) { return 0; }
	public static int dkl(NativeArg a0, NativeArg a1) { return 0; }
	public static AFX_MSGMAP* dny() { return null; }
	public static int dpj(NativeArg a0) { return 0; }
	public static int dqk(NativeArg a0) { return 0; }
	public static AFX_MSGMAP* drm() { return null; }
	public static AFX_MSGMAP* dsh() { return null; }
	public static int dsl(NativeArg a0) { return 0; }
	public static int dzp(NativeArg a0) { return 0; }
	public static int dzu(NativeArg a0) { return 0; }
	public static int dzx(NativeArg a0, NativeArg a1, NativeArg a2) { return 0; }
	public static uint dzy(NativeArg a0, NativeArg a1, NativeArg a2) { return 0; }
	public static int eaa(NativeArg a0) { return 0; }
	public static void eae(CEmbView* view, float scale, int redraw) { view->Scale = scale; }
	public static int eag(NativeArg a0) { return 0; }
	public static CRuntimeClass* eal() { return null; }
	public static int eam(NativeArg a0) { return 0; }
	public static int eap(NativeArg a0) { return 0; }
	public static int eaq(NativeArg a0, NativeArg a1) { return 0; }
	public static int ear(NativeArg a0) { return 0; }
	public static int eav(NativeArg a0, NativeArg a1) { return 0; }
	public static CRuntimeClass* eaz() { return null; }
	public static int ebl(NativeArg a0, NativeArg a1, NativeArg a2) { return 0; }
	public static uint ebr(NativeArg a0) { return 0; }
	public static int ebt(NativeArg a0) { return 0; }
	public static int ebu(NativeArg a0) { return 0; }
	public static int ebv(NativeArg a0) { return 0; }
	public static int ebw(NativeArg a0) { return 0; }
	public static int ebx(NativeArg a0, NativeArg a1) { return 0; }
	public static int eca(NativeArg a0, NativeArg a1) { return 0; }
	public static int ecb(NativeArg a0, NativeArg a1) { return 0; }
	public static int ece(NativeArg a0) { return 0; }
	public static int ecg(NativeArg a0) { return 0; }
	public static CWnd* ech(NativeArg a0, NativeArg a1) { return null; }
	public static int eci(NativeArg a0, NativeArg a1) { return 0; }
	public static CRuntimeClass* ecn() { return null; }
	public static int edc(NativeArg a0) { return 0; }
	public static int edq(NativeArg a0) { return 0; }
	public static __POSITION* edr(NativeArg a0, NativeArg a1) { return null; }
	public static CRuntimeClass* edw() { return null; }
	public static int edz(NativeArg a0, NativeArg a1, NativeArg a2, NativeArg a3) { return 0; }
	public static int efg(NativeArg a0) { return 0; }
	public static int efm(NativeArg a0) { return 0; }
	public static int eft(NativeArg a0, NativeArg a1) { return 0; }
	public static int eiy(NativeArg a0) { return 0; }
	public static int ejj(NativeArg a0, NativeArg a1, NativeArg a2) { return 0; }
	public static int ejl(NativeArg a0) { return 0; }
	public static int ejx(NativeArg a0) { return 0; }
	public static int ekb(NativeArg a0) { return 0; }
	public static int ekc(NativeArg a0, NativeArg a1) { return 0; }
	public static int ekd(NativeArg a0) { return 0; }
	public static CTool.TOOL ekl(NativeArg a0, NativeArg a1) { return CTool.TOOL.TOOL_NONE; }
	public static bool ekm(NativeArg a0) { return false; }
	public static int ekn(NativeArg a0, NativeArg a1) { return 0; }
	public static int eko(NativeArg a0) { return 0; }
	public static int ekp(NativeArg a0) { return 0; }
	public static int eks(NativeArg a0) { return 0; }
	public static int ekt(NativeArg a0, NativeArg a1) { return 0; }
	public static int eku(NativeArg a0, NativeArg a1) { return 0; }
	public static int ekw(NativeArg a0) { return 0; }
	public static int ekx(NativeArg a0, NativeArg a1) { return 0; }
	public static int eld(NativeArg a0) { return 0; }
	public static int eli(NativeArg a0) { return 0; }
	public static int elp(NativeArg a0) { return 0; }
	public static int elq(NativeArg a0, NativeArg a1) { return 0; }
	public static int elu(NativeArg a0, NativeArg a1) { return 0; }
	public static int elu(NativeArg a0, NativeArg a1, NativeArg a2) { return 0; }
	public static int emf(NativeArg a0) { return 0; }
	public static int emg(NativeArg a0) { return 0; }
	public static int emk(NativeArg a0) { return 0; }
	public static int eml(NativeArg a0) { return 0; }
	public static int emq(NativeArg a0, NativeArg a1) { return 0; }
	public static int emx(NativeArg a0) { return 0; }
	public static int emy(NativeArg a0, NativeArg a1, NativeArg a2) { return 0; }
	public static jj* emz(NativeArg a0) { return null; }
	public static jj* ena(NativeArg a0) { return null; }
	public static jj* end(NativeArg a0) { return null; }
	public static int enp(NativeArg a0) { return 0; }
	public static dw* enz() { return null; }
	public static int eop(NativeArg a0) { return 0; }
	public static CStringArray* eox(NativeArg a0) { return null; }
	public static int epm(NativeArg a0) { return 0; }
	public static int eqb(NativeArg a0, NativeArg a1) { return 0; }
	public static int eqw(NativeArg a0) { return 0; }
	public static CEmbObjectEmbr* erc(NativeArg a0) { return null; }
	public static int erm(NativeArg a0, NativeArg a1) { return 0; }
	public static int ern(NativeArg a0, NativeArg a1) { return 0; }
	public static int ese(NativeArg a0) { return 0; }
	public static int esh(NativeArg uiManager, NativeArg view, NativeArg tool, NativeArg redraw) { return 1; }
	public static int esi(NativeArg uiManager, NativeArg view, NativeArg command) { return 1; }
	public static int esj(NativeArg a0, NativeArg a1) { return 0; }
	public static int esk(NativeArg a0, NativeArg a1) { return 0; }
	public static int esl(NativeArg a0, NativeArg a1) { return 0; }
	public static int esm(NativeArg a0, NativeArg a1, NativeArg a2, NativeArg a3) { return 0; }
	public static int esn(NativeArg a0) { return 0; }
	public static int eso(NativeArg workState, NativeArg id) { return AllowedCommands.Contains((uint)id.Int) ? 1 : 0; }
	public static int esp(NativeArg a0, NativeArg a1) { return 0; }
	public static int esq(NativeArg a0, NativeArg a1) { return 0; }
	public static CBaseTabbedPane* esr(NativeArg a0) { return null; }
	public static int ess(NativeArg a0, NativeArg a1, NativeArg a2, NativeArg a3, NativeArg a4) { return 0; }
	public static int etc(NativeArg a0, NativeArg a1) { return 0; }
	public static int eti(NativeArg app, NativeArg right, NativeArg hint) { return GrantedRights.Contains(right.Int) ? 1 : 0; }
	public static int eum(NativeArg a0, NativeArg a1, NativeArg a2, NativeArg a3) { return 0; }
	public static CRuntimeClass* exn() { return null; }
	public static int exw(NativeArg a0) { return 0; }
	/// <summary>The sequin colour list of the data at p: the list object lies at p (data at +4, count at +8).</summary>
	public static dz* exx(NativeArg p) { return (dz*)p.Ptr; }
	public static int eyb(NativeArg a0, NativeArg a1) { return 0; }
	public static int eyg(NativeArg a0, NativeArg a1, NativeArg a2) { return 0; }
	public static CRuntimeClass* eyk() { return null; }
	public static int eyu(NativeArg a0) { return 0; }
	public static int faa(NativeArg a0, NativeArg a1, NativeArg a2) { return 0; }
	public static int fab(NativeArg a0) { return 0; }
	public static CRuntimeClass* fek() { return null; }
	/// <summary>
	/// Returns the pointer's low 32 bits as an int, where C's memset returns the pointer itself.
	/// </summary>
	public static int memset(NativeArg p, NativeArg value, NativeArg size) { for (int i = 0; i < size.Int; i++) ((byte*)p.Ptr)[i] = (byte)value.Int; return p.Int; }
	/// <summary>
	/// Values run from 0 to 32767 like MSVC's rand, but they come from System.Random, so there is
	/// no srand-seeded sequence that repeats from run to run.
	/// </summary>
	public static int rand() { return random.Next(32768); }
	static readonly Random random = new Random();
	public static uint strlen(NativeArg s) { uint n = 0; while (((sbyte*)s.Ptr)[n] != 0) n++; return n; }
	#endregion
}
