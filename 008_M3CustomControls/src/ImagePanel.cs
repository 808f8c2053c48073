/*
 * A WinForms control that paints one image scaled by a zoom factor and leaves scrolling to
 * AutoScroll. Setting Image, Zoom or CanvasSize recomputes the scroll area in UpdateCanvas and
 * repaints; InterpolationMode only repaints.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace M3CustomControls
{
    /// <summary>
    /// Scrollable panel that draws an image scaled by Zoom; the scroll area is CanvasSize times Zoom.
    /// </summary>
    public class ImagePanel : UserControl
    {
        private Image m_Image;
        private float m_Zoom = 1F;
        private Size m_CanvasSize = new Size(60, 40);
        private InterpolationMode m_InterpolationMode = InterpolationMode.HighQualityBilinear;

        public ImagePanel()
        {
            this.AutoScroll = true;
            // With UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer, all drawing happens
            // in OnPaint into a back buffer. ResizeRedraw repaints the whole control on resize.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        /// <summary>
        /// Setting an image makes the canvas its size.
        /// </summary>
        public Image Image
        {
            get { return m_Image; }
            set
            {
                m_Image = value;
                // A null image keeps the previous canvas size, so the scroll area stays as it was
                // while nothing is drawn.
                if (m_Image != null) m_CanvasSize = m_Image.Size;
                UpdateCanvas();
            }
        }

        public float Zoom
        {
            get { return m_Zoom; }
            set
            {
                m_Zoom = (value <= 0F) ? 1F : value;
                UpdateCanvas();
            }
        }

        public Size CanvasSize
        {
            get { return m_CanvasSize; }
            set
            {
                m_CanvasSize = value;
                UpdateCanvas();
            }
        }

        public InterpolationMode InterpolationMode
        {
            get { return m_InterpolationMode; }
            set
            {
                m_InterpolationMode = value;
                Invalidate();
            }
        }

        private void UpdateCanvas()
        {
            // Example: a 60x40 canvas at Zoom 1.5 gives a 90x60 scroll area. Math.Round rounds
            // halves to even, so a width of 45 at Zoom 0.5 gives 22.
            this.AutoScrollMinSize = new Size((int)Math.Round(m_CanvasSize.Width * m_Zoom), (int)Math.Round(m_CanvasSize.Height * m_Zoom));
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (m_Image == null) return;

            e.Graphics.InterpolationMode = m_InterpolationMode;
            // AutoScrollPosition is negative once scrolled. Translating before scaling keeps that
            // offset in device pixels instead of zoomed units.
            e.Graphics.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            e.Graphics.ScaleTransform(m_Zoom, m_Zoom);
            // The image is drawn at its own size under the scale, so a 100x50 image at Zoom 2
            // covers 200x100 pixels whatever CanvasSize holds.
            e.Graphics.DrawImage(m_Image, new Rectangle(Point.Empty, m_Image.Size));
        }
    }
}
