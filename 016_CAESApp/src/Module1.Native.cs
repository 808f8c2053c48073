// Joins Module1's functions to the native half of the main program (stubs/NativeMainFrame stands in for it):
// the functions the native code calls come from its base classes, and the <Module> names under which
// Module1.Windows.cs calls the CDotNetView functions of Module1.Bridges.cs point at those functions (each is
// compiled once).
using System.Windows.Forms;

internal unsafe partial class Module1 : NativeMainProgram
{
    static CDotNetView* View(int b) { return (CDotNetView*)b; }
    internal static void ciu(int b, ATL.v* Title) { SetTitle(View(b), Title); }
    internal static void civ(int b, bool Visible) { SetPanelTitleVisible(View(b), Visible); }
    internal static void ciw(int b, bool Visible) { SetPanelButtonsVisible(View(b), Visible); }
    internal static void cix(int b, ATL.v* FileName) { AddOpenDocument(View(b), FileName); }
    internal static void ciy(int b, ATL.v* FileName) { RemoveOpenDocument(View(b), FileName); }
    internal static void cja(int b, ATL.v* Text, int ID) { AddState(View(b), Text, ID); }
    internal static void cjb(int b) { DeleteStates(View(b)); }
    internal static int cjc(int b) { return GetState(View(b)); }
    internal static void cjd(int b) { AssignDataSourceState(View(b)); }
    internal static bool cje(int b, int ID) { return ExistState(View(b), ID); }
    internal static void cjf(int b, int ID) { SelectState(View(b), ID); }
    internal static void cjm(int b) { SetVisibleGrpCurrentSystem(View(b)); }
    internal static void cjn(int b, ATL.v* Text) { SetCurrentSystem(View(b), Text); }
    internal static void cjy(int b, CWnd* pwnd) { SetMainWnd(View(b), pwnd); }
    internal static void cjz(int b, CCmdUI* pcmdui) { SetDummyCmdUI(View(b), pcmdui); }
    internal static void cka(int b) { TabPgUpdateUI(View(b)); }
    internal static void ckb(int b, ATL.v* Name, bool Enable, bool Check) { UpdateUiControl(View(b), Name, Enable, Check); }
    internal static void ckc(int b, ATL.v* Name, bool Enable) { EnableUiControl(View(b), Name, Enable); }
    internal static void ckd(int b, ATL.v* Name, bool Check) { SetCheckUiControl(View(b), Name, Check); }
    // ckg hooks the controls within what it is given: a tab page's group, and each control inside it.
    internal static void ckg(CDotNetView* b, Control mainCntrl)
    {
        HookControlEvents(b, mainCntrl);
        foreach (Control c in mainCntrl.Controls)
            ckg(b, c);
    }

    // The frame's handlers (Module1.MainFrameCommands.cs, Module1.ToolsAndPropertySheet.cs) pass the ribbon pane
    // and the property sheet as the 32-bit values they read from the frame.
    internal static void cmu(int b, ATL.v* Name, int Enable, int Check) { cmu((CDotNetWnd*)b, Name, Enable, Check); }
    internal static void cmv(int b, ATL.v* Name, int Enable) { cmv((CDotNetWnd*)b, Name, Enable); }
    internal static void cmw(int b, ATL.v* Name, int Check) { cmw((CDotNetWnd*)b, Name, Check); }
    internal static ATL.v* cmx(int b, uint id) { return cmx((CDotNetWnd*)b, id); }
    internal static void dsk(int b, PAGES Page, int Calculate) { dsk((CPSheetEntityProperties*)b, Page, Calculate); }

    // CWinFormsControl<ImagePicker>::GetControl: the control of the site.
    internal static M3CustomControls.ImagePicker cie(Microsoft.VisualC.MFC.CWinFormsControlSite* site) { return (M3CustomControls.ImagePicker)GetSiteControl(site); }
}

namespace CAESApp
{
    partial class Module1 : MainProgram
    {
    }
}

// 007's assembly is M3DeviceR; Module1.Windows.cs names it in a using directive, but its classes are in the global
// namespace, so this namespace holds nothing.
namespace M3DeviceR { }
