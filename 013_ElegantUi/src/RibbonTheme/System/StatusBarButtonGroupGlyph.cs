/*
 * Paints a status-bar button group as a rectangle filled with the system Control colour and
 * outlined by a one-pixel solid ControlDark border drawn inside the bounds.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Drawing.Imaging;
using Elegant.Ui.Common.Theme.System;

namespace Elegant.Ui.RibbonTheme.System
{
	[Serializable]
	public class StatusBarButtonGroupGlyph : Glyph
	{
		public override void Render(global::System.Windows.Forms.Control control, global::System.Drawing.Graphics g, global::System.Drawing.Rectangle bounds, bool rtlCorrection)
		{
			using (Brush brush = new SolidBrush(SystemColors.Control))
			{
				g.FillRectangle(brush, bounds);
			}
			ControlPaint.DrawBorder(g, bounds, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}
	}
}
