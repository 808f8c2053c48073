/*
 * Drives the ribbon control directly, as its host does, and checks both what it shows and what it
 * reports back. Each test gets a fresh instance. The constructor subscribes to Module1.BtnCmdForms
 * so every message meant for the frame lands in messages as {message, wParam, lParam}, and Dispose
 * unsubscribes, disposes the control and frees the unmanaged window. Controls are found by the
 * command name kept in their Tag, searched recursively because one command can appear both on a
 * tab and on the quick access toolbar.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using Elegant.Ui;
using EvvaRio;
using Xunit;
using WinControl = System.Windows.Forms.Control;

namespace Embroidery.Tests
{
    /// <summary>The ribbon control as its host drives it; the host's frame is the stand-in in stubs/NativeMainFrame.</summary>
    public unsafe class EvvaRioControlTests : IDisposable
    {
        private readonly EvvaRioControl evvaRio = new EvvaRioControl();
        private readonly Ribbon ribbon;
        private readonly List<uint[]> messages = new List<uint[]>();
        /// <summary>
        /// Unmanaged memory that is never initialised; only its address is handed to SetMainWnd.
        /// </summary>
        private readonly CWnd* mainWnd = (CWnd*)Marshal.AllocHGlobal(sizeof(CWnd));

        public EvvaRioControlTests()
        {
            ribbon = evvaRio.SuperRibbon;
            // BtnCmdForms is static, so the handler must be removed in Dispose, or later tests
            // would keep recording into this instance's list.
            Module1.BtnCmdForms += OnMessage;
        }

        public void Dispose()
        {
            Module1.BtnCmdForms -= OnMessage;
            evvaRio.Dispose();
            Marshal.FreeHGlobal((IntPtr)mainWnd);
        }

        private void OnMessage(IntPtr wnd, uint message, uint wParam, int lParam)
        {
            messages.Add(new[] { message, wParam, (uint)lParam });
        }

        /// <summary>
        /// Depth-first over child controls; a match's own children are still searched, and results
        /// come in visiting order, so [0] is the first match found.
        /// </summary>
        private static List<WinControl> Tagged(WinControl root, string tag)
        {
            List<WinControl> found = new List<WinControl>();
            foreach (WinControl c in root.Controls)
            {
                if (c.Tag as string == tag)
                    found.Add(c);
                found.AddRange(Tagged(c, tag));
            }
            return found;
        }

        /// <summary>
        /// Searches all descendants by name; indexing [0] throws if nothing has that name.
        /// </summary>
        private T Named<T>(string name) where T : WinControl
        {
            return (T)ribbon.Controls.Find(name, true)[0];
        }

        [Fact]
        public void HostCommandState_ShowsOnItsButtons()
        {
            // Tab 1 is made current because the lookups on CurrentTabPage below search it.
            ribbon.CurrentTabPage = ribbon.TabPages[1];
            bool lockedWhileSet = false;
            // The hook captures LockChanged at the moment the host's update changes the command.
            // This proves the update runs locked, the state in which ribbon changes post nothing
            // to the frame.
            foreach (Command c in CommandManager.Commands)
                if (c.Name == "ID_VIEW_GRID")
                    c.DataChanged += (s, e) => lockedWhileSet = evvaRio.LockChanged;
            evvaRio.UpdateUiControl("ID_VIEW_GRID", true, true);
            ToggleButton grid = (ToggleButton)Tagged(ribbon.CurrentTabPage, "ID_VIEW_GRID")[0];
            Assert.True(grid.Pressed);
            Assert.True(lockedWhileSet);
            // Disabling reaches every copy of the grid control across the ribbon, not only the one
            // on the current tab.
            evvaRio.UpdateUiControl("ID_VIEW_GRID", false, false);
            Assert.All(Tagged(ribbon, "ID_VIEW_GRID"), c => Assert.False(c.Enabled));

            // Checking reaches the quick access toolbar copy as well as the tab's button.
            evvaRio.SetCheckUiControl("ID_VIEW_SNAP", true);
            Assert.All(Tagged(ribbon, "ID_VIEW_SNAP"), c => Assert.True(((ToggleButton)c).Pressed));
            // A control without a command is found on the tab page by its tag.
            evvaRio.EnableUiControl("IDC_REALSPIN_VIEW_SCALE", false);
            Assert.False(Tagged(ribbon.CurrentTabPage, "IDC_REALSPIN_VIEW_SCALE")[0].Enabled);

            // After a scale of 5000 the spin box still shows 2.5, so that value leaves it
            // unchanged.
            evvaRio.SetZoomScale(2.5f);
            evvaRio.SetZoomScale(5000f);
            Assert.Equal(2.5m, ((Elegant.Ui.NumericUpDown)Tagged(ribbon.TabPages[1], "IDC_REALSPIN_VIEW_SCALE")[0]).Value);
        }

        [Fact]
        public void RestingOnAButton_ShowsItsToolTipOverTheRibbon()
        {
            // The button's MouseEnter starts the tooltip timer; its tick shows the tooltip at the point kept on the ribbon.
            using (System.Windows.Forms.Form frame = new System.Windows.Forms.Form { Controls = { evvaRio } })
            {
                WinControl polyline = SaveAsTests.Get<WinControl>(evvaRio, "BtnDrawCurve");
                // The timer is a private static field, so it is shared by every ribbon instance
                // and read here by reflection.
                System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)typeof(EvvaRioControl)
                    .GetField("m_ToolTipTimer", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                AlriRoTests.Raise(polyline, "OnMouseEnter", EventArgs.Empty);
                Stopwatch clock = Stopwatch.StartNew();
                // Pumps messages so the WinForms timer can tick. The tick disables the timer, and
                // the 5-second cap turns a tick that never comes into a failed assertion rather
                // than a hang.
                while (timer.Enabled && clock.ElapsedMilliseconds < 5000)
                    System.Windows.Forms.Application.DoEvents();
                Assert.False(timer.Enabled);
                AlriRoTests.Raise(polyline, "OnMouseLeave", EventArgs.Empty);
            }
        }

        [Fact]
        public void TabPgUpdateUI_AsksTheFrameForEachCommandOnlyWithADummyCmdUI()
        {
            List<uint> asked = new List<uint>();
            Action<uint> onUpdate = id => asked.Add(id);
            Module1.UpdateCmdUI += onUpdate;
            CCmdUI* cmdUI = (CCmdUI*)Marshal.AllocHGlobal(sizeof(CCmdUI));
            try
            {
                // With no main window or dummy CCmdUI nothing is asked. Once both are set, ids are
                // asked from 57600 up to 57667.
                evvaRio.TabPgUpdateUI();
                Assert.Empty(asked);
                evvaRio.SetMainWnd(mainWnd);
                evvaRio.SetDummyCmdUI(cmdUI);
                evvaRio.TabPgUpdateUI();
                Assert.Equal(57600u, asked[0]);
                Assert.Equal(57667u, asked[asked.Count - 1]);
            }
            finally
            {
                Module1.UpdateCmdUI -= onUpdate;
                Marshal.FreeHGlobal((IntPtr)cmdUI);
            }
        }

        [Fact]
        public void States_AddSelectAndDelete()
        {
            evvaRio.SetMainWnd(mainWnd);
            // States are added as name and id. After binding, the current state is the first
            // added, 3, and nothing has been sent to the frame.
            evvaRio.AddState("Satin", 3);
            evvaRio.AddState("Fill", 5);
            evvaRio.AddState("Sequins", 12);
            evvaRio.AssignDataSource_State();
            Assert.Equal(3, evvaRio.GetState());
            Assert.Empty(messages);

            // A selection that is not locked is reported (WM_COMMAND 1091) and moves the state first.
            evvaRio.SelectState(12);
            Assert.Equal(12, evvaRio.GetState());
            Assert.Equal(new uint[] { 273, 1091, 0 }, messages[0]);
            Elegant.Ui.ComboBox combo = Named<Elegant.Ui.ComboBox>("comboBox2");
            // The chosen state sits at the front of the list, so the combo's index is 0 while the
            // state is 12.
            Assert.Equal(0, combo.SelectedIndex);
            Assert.True(evvaRio.ExistState(5));
            Assert.False(evvaRio.ExistState(4));

            // Once every state is deleted, GetState returns 0.
            evvaRio.DeleteStates();
            Assert.False(evvaRio.ExistState(12));
            Assert.Equal(0, evvaRio.GetState());
        }

        [Fact]
        public void NeedleColours_AddSelectPickAndDelete()
        {
            evvaRio.SetMainWnd(mainWnd);
            DropDownColorPicker picker = Named<DropDownColorPicker>("BackgroundColorPicker");
            evvaRio.AddColorNeedle(0x0000FF, 0);
            evvaRio.AddColorNeedle(0x00FF00, 1);
            // Red and blue bytes are swapped: 0x0000FF is red.
            Assert.Equal(255, ((ColorItem)picker.Items[0]).Color.R);

            // Selecting from code shows "Needle n" with a 1-based n and sets the second category's
            // caption, without messaging the host.
            evvaRio.SelectColorNeedle(1, "Madeira");
            Assert.Equal(1, evvaRio.GetCurrentColorNeedle());
            Assert.Equal("Needle 2", picker.Text);
            Assert.Equal("Madeira", picker.ItemCategories[1].Caption);
            Assert.Empty(messages);

            // The user's pick is reported (1092) and remembered once as a recent colour.
            picker.SelectedItem = (ColorItem)picker.Items[0];
            picker.SelectedItem = (ColorItem)picker.Items[1];
            picker.SelectedItem = (ColorItem)picker.Items[0];
            Assert.Equal(new uint[] { 273, 1092, 0 }, messages[0]);
            // Picking items 0, 1, 0 leaves two recent colours, so the repeated pick does not add a
            // third. Only the first message is checked.
            Assert.Equal(2, picker.RecentColorCount);
            Assert.Equal("Needle 1", picker.Text);

            // Deleting needles empties the items, restoring refills them from the two recent
            // colours, and the last call clears the recent list.
            evvaRio.DeleteColorNeedle();
            Assert.Equal(0, picker.Items.Count);
            evvaRio.RestoreRecentColors();
            Assert.Equal(2, picker.Items.Count);
            evvaRio.DeleteRecentColors();
            Assert.Equal(0, picker.RecentColorCount);
        }

        [Fact]
        public void RecentFiles_KeepSixNewestFirstByFileName()
        {
            // Seven names and then a second d7 from another folder leave six entries, newest first
            // from d7 to d2, so d1 drops out. The repeated file name adds nothing, and d7 keeps
            // its C: path.
            for (int i = 1; i <= 7; i++)
                evvaRio.AddRecentFile("C:\\Designs\\d" + i + ".emb");
            evvaRio.AddRecentFile("D:\\Other\\d7.emb");
            RecentDocumentsControl recent = (RecentDocumentsControl)((ApplicationMenu)ribbon.ApplicationButtonPopup).RightPaneControl;
            Assert.Equal(6, recent.Items.Count);
            Assert.Equal("d7.emb", recent.Items[0]);
            Assert.Equal("d2.emb", recent.Items[5]);
            Assert.Equal(new[] { "C:\\Designs\\d7.emb", "C:\\Designs\\d6.emb" }, evvaRio.m_PathsRecent.GetRange(0, 2));
            Assert.Equal(6, evvaRio.m_PathsRecent.Count);
        }

        [Fact]
        public void UpdateLanguage_PicksTheStringsAndRelaysOutOnTheViewTab()
        {
            CultureInfo ui = Thread.CurrentThread.CurrentUICulture, culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                evvaRio.SetMainWnd(mainWnd);
                // Russian leaves the UI culture as en-US, while German sets de-DE; the captions
                // checked afterwards still read "Draw" and "Recent Files".
                evvaRio.UpdateLanguage(LANGUAGE_ID.RUSSIAN);
                Assert.Equal("en-US", Thread.CurrentThread.CurrentUICulture.Name);
                evvaRio.UpdateLanguage(LANGUAGE_ID.GERMAN_GERMANY);
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal("Draw", ribbon.TabPages[1].Text);
                Assert.Equal("Recent Files", ((RecentDocumentsControl)((ApplicationMenu)ribbon.ApplicationButtonPopup).RightPaneControl).Caption);

                // The first switch to the View tab after a change asks the frame to lay out again, once.
                ribbon.CurrentTabPage = ribbon.TabPages[5];
                // Entering tab 5, leaving it and entering it again still leaves a single 1051
                // message.
                ribbon.CurrentTabPage = ribbon.TabPages[0];
                ribbon.CurrentTabPage = ribbon.TabPages[5];
                Assert.Single(messages);
                Assert.Equal(1051u, messages[0][0]);
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = ui;
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void UserActions_ReachTheHost()
        {
            evvaRio.SetMainWnd(mainWnd);
            List<string> reached = new List<string>();
            foreach (Command c in CommandManager.Commands)
            {
                // Both hooks go on every command, so reached shows whether a click executes a
                // command or changes its data: the properties button executes and the curve toggle
                // changes data.
                c.Executed += (s, e) => reached.Add("executed " + ((Command)s).Name);
                c.DataChanged += (s, e) => reached.Add("changed " + ((Command)s).Name);
            }
            ((Elegant.Ui.Button)Tagged(ribbon.TabPages[2], "ID_EMBROIDERY_PROPERTIES")[0]).PerformClick();
            ((ToggleButton)Tagged(ribbon.TabPages[1], "ID_DRAW_CURVE")[0]).PerformClick();
            Assert.Contains("executed ID_EMBROIDERY_PROPERTIES", reached);
            Assert.Contains("changed ID_DRAW_CURVE", reached);

            // Open documents: pressing the second one tells the frame its index (1052).
            evvaRio.AddOpenDocument("a.emb");
            evvaRio.AddOpenDocument("tmp.emb");
            evvaRio.AddOpenDocument("b.emb");
            // Removing tmp.emb leaves a.emb and b.emb, so pressing item 1, b.emb, sends 1052 with
            // wParam 1.
            evvaRio.RemoveOpenDocument("tmp.emb");
            PopupMenu documents = Named<DropDown>("dropDown2").Popup;
            Assert.Equal(2, documents.Items.Count);
            ((ToggleButton)documents.Items[1]).Pressed = true;
            Assert.Equal(new uint[] { 1052, 1, 0 }, messages[0]);

            // Theme switch: loads the theme and sends its code with the ribbon's height.
            Named<Elegant.Ui.ComboBox>("comboBox1").SelectedIndex = 0;
            // Index 0 of the theme combo loads Office2010Black and sends 1051 with the ribbon's
            // minimum height as wParam and 1 as lParam; GetVisualTheme then reports "Black".
            Assert.Equal(EmbeddedTheme.Office2010Black, SkinManager.GetCurrentThemeName(Product.Ribbon).EmbeddedTheme);
            Assert.Equal(new uint[] { 1051, (uint)ribbon.MinimumSize.Height, 1 }, messages[1]);
            Assert.Equal("Black", evvaRio.GetVisualTheme());
        }

        [Fact]
        public void MenuItemsNamingACommand_ReachTheHostAsIt()
        {
            // File, paste with offset, window, help and needle items: each click reaches the host as the command its tag names.
            string[] items = { "BtnFileClose", "BtnFileSaveAs", "BtnOpenBackupFile", "checkBox1", "button65", "button69", "button68",
                "button67", "button66", "BtnHelp", "button56", "button57", "button58" };
            List<object> reached = new List<object>(), tags = new List<object>();
            foreach (Command c in CommandManager.Commands)
            {
                c.Executed += (s, e) => reached.Add(((Command)s).Name);
                c.DataChanged += (s, e) => reached.Add(((Command)s).Name);
            }
            // Each item's Tag is collected before OnClick is raised through reflection. The
            // reached names must equal the tags in order, so each click reaches exactly one
            // command, the one its tag names.
            foreach (string name in items)
            {
                WinControl item = SaveAsTests.Get<WinControl>(evvaRio, name);
                tags.Add(item.Tag);
                AlriRoTests.Raise(item, "OnClick", EventArgs.Empty);
            }
            Assert.Equal(tags, reached);
        }
    }
}
