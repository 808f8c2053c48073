/*
 * Paints the disabled track on the next side of a horizontal scroll bar. With a SCROLLBAR theme
 * handle it draws the upper horizontal track part in the disabled state. Otherwise it fills the
 * bounds with a brush from GraphicsUtilities.GetBlendedBrush over ControlLight and
 * ControlLightLight, shifted by RtlCorrectionOffset for right-to-left controls.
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
	public class HorizontalScrollBarNextDisabledTrackGlyph : Glyph
	{
		public override void Render(global::System.Windows.Forms.Control control, global::System.Drawing.Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
		{
			IntPtr listThemeHandle = UxThemeHandleCache.GetThemeHandle(control, "SCROLLBAR");

			if (listThemeHandle != IntPtr.Zero)
				UxThemeUtilities.DrawThemeBackground(
					listThemeHandle,
					g,
					Convert.ToInt32(UxThemePart.SBP_UPPERTRACKHORZ),
					Convert.ToInt32(UxThemeState.SCRBS_DISABLED),
					Control.RectangleToWindowfulParent(control, bounds));
			else
			{
				if (control.RightToLeft == RightToLeft.Yes)
					g.TranslateTransform(Control.RtlCorrectionOffset, 0);
 
				this.RenderNonThemed(g, bounds);

				// Undoes the shift so the Graphics transform is back to what the caller passed in.
				if (control.RightToLeft == RightToLeft.Yes)
					g.TranslateTransform(-Control.RtlCorrectionOffset, 0);
			}
		}

		protected void RenderNonThemed(Graphics g, Rectangle bounds)
		{
			Color color1 = SystemColors.ControlLight;
			Color color2 = SystemColors.ControlLightLight;

			using (Brush brush = GraphicsUtilities.GetBlendedBrush(color1, color2))
			{
				g.FillRectangle(brush, bounds);
			}
		}
	}
}
