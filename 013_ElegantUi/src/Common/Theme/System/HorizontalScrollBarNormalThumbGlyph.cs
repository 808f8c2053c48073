/*
 * Paints a horizontal scroll bar thumb in its normal state. It uses the "SCROLLBAR" visual-style
 * part HorizontalScrollBarThumb when a theme handle is available, and otherwise a classic raised
 * button from ControlPaint. No right-to-left shift is applied on either path.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Ui.Common.Theme.System
{
  [global::System.Serializable]
  public class HorizontalScrollBarNormalThumbGlyph : Glyph
  {
    public override void Render(global::System.Windows.Forms.Control control, Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
    {
        nint themeHandle = UxThemeHandleCache.GetThemeHandle(control, "SCROLLBAR");
        if (themeHandle != global::System.IntPtr.Zero)
        {
            // Bounds are converted through RectangleToWindowfulParent before the theme call.
            UxThemeUtilities.DrawThemeBackground(themeHandle, g, Convert.ToInt32(UxThemePart.HorizontalScrollBarThumb), Convert.ToInt32(UxThemeState.Normal), global::Elegant.Ui.Control.RectangleToWindowfulParent(control, bounds));
        }
        else
        {
            RenderNonThemed(g, bounds);
        }
    }

    protected void RenderNonThemed(Graphics g, global::System.Drawing.Rectangle bounds)
    {
        ControlPaint.DrawButton(g, bounds, ButtonState.Normal);
    }
  }
}
