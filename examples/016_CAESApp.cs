using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EmbroideryRequest;
using EvvaRio;
using SaveAs;

namespace Examples
{
    public static partial class Example
    {
        /// <summary>
        /// 016_CAESApp: the native main program's part (its stand-in is stubs/NativeMainFrame) for one bridge of each
        /// kind: the ribbon (the frame hosts EvvaRioControl in its view and Module1.InitRibbonEvents hooks it; a ribbon
        /// command comes back as WM_COMMAND), a zoom handler (the frame's message map runs OnPageZoom for it, and
        /// OnViewZoom_Plus), the browser (011's BrowserWpf kept in the native CBrowserWpf) and Save As
        /// (Module1.ShowSaveDialog on the native CSaveAsInterface). Then the frame stays open for the ribbon; each change
        /// of the zoom box prints the active view's scale. CAESApp [seconds]: cancels the Save As dialog and closes the
        /// frame after that time.
        /// </summary>
        public static unsafe void CAESApp(string[] args)
        {
            // Module1 is internal to the program's assembly: the native side calls it, here through reflection.
            Type module = Type.GetType("Module1, CAESApp", true), frameModule = Type.GetType("CAESApp.Module1, CAESApp", true);
            Func<Type, string, object[], object> call = (t, name, a) => t.GetMethods(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                .Single(m => m.Name == name && m.GetParameters().Length == a.Length).Invoke(null, a);

            // Ribbon: the view keeps the ribbon's control site (events helper) and its delegate map.
            Form frameWnd = new Form { Text = "CAESApp main frame", Size = new Size(1200, 300) };
            EvvaRioControl evvaRio = new EvvaRioControl { Dock = DockStyle.Top };
            frameWnd.Controls.Add(evvaRio);
            frameWnd.Show();
            CDotNetView* view = NativeMainProgram.New<CDotNetView>();
            view->m_pSite = NativeMainProgram.New<Microsoft.VisualC.MFC.CWinFormsControlSite>();
            view->m_pSite->m_gcEventHelper = GCHandle.ToIntPtr(GCHandle.Alloc(new CWinFormsEventsHelper(evvaRio)));
            call(module, "clf", new object[] { (IntPtr)((byte*)view + 252) });
            call(module, "InitRibbonEvents", new object[] { (IntPtr)view });
            ((Elegant.Ui.NumericUpDown)FindTagged(evvaRio.SuperRibbon.TabPages[1], "IDC_REALSPIN_VIEW_SCALE")).ValueChanged +=
                delegate { Console.WriteLine("active view's scale {0}", NativeMainProgram.ActiveView->Scale); };
            NativeMainProgram.MainWnd = NativeMainProgram.New<CWnd>();
            NativeMainProgram.MainWnd->m_hWnd = frameWnd.Handle;

            // Zoom: the ribbon's "zoom box in" posts its command; the frame's message map hands it to OnPageZoom.
            CAESApp.CMainFrame frame = new CAESApp.CMainFrame { m_pView = new CAESApp.CEmbView() };
            Elegant.Ui.ToggleButton zoomIn = (Elegant.Ui.ToggleButton)typeof(EvvaRioControl)
                .GetField("BtnZoomBoxIn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(evvaRio);
            zoomIn.Pressed = true;
            foreach (NativeMainProgram.Message m in NativeMainProgram.Messages)
            {
                Console.WriteLine("frame got message {0} ({1})", m.Msg, m.WParam);
                if (m.Msg == 273 && m.WParam >= 32822 && m.WParam <= 32826)
                    call(frameModule, "OnPageZoom", new object[] { frame, m.WParam });
            }
            call(frameModule, "OnViewZoom_Plus", new object[] { frame });
            Console.WriteLine("view zoom {0}, tool manager commands: {1}", frame.m_pView.Zoom, string.Join(", ", frame.m_pToolManager.Commands));

            // Browser: the native CBrowserWpf keeps 011's BrowserWpf at 32 and asks it for its request (set by
            // BrowserWpf.Initialize, which opens 011's WPF pages: WPF does not run under Mono, so it stays empty here).
            CBrowserWpf* browser = NativeMainProgram.New<CBrowserWpf>();
            call(module, "InitBrowserRoot", new object[] { (IntPtr)((byte*)browser + 32) });
            call(module, "SetBrowserRoot", new object[] { (IntPtr)((byte*)browser + 32), new ArchiveWpf.BrowserWpf() });
            Console.WriteLine("browser's request: {0}", call(module, "GetOldCodeRequest", new object[] { (IntPtr)browser }) ?? "none before Initialize");
            call(module, "FreeBrowserRoot", new object[] { (IntPtr)((byte*)browser + 32) });

            // Save As: the native object holds the dialog's handle at 24 and the request's at 28.
            EmbrRequest request = NewEmbrRequest();
            SaveAsInterface saveAs = new SaveAsInterface { SaveFolderPath = Path.GetTempPath(), SaveFileName = "design.pmu",
                DialogFilter = "Designs (*.pmu)|*.pmu[1]|All files (*.*)|*.*[0]" };
            CSaveAsInterface* native = NativeMainProgram.New<CSaveAsInterface>();
            IntPtr saveAsSlot = (IntPtr)((byte*)native + 24), requestSlot = (IntPtr)((byte*)native + 28);
            call(module, "InitSaveAsRoot", new object[] { saveAsSlot });
            call(module, "SetSaveAsRoot", new object[] { saveAsSlot, saveAs });
            call(module, "InitEmbrRequestRoot", new object[] { requestSlot });
            call(module, "SetEmbrRequestRoot", new object[] { requestSlot, request });
            call(module, "SetDatabaseOptEnabled", new object[] { (IntPtr)native, 0 });
            if (args.Length > 0)
            {
                Timer timer = new Timer { Interval = int.Parse(args[0]) * 1000 };
                timer.Tick += (s, e) => { timer.Stop(); foreach (SaveDialog d in Application.OpenForms.OfType<SaveDialog>().ToList()) d.Close(); frameWnd.Close(); };
                timer.Start();
            }
            int saved = (int)call(module, "ShowSaveDialog", new object[] { (IntPtr)native });
            Console.WriteLine(saved != 0 ? "Saved as " + saveAs.SaveFilePath : "Save As cancelled");
            call(module, "FreeSaveAsRoot", new object[] { saveAsSlot });
            call(module, "FreeEmbrRequestRoot", new object[] { requestSlot });
            if (!frameWnd.IsDisposed)
                Application.Run(frameWnd);
        }
    }
}
