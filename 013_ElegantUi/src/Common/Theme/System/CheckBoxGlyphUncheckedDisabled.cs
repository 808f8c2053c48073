/*
 * Draws a disabled, unchecked check box with the CBS_UNCHECKEDDISABLED theme state or through
 * CheckBoxRenderer.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.ComponentModel.Design.Serialization;

namespace Elegant.Ui.Common.Theme.System
{
	[Serializable]
	public class CheckBoxGlyphUncheckedDisabled : CheckBoxGlyphBase
	{
		protected override void RenderNonThemed(Graphics g, Rectangle bounds)
		{
			// Only bounds.Location is used; the renderer sizes the box itself.
			CheckBoxRenderer.DrawCheckBox(g, bounds.Location, global::System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedDisabled);
		}

		protected override UxThemeState ThemeState
		{
			get
			{
				return UxThemeState.CBS_UNCHECKEDDISABLED;
			}
		}
	}
}
