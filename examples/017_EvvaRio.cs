/*
 * Hosts the ribbon control in a plain form that plays the main frame. It hands the ribbon native
 * window and command-update structures, answers its update requests for four edit commands, and
 * logs every command the ribbon executes or changes. Once the frame is shown, it drives the
 * ribbon's public methods tab by tab and reads back the state of tagged ribbon items to see each
 * call's effect, then imitates user clicks and combo selections. FindTagged and FindNamed find
 * ribbon items by Tag or by Name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Elegant.Ui;
using EvvaRio;

namespace Examples
{
    public static partial class Example
    {
        /// <summary>
        /// 017_EvvaRio: a main frame form hosts the ribbon as the native main program does (through the
        /// stand-in in stubs/NativeMainFrame), hooks its commands, then runs the ribbon's jobs and prints
        /// what the ribbon shows and what reaches the frame. EvvaRio [seconds]: closes after that many
        /// seconds, else stays open.
        /// </summary>
        public static unsafe void EvvaRio(string[] args)
        {
            Form frame = new Form { Text = "Main frame", Size = new Size(1250, 420) };
            EvvaRioControl evvaRio = new EvvaRioControl { Dock = DockStyle.Top };
            TextBox log = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill };
            frame.Controls.Add(log);
            // The log is added before the ribbon because WinForms docks the last-added control
            // first, so the ribbon takes the top and the fill box gets what is left.
            frame.Controls.Add(evvaRio);
            Action<string> say = s => { Console.WriteLine(s); log.AppendText(s + Environment.NewLine); };

            // The frame's window and the dummy CCmdUI the ribbon fills in.
            CWnd* mainWnd = (CWnd*)Marshal.AllocHGlobal(sizeof(CWnd));
            // Both blocks are unmanaged memory sized from the structs; only the window's m_hWnd is
            // filled in, with the form's handle.
            CCmdUI* cmdUI = (CCmdUI*)Marshal.AllocHGlobal(sizeof(CCmdUI));
            mainWnd->m_hWnd = frame.Handle;
            evvaRio.SetMainWnd(mainWnd);
            evvaRio.SetDummyCmdUI(cmdUI);
            // Messages the ribbon sends to the frame arrive through BtnCmdForms and are only
            // logged.
            Module1.BtnCmdForms += (wnd, message, wParam, lParam) => say("frame got message " + message + " (" + wParam + ", " + lParam + ")");
            // The frame's update handlers: nothing to undo or cut, paste possible, paste with offset on.
            Dictionary<uint, string> names = new Dictionary<uint, string> { { 57648, "ID_EDIT_UNDO" }, { 57651, "ID_EDIT_CUT" }, { 57649, "ID_EDIT_PASTE" }, { 32965, "ID_PASTE_WITH_OFFSET" } };
            // Only the four named ids get an answer: paste and paste with offset come out enabled,
            // only paste with offset is checked, and undo and cut get false for both.
            Module1.UpdateCmdUI += id =>
            {
                if (names.ContainsKey(id))
                    evvaRio.UpdateUiControl(names[id], id == 57649 || id == 32965, id == 32965);
            };
            foreach (Command command in CommandManager.Commands)
            {
                command.Executed += (sender, e) => say("command executed: " + ((Command)sender).Name);
                // Changes are logged only while LockChanged is false.
                command.DataChanged += (sender, e) => { if (!evvaRio.LockChanged) say("command changed: " + ((Command)sender).Name + " = " + e.Data); };
            }

            Ribbon ribbon = evvaRio.SuperRibbon;
            frame.Shown += delegate
            {
                // TabPgUpdateUI runs once the Edit tab is current, and the readout that follows
                // reports what the UpdateCmdUI handler answered for undo, paste and paste with
                // offset.
                ribbon.CurrentTabPage = ribbon.TabPages[0];
                evvaRio.TabPgUpdateUI();
                say("Edit tab: Undo enabled " + FindTagged(ribbon.CurrentTabPage, "ID_EDIT_UNDO").Enabled + ", Paste enabled " + FindTagged(ribbon.CurrentTabPage, "ID_EDIT_PASTE").Enabled
                    + ", Paste with offset checked " + ((Elegant.Ui.CheckBox)FindTagged(ribbon.CurrentTabPage, "ID_PASTE_WITH_OFFSET")).Checked);

                ribbon.CurrentTabPage = ribbon.TabPages[1];
                evvaRio.UpdateUiControl("ID_VIEW_GRID", true, true);
                evvaRio.SetCheckUiControl("ID_VIEW_SNAP", true);
                evvaRio.EnableUiControl("ID_VIEW_REDRAW", false);
                say("Draw tab: Grid pressed " + ((Elegant.Ui.ToggleButton)FindTagged(ribbon.CurrentTabPage, "ID_VIEW_GRID")).Pressed
                    + ", Redraw enabled " + FindTagged(ribbon.CurrentTabPage, "ID_VIEW_REDRAW").Enabled);
                // The scale is read back from the spin box tagged IDC_REALSPIN_VIEW_SCALE to show
                // how SetZoomScale displays it.
                evvaRio.SetZoomScale(2.5f);
                say("zoom box: " + ((Elegant.Ui.NumericUpDown)FindTagged(ribbon.CurrentTabPage, "IDC_REALSPIN_VIEW_SCALE")).Value);

                evvaRio.UpdateLanguage(LANGUAGE_ID.ENGLISH_USA);
                evvaRio.AddRecentFile("C:\\Designs\\rose.emb");
                evvaRio.AddRecentFile("C:\\Designs\\logo.emb");
                say("recent files: " + string.Join(", ", evvaRio.m_PathsRecent));
                evvaRio.SetTitle("logo.emb");
                evvaRio.SetPanelTitleVisible(true);
                evvaRio.SetPanelButtonsVisible(true);
                evvaRio.AddOpenDocument("rose.emb");
                evvaRio.AddOpenDocument("logo.emb");
                evvaRio.AddOpenDocument("tmp.emb");
                evvaRio.RemoveOpenDocument("tmp.emb");

                // States are cleared, filled with name and id pairs, then bound as the data
                // source; SelectState takes an id, so 5 picks Fill, and ExistState(4) asks for an
                // id that was never added.
                evvaRio.DeleteStates();
                evvaRio.AddState("Satin", 3);
                evvaRio.AddState("Fill", 5);
                evvaRio.AddState("Sequins", 12);
                evvaRio.AssignDataSource_State();
                evvaRio.SelectState(5);
                say("state: " + evvaRio.GetState() + ", state 12 exists " + evvaRio.ExistState(12) + ", state 4 exists " + evvaRio.ExistState(4));

                // Needle colours are added as integers with indexes 0 to 2, then index 1 is
                // selected together with a name string.
                evvaRio.DeleteColorNeedle();
                evvaRio.AddColorNeedle(0x0000FF, 0);
                evvaRio.AddColorNeedle(0x00FF00, 1);
                evvaRio.AddColorNeedle(0xFF0000, 2);
                evvaRio.SelectColorNeedle(1, "Madeira");
                say("needle colour: " + evvaRio.GetCurrentColorNeedle());
                evvaRio.DeleteRecentColors();
                evvaRio.RestoreRecentColors();

                evvaRio.SetVisibleGrpCurrentSystem();
                evvaRio.SetCurrentSystem("Multi-head 1");
                evvaRio.SaveQuickCommands();
                say("theme: " + evvaRio.GetVisualTheme());

                // What a user does: a draw tool, a command button, a document, a state, a theme.
                ((Elegant.Ui.ToggleButton)FindTagged(ribbon.CurrentTabPage, "ID_DRAW_CURVE")).PerformClick();
                ((Elegant.Ui.Button)FindTagged(ribbon.TabPages[2], "ID_EMBROIDERY_PROPERTIES")).PerformClick();
                ((Elegant.Ui.ComboBox)FindNamed(ribbon, "comboBox2")).SelectedIndex = 2;
                // Setting the state combo's index imitates a user's choice; GetState reads back
                // what the ribbon took from it.
                say("state after the user's choice: " + evvaRio.GetState());
                ((Elegant.Ui.ComboBox)FindNamed(ribbon, "comboBox1")).SelectedIndex = 2;
                say("theme: " + evvaRio.GetVisualTheme());

                // The argument counts seconds; the timer stops itself before closing the frame, so
                // it fires only once.
                if (args.Length > 0)
                {
                    Timer close = new Timer { Interval = int.Parse(args[0]) * 1000 };
                    close.Tick += delegate { close.Stop(); frame.Close(); };
                    close.Start();
                }
            };
            Application.Run(frame);
        }

        /// <summary>
        /// Depth-first search of the control tree: each child is tested by its Tag string and
        /// otherwise searched in turn, the first match in collection order wins, and null means no
        /// control carries the tag. The callers cast and use the result directly, so every tag they
        /// look up must exist.
        /// </summary>
        private static System.Windows.Forms.Control FindTagged(System.Windows.Forms.Control root, string tag)
        {
            foreach (System.Windows.Forms.Control c in root.Controls)
            {
                System.Windows.Forms.Control found = c.Tag as string == tag ? c : FindTagged(c, tag);
                if (found != null)
                    return found;
            }
            return null;
        }

        private static System.Windows.Forms.Control FindNamed(System.Windows.Forms.Control root, string name)
        {
            // With true, Controls.Find searches all descendants by Name; the first hit is
            // returned, or null when none is found.
            System.Windows.Forms.Control[] found = root.Controls.Find(name, true);
            return found.Length > 0 ? found[0] : null;
        }
    }
}
