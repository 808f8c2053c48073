/*
 * Draws an unchecked, hovered radio button with the RBS_UNCHECKEDHOT theme state or, on the
 * non-themed path, RadioButtonRenderer's UncheckedHot look placed at the top-left of the bounds.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.ComponentModel.Design.Serialization;

namespace Elegant.Ui.Common.Theme.System
{
	[Serializable]
	public class RadioButtonGlyphUncheckedHovered : RadioButtonGlyphBase
	{
		protected override void RenderNonThemed(Graphics g, Rectangle bounds)
		{
			RadioButtonRenderer.DrawRadioButton(g, bounds.Location, global::System.Windows.Forms.VisualStyles.RadioButtonState.UncheckedHot);
		}

		protected override UxThemeState ThemeState
		{
			get
			{
				return UxThemeState.RBS_UNCHECKEDHOT;
			}
		}
	}
}
