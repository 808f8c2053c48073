/*
 * Shows a document as a zoomable, scrollable drawing in millimetre world units with y growing
 * upward, and routes file menu actions to a Controller. One shared Graphics object carries the
 * view transform, which is built from the zoom value and m_Origin. The zoom, scroll and resize
 * handlers change those two values, rebuild the Graphics with GraphicsInitialize and invalidate,
 * so MainView_Paint redraws the axes and the document. The static conversion helpers and the
 * world/device transforms read the same zoom, DPI and Graphics, so GraphicsInitialize must have
 * run before any point is transformed. A screen snapshot taken on mouse down is drawn back onto
 * the window on mouse move and up while the controller reports it is working.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PolygonSplitter
{
    public partial class MainView : Form
    {
        private Controller m_Controller;
        /// <summary>
        /// Snapshot of the screen under the client area, filled by DoubleBufferingUpdate. It is
        /// sized to the whole form so the client-sized copy always fits, and it is recreated on
        /// every size change.
        /// </summary>
        private Bitmap m_DisplayBitmap;             
        private Document m_Document;
        private string m_FilePath;                  
        /// <summary>
        /// Static, like the zoom and DPI below, so the static helpers can use them; every MainView
        /// instance shares this one view state. Each GraphicsInitialize disposes and replaces it.
        /// </summary>
        private static Graphics m_DrawGrfx;       
        private static float m_ZoomValue;           
        private static float m_Dpi;                 
        private VScrollBar m_VScroll;          
        private HScrollBar m_HScroll;             
        /// <summary>
        /// Offset added to world coordinates before zooming: world (0,0) appears
        /// MillimeterToPix(m_Origin.X) pixels from the left and MillimeterToPix(m_Origin.Y) pixels
        /// from the top of the client area.
        /// </summary>
        private PointF m_Origin;                  
        // The bars' values at the last scroll: Mono raises Scroll with OldValue -1.
        private int m_VScrollValue, m_HScrollValue;
                                                                       
        /// <summary>
        /// Workspace extent in world units that the scroll bars cover; at zoom 3 and 96 DPI, 200
        /// units is 2267 pixels.
        /// </summary>
        private SizeF m_WorkSizeF = new SizeF(200.0f, 200.0f);  
        private FormWindowState m_WinState;
        private bool m_FirstPaint = true;

        /// <summary>
        /// Callers should not keep this object, because the next GraphicsInitialize disposes it and
        /// creates a new one.
        /// </summary>
        public Graphics TheDrawGrfx
        {
            get { return m_DrawGrfx; }
        }
        
        public MainView(PolygonSplitter.Document document)
        {
            InitializeComponent();

            MinimumSize = new Size(800, 600);
            SetClientSizeCore(800, 600);     
            CenterToScreen();

            // DPI is read once from a temporary Graphics and used by every pixel/millimetre
            // conversion.
            Graphics grfx = CreateGraphics();
            m_Dpi = grfx.DpiX;
            grfx.Dispose();

            m_ZoomValue = 3.0f;
            m_DisplayBitmap = new Bitmap(Width, Height);
            // Resize is hooked only after the bitmap exists, since its handler disposes the
            // bitmap.
            Resize += MainView_Resize;
            ResizeEnd += MainView_ResizeEnd;
            m_DrawGrfx = null;
            AutoScroll = false;
            AutoScrollMinSize = new Size(0, 0); 

            m_VScroll = vScrollBar;
            m_HScroll = hScrollBar;

            m_Document = document;
            m_Controller = new PolygonSplitter.Controller(this, m_Document);

            TopMost = false;
        }

        private void tsnud_Zoom_ValueChanged(object sender, EventArgs e)
        {
            // Ignored until the first paint has finished; this also covers the Value that
            // AdjustZoomAndOrigin sets during that paint.
            if (m_FirstPaint)
            {
                return;
            }

            // Keeps the world point at the client centre in place: it is read before and after the
            // zoom change with the same origin, and the difference is added back. x moves by +difx
            // because world x = page x / zoom - origin X; y moves by -dify because world y =
            // origin Y - page y / zoom.
            Point oldPt = new Point(ClientSize.Width / 2, ClientSize.Height / 2);
            PointF oldWorldPt = TransformPointDevToWorld(oldPt);
            NumericUpDown nud = (NumericUpDown)sender;
            m_ZoomValue = (float)nud.Value;
            GraphicsInitialize(); 
            Point newPt = new Point(ClientSize.Width / 2, ClientSize.Height / 2);
            PointF newWorldPt = TransformPointDevToWorld(newPt);

            float difx = newWorldPt.X - oldWorldPt.X;
            float dify = newWorldPt.Y - oldWorldPt.Y;

            m_Origin.X += difx;
            m_Origin.Y -= dify;
            // Rebuilt again because the origin changed; ScrollInitialize then recentres both bars
            // for the new zoom.
            GraphicsInitialize();
            ScrollInitialize();
            Invalidate();
            Update();    
        }

        private void MainView_Resize(object sender, EventArgs e)
        {
            // The origin is left as it was; only the snapshot bitmap and the Graphics are renewed.
            m_DisplayBitmap.Dispose();
            m_DisplayBitmap = new Bitmap(Width, Height);
            GraphicsInitialize();
            Invalidate();
        }

        private void MainView_MouseDown(object sender, MouseEventArgs e)
        {
            // Takes a screen snapshot only while the controller is idle, so the image kept during
            // an action is the view from before that action began.
            if (!m_Controller.IsWorking())
            {
                DoubleBufferingUpdate();
            }
        }

        private void MainView_MouseMove(object sender, MouseEventArgs e)
        {
            // While the controller is working, each move repaints the window from the snapshot,
            // overwriting anything drawn directly on it since the mouse went down.
            if (m_Controller.IsWorking())
            {
                Graphics grfx = CreateGraphics();
                grfx.DrawImage(m_DisplayBitmap, new Point(0, 0));
                grfx.Dispose();
            }
        }

        private void MainView_MouseUp(object sender, MouseEventArgs e)
        {
            if (m_Controller.IsWorking())
            {
                Graphics grfx = CreateGraphics();
                grfx.DrawImage(m_DisplayBitmap, new Point(0, 0));
                grfx.Dispose();
            }
        }

        private void MainView_OnShow(object sender, EventArgs e)
        {
            // Stored so MainView_SizeChanged can detect a switch between Normal and Maximized.
            m_WinState = WindowState;

            // PixToMillimeter turns half the client size into an origin value that MillimeterToPix
            // maps back to the same pixel, so world (0,0) sits at the client centre.
            ScrollInitialize();
            // Point the origin in the middle of the workspace
            float originX = (float)PixToMillimeter(ClientSize.Width / 2);
            float originY = (float)PixToMillimeter(ClientSize.Height / 2);
            m_Origin = new PointF(originX, originY);
            GraphicsInitialize();
            Invalidate();
        }

        private void MainView_ResizeEnd(object sender, EventArgs e)
        {
            m_DisplayBitmap.Dispose();
            m_DisplayBitmap = new Bitmap(Width, Height);

            // After a drag resize, the view is recentred on world (0,0) instead of kept where it
            // was, and the scroll bars restart from the middle.
            Point ptClientCenter = new Point(ClientSize.Width / 2, ClientSize.Height / 2);
            PointF ptCenter = new PointF();
            ptCenter.X = (float)PixToMillimeter(ptClientCenter.X);
            ptCenter.Y = (float)PixToMillimeter(ptClientCenter.Y);
            m_Origin = ptCenter;

            ScrollInitialize();
            GraphicsInitialize();
            Invalidate();
        }

        private void MainView_SizeChanged(object sender, EventArgs e)
        {
            // Only a change between Normal and Maximized recentres. Minimising, or restoring from
            // minimised, keeps the origin, because WindowState or m_WinState is then Minimized.
            if (WindowState == FormWindowState.Maximized)
            {
                if (m_WinState == FormWindowState.Normal)
                {
                    Point ptClientCenter = new Point(ClientSize.Width / 2, ClientSize.Height / 2);
                    PointF ptCenter = new PointF();
                    ptCenter.X = (float)PixToMillimeter(ptClientCenter.X);
                    ptCenter.Y = (float)PixToMillimeter(ptClientCenter.Y);
                    m_Origin = ptCenter;
                    ScrollInitialize();
                    GraphicsInitialize();
                    Invalidate();
                }
            }
            else if (WindowState == FormWindowState.Normal)
            {
                if (m_WinState == FormWindowState.Maximized)
                {
                    Point ptClientCenter = new Point(ClientSize.Width / 2, ClientSize.Height / 2);
                    PointF ptCenter = new PointF();
                    ptCenter.X = (float)PixToMillimeter(ptClientCenter.X);
                    ptCenter.Y = (float)PixToMillimeter(ptClientCenter.Y);
                    m_Origin = ptCenter;
                    ScrollInitialize();
                    GraphicsInitialize();
                    Invalidate();
                }
            }
            // Null during construction: SetClientSizeCore raises this event before the bitmap is
            // created. At that point m_WinState is Normal by default, so neither branch above
            // runs.
            if (m_DisplayBitmap != null)
            {
                m_DisplayBitmap.Dispose();
                m_DisplayBitmap = new Bitmap(Width, Height);
            }
            m_WinState = WindowState;
        }

        private void MainView_ScrollY(object sender, ScrollEventArgs e)
        {
            // Moves the origin by the pixel difference since the last scroll, converted to world
            // units at the current zoom. A larger bar value lowers origin Y and so shows smaller y
            // values.
            int shift = e.NewValue - m_VScrollValue;
            m_VScrollValue = e.NewValue;
            double yShift = PixToMillimeter(shift);

            m_Origin.Y -= (float)yShift;

            GraphicsInitialize();
            Invalidate();
        }

        private void MainView_ScrollX(object sender, ScrollEventArgs e)
        {
            // A larger bar value lowers origin X, so the visible x values grow.
            int shift = e.NewValue - m_HScrollValue;
            m_HScrollValue = e.NewValue;
            double xShift = PixToMillimeter(shift);

            m_Origin.X -= (float)xShift;

            GraphicsInitialize();
            Invalidate();
        }

        private void MainView_Paint(object sender, PaintEventArgs e)
        {
            // The first paint only fits the view to the loaded outlines and requests another
            // paint; it draws nothing itself.
            if (m_FirstPaint)
            {
                if (m_Document.m_Outlines.Count > 0)
                {
                    AdjustZoomAndOrigin();
                    Invalidate();
                }               
                m_FirstPaint = false;
                return;
            }

            if (m_DrawGrfx == null)
            {
                GraphicsInitialize();
            }

            #region draw-xy-axis

            // Width 0 draws the thinnest line regardless of the transform. Each dash and gap is
            // given as the world length of 3 pixels at the current zoom.
            Pen blackPen = new Pen(Brushes.Black, 0.0f);
            blackPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
            float dashLen = (float)PixToMillimeter(3);
            blackPen.DashPattern = new float[] { dashLen, dashLen, dashLen, dashLen };
            // The axes run from -500 to 500 world units through world (0,0).
            m_DrawGrfx.DrawLine(blackPen, new PointF(-500.0f, 0.0f), new PointF(500.0f, 0.0f));
            m_DrawGrfx.DrawLine(blackPen, new PointF(0.0f, 500.0f), new PointF(0.0f, -500.0f));
            blackPen.Dispose();
            #endregion

            m_Document.Draw(m_DrawGrfx);
        }

        private void MainView_FormClosing(object sender, FormClosingEventArgs e)
        {
            // If the document has been changed, ask whether to save the document
            bool result = true;
            // Yes saves and No closes without saving; closing is cancelled only when the save
            // returns false.
            if (m_Controller.IsChanged())
            {
                DialogResult ret = MessageBox.Show(
                    m_Document.GetResourceString(0),
                    m_Document.GetResourceString(1),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning,
                    MessageBoxDefaultButton.Button1,
                    MessageBoxOptions.DefaultDesktopOnly);
                if (ret == DialogResult.Yes)
                {
                    result = m_Controller.SaveDataFile(m_FilePath);
                }
            }
            e.Cancel = !result;
        }

        private void ScrollInitialize()
        {
            // The scroll range is the workspace size in pixels minus the client size, reduced by
            // LargeChange; a bar is shown only when that leaves at least 5 positions. At zoom 3,
            // 96 DPI, client height 600 and LargeChange 10: 2267 - 600 + 1 - 10 = 1658 as Maximum,
            // with Value 829.
            int sizeH = MillimeterToPix(m_WorkSizeF.Height);
            sizeH = sizeH - ClientSize.Height;
            if (sizeH + 1 - m_VScroll.LargeChange >= 5)     
            {
                m_VScroll.Minimum = 0;
                m_VScroll.Maximum = sizeH + 1 - m_VScroll.LargeChange;
                // Value and the stored last value are set together, so the next Scroll event
                // measures its shift from the middle.
                m_VScroll.Value = m_VScrollValue = m_VScroll.Maximum / 2;
                m_VScroll.Show();
            }
            else
            {
                m_VScroll.Hide();                
            }

            int sizeW = MillimeterToPix(m_WorkSizeF.Width);
            sizeW = sizeW - ClientSize.Width;
            if (sizeW + 1 - m_HScroll.LargeChange >= 5)     
            {
                m_HScroll.Minimum = 0;
                m_HScroll.Maximum = sizeW + 1 - m_HScroll.LargeChange;
                m_HScroll.Value = m_HScrollValue = m_HScroll.Maximum / 2;
                m_HScroll.Show();
            }
            else
            {
                m_HScroll.Hide();                
            }
        }

        public void TransformPointsDevToWorld(PointF[] PtsF)
        {
            TransformPoints(System.Drawing.Drawing2D.CoordinateSpace.World, 
                                       System.Drawing.Drawing2D.CoordinateSpace.Device,
                                       PtsF);
        }

        public void TransformPointsWordlToDev(PointF[] Pts)
        {
            TransformPoints(System.Drawing.Drawing2D.CoordinateSpace.Device, 
                                       System.Drawing.Drawing2D.CoordinateSpace.World, 
                                       Pts);            
        }

        public PointF TransformPointDevToWorld(Point Pt)
        {
            PointF[] points = new PointF[] { Pt };
            TransformPoints(System.Drawing.Drawing2D.CoordinateSpace.World, 
                                       System.Drawing.Drawing2D.CoordinateSpace.Device, 
                                       points);
            return points[0];
        }

        public PointF TransformPointWordlToDev(PointF Pt)
        {
            PointF[] points = new PointF[] { Pt };
            TransformPoints(System.Drawing.Drawing2D.CoordinateSpace.Device,
                                       System.Drawing.Drawing2D.CoordinateSpace.World, 
                                       points);
            return points[0];
        }

        /// <summary>
        /// Graphics.TransformPoints between world and device space is not implemented in Mono's
        /// libgdiplus (it returns the points unchanged), so the world transform and the
        /// millimetre page unit are applied here.
        /// </summary>
        private static void TransformPoints(System.Drawing.Drawing2D.CoordinateSpace dest,
                                            System.Drawing.Drawing2D.CoordinateSpace src, PointF[] pts)
        {
            // The page scale is appended so it applies after the world transform, mapping world to
            // device pixels; the inverse maps device pixels back to world.
            System.Drawing.Drawing2D.Matrix m = m_DrawGrfx.Transform;
            m.Multiply(new System.Drawing.Drawing2D.Matrix(m_Dpi / 25.4f, 0, 0, m_Dpi / 25.4f, 0, 0),
                       System.Drawing.Drawing2D.MatrixOrder.Append);
            if (dest == System.Drawing.Drawing2D.CoordinateSpace.World)
                m.Invert();
            m.TransformPoints(pts);
        }

        public static double PixToMillimeter(int NrPix)
        {
            // At zoom 3 and 96 DPI, 400 pixels is 400 * 25.4 / 288 = 35.28 world units.
            double result = NrPix * 25.4 / (m_ZoomValue * m_Dpi);
            return result;
        }

        public static int MillimeterToPix(float mm)
        {
            // Inverse of PixToMillimeter, truncated toward zero: 10 units at zoom 3 and 96 DPI
            // gives (int)113.4 = 113 pixels.
            return (int)(mm * m_ZoomValue * m_Dpi / 25.4);
        }

        public void DoubleBufferingUpdate()
        {          
            // Copies the client area as it currently appears on screen into the snapshot bitmap at
            // (0,0).
            Graphics grfx = Graphics.FromImage(m_DisplayBitmap);
            grfx.CopyFromScreen(PointToScreen(new Point(0, 0)), new Point(0, 0), ClientSize);
            grfx.Dispose();
        }

        private void GraphicsInitialize()
        {
            if (m_DrawGrfx != null)
            {
                m_DrawGrfx.Dispose();
            }

            // Transform order matters. The translate is added after the scale, but in the default
            // prepend order it is applied to points first, so page x = zoom * (x + origin X) and
            // page y = zoom * (origin Y - y).
            m_DrawGrfx = CreateGraphics();
            // Page units in millimetres scaled by the zoom make one world unit equal zoom
            // millimetres on screen, matching PixToMillimeter. The zoom is applied with the
            // world scale below, as Mono's libgdiplus ignores PageScale.
            m_DrawGrfx.PageUnit = GraphicsUnit.Millimeter;
            #region device-coordinate-system

            // Change the y-orientation of the display area to y=positive to the value
            // increasing upwards. This creates a Cartesian coordinate system, scaled by the zoom.
            m_DrawGrfx.ScaleTransform(m_ZoomValue, -m_ZoomValue);

            // Then move the origin to its position in the display area
            m_DrawGrfx.TranslateTransform(m_Origin.X, -m_Origin.Y);
            #endregion               
        }

        public void AdjustZoomAndOrigin()
        {
            // Zoom is set to 1 first so the PixToMillimeter calls below give plain millimetres for
            // the available space.
            m_ZoomValue = 1.0f;

            int border = 20;
            int titleBarHeight = 40;
            // At 96 DPI, with an 800 x 600 client and a 100 x 50 area: available space is 206.4 x
            // 148.2, zoomW is 2.06 and zoomH is 2.96, and the smaller one times 0.84 gives zoom
            // 1.73.
            float actWidthMM = (float)PixToMillimeter(ClientSize.Width - border);
            float actHeightMM = (float)PixToMillimeter(ClientSize.Height - titleBarHeight);

            RectangleF bndRectF = m_Document.TheArea;
            float zoomW = actWidthMM / Math.Abs(bndRectF.Width);
            float zoomH = actHeightMM / Math.Abs(bndRectF.Height);
            float min;
            if (zoomW > zoomH)
            {
                min = zoomH;
            }
            else
            {
                min = zoomW;
            }
            
            m_ZoomValue = m_ZoomValue * min * 0.84f;            
            // The negated test also catches NaN. The clamp keeps the value inside the zoom box's
            // 0.1 to 50 range, outside which setting Value throws.
            if (!(m_ZoomValue >= 0.1f))
            {
                m_ZoomValue = 0.1f;
            }
            else if (m_ZoomValue > 50.0f)
            {
                m_ZoomValue = 50.0f;
            }
            // May raise tsnud_Zoom_ValueChanged; the origin is set only afterwards, so anything
            // that handler does to m_Origin is overwritten.
            tsnud_Zoom.Value = (decimal)m_ZoomValue;

            // Uses the new zoom. The area's left edge sits border pixels from the left, or world x
            // 0 does when the area starts right of it. The area's Top value lands titleBarHeight
            // pixels above the client bottom.
            PointF lftTop = new PointF(bndRectF.Left, bndRectF.Top);
            if (lftTop.X > 0.0f)
            {
                m_Origin.X = (float)PixToMillimeter(border);
            }
            else
            {
                m_Origin.X = (float)PixToMillimeter(border) - lftTop.X;
            }
            m_Origin.Y = (float)PixToMillimeter(ClientSize.Height - titleBarHeight) + lftTop.Y;
            ScrollInitialize();
            GraphicsInitialize();
        }

        #region file-menu
        private void FileOpenMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog locateFileDialog = new OpenFileDialog();
            locateFileDialog.InitialDirectory = "c:\\Aes\\Config\\Autofont";
            locateFileDialog.Filter = "xml files (*.xml)|*.xml";
            locateFileDialog.RestoreDirectory = true;
            if (locateFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The path is kept for Save, Save and Exit, and the closing prompt.
                m_FilePath = locateFileDialog.FileName;
                if (m_FilePath.Length != 0)
                {
                    m_Controller.LoadDataFile(m_FilePath);
                    AdjustZoomAndOrigin();
                }
            }
            // Repaints at once, also when the dialog was cancelled.
            Invalidate();
            Update();
        }

        private void FileCloseMenuItem_Click(object sender, EventArgs e)
        {
            m_Controller.CloseDocument();
            // With the path empty, Save does nothing, and Save and Exit neither saves nor closes.
            m_FilePath = string.Empty;
            Invalidate();
        }

        private void FileSaveMenuItem_Click(object sender, EventArgs e)
        {
            if (m_FilePath != string.Empty)
            {
                m_Controller.SaveDataFile(m_FilePath);
            }
        }

        private void FileExitMenuItem_Click(object sender, EventArgs e)
        {
            // Goes through MainView_FormClosing, which may offer to save and may cancel the close.
            Close();
        }

        private void FileSaveAndExitMenuItem_Click(object sender, EventArgs e)
        {
            bool result = false;
            if (m_FilePath != string.Empty)
            {
                result = m_Controller.SaveDataFile(m_FilePath);
            }
            // Closes only when a save actually succeeded.
            if (result) Close();
        }
        #endregion


    }
}
