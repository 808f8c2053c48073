/*
 * Draws a disabled push button, giving PBS_DISABLED as the visual-style state and drawing through
 * ButtonRenderer on the non-themed path.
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
	public class ButtonGlyphDisabled : ButtonGlyphBase
	{
		protected override void RenderNonThemed(Graphics g, Rectangle bounds)
		{
			ButtonRenderer.DrawButton(g, bounds, global::System.Windows.Forms.VisualStyles.PushButtonState.Disabled);
		}

		/// <summary>
		/// Theme state handed to the base class's themed drawing.
		/// </summary>
		protected override UxThemeState ThemeState
		{
			get { return UxThemeState.PBS_DISABLED; }
		} 
	}
}
