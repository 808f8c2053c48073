/*
 * Draws the normal drop-down arrow bitmap centred in the bounds, shrinking it only along an axis
 * where the bounds are smaller than the image.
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
	public class DropDownArrowGlyphNormal : Glyph
	{
		public override void Render(global::System.Windows.Forms.Control control, Graphics g, Rectangle bounds, bool rtlCorrection) 
		{
			Bitmap glyphImage = Properties.Resources.DropDownArrowNormal;
			Size imageSize = glyphImage.Size;
			
			if (bounds.Width < imageSize.Width)
				imageSize.Width = bounds.Width;
			
			if (bounds.Height < imageSize.Height)
				imageSize.Height = bounds.Height;

			// Half the spare room on each axis: a 7x4 image in 20x10 bounds gets offset (6,3) and
			// is drawn at its own size. In bounds 5 wide the offset is 0 and the width is squeezed
			// to 5.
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
