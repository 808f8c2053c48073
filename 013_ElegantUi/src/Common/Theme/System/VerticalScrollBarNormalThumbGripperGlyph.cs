/*
 * Draws the normal-state gripper on a vertical scroll bar thumb using the SCROLLBAR theme.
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
	public class VerticalScrollBarNormalThumbGripperGlyph : Glyph
	{
		public override void Render(global::System.Windows.Forms.Control control, global::System.Drawing.Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
		{
			IntPtr listThemeHandle = UxThemeHandleCache.GetThemeHandle(control, "SCROLLBAR");
			// When no theme handle exists, nothing at all is drawn. Otherwise the bounds are
			// mapped to the windowed parent before the theme call.
			if (listThemeHandle != IntPtr.Zero)
				UxThemeUtilities.DrawThemeBackground(
					listThemeHandle,
					g,
					Convert.ToInt32(UxThemePart.SBP_GRIPPERVERT),
					Convert.ToInt32(UxThemeState.SCRBS_NORMAL),
					Control.RectangleToWindowfulParent(control, bounds));
		}
	}
}
