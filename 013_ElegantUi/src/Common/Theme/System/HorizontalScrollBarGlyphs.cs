/*
 * Horizontal scroll bar glyphs that draw through the "SCROLLBAR" visual-style class when a theme
 * handle exists for the control, and otherwise paint a classic look. Themed drawing maps the
 * bounds into the coordinates of the nearest windowed parent first. The disabled lower track is
 * filled with a blend of two light system colors. The next arrow button uses the framework's right
 * scroll button, shifted horizontally for right-to-left controls.
 */
#region Using Directives

using System;
using System.Windows.Forms;

#endregion

namespace Elegant.Ui.Common.Theme.System
{
    #region HorizontalScrollBarPreviousDisabledTrackGlyph

    [Serializable]
    public class HorizontalScrollBarPreviousDisabledTrackGlyph : Glyph
    {
        public override void Render(global::System.Windows.Forms.Control control, global::System.Drawing.Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
        {
            IntPtr handle = UxThemeHandleCache.GetThemeHandle(control, "SCROLLBAR");
            if (handle != IntPtr.Zero)
            {
                // The enum part and state are passed to the theme API as plain integers.
                UxThemeUtilities.DrawThemeBackground(handle, g,
                    Convert.ToInt32(UxThemePart.ScrollBarLowerTrackHorizontal),
                    Convert.ToInt32(UxThemeState.UpDisabled),
                    Control.RectangleToWindowfulParent(control, bounds));
            }
            else
            {
                RenderNonThemed(g, bounds);
            }
        }

        protected void RenderNonThemed(global::System.Drawing.Graphics g, global::System.Drawing.Rectangle bounds)
        {
            global::System.Drawing.Color lightBackColor = global::System.Drawing.SystemColors.ControlLight;
            // The blended brush is disposed as soon as the fill is done.
            using (global::System.Drawing.Brush brush = GraphicsUtilities.GetBlendedBrush(lightBackColor, global::System.Drawing.SystemColors.ControlLightLight))
            {
                g.FillRectangle(brush, bounds);
            }
        }
    }

    #endregion

    #region HorizontalScrollBarNormalNextButtonGlyph

    [Serializable]
    public class HorizontalScrollBarNormalNextButtonGlyph : Glyph
    {
        public override void Render(global::System.Windows.Forms.Control control, global::System.Drawing.Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
        {
            IntPtr handle = UxThemeHandleCache.GetThemeHandle(control, "SCROLLBAR");
            if (handle != IntPtr.Zero)
            {
                UxThemeUtilities.DrawThemeBackground(handle, g, Convert.ToInt32(UxThemePart.ScrollBarArrowButton),
                    Convert.ToInt32(UxThemeState.RightNormal), Control.RectangleToWindowfulParent(control, bounds));
            }
            else
            {
                // For right-to-left controls the drawing is offset by the correction amount; the
                // opposite translation afterwards restores the Graphics for later painting.
                if (control.RightToLeft == RightToLeft.Yes)
                    g.TranslateTransform(Control.RtlCorrectionOffset, 0);

                RenderNonThemed(g, bounds);

                if (control.RightToLeft == RightToLeft.Yes)
                    g.TranslateTransform(-Control.RtlCorrectionOffset, 0);
            }
        }

        protected void RenderNonThemed(global::System.Drawing.Graphics g, global::System.Drawing.Rectangle bounds)
        {
            // Classic mode always draws the button in its normal, unpressed state.
            global::System.Windows.Forms.ControlPaint.DrawScrollButton(g, bounds, ScrollButton.Right, ButtonState.Normal);
        }
    }

    #endregion
}
