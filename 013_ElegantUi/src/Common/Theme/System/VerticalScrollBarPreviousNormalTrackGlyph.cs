/*
 * Supplies the normal theme state and the non-themed fill for the upper track of a vertical scroll
 * bar, for use by its base glyph.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Drawing.Imaging;
using Elegant.Ui.Common.Theme.System;
using System.Drawing.Drawing2D;

namespace Elegant.Ui.Common.Theme.System
{
	[Serializable]
	public class VerticalScrollBarPreviousNormalTrackGlyph : VerticalScrollBarPreviousTrackBaseGlyph
	{
		protected override UxThemeState ThemeState
		{
			get
			{
				return UxThemeState.SCRBS_NORMAL; 
			}
		}

		protected override void RenderNonThemed(Graphics g, Rectangle bounds)
		{
			Color color1 = SystemColors.ControlLight;
			Color color2 = SystemColors.ControlLightLight;

			// The brush comes from GraphicsUtilities.GetBlendedBrush over ControlLight and
			// ControlLightLight and is disposed after the single fill.
			using (Brush brush = GraphicsUtilities.GetBlendedBrush(color1, color2))
			{
				g.FillRectangle(brush, bounds);
			}
		}
	}
}
