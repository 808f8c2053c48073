// Plain stand-in of the native MFC main program (not rebuilt): the MFC classes CWnd, CCmdUI and
// CCmdTarget as bare structs, and the main frame functions Module1.WndShapesDlg_CmdMainFrame__*
// that 017_EvvaRio calls. They hand each call to whoever hosts the ribbon (the example or a test)
// through the static events below; nothing else of the main frame is here.
using System;

/// <summary>MFC command target; only its address is passed around.</summary>
public struct CCmdTarget
{
    public IntPtr m_pVtbl;
}

/// <summary>MFC window; m_hWnd is the window handle, at byte 32 as 016's functions read it.</summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size = 64)]
public struct CWnd
{
    [System.Runtime.InteropServices.FieldOffset(0)] public IntPtr m_pVtbl;
    [System.Runtime.InteropServices.FieldOffset(32)] public IntPtr m_hWnd;
}

/// <summary>MFC command user interface: m_nID (byte 4, as 016's functions read it) is the command whose state is asked for.</summary>
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Explicit, Size = 32)]
public struct CCmdUI
{
    [System.Runtime.InteropServices.FieldOffset(4)] public uint m_nID;
    [System.Runtime.InteropServices.FieldOffset(8)] public uint m_nIndex;
}

public static unsafe partial class Module1
{
    /// <summary>Raised for each message sent to the main frame: window, message, wParam, lParam.</summary>
    public static event Action<IntPtr, uint, uint, int> BtnCmdForms;

    /// <summary>Raised when the ribbon asks the main frame to update the state of command id.</summary>
    public static event Action<uint> UpdateCmdUI;

    /// <summary>Sends message to the main frame and returns when it is handled.</summary>
    public static void WndShapesDlg_CmdMainFrame__OnBtnCmdForms(CWnd* pWnd, uint message, uint wParam, int lParam)
    {
        if (BtnCmdForms != null)
            BtnCmdForms((IntPtr)pWnd, message, wParam, lParam);
    }

    /// <summary>Posts message to the main frame; the stand-in hands it on at once, as OnBtnCmdForms does.</summary>
    public static void WndShapesDlg_CmdMainFrame__PostBtnCmdForms(CWnd* pWnd, uint message, uint wParam, int lParam)
    {
        WndShapesDlg_CmdMainFrame__OnBtnCmdForms(pWnd, message, wParam, lParam);
    }

    /// <summary>Lets the main frame's update handler for pCmdUI->m_nID set the command's state.</summary>
    public static void WndShapesDlg_CmdMainFrame__UpdateCmdUI(CCmdUI* pCmdUI, CCmdTarget* pTarget, int bDisableIfNoHndler)
    {
        if (UpdateCmdUI != null)
            UpdateCmdUI(pCmdUI->m_nID);
    }
}
