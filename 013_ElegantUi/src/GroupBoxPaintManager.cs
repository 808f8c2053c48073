/*
 * Paints a group box frame and caption for the system theme. PaintBorder draws the BUTTON theme's
 * group-box part below the caption and keeps the caption clear. It does this by cutting the
 * caption out of the clip when no window handle exists, or by repainting the parent background
 * over it when one does. PaintText draws the caption with GDI.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace Elegant.Ui
{
	public class GroupBoxPaintManager : GroupBoxPaintManagerBase
	{
		private const int DT_SINGLELINE = 0x20;

		public override void PaintBorder(GroupBox groupBox, Graphics g)
		{
			IntPtr groupBoxThemeHandle = UxThemeHandleCache.GetThemeHandle(groupBox, "BUTTON");

			Rectangle clientRectangle = groupBox.ClientRectangle;
			// Starts the frame at the top padding: a 200x100 client area with a top padding of 8
			// becomes y 8, height 92.
			clientRectangle.Y = this.GetPadding(groupBox).Top;
			clientRectangle.Height -= this.GetPadding(groupBox).Top;

			IntPtr target1 = g.GetHdc();
			IntPtr target2 = IntPtr.Zero;
			if (!groupBox.IsHandleCreated)
			{
				target2 = WinApi.CreateRectRgn(0, 0, 0, 0);
				// GetClipRgn returns 0 when the device context has no clip region, and then
				// nothing is saved. Otherwise the old clip is kept in target2 and the caption area
				// is cut out, so the frame is not drawn through the text.
				if (WinApi.GetClipRgn(target1, target2) == 0)
				{
					WinApi.DeleteObject(target2);
					target2 = IntPtr.Zero;
				}
				else
				{
					Rectangle textRectangle = Control.RectangleToWindowfulParent(groupBox, this.GetTextRectangle(groupBox));
					WinApi.ExcludeClipRect(target1, textRectangle.X, textRectangle.Y, textRectangle.Right, textRectangle.Bottom);
				}
			}
			g.ReleaseHdc(target1);

			// With no theme handle nothing is drawn, because RenderNonThemed is empty.
			if (groupBoxThemeHandle != IntPtr.Zero)
			{
				UxThemeUtilities.DrawThemeBackground(
						groupBoxThemeHandle,
						g,
						Convert.ToInt32(UxThemePart.BP_GROUPBOX),
						GetThemeState(groupBox),
						Control.RectangleToWindowfulParent(groupBox, clientRectangle));
			}
			else
				this.RenderNonThemed(g, clientRectangle);

			// Restores the saved clip, then frees the copied region.
			if (target2 != IntPtr.Zero)
			{
				target1 = g.GetHdc();
				WinApi.SelectClipRgn(target1, target2);
				WinApi.DeleteObject(target2);
				g.ReleaseHdc(target1);
			}

			if (groupBox.IsHandleCreated)
			{
				// Covers the part of the frame under the caption with the parent's background.
				UxThemeUtilities.DrawThemeParentBackground(groupBox, g, GetTextRectangle(groupBox));
			}
		}

		private void RenderNonThemed(Graphics graphics, Rectangle bounds)
		{}

		private static int GetThemeState(GroupBox groupBox)
		{
			if (groupBox.Enabled == false)
				return Convert.ToInt32(UxThemeState.GBS_DISABLED);
			else
				return Convert.ToInt32(UxThemeState.GBS_NORMAL);
		}

		public override void PaintText(GroupBox groupBox, Graphics g)
		{
			Rectangle textRectangle = this.GetTextRectangle(groupBox);
			// Shifts the text right by the left text margin; DT_SINGLELINE keeps the caption on
			// one line.
			textRectangle.X += this.GetTextMargin().Left;
			GdiUtilities.DrawText(
					groupBox,
					g,
					textRectangle,
					groupBox.Font.ToHfont(),
					GetTextColor(groupBox),
					DT_SINGLELINE,
					groupBox.Text);
		}

		protected override Color GetThemeBackgroundColor(GroupBox groupBox)
		{
			return SystemColors.Control;
		}

		protected override Color GetThemeTextColor(GroupBox groupBox)
		{
			return SystemColors.ControlText;
		}
	}
}
