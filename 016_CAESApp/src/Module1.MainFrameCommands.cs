/*
 * Handles the main frame's ribbon commands and their update events. Update handlers read the
 * command id from the CCmdUI, find the matching ribbon element with cmx, work out an enabled value
 * (and sometimes a second value), and push it with cmv or cmu. Command handlers mostly pass a
 * number and the view from csu to esi on the UI manager, or act on the document returned by cst.
 * Most enable decisions combine eso on the frame's embedded work state, keyed by the same command
 * id, with eti queries on the current application and with the counts of device lists. All shared
 * state is reached through fixed byte offsets into the frame and document, and stored 4-byte ints
 * are used as pointers, so every accessor depends on that memory layout.
 */
using ATL;
using System;

internal partial class Module1
{
	/// <summary>
	/// Byte offsets into the CMainFrame object; the last three are applied to the document returned
	/// by cst, not to the frame. Other offsets, such as 23980 and 38800, are written inline in the
	/// handlers below.
	/// </summary>
	private const int RibbonOffset = 38812;
	private const int WorkStateOffset = 48808;
	private const int UiManagerOffset = 49660;
	private const int DevicesPanelOffset = 12740;
	private const int DataFlowManagerOffset = 13468;
	private const int DeviceFlagOffset = 11840;
	private const int OptionFlagOffset = 49804;
	private const int CurrentToolOffset = 49820;
	private const int NameDropContainerOffset = 1012;
	private const int DocumentToggleOffset = 1216;
	private const int DocumentModeOffset = 684;

	private static unsafe int Ribbon(CMainFrame* frame)
	{
		// Reads a 4-byte int stored in the frame and returns it as the ribbon handle; cmx, cmv and
		// cmu all take this value.
		return *(int*)((byte*)frame + RibbonOffset);
	}

	private static unsafe CWorkState* WorkState(CMainFrame* frame)
	{
		// Returns an address inside the frame rather than reading a value there, so the work state
		// is an object embedded in the frame itself.
		return (CWorkState*)((byte*)frame + WorkStateOffset);
	}

	private static unsafe int UiManager(CMainFrame* frame)
	{
		// Reads a stored 4-byte value; esi, esh, eqb, eml and emk all receive it as the UI
		// manager.
		return *(int*)((byte*)frame + UiManagerOffset);
	}

	private static unsafe CIODevicesControlPanel* DevicesPanel(CMainFrame* frame)
	{
		// Like WorkState, this is the address of a panel embedded in the frame, not a pointer
		// loaded from it.
		return (CIODevicesControlPanel*)((byte*)frame + DevicesPanelOffset);
	}

	private static unsafe int FrameInt(CMainFrame* frame, int offset)
	{
		// Generic 4-byte read at any frame offset; dbj writes back through the same address for
		// OptionFlagOffset.
		return *(int*)((byte*)frame + offset);
	}

	private static unsafe uint CommandId(CCmdUI* pCmdUI)
	{
		// The command id is the int at byte 4 of the CCmdUI. Each update handler uses it twice: as
		// the key for eso and to find the ribbon element with cmx.
		return (uint)(*(int*)((byte*)pCmdUI + 4));
	}

	private static unsafe CAESApp* CurrentApp()
	{
		// Takes the 4-byte value at byte 4 of the module state returned by AfxGetModuleState and
		// treats it as the application object.
		return (CAESApp*)(*(int*)((byte*)AfxGetModuleState() + 4));
	}

	private static unsafe int Count(void* list)
	{
		// Reads the int at byte 12 of a list object as its element count. It dereferences the
		// list, so the caller must pass a non-null pointer.
		return *(int*)((byte*)list + 12);
	}

	private static int LicenseHint()
	{
		// Yields 1 when rand() returns less than cgg and 0 otherwise. The result is only passed on
		// as the third argument of eti, so it can differ from one call to the next.
		if (rand() < cgg)
		{
			return 1;
		}
		return 0;
	}

