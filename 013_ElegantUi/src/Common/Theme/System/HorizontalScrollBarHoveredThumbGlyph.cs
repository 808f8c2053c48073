/*
 * Draws the hovered thumb of a horizontal scroll bar: the themed horizontal thumb part in its hot
 * state when a SCROLLBAR theme handle exists, otherwise a raised ControlPaint button filling the
 * bounds.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;

namespace Elegant.Ui.Common.Theme.System
{
	[Serializable]
	public class HorizontalScrollBarHoveredThumbGlyph : Glyph
	{
		public override void Render(global::System.Windows.Forms.Control control, global::System.Drawing.Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
		{
			IntPtr listThemeHandle = UxThemeHandleCache.GetThemeHandle(control, "SCROLLBAR");
			
			if (listThemeHandle != IntPtr.Zero)
				UxThemeUtilities.DrawThemeBackground(
					listThemeHandle,
					g,
					Convert.ToInt32(UxThemePart.SBP_THUMBBTNHORZ),
					Convert.ToInt32(UxThemeState.SCRBS_HOT),
					Control.RectangleToWindowfulParent(control, bounds));
			else
				this.RenderNonThemed(g, bounds);
		}

		/// <summary>
		/// ButtonState has no hover value, so the fallback matches a normal thumb.
		/// </summary>
		protected void RenderNonThemed(Graphics g, Rectangle bounds)
		{
			ControlPaint.DrawButton(g, bounds, ButtonState.Normal);
		}
	}
}
