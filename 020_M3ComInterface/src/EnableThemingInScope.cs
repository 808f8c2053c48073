using System;
using System.Windows.Forms;

namespace M3ComInterface
{
    /// <summary>
    /// Turns on visual styles for the forms that M3ComDialog creates inside its using block: the
    /// native host that calls through COM never enables them for Windows Forms itself. Dispose
    /// leaves them on, as a modeless form made in the scope stays open after it.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EnableThemingInScope : IDisposable
    {
        public EnableThemingInScope(bool enable)
        {
            if (enable)
                Application.EnableVisualStyles();
        }

        public void Dispose()
        {
        }
    }
}
