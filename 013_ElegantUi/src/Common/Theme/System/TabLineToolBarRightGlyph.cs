/*
 * Paints the right part of a tab-line toolbar as a flat rectangle in the system Control colour,
 * with no theme lookup.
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
	public class TabLineToolBarRightGlyph : Glyph
	{
		public override void Render(global::System.Windows.Forms.Control control, Graphics g, Rectangle bounds, bool rtlCorrection)
		{
			g.FillRectangle(SystemBrushes.Control, bounds);
		}
	}
}