	internal static unsafe void dao(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		v* element;
		enabled = 0;
		// Stays disabled unless eso accepts the command; only then is eti queried with 40, and its
		// result becomes the enabled value as it stands.
		if (eso(WorkState(frame), CommandId(pCmdUI)) != 0)
		{
			CAESApp* app = CurrentApp();
			enabled = eti(app, 40, 0);
		}
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		cmv(Ribbon(frame), element, enabled);
	}
	internal static unsafe void dar(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		CEmbDoc* doc;
		jj* devices;
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		devices = end(DevicesPanel(frame));
		doc = cst(frame);
		// The && chain stops at the first false test, so erc is called only on a non-null doc and
		// Count only on a non-null list. Reordering these tests would dereference null.
		if (eso(WorkState(frame), CommandId(pCmdUI)) != 0 && doc != null && erc(doc) != null && devices != null && Count(devices) != 0)
		{
			enabled = 1;
		}
		else
		{
			enabled = 0;
		}
		cmv(Ribbon(frame), element, enabled);
	}
	internal static unsafe void dau(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		jj* devices;
		CEmbDoc* doc;
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		doc = cst(frame);
		devices = ena(DevicesPanel(frame));
		// Same checks as dar, but the list comes from ena and the int at DeviceFlagOffset must
		// also be nonzero.
		if (eso(WorkState(frame), CommandId(pCmdUI)) != 0 && FrameInt(frame, DeviceFlagOffset) != 0 && doc != null && erc(doc) != null && devices != null && Count(devices) != 0)
		{
			enabled = 1;
		}
		else
		{
			enabled = 0;
		}
		cmv(Ribbon(frame), element, enabled);
	}
	internal static unsafe void dav(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		CAESApp* app;
		v* element;
		enabled = 0;
		app = CurrentApp();
		// Enabled if eti returns exactly 1 for 11 or else for 10; any other nonzero value does not
		// count here.
		if (eti(app, 11, LicenseHint()) == 1)
		{
			enabled = 1;
		}
		else if (eti(app, 10, LicenseHint()) == 1)
		{
			enabled = 1;
		}
		// Only when neither eti query returned 1 does a non-empty list from emz enable the
		// element.
		if (enabled == 0)
		{
			jj* devices = emz(DevicesPanel(frame));
			if (Count(devices) != 0)
			{
				enabled = 1;
			}
			else
			{
				enabled = 0;
			}
		}
		// The eso check runs last and overrides every earlier result. For example, eti(11) == 1
		// still ends disabled when eso returns 0.
		if (eso(WorkState(frame), CommandId(pCmdUI)) == 0)
		{
			enabled = 0;
		}
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		cmv(Ribbon(frame), element, enabled);
	}
	internal static unsafe void daw(CMainFrame* frame)
	{
		// The data flow manager is embedded in the frame at DataFlowManagerOffset. emy is called
		// first; the list returned by enz is then processed by enp and dql only when its count is
		// nonzero.
		emy((CDataFlowManager*)((byte*)frame + DataFlowManagerOffset), emx(65), 0);
		if (Count(enz()) != 0)
		{
			enp(enz());
			dql(enz());
		}
	}
	internal static unsafe void dax(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		jj* devices;
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		devices = emz(DevicesPanel(frame));
		// Count is evaluated before eso, so emz must return a non-null list.
		if (Count(devices) != 0 && eso(WorkState(frame), CommandId(pCmdUI)) != 0)
		{
			enabled = 1;
		}
		else
		{
			enabled = 0;
		}
		cmv(Ribbon(frame), element, enabled);
	}
	internal static unsafe void dbi(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 check;
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		if (FrameInt(frame, OptionFlagOffset) != 0)
		{
			check = 1;
		}
		else
		{
			check = 0;
		}
		// The first value given to cmu is always 1 here; the second is 1 when the int at
		// OptionFlagOffset is nonzero.
		cmu(Ribbon(frame), element, 1, check);
	}
	internal static unsafe void dbj(CMainFrame* frame)
	{
		Int32 value;
		// Flips the option flag between 0 and 1. Any nonzero value, for example 5, becomes 0, and
		// 0 becomes 1; dbi reads the same field.
		if (FrameInt(frame, OptionFlagOffset) == 0)
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		*(int*)((byte*)frame + OptionFlagOffset) = value;
	}
	internal static unsafe void dbk(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		Int32 licensed;
		CAESApp* app = CurrentApp();
		v* element;
		// Either eti query returning nonzero is enough; || stops after the first one that
		// succeeds, so the second query then runs no LicenseHint.
		if (eti(app, 23, LicenseHint()) != 0 || eti(app, 30, LicenseHint()) != 0)
		{
			licensed = 1;
		}
		else
		{
			licensed = 0;
		}
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		if (licensed != 0 && eso(WorkState(frame), CommandId(pCmdUI)) != 0)
		{
			enabled = 1;
		}
		else
		{
			enabled = 0;
		}
		cmv(Ribbon(frame), element, enabled);
	}
	internal static unsafe void dbl(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		CAESApp* app = CurrentApp();
		Int32 enabled;
		Int32 licensed;
		v* element;
		// Same pattern as dbk, with eti queries for 23, 12 and 20.
		if (eti(app, 23, LicenseHint()) != 0 || eti(app, 12, LicenseHint()) != 0 || eti(app, 20, LicenseHint()) != 0)
		{
			licensed = 1;
		}
		else
		{
			licensed = 0;
		}
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		if (licensed != 0 && eso(WorkState(frame), CommandId(pCmdUI)) != 0)
		{
			enabled = 1;
		}
		else
		{
			enabled = 0;
		}
		cmv(Ribbon(frame), element, enabled);
	}
	internal static unsafe void dbm(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		CAESApp* app;
		v* element;
		enabled = 0;
		app = CurrentApp();
		// Identical steps to dav: eti 11 or 10 equal to 1, else a non-empty emz list, with eso
		// able to veto the result.
		if (eti(app, 11, LicenseHint()) == 1)
		{
			enabled = 1;
		}
		else if (eti(app, 10, LicenseHint()) == 1)
		{
			enabled = 1;
		}
		if (enabled == 0)
		{
			jj* devices = emz(DevicesPanel(frame));
			if (Count(devices) != 0)
			{
				enabled = 1;
			}
			else
			{
				enabled = 0;
			}
		}
		if (eso(WorkState(frame), CommandId(pCmdUI)) == 0)
		{
			enabled = 0;
		}
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		cmv(Ribbon(frame), element, enabled);
	}
	internal static unsafe void dbn(CMainFrame* frame)
	{
		CAESApp* app = CurrentApp();
		// Calls emq on the current application with 0; the frame is not used.
		emq(app, 0);
	}
	internal static unsafe void dbu(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		enabled = 0;
		// Needs a document from cst and eso's approval before eml on the UI manager decides; cmu
		// then gets that value and 0.
		if (cst(frame) != null && eso(WorkState(frame), CommandId(pCmdUI)) != 0)
		{
			if (eml(UiManager(frame)) != 0)
			{
				enabled = 1;
			}
			else
			{
				enabled = 0;
			}
		}
		else
		{
			enabled = 0;
		}
		cmu(Ribbon(frame), element, enabled, 0);
	}
	internal static unsafe void dbv(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		enabled = 0;
		// Same as dbu, but emk on the UI manager decides.
		if (cst(frame) != null && eso(WorkState(frame), CommandId(pCmdUI)) != 0)
		{
			if (emk(UiManager(frame)) != 0)
			{
				enabled = 1;
			}
			else
			{
				enabled = 0;
			}
		}
		else
		{
			enabled = 0;
		}
		cmu(Ribbon(frame), element, enabled, 0);
	}
	internal static unsafe void dbx(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		// The raw value returned by eso is passed on unchanged as the enabled state.
		enabled = eso(WorkState(frame), CommandId(pCmdUI));
		cmv(Ribbon(frame), element, enabled);
	}
	internal static unsafe void dby(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		enabled = eso(WorkState(frame), CommandId(pCmdUI));
		cmv(Ribbon(frame), element, enabled);
	}
	internal static unsafe void dca(CMainFrame* frame)
	{
		// dca and dcb pass the same stored int at frame offset 23980 to emg and emf respectively.
		emg(FrameInt(frame, 23980));
	}
	internal static unsafe void dcb(CMainFrame* frame)
	{
		emf(FrameInt(frame, 23980));
	}
	internal static unsafe void dcg(CMainFrame* frame)
	{
		// Like most command handlers here, this passes the UI manager, the view from csu and a
		// fixed number to esi; the handlers differ only in that number.
		esi(UiManager(frame), csu(frame), 453);
	}
	internal static unsafe void dch(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 454);
	}
	internal static unsafe void dci(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 829);
	}
	internal static unsafe void dcj(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 743);
	}
	internal static unsafe void dck(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 744);
	}
	internal static unsafe void dcl(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 747);
	}
	internal static unsafe void dcn(CMainFrame* frame)
	{
		CEmbView* view = null;
		Int32 hint;
		// hint is 1 when rand() exceeds cgd. This is the reverse comparison of LicenseHint, and
		// both feed eti's third argument.
		if (rand() > cgd)
		{
			hint = 1;
		}
		else
		{
			hint = 0;
		}
		// The view is fetched only when eti returns nonzero for 40; otherwise view stays null and
		// esi is skipped.
		if (eti(CurrentApp(), 40, hint) != 0)
		{
			view = csu(frame);
		}
		if (view != null)
		{
			esi(UiManager(frame), view, 830);
		}
	}
	internal static unsafe void dcp(CMainFrame* frame)
	{
		// Runs the same steps as dcn.
		dcn(frame);
	}
	internal static unsafe void dcr(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 804);
	}
	internal static unsafe void dcs(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 745);
	}
	internal static unsafe void dcx(CMainFrame* frame)
	{
		Int32 value;
		// Toggles through elp and elq on the value stored at frame offset 38804: a zero state is
		// set to 1, any nonzero state to 0.
		if (elp(FrameInt(frame, 38804)) == 0)
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		elq(FrameInt(frame, 38804), value);
	}
	internal static unsafe void ddc(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		// The second cmu value comes straight from the int at frame offset 48792, with the first
		// fixed at 1.
		cmu(Ribbon(frame), element, 1, FrameInt(frame, 48792));
	}
	internal static unsafe void ddf(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 32774);
	}
	internal static unsafe void ddg(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 32770);
	}
	internal static unsafe void ddh(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 32773);
	}
	internal static unsafe void ddi(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 32771);
	}
	internal static unsafe void ddj(CMainFrame* frame)
	{
		if (cst(frame) != null)
		{
			Int32 value;
			CEmbDoc* doc = cst(frame);
			// Flips the int at DocumentToggleOffset in the document between 0 and 1; nothing
			// changes when there is no document.
			if (*(int*)((byte*)doc + DocumentToggleOffset) == 0)
			{
				value = 1;
			}
			else
			{
				value = 0;
			}
			doc = cst(frame);
			*(int*)((byte*)doc + DocumentToggleOffset) = value;
		}
	}
	internal static unsafe void ddm(iu* list)
	{
		// ddm and ddn both cast their argument to CPtrList and call eli on it.
		eli((CPtrList*)list);
	}
	internal static unsafe void ddn(iv* list)
	{
		eli((CPtrList*)list);
	}
	internal static unsafe void ddo(CMainFrame* frame, CCmdUI* pCmdUI)
	{
	}
	internal static unsafe void ddq(CMainFrame* frame, CCmdUI* pCmdUI)
	{
	}
	internal static unsafe void ddt(CMainFrame* frame)
	{
		// Passes tool value 4 to esh with the view and 1.
		esh(UiManager(frame), csu(frame), (CTool.TOOL)4, 1);
	}
	internal static unsafe void ddv(CMainFrame* frame)
	{
		eld(FrameInt(frame, 38808));
	}
	internal static unsafe void ddw(CMainFrame* frame, CCmdUI* pCmdUI)
	{
	}
	internal static unsafe void deb(CMainFrame* frame)
	{
		CEmbDoc* doc;
		doc = cst(frame);
		// deb, ded and def call ekx on the document with 0, 1 and 2; each one does nothing without
		// a document.
		if (doc != null) ekx(doc, 0);
	}
	internal static unsafe void ded(CMainFrame* frame)
	{
		CEmbDoc* doc;
		doc = cst(frame);
		if (doc != null) ekx(doc, (CEmbDoc.TIPO_RICALCOLO)1);
	}
	internal static unsafe void def(CMainFrame* frame)
	{
		CEmbDoc* doc;
		doc = cst(frame);
		if (doc != null) ekx(doc, (CEmbDoc.TIPO_RICALCOLO)2);
	}
	internal static unsafe void deh(CMainFrame* frame)
	{
		// The pane is embedded in the frame at byte 27720, and its address is passed to ekw.
		ekw((CPaneDialogBackground*)((byte*)frame + 27720));
	}
	internal static unsafe void dej(CMainFrame* frame)
	{
		// dej and dek call eku with true and false, guarded by the same document check.
		if (cst(frame) != null) eku(cst(frame), true);
	}
	internal static unsafe void dek(CMainFrame* frame)
	{
		if (cst(frame) != null) eku(cst(frame), false);
	}
	internal static unsafe void del(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 565);
	}
	internal static unsafe void dem(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 461);
	}
	internal static unsafe void den(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		enabled = eso(WorkState(frame), CommandId(pCmdUI));
		// Passes eso's result as cmu's first value and always 0 as the second.
		cmu(Ribbon(frame), element, enabled, 0);
	}
	internal static unsafe void deo(CMainFrame* frame)
	{
		// deo and dep call ekt on the document with 0 and 1.
		if (cst(frame) != null) ekt(cst(frame), 0);
	}
	internal static unsafe void dep(CMainFrame* frame)
	{
		if (cst(frame) != null) ekt(cst(frame), 1);
	}
	internal static unsafe void deq(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 819);
	}
	internal static unsafe void der(CMainFrame* frame)
	{
		CEmbObjectEmbr* embroidery;
		CEmbDoc* doc;
		doc = cst(frame);
		embroidery = null;
		if (doc != null)
		{
			// erc is called only on a non-null document, and eks only on a non-null result from
			// erc.
			embroidery = erc(doc);
		}
		if (embroidery != null) eks(embroidery);
	}
	internal static unsafe void des(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		enabled = eso(WorkState(frame), CommandId(pCmdUI));
		cmu(Ribbon(frame), element, enabled, 0);
	}
	internal static unsafe void deu(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		CAESApp* app;
		app = CurrentApp();
		enabled = 0;
		v* element;
		if (app != null)
		{
			CStringArray* names = eox(app);
			// The int at byte 8 of the array returned by eox must exceed 1: a value of 2 enables
			// the element, while 0 or 1 disables it. A null application leaves it disabled.
			if (*(int*)((byte*)names + 8) > 1)
			{
				enabled = 1;
			}
			else
			{
				enabled = 0;
			}
		}
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		cmu(Ribbon(frame), element, enabled, 0);
	}
	internal static unsafe void dev(CMainFrame* frame)
	{
		CEmbObjectEmbr* embroidery;
		CEmbDoc* doc;
		doc = cst(frame);
		embroidery = null;
		if (doc != null)
		{
			embroidery = erc(doc);
		}
		// Same null-guarded steps as der, but calls ekp.
		if (embroidery != null) ekp(embroidery);
	}
	internal static unsafe void dew(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		enabled = eso(WorkState(frame), CommandId(pCmdUI));
		cmu(Ribbon(frame), element, enabled, 0);
	}
	internal static unsafe void dex(CMainFrame* frame)
	{
		// eko receives the stored int at frame offset 38800; dez uses the same value.
		eko(FrameInt(frame, 38800));
	}
	internal static unsafe void dez(CMainFrame* frame)
	{
		Byte value;
		// Inverts the bool reported by ekm and writes it back with ekn.
		if (!ekm(FrameInt(frame, 38800)))
		{
			value = 1;
		}
		else
		{
			value = 0;
		}
		ekn(FrameInt(frame, 38800), value != 0);
	}
	internal static unsafe void dfb(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 484);
	}
	internal static unsafe void dfd(CMainFrame* frame, UInt32 nID)
	{
		CTool.TOOL tool;
		// The toolbar embedded at frame byte 35476 maps the command id nID to a tool through ekl,
		// and esh then selects that tool.
		tool = ekl((CInsShapesInclToolBar*)((byte*)frame + 35476), nID);
		esh(UiManager(frame), csu(frame), tool, 1);
	}
	internal static unsafe void dfe(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 487);
	}
	internal static unsafe void dff(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 488);
	}
	internal static unsafe void dfg(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 489);
	}
	internal static unsafe void dfi(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		enabled = eso(WorkState(frame), CommandId(pCmdUI));
		cmv(Ribbon(frame), element, enabled);
	}
	internal static unsafe void dfj(CMainFrame* frame)
	{
		// dfj and dfl pass icon-list actions 9 and 10 to cza; their update handlers, dfk and dfm,
		// use the same test.
		cza(frame, (CEmbIconList.ACTION)9);
	}
	internal static unsafe void dfk(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		Int32 licensed;
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		licensed = eti(CurrentApp(), 15, LicenseHint());
		// Needs nonzero eti for 15, eso's approval and a document from cst.
		if (licensed != 0 && eso(WorkState(frame), CommandId(pCmdUI)) != 0 && cst(frame) != null)
		{
			enabled = 1;
		}
		else
		{
			enabled = 0;
		}
		cmu(Ribbon(frame), element, enabled, 0);
	}
	internal static unsafe void dfl(CMainFrame* frame)
	{
		cza(frame, (CEmbIconList.ACTION)10);
	}
	internal static unsafe void dfm(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		Int32 licensed;
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		licensed = eti(CurrentApp(), 15, LicenseHint());
		if (licensed != 0 && eso(WorkState(frame), CommandId(pCmdUI)) != 0 && cst(frame) != null)
		{
			enabled = 1;
		}
		else
		{
			enabled = 0;
		}
		cmu(Ribbon(frame), element, enabled, 0);
	}
	internal static unsafe void dfn(CMainFrame* frame)
	{
		// The text pane is embedded at frame byte 31504.
		ekd((CPaneDialogText*)((byte*)frame + 31504));
	}
	internal static unsafe void dfo(CMainFrame* frame)
	{
		// dfo, dfp and dfq pass entity values 4, 5 and 6 to ekc on the document.
		if (cst(frame) != null) ekc(cst(frame), (CEmbObjectEntity.PAC_TP)4);
	}
	internal static unsafe void dfp(CMainFrame* frame)
	{
		if (cst(frame) != null) ekc(cst(frame), (CEmbObjectEntity.PAC_TP)5);
	}
	internal static unsafe void dfq(CMainFrame* frame)
	{
		if (cst(frame) != null) ekc(cst(frame), (CEmbObjectEntity.PAC_TP)6);
	}
	internal static unsafe void dfr(CMainFrame* frame)
	{
		if (cst(frame) != null) ekb(cst(frame));
	}
	internal static unsafe void dfv(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 check;
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		// The second cmu value is the int at frame offset 48796 as it stands.
		check = FrameInt(frame, 48796);
		cmu(Ribbon(frame), element, 1, check);
	}
	internal static unsafe void dfx(CDialogInitNeedle* dialog)
	{
		// dfx and din cast their dialog argument to CDialog and pass it to epm.
		epm((CDialog*)dialog);
	}
	internal static unsafe void dfy(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		cmv(Ribbon(frame), element, eso(WorkState(frame), CommandId(pCmdUI)));
	}
	internal static unsafe void dfz(CMainFrame* frame)
	{
		CEmbObjectEmbr* embroidery;
		CEmbDoc* doc;
		doc = cst(frame);
		if (doc != null)
		{
			embroidery = erc(doc);
			if (embroidery != null) ejx(embroidery);
		}
	}
	internal static unsafe void dga(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		cmv(Ribbon(frame), element, eso(WorkState(frame), CommandId(pCmdUI)));
	}
	internal static unsafe void dgc(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		cmv(Ribbon(frame), element, eso(WorkState(frame), CommandId(pCmdUI)));
	}
	internal static unsafe void dgj(CMainFrame* frame)
	{
		// dgj through dhb each pass their own fixed number to esi; the empty handlers between them
		// change no ribbon state.
		esi(UiManager(frame), csu(frame), 1639);
	}
	internal static unsafe void dgk(CMainFrame* frame, CCmdUI* pCmdUI)
	{
	}
	internal static unsafe void dgl(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 1640);
	}
	internal static unsafe void dgm(CMainFrame* frame, CCmdUI* pCmdUI)
	{
	}
	internal static unsafe void dgn(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 1643);
	}
	internal static unsafe void dgo(CMainFrame* frame, CCmdUI* pCmdUI)
	{
	}
	internal static unsafe void dgp(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 1644);
	}
	internal static unsafe void dgq(CMainFrame* frame, CCmdUI* pCmdUI)
	{
	}
	internal static unsafe void dgr(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 1642);
	}
	internal static unsafe void dgs(CMainFrame* frame, CCmdUI* pCmdUI)
	{
	}
	internal static unsafe void dgt(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 1641);
	}
	internal static unsafe void dgu(CMainFrame* frame, CCmdUI* pCmdUI)
	{
	}
	internal static unsafe void dgv(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 1646);
	}
	internal static unsafe void dgw(CMainFrame* frame, CCmdUI* pCmdUI)
	{
	}
	internal static unsafe void dgx(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 1645);
	}
	internal static unsafe void dgy(CMainFrame* frame, CCmdUI* pCmdUI)
	{
	}
	internal static unsafe void dgz(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 1647);
	}
	internal static unsafe void dha(CMainFrame* frame, CCmdUI* pCmdUI)
	{
	}
	internal static unsafe void dhb(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 1648);
	}
	internal static unsafe void dhc(CMainFrame* frame, CCmdUI* pCmdUI)
	{
	}
	internal static unsafe void dhd(CMainFrame* frame)
	{
		CEmbDoc* doc;
		doc = cst(frame);
		// dhd, dhf, dhh and dhj store 0, 1, 2 and 3 in the document's int at DocumentModeOffset.
		if (doc != null) *(int*)((byte*)doc + DocumentModeOffset) = 0;
	}
	internal static unsafe void dhf(CMainFrame* frame)
	{
		CEmbDoc* doc;
		doc = cst(frame);
		if (doc != null) *(int*)((byte*)doc + DocumentModeOffset) = 1;
	}
	internal static unsafe void dhh(CMainFrame* frame)
	{
		CEmbDoc* doc;
		doc = cst(frame);
		if (doc != null) *(int*)((byte*)doc + DocumentModeOffset) = 2;
	}
	internal static unsafe void dhj(CMainFrame* frame)
	{
		CEmbDoc* doc;
		doc = cst(frame);
		if (doc != null) *(int*)((byte*)doc + DocumentModeOffset) = 3;
	}
	internal static unsafe void dhq(CMainFrame* frame, CCmdUI* pCmdUI)
	{
		Int32 enabled;
		Int32 available;
		CNameDropContainer* container;
		CEmbDoc* doc;
		Int32 licensed;
		licensed = eti(CurrentApp(), 13, LicenseHint());
		doc = cst(frame);
		container = null;
		if (licensed != 0 && doc != null)
		{
			// The container pointer is read from the document only when eti for 13 is nonzero and
			// a document exists; otherwise it stays null.
			container = (CNameDropContainer*)(*(int*)((byte*)doc + NameDropContainerOffset));
		}
		v* element;
		element = cmx(Ribbon(frame), CommandId(pCmdUI));
		// available requires both a loaded container and a nonzero eti result; eso then has the
		// final say.
		if (container != null && licensed != 0)
		{
			available = 1;
		}
		else
		{
			available = 0;
		}
		if (available != 0 && eso(WorkState(frame), CommandId(pCmdUI)) != 0)
		{
			enabled = 1;
		}
		else
		{
			enabled = 0;
		}
		cmv(Ribbon(frame), element, enabled);
	}
	internal static unsafe void dhr(CMainFrame* frame)
	{
		CWnd* window;
		CEmbDoc* doc;
		doc = cst(frame);
		// ejl is called only when the document's container field is nonzero.
		if (*(int*)((byte*)doc + NameDropContainerOffset) != 0)
		{
			ejl(cst(frame));
		}
		window = (CWnd*)csu(frame);
		// Reads the 4-byte value at byte 32 of the view and passes it to InvalidateRect with a
		// null rectangle and 1, so the whole area is redrawn and its background erased.
		InvalidateRect(*(int*)((byte*)window + 32), 0, 1);
	}
	internal static unsafe void dht(CMainFrame* frame, Int32 bActive, UInt32 hTask)
	{
		// ejj is called with the frame cast to CMDIFrameWndEx first; only on activation (bActive
		// nonzero) does elu then receive the frame.
		ejj((CMDIFrameWndEx*)frame, bActive, hTask);
		if (bActive != 0)
		{
			elu(WorkState(frame), frame);
		}
	}
	internal static unsafe void dhu(CMainFrame* frame, CUIManager.DEVELOP_TP DevelopTp, CTool.TOOL ToolTp)
	{
		// Subtracting 17 maps tools 17 to 28 onto cases 0 to 11. For example, a tool of 20 gives
		// case 3. Tools below 17 or above 28, such as 29 giving 12, match no case and do nothing.
		switch ((Int32)ToolTp - 17)
		{
		case 0:
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
		case 7:
		case 11:
			// For tools 17 to 24 and 28: eqb gets DevelopTp, the requested tool is selected, and
			// then the tool stored at CurrentToolOffset is selected after it. A stored value of 15
			// is replaced by 13.
			eqb(UiManager(frame), DevelopTp);
			esh(UiManager(frame), csu(frame), ToolTp, 1);
			if (FrameInt(frame, CurrentToolOffset) != 15)
			{
				esh(UiManager(frame), csu(frame), (CTool.TOOL)FrameInt(frame, CurrentToolOffset), 1);
			}
			else
			{
				esh(UiManager(frame), csu(frame), (CTool.TOOL)13, 1);
			}
			break;
		case 8:
			// For cases 8 to 10 (tools 25, 26 and 27), eqb gets 0 and the requested tool is
			// selected; cases 9 and 10 write their tool as 26 and 27, which equals ToolTp. Each
			// then calls czy with 39, 0 and 1.
			eqb(UiManager(frame), 0);
			esh(UiManager(frame), csu(frame), ToolTp, 1);
			czy(frame, (CTool.TOOL)39, 0, 1);
			break;
		case 9:
			eqb(UiManager(frame), 0);
			esh(UiManager(frame), csu(frame), (CTool.TOOL)26, 1);
			czy(frame, (CTool.TOOL)39, 0, 1);
			break;
		case 10:
			eqb(UiManager(frame), 0);
			esh(UiManager(frame), csu(frame), (CTool.TOOL)27, 1);
			czy(frame, (CTool.TOOL)39, 0, 1);
			break;
		}
	}
	internal static unsafe void did(CMainFrame* frame)
	{
		// The motif pane is embedded at frame byte 28652.
		eiy((CPaneDialogMotifonCurve*)((byte*)frame + 28652));
	}
	internal static unsafe void dig(CMainFrame* frame)
	{
		esi(UiManager(frame), csu(frame), 555);
	}
	internal static unsafe void din(CDialogStitchesInShape* dialog)
	{
		epm((CDialog*)dialog);
	}
}
