/*
 * Selects the bitmap drawn as the mark of a backstage-view radio button from its current state,
 * for the inherited paint-manager base to draw. Unlike the check-box version there are no
 * indeterminate states.
 */
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using Elegant.Ui.RibbonTheme.System;
using Elegant.Ui.CommonFiles;


namespace Elegant.Ui
{
	public class BackstageViewRadioButtonPaintManager : BackstageViewToggleButtonWithCheckMarkPaintManagerBase, IRadioButtonPaintManager
	{
		/// <summary>
		/// Reads State as a RadioButtonState; a value not covered by the switch returns null.
		/// </summary>
		protected override Bitmap GetCheckMark(ToggleButtonBase toggleButton)
		{
			Bitmap temp = null;

			switch ((RadioButtonState)toggleButton.State)
			{ 
				case RadioButtonState.Unchecked:
				{
					return Properties.Resources.BVRadioButtonNormal;
				}
				case RadioButtonState.UncheckedHovered:
				// CheckingHovered shares the image of a hovered unchecked button.
				case RadioButtonState.CheckingHovered:
				{
					return Properties.Resources.BVRadioButtonHovered;
				}
				case RadioButtonState.UncheckedDisabled:
				{
					return Properties.Resources.BVRadioButtonDisabled;
				}
				case RadioButtonState.Checking:
				{
					return Properties.Resources.BVRadioButtonChecking;
				}
				case RadioButtonState.Checked:
				{
					return Properties.Resources.BVRadioButtonCheckedNormal;
				}
				case RadioButtonState.CheckedHovered:
				// UncheckingHovered shares the image of a hovered checked button.
				case RadioButtonState.UncheckingHovered:
				{
					return Properties.Resources.BVRadioButtonCheckedHovered;
				}
				case RadioButtonState.CheckedDisabled:
				{
					return Properties.Resources.BVRadioButtonCheckedDisabled;
				}
				case RadioButtonState.Unchecking:
				{
					return Properties.Resources.BVRadioButtonUnchecking;
				}
			}

			return temp;
		}
	}
}
