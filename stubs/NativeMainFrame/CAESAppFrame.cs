// Plain stand-in of the native MFC main program's classes as 016_CAESApp's class-style handlers
// (CAESApp/Module1.cs, namespace CAESApp) see them: the application object CAESApp, the main frame
// CMainFrame with its GUI manager, work state, tool manager, view, document, panes and state bar.
// The program itself is not rebuilt: each object only keeps what the handlers read or the host (the example
// or a test) sets or checks; the other calls do nothing. Access rights are granted only by the
// host's own call to CAESApp.Grant; nothing is granted by default.
using System;
using System.Collections.Generic;

namespace ATL
{
	/// <summary>Native string: the text of a command's ribbon element.</summary>
	public class CString
	{
		public string Text;
		public CString(string text) { Text = text; }
		public override string ToString() { return Text; }
	}
}

/// <summary>Tool ids of the native tool manager.</summary>
public class CTool
{
	public enum TOOL
	{
		TOOL_NONE, TOOL_EDIT, TOOL_ZOOM_IN, TOOL_ZOOM_WINDOW, TOOL_STITCH, TOOL_STITCH_ELLIPSE, TOOL_TEXT_1, TOOL_TEXT_2,
		TOOL_LINE, TOOL_FRAME, TOOL_AUTOMATIC, TOOL_COLUMN, TOOL_SATIN, TOOL_RUNNING_STITCH, TOOL_COLOR_CHANGE,
		TOOL_SETTING, TOOL_BOX, TOOL_COLUMN_LIST, TOOL_SATIN_OBJEKT_LIST, TOOL_MANUAL
	}
	public enum HAND
	{
		SIZE_H_NONE, SIZE_H_SELECT, SIZE_H_RHEOSTAT_ZOOM, SIZE_H_SYMBOL_SEL, SIZE_H_OBJECT, SIZE_H_OPTION, SIZE_H_OPTION_WIN,
		SIZE_H_COORD_WIN, SIZE_H_RHEOSTAT_KOMM, SIZE_H_OTHER_INFO_WIN, SIZE_H_TRIM_MARK, SIZE_H_COLOR_WIN, SIZE_H_TEXT
	}
}

/// <summary>Punching states shown by the state bar.</summary>
public class CStateBar
{
	public enum PUNCH_STATE
	{
		PUNCH_NONE, PUNCH_AUTOMATIC, PUNCH_COLUMN, PUNCH_SATIN, PUNCH_RUNNING_STITCH, PUNCH_COLOR_CHANGE, PUNCH_SETTING,
		PUNCH_BOX, PUNCH_COLUMN_LIST, PUNCH_SATIN_LIST, PUNCH_MANUAL
	}
	public void SetState(PUNCH_STATE state) { }
}

/// <summary>Actions of the icon list pane.</summary>
public class CEmbIconList
{
	public enum ACTION { ACTION_NONE, ACTION_OPEN, ACTION_INSERT, ACTION_DELETE, ACTION_EXPORT_USB }
}

namespace CAESApp
{
	/// <summary>MFC application object; the one constructed last is what AfxGetApp returns.</summary>
	public class CWinApp
	{
		public CWinApp() { MainProgram.App = this; }
	}

	/// <summary>The main program's application: access rights and the saved work state.</summary>
	public class CAESApp : CWinApp
	{
		readonly HashSet<int> granted = new HashSet<int>();

		/// <summary>Grants right to this application; only the host calls it.</summary>
		public void Grant(int right) { granted.Add(right); }

		/// <summary>1 when the right was granted, else 0 (the licence data behind it is not here).</summary>
		public int ApplyDataAccessRight(int right, int check) { return granted.Contains(right) ? 1 : 0; }

		public void WorkStateSave() { }
	}

	/// <summary>Native functions that the handlers call directly.</summary>
	public class MainProgram
	{
		public static CWinApp App;
		/// <summary>Threshold for the random access check mode (RAND_MAX + 1 by default: always below).</summary>
		public static int s_nAccessCheckLimit = 32768;
		static readonly Random random = new Random();
		static readonly CObList transfers = new CObList();

		public static CWinApp AfxGetApp() { return App; }
		public static int rand() { return random.Next(32768); }
		public static void InvalidateRect(IntPtr hWnd, object lpRect, int bErase) { }
		public static void DestroyObList(CObList list) { list.m_nCount = 0; }
		public static void HelpSupportShow() { }
		public static CObList GetTransferList() { return transfers; }
		public static void FlushTransferList(CObList list) { }
		public static void DeleteTransferList(CObList list) { list.m_nCount = 0; }
	}

	public class CObList { public int m_nCount; }
	public class CEntityObList : CObList { }
	public class CToolObList : CObList { }

	/// <summary>MFC command user interface: the id of the command whose state is asked for.</summary>
	public class CCmdUI
	{
		public uint m_nID;
		public CCmdUI(uint id) { m_nID = id; }
	}

	public class CWnd { public IntPtr m_hWnd; }

	/// <summary>Ribbon elements of the frame: the state TextSet gave each command (-1: none).</summary>
	public class CGuiManager
	{
		public readonly Dictionary<uint, int[]> States = new Dictionary<uint, int[]>();
		public ATL.CString GetInformation(uint id) { return new ATL.CString(id.ToString()); }
		public void TextSet(ATL.CString element, int enable) { TextSet(element, enable, -1); }
		public void TextSet(ATL.CString element, int enable, int check) { States[uint.Parse(element.Text)] = new[] { enable, check }; }
	}

