// Plain stand-in of the native MFC main program's classes as 016_CAESApp's pointer-style functions
// (Module1.Bridges.cs, Module1.Windows.cs, Module1.MainFrameCommands.cs, Module1.ToolsAndPropertySheet.cs) see
// them: the program (a whole CAD-style MFC program) is not rebuilt. Each native class is only a block of memory of the size its readers need; the fields that the
// functions read at fixed offsets are named where the stand-in itself uses them. Managed pieces of the
// program (the delegate proxies of the delegate maps, the WinForms events helper) are here too.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>Native window handle.</summary>
public struct HWND__ { public int unused; }

/// <summary>The main frame; its members lie at the offsets the functions read (ribbon window at 38812,
/// UI manager at 49660, work state at 48808, the frame's window handle at 32).</summary>
[StructLayout(LayoutKind.Explicit, Size = 50000)]
public struct CMainFrame { [FieldOffset(32)] public int m_hWnd; [FieldOffset(38812)] public int m_pDotNetWnd; [FieldOffset(49660)] public int m_pUIManager; }

/// <summary>The pane that hosts the ribbon; slot 212 (byte 848) holds the CDotNetView.</summary>
[StructLayout(LayoutKind.Explicit, Size = 1024)]
public struct CDotNetWnd { [FieldOffset(848)] public int m_pView; }

/// <summary>The WinForms view that hosts the ribbon control: control site at 236, delegate map at 248,
/// form wait at 284, confirm dialog at 288.</summary>
[StructLayout(LayoutKind.Explicit, Size = 512)]
public unsafe struct CDotNetView
{
	[FieldOffset(236)] public Microsoft.VisualC.MFC.CWinFormsControlSite* m_pSite;

	/// <summary>Delegate proxy of the view's delegate map: each event goes to the view's handler in Module1.</summary>
	public sealed class delegate_proxy_type
	{
		readonly IntPtr target;
		public delegate_proxy_type(CDotNetView* pNativeTarget) { target = (IntPtr)pNativeTarget; }
		/// <summary>
		/// Unlike the msclr delegate map's proxy, which calls the mapped member of its native
		/// target directly and throws once that target is detached, this one has no detach and
		/// makes no null check. Instead it passes the handler name, the target pointer and the
		/// event arguments to NativeMainProgram.CallModule. CommandExecuted and MouseClick both
		/// arrive there as OnControlEvent.
		/// </summary>
		void Call(string name, object sender, object e) { NativeMainProgram.CallModule(name, target, sender, e); }
		public void OpenRecentFile(object sender, Elegant.Ui.RecentDocumentsControlItemClickEventArgs e) { Call("OpenRecentFile", sender, e); }
		public void CommandExecuted(object sender, Elegant.Ui.CommandExecutedEventArgs e) { Call("OnControlEvent", sender, e); }
		public void CommandDataChanged(object sender, Elegant.Ui.CommandDataEventArgs e) { Call("OnCommandDataChanged", sender, e); }
		public void MouseClick(object sender, MouseEventArgs e) { Call("OnControlEvent", sender, e); }
		public void ValueChanged(object sender, EventArgs e) { Call("OnValueChanged", sender, e); }
	}
}

/// <summary>Sequin dependency property page with its delegate map.</summary>
[StructLayout(LayoutKind.Sequential, Size = 512)]
public unsafe struct CPagePropSeqDep
{
	public sealed class delegate_proxy_type
	{
		public readonly IntPtr Target;
		/// <summary>
		/// This proxy keeps only its target and declares no handler methods, so unlike a delegate
		/// map's proxy it forwards no event to the page.
		/// </summary>
		public delegate_proxy_type(CPagePropSeqDep* pNativeTarget) { Target = (IntPtr)pNativeTarget; }
	}
}

/// <summary>Holds the WinForms control of a control site (MFC's managed events helper).</summary>
public class CWinFormsEventsHelper
{
	public Control m_pControl;
	public CWinFormsEventsHelper(Control control) { m_pControl = control; }
}

