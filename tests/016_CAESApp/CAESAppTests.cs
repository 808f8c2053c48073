/*
 * Calls Module1 functions of the CAESApp assembly through reflection, the way the native main
 * program calls them, and checks what reaches the frame: posted command messages, the view's
 * scale, command UI states, tool manager commands, and the save, confirm and sequin dialogs.
 * Native objects come from NativeMainProgram.New and Alloc, and fields the tests cannot reach by
 * name are written at raw byte offsets. Dialogs opened by a blocking call are answered from a
 * WinForms timer, whose ticks run inside that dialog's modal message loop; WithDialog and the save
 * test both rely on this.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using Microsoft.Win32;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EvvaRio;
using SaveAs;
using Security_BELLARIO;
using Xunit;
using Button = System.Windows.Forms.Button;
using Timer = System.Windows.Forms.Timer;

namespace Embroidery.Tests
{
    /// <summary>
    /// 016's Module1 functions called as the native main program calls them, on its stand-in (stubs/NativeMainFrame).
    /// Module1 is internal to CAESApp, so the calls go through reflection, as the program's own calls would.
    /// </summary>
    public unsafe class CAESAppTests
    {
        /// <summary>
        /// The two modules share a simple name: the global one takes pointer arguments and the
        /// namespaced one takes managed frame objects. Passing true makes a missing type fail the
        /// class's static initialisation instead of leaving null.
        /// </summary>
        internal static readonly Type Module = Type.GetType("Module1, CAESApp", true);
        internal static readonly Type FrameModule = Type.GetType("CAESApp.Module1, CAESApp", true);

        /// <summary>Calls a function of Module1; Mono's reflection passes IntPtr arguments as the pointers it takes.</summary>
        internal static object Call(Type module, string name, params object[] args)
        {
            // Overloads are told apart only by argument count, so Single throws if no function
            // matches or two share a name and arity. The non-public flag is needed because Module1
            // is internal.
            MethodInfo m = module.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .Single(f => f.Name == name && f.GetParameters().Length == args.Length);
            // Rethrows the inner exception so assertions and test output see the called function's
            // own exception, not the reflection wrapper.
            try { return m.Invoke(null, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        /// <summary>The view that hosts the ribbon, as the native program makes it: control site, events helper, delegate map.</summary>
        internal static CDotNetView* Host(System.Windows.Forms.Control ribbon)
        {
            // Builds the view with a control site whose event helper is stored as a GCHandle
            // IntPtr wrapping the ribbon, so native code can turn it back into the helper. It then
            // hands clf the address 252 bytes into the view.
            CDotNetView* view = NativeMainProgram.New<CDotNetView>();
            Microsoft.VisualC.MFC.CWinFormsControlSite* site = NativeMainProgram.New<Microsoft.VisualC.MFC.CWinFormsControlSite>();
            site->m_gcEventHelper = GCHandle.ToIntPtr(GCHandle.Alloc(new CWinFormsEventsHelper(ribbon)));
            view->m_pSite = site;
            Call(Module, "clf", (IntPtr)((byte*)view + 252));
            return view;
        }

        [Fact]
        public void RibbonCommand_PostsTheFramesCommand_UnlessTheRibbonSetsItself()
        {
            using (EvvaRioControl evvaRio = new EvvaRioControl())
            {
                CDotNetView* view = Host(evvaRio);
                Call(Module, "InitRibbonEvents", (IntPtr)view);
                // The main window is created after InitRibbonEvents; its handle 77 is what the
                // posted message must name.
                NativeMainProgram.MainWnd = NativeMainProgram.New<CWnd>();
                NativeMainProgram.MainWnd->m_hWnd = (IntPtr)77;
                // Cleared after setup so only the message caused by the press is counted.
                NativeMainProgram.Messages.Clear();

                SaveAsTests.Get<Elegant.Ui.ToggleButton>(evvaRio, "BtnZoomBoxIn").Pressed = true;
                // The press posts one message rather than sending it: window 77, message 273,
                // wParam 32823 and Posted true.
                NativeMainProgram.Message posted = Assert.Single(NativeMainProgram.Messages);
                Assert.Equal(new object[] { 77, 273u, 32823u, true }, new object[] { posted.Window, posted.Msg, posted.WParam, posted.Posted });

                // With LockChanged set the ribbon is treated as updating itself, so the grid
                // toggle posts nothing and the list still holds only the zoom message.
                evvaRio.LockChanged = true;
                SaveAsTests.Get<Elegant.Ui.ToggleButton>(evvaRio, "BtnViewGrid").Pressed = true;
                Assert.Single(NativeMainProgram.Messages);
            }
        }

        [Fact]
        public void ZoomBox_SteppedOrTypedValue_BecomesTheActiveViewsScale()
        {
            using (EvvaRioControl evvaRio = new EvvaRioControl())
            {
                // The box sits in a group of the Draw tab: InitRibbonEvents hooks it through ckg.
                Call(Module, "InitRibbonEvents", (IntPtr)Host(evvaRio));
                Elegant.Ui.NumericUpDown zoom = SaveAsTests.Get<Elegant.Ui.NumericUpDown>(evvaRio, "tButtonZoomValue2");
                // One Up step leaves the active view at scale 1.25.
                AlriRoTests.Raise(zoom, "OnKeyDown", new KeyEventArgs(Keys.Up));
                Assert.Equal(1.25f, NativeMainProgram.ActiveView->Scale);
                foreach (char c in "12")
                    AlriRoTests.Raise(zoom, "OnKeyPress", new KeyPressEventArgs(c));
                // Typing "12" and pressing Enter commits the typed text, so the scale becomes 12.
                AlriRoTests.Raise(zoom, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Assert.Equal(12f, NativeMainProgram.ActiveView->Scale);
            }
        }

        [Fact]
        public void FrameUpdateHandlers_RefuseTheCommandWithoutTheRight()
        {
            // Class-style handler: the print item stays disabled until right 16 is granted.
            CAESApp.CAESApp app = new CAESApp.CAESApp();
            CAESApp.CMainFrame frame = new CAESApp.CMainFrame();
            // The id is marked selectable first, so the granted right is the only thing that
            // differs between the two calls.
            frame.m_pWorkState.Selectable.Add(57607);
            Call(FrameModule, "OnUpdateAppPrint", frame, new CAESApp.CCmdUI(57607));
            // Two values are recorded per command id; only the first flips from 0 to 1 once right
            // 16 is granted.
            Assert.Equal(new[] { 0, 0 }, frame.m_pGuiManager.States[57607]);
            app.Grant(16);
            Call(FrameModule, "OnUpdateAppPrint", frame, new CAESApp.CCmdUI(57607));
            Assert.Equal(new[] { 1, 0 }, frame.m_pGuiManager.States[57607]);

            // Pointer-style handler: the ribbon's grid command follows the work state and right 40 (eti).
            using (EvvaRioControl evvaRio = new EvvaRioControl())
            {
                // Here the frame reaches the ribbon through pane->m_pView, and these fields hold
                // addresses as int, matching a 32-bit native layout.
                CMainFrame* main = NativeMainProgram.New<CMainFrame>();
                CDotNetWnd* pane = NativeMainProgram.New<CDotNetWnd>();
                pane->m_pView = (int)Host(evvaRio);
                main->m_pDotNetWnd = (int)pane;
                CCmdUI* cmdUI = NativeMainProgram.New<CCmdUI>();
                cmdUI->m_nID = 32827;
                // dao finds the ribbon control by command name, so this entry ties id 32827 to the
                // grid toggle.
                NativeMainProgram.CommandNames[32827] = "ID_VIEW_GRID";
                NativeMainProgram.AllowedCommands.Add(32827);
                Elegant.Ui.Command grid = SaveAsTests.Get<Elegant.Ui.ToggleButton>(evvaRio, "BtnViewGrid").Command;

                // Enabled needs both the right and the allowed command: it is off without right
                // 40, on with both, and off again once 32827 leaves AllowedCommands.
                Call(Module, "dao", (IntPtr)main, (IntPtr)cmdUI);
                Assert.False(grid.Enabled);
                NativeMainProgram.GrantedRights.Add(40);
                // GrantedRights is static, so right 40 is removed even when an assertion fails,
                // keeping it from leaking into other tests.
                try
                {
                    Call(Module, "dao", (IntPtr)main, (IntPtr)cmdUI);
                    Assert.True(grid.Enabled);
                    NativeMainProgram.AllowedCommands.Remove(32827);
                    Call(Module, "dao", (IntPtr)main, (IntPtr)cmdUI);
                    Assert.False(grid.Enabled);
                }
                finally { NativeMainProgram.GrantedRights.Remove(40); }
            }
        }

        [Fact]
        public void FrameUpdateHandlers_CombineTheirRightsAsWritten()
        {
            CAESApp.CAESApp app = new CAESApp.CAESApp();
            CAESApp.CMainFrame frame = new CAESApp.CMainFrame { m_pView = new CAESApp.CEmbView(), m_pWorkDoc = new CAESApp.CEmbDoc() };
            // Marks the id selectable, runs the named handler with a fresh CCmdUI, and returns
            // that id's recorded pair. The frame and app are shared, so grants and earlier
            // Selectable entries accumulate across calls.
            Func<string, uint, int[]> update = (handler, id) =>
            {
                frame.m_pWorkState.Selectable.Add(id);
                Call(FrameModule, handler, frame, new CAESApp.CCmdUI(id));
                return frame.m_pGuiManager.States[id];
            };
            // Print setup: either right 17 or right 18 enables it.
            Assert.Equal(0, update("OnUpdateAppPrintSetup", 57606)[0]);
            app.Grant(18);
            Assert.Equal(1, update("OnUpdateAppPrintSetup", 57606)[0]);
            // Tool options: any of rights 23, 12, 21; command 32862 needs right 31, a data page and outline entities.
            Assert.Equal(0, update("OnUpdateToolOption", 32870)[0]);
            app.Grant(21);
            Assert.Equal(1, update("OnUpdateToolOption", 32870)[0]);
            app.Grant(31);
            frame.m_pView.DataPage = 1;
            // Rights 21 and 31 and a data page are all in place, yet the value stays 0 until the
            // document's EntityKinds is set.
            Assert.Equal(0, update("OnUpdateToolOption", 32862)[0]);
            // 2048 is the EntityKinds value that turns the result to 1.
            frame.m_pWorkDoc.EntityKinds = 2048;
            Assert.Equal(1, update("OnUpdateToolOption", 32862)[0]);
        }

        [Fact]
        public void ZoomHandlers_ReachTheToolManagerAndTheView()
        {
            CAESApp.CMainFrame frame = new CAESApp.CMainFrame();
            // Each handler passes one command to the tool manager, 1042 for Plus and 2081 for
            // Reduce, recorded in call order.
            Call(FrameModule, "OnViewZoom_Plus", frame);
            Call(FrameModule, "OnViewZoom_Reduce", frame);
            Assert.Equal(new[] { 1042, 2081 }, frame.m_pToolManager.Commands);

            // This first call runs with m_pView null and must not throw; the view is attached only
            // afterwards.
            Call(FrameModule, "OnPageZoom", frame, 32823u);
            frame.m_pView = new CAESApp.CEmbView();
            Call(FrameModule, "OnPageZoom", frame, 32823u);
            Call(FrameModule, "OnPageZoom", frame, 32822u);
            // After 32823 and then 32822 on the attached view, its Zoom is 2 and the active tool
            // is TOOL_ZOOM_WINDOW.
            Assert.Equal(2, frame.m_pView.Zoom);
            Assert.Equal(CTool.TOOL.TOOL_ZOOM_WINDOW, frame.m_pToolManager.Tool);
        }

        [Fact]
        public void SaveAsBridge_OpensTheDialogWithTheHostsSettings()
        {
            CSaveAsInterface* native = NativeMainProgram.New<CSaveAsInterface>();
            SaveAsInterface host = new SaveAsInterface { SaveFolderPath = TestFiles.NewFolder(), SaveFileName = "design.pmu",
                DialogFilter = "Designs (*.pmu)|*.pmu[1]|All files (*.*)|*.*[0]" };
            // The save-as and request roots sit 24 and 28 bytes into the native object. Each is
            // initialised, then set to a managed object, and freed once the dialog has closed.
            IntPtr saveAs = (IntPtr)((byte*)native + 24), request = (IntPtr)((byte*)native + 28);
            Call(Module, "InitSaveAsRoot", saveAs);
            Call(Module, "SetSaveAsRoot", saveAs, host);
            Call(Module, "InitEmbrRequestRoot", request);
            Call(Module, "SetEmbrRequestRoot", request, EmbrRequestTests.NewRequest());

            // Passing 2 to both setters leaves DatabaseOptEnabled false and makes
            // GetIsSaveInDatabase return 1, so neither value is kept as given.
            Call(Module, "SetDatabaseOptEnabled", (IntPtr)native, 2);
            Call(Module, "SetIsSaveInDatabase", (IntPtr)native, 2);
            Assert.False(host.DatabaseOptEnabled);
            Assert.Equal(1, Call(Module, "GetIsSaveInDatabase", (IntPtr)native));

            SaveDialog shown = null;
            Stopwatch clock = Stopwatch.StartNew();
            Timer timer = new Timer { Interval = 200 };
            // ShowSaveDialog blocks, so the tick runs inside the dialog's modal loop. It waits
            // until Save is enabled and the folder tree's threads have stopped, but gives up
            // waiting after 60 seconds and inspects the dialog anyway.
            timer.Tick += (s, e) =>
            {
                SaveDialog dlg = Application.OpenForms.OfType<SaveDialog>().FirstOrDefault();
                if (dlg == null || (clock.Elapsed.TotalSeconds < 60 && (!SaveAsTests.Get<Button>(dlg, "btnSave").Enabled
                    || !SaveAsTests.Get<FrmExplorerTreeView>(dlg, "explorerTreeView").IsAllThreadsStopped())))
                    return;
                timer.Stop();
                shown = dlg;
                Assert.Equal(host.SaveFolderPath, SaveAsTests.Get<string>(dlg, "_SelectedFolder"));
                Assert.NotNull(SaveAsTests.Get<EmbroideryRequest.EmbrRequest>(dlg, "_EmbReq"));
                // Cancelling closes the dialog, and ShowSaveDialog then returns 0.
                SaveAsTests.Get<Button>(dlg, "btnCancel").PerformClick();
            };
            timer.Start();
            try { Assert.Equal(0, Call(Module, "ShowSaveDialog", (IntPtr)native)); }
            finally { timer.Dispose(); }
            // Without this check, a dialog that never opened would let the test pass, since every
            // other assertion about it runs inside the tick.
            Assert.NotNull(shown);
            Call(Module, "FreeSaveAsRoot", saveAs);
            Call(Module, "FreeEmbrRequestRoot", request);
        }
        /// <summary>Runs show while a timer hands the first open T to answer; the dialogs are disposed afterwards.</summary>
        private static object WithDialog<T>(Func<object> show, Action<T> answer) where T : Form
        {
            // Polls every 100 ms for the first open form of type T, stops itself, then calls
            // answer. Because show blocks in a modal loop, the tick runs while the dialog is up.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                T dlg = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (dlg == null)
                    return;
                timer.Stop();
                answer(dlg);
            };
            timer.Start();
            try { return show(); }
            finally
            {
                timer.Dispose();
                // Copied with ToList first, because disposing a form removes it from OpenForms and
                // would break enumeration of the live collection.
                foreach (T dlg in Application.OpenForms.OfType<T>().ToList())
                    dlg.Dispose();
            }
        }

        [Fact]
        public void ConfirmOperation_AsksWithTheNativeTextUnlessToldNotToAsk()
        {
            SecurityTests.WithoutDontAsk(() =>
            {
                CDotNetView* view = NativeMainProgram.New<CDotNetView>();
                // The view is prepared through cla, at 288 bytes in, before ConfirmOperation reads
                // it.
                Call(Module, "cla", (IntPtr)((byte*)view + 288));
                // The question is a native string, and the dialog's caption must come out as
                // exactly this text.
                IntPtr text = (IntPtr)NativeMainProgram.NewString("Delete the needle?");
                string asked = null;
                // Cancel makes ConfirmOperation return false and OK returns true, and both times
                // the dialog was shown.
                Assert.Equal(false, WithDialog<ConfirmOp>(() => Call(Module, "ConfirmOperation", (IntPtr)view, text),
                    dlg => { asked = dlg.Text; ((Button)dlg.Controls["btnCancel"]).PerformClick(); }));
                Assert.Equal("Delete the needle?", asked);
                Assert.Equal(true, WithDialog<ConfirmOp>(() => Call(Module, "ConfirmOperation", (IntPtr)view, text),
                    dlg => ((Button)dlg.Controls["btnOK"]).PerformClick()));
                // With NeedleDontAsk set to 1 the call returns true with no dialog, so no timer is
                // needed to answer one.
                Registry.SetValue(@"HKEY_CURRENT_USER\" + SecurityTests.DontAskSettings, "NeedleDontAsk", 1, RegistryValueKind.DWord);
                Assert.Equal(true, Call(Module, "ConfirmOperation", (IntPtr)view, text));
            });
        }

        [Fact]
        public void SequinInfo_ShowsTheDesignsSequinColoursAndCounts()
        {
            // The page's embroidery data (at 224) holds its sequin list at 16: entries of colour 0x00BBGGRR and two counts.
            CPageEmbroideryDataInfo* page = NativeMainProgram.New<CPageEmbroideryDataInfo>();
            // Two records of three ints fill the 24 bytes; the entries pointer goes at data+20 and
            // the count 2 at data+24.
            byte* data = (byte*)NativeMainProgram.Alloc(64);
            int* entries = (int*)NativeMainProgram.Alloc(24);
            // Read as 0x00BBGGRR, 0x00336699 gives R 0x99, G 0x66 and B 0x33, and 0x000000FF gives
            // pure red.
            int[] values = { 0x00336699, 120, 8, 0x000000FF, 40, 0 };
            Marshal.Copy(values, 0, (IntPtr)entries, values.Length);
            *(int*)((byte*)page + 224) = (int)data;
            *(int*)(data + 20) = (int)entries;
            *(int*)(data + 24) = 2;
            object[][] rows = null;
            // drx shows the sequin dialog modally, so the rows are copied out before Close and
            // checked after the call returns.
            WithDialog<PaillettesInfo.PaillInfo>(() => Call(Module, "drx", (IntPtr)page), info =>
            {
                rows = ((DataGridView)info.Controls["dataGridPaillettes"]).Rows.Cast<DataGridViewRow>()
                    .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value).ToArray()).ToArray();
                info.Close();
            });
            Assert.Equal(new object[] { Color.FromArgb(0x99, 0x66, 0x33).ToArgb().ToString(), "120", "8" }, rows[0]);
            Assert.Equal(new object[] { Color.Red.ToArgb().ToString(), "40", "0" }, rows[1]);
        }
    }
}
