/*
 * Makes the base tab-page glyph draw for tabs placed at the bottom by reporting
 * TabsPlacement.Bottom.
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
	public class TabPageBottomGlyph : TabPageGlyphBase
	{
		protected override TabsPlacement TabsPlacement
		{
			get
			{
				return TabsPlacement.Bottom;
			}
		}
	}
}
