/*
 * Wraps a raw window handle in an IWin32Window, so the handle can be passed wherever WinForms
 * takes an owner window.
 */
using System;
using System.Windows.Forms;

namespace M3CustomControls
{
    public class WindowWrapper : System.Windows.Forms.IWin32Window    
    {
        private IntPtr _hwnd;
        public WindowWrapper(IntPtr handle)
        {
            _hwnd = handle;
        }
        public IntPtr Handle { get { return _hwnd; } }
    }
}