namespace Microsoft.VisualC.MFC
{
	/// <summary>MFC control site; the events helper's handle is at 240.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 256)]
	public struct CWinFormsControlSite { [FieldOffset(240)] public IntPtr m_gcEventHelper; }
	[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CWinFormsView { }
	[StructLayout(LayoutKind.Sequential, Size = 128)] public struct dg { }
	[StructLayout(LayoutKind.Sequential, Size = 64)] public struct bk { }
	[StructLayout(LayoutKind.Sequential, Size = 16)] public struct CControlCreationInfoEx { }
}

namespace ATL
{
	/// <summary>Native string (CStringW): a handle into the stand-in's text table.</summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)] public struct v { public int Handle; }
	[StructLayout(LayoutKind.Sequential, Size = 4)] public struct at { public int Handle; }
	[StructLayout(LayoutKind.Sequential, Size = 8)] public struct CRegKey { public int m_hKey; }
}

namespace msclr.delegate_map.@internal
{
	[StructLayout(LayoutKind.Sequential, Size = 8)] public struct bo { }
	[StructLayout(LayoutKind.Sequential, Size = 8)] public struct di { }
}

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 28)] public struct dr { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] public struct exception { }
	[StructLayout(LayoutKind.Sequential, Size = 12)] public struct runtime_error { }
}

namespace sflex
{
	[StructLayout(LayoutKind.Sequential, Size = 64)] public struct SFLMDIFrameWndEx { }
}

/// <summary>UI manager of the frame and its development modes.</summary>
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct CUIManager
{
	public enum DEVELOP_TP
	{
		DEVELOP_NONE, DEVELOP_AUTOMATIC, DEVELOP_COLUMN, DEVELOP_SATIN, DEVELOP_RUNNING_STITCH, DEVELOP_COLOR_CHANGE,
		DEVELOP_SETTING, DEVELOP_BOX, DEVELOP_COLUMN_LIST, DEVELOP_SATIN_LIST, DEVELOP_MANUAL
	}
}

/// <summary>Design document: flags at 684, 1216, 1588.</summary>
[StructLayout(LayoutKind.Sequential, Size = 2048)]
public struct CEmbDoc { public enum TIPO_RICALCOLO { RICALCOLO_0, RICALCOLO_1, RICALCOLO_2 } }

public struct CEmbObjectShape { public enum INTERNALTYPE { ONLY_APPEARANCE, MATERIAL_SHAPE, CONTOUR_SHAPE, COMPLETE_SHAPE, SHAPE_ANYWAY } }
[StructLayout(LayoutKind.Sequential, Size = 64)]
public struct CEmbObjectEntity { public enum PAC_TP { PAC_0, PAC_1, PAC_2, PAC_3, PAC_4, PAC_5, PAC_6 } }
public enum PAGES { PAGE_NONE }

public struct CDataColorsSequinList { [StructLayout(LayoutKind.Sequential, Size = 16)] public struct CDataColorsSequin { } }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct CObList { [StructLayout(LayoutKind.Sequential, Size = 12)] public struct CNode { } }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct bs { [StructLayout(LayoutKind.Sequential, Size = 12)] public struct CAssoc { } }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct dy { [StructLayout(LayoutKind.Sequential, Size = 12)] public struct CAssoc { } }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct jc { [StructLayout(LayoutKind.Sequential, Size = 12)] public struct CNode { } }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct jd { [StructLayout(LayoutKind.Sequential, Size = 12)] public struct CNode { } }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct je { [StructLayout(LayoutKind.Sequential, Size = 12)] public struct CNode { } }

