/*
 * Draws the title-bar close button through the base class, supplying the WP_CLOSEBUTTON theme part
 * and the Close caption-button type.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Elegant.Ui.Common.Theme.System
{
	[Serializable]
	public class TitleBarCloseButtonGlyph : TitleBarButtonGlyphBase
	{
		public override void Render(global::System.Windows.Forms.Control control, Graphics g, Rectangle bounds, bool rtlCorrection)
		{
			// Without a theme the button is drawn one pixel further left. Bounds is a copied
			// struct, so the caller's rectangle is unchanged.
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
			get { return CaptionButton.Close; }
		}

		protected override UxThemePart ThemePart
		{
			get { return UxThemePart.WP_CLOSEBUTTON; }
		}
	}
}
