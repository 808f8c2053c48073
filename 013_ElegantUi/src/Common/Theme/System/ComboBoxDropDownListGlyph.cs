/*
 * Paints the background and frame of a combo box drop-down list. When a MENU theme handle exists
 * for the control, it draws the popup background part and then the popup border part over the same
 * rectangle, mapped into the coordinates of the windowed parent. Otherwise it falls back to a
 * plain window-coloured box.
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
	public class ComboBoxDropDownListGlyph : Glyph
	{
		public override void Render(global::System.Windows.Forms.Control control, global::System.Drawing.Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
		{
			IntPtr listThemeHandle = UxThemeHandleCache.GetThemeHandle(control, "MENU");

			if (listThemeHandle != IntPtr.Zero)
			{
				UxThemeUtilities.DrawThemeBackground(
					listThemeHandle,
					g,
					Convert.ToInt32(UxThemePart.MENU_POPUPBACKGROUND),
					0,
					Control.RectangleToWindowfulParent(control, bounds));
	
				UxThemeUtilities.DrawThemeBackground(
					listThemeHandle,
					g,
					Convert.ToInt32(UxThemePart.MENU_POPUPBORDERS),
					0,
					Control.RectangleToWindowfulParent(control, bounds));
			}
			else
			{
				this.RenderNonThemed(control, g, bounds);
			}
		}

		protected virtual void RenderNonThemed(global::System.Windows.Forms.Control control, Graphics g, Rectangle bounds)
		{
			g.FillRectangle(SystemBrushes.Window, bounds);

			Rectangle modifiedBounds = bounds;

			// Shrinks by one pixel because DrawRectangle covers Width+1 by Height+1 pixels: 100x20
			// bounds are outlined at 99x19, ending on the last column and row.
			modifiedBounds.Width -= 1;
			modifiedBounds.Height -= 1;

			g.DrawRectangle(SystemPens.ControlDark, modifiedBounds);
		}
	}
}
