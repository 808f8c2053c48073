/*
 * Three-state check box whose user clicks only alternate between checked and unchecked. The
 * indeterminate state can be set in code through IsCustomChecked, and a click on it turns the box
 * checked. StateChangedAfterToggle is raised after every click.
 */
using System.Windows;
using System.Windows.Controls;


namespace WpfControls
{
    public class CustomThreeStateCheckBox : CheckBox
    {
        public delegate void NotifyStateChangedAfterToggleHandler();
        public event NotifyStateChangedAfterToggleHandler StateChangedAfterToggle;
        private bool? _PrevIsChecked = false;

        public bool? IsCustomChecked
        {
            get
            {
                return IsChecked;
            }
            set
            {
                IsChecked = value;
                // Records the state set in code, so that OnToggle can tell when the box was left
                // indeterminate.
                _PrevIsChecked = IsChecked;
            }
        }

        public CustomThreeStateCheckBox()
        {
            IsThreeState = true;
            IsCustomChecked = false;
        }

        protected override void OnToggle()
        {
            // A click on an indeterminate box always leads to checked.
            if (_PrevIsChecked == null)
            {
                IsChecked = true;
            }
            else if (IsChecked == true)
            {
                IsChecked = false;
            }
            else if (IsChecked == false)
            {
                IsChecked = true;
            }

            // Records the state after the click, so that the next toggle follows this cycle.
            _PrevIsChecked = IsChecked;

            if (StateChangedAfterToggle != null)
            {
                StateChangedAfterToggle();
            }
        }
    }
}
