/*
 * Fills the bounds with the control color, then draws a tab page background into a one-pixel-wide
 * off-screen bitmap of the same height and copies that single column to the rightmost pixel column
 * of the bounds.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

#endregion

namespace Elegant.Ui.Common.Theme.System
{
    [Serializable]
    public class TabLineLeftGlyph : Glyph
    {
        public override void Render(global::System.Windows.Forms.Control control, Graphics g, Rectangle bounds, bool rtlCorrection)
        {
            g.FillRectangle(SystemBrushes.Control, bounds);

            Size tabPageSize = new Size(1, bounds.Height);
            Point drawOrigin = new Point(0, 0);
            Rectangle rectToDraw = new Rectangle(drawOrigin, tabPageSize);
            using (Bitmap bitmap = new Bitmap(tabPageSize.Width, tabPageSize.Height))
            {
                using (Graphics g2 = Graphics.FromImage(bitmap))
                    TabPageGlyphBase.DrawTabPage(control, g2, rectToDraw);
                // The target is the last pixel column; bounds of (10, 5, 20, 30) become (29, 5, 1,
                // 30).
                bounds = new Rectangle(bounds.Right - 1, bounds.Top, 1, bounds.Height);
                g.DrawImageUnscaledAndClipped(bitmap, bounds);
            }
        }
    }
}
