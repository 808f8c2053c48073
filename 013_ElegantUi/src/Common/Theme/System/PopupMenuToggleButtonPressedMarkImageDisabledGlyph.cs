/*
 * Draws the disabled check mark on a pressed toggle button in a popup menu. The base class does
 * the themed drawing, using the TS_HOT state given here.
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
	public class PopupMenuToggleButtonPressedMarkImageDisabledGlyph : PopupMenuToggleButtonPressedMarkImageGlyphBase
	{
		protected override void RenderNonThemed(Graphics g, Rectangle bounds, global::System.Windows.Forms.Control control)
		{
			// The bitmap is drawn at its own size from the top-left corner of the bounds.
			g.DrawImage(Properties.Resources.CheckmarkDisabled, bounds.Location);
		}

		protected override UxThemeState ThemeState
		{
			get { return UxThemeState.TS_HOT; }
		}
	}
}
