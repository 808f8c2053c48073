/*
 * Draws a Windows 3D border into a rectangle. Right-to-left controls take a detour: the border is
 * first drawn into a small bitmap, which is then rendered through a TextureGlyph that receives the
 * control. Left-to-right controls get ControlPaint.DrawBorder3D straight onto the target.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using Elegant.Ui.Common.Theme.System;

namespace Elegant.Ui.Common.Theme.System
{
	public class Border3DPainter
	{
		public static void Draw(global::System.Windows.Forms.Control control, Graphics g, Rectangle bounds, Border3DStyle style)
		{
			Draw(control, g, bounds, style, 0);
		}

		public static void Draw(global::System.Windows.Forms.Control control, Graphics g, Rectangle bounds, Border3DStyle style, int additionalGlyphWidth)
		{
			if (control.RightToLeft == RightToLeft.Yes)
			{
                Size borderSize = SystemInformation.Border3DSize;
				// The bitmap holds both edges plus one centre pixel; with a 2x2 Border3DSize and
				// additionalGlyphWidth 0 it is 5x5.
				Size glyphSize =
					new Size(
						2 * borderSize.Width + 1 + additionalGlyphWidth,
						2 * borderSize.Height + 1);

				using (Bitmap glyphImage = new Bitmap(glyphSize.Width, glyphSize.Height))
				{
					using (Graphics graphics = Graphics.FromImage(glyphImage))
					{
						ControlPaint.DrawBorder3D(graphics, new Rectangle(Point.Empty, glyphSize), style);
					}

					// The border width and height are passed as the glyph's padding on every side.
					using (TextureGlyph glyph = new TextureGlyph("", new Padding(borderSize.Width, borderSize.Height, borderSize.Width, borderSize.Height), glyphImage))
					{
						glyph.Render(control,  g, bounds);
					}
				}
			}
			else
			{
				ControlPaint.DrawBorder3D(g, bounds, style);
			}
		}
	}
}
