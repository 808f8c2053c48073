/*
 * Picks the bitmap drawn as the check mark of a backstage-view check box from the button's current
 * state, for the inherited paint-manager base to draw. Each steady, hovered, disabled and
 * transitional state maps to one resource image, and some hovered states share an image.
 */
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using Elegant.Ui.RibbonTheme.System;
using Elegant.Ui.CommonFiles;

namespace Elegant.Ui
{
	public class BackstageViewCheckBoxPaintManager : BackstageViewToggleButtonWithCheckMarkPaintManagerBase, ICheckBoxPaintManager
	{
		/// <summary>
		/// Casts the button's State to CheckBoxState; a value not listed in the switch falls
		/// through to the end and yields null.
		/// </summary>
		protected override Bitmap GetCheckMark(ToggleButtonBase toggleButton)
		{
			Bitmap temp = null;

			switch ((CheckBoxState)toggleButton.State)
			{
				case CheckBoxState.Unchecked:
				{
					return Properties.Resources.BVCheckBoxNormal;
				}
				case CheckBoxState.UncheckedHovered:
				// A hovered box that is starting to check looks the same as a hovered unchecked
				// box.
				case CheckBoxState.CheckingHovered:
				{
					return Properties.Resources.BVCheckBoxHovered;
				}
				case CheckBoxState.UncheckedDisabled:
				{
					return Properties.Resources.BVCheckBoxDisabled;
				}
				case CheckBoxState.Checking:
				{
					return Properties.Resources.BVCheckBoxChecking;
				}
				case CheckBoxState.Checked:
				{
					return Properties.Resources.BVCheckBoxCheckedNormal;
				}
				case CheckBoxState.CheckedHovered:
				// UncheckingHovered reuses the image of a hovered checked box.
				case CheckBoxState.UncheckingHovered:
				{
					return Properties.Resources.BVCheckBoxCheckedHovered;
				}
				case CheckBoxState.CheckedDisabled:
				{
					return Properties.Resources.BVCheckBoxCheckedDisabled;
				}
				case CheckBoxState.Unchecking:
				{
					return Properties.Resources.BVCheckBoxUnchecking;
				}
				case CheckBoxState.Indeterminated:
				{
					return Properties.Resources.BVCheckBoxIndeterminated;
				}
				case CheckBoxState.IndeterminatedHovered:
				// DeterminatingHovered likewise reuses the hovered indeterminate image.
				case CheckBoxState.DeterminatingHovered:
				{
					return Properties.Resources.BVCheckBoxIndeterminatedHovered;
				}
				case CheckBoxState.IndeterminatedDisabled:
				{
					return Properties.Resources.BVCheckBoxIndeterminatedDisabled;
				}
				case CheckBoxState.Determinating:
				{
					return Properties.Resources.BVCheckBoxDeterminating;
				}

			}

			return temp;
		}
	}
}
