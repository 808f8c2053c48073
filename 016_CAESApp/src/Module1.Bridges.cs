/*
 * Lets native view, dialog and browser objects reach managed objects: each native object keeps a
 * GCHandle in a slot at a fixed byte offset, and groups of helpers allocate that handle with a
 * null target, point it at a managed object, read it back and release it. Accessor methods turn a
 * native pointer into its managed peer through those helpers, pass ATL string arguments through
 * dzk into new managed strings, and forward the call, mapping bool results to 1 or 0 for the
 * native side. Most CDotNetView methods find the ribbon control through the view's control site
 * and skip their work, or return 0 or false, when no ribbon is hosted; a few assume the ribbon
 * exists. InitRibbonEvents wires ribbon menu items, tab-page controls and commands to a lazily
 * created delegate proxy. OnCommandDataChanged maps a command name either to a ribbon state or to
 * a command message posted to the main window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.VisualC.MFC;
using M3CustomControls;
using Security_BELLARIO;

using EvvaRio;

internal partial class Module1
{
    //******BrowserWpf***********
    internal static unsafe EmbroideryRequest.EmbrRequest GetOldCodeRequest(CBrowserWpf* b)
    {
        // Reads the BrowserWpf through the GCHandle slot 32 bytes into the native object and
        // returns its OldCodeRequest. The slot must already hold a target set by SetBrowserRoot;
        // otherwise GetBrowserRoot returns null and the property access throws.
        unsafe
        {
            EmbroideryRequest.EmbrRequest tempOldCodeRequest = GetBrowserRoot((w*)((byte*)b + 32)).OldCodeRequest;
            return tempOldCodeRequest;
        }
    }

    internal static unsafe void SendMail(CBrowserWpf* b, ATL.v* FilePath)
    {
        // Copies the ATL path through dzk into a managed string before calling SendMail on the
        // BrowserWpf at offset 32, so the managed side holds its own string and not the native
        // buffer.
        unsafe
        {

            string tmpStr = new string(dzk((ATL.at*)FilePath));
            GetBrowserRoot((w*)((byte*)b + 32)).SendMail(tmpStr);
        }
    }

    /// <summary>
    /// Allocates a normal GCHandle whose target is null and writes it into the first pointer-sized
    /// slot at b, then returns b unchanged. The slot stays usable by SetBrowserRoot and
    /// GetBrowserRoot until FreeBrowserRoot runs.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe w* InitBrowserRoot(w* b)
    {
        unsafe
        {
            IntPtr ptr = (IntPtr)GCHandle.Alloc(null);
            *(void**)b = ptr.ToPointer();

            return b;
        }
    }

    /// <summary>
    /// Turns the stored pointer back into its GCHandle, frees it and nulls the slot, so later reads
    /// see zero and not a released handle. Pair each call with exactly one InitBrowserRoot.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeBrowserRoot(w* b)
    {
        unsafe
        {
            IntPtr handle = new IntPtr(*(void**)b);

            GCHandle gch = (GCHandle)handle;
            gch.Free();
            *(void**)b = null;
        }
    }

    /// <summary>
    /// Retargets the existing handle instead of allocating a new one, so the slot's value stays the
    /// same while the managed BrowserWpf it refers to changes. A normal handle keeps t reachable
    /// until it is replaced or the handle is freed.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe w* SetBrowserRoot(w* b, ArchiveWpf.BrowserWpf t)
    {
        unsafe
        {
            IntPtr handle = new IntPtr(*(void**)b);

            GCHandle gch = (GCHandle)handle;
            gch.Target = t;

            return b;

        }
    }

    /// <summary>
    /// Casts the handle's target back to BrowserWpf. While only InitBrowserRoot has run, the target
    /// is null and callers get null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe ArchiveWpf.BrowserWpf GetBrowserRoot(w* b)
    {
        unsafe
        {
            IntPtr handle = new IntPtr(*(void**)b);

            GCHandle gch = (GCHandle)handle;

            ArchiveWpf.BrowserWpf bWpf = (ArchiveWpf.BrowserWpf)gch.Target;
            return bWpf;
        }
    }

    //******CSaveAsInterface***********
    internal static unsafe int GetIsSaveInDatabase(CSaveAsInterface* b)
    {
        // Maps the managed bool to 1 or 0 for the native caller. The SaveAsInterface is found
        // through the handle slot 24 bytes into CSaveAsInterface.
        unsafe
        {
            int tempIsSaveInDatabase = GetSaveAsRoot((av*)((byte*)b + 24)).IsSaveInDatabase ? 1 : 0;
            return tempIsSaveInDatabase;
        }
    }

    /// <summary>
    /// Any nonzero value counts as true here: 1 and -1 both set IsSaveInDatabase, and only 0 clears
    /// it.
    /// </summary>
    internal static unsafe void SetIsSaveInDatabase(CSaveAsInterface* b, int IsSaveInDatabase)
    {
        unsafe
        {
            bool tmpLong = IsSaveInDatabase != 0 ? true : false;
            GetSaveAsRoot((av*)((byte*)b + 24)).IsSaveInDatabase = tmpLong;
        }
    }

    internal static unsafe SaveAs.SaveDialog.CommonVersion GetCommonVersSave(CSaveAsInterface* b)
    {
        unsafe
        {
            // Returns the CommonVersSave value directly from the SaveAsInterface at offset 24.
            SaveAs.SaveDialog.CommonVersion tempCommonVersSave = GetSaveAsRoot((av*)((byte*)b + 24)).CommonVersSave;
            return tempCommonVersSave;
        }
    }

    internal static unsafe void SetCommonVerList(CSaveAsInterface* b, au* List)
    {
        unsafe
        {
            // Builds a fresh List<string> from the native array and assigns it whole, replacing
            // the list the SaveAsInterface held. A count of 0 assigns an empty list.
            System.Collections.Generic.List<string> CommonVerList = new System.Collections.Generic.List<string>();

            // The element count is read 8 bytes into List on every pass, and the element base
            // pointer 4 bytes in. Elements are 4 bytes apart, so with a count of 3 the items sit
            // at base+0, base+4 and base+8.
            for (int i = 0; i < *(int*)((byte*)List + 8); ++i)
            {
                ATL.v* item = null;
                // Rechecks i against the count as read at this moment. Out of range,
                // AfxThrowInvalidArgException is called instead of forming an item pointer.
                if (i >= 0 && i < *(int*)((byte*)List + 8))
                    item = (ATL.v*)(*(byte**)((byte*)List + 4) + i * 4);
                else
                    AfxThrowInvalidArgException();

                // Each item is passed through dzk into a new string, so the list keeps no
                // reference to native memory.
                CommonVerList.Add(new string(dzk((ATL.at*)item)));
            }

            GetSaveAsRoot((av*)((byte*)b + 24)).CommonVerList = CommonVerList;
        }
    }

    internal static unsafe void SetDatabaseOptEnabled(CSaveAsInterface* widget, int Enable)
    {
        unsafe
        {
            // Unlike SetIsSaveInDatabase, only exactly 1 enables the option: Enable = 1 gives
            // true, while 0, 2 or -1 all give false.
            bool tmpEnable = Enable == 1 ?true : false;
            GetSaveAsRoot((av*)((byte*)widget + 24)).DatabaseOptEnabled = tmpEnable;
        }
    }

    internal static unsafe int ShowSaveDialog(CSaveAsInterface* b)
    {
        unsafe
        {
            // Hands the dialog the EmbrRequest from the handle slot 28 bytes in, next to the
            // SaveAsInterface slot at 24, with false as the second argument. Returns 1 when the
            // dialog reports true, else 0.
            int tempShowSaveDialog = GetSaveAsRoot((av*)((byte*)b + 24)).ShowSaveDialog(GetEmbrRequestRoot((aw*)((byte*)b + 28)), false) ? 1 : 0;
            return tempShowSaveDialog;
        }
    }

    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe av* InitSaveAsRoot(av* b)
    {
        // Follows the same pattern as InitBrowserRoot, but the handle is written as a 32-bit int.
        // FreeSaveAsRoot, SetSaveAsRoot and GetSaveAsRoot read it back as an int to match.
        unsafe
        {
            IntPtr ptr = (IntPtr)GCHandle.Alloc(null);
            *(int*)b = (int)ptr;

            return b;
        }
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeSaveAsRoot(av* b)
    {
        unsafe
        {
            // Frees the handle and zeroes the int slot; after this the slot no longer names a
            // handle for Set or Get.
            IntPtr handle = new IntPtr(*(int*)b);
            GCHandle gch = (GCHandle)handle;
            gch.Free();
            *(int*)b = 0;
        }
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe av* SetSaveAsRoot(av* b, SaveAs.SaveAsInterface t)
    {
        unsafe
        {
            // Keeps the same handle and swaps its target to t, so the int stored in the slot does
            // not change.
            IntPtr handle = new IntPtr(*(int*)b);
            GCHandle gch = (GCHandle)handle;
            gch.Target = t;

            return b;
        }
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe SaveAs.SaveAsInterface GetSaveAsRoot(av* b)
    {
        unsafe
        {
            // Returns null while no SaveAsInterface has been set. In that case the
            // CSaveAsInterface accessors above throw on member access.
            IntPtr handle = new IntPtr(*(int*)b);
            GCHandle gch = (GCHandle)handle;

            SaveAs.SaveAsInterface sI = (SaveAs.SaveAsInterface)gch.Target;
            return sI;
        }
    }

    //******CEmbroideryRequestInterface***********
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe aw* InitEmbrRequestRoot(aw* b)
    {
        // Allocates the EmbrRequest handle with a null target and stores it as an int, matching
        // the int reads in FreeEmbrRequestRoot, SetEmbrRequestRoot and GetEmbrRequestRoot.
        unsafe
        {
            IntPtr ptr = (IntPtr)GCHandle.Alloc(null);
            *(int*)b = (int)ptr;

            return b;
        }
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe void FreeEmbrRequestRoot(aw* b)
    {
        unsafe
        {
            // Frees the handle and zeroes the slot; pair each call with one InitEmbrRequestRoot.
            IntPtr handle = new IntPtr(*(int*)b);

            GCHandle gch = (GCHandle)handle;
            gch.Free();
            *(int*)b = 0;
        }
    }

    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe aw* SetEmbrRequestRoot(aw* b, EmbroideryRequest.EmbrRequest t)
    {
        unsafe
        {
            // Retargets the handle to t; ShowSaveDialog later reads this target through
            // GetEmbrRequestRoot.
            IntPtr handle = new IntPtr(*(int*)b);

            GCHandle gch = (GCHandle)handle;
            gch.Target = t;

            return b;
        }
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe EmbroideryRequest.EmbrRequest GetEmbrRequestRoot(aw* b)
    {
        unsafe
        {
            // Returns null until SetEmbrRequestRoot has run, and ShowSaveDialog then passes that
            // null on to the dialog.
            IntPtr handle = new IntPtr(*(int*)b);

            GCHandle gch = (GCHandle)handle;

            EmbroideryRequest.EmbrRequest sI = (EmbroideryRequest.EmbrRequest)gch.Target;
            return sI;
        }
    }
    
    //******CWinFormsView***********
    internal static unsafe void OnDrawWinFormsView(CWinFormsView* b, CDC* NatTarget)
    {
        unsafe
        {      
        }
    }

    internal static unsafe System.Windows.Forms.Control GetSiteControl(CWinFormsControlSite* b)
    {
        unsafe
        {
            System.Windows.Forms.Control iVal = null;
            // The control comes from the events helper whose handle sits 240 bytes into the site.
            CWinFormsEventsHelper tmpCWinFormsEventsHelper = DerefEventsHelper((bm*)((byte*)b + 240));
            iVal = tmpCWinFormsEventsHelper.m_pControl;

            // Both the helper and the control must be non-null; otherwise
            // AfxThrowInvalidArgException is called rather than returning null.
            if(GetEventsHelper((bm*)((byte*)b + 240)) == null || iVal == null)
                AfxThrowInvalidArgException();

            return iVal;
        }
    }
    
    //******CWinFormsControlSite***********
    internal static unsafe void ForwardToWnd(Microsoft.VisualC.MFC.bk* b)
    {
        unsafe
        {
            // Passes b on to eam, reinterpreted as a CWnd pointer.
            eam((CWnd*)b);
        }
    }

    internal static unsafe CRuntimeClass* GetRuntimeClass()
    {
        unsafe
        {
            return eal();
        }
    }
    //******CDotNetView***********

    internal static unsafe void SetZoomScale(CDotNetView* b, float Scale)
    {
        unsafe
        {
            // Every ribbon wrapper below has this shape: GetRibbon is evaluated once for the null
            // test and again for the call. When no ribbon is hosted, the call is skipped silently.
            if(GetRibbon(b) != null)
                GetRibbon(b).SetZoomScale(Scale);
        }
    }

    internal static unsafe void AddRecentFile(CDotNetView* b, ATL.v* File)
    {
        
        unsafe
        {
            // Here the string is converted before the ribbon check, whereas AddState,
            // SelectColorNeedle and SetCurrentSystem convert only once a ribbon exists.
            string tmpStr = new string(dzk((ATL.at*)File));
            if (GetRibbon(b) != null)
                GetRibbon(b).AddRecentFile(tmpStr);
        }
    }
    internal static unsafe void SetTitle(CDotNetView* b, ATL.v* Title)
    {
        unsafe
        {
            string tmpStr = new string(dzk((ATL.at*)Title));

            if (GetRibbon(b) != null)
                GetRibbon(b).SetTitle(tmpStr);
        }
    }
    internal static unsafe void SetPanelTitleVisible(CDotNetView* b, [MarshalAs(UnmanagedType.U1)] bool Visible)
    {
        unsafe
        {
            if (GetRibbon(b) != null)
                GetRibbon(b).SetPanelTitleVisible(Visible);
        }
    }
    internal static unsafe void SetPanelButtonsVisible(CDotNetView* b, [MarshalAs(UnmanagedType.U1)] bool Visible)
    {
        unsafe
        {
            if (GetRibbon(b) != null)
                GetRibbon(b).SetPanelButtonsVisible(Visible);
        }
    }
    internal static unsafe void AddOpenDocument(CDotNetView* b, ATL.v* FileName)
    {
        unsafe
        {
            string tmpStr = new string(dzk((ATL.at*)FileName));
            if (GetRibbon(b) != null)
                GetRibbon(b).AddOpenDocument(tmpStr);
        }
    }
    internal static unsafe void RemoveOpenDocument(CDotNetView* b, ATL.v* FileName)
    {
        unsafe
        {
            string tmpStr = new string(dzk((ATL.at*)FileName));
            if (GetRibbon(b) != null)
                GetRibbon(b).RemoveOpenDocument(tmpStr);
        }
    }

    internal static unsafe void AddState(CDotNetView* b, ATL.v* Text, int ID)
    {
        unsafe
        {
            string tmpStr;
            if (GetRibbon(b) != null)
            {
                // Text is converted only when a ribbon exists, so a missing ribbon skips the
                // string copy too.
                tmpStr = new string(dzk((ATL.at*)Text));
                GetRibbon(b).AddState(tmpStr, ID);
            }
        }
    }
    internal static unsafe void DeleteStates(CDotNetView* b)
    {
        unsafe
        {
            if (GetRibbon(b) != null)
                GetRibbon(b).DeleteStates();
        }
    }

    internal static unsafe int GetState(CDotNetView* b)
    {
        unsafe
        {
            // Defaults to 0, so a view without a ribbon reports state 0.
            int t = 0;

            if (GetRibbon(b) != null)
                t = GetRibbon(b).GetState();

            return t;
        }
    }
    internal static unsafe void AssignDataSourceState(CDotNetView* b)
    {
        unsafe
        {
            if (GetRibbon(b) != null)
                GetRibbon(b).AssignDataSource_State();
        }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ExistState(CDotNetView* b, int ID)
    {
        unsafe
        {
            // Reports false when no ribbon is hosted, so callers cannot tell a missing ribbon from
            // a missing state ID.
            bool result = false;

            if (GetRibbon(b) != null)
                result = GetRibbon(b).ExistState(ID);

            return result;
        }
    }

    internal static unsafe void SelectState(CDotNetView* b, int ID)
    {
        unsafe
        {
            if (GetRibbon(b) != null)
                GetRibbon(b).SelectState(ID);
        }
    }

    internal static unsafe void AddColorNeedle(CDotNetView* b, int RGBColor, int ID)
    {
        unsafe
        {
            // RGBColor is forwarded as the raw int from native code, with no conversion.
            if (GetRibbon(b) != null)
                GetRibbon(b).AddColorNeedle(RGBColor, ID);
        }
    }
    internal static unsafe void DeleteColorNeedle(CDotNetView* b)
    {
        unsafe
        {
            if (GetRibbon(b) != null)
                GetRibbon(b).DeleteColorNeedle();
        }
    }

    internal static unsafe void SelectColorNeedle(CDotNetView* b, int ID, ATL.v* Text)
    {
        unsafe
        {
            string tmpStr;
            if (GetRibbon(b) != null)
            {
                tmpStr = new string(dzk((ATL.at*)Text));
                GetRibbon(b).SelectColorNeedle(ID, tmpStr);
            }
        }
    }
    internal static unsafe int GetCurrentColorNeedle(CDotNetView* b)
    {
        unsafe
        {
            // Like GetState, yields 0 when no ribbon is hosted.
            int t = 0;

            if (GetRibbon(b) != null)
                t = GetRibbon(b).GetCurrentColorNeedle();

            return t;
        }
    }
    internal static unsafe void RestoreRecentColors(CDotNetView* b)
    {
        unsafe
        {
            if (GetRibbon(b) != null)
                GetRibbon(b).RestoreRecentColors();
        }
    }
    internal static unsafe void DeleteRecentColors(CDotNetView* b)
    {
        unsafe
        {
            if (GetRibbon(b) != null)
                GetRibbon(b).DeleteRecentColors();

        }
    }
    internal static unsafe void SetVisibleGrpCurrentSystem(CDotNetView* b)
    {
        unsafe
        {
            if (GetRibbon(b) != null)
                GetRibbon(b).SetVisibleGrpCurrentSystem();
        }
    }

    internal static unsafe void SetCurrentSystem(CDotNetView* b, ATL.v* Text)
    {
        unsafe
        {
            string tmpStr;
            if (GetRibbon(b) != null)
            {
                tmpStr = new string(dzk((ATL.at*)Text));
                GetRibbon(b).SetCurrentSystem(tmpStr);
            }

            
        }
    }

    internal static unsafe void CloseParentForm(CDotNetView* b, System.Object Sender, System.EventArgs e)
    {
        unsafe
        {
            
            ((Form)((System.Windows.Forms.Button)Sender).Parent).Close();
        }
    }

    internal static unsafe void CloseDialogForm(CDotNetView* b)
    {
        unsafe
        {
            // Works on the value held 284 bytes into the view. When cky yields non-null, the ckz
            // result is closed as a Form and the cky result is then disposed, so Close always
            // happens before Dispose.
            if (cky((bp*)((byte*)b + 284)) != null)
            {
                ((Form)ckz((bp*)((byte*)b + 284))).Close();
                System.IDisposable disposing = cky((bp*)((byte*)b + 284));
                if (disposing != null)
                    disposing.Dispose();
            }
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ConfirmOperation(CDotNetView* b, ATL.v* Text)
    {
        unsafe
        {
            System.String tmpStr = new string(dzk((ATL.at*)Text));

            bool result = false;
            // When ConfirmOp.IsActive() is false, the operation is confirmed without any dialog.
            // The method therefore returns false only when the dialog was shown and closed with
            // something other than OK.
            if (Security_BELLARIO.ConfirmOp.IsActive())
            {
                // Each call hands a new ConfirmOp to clc for the slot 288 bytes into the view. The
                // form used for the title and for ShowDialog comes from cld on that same slot.
                clc((bq*)((byte*)b + 288), new Security_BELLARIO.ConfirmOp());
                ((Form)cld((bq*)((byte*)b + 288))).Text = tmpStr;
                // ShowDialog is modal, so the native caller blocks here until the dialog closes.
                // Any result other than OK, such as Cancel, leaves result false.
                DialogResult res = ((Form)cld((bq*)((byte*)b + 288))).ShowDialog();
                if (res == DialogResult.OK)
                    result = true;      
            }
            else result = true;

            return result;
        }
    }

    //*********************************
    internal static unsafe EvvaRioControl GetRibbon(CDotNetView* b)
    {
        unsafe
        {
            CWinFormsControlSite* ctrlSite;
            System.Windows.Forms.Control ctrl = null;
            // The control site pointer is read 236 bytes into the view (128 + 108). A null site
            // yields a null ribbon, which the null-checking wrappers above rely on.
            ctrlSite = *(CWinFormsControlSite**)((byte*)b + 128 + 108);
            ctrl = null;

            if (ctrlSite != null)
                ctrl = GetSiteControl(ctrlSite);
            
            // The cast lets null through as null, but a hosted control of another type throws
            // InvalidCastException.
            EvvaRioControl evvaRio = (EvvaRioControl)ctrl;

            return evvaRio;
        }
    }
    internal static unsafe void SetMainWnd(CDotNetView* b, CWnd* pwnd)
    {
        unsafe
        {
            EvvaRioControl evvaRio = null;
            evvaRio = GetRibbon(b);
            // Unlike most wrappers above, there is no ribbon null check here, so call this only
            // once a ribbon control is hosted. The window pointer is passed on untyped.
            evvaRio.SetMainWnd((void*)pwnd);
        }
    }
    internal static unsafe void SetDummyCmdUI(CDotNetView* b, CCmdUI* pcmdui)
    {
        unsafe
        {
            EvvaRioControl evvaRio = null;
            evvaRio = GetRibbon(b);
            // Also requires a hosted ribbon; the CCmdUI pointer is passed on as void*.
            evvaRio.SetDummyCmdUI((void*)pcmdui);
        }
    }
    internal static unsafe void TabPgUpdateUI(CDotNetView* b)
    {
        unsafe
        {
            EvvaRioControl evvaRio = null;
            evvaRio = GetRibbon(b);
            // Checks for the ribbon, so calling this before a ribbon is hosted does nothing.
            if (evvaRio != null)
                evvaRio.TabPgUpdateUI();
        }
    }

    internal static unsafe void UpdateUiControl(CDotNetView* b, ATL.v* Name, [MarshalAs(UnmanagedType.U1)] bool Enable, [MarshalAs(UnmanagedType.U1)] bool Check)
    {
        unsafe
        {
            String tmpName;
            EvvaRioControl evvaRio = null;
            evvaRio = GetRibbon(b);
            // The name is converted after fetching the ribbon, and the call requires a hosted
            // ribbon, as do EnableUiControl and SetCheckUiControl.
            tmpName = new string(dzk((ATL.at*)Name));
            evvaRio.UpdateUiControl(tmpName, Enable, Check);
        }
    }
    internal static unsafe void EnableUiControl(CDotNetView* b, ATL.v* Name, [MarshalAs(UnmanagedType.U1)] bool Enable)
    {
        unsafe
        {
            String tmpName;
            EvvaRioControl evvaRio = null;
            evvaRio = GetRibbon(b);
            tmpName = new string(dzk((ATL.at*)Name));
            evvaRio.EnableUiControl(tmpName, Enable);
        }
    }
    internal static unsafe void SetCheckUiControl(CDotNetView* b, ATL.v* Name, [MarshalAs(UnmanagedType.U1)] bool Check)
    {
        unsafe
        {
            String tmpName;
            EvvaRioControl evvaRio = null;
            evvaRio = GetRibbon(b);
            tmpName = new string(dzk((ATL.at*)Name));
            evvaRio.SetCheckUiControl(tmpName, Check);
        }
    }

    internal static unsafe void InitRibbonEvents(CDotNetView* b)
    {
        unsafe
        {
            EvvaRioControl evvaRio = null;
            Elegant.Ui.Ribbon ribbon = null;
            Elegant.Ui.ApplicationMenu appMenu = null;
            IEnumerator tabPages, buttonGroupEnum;
            Elegant.Ui.Control ctrl = null;

            // eag runs on the view before the ribbon is looked up, and the rest assumes a hosted
            // ribbon with its SuperRibbon set. Every handler is added again on a second call, so
            // one call per view keeps each event firing once.
            eag((CWinFormsView*)b);
            evvaRio = GetRibbon(b);
            ribbon = evvaRio.SuperRibbon;
            // A popup that is not an ApplicationMenu becomes null through the as cast, and the
            // whole application-menu block is skipped.
            appMenu = (ribbon.ApplicationButtonPopup as Elegant.Ui.ApplicationMenu);
            
            if(appMenu != null)
            {
                ((Elegant.Ui.RecentDocumentsControl)appMenu.RightPaneControl).ItemClick += new EventHandler<Elegant.Ui.RecentDocumentsControlItemClickEventArgs>(GetDelegateProxy((msclr.delegate_map.@internal.bo*)((byte*)b + 248), b).OpenRecentFile);
                buttonGroupEnum = ((System.Collections.CollectionBase)((Elegant.Ui.PopupMenu)appMenu).Items).GetEnumerator();
                
                // Each application-menu item is hooked by type in HookControlEvents; null entries
                // are passed over.
                while(buttonGroupEnum.MoveNext())
                {
                    ctrl = (Elegant.Ui.Control)buttonGroupEnum.Current;
                    if(ctrl != null)
                        HookControlEvents(b, ctrl);
                }
            }
            
            
            tabPages = ((System.Collections.CollectionBase)ribbon.TabPages).GetEnumerator();

            Elegant.Ui.RibbonTabPage rPage;
            // For each ribbon tab page, every direct child control is passed to ckg together with
            // the view; nested children are not walked here.
            while (tabPages.MoveNext())
            {
                rPage = (Elegant.Ui.RibbonTabPage)tabPages.Current;
                var coll = ((Control)rPage).Controls;
                if (coll != null)
                {
                    for (int et = 0; et < coll.Count; et++)
                        ckg(b, coll[et]);
                }
            }

            // Subscribes to every command in the static CommandManager collection, so commands not
            // placed on this ribbon are hooked as well. Executed goes to the proxy's
            // CommandExecuted and DataChanged to its CommandDataChanged.
            Elegant.Ui.CommandCollection comms = Elegant.Ui.CommandManager.Commands;
            foreach (Elegant.Ui.Command comm in comms)
            {
                comm.Executed += new Elegant.Ui.CommandExecutedEventHandler(GetDelegateProxy((msclr.delegate_map.@internal.bo*)((byte*)b + 248), b).CommandExecuted);
                comm.DataChanged += new Elegant.Ui.CommandDataEventHandler(GetDelegateProxy((msclr.delegate_map.@internal.bo*)((byte*)b + 248), b).CommandDataChanged);
            }
        }
    }


    internal static unsafe void HookControlEvents(CDotNetView* b, Control mainCntrl)
    {
        unsafe
        {
            Elegant.Ui.NumericUpDown nUpDown = null;

            if (mainCntrl != null)
            {
                // Button, ToggleButton and CheckBox all get the same MouseClick handler, a
                // NumericUpDown gets ValueChanged, and any other control type is left unhooked.
                // The type tests run in this order, so a control matching more than one test gets
                // only the first handler.
                if (mainCntrl is Elegant.Ui.Button)
                    mainCntrl.MouseClick += new MouseEventHandler(GetDelegateProxy((msclr.delegate_map.@internal.bo*)((byte*)b + 248), b).MouseClick);
                else if (mainCntrl is Elegant.Ui.ToggleButton)
                    mainCntrl.MouseClick += new MouseEventHandler(GetDelegateProxy((msclr.delegate_map.@internal.bo*)((byte*)b + 248), b).MouseClick);
                else if (mainCntrl is Elegant.Ui.CheckBox)
                    mainCntrl.MouseClick += new MouseEventHandler(GetDelegateProxy((msclr.delegate_map.@internal.bo*)((byte*)b + 248), b).MouseClick);
                else if (mainCntrl is Elegant.Ui.NumericUpDown)
                {
                    nUpDown = mainCntrl as Elegant.Ui.NumericUpDown;
                    nUpDown.ValueChanged += new EventHandler(GetDelegateProxy((msclr.delegate_map.@internal.bo*)((byte*)b + 248), b).ValueChanged);
                }
            }
        }
    }

    internal static unsafe void OnControlEvent(CDotNetView* b, System.Object sender, System.EventArgs e)
    {
        unsafe
        {
        }
    }

    internal static unsafe void OnValueChanged(CDotNetView* b, System.Object sender, System.EventArgs e)
    {
        unsafe
        {
            Elegant.Ui.Control control = null;

            CWnd* mainWnd = AfxGetMainWnd();
            control = sender as Elegant.Ui.Control;

            // The tag is compared as a string. A control without a Tag, or a sender that is not an
            // Elegant.Ui.Control, yields null and is ignored.
            String tag = (control != null && control.Tag != null) ? control.Tag.ToString() : null;

            if (control != null && tag == "IDC_REALSPIN_VIEW_SCALE")
            {
                Elegant.Ui.NumericUpDown nUpDown = sender as Elegant.Ui.NumericUpDown;
                decimal myDec = nUpDown.Value;
                // The spinner's decimal is narrowed to float (1.5m becomes 1.5f) and passed to eae
                // for the active view, with 0 as the third argument. With no active view, nothing
                // happens.
                float scale = decimal.ToSingle(myDec);

                CEmbView* tmpView = GetActiveView();
                if (tmpView != null)
                    eae(tmpView, scale, 0);

            }
        }
    }

    
    
    internal static unsafe void OnCommandDataChanged(CDotNetView* b, System.Object Sender, Elegant.Ui.CommandDataEventArgs e)
    {
        unsafe
        {          
            // While the ribbon reports LockChanged, command data changes produce no action.
            // Without a ribbon, the check passes and the name mapping below still runs.
            if (GetRibbon(b) != null && GetRibbon(b).LockChanged)
                return;

            CWnd* mainWnd = AfxGetMainWnd();

            
            // The command is chosen by exact, case-sensitive name. A Sender that is not an
            // Elegant.Ui.Command makes the cast throw, and an unlisted name falls through with no
            // action.
            if (((Elegant.Ui.Command)Sender).Name == "ID_EMBROIDERY_SEQUIN")
            {
                // The sequin command posts no message; it selects ribbon state 12 through
                // SelectState, which does nothing without a ribbon.
                SelectState(b, 12);
            }
            else if (((Elegant.Ui.Command)Sender).Name == "ID_DRAW_CURVE")
            {
                // Every other branch posts message 273, Win32's WM_COMMAND, to the window handle
                // read 32 bytes into the main window object, with the command ID as wParam and 0
                // as lParam. PostMessageA queues the message and returns without waiting, so the
                // command runs later on the main window's thread.
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32857u, 0);
            }
            else if (((Elegant.Ui.Command)Sender).Name == "ID_DRAW_ELLIPSE")
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32858u, 0);
            }
            else if (((Elegant.Ui.Command)Sender).Name == "ID_DRAW_RECTANGLE" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32860u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_DRAW_POLYGON" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32859u, 0);
            }            
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_DRAW_OUTLINE" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32862u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_DRAW_TEXT" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32863u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "IDC_SELECTORWORKTOOL" )
            {
                // IDs do not follow the order of the names: ID_DRAW_RECTANGLE posts 32860 while
                // ID_DRAW_POLYGON posts 32859. Check each name-to-ID pair on its own when editing.
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 1094u, 0);
            }            
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_SELECTOR_EXTENDED" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32816u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_SELECTOR_STITCHES" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32817u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_ZOOMBOXIN" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32823u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_ZOOMBOXOUT" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32824u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_ZOOMBOX" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32822u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_SHOWALL" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32826u, 0);
            }   
            else if( ((Elegant.Ui.Command)Sender).Name == "IDC_DIFFERENCESHAPETOOL" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 1683u, 0);
            }   
            else if( ((Elegant.Ui.Command)Sender).Name == "IDC_CONTOURSHAPETOOL" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 1681u, 0);
            }   
            else if( ((Elegant.Ui.Command)Sender).Name == "IDC_INTERSECTIONSHAPETOOL" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 1682u, 0);
            }   
            else if( ((Elegant.Ui.Command)Sender).Name == "IDC_SET_ACTIVE_SHAPE" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 1689u, 0);
            }   
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_IMAGES")
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32914u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_GRID" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32827u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_SNAP" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32909u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_RULERS" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32833u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_EXTSHAPES" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 33075u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_AUTOMATICPAN" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32970u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_PAILLETTES" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32910u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_SHOWASREAL" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32821u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_CONNECTIONS" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32835u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_STITCHES" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32830u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_EMBROIDERY" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32913u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_SHAPES" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32915u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_FRAME" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 33090u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_VIEW_FUNCTION" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32918u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_SELECTOR_3D" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 33077u, 0);
            }               
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_WINDOW_TREEVIEW" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32965u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_WINDOW_STITCHESVIEW" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32975u, 0);
            }
            else if( ((Elegant.Ui.Command)Sender).Name == "ID_WINDOW_AERIALVIEW" )
            {
                PostMessageA(*(HWND__**)((byte*)mainWnd + 32), 273u, 32966u, 0);
            }
        }
    }

    

    [System.Security.SecuritySafeCritical]
    internal static unsafe CWinFormsEventsHelper GetEventsHelper(bm* b)
    {
        unsafe
        {
            // Casts the handle's target to CWinFormsEventsHelper. GetSiteControl uses this result
            // for its null check and DerefEventsHelper's result for the control.
            IntPtr handle = new IntPtr(*(void**)b);

            GCHandle gch = (GCHandle)handle;

            CWinFormsEventsHelper tempCWinFormsEventsHelper = (CWinFormsEventsHelper)gch.Target;
            return tempCWinFormsEventsHelper;
        }
    }

    [System.Security.SecuritySafeCritical]
    internal static unsafe CWinFormsEventsHelper DerefEventsHelper(bm* b)
    {
        unsafe
        {
            // Performs the same handle read and cast as GetEventsHelper.
            IntPtr handle = new IntPtr(*(void**)b);

            GCHandle gch = (GCHandle)handle;

            CWinFormsEventsHelper tempCWinFormsEventsHelper = (CWinFormsEventsHelper)gch.Target;
            return tempCWinFormsEventsHelper;            
        }
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeEventsHelperRoot(bn* b)
    {
        unsafe
        {
            // Frees the events-helper handle and nulls the pointer slot, so the slot no longer
            // names a handle.
            IntPtr handle = new IntPtr(*(void**)b);

            GCHandle gch = (GCHandle)handle;
            gch.Free();
            *(void**)b = null;

        }
    }
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe bl* InitDelegateRoot(bl* b)
    {
        unsafe
        {
            // Follows the same handle pattern as InitBrowserRoot for the delegate slot: a
            // null-target handle stored as a pointer, later freed and nulled by FreeDelegateRoot.
            IntPtr ptr = (IntPtr)GCHandle.Alloc(null);
            *(void**)b = ptr.ToPointer();

            return b;
        }
    }
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeDelegateRoot(bl* b)
    {
        unsafe
        {
            // Frees the handle and nulls the slot; pair each call with one InitDelegateRoot.
            IntPtr handle = new IntPtr(*(void**)b);

            GCHandle gch = (GCHandle)handle;
            gch.Free();
            *(void**)b = null;
        }
    }

    internal static unsafe CDotNetView.delegate_proxy_type GetDelegateProxy(msclr.delegate_map.@internal.bo* b, CDotNetView* pNativeTarget)
    {
        unsafe
        {  
            // The proxy is created lazily: only when cli on the field 4 bytes into the map yields
            // null is clh handed a new delegate_proxy_type built around pNativeTarget. The value
            // returned is always read back through cli after that step, for every caller in
            // InitRibbonEvents and HookControlEvents.
            if (cli((br*)((byte*)b + 4)) == null)
                clh((br*)((byte*)b + 4), new CDotNetView.delegate_proxy_type(pNativeTarget));

            CDotNetView.delegate_proxy_type dot = cli((br*)((byte*)b + 4));
            return dot;
        }
    }
}
