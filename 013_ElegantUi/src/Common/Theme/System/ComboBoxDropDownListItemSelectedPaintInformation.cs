/*
 * Gives the text colour of the selected item in a combo box drop-down list: MenuText when a MENU
 * theme handle exists for the shared dummy window, HighlightText otherwise.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.Xml.Serialization;
using System.Windows.Forms.Layout;
using System.Windows.Forms.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace Elegant.Ui.Common.Theme.System
{
	[Serializable]
	public class ComboBoxDropDownListItemSelectedPaintInformation : ComboBoxDropDownListItemPaintInformation
	{
		/// <summary>
		/// Kept out of XML serialization; the setter stores the value on the base, which this
		/// getter does not read.
		/// </summary>
		[XmlIgnore]
		public override Color ForegroundColor
		{
			get
			{
				if (UxThemeHandleCache.GetThemeHandle(Control.InvisibleDummyWindow, "MENU") != IntPtr.Zero)
					return SystemColors.MenuText;
				else
					return SystemColors.HighlightText;
			}
			set
			{
				base.ForegroundColor = value;
			}
		}
	}
}
