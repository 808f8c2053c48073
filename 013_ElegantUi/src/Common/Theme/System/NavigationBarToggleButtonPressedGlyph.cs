/*
 * Paints the pressed navigation bar toggle button by drawing the "MENU" theme part
 * MenuTitleBackgroundActive in its Hot state. When no theme handle is returned, it fills the
 * bounds with the MenuHighlight system brush.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Ui.Common.Theme.System
{
  [global::System.Serializable]
  public class NavigationBarToggleButtonPressedGlyph : Glyph
  {
    public override void Render(global::System.Windows.Forms.Control control, Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
    {
        nint themeHandle = UxThemeHandleCache.GetThemeHandle(control, "MENU");
        if (themeHandle != global::System.IntPtr.Zero)
        {
            UxThemeUtilities.DrawThemeBackground(themeHandle, g, Convert.ToInt32(UxThemePart.MenuTitleBackgroundActive), Convert.ToInt32(UxThemeState.Hot), global::Elegant.Ui.Control.RectangleToWindowfulParent(control, bounds));
        }
        else
        {
            RenderNonThemed(g, bounds);
        }
    }

    /// <summary>
    /// Virtual, so a derived glyph can replace the non-themed look; SystemBrushes.MenuHighlight is
    /// a shared brush and is not disposed here.
    /// </summary>
    protected virtual void RenderNonThemed(Graphics g, global::System.Drawing.Rectangle bounds)
    {
        g.FillRectangle(SystemBrushes.MenuHighlight, bounds);
    }
  }
}
