/*
 * Paints the right-hand part of a horizontal scroll bar track in its hot state. When
 * UxThemeHandleCache returns a non-zero "SCROLLBAR" theme handle for the control, the visual-style
 * part is drawn. A zero handle falls back to filling the bounds with a blended brush of two light
 * system colors.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Elegant.Ui.Common.Theme.System
{
  [global::System.Serializable]
  public class HorizontalScrollBarNextHoveredTrackGlyph : Glyph
  {
    public override void Render(global::System.Windows.Forms.Control control, Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
    {
        nint themeHandle = UxThemeHandleCache.GetThemeHandle(control, "SCROLLBAR");
        if (themeHandle != global::System.IntPtr.Zero)
        {
            // The target rectangle goes through RectangleToWindowfulParent before drawing, so the
            // theme call gets the converted rectangle rather than the raw bounds.
            UxThemeUtilities.DrawThemeBackground(themeHandle, g, Convert.ToInt32(UxThemePart.HorizontalScrollBarTrackRightSide), Convert.ToInt32(UxThemeState.ScrollBarNextButtonHot), global::Elegant.Ui.Control.RectangleToWindowfulParent(control, bounds));
        }
        else
        {
            // For right-to-left controls the graphics origin is shifted by RtlCorrectionOffset
            // around the fill and shifted back afterwards, so later drawing on the same Graphics
            // is not offset.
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

    protected void RenderNonThemed(Graphics g, global::System.Drawing.Rectangle bounds)
    {
        global::System.Drawing.Color color = SystemColors.ControlLight;
        global::System.Drawing.Color color2 = SystemColors.ControlLightLight;
        // The brush is created on each call and disposed by the using block after the single fill.
        using (global::System.Drawing.Brush blendedBrush = GraphicsUtilities.GetBlendedBrush(color, color2))
        {
          g.FillRectangle(blendedBrush, bounds);
        }
    }
  }
}
