/*
 * Gives the base left-side tab glyph its hovered look by supplying the TIS_HOT theme state.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.ComponentModel.Design.Serialization;
using System.ComponentModel.Design;
using System.Drawing.Imaging;

namespace Elegant.Ui.Common.Theme.System
{
	[Serializable]
	public class TabGlyphLeftHovered : TabGlyphLeftBase
	{
		protected override UxThemeState ThemeState
		{
			get
			{
				return UxThemeState.TIS_HOT;
			}
		}
	}
}
