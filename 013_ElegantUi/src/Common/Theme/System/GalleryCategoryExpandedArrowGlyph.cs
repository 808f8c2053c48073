/*
 * Draws the expanded-category arrow bitmap of a gallery centred in the bounds, clamping the drawn
 * size to the bounds and scaling the whole image into that area.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Elegant.Ui.Common.Theme.System
{
	[Serializable]
	public class GalleryCategoryExpandedArrowGlyph : Glyph
	{
		public override void Render(global::System.Windows.Forms.Control control, Graphics g, Rectangle bounds, bool rtlCorrection) 
		{
			Bitmap glyphImage = Properties.Resources.GalleryCategoryExpandButtonExpanded;
			Size imageSize = glyphImage.Size;
			
			if (bounds.Width < imageSize.Width)
				imageSize.Width = bounds.Width;
			
			if (bounds.Height < imageSize.Height)
				imageSize.Height = bounds.Height;


			// Integer halving rounds down, so an odd leftover puts the extra pixel on the right or
			// bottom: a 7-wide image in 10 gets 1 on the left and 2 on the right.
			Size offset = new Size(
				(bounds.Width - imageSize.Width ) / 2,
				(bounds.Height - imageSize.Height) / 2);

			bounds.Offset(offset.Width, offset.Height);
			bounds.Height = Math.Min(imageSize.Height, bounds.Height);
			bounds.Width = Math.Min(imageSize.Width, bounds.Width);

			g.DrawImage(glyphImage, bounds, 0, 0, glyphImage.Width, glyphImage.Height, GraphicsUnit.Pixel);
		}
	}
}
