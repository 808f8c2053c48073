/*
 * Draws the disabled left arrow button of a horizontal scroll bar. With a SCROLLBAR theme handle
 * it uses the arrow-button part in its left-disabled state; otherwise it draws an inactive
 * ControlPaint scroll button pointing left.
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
	public class HorizontalScrollBarDisabledPreviousButtonGlyph : Glyph
	{
		public override void Render(global::System.Windows.Forms.Control control, global::System.Drawing.Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
		{
			IntPtr listThemeHandle = UxThemeHandleCache.GetThemeHandle(control, "SCROLLBAR");

			// Theme drawing gets the bounds translated to the coordinates of the control's
			// windowed parent.
			if (listThemeHandle != IntPtr.Zero)
				UxThemeUtilities.DrawThemeBackground(
					listThemeHandle,
					g,
					Convert.ToInt32(UxThemePart.SBP_ARROWBTN),
					Convert.ToInt32(UxThemeState.ABS_LEFTDISABLED),
					Control.RectangleToWindowfulParent(control, bounds));
			else
				this.RenderNonThemed(g, bounds);
		}

		protected void RenderNonThemed(Graphics g, Rectangle bounds)
		{
			ControlPaint.DrawScrollButton(g,
				bounds,
				ScrollButton.Left,
				ButtonState.Inactive);
		}
	}
}