[StructLayout(LayoutKind.Sequential, Size = 64)] public struct CWorkState { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct av { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct aw { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct w { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct au { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct bl { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct bm { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct bn { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct bp { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct bq { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct br { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct dj { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct du { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct dw { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct dx { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct dz { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct iu { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct iv { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct iz { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct ja { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct jb { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct jj { }
[StructLayout(LayoutKind.Sequential, Size = 32)] public struct CSaveAsInterface { }
[StructLayout(LayoutKind.Sequential, Size = 40)] public struct CBrowserWpf { }
[StructLayout(LayoutKind.Sequential, Size = 24)] public struct CRuntimeClass { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct AFX_MSGMAP { }
[StructLayout(LayoutKind.Sequential, Size = 512)] public struct CPaneDialog_ { }
[StructLayout(LayoutKind.Sequential, Size = 512)] public struct CPaneDialogText { }
[StructLayout(LayoutKind.Sequential, Size = 512)] public struct CPaneDialogMotifonCurve { }
[StructLayout(LayoutKind.Sequential, Size = 512)] public struct CPaneDialogBackground { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct PROPERTY_PAGES { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct tagRECT { public int left, top, right, bottom; }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct CRect { public int left, top, right, bottom; }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct CRectFlo { public float left, top, right, bottom; }
/// <summary>
/// Windows fills these sizes with real fields: WINDOWPOS with two window handles, position, size
/// and flags, NMHDR with the sender's handle, id and code, and MINMAXINFO with five POINT members.
/// Here only the sizes are kept and no field is declared, so the contents can be reached only by
/// offset.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct tagWINDOWPOS { }
[StructLayout(LayoutKind.Sequential, Size = 12)] public struct tagNMHDR { }
[StructLayout(LayoutKind.Sequential, Size = 40)] public struct tagMINMAXINFO { }
[StructLayout(LayoutKind.Sequential, Size = 4)] public struct __POSITION { }
[StructLayout(LayoutKind.Sequential, Size = 64)] public struct CToolManager { }
[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CPropertyPage { }
[StructLayout(LayoutKind.Sequential, Size = 512)] public struct CPropertySheet { }
[StructLayout(LayoutKind.Sequential, Size = 512)] public struct CMFCPropertySheet { }
[StructLayout(LayoutKind.Sequential, Size = 512)] public struct CPSheetEntityProperties { }
[StructLayout(LayoutKind.Sequential, Size = 512)] public struct CPageEmbroideryDataInfo { }
[StructLayout(LayoutKind.Sequential, Size = 512)] public struct CPagePropBorers { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct CPtrList { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct CFastList { }
[StructLayout(LayoutKind.Sequential, Size = 28)] public struct CStringArray { }
[StructLayout(LayoutKind.Sequential, Size = 64)] public struct CUndo { }
/// <summary>A design view: keeps the zoom scale that eae sets.</summary>
[StructLayout(LayoutKind.Sequential, Size = 512)] public struct CEmbView { public float Scale; }
[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CEmbObjectEmbr { }
[StructLayout(LayoutKind.Sequential, Size = 64)] public struct CEmbObjectBase { }
[StructLayout(LayoutKind.Sequential, Size = 64)] public struct CEmbObjectStitch { }
[StructLayout(LayoutKind.Sequential, Size = 64)] public struct CEmbDC { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct CEmbDCPtr { }
[StructLayout(LayoutKind.Sequential, Size = 128)] public struct CDvlDataSequin_Area { }
[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CDialog { }
[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CDialogHelpNotFound { }
[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CDialogStitchesInShape { }
[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CDialogInitNeedle { }
[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CFindReplace { }
[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CInsShapesInclToolBar { }
[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CNameDropContainer { }
[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CRealSpin { }
[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CBasePane { }
[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CDockablePane { }
[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CBaseTabbedPane { }
[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CFrameWnd { }
[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CMDIFrameWndEx { }
[StructLayout(LayoutKind.Sequential, Size = 256)] public struct CWinApp { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct CDC { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct CObject { }
[StructLayout(LayoutKind.Sequential, Size = 64)] public struct CArchive { }
[StructLayout(LayoutKind.Sequential, Size = 16)] public struct CDataExchange { }
[StructLayout(LayoutKind.Sequential, Size = 64)] public struct CCreateContext { }
[StructLayout(LayoutKind.Sequential, Size = 8)] public struct CWaitCursor { }