	/// <summary>Which commands the current work state allows, and which tool each has active.</summary>
	public class CWorkState
	{
		public readonly HashSet<uint> Selectable = new HashSet<uint>();
		public readonly Dictionary<uint, int> Tools = new Dictionary<uint, int>();
		public int GetSelectEntities(uint id) { return Selectable.Contains(id) ? 1 : 0; }
		public int GetToolActually(uint id) { int t; return Tools.TryGetValue(id, out t) ? t : 0; }
	}

	/// <summary>Tool manager: keeps the commands executed and the tool set.</summary>
	public class CToolManager
	{
		public readonly List<int> Commands = new List<int>();
		public CTool.TOOL Tool;
		public void ExecuteCommand(CEmbView view, int command) { Commands.Add(command); }
		public void SetTool(CEmbView view, CTool.TOOL tool, int redraw) { Tool = tool; }
		public void ResetView(CEmbView view) { }
	}

	/// <summary>Design view: zoom factor and the display options read by the handlers.</summary>
	public class CEmbView : CWnd
	{
		public double Zoom = 1;
		public int DataPage, DataDocAttr, DataShadow;
		public int GetDataPage() { return DataPage; }
		public int GetDataDocAttr() { return DataDocAttr; }
		public int GetData_Shadow() { return DataShadow; }
		public void UpdateWindow() { }
		public void OnZoomIn() { Zoom *= 2; }
		public void OnZoomOut() { Zoom /= 2; }
		public void OnZoomAll() { Zoom = 1; }
		public void OnZoomDesign() { Zoom = 1; }
	}

	public class CEmbObjectEmbr { public int m_nShowMarkTrim; }

	public class CEntityManager
	{
		public void RemoveAllEntities() { }
	}

	/// <summary>Design document: entity state and the entity kinds it holds (bit mask).</summary>
	public class CEmbDoc
	{
		public CEmbObjectEmbr EntitiesState;
		public CEntityManager m_pEntityManager = new CEntityManager();
		public int EntityKinds;
		public CEmbObjectEmbr GetEntitiesState() { return EntitiesState; }
		public int EntityObjectListTest(int kind) { return (EntityKinds & kind) != 0 ? 1 : 0; }
		public void ReleaseManager(int redraw) { }
	}

	/// <summary>Hand tool data and the function that applies it to a document.</summary>
	public class CDataFunction
	{
		public CTool.HAND m_hHandTool;
		public static void Sub_Set_H(CEmbDoc doc, CDataFunction data, int redraw) { }
	}

	/// <summary>Dockable pane; m_hWnd is set once the pane's window exists.</summary>
	public class CPaneDialog : CWnd
	{
		public void ShowPane() { }
		public void HidePane() { }
	}

	/// <summary>Text pane: hands out the automatic text settings it holds.</summary>
	public class CPaneDialogText : CPaneDialog
	{
		public int Size, Mode;
		public float CharsSpace;
		public unsafe int GetActionTextAutomat(ATL.CString text, int* size, int* mode, float* charsSpace)
		{
			*size = Size; *mode = Mode; *charsSpace = CharsSpace;
			return text != null && text.Text.Length > 0 ? 1 : 0;
		}
	}

	public class CDataFlowManager
	{
		public void Stop() { }
	}

	public class CPrintPreviewState { }

	public class CMDIFrameWndEx : CWnd
	{
		public static void OnSetPreviewMode(CMDIFrameWndEx frame, int bPreview, CPrintPreviewState state) { }
	}

	/// <summary>The main frame: its members as the handlers use them.</summary>
	public class CMainFrame : CMDIFrameWndEx
	{
		public CGuiManager m_pGuiManager = new CGuiManager();
		public CWorkState m_pWorkState = new CWorkState();
		public CToolManager m_pToolManager = new CToolManager();
		public CEmbView m_pView;
		public CEmbDoc m_pWorkDoc;
		public CStateBar m_pStateBar = new CStateBar();
		public CDataFunction m_pDataFunction = new CDataFunction();
		public CDataFlowManager m_DataFlowManager = new CDataFlowManager();
		public CTool.TOOL m_hCurrentTool;
		public int m_bSB_Toggle, m_bRevision, m_bShowShadow, m_bAppInformation, m_bShowRulers, m_bMarkTrimEnabled;
		public CPaneDialog m_wndPaneAutomatic = new CPaneDialog(), m_wndPaneColumn = new CPaneDialog(), m_wndPaneSatin = new CPaneDialog(),
			m_wndPaneRunningStitch = new CPaneDialog(), m_wndPaneColorChange = new CPaneDialog(), m_wndPaneSetting = new CPaneDialog(),
			m_wndPaneBox = new CPaneDialog(), m_wndPaneColumnList = new CPaneDialog();
		public CPaneDialogText m_wndPaneText = new CPaneDialogText();
		public void GuiSetTool(CUIManager.DEVELOP_TP develop, CTool.TOOL tool) { }
		public void Sub_SetTool(CTool.TOOL tool, int a, int redraw) { m_hCurrentTool = tool; }
		public void IconListAction(CEmbIconList.ACTION action) { }
		public void ExportPng() { }
		public void ExportBmp() { }
		public void RestoreGuiAfterPreview() { }
	}

}
