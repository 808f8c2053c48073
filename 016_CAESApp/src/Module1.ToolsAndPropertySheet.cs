/*
 * Static handlers for the main frame forward tool commands to the object stored at
 * UiManagerOffset, passing the active view from csu and a fixed command number. Command-update
 * handlers read the command id at offset 4 of the CCmdUI, use cmx to look up the matching item in
 * the object at RibbonOffset, and set its state through cmu or cmw. Some state is shared through
 * frame flags that one handler toggles and another reads: the byte at 49813 is toggled by dkt and
 * read by dku, and the int at 11888 is toggled by dno and read by dnp. The file also holds helpers
 * for a byte-array page bitset, for list and hash-table storage, and for writing or reading uint
 * arrays through an archive.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;

using PaillettesInfo;

internal unsafe partial class Module1
{
  internal static void diu(CMainFrame* b)
  {
    // Each of these forwarders only changes the number passed to esi. The view from csu is passed
    // without a null check, unlike in dmx.
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 33068);
  }

  internal static void diw(CMainFrame* b)
  {
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 33076);
  }

  internal static void diy(CMainFrame* b)
  {
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 33069);
  }

  internal static void dja(CMainFrame* b)
  {
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 33070);
  }

  internal static void djc(CMainFrame* b)
  {
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 33045);
  }

  internal static void dji(CFindReplace* b)
  {
    eam((CWnd*)b);
  }

  internal static void djk(CMainFrame* b, CCmdUI* pCmdUI)
  {
    int num;
    // The item is marked 1 only when both tests pass: eso must accept the command id against the
    // state block at 48808, and eti must return nonzero. The third argument to eti is 1 when
    // rand() falls below cgg.
    if (eso((CWorkState*)((nint)b + (nint)48808), Convert.ToUInt32(*(int*)((nint)(void*)pCmdUI + (nint)4))) != 0 && eti(*(int*)((nint)(void*)AfxGetModuleState() + (nint)4), 29, rand() < cgg ? 1 : 0) != 0)
      num = 1;
    else
      num = 0;
    int num2 = num;
    // This uses the object at 38812, not the one at RibbonOffset, for both the lookup and the
    // update.
    cmv(*(int*)((nint)b + (nint)38812), cmx(*(int*)((nint)b + (nint)38812), Convert.ToUInt32(*(int*)((nint)(void*)pCmdUI + (nint)4))), num2);
  }

  internal static void djn(CMainFrame* b)
  {
  }

  internal static void djo(CMainFrame* b, CCmdUI* pCmdUI)
  {
    // Passes 0 and 0 for any command routed here, whatever the frame state.
    cmu(*(int*)((nint)b + RibbonOffset), cmx(*(int*)((nint)b + RibbonOffset), Convert.ToUInt32(*(int*)((nint)pCmdUI + 4))), 0, 0);
  }

  internal static void djp(CMainFrame* b)
  {
    // The shape type is set only when a document exists, but esi is still sent afterwards even
    // without one.
    CEmbDoc* embDoc = cst(b);
    if ((nint)embDoc != 0L)
      eft(embDoc, CEmbObjectShape.INTERNALTYPE.ONLY_APPEARANCE);
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 736);
  }

  internal static void djr(CMainFrame* b)
  {
    CEmbDoc* embDoc = cst(b);
    if ((nint)embDoc != 0L)
      eft(embDoc, CEmbObjectShape.INTERNALTYPE.MATERIAL_SHAPE);
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 736);
  }

  internal static void djt(CMainFrame* b)
  {
    CEmbDoc* embDoc = cst(b);
    if ((nint)embDoc != 0L)
      eft(embDoc, CEmbObjectShape.INTERNALTYPE.CONTOUR_SHAPE);
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 736);
  }

  internal static void djv(CMainFrame* b)
  {
    CEmbDoc* embDoc = cst(b);
    if ((nint)embDoc != 0L)
      eft(embDoc, CEmbObjectShape.INTERNALTYPE.COMPLETE_SHAPE);
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 736);
  }

  internal static void djx(CMainFrame* b)
  {
    CEmbDoc* embDoc = cst(b);
    if ((nint)embDoc != 0L)
      eft(embDoc, CEmbObjectShape.INTERNALTYPE.SHAPE_ANYWAY);
    // Unlike the four handlers above, which send 736, SHAPE_ANYWAY sends 737.
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 737);
  }

  internal static void dka(CMainFrame* b, CCmdUI* pCmdUI)
  {
  }

  internal static void dkc(CMainFrame* b)
  {
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 750);
  }

  internal static void dke(CMainFrame* b)
  {
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 751);
  }

  internal static void dkg(CMainFrame* b)
  {
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 781);
  }

  internal static void dkh(CMainFrame* b)
  {
    // Uses esh with a tool value and 1 instead of a plain command number.
    esh(*(int*)((nint)b + UiManagerOffset), csu(b), CTool.TOOL.TOOL_ZOOM_IN, 1);
  }

  internal static void dko(CMainFrame* b)
  {
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 827);
  }

  internal static void dkq(CMainFrame* b)
  {
    *(int*)((nint)b + 49808) = 2;
    dkk(b);
  }

  internal static void dks(CMainFrame* b)
  {
    *(int*)((nint)b + 49808) = 0;
    dkk(b);
  }

  internal static void dkt(CMainFrame* b)
  {
    *(sbyte*)((nint)b + 49813) = (sbyte)(*(byte*)((nint)b + 49813) == (byte)0 ? 1 : 0);
  }

  internal static void dku(CMainFrame* b, CCmdUI* pCmdUI)
  {
    ATL.v* cmdItem = cmx(*(int*)((nint)b + RibbonOffset), Convert.ToUInt32(*(int*)((nint)pCmdUI + 4)));
    // When the byte at 49812 is set, dkl runs first and cmw receives the inverted 49813 flag.
    // Otherwise cmu gets 0 and the inverted flag. For example, after one dkt call from 0 the flag
    // is 1, so 0 is passed.
    if ((int)*(byte*)((nint)b + 49812) != 0)
    {
      dkl(b, pCmdUI);
      cmw(*(int*)((nint)b + RibbonOffset), cmdItem, *(byte*)((nint)b + 49813) == (byte)0 ? 1 : 0);
    }
    else
      cmu(*(int*)((nint)b + RibbonOffset), cmdItem, 0, *(byte*)((nint)b + 49813) == (byte)0 ? 1 : 0);
  }

  internal static void dkv(CMainFrame* b)
  {
    dcl(b);
  }

  internal static void dkx(CMainFrame* b)
  {
    CEmbDoc* embDoc = cst(b);
    // Returns without action when there is no document.
    if ((nint)embDoc == 0L)
      return;
    efm(embDoc);
  }

  internal static void dkz(CMainFrame* b)
  {
    *(sbyte*)((nint)b + 49814) = (sbyte)(*(byte*)((nint)b + 49814) == (byte)0 ? 1 : 0);
  }

  internal static void dlb(CMainFrame* b)
  {
    cxo(b);
  }

  internal static int dma(CMainFrame* b, uint wparam, int lparam)
  {
    HWND__* aliasQualifiedName = (HWND__*)*(int*)((nint)b + 32);
    // Sends message 273 (WM_COMMAND) to the frame window. The word is the low 16 bits of 0xFFFF00
    // plus wparam. For example, wparam 5 gives 0xFFFF05, which becomes 0xFF05. The handler always
    // reports 1.
    SendMessageA(aliasQualifiedName, 273U, Convert.ToUInt16((uint)(((uint)ushort.MaxValue << 8) + (int)wparam) & (uint)ushort.MaxValue), 0);
    return 1;
  }

  internal static void dmd(CMainFrame* b)
  {
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 783);
  }

  internal static void dme(CMainFrame* b)
  {
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 784);
  }

  internal static int dmf(CMainFrame* b)
  {
    // Returns 1 only when the pointer at 38800 is nonzero and ebr reports bit 28 (0x10000000). A
    // null pointer short-circuits, so ebr is never called with 0.
    return (int)*(int*)((nint)b + 38800) != 0 && ((int)ebr(*(int*)((nint)b + 38800)) & 268435456) != 0 ? 1 : 0;
  }

  internal static void dml(CMainFrame* b)
  {
    // cst is called twice, once for the test and once for the call.
    if ((nint)cst(b) == 0L)
      return;
    efg(cst(b));
  }

  internal static void dmo(CMainFrame* b, CCmdUI* pCmdUI)
  {
    cmu(*(int*)((nint)b + RibbonOffset), cmx(*(int*)((nint)b + RibbonOffset), Convert.ToUInt32(*(int*)((nint)pCmdUI + 4))), 1, 0);
  }

  internal static void dmq(CMainFrame* b)
  {
    HWND__* aliasQualifiedName = (HWND__*)*(int*)((nint)b + 32);
    // Posts a command synchronously to the frame window, then calls ebx with 6 after it returns.
    SendMessageA(aliasQualifiedName, 273U, 57602U, 0);
    ebx((CWnd*)b, 6);
  }

  internal static void dmr(CMainFrame* b, CCmdUI* pCmdUI)
  {
    CEmbDoc* embDoc = cst(b);
    int num2;
    // Returns 1 only when a document exists and its byte at 1588 is nonzero.
    if ((nint)embDoc != 0L && Convert.ToBoolean(*(byte*)((nint)embDoc + 1588)))
      num2 = 1;
    else
      num2 = 0;
    int num3 = num2;
    cmu(*(int*)((nint)b + RibbonOffset), cmx(*(int*)((nint)b + RibbonOffset), Convert.ToUInt32(*(int*)((nint)pCmdUI + 4))), num3, 0);
  }

  internal static void dmt(CMainFrame* b, CCmdUI* pCmdUI)
  {
    CEmbDoc* embDoc = cst(b);
    int num2;
    if ((nint)embDoc != 0L)
    {
      int num3;
      // Returns 1 only when a document exists, esn returns 0 and the byte at 1588 is zero. So with
      // a document present, this handler can be 1 only while dmr gives 0.
      if (esn(embDoc) == 0 && *(byte*)((nint)embDoc + 1588) == (byte)0)
        num3 = 1;
      else
        num3 = 0;
      num2 = num3;
    }
    else
      num2 = 0;
    cmu(*(int*)((nint)b + RibbonOffset), cmx(*(int*)((nint)b + RibbonOffset), Convert.ToUInt32(*(int*)((nint)pCmdUI + 4))), num2, 0);
  }

  internal static void dmu(CMainFrame* b)
  {
    esi(*(int*)((nint)b + UiManagerOffset), csu(b), 33086);
  }

  internal static void dmx(CMainFrame* b)
  {
    CEmbView* embView = csu(b);
    // Unlike the other forwarders, this one skips esi when there is no active view.
    if ((nint)embView == 0L)
      return;
    esi(*(int*)((nint)b + UiManagerOffset), embView, 866);
  }

  internal static void dmz(CMainFrame* b)
  {
    *(int*)((nint)b + 11936) = *(int*)((nint)b + 11936) == 0 ? 1 : 0;
    InvalidateRect(*(int*)((nint)csu(b) + 32), 0, 1);
  }

  internal static int dnk(CMainFrame* b, uint wParam, int lParam)
  {
    // ebx runs with 5 and then 3 before the window is brought forward. The message result is
    // always 0.
    ebx((CWnd*)b, 5);
    ebx((CWnd*)b, 3);
    SetForegroundWindow(*(int*)((nint)b + 32));
    BringWindowToTop(*(int*)((nint)b + 32));
    return Convert.ToInt32(0);
  }

  internal static void dnl(CMainFrame* b, uint nType, int cx, int cy)
  {
    edz((sflex.SFLMDIFrameWndEx*)b, nType, cx, cy);
  }

  internal static void dno(CMainFrame* b)
  {
    *(int*)((nint)b + 11888) = *(int*)((nint)b + 11888) == 0 ? 1 : 0;
    InvalidateRect(*(int*)((nint)csu(b) + 32), 0, 1);
  }

  internal static void dnp(CMainFrame* b, CCmdUI* pCmdUI)
  {
    // The third argument is 1 when a document exists, else 0. The fourth argument is always the
    // current 11888 flag.
    if ((nint)cst(b) != 0L)
      cmu(*(int*)((nint)b + RibbonOffset), cmx(*(int*)((nint)b + RibbonOffset), Convert.ToUInt32(*(int*)((nint)pCmdUI + 4))), 1, *(int*)((nint)b + 11888));
    else
      cmu(*(int*)((nint)b + RibbonOffset), cmx(*(int*)((nint)b + RibbonOffset), Convert.ToUInt32(*(int*)((nint)pCmdUI + 4))), 0, *(int*)((nint)b + 11888));
  }

  internal static CRuntimeClass* dnq()
  {
    CRuntimeClass* runtimeClass = edw();
    return runtimeClass;
  }

  internal static void dnw(CDialogHelpNotFound* b, CDataExchange* pDX)
  {
  }

  internal static AFX_MSGMAP* dnx(CDialogHelpNotFound* b)
  {
    AFX_MSGMAP* newMessageMap = dny();
    return newMessageMap;
  }

  internal static __POSITION* doj(iu* b, CUndo* newElement)
  {
    __POSITION* position = edr((CPtrList*)b, (void*)newElement);
    return position;
  }

  internal static void don(ja* b)
  {
    eqw((CObList*)b);
  }

  internal static void doo(jb* b)
  {
    eqw((CObList*)b);
  }

  internal static void dox(iz* b)
  {
    // Calls dpj repeatedly until the int at offset 12 becomes nonzero. If dpj never changes it,
    // the loop does not end.
    for (; *(int*)((nint)b + 12) == 0; dpj(b))
      ;
  }

  internal static void dpk(jc* b)
  {
    jc.CNode* cnode1 = (jc.CNode*)*(int*)((nint)b + 4);
    while (cnode1 != null)
      cnode1 = (jc.CNode*)*(int*)cnode1;
    *(int*)((nint)b + 12) = 0;
    *(int*)((nint)b + 16) = 0;
    *(int*)((nint)b + 8) = 0;
    *(int*)((nint)b + 4) = 0;
    dzu(*(int*)((nint)b + 20));
    *(int*)((nint)b + 20) = 0;
  }

  internal static void dpm(jd* b)
  {
    jd.CNode* cnode1 = (jd.CNode*)*(int*)((nint)b + 4);
    while (cnode1 != null)
      cnode1 = (jd.CNode*)*(int*)cnode1;
    *(int*)((nint)b + 12) = 0;
    *(int*)((nint)b + 16) = 0;
    *(int*)((nint)b + 8) = 0;
    *(int*)((nint)b + 4) = 0;
    dzu(*(int*)((nint)b + 20));
    *(int*)((nint)b + 20) = 0;
  }

  internal static void dpo(je* b)
  {
    je.CNode* cnode1 = (je.CNode*)*(int*)((nint)b + 4);
    while (cnode1 != null)
      cnode1 = (je.CNode*)*(int*)cnode1;
    *(int*)((nint)b + 12) = 0;
    *(int*)((nint)b + 16) = 0;
    *(int*)((nint)b + 8) = 0;
    *(int*)((nint)b + 4) = 0;
    dzu(*(int*)((nint)b + 20));
    *(int*)((nint)b + 20) = 0;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool dpp(iz* b)
  {
    // Reads a single byte at offset 32 as a bool.
    return Convert.ToBoolean(*(byte*)((nint)b + 32));
  }

  internal static void dpr(CArchive* ar, uint* pElements, int nCount)
  {
    // A null array is allowed only when nCount is 0. An empty call does nothing on either path.
    if (nCount != 0 && (nint)pElements == 0L)
      AfxThrowInvalidArgException();
    // Bit 0 of the byte at offset 24 selects the direction. When it is clear, the elements are
    // handed to dzx. When it is set, dzy fills them.
    if (((int)*(byte*)((nint)ar + 24) & 1) == 0)
    {
      uint num1 = Convert.ToUInt32(nCount);
      uint* pElements1 = pElements;
      while (num1 > 0U)
      {
        // Chunks are capped at 536870911 elements, so the byte count, at most 2147483644, fits in
        // a uint. For example, 1000 elements go in one chunk of 4000 bytes.
        uint num2 = num1 < 536870911U ? num1 : 536870911U;
        dzx(ar, (void*)pElements1, Convert.ToUInt32(num2 * 4U));
        num1 -= num2;
        pElements1 = (uint*)((nint)pElements1 + (nint)(num2 * 4U));
      }
    }
    else
    {
      uint num1 = Convert.ToUInt32(nCount);
      uint* pElements1 = pElements;
      while (num1 > 0U)
      {
        uint num2 = num1 < 536870911U ? num1 : 536870911U;
        uint num3 = Convert.ToUInt32(num2 * 4U);
        // Every chunk must come back with exactly the requested byte count. A short read throws an
        // archive exception with cause 3.
        if ((uint)dzy(ar, (void*)pElements1, num3) != num3)
          AfxThrowArchiveException(Convert.ToInt32(3), Convert.ToUInt32(0));
        num1 -= num2;
        pElements1 = (uint*)((nint)pElements1 + (nint)(num2 * 4U));
      }
    }
  }

  internal static int dpu(CEmbObjectBase** pElement1, CEmbObjectBase** pElement2)
  {
    // Throws when either pointer is null. It returns 1 when both slots hold the same object
    // pointer, else 0.
    if (((nint)pElement1 == 0L ? 0 : ((nint)pElement2 != 0L ? 1 : 0)) == 0)
      AfxThrowInvalidArgException();
    return *(int*)pElement1 != *(int*)pElement2 ? 0 : 1;
  }

  internal static void dpw(dy* b, uint hashSize, int bAllocNow)
  {
    // Any existing bucket table is released first, so calling this again never leaks the old
    // table.
    if ((nint)(*(int*)((nint)b + 4)) != 0L)
    {
      dzp(*(int*)((nint)b + 4));
      *(int*)((nint)b + 4) = 0;
    }
    if (bAllocNow != 0)
    {
      // Bucket bytes are hashSize times 4. Sizes above 1073741823 would overflow that product, so
      // they request uint.MaxValue instead. For example, 17 buckets need 68 bytes.
      uint num = hashSize <= 1073741823U ? hashSize * 4U : uint.MaxValue;
      dy.CAssoc** newObject = (dy.CAssoc**)eaa(num);
      *(int*)((nint)b + 4) = (int)newObject;
      if ((nint)(*(int*)((nint)b + 4)) == 0L)
        AfxThrowInvalidArgException();
      // New buckets are zeroed so every chain starts empty.
      memset(*(int*)((nint)b + 4), 0, Convert.ToUInt32(hashSize * 4U));
    }
    *(int*)((nint)b + 8) = (int)hashSize;
  }

  internal static int dqa(CPtrList* b)
  {
    // Returns 1 when the count at offset 12 is zero.
    return *(int*)((nint)b + 12) != 0 ? 0 : 1;
  }

  internal static void dqg(ATL.CRegKey* b)
  {
    // Closes the key only when a handle is held. Both the handle and the field at offset 4 end up
    // cleared, so a repeated call is harmless.
    if (*(int*)b != 0)
    {
      RegCloseKey(*(int*)b);
      *(int*)b = 0;
    }
    *(int*)((nint)b + 4) = 0;
  }

  internal static CEmbObjectBase* dqh(CFastList* b, __POSITION** Pos)
  {
    // Pos must point at a live node, otherwise this throws. Pos advances to the node's first
    // field, the next link, and the element stored at offset 8 is returned.
    CObList.CNode* cnode = (CObList.CNode*)*(int*)Pos;
    if ((nint)cnode == 0L)
      AfxThrowInvalidArgException();
    *(int*)Pos = *(int*)cnode;
    CEmbObjectBase* embObjectBase = (CEmbObjectBase*)*(int*)((nint)cnode + 8);
    return embObjectBase;
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool dqj(dw* b)
  {
    return Convert.ToBoolean(*(byte*)((nint)b + 32));
  }

  internal static void dql(dw* b)
  {
    for (; *(int*)((nint)b + 12) == 0; dqk(b))
      ;
  }

  internal static void dqm(CWnd* b)
  {
    UpdateWindow(*(int*)((nint)b + 32));
  }

  internal static CFastList* dqr(CEmbDoc* b)
  {
    // Returns an address inside the document, not a copy, so changes through it affect the
    // document's list.
    return (CFastList*)((nint)b + 1076);
  }

  internal static CDC* dqs(CEmbDCPtr* b)
  {
    return (CDC*)*(int*)((nint)b + 4);
  }

  internal static CEmbDC* dqt(CEmbDCPtr* b)
  {
    return (CEmbDC*)*(int*)((nint)b + 4);
  }

  internal static CWaitCursor* dqx(CWaitCursor* b)
  {
    // Calls ese on the module-state field and returns the same object it was given.
    ese(*(int*)((nint)AfxGetModuleState() + 4));
    return b;
  }

  internal static void dqy(CWnd* b, tagRECT* lpRect, int bErase)
  {
    InvalidateRect(*(int*)((nint)b + 32), lpRect, bErase);
  }

  internal static long dqz(long* _Time)
  {
    return _time64(_Time);
  }

  internal static CRuntimeClass* drc()
  {
    CRuntimeClass* runtimeClass = eyk();
    return runtimeClass;
  }

  internal static int dri(
    CPageEmbroideryDataInfo* b,
    uint nIDTemplate,
    CWnd* pParentWnd)
  {
    int num = ebl((CDialog*)b, Convert.ToUInt16(nIDTemplate), pParentWnd);
    return Convert.ToInt32(num);
  }

  internal static AFX_MSGMAP* drl(CPageEmbroideryDataInfo* b)
  {
    AFX_MSGMAP* newMessageMap = drm();
    return newMessageMap;
  }

  internal static void drt(CPageEmbroideryDataInfo* b)
  {
    CEmbObjectEmbr* embObjectEmbr = erc(*(int*)((nint)b + 220));
    // The result of eyg is stored at 188 only when erc yields an object and the int at 192 is
    // nonzero. eyb is then called with 0 either way.
    if ((nint)embObjectEmbr != 0L && (uint)*(int*)((nint)b + 192) > 0U)
      *(int*)((nint)b + 188) = eyg(embObjectEmbr, *(int*)((nint)b + 192), *(int*)((nint)b + 220) + 372);
    int num = 0;
    eyb((CWnd*)b, num);
  }

  internal static void drx(CPageEmbroideryDataInfo* b)
  {
    List<Color> colorList = new List<Color>();
    List<int> intList3 = new List<int>();
    List<int> intList4 = new List<int>();
    // The list count at offset 8 is read again from exx on every pass, and each record is
    // bounds-checked before use. An empty list shows the dialog with three empty lists.
    for (int index1 = 0; index1 < *(int*)((nint)exx(*(int*)((nint)b + 224) + 16) + 8); ++index1)
    {
      dz* sequinList1 = exx(*(int*)((nint)b + 224) + 16);
      CDataColorsSequinList.CDataColorsSequin* sequin1 = null;
      if (index1 >= 0 && index1 < *(int*)((nint)sequinList1 + 8))
        sequin1 = (CDataColorsSequinList.CDataColorsSequin*)(*(int*)((nint)sequinList1 + 4) + index1 * 12);
      else
        AfxThrowInvalidArgException();
      uint num = (uint)*(int*)sequin1;
      // The low byte is red, the next byte is green and the third is blue. For example, 0x00336699
      // gives R 0x99, G 0x66 and B 0x33.
      Color color = Color.FromArgb((int)(byte)(num & 255U), (int)(byte)((ushort)num >> 8 & 255), (int)(byte)(num >> 16 & 255U));
      colorList.Add(color);
      dz* sequinList2 = exx(*(int*)((nint)b + 224) + 16);
      CDataColorsSequinList.CDataColorsSequin* sequin2 = null;
      if (index1 >= 0 && index1 < *(int*)((nint)sequinList2 + 8))
        sequin2 = (CDataColorsSequinList.CDataColorsSequin*)(*(int*)((nint)sequinList2 + 4) + index1 * 12);
      else
        AfxThrowInvalidArgException();
      uint num1 = (uint)*(int*)((nint)sequin2 + 4);
      intList3.Add((int)num1);
      dz* sequinList3 = exx(*(int*)((nint)b + 224) + 16);
      CDataColorsSequinList.CDataColorsSequin* sequin3 = null;
      if (index1 >= 0 && index1 < *(int*)((nint)sequinList3 + 8))
        sequin3 = (CDataColorsSequinList.CDataColorsSequin*)(*(int*)((nint)sequinList3 + 4) + index1 * 12);
      else
        AfxThrowInvalidArgException();
      uint num2 = (uint)*(int*)((nint)sequin3 + 8);
      intList4.Add((int)num2);
    }
    // The three lists are passed in index order, so entry i of each describes the same record. The
    // dialog is shown modally.
    new PaillettesInfo.PaillInfo(colorList, intList3, intList4).ShowDialog();
  }

  internal static int dry(CPageEmbroideryDataInfo* b)
  {
    exw((CDialog*)b);
    // When the int at 180 is zero, control 2053 is passed to etc with 0. The result is always 1.
    if (*(int*)((nint)b + 180) == 0)
    {
      CWnd* control = ech((CWnd*)b, 2053);
      etc(control, 0);
    }
    return Convert.ToInt32(1);
  }

  internal static CRuntimeClass* drz()
  {
    CRuntimeClass* runtimeClass = fek();
    return runtimeClass;
  }

  internal static AFX_MSGMAP* dsg(CPSheetEntityProperties* b)
  {
    AFX_MSGMAP* newMessageMap = dsh();
    return newMessageMap;
  }

  internal static int dsj(CPSheetEntityProperties* b)
  {
    eop(*(int*)((nint)AfxGetModuleState() + 4));
    int num = fab((CMFCPropertySheet*)b);
    // The return value of fab is kept and returned after faa runs.
    faa((CPropertySheet*)b, dzk((ATL.at*)((nint)b + 27776)), Convert.ToUInt32(0));
    return Convert.ToInt32(num);
  }

  internal static void dsk(CPSheetEntityProperties* b, PAGES Page, int Calculate)
  {
    // This only sets the page bit; no path here clears it. Calculate overwrites the int at 27768
    // each time.
    dsw((PROPERTY_PAGES*)((nint)b + 27760), Convert.ToInt32(Page));
    *(int*)((nint)b + 27768) = Calculate;
  }

  internal static int dsm(CPSheetEntityProperties* b)
  {
    PROPERTY_PAGES* pages = (PROPERTY_PAGES*)((nint)b + 27760);
    // Returns 1 if any listed page bit is set. Bits 33 and 34 fall in byte 4 of the bitset, so the
    // check reaches beyond the first four bytes.
    return dsy(pages, 3) || dsy(pages, 4) || dsy(pages, 5) || dsy(pages, 6) || dsy(pages, 23) || dsy(pages, 25) || dsy(pages, 26) || dsy(pages, 27) || dsy(pages, 7) || dsy(pages, 8) || dsy(pages, 9) || dsy(pages, 10) || dsy(pages, 11) || dsy(pages, 12) || dsy(pages, 13) || dsy(pages, 14) || dsy(pages, 17) || dsy(pages, 16) || dsy(pages, 22) || dsy(pages, 20) || dsy(pages, 21) || dsy(pages, 29) || dsy(pages, 30) || dsy(pages, 28) || dsy(pages, 2) || dsy(pages, 33) || dsy(pages, 34) ? 1 : 0;
  }

  internal static int dso(CPSheetEntityProperties* b)
  {
    // Tests bit 4 of the third byte of the field at 27752. Only when it is set does the result
    // come from eyu on the page at 24812.
    return ((int)*(byte*)((nint)b + 27752 + 2L) & 1 << 4) != 0 ? eyu((CPagePropBorers*)((nint)b + 24812)) : 0;
  }

  internal static CRectFlo* dsp(CPSheetEntityProperties* b)
  {
    return (CRectFlo*)((nint)b + 27860);
  }

  internal static CUndo* dst(iv* b)
  {
    CUndo* cundo = (CUndo*)edq((CPtrList*)b);
    return cundo;
  }

  internal static CEmbDC* dsu(CEmbDCPtr* b)
  {
    return (CEmbDC*)*(int*)((nint)b + 4);
  }

  internal static int dsv(PROPERTY_PAGES* b)
  {
    byte num1 = 0;
    // ORs all 8 bytes (64 bits), so the result is 1 only when no page bit is set.
    for (int index = 0; (uint)index < 8U; ++index)
      num1 |= (byte)((uint)*(byte*)((nint)b + index));
    return num1 != (byte)0 ? 0 : 1;
  }

  internal static void dsw(PROPERTY_PAGES* b, int bitNr)
  {
    // For example, bit 13 maps to byte 1 with mask 0x20. Nothing checks bitNr, so it must lie
    // between 0 and 63.
    int num = bitNr / 8;
    int index = bitNr % 8;
    byte num1 = 1;
    *(sbyte*)((nint)b + (nint)num) = (sbyte)(*(byte*)((nint)b + (nint)num) | (byte)((uint)num1 << index));
  }

  internal static void dsx(PROPERTY_PAGES* b, int bitNr)
  {
    int num = bitNr / 8;
    int index = bitNr % 8;
    byte num1 = 1;
    ref sbyte local = ref *(sbyte*)((nint)b + (nint)num);
    byte num2 = (byte)((uint)num1 << index);
    // XOR toggles the bit rather than clearing it, so calling this on a bit that is already clear
    // sets it.
    local = (sbyte)((uint)num2 ^ *(byte*)((nint)b + (nint)num));
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool dsy(PROPERTY_PAGES* b, int bitNr)
  {
    int num1 = bitNr / 8;
    int num2 = bitNr % 8;
    byte num3 = *(byte*)((nint)b + (nint)num1);
    // For example, bit 33 reads byte 4 and shifts it right by 1.
    int num4 = ((int)num3 >> num2 & 1) != 0 ? 1 : 0;
    return num4 != 0;
  }

  internal static void dsz(PROPERTY_PAGES* b)
  {
  }

  /// <summary>
  /// Returns 1 when bit 0 of the word at 48 is set and the byte at 52 equals 26. dtb is the same
  /// check against 27.
  /// </summary>
  internal static int dta(CEmbObjectStitch* b) => ((int)*(ushort*)((nint)b + 48L) & 1) == 1 && (int)*(byte*)((nint)b + 52L) == 26 ? 1 : 0;

  internal static int dtb(CEmbObjectStitch* b) => ((int)*(ushort*)((nint)b + 48L) & 1) == 1 && (int)*(byte*)((nint)b + 52L) == 27 ? 1 : 0;
}
