/*
 * Provides static layout helpers for containers that hold the Xml input controls. Both layout
 * methods walk a range of tab indexes between two given controls. The endpoints are used directly,
 * and the controls between them are found among the direct children of one endpoint's parent
 * through GetControlByTabIndex. ChangeControlsSpacing closes the vertical gaps left by hidden
 * input controls. ResizeContainerByControls sets the container's height from the last visible
 * control in the range and returns a top position. HideCaret wraps the user32 call and returns
 * false when that call throws.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Drawing;

namespace M3CustomControls
{
    public class CtrlManager
    {
        [DllImport("User32.dll", EntryPoint = "HideCaret")]
        private static extern bool HideCaretNative(IntPtr hWnd);

        /// <summary>
        /// Where user32 is missing (Mono) the caret stays shown.
        /// </summary>
        public static bool HideCaret(IntPtr hWnd)
        {
            try { return HideCaretNative(hWnd); }
            catch (Exception) { return false; }
        }

        /// <summary>
        /// Collects the controls of the four Xml types in tab order and counts the hidden ones. It
        /// then walks the list backwards, moving each visible control up to the row of the control
        /// that many places earlier. Both endpoints must share the parent that is searched for the
        /// controls between them.
        /// </summary>
        public static void ChangeControlsSpacing(Control firstControl, Control lastControl)
        {
            int hiddenControlsNumber = 0;

            Control controlsContainer = firstControl.Parent;

            ArrayList controlsToChange = new ArrayList();

            for (int i = firstControl.TabIndex; i <= lastControl.TabIndex; i++)
            {
                Control currentControl = null;
                if (i == firstControl.TabIndex)
                {
                    currentControl = firstControl;
                }
                else if (i == lastControl.TabIndex)
                {
                    currentControl = lastControl;
                }
                else
                {
                    currentControl = GetControlByTabIndex(controlsContainer, i);
                }
                if (currentControl != null && (currentControl is XmlNumericUpDown || currentControl is XmlCheckBox || currentControl is XmlComboBox || currentControl is XmlTextBox))
                {
                    controlsToChange.Add(currentControl);
                    if (!currentControl.Visible) hiddenControlsNumber++;
                }
            }

            // Going backwards, each hidden control passed lowers the count, so at position i the
            // count equals the hidden controls before i, and i minus it never drops below zero.
            // The backward order also reads each target's original Y before that target moves.
            // Example: A, B hidden, C, D moves D to C's old Y and C to B's old Y, then B ends the
            // loop. Index 0 is never moved.
            for (int i = controlsToChange.Count - 1; i > 0 && hiddenControlsNumber > 0; i--)
            {
                Control currentControl = (Control)controlsToChange[i];

                if (currentControl.Visible)
                {
                    int prevControlIndex = i - hiddenControlsNumber;
                    Control prevControl = (Control)controlsToChange[prevControlIndex];

                    Label linkedLabel = null;
                    Label measureLabel = null;
                    if (currentControl is XmlNumericUpDown)
                    {
                        XmlNumericUpDown xmlUpDownFactTime = (XmlNumericUpDown)currentControl;
                        linkedLabel = xmlUpDownFactTime.LinkedLabel;
                        measureLabel = xmlUpDownFactTime.MeasureLabel;
                    }
                    if (currentControl is XmlCheckBox)
                    {
                        XmlCheckBox xmlUpDownFactTime = (XmlCheckBox)currentControl;
                        linkedLabel = xmlUpDownFactTime.LinkedLabel;
                        measureLabel = xmlUpDownFactTime.MeasureLabel;
                    }
                    if (currentControl is XmlComboBox)
                    {
                        XmlComboBox xmlUpDownFactTime = (XmlComboBox)currentControl;
                        linkedLabel = xmlUpDownFactTime.LinkedLabel;
                        measureLabel = xmlUpDownFactTime.MeasureLabel;
                    }
                    if (currentControl is XmlTextBox)
                    {
                        XmlTextBox xmlUpDownFactTime = (XmlTextBox)currentControl;
                        linkedLabel = xmlUpDownFactTime.LinkedLabel;
                        measureLabel = xmlUpDownFactTime.MeasureLabel;
                    }

                    if (linkedLabel != null)
                    {
                        // The label offsets are measured before currentControl moves, so each
                        // label keeps its distance from its control.
                        int verticalDistance = linkedLabel.Location.Y - currentControl.Location.Y;
                        linkedLabel.Location = new System.Drawing.Point(linkedLabel.Location.X, prevControl.Location.Y + verticalDistance);
                    }

                    if (measureLabel != null)
                    {
                        int verticalDistance = measureLabel.Location.Y - currentControl.Location.Y;
                        measureLabel.Location = new System.Drawing.Point(measureLabel.Location.X, prevControl.Location.Y + verticalDistance);
                    }

                    currentControl.Location = new System.Drawing.Point(currentControl.Location.X, prevControl.Location.Y);
                }
                else
                    hiddenControlsNumber--;
            }
        }

        /// <summary>
        /// Walks the range backwards from lastControl to the first visible control, sizes the
        /// container to fit that control plus spare room, and returns a top position for what
        /// follows.
        /// </summary>
        public static int ResizeContainerByControls(Control firstControl, Control lastControl)
        {
            // The function returns the TopPosition of the visible lastControl (or the visible firstControl)           

            int lastControlTopPosition = lastControl.Top + (lastControl.Height * 2);

            Control controlsContainer = lastControl.Parent;

            // The side border is taken as half the non-client width, and the non-client height
            // minus one border is treated as top space. Example: width 816 with client 800 gives
            // 8, and height 639 with client 600 then gives 31.
            int formHorBordersHeight = (controlsContainer.Width - controlsContainer.ClientSize.Width) / 2;
            int formErrorIconHeight = controlsContainer.Height - controlsContainer.ClientSize.Height - formHorBordersHeight;

            int i;
            Control currentControl;
            for (i = lastControl.TabIndex; i >= firstControl.TabIndex; i--)
            {
                currentControl = null;
                if (i == lastControl.TabIndex)
                {
                    currentControl = lastControl;
                }
                else if (i == firstControl.TabIndex)
                {
                    currentControl = firstControl;
                }
                else
                {
                    currentControl = GetControlByTabIndex(controlsContainer, i);
                }

                if (currentControl != null && currentControl.Visible)
                {
                    // The height leaves room for the control plus two more of its heights below
                    // it.
                    controlsContainer.Height = formErrorIconHeight + currentControl.Top + (currentControl.Height * 3);
                    // The tab-index search in this branch stops at lastControl's index at the
                    // latest, because lastControl is a child of this container.
                    if (i != lastControl.TabIndex)
                    {
                        // For a visible control that is not the last, the result is the Top of the
                        // control at the next tab index in use, found through the container.
                        int nextTabIndex = i + 1;
                        while (GetControlByTabIndex(controlsContainer, nextTabIndex) == null) nextTabIndex++;
                        lastControlTopPosition = GetControlByTabIndex(controlsContainer, nextTabIndex).Top;
                    }
                    else
                    {
                        // For a visible lastControl, the result is the new height less two of its
                        // heights. Top 100, height 20 and top space 31 give a height of 191 and a
                        // result of 151.
                        lastControlTopPosition = controlsContainer.Height - (currentControl.Height * 2);
                    }
                    break;
                }
                else
                {
                    // When no control in the range is visible, firstControl still sets the height,
                    // with one spare height fewer, and its own Top is returned.
                    if (i == firstControl.TabIndex)
                    {
                        controlsContainer.Height = formErrorIconHeight + currentControl.Top + (currentControl.Height * 2);
                        lastControlTopPosition = currentControl.Top;
                    }
                }
            }

            return lastControlTopPosition;
        }

        /// <summary>
        /// Searches only the direct children, in Controls order, and returns the first match or
        /// null. Duplicate tab indexes resolve to the earliest child.
        /// </summary>
        private static Control GetControlByTabIndex(Control controlsContainer, int tabIndex)
        {
            Control foundControl = null;
            bool isControlFound = false;
            foreach (Control currentControl in controlsContainer.Controls)
            {
                isControlFound = (currentControl.TabIndex == tabIndex);
                if (isControlFound)
                {
                    foundControl = currentControl;
                    break;
                }
            }

            return foundControl;
        }
    }
}
