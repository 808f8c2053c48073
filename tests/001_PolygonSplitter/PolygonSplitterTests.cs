/*
 * Builds an outline file on disk, opens it in a subclass of the main window and drives that window
 * with synthetic mouse, key, tool bar and menu events placed in world coordinates. It then saves
 * through the File menu and loads the file into a fresh Document to check what was stored, so
 * every edit test keeps the same order: NewFile, Open, the inputs, SaveAndClose, Reload. The
 * remaining tests skip editing and either call Document's readers, writers and CheckData directly
 * or read the view's world-to-pixel transform after zooming, fitting or scrolling.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using PolygonSplitter;
using Xunit;

namespace Embroidery.Tests
{
    /// <summary>
    /// PolygonSplitter's jobs run through its main window: the test presses the tool bar buttons,
    /// the mouse and the File menu as a user would, then reloads the saved file.
    /// </summary>
    public class PolygonSplitterTests
    {
        // A 40 x 30 rectangle (marked corners, type 1) and a 20 x 30 one beside it.
        const string Shapes =
            "<Sh0>\n1\t0\t0\n0\t20\t0\n1\t40\t0\n0\t40\t15\n1\t40\t30\n0\t20\t30\n1\t0\t30\n0\t0\t15\n1\t0\t0\n</Sh0>" +
            "<Sh1>\n1\t50\t0\n0\t55\t0\n1\t70\t0\n1\t70\t30\n1\t50\t30\n1\t50\t0\n</Sh1>";

        /// <summary>
        /// Exists to reach MainView's protected event handlers, so input arrives without a real
        /// mouse or keyboard and without depending on where the window lies on screen.
        /// </summary>
        class View : MainView
        {
            public View(Document d) : base(d) { }

            public void Press(float x, float y) { OnMouseDown(At(x, y)); }
            public void Release(float x, float y) { OnMouseUp(At(x, y)); }
            /// <summary>
            /// The key goes straight to the form's own handler, whatever control has the focus.
            /// </summary>
            public void Key(Keys k) { OnKeyDown(new KeyEventArgs(k)); }

            /// <summary>A key pressed while the zoom box has the focus, caret first: its text box gets it, the form (KeyPreview) sees it before.</summary>
            public void KeyInZoomBox(Keys k)
            {
                // Searches the whole control tree; indexing [0] throws if no control has that
                // name.
                NumericUpDown zoom = (NumericUpDown)Controls.Find("tsnud_Zoom", true)[0];
                // The edit box inside UpDownBase is private, so it is read by reflection under one
                // field name, else the other; if neither exists, GetValue is called on null and
                // throws, so the test fails instead of passing unnoticed.
                TextBox box = (TextBox)(typeof(UpDownBase).GetField("txtView", BindingFlags.NonPublic | BindingFlags.Instance)
                    ?? typeof(UpDownBase).GetField("upDownEdit", BindingFlags.NonPublic | BindingFlags.Instance)).GetValue(zoom);
                // With the caret before the first digit, a Delete that reached the box would erase
                // that digit, so an unchanged text afterwards shows the key was taken before the
                // box.
                box.SelectionStart = 0;
                // Calling WndProc directly handles the message at once, with no message queue
                // involved; reading box.Handle creates the window handle if there is none yet.
                typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(box, new object[] { Message.Create(box.Handle, 0x100, (IntPtr)k, IntPtr.Zero) });   // WM_KEYDOWN
            }

            /// <summary>
            /// Maps the world point through the view's current transform and rounds to whole
            /// pixels, so a click can land up to half a pixel from the point asked for; the result
            /// is a single left click with no wheel delta.
            /// </summary>
            MouseEventArgs At(float x, float y)
            {
                PointF p = TransformPointWordlToDev(new PointF(x, y));
                return new MouseEventArgs(MouseButtons.Left, 1, (int)Math.Round(p.X), (int)Math.Round(p.Y), 0);
            }

            /// <summary>A tool bar click: the tool strip reports the item, then the button toggles.</summary>
            public void Click(string name)
            {
                // The indexer looks the item up by its Name; an unknown name gives null, and the
                // click below then reports a null item.
                ToolStripItem item = MainToolBar.Items[name];
                // OnItemClicked is protected on ToolStrip, hence the reflection; it raises
                // ItemClicked for whatever handlers are attached.
                typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(MainToolBar, new object[] { new ToolStripItemClickedEventArgs(item) });
                // Calling OnItemClicked does not toggle a CheckOnClick button, so the toggle is
                // done here, after the handlers ran: they still see the state from before the
                // click.
                if (item is ToolStripButton b && b.CheckOnClick)
                    b.Checked = !b.Checked;
            }

            /// <summary>
            /// PerformClick runs the item's Click handlers as a menu choice would; an item not
            /// found by its Name in the File drop-down gives null and the call throws.
            /// </summary>
            public void FileMenu(string name)
            {
                ((ToolStripMenuItem)MainMenuStrip.Items["fileToolStripMenuItem"]).DropDownItems[name].PerformClick();
            }
        }

        static string NewFile(string extra = "")
        {
            // Each call writes outline.xml into the folder TestFiles.NewFolder returns; ShapesNr 2
            // matches the Sh0 and Sh1 in Shapes, and extra lands after Source inside Document,
            // which is how tests seed Fill, Column or SxDx sections.
            string path = Path.Combine(TestFiles.NewFolder(), "outline.xml");
            File.WriteAllText(path, "<Document><Source><Outline><ShapesNr>2</ShapesNr>" + Shapes +
                "</Outline></Source>" + extra + "</Document>");
            return path;
        }

        /// <summary>Opens the file as Program.Main does and shows the main window.</summary>
        static View Open(string path, Document.TypeMode mode)
        {
            View v = new View(Reload(path, mode));
            // Show creates the window, and the DoEvents passes let the messages queued by showing,
            // sizing and painting be handled before a test converts points with the view.
            v.Show();
            for (int i = 0; i < 5; i++)
                Application.DoEvents();
            return v;
        }

        static Document Reload(string path, Document.TypeMode mode = Document.TypeMode.FILL)
        {
            Document doc = new Document();
            // The mode is set before LoadXML; tests reload in the mode they edited in, column
            // tests passing COLUMN explicitly.
            doc.TheTypeMode = mode;
            doc.LoadXML(path);
            return doc;
        }

        static void SaveAndClose(View v)
        {
            // Saving goes through the menu, so the file written is the one the window opened;
            // closing and disposing then leaves no window behind for the next test.
            v.FileMenu("saveToolStripMenuItem");
            v.Close();
            v.Dispose();
        }

        static void AssertSegment(Segment s, float x1, float y1, float x2, float y2)
        {
            // The ends are compared in order, so a segment stored reversed fails.
            Near(new PointF(x1, y1), s.m_P1);
            Near(new PointF(x2, y2), s.m_P2);
        }

        /// <summary>Clicks land on whole pixels, about 0.1 mm apart at the fitted zoom.</summary>
        static void Near(PointF expected, PointF actual)
        {
            Assert.Equal(expected.X, actual.X, 0.15);
            Assert.Equal(expected.Y, actual.Y, 0.15);
        }

        /// <summary>
        /// The press and release fall about 0.05 off the corners (0,0) and (40,30) of the first
        /// rectangle, yet the saved cut lies on them within Near's tolerance, so both ends were
        /// snapped to outline points; a plain insert adds no slant.
        /// </summary>
        [Fact]
        public void FillMode_InsertedCutSnapsToTheOutlineAndIsSaved()
        {
            string path = NewFile();
            View v = Open(path, Document.TypeMode.FILL);
            v.Click("tsb_Insert");                          // insert mode
            v.Press(0.05f, 0.05f);
            v.Release(39.95f, 30.05f);
            SaveAndClose(v);

            Document doc = Reload(path);
            AssertSegment(Assert.Single(doc.TheFill.TheCuts), 0, 0, 40, 30);
            Assert.Empty(doc.TheFill.TheSlants);
        }

        /// <summary>
        /// With the slanter chosen before insert, the start (20,0) is an unmarked outline point and
        /// the slant starts there, while the end (10,25) lies inside the shape and is kept where
        /// released; the result goes to TheSlants, not TheCuts.
        /// </summary>
        [Fact]
        public void FillMode_SlantStartsAtAnOutlinePointAndEndsWhereReleased()
        {
            string path = NewFile();
            View v = Open(path, Document.TypeMode.FILL);
            v.Click("tsb_Slanter");
            v.Click("tsb_Insert");
            v.Press(20, 0);
            v.Release(10, 25);
            SaveAndClose(v);

            Document doc = Reload(path);
            Assert.Empty(doc.TheFill.TheCuts);
            AssertSegment(Assert.Single(doc.TheFill.TheSlants), 20, 0, 10, 25);
        }

        /// <summary>
        /// Trace: the press at (39.5,29.8) is near the first cut, from (0,0) to (40,30), and far
        /// from the second, whose y at x 39.5 is about 0.4. Dragging the end at (40,30) to
        /// (20.1,29.9) snaps it to (20,30). The press at (0.5,29.6) then meets the second cut,
        /// whose y there is about 29.6, while the moved first cut has y 0.75. Delete, sent through
        /// the zoom box, removes only that selection.
        /// </summary>
        [Fact]
        public void FillMode_ModifyMovesTheGrabbedEndAndDeleteRemovesTheSelection()
        {
            string path = NewFile("<Fill><Cuts>\n0.00\t0.00\t40.00\t30.00\n0.00\t30.00\t40.00\t0.00</Cuts></Fill>");
            View v = Open(path, Document.TypeMode.FILL);   // modify mode is the default
            v.Press(39.5f, 29.8f);                          // select the first cut
            v.Release(39.5f, 29.8f);
            v.Press(39.9f, 29.9f);                          // drag its end at (40,30)
            v.Release(20.1f, 29.9f);                        // onto (20,30)
            v.Press(0.5f, 29.6f);                           // select the second cut
            v.Release(0.5f, 29.6f);
            NumericUpDown zoom = (NumericUpDown)v.Controls.Find("tsnud_Zoom", true)[0];
            string shown = zoom.Text;
            v.KeyInZoomBox(Keys.Delete);                    // the tool's key: the zoom box keeps its text
            Assert.Equal(shown, zoom.Text);
            SaveAndClose(v);

            AssertSegment(Assert.Single(Reload(path).TheFill.TheCuts), 0, 0, 20, 30);
        }

        [Fact]
        public void FillMode_ModifyDraggingAnEndOntoThePointOfTheOtherKeepsTheCut()
        {
            // The end at (20,0.05) lies off the outline: snapping binds it to (20,0), where the dragged end lands.
            string path = NewFile("<Fill><Cuts>\n20.00\t0.05\t20.00\t30.00</Cuts></Fill>");
            View v = Open(path, Document.TypeMode.FILL);
            v.Press(20, 15);                                // select the cut
            v.Release(20, 15);
            v.Press(20, 29.9f);                             // drag its end at (20,30)
            v.Release(20, 0.1f);                            // onto (20,0)
            SaveAndClose(v);

            // The dragged end is expected back at (20,30) and the other end keeps its unsnapped
            // 0.05: the move that would collapse the cut to a single point is dropped and nothing
            // is rewritten.
            AssertSegment(Assert.Single(Reload(path).TheFill.TheCuts), 20, 0.05f, 20, 30);
        }

        /// <summary>
        /// Delete all is expected to empty TheCuts only; the seeded slant from (1,1) to (5,5) must
        /// survive the save.
        /// </summary>
        [Fact]
        public void FillMode_DeleteAllClearsTheCuts()
        {
            string path = NewFile("<Fill><Cuts>\n0.00\t0.00\t40.00\t30.00</Cuts><Slants>\n1.00\t1.00\t5.00\t5.00</Slants></Fill>");
            View v = Open(path, Document.TypeMode.FILL);
            v.Click("tsb_DeleteAll");
            SaveAndClose(v);

            Document doc = Reload(path);
            Assert.Empty(doc.TheFill.TheCuts);
            Assert.Single(doc.TheFill.TheSlants);
        }

        /// <summary>
        /// Each point tool takes one click; the reloaded TheIO holds the entry at index 0 and the
        /// exit at index 1.
        /// </summary>
        [Fact]
        public void FillMode_EntryAndExitPointsArePlacedAndSaved()
        {
            string path = NewFile();
            View v = Open(path, Document.TypeMode.FILL);
            v.Click("tsb_EntryPt");
            v.Press(5, 5);
            v.Release(5, 5);
            v.Click("tsb_ExitPt");
            v.Press(35, 25);
            v.Release(35, 25);
            SaveAndClose(v);

            List<PointF> io = Reload(path).TheFill.TheIO;
            Near(new PointF(5, 5), io[0]);
            Near(new PointF(35, 25), io[1]);
        }

        /// <summary>
        /// The click at (70,30), a corner of the second rectangle, makes Sh1 the current column, so
        /// the cut point, slant and entry point go to it and TheColumns[0] keeps no cut points. The
        /// cut point is compared exactly, not with Near, because snapping replaces the clicked
        /// position with the stored outline point.
        /// </summary>
        [Fact]
        public void ColumnMode_PickColumnThenAddCutPointSlantAndEntryPoint()
        {
            string path = NewFile();
            View v = Open(path, Document.TypeMode.COLUMN);
            v.Press(70, 30);                                // pick the second column
            v.Release(70, 30);
            v.Click("tsb_Insert");
            v.Press(55.1f, 0.1f);                           // near (55,0): snaps to the marked (50,0)
            v.Release(55.1f, 0.1f);
            v.Click("tsb_Slanter");
            v.Press(70, 0);
            v.Release(55, 20);
            v.Click("tsb_EntryPt");
            v.Press(52, 2);
            v.Release(52, 2);
            SaveAndClose(v);

            Document doc = Reload(path, Document.TypeMode.COLUMN);
            Assert.Empty(doc.TheColumnsList.TheColumns[0].TheCutPoints);
            Column c = doc.TheColumnsList.TheColumns[1];
            CutPoint cp = Assert.Single(c.TheCutPoints);
            Assert.Equal(new PointF(50, 0), cp.TheCutPoint);
            AssertSegment(Assert.Single(c.TheSlants), 70, 0, 55, 20);
            Near(new PointF(52, 2), doc.TheColumnsList.TheIOPoints[0]);
        }

        /// <summary>
        /// The second LoadXML, after FreeData on the same document, must read the SxDx entry and
        /// exit points again, at indexes 0 and 1.
        /// </summary>
        [Fact]
        public void ColumnMode_ReopenedFileReadsTheEntryAndExitPointsAgain()
        {
            string path = NewFile("<SxDx><Column><EntryPt>1.00\t2.00</EntryPt><ExitPt>3.00\t4.00</ExitPt></Column></SxDx>");
            Document doc = Reload(path, Document.TypeMode.COLUMN);
            doc.FreeData();                                 // as File > Open does before loading
            doc.LoadXML(path);
            Assert.Equal(new PointF(1, 2), doc.TheColumnsList.TheIOPoints[0]);
            Assert.Equal(new PointF(3, 4), doc.TheColumnsList.TheIOPoints[1]);
        }

        /// <summary>
        /// At the opening zoom, 10 world units must span what MillimeterToPix gives for 10;
        /// doubling the box's value must double that span within 2 pixels and keep the world point
        /// under the client centre equal once both are rounded to whole units. Dispose comes before
        /// the last asserts so the window is gone even if one fails.
        /// </summary>
        [Fact]
        public void Zoom_KeepsTheWorldPointAtTheCentre()
        {
            View v = Open(NewFile(), Document.TypeMode.FILL);
            Point centre = new Point(v.ClientSize.Width / 2, v.ClientSize.Height / 2);
            PointF before = v.TransformPointDevToWorld(centre);
            NumericUpDown zoom = (NumericUpDown)v.Controls.Find("tsnud_Zoom", true)[0];
            int pix = MainView.MillimeterToPix(10);
            Assert.Equal(pix, v.TransformPointWordlToDev(new PointF(10, 0)).X - v.TransformPointWordlToDev(PointF.Empty).X, 1.0);
            zoom.Value = zoom.Value * 2;
            PointF after = v.TransformPointDevToWorld(centre);
            float pixAfter = v.TransformPointWordlToDev(new PointF(10, 0)).X - v.TransformPointWordlToDev(PointF.Empty).X;
            v.Dispose();
            Assert.Equal(2 * pix, pixAfter, 2.0);
            Assert.Equal(before.X, after.X, 0);
            Assert.Equal(before.Y, after.Y, 0);
        }

        /// <summary>
        /// In both cases the shape's left edge must land at device x 20 within a pixel, whether the
        /// fitted zoom is held at the box's maximum or the area starts at x -30.
        /// </summary>
        [Fact]
        public void Open_FitsATinyAreaAndAnAreaLeftOfTheYAxisABorderIn()
        {
            // The tiny area asks for a zoom past the box's maximum.
            foreach (var (shape, left) in new[] { ("1\t0\t0\n1\t0.5\t0\n1\t0.5\t0.3\n1\t0\t0", 0f),
                                                  ("1\t-30\t0\n1\t10\t0\n1\t10\t30\n1\t-30\t0", -30f) })
            {
                string path = Path.Combine(TestFiles.NewFolder(), "outline.xml");
                File.WriteAllText(path, "<Document><Source><Outline><ShapesNr>1</ShapesNr><Sh0>\n" + shape +
                    "\n</Sh0></Outline></Source></Document>");
                View v = Open(path, Document.TypeMode.FILL);
                float x = v.TransformPointWordlToDev(new PointF(left, 0)).X;
                v.Dispose();
                Assert.Equal(20, x, 1.0);                   // the fitting's border, in pixels
            }
        }

        /// <summary>
        /// For each bar, a press at length - 5 with no drag hits the far arrow, then a press at the
        /// middle dragged 20 pixels moves the thumb; the cross-axis coordinate is 8 pixels in. Each
        /// time the value must rise and the world origin must move on screen by the opposite of the
        /// change: a value rising by 10 moves it 10 pixels up or left, within one.
        /// </summary>
        [Fact]
        public void Scroll_ArrowAndThumbMoveTheDrawingByTheBarsChange()
        {
            View v = Open(NewFile(), Document.TypeMode.FILL);
            foreach (string name in new[] { "vScrollBar", "hScrollBar" })
            {
                ScrollBar bar = (ScrollBar)v.Controls.Find(name, true)[0];
                bool vertical = bar is VScrollBar;
                int length = vertical ? bar.Height : bar.Width;
                foreach (int drag in new[] { 0, 20 })    // a click on the far arrow, then the thumb dragged 20 pixels
                {
                    int at = drag == 0 ? length - 5 : length / 2;
                    PointF before = v.TransformPointWordlToDev(PointF.Empty);
                    int value = bar.Value;
                    foreach (string on in new[] { "OnMouseDown", "OnMouseMove", "OnMouseUp" })
                    {
                        int p = on == "OnMouseDown" ? at : at + drag;
                        AlriRoTests.Raise(bar, on, new MouseEventArgs(MouseButtons.Left, 1, vertical ? 8 : p, vertical ? p : 8, 0));
                    }
                    PointF after = v.TransformPointWordlToDev(PointF.Empty);
                    Assert.True(bar.Value > value);
                    Assert.Equal(value - bar.Value, vertical ? after.Y - before.Y : after.X - before.X, 1.0);
                }
            }
            v.Dispose();
        }

        /// <summary>
        /// Resource strings 0 and 1 serve as the save prompt's text and caption, and each must be
        /// non-empty.
        /// </summary>
        [Fact]
        public void SavePrompt_HasTextAndCaption()
        {
            Document doc = new Document();
            Assert.False(string.IsNullOrEmpty(doc.GetResourceString(0)));
            Assert.False(string.IsNullOrEmpty(doc.GetResourceString(1)));
        }

        /// <summary>
        /// Writing keeps two decimals, so 1.234 reads back as 1.23 and 4.567 as 4.57. The appended
        /// line with three fields adds no segment, while a four-field line holding a non-number
        /// throws FormatException instead of being skipped.
        /// </summary>
        [Fact]
        public void Formats_SegmentsRoundToTwoDecimalsAndBadLinesAreSkipped()
        {
            Document doc = new Document();
            List<Segment> segs = new List<Segment> { new Segment(new PointF(1.234f, 2), new PointF(3, 4.567f)) };
            StringBuilder sb = new StringBuilder();
            doc.WriteSegmentData(ref sb, ref segs);
            string text = sb.ToString() + "\n1\t2\t3\n";
            List<Segment> back = new List<Segment>();
            doc.ReadSegmentData(ref text, ref back);
            AssertSegment(Assert.Single(back), 1.23f, 2, 3, 4.57f);

            string bad = "1\t2\tx\t4";
            Assert.Throws<FormatException>(() => doc.ReadSegmentData(ref bad, ref back));
        }

        /// <summary>
        /// All 1200 lines of each kind, past a thousand, must come back; the cut points sit under
        /// Sh0, the first column, and are read even though Reload uses the default FILL mode.
        /// </summary>
        [Fact]
        public void Formats_MoreThanAThousandSegmentsAndCutPointsAreAllRead()
        {
            StringBuilder cuts = new StringBuilder(), points = new StringBuilder();
            for (int i = 1; i <= 1200; i++)
            {
                cuts.AppendFormat("\n{0}.00\t0.00\t{0}.00\t30.00", i);
                points.AppendFormat("\n{0}.00\t0.00", i);
            }
            Document doc = Reload(NewFile("<Fill><Cuts>" + cuts + "</Cuts></Fill><Column><Sh0><CutPoints>" + points +
                "</CutPoints></Sh0></Column>"));
            Assert.Equal(1200, doc.TheFill.TheCuts.Count);
            Assert.Equal(1200, doc.TheColumnsList.TheColumns[0].TheCutPoints.Count);
        }

        /// <summary>
        /// An empty entry text leaves io[0] as it was, while an empty exit text sets io[1].X to the
        /// value asserted. That exit is then not written, WriteSxExitPointData returning false, and
        /// reading an entry into an empty list returns false.
        /// </summary>
        [Fact]
        public void Formats_EmptyEntryKeepsThePointButEmptyExitClearsIt()
        {
            Document doc = new Document();
            List<PointF> io = new List<PointF> { new PointF(1, 2), new PointF(3, 4) };
            string empty = "";
            doc.ReadSxEntryPointData(ref empty, io);
            doc.ReadSxExitPointData(ref empty, io);
            Assert.Equal(new PointF(1, 2), io[0]);
            Assert.Equal(9.223372e+18f, io[1].X);
            StringBuilder sb = new StringBuilder();
            Assert.False(doc.WriteSxExitPointData(ref sb, io));
            Assert.False(doc.ReadSxEntryPointData(ref empty, new List<PointF>()));
        }

        /// <summary>
        /// The first slant, from (0,10) to (10,0), crosses the cut from (0,0) to (10,10) at (5,5);
        /// the second lies apart. CheckData(false) reports the crossing by returning false and
        /// removes nothing; CheckData(true) removes the crossing slant and returns true.
        /// </summary>
        [Fact]
        public void CheckData_ReportsOrRemovesSlantsCrossingACut()
        {
            Document doc = new Document();
            doc.TheFill.TheCuts.Add(new Segment(new PointF(0, 0), new PointF(10, 10)));
            doc.TheFill.TheSlants.Add(new Segment(new PointF(0, 10), new PointF(10, 0)));
            doc.TheFill.TheSlants.Add(new Segment(new PointF(20, 0), new PointF(30, 0)));
            Assert.False(doc.CheckData(false));
            Assert.Equal(2, doc.TheFill.TheSlants.Count);
            Assert.True(doc.CheckData(true));
            Assert.Equal(30, Assert.Single(doc.TheFill.TheSlants).m_P2.X);
        }
    }
}
