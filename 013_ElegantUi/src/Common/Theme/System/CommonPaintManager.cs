/*
 * Supplies the system Control and ControlText colours as the common background and foreground;
 * Dispose has nothing to free.
 */
using System.Windows.Forms;
using System.Resources;
using System.Drawing;

namespace Elegant.Ui.Common.Theme.System
{
	public class CommonPaintManager : ICommonPaintManager
	{
		public void Dispose()
		{ 
		}

		public Color BackgroundColor
		{
			get 
			{
				return SystemColors.Control;
			}
		}

		public Color ForegroundColor
		{
			get 
			{
				return SystemColors.ControlText;
			}
		}
	}
}
