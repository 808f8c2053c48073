using System;
using System.Drawing;
using System.Windows.Forms;

namespace M3CustomControls
{
    /// <summary>
    /// Tooltip that shows the image of ImageFilePath at ImageSize on its left and the caption on its right.
    /// Unless IsAutoSize is set, the tooltip takes Size.
    /// </summary>
    public class CustomizedToolTip : ToolTip
    {
        private Image m_Image;
        private string m_ImageFilePath = "";

        public bool IsAutoSize { get; set; } = true;

        public Size ImageSize { get; set; } = new Size(0, 0);

        public Size Size { get; set; } = new Size(120, 60);

        /// <summary>
        /// Loads the image at ImageSize; a path that gives no image leaves the tooltip with text only.
        /// </summary>
        public string ImageFilePath
        {
            get { return m_ImageFilePath; }
            set
            {
                m_ImageFilePath = value ?? "";
                m_Image = DropDownImage.LoadImage(m_ImageFilePath, ImageSize);
            }
        }

        public CustomizedToolTip()
        {
            this.OwnerDraw = true;
            this.Popup += new PopupEventHandler(CustomizedToolTip_Popup);
            this.Draw += new DrawToolTipEventHandler(CustomizedToolTip_Draw);
        }

        /// <summary>
        /// Mono's ToolTip.Show casts the window's top-level control to Form and so throws for a control in a
        /// drop-down (ToolStripDropDown): that control gets the text as its own tooltip instead, shown where the mouse rests.
        /// </summary>
        public new void Show(string text, IWin32Window window, Point point)
        {
            try
            {
                base.Show(text, window, point);
            }
            catch (InvalidCastException)
            {
                this.ShowAlways = true;
                SetToolTip((Control)window, text);
            }
        }

        private void CustomizedToolTip_Popup(object sender, PopupEventArgs e)
        {
            if (!IsAutoSize) e.ToolTipSize = Size;
        }

        private void CustomizedToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            e.DrawBorder();
            Rectangle textBounds = e.Bounds;
            if (m_Image != null)
            {
                e.Graphics.DrawImage(m_Image, e.Bounds.X + 1, e.Bounds.Y + 1, m_Image.Width, m_Image.Height);
                textBounds = new Rectangle(e.Bounds.X + ImageSize.Width + 2, e.Bounds.Y, Math.Max(e.Bounds.Width - ImageSize.Width - 2, 0), e.Bounds.Height);
            }
            TextRenderer.DrawText(e.Graphics, e.ToolTipText, e.Font, textBounds, SystemColors.InfoText,
                TextFormatFlags.VerticalCenter | TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak);
        }
    }
}
