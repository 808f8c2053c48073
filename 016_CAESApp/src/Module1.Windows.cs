/*
 * Static helpers that work on native objects through raw pointers and fixed int or byte offsets
 * rather than typed fields. Several groups of helpers keep a managed object alive behind a
 * GCHandle whose value sits in the first int of a native block. Those groups need a fixed call
 * order: allocate the empty handle, set its target, read it back, then free it. Other helpers set
 * up a hash table and move uint arrays through a CArchive. The remaining helpers forward calls
 * from a window wrapper, a property page and the main frame to the objects whose pointers are
 * stored in their fields. The frame helpers share state kept in the frame itself: a mode value at
 * int slot 12454, a flag byte at byte offset 49824 and the CUIManager pointer at slot 12415.
 */
using System;
using System.Diagnostics;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows.Forms;
using Microsoft.VisualC;
using M3DeviceR;
using Elegant.Ui;



internal partial class Module1
{
    /// <summary>
    /// Allocates a GCHandle with no target and stores its value in the first int of the block, so
    /// later calls can attach a form without another allocation; must run before ckx, cky or ckw on
    /// the same block.
    /// </summary>
    [DebuggerStepThrough(), SecuritySafeCritical()]
    internal static unsafe bp* ckv(bp* b)
    {
        *((int*)b) = (int)((IntPtr)GCHandle.Alloc(null)).ToPointer();
        return b;
    }

