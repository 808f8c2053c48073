/*
 * Holds a file's icon handle, icon index, attributes, display name and type name, with the two
 * names marshalled as fixed 260- and 80-character inline buffers.
 */
using System;
using System.Runtime.InteropServices;

namespace SaveAs
{
    public struct SHFILEINFO
    {
        public IntPtr hIcon;
        public int iIcon;
        public uint dwAttributes;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
        public string szDisplayName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string szTypeName;
    }
}
