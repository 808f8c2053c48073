/*
 * Draws the hovered background of a gallery item. With a TOOLBAR theme handle it paints the
 * toolbar button part in its hot state, mapped to the windowed parent's coordinates; otherwise it
 * draws a raised ControlPaint button.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Drawing.Imaging;
using Elegant.Ui.Common.Theme.System;

namespace Elegant.Ui.Common.Theme.System
{
	[Serializable]
	public class GalleryItemHoveredGlyph : Glyph
	{
		public override void Render(global::System.Windows.Forms.Control control, global::System.Drawing.Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
		{
			IntPtr listThemeHandle = UxThemeHandleCache.GetThemeHandle(control, "TOOLBAR");
			
			if (listThemeHandle != IntPtr.Zero)
				UxThemeUtilities.DrawThemeBackground(
					listThemeHandle,
					g,
					Convert.ToInt32(UxThemePart.TP_BUTTON),
					Convert.ToInt32(UxThemeState.TS_HOT),
					Control.RectangleToWindowfulParent(control, bounds));
			else
			{
				// For right-to-left controls the fallback is shifted by RtlCorrectionOffset, and
				// the shift is undone afterwards so later drawing on the same Graphics is not
				// moved.
				if (control.RightToLeft == RightToLeft.Yes)
					g.TranslateTransform(Control.RtlCorrectionOffset, 0);

				this.RenderNonThemed(g, bounds);

				if (control.RightToLeft == RightToLeft.Yes)
					g.TranslateTransform(-Control.RtlCorrectionOffset, 0);
			}
         }

		protected void RenderNonThemed(Graphics g, Rectangle bounds)
		{
			ControlPaint.DrawButton(g, bounds, ButtonState.Normal);
		}
	}
}
