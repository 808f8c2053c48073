/*
 * Draws the title-bar maximize button through the base class, supplying the WP_MAXBUTTON theme
 * part and the Maximize caption-button type.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Elegant.Ui.Common.Theme.System
{
	[Serializable]
	public class TitleBarMaximizeButtonGlyph : TitleBarButtonGlyphBase
	{
		public override void Render(global::System.Windows.Forms.Control control, Graphics g, Rectangle bounds, bool rtlCorrection)
		{
			// When unthemed, the button is moved one pixel left on this copy of the bounds only.
			// The HDC overload below applies the same shift.
			if (UxThemeUtilities.IsThemed() == false)
				bounds.X--;
			
			base.Render(control, g, bounds, rtlCorrection);
		}

		public override void Render(global::System.Windows.Forms.Control control, IntPtr hdc, Rectangle bounds)
		{
			if (UxThemeUtilities.IsThemed() == false)
				bounds.X--;
			
			base.Render(control, hdc, bounds);
		}

		protected override CaptionButton CaptionButtonType
		{
			get { return CaptionButton.Maximize; }
		}

		protected override UxThemePart ThemePart
		{
			get { return UxThemePart.WP_MAXBUTTON; }
		}
	}
}
