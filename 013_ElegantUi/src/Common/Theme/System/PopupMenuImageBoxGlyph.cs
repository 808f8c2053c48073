/*
 * Paints the box behind popup menu item images with the "MENU" theme part MenuCheckBackground,
 * passing state 0. Without a theme handle nothing is drawn, because the non-themed method is empty
 * unless a derived class overrides it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Ui.Common.Theme.System
{
  [global::System.Serializable]
  public class PopupMenuImageBoxGlyph : Glyph
  {
    public override void Render(global::System.Windows.Forms.Control control, Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
    {
        nint themeHandle = UxThemeHandleCache.GetThemeHandle(control, "MENU");
        if (themeHandle != global::System.IntPtr.Zero)
        {
            UxThemeUtilities.DrawThemeBackground(themeHandle, g, Convert.ToInt32(UxThemePart.MenuCheckBackground), 0, global::Elegant.Ui.Control.RectangleToWindowfulParent(control, bounds));
        }
        else
        {
            RenderNonThemed(g, bounds);
        }
    }

    protected virtual void RenderNonThemed(Graphics g, global::System.Drawing.Rectangle bounds)
    {
    }
  }
}
