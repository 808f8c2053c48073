/*
 * Declares shell32's SHGetFileInfo for P/Invoke, with flags for requesting a file's icon.
 */
using System.Runtime.InteropServices;
using System.Windows.Interop;
using System;
using System.Diagnostics.CodeAnalysis;

namespace WpfControls
{
    class Win32
    {
        public const uint SHGFI_ICON = 0x000000100;
        /// <summary>
        /// Flags are OR-ed together; this one is zero, so SHGFI_ICON alone yields the large icon.
        /// </summary>
        public const uint SHGFI_LARGEICON = 0x000000000;
        public const uint SHGFI_SMALLICON = 0x000000001;


        [DllImport("shell32.dll")]
        public static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes,
           ref SHFILEINFO psfi, uint cbSizeFileInfo, uint uFlags);
    }
}
