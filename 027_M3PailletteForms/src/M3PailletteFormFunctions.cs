/*
 * Gives modeless dialogs keyboard Tab navigation by handling the Tab key on each control, and
 * wraps the Win32 call that brings a window to the front. AddTabKeyDownEventToModelessDialog runs
 * first on a container and attaches ModelessDialog_TabKeyDown to its controls. On Tab or
 * Shift+Tab, that handler asks GetNextControlByTabIndex for the nearest sibling by TabIndex in
 * that direction, focuses it and selects its text. No state is shared between calls.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using M3CustomControls;

namespace M3PailletteForms
{
	/// <summary>
	/// Common functions for paillette forms
	/// </summary>
	public class M3PailletteFormFunctions
	{
		/// <summary>
		/// Base id for grid control resources
		/// </summary>
		public const int PAILLETTE_GRID_BASE_RESOURCE = 100;

		/// <summary>
		/// Base id for properties form resources
		/// </summary>
		public const int PAILLETTE_PROPERTIES_FORM_BASE_RESOURCE = 150;

		[DllImport("User32.dll", EntryPoint = "SetForegroundWindow")]
		[return: MarshalAs(UnmanagedType.I1)]
		private static extern bool SetForegroundWindowNative(IntPtr hWnd);

		/// <summary>
		/// Where user32 is missing (Mono) the owner is not brought to the front.
		/// </summary>
		public static bool SetForegroundWindow(IntPtr hWnd)
		{
			// Any exception from the native call, such as a missing library or entry point, is
			// returned as false instead of thrown.
			try { return SetForegroundWindowNative(hWnd); }
			catch (Exception) { return false; }
		}

		/// <summary>
		/// Every child loses its tab stop so Tab reaches the handler, but only named non-label
		/// controls get the handler and are searched for nested children; an exception ends the
		/// walk silently.
		/// </summary>
		public static void AddTabKeyDownEventToModelessDialog(Control ctrlContainer)
		{
			try
			{
			    foreach(Control ctrl in ctrlContainer.Controls)
			    {
				    ctrl.TabStop = false;

				    if(
					    !(ctrl is System.Windows.Forms.Label) &&
					    !string.IsNullOrEmpty(ctrl.Name))
				    {
					    ctrl.KeyDown += new System.Windows.Forms.KeyEventHandler(ModelessDialog_TabKeyDown);
					    if(ctrl.Controls.Count > 0)
					    {
						    AddTabKeyDownEventToModelessDialog(ctrl);
					    }
				    }
			    }
			}
			catch(Exception)
			{
			}
		}

		public static void ModelessDialog_TabKeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Tab && sender is Control)
			{
				bool isForward = !e.Shift;
				Control ctrlNext = GetNextControlByTabIndex((Control)sender, isForward);
				if(ctrlNext != null)
				{
					ctrlNext.Focus();
					// Text is selected from position 0 with length 99 so typing replaces the
					// current value.
					if(ctrlNext is XmlNumericUpDown)
					{
						((XmlNumericUpDown)ctrlNext).Select(0, 99);
					}
					else if(ctrlNext is XmlTextBox)
					{
						((XmlTextBox)ctrlNext).Select(0, 99);
					}
					else if(ctrlNext is NumericUpDown)
					{
						((NumericUpDown)ctrlNext).Select(0, 99);
					}
					else if(ctrlNext is TextBox)
					{
						((TextBox)ctrlNext).Select(0, 99);
					}
				}
			}
		}

		private static Control GetNextControlByTabIndex(Control startCtrl, bool isForward)
		{
			Control result = null;
			int currentCtrlIndex = -1;
			int maxControlIndex = -1;

			Control objParentCtrl = startCtrl.Parent;
			if(objParentCtrl != null)
			{
				int currentMinDeltaIndex = 0;
				int currentMaxDeltaIndex = 0;

				for(int jj = 0; jj < objParentCtrl.Controls.Count; jj++)
				{
					Control objCtrl = objParentCtrl.Controls[jj];

					// A sibling with the same TabIndex gives a delta of 0 and is never chosen.
					if(
						!(objCtrl is System.Windows.Forms.Label) &&
						objCtrl.Visible &&
						!string.IsNullOrEmpty(objCtrl.Name))
					{
						int deltaIndex = objCtrl.TabIndex - startCtrl.TabIndex;
						if((isForward && deltaIndex > 0) || (!isForward && deltaIndex < 0))
						{
							// Zero means no candidate yet; otherwise the nearest one ahead is
							// kept.
							if(currentMinDeltaIndex == 0 || currentMinDeltaIndex > Math.Abs(deltaIndex))
							{
								currentMinDeltaIndex = Math.Abs(deltaIndex);
								currentCtrlIndex = jj;
							}
						}
						else if((isForward && deltaIndex < 0) || (!isForward && deltaIndex > 0))
						{
							// The farthest sibling behind is the wrap target: going forward from 7
							// among 1, 2 and 5 gives 1.
							if(currentMaxDeltaIndex == 0 || currentMaxDeltaIndex < Math.Abs(deltaIndex))
							{
								currentMaxDeltaIndex = Math.Abs(deltaIndex);
								maxControlIndex = jj;
							}
						}
					}
					// No sibling can be nearer than 1, so the scan stops.
					if(currentMinDeltaIndex == 1)
					{
						break;//found next sibling
					}
				}
			}

			// With no parent, both indexes stay -1 and null is returned, so focus does not move.
			if(currentCtrlIndex != -1)
			{
				result = objParentCtrl.Controls[currentCtrlIndex];
			}
			else if(maxControlIndex != -1)
			{
				result = objParentCtrl.Controls[maxControlIndex];
			}

			return result;
		}
    }
}