    /// <summary>
    /// Rebuilds the GCHandle from the stored int, frees it and zeroes the slot; calling it again on
    /// the zeroed slot would rebuild a handle from 0.
    /// </summary>
    [DebuggerStepThrough(), SecurityCritical()]
    internal static unsafe void ckw(bp* b)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)b));
        handle.Free();
        *((int*)b) = 0;
    }

    /// <summary>
    /// Attaches the form to the handle allocated earlier by ckv; returns the same block so calls
    /// can be chained.
    /// </summary>
    [DebuggerStepThrough(), SecurityCritical()]
    internal static unsafe bp* ckx(bp* b, Security_BELLARIO.FormWait t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)b));
        handle.Target = t;
        return b;
    }

    /// <summary>
    /// Reads the target back as a FormWait; the cast throws if a different type was attached, and a
    /// handle still without a target yields null.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe Security_BELLARIO.FormWait cky(bp* b)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)b));
        return (Security_BELLARIO.FormWait)handle.Target;
    }

    /// <summary>
    /// Same body as cky: both rebuild the handle from the first int and cast its target.
    /// </summary>
    [SecuritySafeCritical()]
    internal static unsafe Security_BELLARIO.FormWait ckz(bp* b)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)b));
        return (Security_BELLARIO.FormWait)handle.Target;
    }

    /// <summary>
    /// Same allocate-then-attach pattern as ckv, for blocks that hold a ConfirmOp; clc sets the
    /// target, cld reads it, clb frees it.
    /// </summary>
    [DebuggerStepThrough(), SecuritySafeCritical()]
    internal static unsafe bq* cla(bq* b)
    {
        *((int*)b) = (int)((IntPtr)GCHandle.Alloc(null)).ToPointer();
        return b;
    }

    [DebuggerStepThrough(), SecurityCritical()]
    internal static unsafe void clb(bq* b)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)b));
        handle.Free();
        *((int*)b) = 0;
    }

    [DebuggerStepThrough(), SecurityCritical()]
    internal static unsafe bq* clc(bq* b, Security_BELLARIO.ConfirmOp t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)b));
        handle.Target = t;
        return b;
    }

    [SecuritySafeCritical()]
    internal static unsafe Security_BELLARIO.ConfirmOp cld(bq* b)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)b));
        return (Security_BELLARIO.ConfirmOp)handle.Target;
    }

    /// <summary>
    /// Same handle pattern a third time, here holding the managed delegate proxy of the
    /// CDotNetView; clh sets it, cli and clj read it, clg frees it.
    /// </summary>
    [SecuritySafeCritical(), DebuggerStepThrough()]
    internal static unsafe br* clf(br* b)
    {
        *((int*)b) = (int)((IntPtr)GCHandle.Alloc(null)).ToPointer();
        return b;
    }

    [DebuggerStepThrough(), SecurityCritical()]
    internal static unsafe void clg(br* b)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)b));
        handle.Free();
        *((int*)b) = 0;
    }

    [DebuggerStepThrough(), SecurityCritical()]
    internal static unsafe br* clh(br* b, CDotNetView.delegate_proxy_type t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)b));
        handle.Target = t;
        return b;
    }

    [SecuritySafeCritical()]
    internal static unsafe CDotNetView.delegate_proxy_type cli(br* b)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)b));
        return (CDotNetView.delegate_proxy_type)handle.Target;
    }

    [SecuritySafeCritical()]
    internal static unsafe CDotNetView.delegate_proxy_type clj(br* b)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)b));
        return (CDotNetView.delegate_proxy_type)handle.Target;
    }

    /// <summary>
    /// Sets up the bucket array of the block: int slot 1 holds the array pointer and slot 2 the
    /// bucket count, and slot 2 is written even when bAllocNow is zero.
    /// </summary>
    internal static unsafe void cln(bs* b, System.UInt32 hashSize, int bAllocNow)
    {

        // Releases any existing array first, so calling this again does not leave the old one
        // behind.
        if (*((int*)b + 1) != 0)
        {
            dzp(*((int*)b + 1));
            *((int*)b + 1) = 0;
        }

        if (bAllocNow != 0)
        {
            uint tableBytes;
            // Each bucket is a 4-byte pointer; 1073741823 is the largest count whose byte size
            // still fits in a uint, and larger counts request 4294967295 bytes so the allocation
            // fails instead of wrapping to a small size. Example: hashSize 17 gives 68 bytes.
            if (hashSize <= 1073741823u)
            {
                tableBytes = hashSize * 4;
            }
            else
            {
                tableBytes = 4294967295u;
            }
            bs.CAssoc** pTmpAssoc = (bs.CAssoc**)eaa(tableBytes);
            *((int*)b + 1) = (int)pTmpAssoc;
            int allocated;
            if (*((int*)b + 1) != 0)
            {
                allocated = 1;
            }
            else
            {
                allocated = 0;
            }

            // A null result from eaa raises AfxThrowInvalidArgException rather than leaving a zero
            // table pointer with a non-zero count behind.
            if ((allocated == 0))
            {
                AfxThrowInvalidArgException();
            }

            // Zeroes every bucket so each chain starts out empty.
            memset(*((int*)b + 1), 0, hashSize * 4);
        }

        *((int*)b + 2) = (int)hashSize;
    }

    internal static unsafe void delete(void* A_0, void* A_1)
    {
    }

    /// <summary>
    /// Element comparer for uint collections: both pointers must be non-null, otherwise
    /// AfxThrowInvalidArgException is raised; returns 1 when the two 32-bit values match and 0
    /// otherwise.
    /// </summary>
    internal static unsafe int clw(uint* pElement1, uint* pElement2)
    {
        int bothSet;
        if (pElement1 != null && pElement2 != null)
        {
            bothSet = 1;
        }
        else
        {
            bothSet = 0;
        }

        if (bothSet == 0)
        {
            AfxThrowInvalidArgException();
        }
        int equal;
        if (*((int*)pElement1) == *((int*)pElement2))
        {
            equal = 1;
        }
        else
        {
            equal = 0;
        }

        return equal;
    }

    /// <summary>
    /// Writes or reads nCount uint values as raw bytes through the archive, depending on the
    /// archive mode.
    /// </summary>
    internal static unsafe void clx(CArchive* ar, uint* pElements, int nCount)
    {
        uint nLeft, nBytes, cElements;
        uint* pElement;
        uint byCount;
        uint* pElementRead;
        uint byCountRead;
        int argumentsValid;

        // A null array is accepted only with a count of zero, where both loops below do nothing.
        if (nCount != 0 && pElements == null)
        {
            argumentsValid = 0;
        }
        else
        {
            argumentsValid = 1;
        }

        if ((argumentsValid == 0))
        {
            AfxThrowInvalidArgException();
        }

        int storing;
        // Bit 0 of the int at byte offset 24 of the archive selects the direction: clear means
        // storing, set means loading.
        if ((*(int*)((int)ar + 24) & 1) == 0)
        {
            storing = 1;
        }
        else
        {
            storing = 0;
        }
        if (storing != 0)
        {
            nLeft = (uint)nCount;
            pElementRead = pElements;
            while (nLeft > 0)
            {
                // Work is split into chunks of at most 536870911 elements, so that the byte count
                // (at most 2147483644) fits in a signed int. Example: 600000000 elements go out as
                // 536870911 and then 63129089.
                if (nLeft < 536870911)
                {
                    cElements = nLeft;
                }
                else
                {
                    cElements = 536870911;
                }
                byCountRead = cElements * 4;
                dzx(ar, (void*)pElementRead, byCountRead);
                nLeft -= cElements;
                // Advances by the bytes just written, so the next chunk starts right after the
                // previous one.
                pElementRead = (uint*)((int)pElementRead + (int)(cElements * 4u));
            }
            return;
        }

        nLeft = (uint)nCount;
        pElement = pElements;
        while (nLeft > 0)
        {
            if (nLeft < 536870911)
            {
                cElements = nLeft;
            }
            else
            {
                cElements = 536870911;
            }
            byCount = cElements * 4;
            byCountRead = dzy(ar, (void*)pElement, byCount);
            // A short read means the archive ended early; AfxThrowArchiveException(3, 0) is raised
            // instead of leaving part of the array unfilled.
            if (byCountRead != byCount)
            {
                AfxThrowArchiveException(3, 0);
            }
            nLeft -= cElements;
            pElement = (uint*)((int)pElement + (int)(cElements * 4u));
        }
    }

    internal static unsafe void cly(CObject* b)
    {
    }

    /// <summary>
    /// The current application pointer is read from int slot 1 of the module state returned by
    /// AfxGetModuleState.
    /// </summary>
    internal static unsafe CWinApp* AfxGetApp()
    {
        return (CWinApp*)*((int*)AfxGetModuleState() + 1);
    }

    internal static unsafe void* clz(System.UInt32 nSize)
    {
        void* p = @new(nSize);
        return p;
    }

    internal static unsafe void cma(void* p)
    {
        delete(p);
    }

    /// <summary>
    /// Always returns 0 for any pane.
    /// </summary>
    internal static unsafe int cmb(CDotNetWnd* b, CBasePane* pBar)
    {
        return 0;
    }

    internal static unsafe CRuntimeClass* cmd()
    {
        return eaz();
    }

    internal static unsafe AFX_MSGMAP* cmg(CDotNetWnd* b)
    {
        return cmh();
    }

    /// <summary>
    /// Several CDotNetWnd handlers below ignore their message arguments and only pass the window to
    /// ear.
    /// </summary>
    internal static unsafe void cmm(CDotNetWnd* b)
    {
    }

    internal static unsafe void cmn(CDotNetWnd* b)
    {
        eav((CWnd*)b, 1);
    }

    internal static unsafe void cmp(CDotNetWnd* b, System.UInt32 fwSide, tagRECT* pRect)
    {
        ear((CWnd*)b);
    }

    internal static unsafe int cmq(CDotNetWnd* b, CDC* pDC)
    {
        return eaq((CBasePane*)b, pDC);
    }

    /// <summary>
    /// All of the CDotNetWnd helpers from here on go through the object pointer at int slot 212;
    /// most do nothing when it is zero.
    /// </summary>
    internal static unsafe void cmr(CDotNetWnd* b)
    {
        if (*((int*)b + 212) != 0)
        {
            cka(*((int*)b + 212));
        }
    }

    internal static unsafe void cms(CDotNetWnd* b, CWnd* pwnd)
    {
        if (*((int*)b + 212) != 0)
        {
            cjy(*((int*)b + 212), pwnd);
        }
    }

    internal static unsafe void cmt(CDotNetWnd* b, CCmdUI* pcmdui)
    {
        if (*((int*)b + 212) != 0)
        {
            cjz(*((int*)b + 212), pcmdui);
        }
    }

    /// <summary>
    /// Converts the integer Enable and Check flags to bools, non-zero meaning true, before passing
    /// them on with the item name.
    /// </summary>
    internal static unsafe void cmu(CDotNetWnd* b, ATL.v* Name, int Enable, int Check)
    {
        if (*((int*)b + 212) != 0)
        {
            bool isEnabled;
            bool isChecked;
            if (Check != 0)
            {
                isChecked = true;
            }
            else
            {
                isChecked = false;
            }
            if (Enable != 0)
            {
                isEnabled = true;
            }
            else
            {
                isEnabled = false;
            }
            ckb(*((int*)b + 212), Name, isEnabled, isChecked);
        }
    }

    internal static unsafe void cmv(CDotNetWnd* b, ATL.v* Name, int Enable)
    {
        if (*((int*)b + 212) != 0)
        {
            bool isEnabled;
            if (Enable != 0)
            {
                isEnabled = true;
            }
            else
            {
                isEnabled = false;
            }
            ckc(*((int*)b + 212), Name, isEnabled);
        }
    }

    internal static unsafe void cmw(CDotNetWnd* b, ATL.v* Name, int Check)
    {
        if (*((int*)b + 212) != 0)
        {
            bool isChecked;
            if (Check != 0)
            {
                isChecked = true;
            }
            else
            {
                isChecked = false;
            }
            ckd(*((int*)b + 212), Name, isChecked);
        }
    }

    /// <summary>
    /// Unlike its neighbours, this call passes slot 212 to ciq without checking it for zero.
    /// </summary>
    internal static unsafe ATL.v* cmx(CDotNetWnd* b, System.UInt32 id)
    {
        return ciq(*((int*)b + 212), id);
    }

    internal static unsafe void cmy(CDotNetWnd* b, ATL.v* Title)
    {
        if (*((int*)b + 212) != 0)
        {
            ciu(*((int*)b + 212), Title);
        }
    }

    internal static unsafe void cmz(CDotNetWnd* b, [MarshalAs(UnmanagedType.U1)] bool Visible)
    {
        if (*((int*)b + 212) != 0)
        {
            civ(*((int*)b + 212), Visible);
        }
    }

    internal static unsafe void cna(CDotNetWnd* b, [MarshalAs(UnmanagedType.U1)] bool Visible)
    {
        if (*((int*)b + 212) != 0)
        {
            ciw(*((int*)b + 212), Visible);
        }
    }

    internal static unsafe void cnb(CDotNetWnd* b, ATL.v* FileName)
    {
        if (*((int*)b + 212) != 0)
        {
            cix(*((int*)b + 212), FileName);
        }
    }

    internal static unsafe void cnc(CDotNetWnd* b, ATL.v* FileName)
    {
        if (*((int*)b + 212) != 0)
        {
            ciy(*((int*)b + 212), FileName);
        }
    }

    internal static unsafe void cne(CDotNetWnd* b, ATL.v* Text, int ID)
    {
        if (*((int*)b + 212) != 0)
        {
            cja(*((int*)b + 212), Text, ID);
        }
    }

    internal static unsafe void cnf(CDotNetWnd* b)
    {
        if (*((int*)b + 212) != 0)
        {
            cjb(*((int*)b + 212));
        }
    }

    /// <summary>
    /// Returns 0 when slot 212 is empty; otherwise returns whatever cjc reports.
    /// </summary>
    internal static unsafe int cng(CDotNetWnd* b)
    {
        int state = 0;
        if (*((int*)b + 212) != 0)
        {
            state = cjc(*((int*)b + 212));
        }
        return state;
    }

    internal static unsafe void cnh(CDotNetWnd* b)
    {
        if (*((int*)b + 212) != 0)
        {
            cjd(*((int*)b + 212));
        }
    }

    /// <summary>
    /// Returns false when slot 212 is empty, so callers cannot tell a missing target apart from a
    /// negative answer.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cni(CDotNetWnd* b, int ID)
    {
        bool exists = false;
        if (*((int*)b + 212) != 0)
        {
            exists = cje(*((int*)b + 212), ID);
        }
        return exists;
    }

    internal static unsafe void cnj(CDotNetWnd* b, int ID)
    {
        if (*((int*)b + 212) != 0)
        {
            cjf(*((int*)b + 212), ID);
        }
    }

    internal static unsafe void cnk(CDotNetWnd* b)
    {
        if (*((int*)b + 212) != 0)
        {
            cjm(*((int*)b + 212));
        }
    }

    /// <summary>
    /// eap is applied to Text before cjn receives it.
    /// </summary>
    internal static unsafe void cnl(CDotNetWnd* b, ATL.v* Text)
    {
        if (*((int*)b + 212) != 0)
        {
            eap(Text);
            cjn(*((int*)b + 212), Text);
        }
    }

    internal static unsafe int cnm(CDotNetWnd* b, System.UInt32 id, tagNMHDR* pNMHDR, int* pResult)
    {
        return 0;
    }

    internal static unsafe void cnn(CDotNetWnd* b, tagMINMAXINFO* lpMMI)
    {
        ear((CWnd*)b);
    }

    internal static unsafe void cno(CDotNetWnd* b, tagWINDOWPOS* lpwndpos)
    {
        ear((CWnd*)b);
    }

    internal static unsafe void cnp(CDotNetWnd* b, tagWINDOWPOS* lpwndpos)
    {
        ear((CWnd*)b);
    }

    /// <summary>
    /// Int slot 8 of the CWnd holds the window handle, and GetClientRect fills lpRect from it.
    /// </summary>
    internal static unsafe void cnq(CWnd* b, tagRECT* lpRect)
    {
        GetClientRect(*((int*)b + 8), lpRect);
    }

    /// <summary>
    /// The CRect pointer is returned as a tagRECT pointer unchanged, since the cast relies on the
    /// two sharing the same four-int layout.
    /// </summary>
    internal static unsafe tagRECT* cnr(CRect* b)
    {
        return (tagRECT*)b;
    }

    /// <summary>
    /// Sets all four coordinates (left, top, right, bottom) to 0.
    /// </summary>
    internal static unsafe CRect* cns(CRect* b)
    {
        *((int*)b) = 0;
        *((int*)b + 1) = 0;
        *((int*)b + 2) = 0;
        *((int*)b + 3) = 0;
        return b;
    }

    /// <summary>
    /// Frees the GCHandle stored in int slot 1 of the creation info and zeroes that slot.
    /// </summary>
    internal static unsafe void cnt(Microsoft.VisualC.MFC.CControlCreationInfoEx* b)
    {
        GCHandle handle = (GCHandle)new System.IntPtr(*((int*)b + 1));
        handle.Free();
        *((int*)b + 1) = 0;
    }

    internal static unsafe CRuntimeClass* cnu()
    {
        return ecn();
    }

    internal static unsafe void cnz(Microsoft.VisualC.MFC.dg* b)
    {
        eam((CWnd*)b);
    }

    /// <summary>
    /// Binds the page to its sheet (int slot 51) and its external data (slot 52). The data is
    /// copied into the page's own copy at byte offset 212 so the controls start from it.
    /// </summary>
    internal static unsafe void cob(CPagePropSeqDep* b, CPropertySheet* pSheet, CDvlDataSequin_Area* pData)
    {
        *((int*)b + 51) = (int)pSheet;
        *((int*)b + 52) = (int)pData;
        if (*((int*)b + 52) != 0)
        {
            eci((CDvlDataSequin_Area*)((int)b + 212), *((int*)b + 52));
        }
    }

    internal static unsafe AFX_MSGMAP* cof(CPagePropSeqDep* b)
    {
        return cog();
    }

    /// <summary>
    /// Before the page is shown, the external data is copied again into the page copy, and with a
    /// sheet dsl runs on it and ecb is called with 0. The result comes from the base handler ebw.
    /// </summary>
    internal static unsafe int cok(CPagePropSeqDep* b)
    {
        if (*((int*)b + 52) != 0)
        {
            eci((CDvlDataSequin_Area*)((int)b + 212), *((int*)b + 52));
        }

        if (*((int*)b + 51) != 0)
        {
            dsl(*((int*)b + 51));
            ecb((CPropertyPage*)b, 0);
        }

        return ebw((CPropertyPage*)b);
    }

    /// <summary>
    /// Copies the page copy back into the external data, the opposite direction from cob and cok,
    /// then calls the base handler ebv.
    /// </summary>
    internal static unsafe void com(CPagePropSeqDep* b)
    {
        if (*((int*)b + 52) != 0)
        {
            eci(*((int*)b + 52), (CDvlDataSequin_Area*)((int)b + 212));
        }
        ebv((CPropertyPage*)b);
    }

    /// <summary>
    /// Value-change handler: with a sheet it calls dsk for page 33 and ecb with 1, then sets the
    /// flag byte at offset 364 on every call.
    /// </summary>
    internal static unsafe void coq(CPagePropSeqDep* b, double Value)
    {
        if (*((int*)b + 51) != 0)
        {
            dsk(*((int*)b + 51), (PAGES)33, 1);
            ecb((CPropertyPage*)b, 1);
        }
        *((byte*)b + 364) = 1;
    }

    internal static unsafe void cor(CPagePropSeqDep* b)
    {
        if (*((int*)b + 51) != 0)
        {
            dsk(*((int*)b + 51), (PAGES)33, 1);
            ecb((CPropertyPage*)b, 1);
        }
    }

    /// <summary>
    /// Besides the same sheet calls, this keeps control 1886 above half of the W value read from
    /// the data. Example: W = 10 and the control at 4 gives a new value of 5.1; a control at 6 is
    /// left alone.
    /// </summary>
    internal static unsafe void cos(CPagePropSeqDep* b, double Value)
    {
        if (*((int*)b + 51) != 0)
        {
            dsk(*((int*)b + 51), (PAGES)33, 1);
            ecb((CPropertyPage*)b, 1);
        }

        CRealSpin* pSpinW1;
        float W;
        W = (float)ebu(*((int*)b + 52));
        pSpinW1 = (CRealSpin*)ech((CWnd*)b, 1886);
        if (pSpinW1 != null && ece(pSpinW1) <= W / 2.0)
        {
            eca(pSpinW1, W / 2.0 + 0.1);
        }
    }

    /// <summary>
    /// Creates the delegate proxy on first use and stores it in the handle block at byte offset 4;
    /// later calls return the same proxy.
    /// </summary>
    internal static unsafe CPagePropSeqDep.delegate_proxy_type cou(msclr.delegate_map.@internal.di* b, CPagePropSeqDep* pNativeTarget)
    {
        if (coz((dj*)((int)b + 4)) == null)
        {
            coy((dj*)((int)b + 4), new CPagePropSeqDep.delegate_proxy_type(pNativeTarget));
        }
        return coz((dj*)((int)b + 4));
    }

    /// <summary>
    /// Same GCHandle pattern, for blocks holding a CPagePropSeqDep delegate proxy; coz and cpa have
    /// identical bodies.
    /// </summary>
    [SecuritySafeCritical()]
    [DebuggerStepThrough()]
    internal static unsafe dj* cow(dj* b)
    {
        *((int*)b) = (int)((IntPtr)GCHandle.Alloc(null)).ToPointer();
        return b;
    }

    [DebuggerStepThrough(), SecurityCritical()]
    internal static unsafe void cox(dj* b)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)b));
        handle.Free();
        *((int*)b) = 0;
    }

    [DebuggerStepThrough(), SecurityCritical()]
    internal static unsafe dj* coy(dj* b, CPagePropSeqDep.delegate_proxy_type t)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)b));
        handle.Target = t;
        return b;
    }

    [SecuritySafeCritical()]
    internal static unsafe CPagePropSeqDep.delegate_proxy_type coz(dj* b)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)b));
        return (CPagePropSeqDep.delegate_proxy_type)handle.Target;
    }

    [SecuritySafeCritical()]
    internal static unsafe CPagePropSeqDep.delegate_proxy_type cpa(dj* b)
    {
        GCHandle handle = (GCHandle)new IntPtr(*((int*)b));
        return (CPagePropSeqDep.delegate_proxy_type)handle.Target;
    }

    /// <summary>
    /// Checked in turn: the control's handle at slot 8, then ebt, then cpe;
    /// AfxThrowNotSupportedException is raised only when all three come back zero or null.
    /// </summary>
    internal static unsafe void cpc(CDataExchange* pDX, int nIDC, Microsoft.VisualC.MFC.dg* control)
    {
        if (*((int*)control + 8) == 0 && ebt((CWnd*)control) == null && cpe(control, 0, nIDC, *((int*)pDX + 1)) == 0)
        {
            AfxThrowNotSupportedException();
        }
    }

    /// <summary>
    /// The control site pointer sits at int slot 27, and the returned handle is that of the
    /// ImagePicker the site hosts.
    /// </summary>
    internal static unsafe HWND__* cpf(Microsoft.VisualC.MFC.dg* b)
    {
        M3CustomControls.ImagePicker MyControl = null;
        Microsoft.VisualC.MFC.CWinFormsControlSite* site = (Microsoft.VisualC.MFC.CWinFormsControlSite*)*((int*)b + 27);
        MyControl = null;
        if (site != null)
        {
            MyControl = cie(site);
        }
        return (HWND__*) (MyControl.Handle).ToPointer();
    }

    /// <summary>
    /// Registers cqq with _atexit_m so it runs at shutdown.
    /// </summary>
    internal static unsafe void cqp()
    {
        _atexit_m(&cqq);
    }

    internal static unsafe void cqu(std.runtime_error* b)
    {
        edc((std.exception*)b);
    }

    /// <summary>
    /// Clears int slots 4 and 5 and calls crz before copying, so cry starts from an empty string.
    /// </summary>
    internal static unsafe std.dr* crx(std.dr* b, sbyte* _Ptr)
    {
        *((int*)b + 4) = 0;
        *((int*)b + 5) = 0;
        crz(b, false, 0);

        uint length;
        // An empty source string skips strlen and gives a length of 0.
        if ((int)*_Ptr == 0)
        {
            length = 0;
        }
        else
        {
            length = strlen(_Ptr);
        }
        cry(b, _Ptr, length);
        return b;
    }

    internal static unsafe CRuntimeClass* csj()
    {
        return exn();
    }

    internal static unsafe AFX_MSGMAP* csm(CMainFrame* b)
    {
        return csn();
    }

    /// <summary>
    /// Records the document and view used for embedded OLE printing in int slots 12445 and 12446,
    /// and sets slot 12447 to 1; css clears all three.
    /// </summary>
    internal static unsafe void csr(CMainFrame* b, CEmbDoc* pOlePrintEmbDoc, CEmbView* pOlePrintEmbView)
    {
        *((int*)b + 12445) = (int)pOlePrintEmbDoc;
        *((int*)b + 12446) = (int)pOlePrintEmbView;
        *((int*)b + 12447) = 1;
    }

    internal static unsafe void css(CMainFrame* b)
    {
        *((int*)b + 12447) = 0;
        *((int*)b + 12445) = 0;
        *((int*)b + 12446) = 0;
    }

    /// <summary>
    /// Maps each punch state from 1 to 8 to one of the panes embedded in the frame at fixed byte
    /// offsets; any other state returns null.
    /// </summary>
    internal static unsafe CPaneDialog_* csv(CMainFrame* b, CStateBar.PUNCH_STATE State)
    {
        CPaneDialog_* pane = null;
        if (State == (CStateBar.PUNCH_STATE)1)
        {
            pane = (CPaneDialog_*)((int)b + 23984);
        }
        else if (State == (CStateBar.PUNCH_STATE)2)
        {
            pane = (CPaneDialog_*)((int)b + 24924);
        }
        else if (State == (CStateBar.PUNCH_STATE)3)
        {
            pane = (CPaneDialog_*)((int)b + 25856);
        }
        else if (State == (CStateBar.PUNCH_STATE)4)
        {
            pane = (CPaneDialog_*)((int)b + 26788);
        }
        else if (State == (CStateBar.PUNCH_STATE)5)
        {
            pane = (CPaneDialog_*)((int)b + 27720);
        }
        else if (State == (CStateBar.PUNCH_STATE)6)
        {
            pane = (CPaneDialog_*)((int)b + 28652);
        }
        else if (State == (CStateBar.PUNCH_STATE)7)
        {
            pane = (CPaneDialog_*)((int)b + 29604);
        }
        else if (State == (CStateBar.PUNCH_STATE)8)
        {
            pane = (CPaneDialog_*)((int)b + 30560);
        }
        return pane;
    }

    /// <summary>
    /// The work state is embedded in the frame at WorkStateOffset; csx, csy and csz all reach it by
    /// pointer arithmetic, not through a stored pointer.
    /// </summary>
    internal static unsafe void csx(CMainFrame* b, CTool.TOOL SelectedTool)
    {
        elu((CWorkState*)((int)b + WorkStateOffset), b, SelectedTool);
    }

    internal static unsafe void csy(CMainFrame* b, dx* pAvailableTool, dx* pSelectedTool, du* pAvailableUiObjects)
    {
        eum((CWorkState*)((int)b + WorkStateOffset), pAvailableTool, pSelectedTool, pAvailableUiObjects);
    }

    internal static unsafe CWorkState* csz(CMainFrame* b)
    {
        return (CWorkState*)((int)b + WorkStateOffset);
    }

    /// <summary>
    /// The flag byte at 49824 is cleared for the length of the ess call and set to 1 afterwards,
    /// including when ess fails.
    /// </summary>
    internal static unsafe int ctc(CMainFrame* b, System.UInt32 nIDResource, System.UInt32 dwDefaultStyle, CWnd* pParentWnd, CCreateContext* pContext)
    {
        *((byte*)b + 49824) = 0;
        int loaded = ess((CMDIFrameWndEx*)b, nIDResource, dwDefaultStyle, pParentWnd, pContext);
        *((byte*)b + 49824) = 1;
        return loaded;
    }

    /// <summary>
    /// When the pane being closed is the tabbed bar holding the pane at byte offset 23984, the flag
    /// byte is cleared and esq is called with punch state 0 before the base close handler esp runs.
    /// </summary>
    internal static unsafe int ctd(CMainFrame* b, CDockablePane* pane)
    {
        CBaseTabbedPane* p_TabbedBar;
        p_TabbedBar = esr((CBasePane*)((int)b + 23984));
        if (p_TabbedBar != null && p_TabbedBar == pane)
        {
            *((byte*)b + 49824) = 0;
            esq(*((int*)b + 5995), (CStateBar.PUNCH_STATE)0);
        }

        return esp((CMDIFrameWndEx*)b, pane);
    }

    /// <summary>
    /// The command id is int slot 1 of the CCmdUI. The item is enabled only when the work state
    /// allows that id and int slot 2960 of the frame is non-zero.
    /// </summary>
    internal static unsafe void ctg(CMainFrame* b, CCmdUI* pCmdUI)
    {
        int enable;
        ATL.v* pText = cmx((CDotNetWnd*)*((int*)b + 9703), (uint)*((int*)pCmdUI + 1));
        if (eso((CWorkState*)((int)b + WorkStateOffset), (uint)*((int*)pCmdUI + 1)) != 0 && *((int*)b + 2960) != 0)
        {
            enable = 1;
        }
        else
        {
            enable = 0;
        }
        cmv((CDotNetWnd*)*((int*)b + 9703), pText, enable);
    }

    /// <summary>
    /// Enable depends only on the work state, and the item is always shown unchecked.
    /// </summary>
    internal static unsafe void cth(CMainFrame* b, CCmdUI* pCmdUI)
    {
        int enable = 0;
        ATL.v* pText = cmx((CDotNetWnd*)*((int*)b + 9703), (uint)*((int*)pCmdUI + 1));
        enable = eso((CWorkState*)((int)b + WorkStateOffset), (uint)*((int*)pCmdUI + 1));
        cmu((CDotNetWnd*)*((int*)b + 9703), pText, enable, 0);
    }

    /// <summary>
    /// 268435456 is the Win32 WS_VISIBLE bit, so the bar held at int slot 12414 is shown when
    /// hidden and hidden when shown.
    /// </summary>
    internal static unsafe void cti(CMainFrame* b)
    {
        int show;
        uint style = ebr((CWnd*)*((int*)b + 12414));
        if ((style & 268435456) == 0)
        {
            show = 1;
        }
        else
        {
            show = 0;
        }
        esm((CFrameWnd*)b, *((int*)b + 12414), show, 0);
    }

    /// <summary>
    /// Flips the visibility of the pane at byte offset 38828, then calls esl on the UI manager with
    /// the current tool, which is read from slot 31 of the tool manager at slot 2 of the UI
    /// manager.
    /// </summary>
    internal static unsafe void ctm(CMainFrame* b)
    {
        CUIManager* pUIManager = (CUIManager*)*((int*)b + 12415);
        CWnd* pane = (CWnd*)((int)b + 38828);
        int show;
        if (ecg(pane) == 0)
        {
            show = 1;
        }
        else
        {
            show = 0;
        }
        etc(pane, show);
        CToolManager* toolManager = (CToolManager*)*((int*)pUIManager + 2);
        esl(pUIManager, (CTool.TOOL)(*((int*)toolManager + 31)));
    }

    /// <summary>
    /// Same toggle for the pane at byte offset 42148, followed by esk with the current tool.
    /// </summary>
    internal static unsafe void cto(CMainFrame* b)
    {
        CUIManager* pUIManager = (CUIManager*)*((int*)b + 12415);
        CWnd* pane = (CWnd*)((int)b + 42148);
        int show;
        if (ecg(pane) == 0)
        {
            show = 1;
        }
        else
        {
            show = 0;
        }
        etc(pane, show);
        CToolManager* toolManager = (CToolManager*)*((int*)pUIManager + 2);
        esk(pUIManager, (CTool.TOOL)(*((int*)toolManager + 31)));
    }

    /// <summary>
    /// Reads visibility from the window handle of the pane at byte offset 45468, which is int slot
    /// 11367 plus the handle slot 8, before toggling it.
    /// </summary>
    internal static unsafe void ctq(CMainFrame* b)
    {
        CUIManager* pUIManager = (CUIManager*)*((int*)b + 12415);
        int visible = IsWindowVisible(*((int*)b + 11367 + 8));
        CWnd* pane = (CWnd*)((int)b + 45468);
        int show;
        if (visible == 0)
        {
            show = 1;
        }
        else
        {
            show = 0;
        }
        etc(pane, show);
        CToolManager* toolManager = (CToolManager*)*((int*)pUIManager + 2);
        esj(pUIManager, (CTool.TOOL)(*((int*)toolManager + 31)));
        CWnd* view;
        // Opening the pane stores mode 1711 in slot 12454 and passes it to esi. Closing it clears
        // the mode, passes 1716, selects tool 0 and repaints the whole view.
        if (visible == 0)
        {
            *((int*)b + 12454) = 1711;
            esi(*((int*)b + 12415), csu(b), 1711);
        }
        else
        {
            *((int*)b + 12454) = 0;
            esi(*((int*)b + 12415), csu(b), 1716);
            esh(*((int*)b + 12415), csu(b), (CTool.TOOL)0, 1);
            view = (CWnd*)csu(b);
            InvalidateRect(*((int*)view + 8), 0, 1);
        }
    }

    /// <summary>
    /// Undoes a pending mode when slot 12454 is non-zero: resets it, passes 1716 to esi and
    /// repaints the view; it does nothing when no mode is stored.
    /// </summary>
    internal static unsafe void cts(CMainFrame* b)
    {
        if (*((int*)b + 12454) != 0)
        {
            *((int*)b + 12454) = 0;
            esi(*((int*)b + 12415), csu(b), 1716);
            CWnd* view;
            view = (CWnd*)csu(b);
            InvalidateRect(*((int*)view + 8), 0, 1);
        }
    }

    /// <summary>
    /// Like the other frame helpers that reach the CDotNetWnd, this one checks its pointer at slot
    /// 9703 first; ctw returns 0 when it is missing.
    /// </summary>
    internal static unsafe void ctv(CMainFrame* b, ATL.v* Text, int ID)
    {
        if (*((int*)b + 9703) != 0)
        {
            cne((CDotNetWnd*)*((int*)b + 9703), Text, ID);
        }
    }

    internal static unsafe int ctw(CMainFrame* b)
    {
        int state = 0;
        if (*((int*)b + 9703) != 0)
        {
            state = cng((CDotNetWnd*)*((int*)b + 9703));
        }
        return state;
    }

    /// <summary>
    /// Passes the flag straight to CheckInternet and returns its result.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cuc([MarshalAs(UnmanagedType.U1)] bool ShowFormWait)
    {
        bool functionReturnValue;
        bool tmpVar2 = Level_BELLARIO.Level.CheckInternet(ShowFormWait);
        functionReturnValue = tmpVar2;
        return functionReturnValue;
    }

    /// <summary>
    /// cue, cug, cui and cuk each store their mode value (1711 to 1714) in slot 12454 before
    /// passing it to esi, so cts can undo it later.
    /// </summary>
    internal static unsafe void cue(CMainFrame* b)
    {
        *((int*)b + 12454) = 1711;
        esi(*((int*)b + 12415), csu(b), 1711);
    }

    internal static unsafe void cug(CMainFrame* b)
    {
        *((int*)b + 12454) = 1712;
        esi(*((int*)b + 12415), csu(b), 1712);
    }

    internal static unsafe void cui(CMainFrame* b)
    {
        *((int*)b + 12454) = 1713;
        esi(*((int*)b + 12415), csu(b), 1713);
    }

    internal static unsafe void cuk(CMainFrame* b)
    {
        *((int*)b + 12454) = 1714;
        esi(*((int*)b + 12415), csu(b), 1714);
    }

    /// <summary>
    /// Unlike the handlers above, mode 1715 is passed to esi without being stored, so cts will not
    /// reset it.
    /// </summary>
    internal static unsafe void cum(CMainFrame* b)
    {
        esi(*((int*)b + 12415), csu(b), 1715);
    }

    /// <summary>
    /// ern decides whether the command may run; only when it returns 0 is a pending mode undone and
    /// tool 0 selected.
    /// </summary>
    internal static unsafe void cuu(CMainFrame* b)
    {
        int refused = ern((CWorkState*)((int)b + WorkStateOffset), 1094);
        if (refused == 0)
        {
            cts(b);
            esh(*((int*)b + 12415), csu(b), (CTool.TOOL)0, 1);
        }
    }

    /// <summary>
    /// Same pattern for command 32816, selecting tool 1.
    /// </summary>
    internal static unsafe void cuv(CMainFrame* b)
    {
        int refused = ern((CWorkState*)((int)b + WorkStateOffset), 32816);
        if (refused == 0)
        {
            cts(b);
            esh(*((int*)b + 12415), csu(b), (CTool.TOOL)1, 1);
        }
    }

    /// <summary>
    /// For command 32817, this calls erm with 0 on the object from cst when there is one, then
    /// selects tool 2; unlike cuu and cuv it does not call cts.
    /// </summary>
    internal static unsafe void cuw(CMainFrame* b)
    {
        int refused = ern((CWorkState*)((int)b + WorkStateOffset), 32817);
        if (refused == 0)
        {
            if (cst(b) != null)
            {
                erm(cst(b), 0);
            }
            esh(*((int*)b + 12415), csu(b), (CTool.TOOL)2, 1);
        }
    }
}
