/*
 * Base for glyphs that paint the lower side of a vertical scroll bar track. Derived classes supply
 * the theme state and a non-themed drawing method. When a theme handle exists, Render draws the
 * "SCROLLBAR" part VerticalScrollBarTrackLowerSide with that state; otherwise it calls the derived
 * non-themed method.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Ui.Common.Theme.System
{
  [global::System.Serializable]
  public abstract class VerticalScrollBarPreviousTrackBaseGlyph : Glyph
  {
    public override void Render(global::System.Windows.Forms.Control control, Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
    {
        nint themeHandle = UxThemeHandleCache.GetThemeHandle(control, "SCROLLBAR");
        if (themeHandle != global::System.IntPtr.Zero)
        {
            UxThemeUtilities.DrawThemeBackground(themeHandle, g, Convert.ToInt32(UxThemePart.VerticalScrollBarTrackLowerSide), Convert.ToInt32(ThemeState), global::Elegant.Ui.Control.RectangleToWindowfulParent(control, bounds));
        }
        else
        {
            // Right-to-left controls get their graphics shifted by RtlCorrectionOffset only for
            // the derived drawing. It is then shifted back so later drawing is unaffected.
            if (control.RightToLeft == RightToLeft.Yes)
            {
                g.TranslateTransform(global::Elegant.Ui.Control.RtlCorrectionOffset, 0f);
            }
            RenderNonThemed(g, bounds);
            if (control.RightToLeft == RightToLeft.Yes)
            {
                g.TranslateTransform(-global::Elegant.Ui.Control.RtlCorrectionOffset, 0f);
            }
        }
    }

    protected abstract void RenderNonThemed(Graphics g, global::System.Drawing.Rectangle bounds);

    protected abstract UxThemeState ThemeState { get; }
  }
}
