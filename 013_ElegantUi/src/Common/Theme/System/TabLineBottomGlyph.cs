/*
 * Fills the bounds with the control color, then paints the tab page look into a one-pixel-high
 * bitmap as wide as the bounds. It copies that single row onto the top row of the bounds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Ui.Common.Theme.System
{
  [global::System.Serializable]
  public class TabLineBottomGlyph : Glyph
  {
    public override void Render(global::System.Windows.Forms.Control control, Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
    {
        g.FillRectangle(SystemBrushes.Control, bounds);
        // Example: bounds (5, 40, 100, 6) give a 100x1 bitmap drawn at (5, 40). A zero width
        // cannot form a Bitmap, so the bounds need a positive width.
        global::System.Drawing.Rectangle bounds2 = new global::System.Drawing.Rectangle(0, 0, bounds.Width, 1);
        using (global::System.Drawing.Bitmap bitmap = new global::System.Drawing.Bitmap(bounds2.Width, bounds2.Height))
        {
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                TabPageGlyphBase.DrawTabPage(control, graphics, bounds2);
            }
            bounds = new global::System.Drawing.Rectangle(bounds.X, bounds.Top, bounds.Width, 1);
            g.DrawImageUnscaledAndClipped(bitmap, bounds);
        }
    }
  }
}
