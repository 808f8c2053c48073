/*
 * Paints the gripper of a gallery popup as a flat rectangle in the system Control colour, with no
 * theme lookup.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.ComponentModel.Design;
using System.Drawing.Imaging;
using Elegant.Ui.Common.Theme.System;

namespace Elegant.Ui.Common.Theme.System
{
	[Serializable]
	public class GalleryPopupGripperGlyph : Glyph
	{
		public override void Render(global::System.Windows.Forms.Control control, global::System.Drawing.Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
		{
			g.FillRectangle(SystemBrushes.Control, bounds);
		}
	}
}
